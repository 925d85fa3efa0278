/*
 * Walks the captions of a TComboExItems list under the COM string-enumerator contract. A single
 * cursor, FCurrentIndex, is shared by Next, Skip and Reset. Captions are read from the list at
 * fetch time rather than copied up front, so item changes between calls are seen. Return codes
 * follow the HRESULT convention, with 0 for S_OK and 1 for S_FALSE.
 */
namespace Elrevia.Vcl.ComCtrls {

    using Elrevia.Vcl.Classes;

    using System;
    using System.Runtime.InteropServices;

    internal partial class TComboBoxExEnumerator : UCOMIEnumString {
        /// <summary>
        /// The copy starts at this enumerator's position and reads the same items. After that, the
        /// two cursors move independently.
        /// </summary>
        protected internal void Clone(out UCOMIEnumString ppenum) {
            TComboBoxExEnumerator o = new TComboBoxExEnumerator(FItems);
            ppenum = (o as UCOMIEnumString);
            o.FCurrentIndex = FCurrentIndex;
        }

        /// <summary>
        /// SizeParamIndex 0 ties the marshalled length of rgelt to celt, so the caller's array must
        /// hold at least celt slots.
        /// </summary>
        protected internal int Next(int celt, [Out, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr, SizeParamIndex=0)] string[] rgelt, out int pceltFetched) {            
            int I = 0;
            int C = GetCount();
            // Stops at celt items or at the end of the list, whichever comes first. Example: with
            // 5 items, the cursor at 3 and celt 4, indices 3 and 4 are copied and pceltFetched is
            // 2. The cursor ends at 5 and the result is 1.
            for (; ((I < celt) && (FCurrentIndex < C)) ; I++, FCurrentIndex++) rgelt[I] = GetString(FCurrentIndex);
            pceltFetched = I;
            // A celt of 0 copies nothing and still returns 0.
            if (I == celt) return 0; else return 1;
        }

        protected internal int Reset() {            
            FCurrentIndex = 0;
            return 0;
        }

        int UCOMIEnumString.Reset() {
    return Reset();
        }

        protected internal int Skip(int celt) {            
            int C = GetCount();
            // Example with 5 items and the cursor at 2: skipping 3 lands on 5, which is not below
            // the count, so the cursor returns to 0 and the result is 1. Skipping 2 instead leaves
            // the cursor at 4 and returns 0.
            FCurrentIndex += celt;
            if (FCurrentIndex < C) return 0; else {
                FCurrentIndex = 0;
                return 1;
            }
        }

        int UCOMIEnumString.Skip(int celt) {
    return Skip(celt);
        }

        /// <summary>
        /// Index must lie within the list. Next only calls this while the cursor is below the
        /// count.
        /// </summary>
        protected internal string GetString(int Index) {            
            return FItems[Index].Caption;
        }

        protected internal int GetCount() {            
            return FItems.Count;
        }

        public TComboBoxExEnumerator(TComboExItems Items) {
            FItems = Items;
        }

        public void Free() {
            Elrevia.Delphi.System.TObjectHelper.Free(this);
        }

        [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
        public Elrevia.Delphi.System.TMetaClass ClassType() {
            return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
        }

        public static string ClassName(MetaTComboBoxExEnumerator Self) {
            return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
        }

        public static bool ClassNameIs(MetaTComboBoxExEnumerator Self, [In] string Name) {
            return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
        }

        [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
        public static Elrevia.Delphi.System.TMetaClass ClassParent(MetaTComboBoxExEnumerator Self) {
            return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
        }

        public static System.Type ClassInfo(MetaTComboBoxExEnumerator Self) {
            return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
        }

        public static bool InheritsFrom(MetaTComboBoxExEnumerator Self, Elrevia.Delphi.System.TMetaClass AClass) {
            return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
        }

        public static System.Reflection.MemberInfo MethodAddress(MetaTComboBoxExEnumerator Self, [In] string AName) {
            return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
        }

        public static string MethodName(MetaTComboBoxExEnumerator Self, System.Reflection.MemberInfo ACode) {
            return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([In] string AName) {
            return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message) {
            Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
        }

        static TComboBoxExEnumerator() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        protected internal partial class MetaTComboBoxExEnumerator : Elrevia.Delphi.System.TMetaClass {
            public MetaTComboBoxExEnumerator() {
                FInstanceTypeHandle = typeof(TComboBoxExEnumerator).TypeHandle;
            }

            static MetaTComboBoxExEnumerator() {
                // Stores the shared meta instance in apd, then runs the enumerator's static
                // constructor, which in turn initializes Unit.
                apd = new MetaTComboBoxExEnumerator();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TComboBoxExEnumerator).TypeHandle);
            }
                        
                        /// <summary>
                        /// Builds a new enumerator over Items through the meta class. Being
                        /// virtual, it can be replaced by a derived meta class.
                        /// </summary>
                        public virtual object __n44d8890f883820620ec58307(TComboExItems Items) {
                                return new TComboBoxExEnumerator(Items);
            }
        }
    }
}
