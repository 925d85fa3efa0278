/*
 * Holds the shared state for reading or writing components through a stream: the stream itself, a
 * byte buffer with its position and count, the root and lookup root components, an ancestor object
 * and a flag for skipping children. Subclasses must supply DefineProperty, DefineBinaryProperty
 * and FlushBuffer. The constructor sizes the buffer, and assigning Root goes through the
 * overridable SetRoot. Class-level queries such as ClassName are static methods that take a
 * TFiler.MetaClass and forward to TObjectHelper, and the nested MetaClass describes TFiler as a
 * class reference.
 */
using System;
using System.ComponentModel;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.Classes
{

	public abstract class TFiler
	{
		internal TStream FStream;

		/// <summary>
		/// Sized by the constructor to BufSize bytes, or to zero bytes when BufSize is zero or
		/// negative.
		/// </summary>
		internal byte[] FBuffer;

		internal int FBufPos;

		internal int FBufCount;

		internal Component FRoot;

		internal Component FLookupRoot;

		internal MarshalByRefObject FAncestor;

		internal bool FIgnoreChildren;

		public abstract void DefineProperty([System.Runtime.InteropServices.In] string Name, TReaderProc ReadData, TWriterProc WriteData, bool HasData);

		public abstract void DefineBinaryProperty([System.Runtime.InteropServices.In] string Name, TStreamProc ReadData, TStreamProc WriteData, bool HasData);

		public abstract void FlushBuffer();

		/// <summary>
		/// The base behaviour only stores the component, but the Root setter always routes through
		/// here, so an override sees every assignment.
		/// </summary>
		protected internal virtual void SetRoot(Component Value)
		{
			this.FRoot = Value;
		}

		public TFiler(TStream Stream, int BufSize) : base()
		{
			TFiler vm;
			vm = this;
			this.FStream = Stream;
			byte[] vn;
			byte[] vo;
			vn = this.FBuffer;
			// A non-positive BufSize gives an empty array instead of an exception; for example,
			// BufSize 4096 gives 4096 bytes and BufSize -1 gives 0.
			vo = new byte[BufSize <= 0 ? 0 : BufSize];
			// Copies any existing buffer contents up to the shorter of the two lengths, so the old
			// bytes land at the start of the new array.
			if (BufSize > 0 && vn != null)
			{
				for (int iter12 = 0, iterMax12 = global::System.Math.Min(vn.Length - 1, vo.Length - 1); iter12 <= iterMax12; iter12++)
				{
					vo[iter12] = vn[iter12];
				}
			}
			// The new array is assigned only after the copy, and it is never null, so FBuffer is
			// always non-null once construction finishes.
			vm.FBuffer = vo;
		}

		/// <summary>
		/// Root component of the current object hierarchy for filing or stream generation
		/// </summary>
		[Browsable(false)]
		public Component Root
		{
			get
			{
				return FRoot;
			}
			set
			{
				// Goes through SetRoot rather than writing FRoot, so subclass overrides take
				// effect.
				SetRoot(value);
			}
		}

		/// <summary>
		/// Root component of the current object hierarchy used for component lookup sessions
		/// </summary>
		[Browsable(false)]
		public Component LookupRoot
		{
			// There is no setter, so FLookupRoot changes only through direct internal access to
			// the field.
			get
			{
				return FLookupRoot;
			}
		}

		/// <summary>
		/// An component instance that this object inherits from.
		/// </summary>
		[Browsable(false)]
		public MarshalByRefObject Ancestor
		{
			get
			{
				return FAncestor;
			}
			set
			{
				FAncestor = value;
			}
		}

		/// <summary>
		/// A boolean indicating if child objects should be ignored when loading or storing an object instance.
		/// </summary>
		[Browsable(false)]
		public bool IgnoreChildren
		{
			get
			{
				return FIgnoreChildren;
			}
			set
			{
				FIgnoreChildren = value;
			}
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
		public Elrevia.Delphi.System.TMetaClass ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		/// <summary>
		/// This and the other static class queries below take the metaclass instead of an instance,
		/// so they work without a TFiler object, and each one forwards unchanged to TObjectHelper.
		/// </summary>
		public static string ClassName(TFiler.MetaClass Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		public static bool ClassNameIs(TFiler.MetaClass Self, [System.Runtime.InteropServices.In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[return: TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
		public static Elrevia.Delphi.System.TMetaClass ClassParent(TFiler.MetaClass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		public static global::System.Type ClassInfo(TFiler.MetaClass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		public static bool InheritsFrom(TFiler.MetaClass Self, Elrevia.Delphi.System.TMetaClass AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		public static global::System.Reflection.MemberInfo MethodAddress(TFiler.MetaClass Self, [System.Runtime.InteropServices.In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		public static string MethodName(TFiler.MetaClass Self, global::System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([System.Runtime.InteropServices.In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}

		/// <summary>
		/// Forces the Unit class constructor to run before any TFiler static member is used, so the
		/// unit's initialisation always comes first.
		/// </summary>
		static TFiler()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Unit)).TypeHandle);
		}


		[CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class MetaClass : Elrevia.Delphi.System.TMetaClass
		{
			public static TFiler.MetaClass Instance;

			public MetaClass()
			{
				FInstanceTypeHandle = typeof(TFiler).TypeHandle;
			}

			/// <summary>
			/// Creates the shared Instance before running TFiler's static constructor, so touching
			/// the metaclass first also triggers the unit initialisation above.
			/// </summary>
			static MetaClass()
			{
				Instance = new TFiler.MetaClass();
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(TFiler)).TypeHandle);
			}

			/// <summary>
			/// Passes Stream and BufSize to the two-parameter TFiler constructor through
			/// Activator.CreateInstance, and it is virtual so derived metaclasses can replace it.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307(TStream Stream, int BufSize)
			{
				return global::System.Activator.CreateInstance(typeof(TFiler), new object[] { Stream, BufSize });
			}

		}

	}

}
