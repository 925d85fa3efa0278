/*
 * Declares enums, flag sets and callback delegate shapes for the Classes namespace; none of them
 * carries behaviour. Several ideas appear twice: once as an ordinal enum and once as a [Flags]
 * enum whose values are powers of two, so that one value can hold a set of members. Delegates that
 * take ref parameters let a handler pass a value back to whoever invokes them, such as a
 * component, a class, a method name, or an Error or Handled flag. Two subrange enums record
 * numeric bounds through attributes instead of listing choices.
 */
using System;

namespace Elrevia.Vcl.Classes
{
    /// <summary>
    /// The interface is queried by count and index only. GetItemAttr takes both an attribute index
    /// and an item index, so each value is addressed by two coordinates.
    /// </summary>
    public interface IDesignCollection
    {
        int GetAttrCount();
        string GetAttr(int Index);
        string GetItemAttr(int Index, int ItemIndex);
    }

    public interface IDesignCollectionItem
    {
        System.MarshalByRefObject GetOwner();
    }

    public interface IDesignerNotify
    {
        void Modified();
        /// <summary>
        /// TOperation has exactly two members, opInsert and opRemove, so a notification names the
        /// object and one of these two operations.
        /// </summary>
        void Notification(System.MarshalByRefObject AnObject, TOperation Operation);
    }

    public interface IStreamPersist
    {
        void LoadFromStream(TStream Stream);
        void SaveToStream(TStream Stream);
    }

    public enum TAlignment : byte
    {
        taLeftJustify = 0,
        taRightJustify = 1,
        taCenter = 2,
    }

    /// <summary>
    /// ComponentClass is a TMetaClass tagged with TPersistentClass through TAliasType. Component is
    /// passed by ref, so a handler can supply or replace the instance the caller ends up with.
    /// </summary>
    public delegate void TAncestorNotFoundEvent(TReader Reader, string ComponentName, [Elrevia.Delphi.System.TAliasType(typeof(TPersistentClass))] Elrevia.Delphi.System.TMetaClass ComponentClass, ref System.ComponentModel.Component Component);

    public enum TBiDiMode : byte
    {
        bdLeftToRight = 0,
        bdRightToLeft = 1,
        bdRightToLeftNoAlign = 2,
        bdRightToLeftReadingOnly = 3,
    }

    public enum TCollectionNotification : byte
    {
        cnAdded = 0,
        cnExtracting = 1,
        cnDeleting = 2,
    }

    /// <summary>
    /// Each member is a distinct bit, so csLoading together with csReading is 3. The highest bit is
    /// 2048, which is above a byte's 255, and that is why the base type is ushort.
    /// </summary>
    [System.Serializable]
    [System.Flags]
    public enum TComponentState : ushort
    {
        csLoading = 1,
        csReading = 2,
        csWriting = 4,
        csDestroying = 8,
        csDesigning = 16,
        csAncestor = 32,
        csUpdating = 64,
        csFixups = 128,
        csFreeNotification = 256,
        csInline = 512,
        csDesignInstance = 1024,
        csNotificationSent = 2048,
    }

    [System.Serializable]
    [System.Flags]
    public enum TComponentStyle : byte
    {
        csInheritable = 1,
        csCheckPropAvail = 2,
        csSubComponent = 4,
        csTransient = 8,
    }

    public delegate void TCreateComponentEvent(TReader Reader, [Elrevia.Delphi.System.TAliasType(typeof(TComponentClass))] Elrevia.Delphi.System.TMetaClass ComponentClass, ref System.ComponentModel.Component Component);

    public enum TDuplicates : byte
    {
        dupIgnore = 0,
        dupAccept = 1,
        dupError = 2,
    }

    /// <summary>
    /// This is the ordinal counterpart of TFilerFlags. Each member here has value n, and its twin
    /// there has 1 &lt;&lt; n; for example, ffInline is 2 here and 4 there.
    /// </summary>
    public enum TFilerFlag : byte
    {
        ffInherited = 0,
        ffChildPos = 1,
        ffInline = 2,
    }

    [System.Serializable]
    [System.Flags]
    public enum TFilerFlags : byte
    {
        ffInherited = 1,
        ffChildPos = 2,
        ffInline = 4,
    }

    /// <summary>
    /// Ancestor and RootAncestor are both ref, so one handler call can return two components.
    /// </summary>
    public delegate void TFindAncestorEvent(TWriter Writer, System.ComponentModel.Component Component, string Name, ref System.ComponentModel.Component Ancestor, ref System.ComponentModel.Component RootAncestor);

    public delegate void TFindComponentClassEvent(TReader Reader, string ClassName, [Elrevia.Delphi.System.TAliasType(typeof(TComponentClass))] ref Elrevia.Delphi.System.TMetaClass ComponentClass);

    public delegate void TFindComponentInstanceEvent(TReader Reader, string Name, ref object Instance);

    public delegate System.ComponentModel.Component TFindGlobalComponent(string Name);

    /// <summary>
    /// Address and Error are both ref, so a handler can hand back the member it found and signal
    /// failure in the same call.
    /// </summary>
    public delegate void TFindMethodEvent(TReader Reader, string MethodName, ref System.Reflection.MemberInfo Address, ref bool Error);

    public delegate void TFindMethodInstanceEvent(TReader Reader, string MethodName, ref Elrevia.Delphi.System.TMethod Method, ref bool Error);

    public delegate void TFindMethodNameEvent(TWriter Writer, Elrevia.Delphi.System.TMethod Method, ref string MethodName);

    public delegate void TGetChildProc(System.ComponentModel.Component Child);

    public delegate void TGetClass([Elrevia.Delphi.System.TAliasType(typeof(TPersistentClass))] Elrevia.Delphi.System.TMetaClass AClass);

    /// <summary>
    /// All four parameters are ref, so a handler may replace any of them, including the Ancestor
    /// passed in.
    /// </summary>
    public delegate void TGetLookupInfoEvent(ref System.MarshalByRefObject Ancestor, ref System.ComponentModel.Component Root, ref System.ComponentModel.Component LookupRoot, ref System.ComponentModel.Component RootAncestor);

    /// <summary>
    /// The recorded bounds run from -2147483647 to 2147483647. The lower bound is one above
    /// int.MinValue, so int.MinValue lies outside the range. The two members name the ends of the
    /// range rather than distinct choices.
    /// </summary>
    [Elrevia.Delphi.System.TSubrange]
    [Elrevia.Delphi.System.TSignedSubrange(-2147483647, 2147483647, typeof(int))]
    public enum THelpContext : int
    {
        MinValue = -2147483647,
        MaxValue = 2147483647,
    }

    public enum THelpType : byte
    {
        htKeyword = 0,
        htContext = 1,
    }

    /// <summary>
    /// This delegate and TIntToIdent mirror each other: each returns a bool and writes its
    /// converted value through a ref parameter.
    /// </summary>
    public delegate bool TIdentToInt(string Ident, ref int Int);

    public delegate bool TIntToIdent(int Int, ref string Ident);

    public delegate bool TIsUniqueGlobalComponentName(string Name);

    public enum TListAssignOp : byte
    {
        laCopy = 0,
        laAnd = 1,
        laOr = 2,
        laXor = 3,
        laSrcUnique = 4,
        laDestUnique = 5,
    }

    public enum TListNotification : byte
    {
        lnAdded = 0,
        lnExtracted = 1,
        lnDeleted = 2,
    }

    public delegate int TListSortCompare(object Item1, object Item2);

    public delegate void TNotifyEvent(object Sender);

    public enum TOperation : byte
    {
        opInsert = 0,
        opRemove = 1,
    }

    public delegate void TReadComponentsProc(System.ComponentModel.Component Component);

    public delegate void TReaderError(TReader Reader, string Message, ref bool Handled);

    public delegate void TReaderProc(TReader Reader);

    public delegate void TReferenceNameEvent(TReader Reader, ref string Name);

    public enum TSeekOrigin : byte
    {
        soBeginning = 0,
        soCurrent = 1,
        soEnd = 2,
    }

    public delegate void TSetNameEvent(TReader Reader, System.ComponentModel.Component Component, ref string Name);

    /// <summary>
    /// The seven bits add up to 127, so every combination fits in the byte base.
    /// </summary>
    [System.Serializable]
    [System.Flags]
    public enum TShiftState : byte
    {
        ssShift = 1,
        ssAlt = 2,
        ssCtrl = 4,
        ssLeft = 8,
        ssRight = 16,
        ssMiddle = 32,
        ssDouble = 64,
    }

    public enum TStreamOwnership : byte
    {
        soReference = 0,
        soOwned = 1,
    }

    public delegate void TStreamProc(TStream Stream);

    /// <summary>
    /// Unlike TListSortCompare, which receives the two items, this comparer receives the list and
    /// two indices and must look the entries up itself.
    /// </summary>
    public delegate int TStringListSortCompare(TStringList List, int Index1, int Index2);

    [System.Serializable]
    [System.Flags]
    public enum TStringsDefined : byte
    {
        sdDelimiter = 1,
        sdQuoteChar = 2,
        sdNameValueSeparator = 4,
        sdLineBreak = 8,
    }

    public delegate void TThreadMethod();

    /// <summary>
    /// Members run from 0 to 21 without gaps. Because every number is explicit, reordering the
    /// lines keeps each value; changing a number changes what that value means.
    /// </summary>
    public enum TValueType : byte
    {
        vaNull = 0,
        vaList = 1,
        vaInt8 = 2,
        vaInt16 = 3,
        vaInt32 = 4,
        vaExtended = 5,
        vaString = 6,
        vaIdent = 7,
        vaFalse = 8,
        vaTrue = 9,
        vaBinary = 10,
        vaSet = 11,
        vaLString = 12,
        vaNil = 13,
        vaCollection = 14,
        vaSingle = 15,
        vaCurrency = 16,
        vaDate = 17,
        vaWString = 18,
        vaInt64 = 19,
        vaUTF8String = 20,
        vaDouble = 21,
    }

    public delegate void TWriterProc(TWriter Writer);
}
