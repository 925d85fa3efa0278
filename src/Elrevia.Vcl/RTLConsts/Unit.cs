/*
 * Holds the keys under which the RTL code loads its error texts. Each constant's value is its
 * namespace, a colon and its own name, and LoadResString takes such a key to fetch the text at run
 * time, so no message text is stored here. The constants are listed in alphabetical order of name.
 */
namespace Elrevia.Vcl.RTLConsts
{
    using Elrevia.Delphi.System;

        /// <summary>The RTL's resource strings: each constant is the key of its text in ResourceStrings.txt.</summary>
        public class Unit
        {
            /// <summary>
            /// For example, SAncestorNotFound has the value
            /// "Elrevia.Vcl.RTLConsts:SAncestorNotFound". Renaming the constant leaves the key as
            /// it is, while editing the value needs the same key in ResourceStrings.txt.
            /// </summary>
            [TResourceKeyString] public const string SAncestorNotFound = "Elrevia.Vcl.RTLConsts:SAncestorNotFound";
            [TResourceKeyString] public const string SAssignError = "Elrevia.Vcl.RTLConsts:SAssignError";
            [TResourceKeyString] public const string SBitsIndexError = "Elrevia.Vcl.RTLConsts:SBitsIndexError";
            [TResourceKeyString] public const string SCheckSynchronizeError = "Elrevia.Vcl.RTLConsts:SCheckSynchronizeError";
            [TResourceKeyString] public const string SClassNotFound = "Elrevia.Vcl.RTLConsts:SClassNotFound";
            [TResourceKeyString] public const string SDuplicateClass = "Elrevia.Vcl.RTLConsts:SDuplicateClass";
            [TResourceKeyString] public const string SDuplicateItem = "Elrevia.Vcl.RTLConsts:SDuplicateItem";
            [TResourceKeyString] public const string SDuplicateName = "Elrevia.Vcl.RTLConsts:SDuplicateName";
            [TResourceKeyString] public const string SDuplicateString = "Elrevia.Vcl.RTLConsts:SDuplicateString";
            /// <summary>
            /// Being const, these values are copied into the calling code at compile time, so a
            /// changed key reaches other assemblies only when they are rebuilt.
            /// </summary>
            [TResourceKeyString] public const string SFCreateErrorEx = "Elrevia.Vcl.RTLConsts:SFCreateErrorEx";
            [TResourceKeyString] public const string SFOpenErrorEx = "Elrevia.Vcl.RTLConsts:SFOpenErrorEx";
            [TResourceKeyString] public const string SInvalidImage = "Elrevia.Vcl.RTLConsts:SInvalidImage";
            [TResourceKeyString] public const string SInvalidMethodPropertyAccessor = "Elrevia.Vcl.RTLConsts:SInvalidMethodPropertyAccessor";
            [TResourceKeyString] public const string SInvalidMethodPropertyDelegate = "Elrevia.Vcl.RTLConsts:SInvalidMethodPropertyDelegate";
            [TResourceKeyString] public const string SInvalidName = "Elrevia.Vcl.RTLConsts:SInvalidName";
            [TResourceKeyString] public const string SInvalidProperty = "Elrevia.Vcl.RTLConsts:SInvalidProperty";
            [TResourceKeyString] public const string SInvalidPropertyPath = "Elrevia.Vcl.RTLConsts:SInvalidPropertyPath";
            [TResourceKeyString] public const string SInvalidPropertyType = "Elrevia.Vcl.RTLConsts:SInvalidPropertyType";
            [TResourceKeyString] public const string SInvalidPropertyValue = "Elrevia.Vcl.RTLConsts:SInvalidPropertyValue";
            [TResourceKeyString] public const string SInvalidRegType = "Elrevia.Vcl.RTLConsts:SInvalidRegType";
            [TResourceKeyString] public const string SInvalidTypeInfoType = "Elrevia.Vcl.RTLConsts:SInvalidTypeInfoType";
            /// <summary>
            /// The keys are plain strings; nothing in this class checks that ResourceStrings.txt
            /// holds each of them.
            /// </summary>
            [TResourceKeyString] public const string SListCapacityError = "Elrevia.Vcl.RTLConsts:SListCapacityError";
            [TResourceKeyString] public const string SListCountError = "Elrevia.Vcl.RTLConsts:SListCountError";
            [TResourceKeyString] public const string SListIndexError = "Elrevia.Vcl.RTLConsts:SListIndexError";
            [TResourceKeyString] public const string SNoConstructorFound = "Elrevia.Vcl.RTLConsts:SNoConstructorFound";
            [TResourceKeyString] public const string SPropertyException = "Elrevia.Vcl.RTLConsts:SPropertyException";
            [TResourceKeyString] public const string SReadError = "Elrevia.Vcl.RTLConsts:SReadError";
            [TResourceKeyString] public const string SReadOnlyProperty = "Elrevia.Vcl.RTLConsts:SReadOnlyProperty";
            /// <summary>
            /// To this class each key is only a name. What each message says lives in
            /// ResourceStrings.txt under that key.
            /// </summary>
            [TResourceKeyString] public const string SRegCreateFailed = "Elrevia.Vcl.RTLConsts:SRegCreateFailed";
            [TResourceKeyString] public const string SRegGetDataFailed = "Elrevia.Vcl.RTLConsts:SRegGetDataFailed";
            [TResourceKeyString] public const string SRegSetDataFailed = "Elrevia.Vcl.RTLConsts:SRegSetDataFailed";
            [TResourceKeyString] public const string SResNotFound = "Elrevia.Vcl.RTLConsts:SResNotFound";
            [TResourceKeyString] public const string SSortedListError = "Elrevia.Vcl.RTLConsts:SSortedListError";
            [TResourceKeyString] public const string SUnknownEnumName = "Elrevia.Vcl.RTLConsts:SUnknownEnumName";
            [TResourceKeyString] public const string SUnknownEnumValue = "Elrevia.Vcl.RTLConsts:SUnknownEnumValue";
            [TResourceKeyString] public const string SUnknownGroup = "Elrevia.Vcl.RTLConsts:SUnknownGroup";
            [TResourceKeyString] public const string SUnknownProperty = "Elrevia.Vcl.RTLConsts:SUnknownProperty";
            /// <summary>
            /// Each value must be unique, because two constants with one value would load one and
            /// the same text.
            /// </summary>
            [TResourceKeyString] public const string SWriteError = "Elrevia.Vcl.RTLConsts:SWriteError";
        }
}
