/*
 * Declares the Consts unit's resource keys as string constants and starts the base runtime unit
 * before running this unit's empty initialization hook. Each constant carries the
 * TResourceKeyString attribute, and its value is "Elrevia.Vcl.Consts:" followed by the field's own
 * name. The class holds no other state. Its static constructor runs once. It first forces
 * Elrevia.Delphi.System.Unit's static constructor to run and then calls Initialization.
 */
using System.Diagnostics.CodeAnalysis;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Consts;
using Elrevia.Vcl;

namespace Elrevia.Vcl.Consts
{
    /// <summary>
    /// Provides static members required to initialize the Consts unit.
    /// </summary>
    public class Unit
    {
        /// <summary>
        /// Every key follows one pattern: namespace, colon, field name, as in
        /// "Elrevia.Vcl.Consts:SInvalidBitmap". Registry.cs shows how such a key is resolved: it is
        /// passed to Elrevia.Delphi.System.Unit.LoadResString together with the owning Unit type. A
        /// new entry that keeps both halves in step matches that pattern.
        /// </summary>
        [TResourceKeyString]
        public const string SInvalidBitmap  = "Elrevia.Vcl.Consts:SInvalidBitmap";

        [TResourceKeyString]
        public const string SInvalidIcon  = "Elrevia.Vcl.Consts:SInvalidIcon";

        [TResourceKeyString]
        public const string SInvalidMetafile  = "Elrevia.Vcl.Consts:SInvalidMetafile";

        [TResourceKeyString]
        public const string SInvalidPixelFormat  = "Elrevia.Vcl.Consts:SInvalidPixelFormat";

        /// <summary>
        /// These are const fields, so each value is copied as a literal into every assembly that
        /// reads it when that assembly is compiled. A changed key string takes effect elsewhere
        /// only after those callers are rebuilt. Reading a constant does not run the static
        /// constructor below.
        /// </summary>
        [TResourceKeyString]
        public const string SScanLine  = "Elrevia.Vcl.Consts:SScanLine";

        [TResourceKeyString]
        public const string SChangeIconSize  = "Elrevia.Vcl.Consts:SChangeIconSize";

        [TResourceKeyString]
        public const string SUnknownClipboardFormat  = "Elrevia.Vcl.Consts:SUnknownClipboardFormat";

        [TResourceKeyString]
        public const string SOutOfResources  = "Elrevia.Vcl.Consts:SOutOfResources";

        [TResourceKeyString]
        public const string SNoCanvasHandle  = "Elrevia.Vcl.Consts:SNoCanvasHandle";

        [TResourceKeyString]
        public const string SInvalidImageSize  = "Elrevia.Vcl.Consts:SInvalidImageSize";

        [TResourceKeyString]
        public const string SInvalidImageList  = "Elrevia.Vcl.Consts:SInvalidImageList";

        [TResourceKeyString]
        public const string SReplaceImage  = "Elrevia.Vcl.Consts:SReplaceImage";

        [TResourceKeyString]
        public const string SImageIndexError  = "Elrevia.Vcl.Consts:SImageIndexError";

        [TResourceKeyString]
        public const string SImageReadFail  = "Elrevia.Vcl.Consts:SImageReadFail";

        [TResourceKeyString]
        public const string SImageWriteFail  = "Elrevia.Vcl.Consts:SImageWriteFail";

        [TResourceKeyString]
        public const string SWindowDCError  = "Elrevia.Vcl.Consts:SWindowDCError";

        [TResourceKeyString]
        public const string SWindowClass  = "Elrevia.Vcl.Consts:SWindowClass";

        [TResourceKeyString]
        public const string SCannotFocus  = "Elrevia.Vcl.Consts:SCannotFocus";

        [TResourceKeyString]
        public const string SParentRequired  = "Elrevia.Vcl.Consts:SParentRequired";

        [TResourceKeyString]
        public const string SParentGivenNotAParent  = "Elrevia.Vcl.Consts:SParentGivenNotAParent";

        [TResourceKeyString]
        public const string SMDIChildNotVisible  = "Elrevia.Vcl.Consts:SMDIChildNotVisible";

        [TResourceKeyString]
        public const string SVisibleChanged  = "Elrevia.Vcl.Consts:SVisibleChanged";

        [TResourceKeyString]
        public const string SCannotShowModal  = "Elrevia.Vcl.Consts:SCannotShowModal";

        [TResourceKeyString]
        public const string SMenuIndexError  = "Elrevia.Vcl.Consts:SMenuIndexError";

        [TResourceKeyString]
        public const string SMenuReinserted  = "Elrevia.Vcl.Consts:SMenuReinserted";

        [TResourceKeyString]
        public const string SMenuNotFound  = "Elrevia.Vcl.Consts:SMenuNotFound";

        [TResourceKeyString]
        public const string SNoTimers  = "Elrevia.Vcl.Consts:SNoTimers";

        [TResourceKeyString]
        public const string SNotPrinting  = "Elrevia.Vcl.Consts:SNotPrinting";

        [TResourceKeyString]
        public const string SPrinting  = "Elrevia.Vcl.Consts:SPrinting";

        [TResourceKeyString]
        public const string SPrinterIndexError  = "Elrevia.Vcl.Consts:SPrinterIndexError";

        [TResourceKeyString]
        public const string SInvalidPrinter  = "Elrevia.Vcl.Consts:SInvalidPrinter";

        [TResourceKeyString]
        public const string SDeviceOnPort  = "Elrevia.Vcl.Consts:SDeviceOnPort";

        [TResourceKeyString]
        public const string SGroupIndexTooLow  = "Elrevia.Vcl.Consts:SGroupIndexTooLow";

        [TResourceKeyString]
        public const string SNoMDIForm  = "Elrevia.Vcl.Consts:SNoMDIForm";

        [TResourceKeyString]
        public const string SControlParentSetToSelf  = "Elrevia.Vcl.Consts:SControlParentSetToSelf";

        [TResourceKeyString]
        public const string SCannotDragForm  = "Elrevia.Vcl.Consts:SCannotDragForm";

        [TResourceKeyString]
        public const string SVMetafiles  = "Elrevia.Vcl.Consts:SVMetafiles";

        [TResourceKeyString]
        public const string SVEnhMetafiles  = "Elrevia.Vcl.Consts:SVEnhMetafiles";

        [TResourceKeyString]
        public const string SVIcons  = "Elrevia.Vcl.Consts:SVIcons";

        [TResourceKeyString]
        public const string SVBitmaps  = "Elrevia.Vcl.Consts:SVBitmaps";

        /// <summary>
        /// From here to SMsgDlgYesToAll, 15 fields share the SMsgDlg prefix. Every value here
        /// repeats its own field name, and C# forbids two fields with one name, so no two keys in
        /// the class are equal.
        /// </summary>
        [TResourceKeyString]
        public const string SMsgDlgWarning  = "Elrevia.Vcl.Consts:SMsgDlgWarning";

        [TResourceKeyString]
        public const string SMsgDlgError  = "Elrevia.Vcl.Consts:SMsgDlgError";

        [TResourceKeyString]
        public const string SMsgDlgInformation  = "Elrevia.Vcl.Consts:SMsgDlgInformation";

        [TResourceKeyString]
        public const string SMsgDlgConfirm  = "Elrevia.Vcl.Consts:SMsgDlgConfirm";

        [TResourceKeyString]
        public const string SMsgDlgYes  = "Elrevia.Vcl.Consts:SMsgDlgYes";

        [TResourceKeyString]
        public const string SMsgDlgNo  = "Elrevia.Vcl.Consts:SMsgDlgNo";

        [TResourceKeyString]
        public const string SMsgDlgOK  = "Elrevia.Vcl.Consts:SMsgDlgOK";

        [TResourceKeyString]
        public const string SMsgDlgCancel  = "Elrevia.Vcl.Consts:SMsgDlgCancel";

        [TResourceKeyString]
        public const string SMsgDlgHelp  = "Elrevia.Vcl.Consts:SMsgDlgHelp";

        [TResourceKeyString]
        public const string SMsgDlgAbort  = "Elrevia.Vcl.Consts:SMsgDlgAbort";

        [TResourceKeyString]
        public const string SMsgDlgRetry  = "Elrevia.Vcl.Consts:SMsgDlgRetry";

        [TResourceKeyString]
        public const string SMsgDlgIgnore  = "Elrevia.Vcl.Consts:SMsgDlgIgnore";

        [TResourceKeyString]
        public const string SMsgDlgAll  = "Elrevia.Vcl.Consts:SMsgDlgAll";

        [TResourceKeyString]
        public const string SMsgDlgNoToAll  = "Elrevia.Vcl.Consts:SMsgDlgNoToAll";

        [TResourceKeyString]
        public const string SMsgDlgYesToAll  = "Elrevia.Vcl.Consts:SMsgDlgYesToAll";

        /// <summary>
        /// The 18 fields from SmkcBkSp to SmkcAlt share the Smkc prefix, and their values keep that
        /// prefix after the colon.
        /// </summary>
        [TResourceKeyString]
        public const string SmkcBkSp  = "Elrevia.Vcl.Consts:SmkcBkSp";

        [TResourceKeyString]
        public const string SmkcTab  = "Elrevia.Vcl.Consts:SmkcTab";

        [TResourceKeyString]
        public const string SmkcEsc  = "Elrevia.Vcl.Consts:SmkcEsc";

        [TResourceKeyString]
        public const string SmkcEnter  = "Elrevia.Vcl.Consts:SmkcEnter";

        [TResourceKeyString]
        public const string SmkcSpace  = "Elrevia.Vcl.Consts:SmkcSpace";

        [TResourceKeyString]
        public const string SmkcPgUp  = "Elrevia.Vcl.Consts:SmkcPgUp";

        [TResourceKeyString]
        public const string SmkcPgDn  = "Elrevia.Vcl.Consts:SmkcPgDn";

        [TResourceKeyString]
        public const string SmkcEnd  = "Elrevia.Vcl.Consts:SmkcEnd";

        [TResourceKeyString]
        public const string SmkcHome  = "Elrevia.Vcl.Consts:SmkcHome";

        [TResourceKeyString]
        public const string SmkcLeft  = "Elrevia.Vcl.Consts:SmkcLeft";

        [TResourceKeyString]
        public const string SmkcUp  = "Elrevia.Vcl.Consts:SmkcUp";

        [TResourceKeyString]
        public const string SmkcRight  = "Elrevia.Vcl.Consts:SmkcRight";

        [TResourceKeyString]
        public const string SmkcDown  = "Elrevia.Vcl.Consts:SmkcDown";

        [TResourceKeyString]
        public const string SmkcIns  = "Elrevia.Vcl.Consts:SmkcIns";

        [TResourceKeyString]
        public const string SmkcDel  = "Elrevia.Vcl.Consts:SmkcDel";

        [TResourceKeyString]
        public const string SmkcShift  = "Elrevia.Vcl.Consts:SmkcShift";

        [TResourceKeyString]
        public const string SmkcCtrl  = "Elrevia.Vcl.Consts:SmkcCtrl";

        [TResourceKeyString]
        public const string SmkcAlt  = "Elrevia.Vcl.Consts:SmkcAlt";

        /// <summary>
        /// sAllFilter is the only field here that starts with a lowercase s, and its key repeats
        /// that spelling. C# names are case-sensitive, so a reference must be written as
        /// Unit.sAllFilter; Unit.SAllFilter does not compile.
        /// </summary>
        [TResourceKeyString]
        public const string sAllFilter  = "Elrevia.Vcl.Consts:sAllFilter";

        [TResourceKeyString]
        public const string SIconToClipboard  = "Elrevia.Vcl.Consts:SIconToClipboard";

        [TResourceKeyString]
        public const string SInvalidMemoSize  = "Elrevia.Vcl.Consts:SInvalidMemoSize";

        [TResourceKeyString]
        public const string SInvalidPrinterOp  = "Elrevia.Vcl.Consts:SInvalidPrinterOp";

        [TResourceKeyString]
        public const string SNoDefaultPrinter  = "Elrevia.Vcl.Consts:SNoDefaultPrinter";

        [TResourceKeyString]
        public const string SDuplicateMenus  = "Elrevia.Vcl.Consts:SDuplicateMenus";

        [TResourceKeyString]
        public const string SDockedCtlNeedsName  = "Elrevia.Vcl.Consts:SDockedCtlNeedsName";

        [TResourceKeyString]
        public const string SDockTreeRemoveError  = "Elrevia.Vcl.Consts:SDockTreeRemoveError";

        [TResourceKeyString]
        public const string SDockZoneNotFound  = "Elrevia.Vcl.Consts:SDockZoneNotFound";

        [TResourceKeyString]
        public const string SDockZoneHasNoCtl  = "Elrevia.Vcl.Consts:SDockZoneHasNoCtl";

        [TResourceKeyString]
        public const string SDockZoneVersionConflict  = "Elrevia.Vcl.Consts:SDockZoneVersionConflict";

        [TResourceKeyString]
        public const string SMultiSelectRequired  = "Elrevia.Vcl.Consts:SMultiSelectRequired";

        [TResourceKeyString]
        public const string SSeparator  = "Elrevia.Vcl.Consts:SSeparator";

        /// <summary>
        /// An attribute applies only to the declaration right after it. A key added below this one
        /// needs its own [TResourceKeyString] line, like every entry above.
        /// </summary>
        [TResourceKeyString]
        public const string SNoGetItemEventHandler  = "Elrevia.Vcl.Consts:SNoGetItemEventHandler";
        
        /// <summary>
        /// Runs once, on the first access to a non-const member such as Initialization. Reading one
        /// of the constants above is compiled to the literal and does not trigger it.
        /// </summary>
        static Unit()
        {
            // Forces the base unit's static constructor to complete before Initialization runs. A
            // class constructor runs only once, so if that unit has already been started
            // elsewhere, this call has no further effect.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);

            // Called last, after the dependency is started. Its body is empty, so the
            // constructor's only real effect is starting that unit.
            Initialization();
        }

        /// <summary>
        /// Public and unguarded, so a direct call runs it again outside the static constructor. Any
        /// setup added to this body would also repeat on each such call.
        /// </summary>
        public static void Initialization()
        {
        }
    }
}
