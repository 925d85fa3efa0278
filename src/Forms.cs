/*
 * Declares a pair of cursor bookkeeping classes and a small flag table. TCursorInfo holds a
 * TCursorRec and a default cursor value, and each TCursorRec carries an Index, a Handle and a Next
 * link to another record. Object services such as Free, ClassType, ClassName and InheritsFrom are
 * forwarded to TObjectHelper, and the class-level ones are static and take the nested metaclass as
 * Self. Each metaclass creates its shared Instance in its static constructor and then forces its
 * instance class's static constructor, which in turn forces Unit's. Touching a metaclass therefore
 * initializes the instance class and Unit as well.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Variants;

namespace Elrevia.Vcl.Forms
{
    /// <summary>
    /// One-byte layout with no instance fields; the type exists only to carry the static ShowFlags
    /// array.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1, Size=1)]
    struct ShowFlagTable
    {
        internal static UInt16[] ShowFlags;
        static ShowFlagTable()
        {
            // Forces Unit's static constructor before the array is built, so whatever Unit sets up
            // is in place first; RunClassConstructor does nothing if that constructor has already
            // run.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                typeof(Unit).TypeHandle);
            // Two fixed entries, assigned once during type initialization.
            ShowFlags = new UInt16[] { 151, 87 };
        }
    }

    public class TCursorInfo : System.Object
    {
        /// <summary>
        /// First record of the chain; further records are reached through each record's Next field.
        /// </summary>
        internal TCursorRec FList;
        internal UInt32 FDefaultCursor;
        public void Free()
        {
            // Release goes through TObjectHelper, as Free does in every class in these files.
            Elrevia.Delphi.System.TObjectHelper.Free(this);
        }

        [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
        public Elrevia.Delphi.System.TMetaClass ClassType()
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
        }

        /// <summary>
        /// Class-level queries are static and take the metaclass as Self, because a metaclass
        /// object stands in for the class; the instance method ClassType returns such an object.
        /// </summary>
        public static System.String ClassName(MetaTCursorInfo Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
        }

        public static System.Boolean ClassNameIs(MetaTCursorInfo Self, [In] System.String Name)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
        }

        [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
        public static Elrevia.Delphi.System.TMetaClass ClassParent(MetaTCursorInfo Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
        }

        public static System.Type ClassInfo(MetaTCursorInfo Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
        }

        public static System.Boolean InheritsFrom(MetaTCursorInfo Self, Elrevia.Delphi.System.TMetaClass AClass)
        {
            return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
        }

        public static System.Reflection.MemberInfo MethodAddress(MetaTCursorInfo Self, [In] System.String AName)
        {
            return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
        }

        public static System.String MethodName(MetaTCursorInfo Self, System.Reflection.MemberInfo ACode)
        {
            return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
        }

        /// <summary>
        /// FieldAddress and Dispatch act on the instance and pass this, unlike the static
        /// class-level members above.
        /// </summary>
        public System.Object FieldAddress([In] System.String AName)
        {
            return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref System.Object Message)
        {
            Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Forces Unit's static constructor the first time TCursorInfo is touched.
        /// </summary>
        static TCursorInfo()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                typeof(Unit).TypeHandle);
        }

        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaTCursorInfo : Elrevia.Delphi.System.TMetaClass
        {
            public static MetaTCursorInfo Instance;
            public MetaTCursorInfo()
            {
                this.FInstanceTypeHandle = typeof(TCursorInfo).TypeHandle;
            }

            /// <summary>
            /// Instance is assigned before TCursorInfo's static constructor is forced, so code
            /// running during that initialization already finds it set.
            /// </summary>
            static MetaTCursorInfo()
            {
                MetaTCursorInfo.Instance = new MetaTCursorInfo();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(TCursorInfo).TypeHandle);
            }

            /// <summary>
            /// Builds a fresh TCursorInfo through its parameterless constructor, so callers holding
            /// only the metaclass can create instances.
            /// </summary>
            public virtual System.Object __n44d8890f883820620ec58307()
            {
                return new TCursorInfo();
            }
        }

    }

    /// <summary>
    /// Record linked to the next one through Next; Index and Handle are plain public fields with no
    /// checks on assignment.
    /// </summary>
    public class TCursorRec : System.Object
    {
        public TCursorRec Next;
        public System.Int32 Index;
        public UInt32 Handle;
        public void Free()
        {
            Elrevia.Delphi.System.TObjectHelper.Free(this);
        }

        [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
        public Elrevia.Delphi.System.TMetaClass ClassType()
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
        }

        public static System.String ClassName(MetaTCursorRec Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
        }

        public static System.Boolean ClassNameIs(MetaTCursorRec Self, [In] System.String Name)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
        }

        [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
        public static Elrevia.Delphi.System.TMetaClass ClassParent(MetaTCursorRec Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
        }

        public static System.Type ClassInfo(MetaTCursorRec Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
        }

        public static System.Boolean InheritsFrom(MetaTCursorRec Self, Elrevia.Delphi.System.TMetaClass AClass)
        {
            return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
        }

        public static System.Reflection.MemberInfo MethodAddress(MetaTCursorRec Self, [In] System.String AName)
        {
            return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
        }

        public static System.String MethodName(MetaTCursorRec Self, System.Reflection.MemberInfo ACode)
        {
            return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
        }

        public System.Object FieldAddress([In] System.String AName)
        {
            return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref System.Object Message)
        {
            Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Forces Unit's static constructor the first time TCursorRec is touched.
        /// </summary>
        static TCursorRec()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                typeof(Unit).TypeHandle);
        }

        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaTCursorRec : Elrevia.Delphi.System.TMetaClass
        {
            public static MetaTCursorRec Instance;
            public MetaTCursorRec()
            {
                this.FInstanceTypeHandle = typeof(TCursorRec).TypeHandle;
            }

            /// <summary>
            /// Same order as the other metaclasses: Instance first, then the instance class's
            /// static constructor.
            /// </summary>
            static MetaTCursorRec()
            {
                MetaTCursorRec.Instance = new MetaTCursorRec();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(TCursorRec).TypeHandle);
            }

            public virtual System.Object __n44d8890f883820620ec58307()
            {
                return new TCursorRec();
            }
        }

    }

}
