/*
 * Holds minimum and maximum width and height limits for the control passed to the constructor, and
 * keeps each min/max pair consistent as values change. Every property setter routes through
 * SetConstraints with an index. That method stores the value, pulls the partner value into line
 * when a positive maximum would fall below its minimum, and then raises OnChange once. A maximum
 * of zero is never checked against, so it acts as no upper limit. Copying between instances goes
 * through AssignTo, which sets all four fields directly and fires the destination's change
 * notification.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Reflection;
using Elrevia.Vcl.Classes;
using Elrevia.Delphi.System;
using AppString = System.String;

namespace Elrevia.Vcl.Controls
{
	public class TSizeConstraints : MarshalByRefObject, Elrevia.Vcl.Classes.IPersistentVirtuals
	{
		internal TControl FControl;
		internal TConstraintSize FMaxHeight;
		internal TConstraintSize FMaxWidth;
		internal TConstraintSize FMinHeight;
		internal TConstraintSize FMinWidth;
		internal TNotifyEvent FOnChange;
		/// <summary>
		/// Index 0 is MaxHeight, 1 MaxWidth, 2 MinHeight and 3 MinWidth; other indexes do nothing.
		/// Setting an unchanged value skips Change. Example: with MinHeight 100, setting MaxHeight
		/// to 50 also lowers MinHeight to 50, while setting MaxHeight to 0 leaves MinHeight at 100.
		/// </summary>
		internal void SetConstraints(int Index, TConstraintSize Value)
		{
			switch (Index)
			{
				case 0:
				{
					if (Value != FMaxHeight)
					{
						FMaxHeight = Value;
						if (Value > 0 && Value < FMinHeight)
						{
							FMinHeight = Value;
						}

						Change();
					}

					break;
				}

				case 1:
				{
					if (Value != FMaxWidth)
					{
						FMaxWidth = Value;
						if (Value > 0 && Value < FMinWidth)
						{
							FMinWidth = Value;
						}

						Change();
					}

					break;
				}

				case 2:
				{
					if (Value != FMinHeight)
					{
						FMinHeight = Value;
						// Raising a minimum above a positive maximum drags the maximum up with it.
						// For example, with MaxHeight 80, setting MinHeight to 120 makes both 120.
						if (FMaxHeight > 0 && Value > FMaxHeight)
						{
							FMaxHeight = Value;
						}

						Change();
					}

					break;
				}

				case 3:
				{
					if (Value != FMinWidth)
					{
						FMinWidth = Value;
						if (FMaxWidth > 0 && Value > FMaxWidth)
						{
							FMaxWidth = Value;
						}

						Change();
					}

					break;
				}
			}
		}

		/// <summary>
		/// Calls the single stored handler, if one is set, with this instance as sender. Subclasses
		/// can override this to react to every constraint change.
		/// </summary>
		protected internal virtual void Change()
		{
			if (FOnChange != null)
			{
				FOnChange(this);
			}
		}

		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			if (Dest is TSizeConstraints)
			{
				TSizeConstraints LDest;
				LDest = Dest as TSizeConstraints;
				// Fields are copied directly and skip SetConstraints, so no clamping happens and
				// the destination raises Change once rather than once per value.
				LDest.FMinHeight = FMinHeight;
				LDest.FMaxHeight = FMaxHeight;
				LDest.FMinWidth = FMinWidth;
				LDest.FMaxWidth = FMaxWidth;
				LDest.Change();
			}
			else
			{
				// Any other destination type is handed to the shared persistence helper.
				TPersistentHelper.AssignTo(this, Dest);
			}
		}

		/// <summary>
		/// The explicit interface members forward to the virtual methods, so callers using
		/// IPersistentVirtuals reach subclass overrides.
		/// </summary>
		void Elrevia.Vcl.Classes.IPersistentVirtuals.AssignTo(MarshalByRefObject Dest)
		{
			AssignTo(Dest);
		}

		protected internal TControl Control
		{
			get
			{
				return FControl;
			}
		}

		public TSizeConstraints(TControl Control)
		{
			TPersistentHelper.Create(this);
			FControl = Control;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnChange()
		{
			return FOnChange;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnChange(TNotifyEvent Value)
		{
			FOnChange = Value;
		}

		/// <summary>
		/// The event holds a single handler. Adding one replaces any previous handler, and removing
		/// clears it only when the same delegate is the one stored.
		/// </summary>
		[Browsable(false)]
		public event TNotifyEvent OnChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnChange(value);
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_OnChange() == (object)value)
				{
					set_OnChange(null);
				}
			}
		}

		[Browsable(true)]
		[DefaultValue(0)]
		public TConstraintSize MaxHeight
		{
			get
			{
				return FMaxHeight;
			}

			set
			{
				SetConstraints(0, value);
			}
		}

		[Browsable(true)]
		[DefaultValue(0)]
		public TConstraintSize MaxWidth
		{
			get
			{
				return FMaxWidth;
			}

			set
			{
				SetConstraints(1, value);
			}
		}

		[Browsable(true)]
		[DefaultValue(0)]
		public TConstraintSize MinHeight
		{
			get
			{
				return FMinHeight;
			}

			set
			{
				SetConstraints(2, value);
			}
		}

		[Browsable(true)]
		[DefaultValue(0)]
		public TConstraintSize MinWidth
		{
			get
			{
				return FMinWidth;
			}

			set
			{
				SetConstraints(3, value);
			}
		}

		protected internal virtual void DefineProperties(TFiler Filer)
		{
			TPersistentHelper.DefineProperties(this, Filer);
		}

		void Elrevia.Vcl.Classes.IPersistentVirtuals.DefineProperties(TFiler Filer)
		{
			DefineProperties(Filer);
		}

		protected internal virtual MarshalByRefObject GetOwner()
		{
			return TPersistentHelper.GetOwner(this);
		}

		MarshalByRefObject Elrevia.Vcl.Classes.IPersistentVirtuals.GetOwner()
		{
			return GetOwner();
		}

		public virtual void Assign(MarshalByRefObject Source)
		{
			TPersistentHelper.Assign(this, Source);
		}

		public virtual AppString GetNamePath()
		{
			return TPersistentHelper.GetNamePath(this);
		}

		public virtual Elrevia.Vcl.Classes.IDesignerNotify GetRootDesigner()
		{
			return TPersistentHelper.GetRootDesigner(this);
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(TClass))]
		public Elrevia.Delphi.System.TMetaClass ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		[return: TAliasType(typeof(TClass))]
		public static Elrevia.Delphi.System.TMetaClass ClassParent(TMetaclass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		public static AppString ClassName(TMetaclass Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		public static bool ClassNameIs(TMetaclass Self, [In] AppString Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		public static Type ClassInfo(TMetaclass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		public static bool InheritsFrom(TMetaclass Self, Elrevia.Delphi.System.TMetaClass AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		public static MemberInfo MethodAddress(TMetaclass Self, [In] AppString AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		public static AppString MethodName(TMetaclass Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([In] AppString AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}

		/// <summary>
		/// Metaclass with one shared instance; its factory builds a TSizeConstraints bound to the
		/// given control.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class TMetaclass : Elrevia.Delphi.System.TMetaClass
		{
			public static TMetaclass __o__TSizeConstraints;
			public TMetaclass()
			{
				FInstanceTypeHandle = typeof(TSizeConstraints).TypeHandle;
			}

			static TMetaclass()
			{
				__o__TSizeConstraints = new TMetaclass();
			}

			public virtual object __n44d8890f883820620ec58307(TControl Control)
			{
				return new TSizeConstraints(Control);
			}
		}
	}
}
