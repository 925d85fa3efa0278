using System;
using System.Text;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.TypInfo;
namespace Elrevia.Vcl.Classes
{
	/// <summary>
	/// <para>Encapsulates a reader for the component <c>TReader</c>.</para>
	/// <para>The <c>TReader</c> class inherits from the <c>Classes.TFiler</c> class. A reader reads trees of components and property values from a stream as created and written with a writer. To access properties of the variable objects, <c>TReader</c> uses run-time type information functions in the <c>TypInfo</c> unit.</para>
	/// </summary>
	public class TReader : TFiler, IDisposable
	{
		#region fields
		internal Component FOwner;
		internal Component FParent;
		internal TList FFixups;
		internal TList FLoaded;
		internal TFindMethodEvent FOnFindMethod;
		internal TFindMethodInstanceEvent FOnFindMethodInstance;
		internal TSetNameEvent FOnSetName;
		internal TReferenceNameEvent FOnReferenceName;
		internal TAncestorNotFoundEvent FOnAncestorNotFound;
		internal TReaderError FOnError;
		internal TFindComponentClassEvent FOnFindComponentClass;
		internal TCreateComponentEvent FOnCreateComponent;
		internal TFindComponentInstanceEvent FOnFindComponentInstance;
		internal String FPropName;
		internal TClassFinder FFinder;
		internal bool FCanHandleExcepts;

		#endregion
		#region nested types

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTReader : TFiler.MetaClass
		{
			public static MetaTReader Instance;
			public MetaTReader()
			{
				this.FInstanceTypeHandle = typeof(TReader).TypeHandle;
				base.FClassParent = TFiler.MetaClass.Instance;
			}

            static MetaTReader()
            {
                // Creating the metaclass instance also runs TReader's static initialization.
                Instance = new MetaTReader();
                RuntimeHelpers.RunClassConstructor(typeof(TReader).TypeHandle);
            }

			public override System.Object __n44d8890f883820620ec58307(TStream Stream, System.Int32 BufSize)
			{
				return new TReader(Stream, BufSize);
			}
		}
		#endregion
		#region fields
		/// <summary>
		/// <para>The protected <c>Disposed_</c> field is false by default, and remains so until the reader is disposed.</para>
		/// </summary>
		protected internal bool Disposed_ = false;
		#endregion

		#region methods

		#region protected
		/// <summary>
		/// Prefers a constructor that takes the owner. Otherwise it uses a parameterless one and
		/// inserts the result into Owner when there is one. With neither, Error is called and the
		/// result is null whatever it returns.
		/// </summary>
		internal Component CreateComponentFromType([TAliasType(typeof(TComponentClass))] Elrevia.Delphi.System.TMetaClass ComponentClass, Component Owner)
		{
			ConstructorInfo cons;
			Component Result;
			cons = TObjectHelper.ClassInfo(ComponentClass).GetConstructor(new Type[] { typeof(Component) });
			if (cons != null)
				Result = cons.Invoke(new Object[] { Owner }) as Component;
			else
			{
				cons = TObjectHelper.ClassInfo(ComponentClass).GetConstructor(new Type[0]);
				if (cons != null)
				{
					Result = cons.Invoke(new Object[0]) as Component;
					if (Owner != null)
						TComponentHelper.InsertComponent(Owner, Result);
				}
				else
				{
					Error(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SNoConstructorFound"));
					Result = null;
				}
			}
			return Result;
		}
		/// <summary>
		/// Resolves every reference collected while reading, then frees the list whatever happens.
		/// A name that is not found locally but has a root part moves to GlobalFixupList, to be
		/// resolved when that root loads.
		/// </summary>
		internal void DoFixupReferences()
		{
			if (FFixups != null)
			{
				try
				{
					int Last = FFixups.Count - 1;
					for (int i = 0; i <= Last; i++)
					{
						TPropFixup Fixup = FFixups[i] as TPropFixup;
						String Path = Fixup.FName;
						// OnReferenceName may rewrite the name before it is looked up under the
						// fixup's instance root.
						ReferenceName(ref Path);
						Object Instance = Unit.FindNestedComponent(Fixup.FInstanceRoot, Path);
						if (Instance == null && FOnFindComponentInstance != null)
							FOnFindComponentInstance(this, Path, ref Instance);
						Unit.RemoveGlobalFixup(FFixups[i] as TPropFixup);
						if (Instance == null && Fixup.MakeGlobalReference())
						{
							Unit.GlobalFixupList.Add(FFixups[i]);
							// Ownership passes to the global list. The null slot keeps FreeFixups
							// from freeing it.
							FFixups[i] = null;
						}
						else
							Fixup.ResolveReference(Instance);
					}
				}
				finally
				{
					FreeFixups();
				}
			}
		}
		/// <summary>
		/// Guarantees that NumBytes unread bytes sit contiguously at FBufPos. The unread tail is
		/// first moved to the front of the buffer and topped up. The buffer is grown only when it
		/// is shorter than NumBytes, and only after checking that the stream still holds that many
		/// bytes, so a corrupt length cannot force a huge allocation. Example: a 4096-byte buffer
		/// asked for 10000 bytes while 5000 remain raises EReadError.
		/// </summary>
		internal void EnsureAtLeast(int NumBytes)
		{
			if (FBufCount - FBufPos < NumBytes)
			{
				ReadBuffer(FBufCount - FBufPos);
				if ((FBuffer == null ? 0 : FBuffer.Length) < NumBytes)
				{
					if (NumBytes > AvailableBytes())
						throw new EReadError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SReadError"));
					// ReadBuffer above left the kept bytes at index 0. Copying the head of the old
					// buffer carries them over, and the refill then keeps FBufCount of them.
					byte[] OldBuffer = FBuffer;
					FBuffer = new byte[NumBytes < 0 ? 0 : NumBytes];
					if (NumBytes > 0 && OldBuffer != null)
						Array.Copy(OldBuffer, FBuffer, OldBuffer.Length > NumBytes ? NumBytes : OldBuffer.Length);
					ReadBuffer(FBufCount);
				}
				if (FBufCount - FBufPos < NumBytes)
					throw new EReadError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SReadError"));
			}
		}
		private long AvailableBytes()
		{
			return (FBufCount - FBufPos) + (FStream.Size - FStream.Position);
		}
		internal void FreeFixups()
		{
			if (FFixups != null)
			{
				int Last = FFixups.Count - 1;
				// Slots that DoFixupReferences emptied are skipped.
				for (int i = 0; i <= Last; i++)
				{
					(FFixups[i] as TPropFixup)?.Free();
				}
				FFixups?.Free();
				FFixups = null;
			}
		}
		[return: TAliasType(typeof(TPersistentClass))]
		internal Elrevia.Delphi.System.TMetaClass GetFieldClass(Object Instance, [In] String AClassName)
		{
			// The first field whose type name matches decides. A type not derived from
			// MarshalByRefObject returns null without trying the finder.
			FieldInfo[] fields = TObjectHelper.ClassInfo(Elrevia.Delphi.System.Unit.GetMetaFromObject(Instance)).GetFields();
			int Last = (fields == null ? 0 : fields.Length) - 1;
			for (int i = 0; i <= Last; i++)
			{
				FieldInfo fieldVar = fields[i];
				if (ClassNameMatches(AClassName, fieldVar.FieldType.Name))
				{
					if (typeof(MarshalByRefObject).IsAssignableFrom(fieldVar.FieldType))
						return Elrevia.Delphi.System.Unit.TypeHandleToClass(fieldVar.FieldType.TypeHandle);
					else
						return null;
				}
			}
			if (FFinder != null)
				return FFinder.GetClass(AClassName);
			else
				return Unit.GetClass(AClassName);
		}
		/// <summary>
		/// The logical position is the stream position minus the bytes buffered but not yet
		/// consumed. Example: a stream at 4096 after a 4096-byte fill, with FBufPos 100, gives 100.
		/// </summary>
		internal int GetPosition()
		{
			return unchecked((int)(FStream.Position - (FBufCount - FBufPos)));
		}
		/// <summary>
		/// Moves the last Keeping bytes to the front and fills the rest from the stream. A read of
		/// zero bytes means end of stream and always raises EReadError, so no caller ever sees a
		/// short buffer without an error.
		/// </summary>
		internal void ReadBuffer([DefaultParameterValue(0)] int Keeping)
		{
			if (Keeping > 0)
				Array.Copy(FBuffer, FBufCount - Keeping, FBuffer, 0, Keeping);
			FBufCount = FStream.Read(ref FBuffer, Keeping, (FBuffer == null ? 0 : FBuffer.Length) - Keeping);
			if (FBufCount == 0)
				throw new EReadError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SReadError"));
			FBufCount += Keeping;
			FBufPos = 0;
		}
		internal void ReadDataInner(Component Instance)
		{
			while (!EndOfList()) ReadProperty(Instance);
			ReadListEnd();
			Component SaveParent = FParent;
			Component SaveOwner = FOwner;
			FParent = (Elrevia.Delphi.System.Unit.GetClassHelper(Instance, typeof(TComponentHelper)) as IComponentVirtuals).GetChildParent();
			try
			{
				FOwner = (Elrevia.Delphi.System.Unit.GetClassHelper(Instance, typeof(TComponentHelper)) as IComponentVirtuals).GetChildOwner();
				if (FOwner == null)
					FOwner = Root;
				while (!EndOfList()) ReadComponent(null);
				ReadListEnd();
			}
			finally
			{
				FParent = SaveParent;
				FOwner = SaveOwner;
			}
		}
		/// <summary>
		/// Looks first in the field types of Root, then in those of the lookup root when it
		/// differs, then in the class finder or the registered classes. OnFindComponentClass may
		/// replace the result. Anything that does not descend from Component raises ClassNotFound.
		/// </summary>
		[return: TAliasType(typeof(TComponentClass))]
		internal Elrevia.Delphi.System.TMetaClass FindComponentClass([In] String ClassName)
		{
			Elrevia.Delphi.System.TMetaClass Result = GetFieldClass(Root, ClassName);
			if (Result == null && FLookupRoot != null && !Object.Equals(FLookupRoot, Root))
				Result = GetFieldClass(FLookupRoot, ClassName);
			if (FOnFindComponentClass != null)
				FOnFindComponentClass.Invoke(this, ClassName, ref Result);
			if (Result == null || !TObjectHelper.InheritsFrom(Result, Elrevia.Delphi.System.Unit.TypeHandleToClass(typeof(Component).TypeHandle)))
				Unit.ClassNotFound(ClassName);
			return Result;
		}
		/// <summary>
		/// <para>Triggers the OnError event, via a Boolean return.</para>
		/// </summary>
		protected internal virtual bool Error([In] String Message)
		{
			// Without an OnError handler, the error is never treated as handled, so callers
			// rethrow.
			bool Result = false;
			if (FOnError != null)
				FOnError(this, Message, ref Result);
			return Result;
		}
		/// <summary>
		/// <para>Called by <c>ReadComponent</c>, <c>FindAncestorComponent</c> looks up an inherited component of a specified name in the lookup root, consulting the <c>OnAncestorNotFound</c> event when it is missing.</para>
		/// <para>Parameters</para>
		/// <para><c>Name</c>: The name of the component.</para>
		/// <para><c>ComponentClass</c>: The class of the component.</para>
		/// </summary>
		protected internal virtual Component FindAncestorComponent([In] String Name, [TAliasType(typeof(TPersistentClass))] Elrevia.Delphi.System.TMetaClass ComponentClass)
		{
			Component Result;
			String SName = Name;
			Result = null;
			if (FLookupRoot != null)
				Result = TComponentHelper.FindComponent(FLookupRoot, SName);
			if (Result == null)
			{
				if (FOnAncestorNotFound != null)
					FOnAncestorNotFound(this, SName, ComponentClass, ref Result);
				// Raises SAncestorNotFound when neither the lookup root nor OnAncestorNotFound
				// supplies the component.
				if (Result == null)
					throw EStreamError.CreateFmt(EReadError.EReadErrorMeta.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SAncestorNotFound"), new Object[] { SName });
			}
			return Result;
		}
		/// <summary>
		/// <para>Called by <c>ReadPropValue</c> to obtain an instance of a specified method by name owned by a component.</para>
		/// <para>Parameters:</para>
		/// <para><c>Root</c>: The object that owns the instance of the method.</para>
		/// <para><c>MethodName</c>: The name of the desired method.</para>
		/// </summary>
		protected internal virtual TMethod FindMethodInstance(Component Root, [In] String MethodName)
		{
			TMethod Result = new TMethod();
			bool Error;
			// The handler sees the method found on Root and may replace it. If the handler leaves
			// Error set, or there is no handler, FindMethod decides. FindMethod raises
			// PropValueError unless OnFindMethod clears the error.
			if (FOnFindMethodInstance != null)
			{
				Result.Code = TObjectHelper.MethodAddress(Elrevia.Delphi.System.Unit.GetMetaFromObject(Root), MethodName);
				Result.Data = Root;
				Error = (Result.Code == null);
				FOnFindMethodInstance(this, MethodName, ref Result, ref Error);
			}
			else
				Error = true;
			if (Error)
			{
				Result.Data = Root;
				Result.Code = FindMethod(Root, MethodName);
			}
			return Result;
		}
		/// <summary>
		/// <para>Looks up a method by name on a component, consulting the <c>OnFindMethod</c> event.</para>
		/// <para>Parameters:</para>
		/// <para><c>Root</c>: The object that owns the method to find.</para>
		/// <para><c>MethodName</c>: The name of the method.</para>
		/// </summary>
		protected internal virtual MemberInfo FindMethod(Component Root, [In] String MethodName)
		{
			MemberInfo Result = TObjectHelper.MethodAddress(Elrevia.Delphi.System.Unit.GetMetaFromObject(Root), MethodName);
			bool Error = (Result == null);
			if (FOnFindMethod != null)
				FOnFindMethod(this, MethodName, ref Result, ref Error);
			if (Error)
				Unit.PropValueError();
			return Result;
		}
		/// <summary>
		/// <para>Used by <c>ReadComponent</c> to set the name of a component.</para>
		/// <para>Parameters:</para>
		/// <para><c>Component</c>: The component to name.</para>
		/// <para><c>Name</c>: The name of the component; event handlers may change it.</para>
		/// </summary>
		protected internal virtual void SetName(Component Component, ref String Name)
		{
			if (FOnSetName != null)
				FOnSetName(this, Component, ref Name);
			(Elrevia.Delphi.System.Unit.GetClassHelper(Component, typeof(TComponentHelper)) as IVclComponent).set_Name(Name);
		}
		/// <summary>
		/// <para>Reads a property and its value.</para>
		/// </summary>
		protected internal void ReadProperty(MarshalByRefObject AInstance)
		{
			TReadPropertyLocals Locals = default(TReadPropertyLocals);
			Locals.AInstance = AInstance;
			try
			{
				Locals.PropPath = ReadStr();
				try
				{
					int Dot;
					int Pos;
					int Len;
					MemberInfo PropInfo;
					MarshalByRefObject Instance;
					// Dot and Pos are 1-based, as Copy expects. Each pass takes the name up to the
					// next dot; if a dot follows, Instance moves to that class-typed property's
					// object. Example: "Font.Style" first looks up Font and makes its object the
					// instance, then leaves FPropName as "Style" for the final lookup.
					Dot = 1;
					Len = (Locals.PropPath == null ? 0 : Locals.PropPath.Length);
					Instance = Locals.AInstance;
					// Errors raised while walking the path or reading the value may be passed to
					// OnError. This is switched off only around DefineProperties.
					FCanHandleExcepts = true;
					for (; ; )
					{
						Pos = Dot;
						while (Dot <= Len && Locals.PropPath[Dot - 1] != '.')
						{
							Dot++;
						};
						FPropName = Elrevia.Delphi.System.Unit.Copy(Locals.PropPath, Pos, Dot - Pos);
						if (Dot > Len)
						{
							break;
						}
						PropInfo = Elrevia.Vcl.TypInfo.Unit.GetPropInfo(TObjectHelper.ClassType(Instance), FPropName, default(TTypeKinds));
						if (PropInfo == null)
							PropertyError(FPropName);
						Object ObjLookup = null;
						if (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(PropInfo)) == TTypeKind.tkClass)
							ObjLookup = Elrevia.Vcl.TypInfo.Unit.GetObjectProp(Instance, PropInfo, null);
						if (!(ObjLookup is MarshalByRefObject))
							InvalidPropertyPath(this);
						Instance = ObjLookup as MarshalByRefObject;
						Dot++;
					}
					PropInfo = Elrevia.Vcl.TypInfo.Unit.GetPropInfo(TObjectHelper.ClassType(Instance), FPropName, default(TTypeKinds));
					if (PropInfo != null)
						ReadPropValue(Instance, PropInfo);
					else
					{
						// Errors raised inside DefineProperties go past OnError, unless
						// DefineProperty or DefineBinaryProperty sets the flag again before
						// calling the reading method.
						FCanHandleExcepts = false;
						(Elrevia.Delphi.System.Unit.GetClassHelper(Instance, typeof(TPersistentHelper)) as IPersistentVirtuals).DefineProperties(this);
						FCanHandleExcepts = true;
						// DefineProperty and DefineBinaryProperty empty FPropName once they have
						// read the value. A name that is still set means no defined property
						// claimed it.
						if (Elrevia.Delphi.System.Unit.WStrCmp(FPropName, "") != 0)
							PropertyError(FPropName);
					}
				}
				catch (System.Exception Ex)
				{
					Elrevia.Delphi.System.Unit.FExceptObject = Ex;
					Exception E = Ex;
					// Always throws. The error is rewrapped as EReadError, naming the instance and
					// the property path, and then reaches the outer handler.
					RaisePropertyException(ref Locals, E);
					Elrevia.Delphi.System.Unit.FExceptObject = null;
				}
			}
			catch (System.Exception exc)
			{
				Elrevia.Delphi.System.Unit.FExceptObject = exc;
				Exception Ex2 = exc;
				// The exception propagates when there is no handler or when the handler returns
				// false. When OnError returns true, the property is dropped and reading goes on.
				if (!FCanHandleExcepts || !Error(Ex2.Message))
					throw;
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
		}

		/// <summary>
		/// <para>Called by ReadProperty to read the current value of a property.</para>
		/// <para><c>Instance</c>: The object that owns the property.</para>
		/// <para><c>PropInfo</c>: The property information returned by GetPropInfo from the TypInfo unit.</para>
		/// </summary>
		protected internal void ReadPropValue(MarshalByRefObject Instance, MemberInfo PropInfo)
		{
			TReadPropValueLocals Locals = default(TReadPropValueLocals);
			Locals.PropInfo = PropInfo;
			Locals.Instance = Instance;
			// A read-only property is accepted only when it holds a component flagged
			// csSubComponent. Every other read-only property raises SReadOnlyProperty.
			if (!Elrevia.Vcl.TypInfo.Unit.CanWrite(Locals.PropInfo))
				if (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(Locals.PropInfo)) != TTypeKind.tkClass || !(Elrevia.Vcl.TypInfo.Unit.GetObjectProp(Locals.Instance, Locals.PropInfo, null) is Component) || (TComponentHelper.get_ComponentStyle(Elrevia.Vcl.TypInfo.Unit.GetObjectProp(Locals.Instance, Locals.PropInfo, null) as Component) & TComponentStyle.csSubComponent) == 0)
					Unit.ReadError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SReadOnlyProperty"));
			Type PropType = TPropInfoHelper.PropType(Locals.PropInfo);
			switch (TTypeInfoHelper.Kind(PropType))
			{
				case TTypeKind.tkInteger:
					{
						// An identifier for an integer property goes through the IdentToInt
						// converter found for its type. If there is no converter, or the converter
						// rejects the name, PropValueError is raised.
						if (NextValue() == TValueType.vaIdent)
							SetIntegerFromIdent(Locals.Instance, Locals.PropInfo, ReadIdent());
						else
							Elrevia.Vcl.TypInfo.Unit.SetOrdProp(Locals.Instance, Locals.PropInfo, ReadInteger());
						break;
					}

				case TTypeKind.tkChar:
					Elrevia.Vcl.TypInfo.Unit.SetOrdProp(Locals.Instance, Locals.PropInfo, (byte)ReadAnsiChar());
					break;
				case TTypeKind.tkWChar:
					Elrevia.Vcl.TypInfo.Unit.SetOrdProp(Locals.Instance, Locals.PropInfo, ReadWideChar());
					break;
				case TTypeKind.tkEnumeration:
					Elrevia.Vcl.TypInfo.Unit.SetEnumProp(Locals.Instance, Locals.PropInfo, ReadIdent());
					break;
				case TTypeKind.tkFloat:
					Elrevia.Vcl.TypInfo.Unit.SetFloatProp(Locals.Instance, Locals.PropInfo, ReadFloat());
					break;
				case TTypeKind.tkLString:
					{
						AnsiString AnsiValue = default(AnsiString);
						AnsiValue.Data = Elrevia.Delphi.System.Unit.BytesOf(ReadString());
						Elrevia.Vcl.TypInfo.Unit.SetAnsiStrProp(Locals.Instance, Locals.PropInfo, AnsiValue);
						break;
					}

				case TTypeKind.tkString:
				case TTypeKind.tkWString:
					Elrevia.Vcl.TypInfo.Unit.SetWideStrProp(Locals.Instance, Locals.PropInfo, ReadWideString());
					break;
				case TTypeKind.tkSet:
					Elrevia.Vcl.TypInfo.Unit.SetSetProp(Locals.Instance, Locals.PropInfo, ReadSetAsText(PropType));
					break;
				case TTypeKind.tkClass:
					{
						// nil clears the reference, and a collection is read into the existing
						// object. Any other value is a component name that a fixup resolves later,
						// since that component may not exist yet.
						switch (NextValue())
						{
							case TValueType.vaNil:
								ReadValue();
								Elrevia.Vcl.TypInfo.Unit.SetOrdProp(Locals.Instance, Locals.PropInfo, 0);
								break;
							case TValueType.vaCollection:
								ReadValue();
								ReadCollection(Elrevia.Vcl.TypInfo.Unit.GetObjectProp(Locals.Instance, Locals.PropInfo, null) as TCollection);
								break;
							default:
								AddPropFixup(this, Locals.Instance, Locals.PropInfo, ReadIdent());
								break;
						}
						break;
					}

				case TTypeKind.tkMethod:
					{
						if (NextValue() == TValueType.vaNil)
						{
							ReadValue();
							Elrevia.Vcl.TypInfo.Unit.SetMethodProp(Locals.Instance, Locals.PropInfo, TReaderConsts.NilMethod);
						}
						else
						{
							TMethod method = FindMethodInstance(Root, ReadIdent());
							// Event handlers can accept a name that has no method behind it; the
							// property then keeps its value.
							if (method.Code != null)
								Elrevia.Vcl.TypInfo.Unit.SetMethodProp(Locals.Instance, Locals.PropInfo, method);
						}
						break;
					}

				case TTypeKind.tkVariant:
					ReadVariantProp(this, ref Locals);
					break;
				case TTypeKind.tkInt64:
					Elrevia.Vcl.TypInfo.Unit.SetInt64Prop(Locals.Instance, Locals.PropInfo, ReadInt64());
					break;
				case TTypeKind.tkInterface:
					ReadInterfaceProp(ref Locals, this);
					break;
				case TTypeKind.tkUnknown:
					break;
			}
		}
		/// <summary>
		/// <para>Used to resolve references from user subclasses of <c>TReader</c>, which have set the <c>OnReferenceName</c> event.</para>
		/// <para>Parameters:</para>
		/// <para><c>Name</c>: The name of the reference. The original value may be modified by event handlers.</para>
		/// </summary>
		protected internal virtual void ReferenceName(ref String Name)
		{
			if (FOnReferenceName != null)
				FOnReferenceName(this, ref Name);
		}
		/// <summary>
		/// <para>Called by <c>ReadProperty</c> to generate an exception when it can't find a property with a specified name.</para>
		/// <para>Parameters:</para>
		/// <para><c>Name</c>: The name of the property.</para>
		/// </summary>
		protected internal void PropertyError([In] String Name)
		{
			// The value is skipped before raising, so that if OnError handles the error, the next
			// property starts at the right place.
			SkipValue();
			Unit.PropertyNotFound(Name);
		}
		/// <summary>
		/// <para>Reads the properties and child components of a component and resolves the references read with them.</para>
		/// </summary>
		protected internal void ReadData(Component Instance)
		{
			// Only the outermost ReadData owns FFixups. Nested calls for child components add to
			// the same list, so references are resolved once the whole tree has been read, when
			// forward references can be found. Under BeginReferences the list already exists, and
			// FixupReferences resolves the references instead.
			if (FFixups == null)
			{
				FFixups = new TList();
				try
				{
					ReadDataInner(Instance);
					DoFixupReferences();
				}
				finally
				{
					FreeFixups();
				}
			}
			else
				ReadDataInner(Instance);
		}
		/// <summary>
		/// <para>Used to return the result of reading a stream as a set, coded as an integer.</para>
		/// </summary>
		protected internal int ReadSet(Type SetType)
		{
			return Convert.ToInt32(Elrevia.Vcl.TypInfo.Unit.GetSetValue(SetType, ReadSetAsText(SetType)));
		}
		/// <summary>
		/// <para>Called by <c>ReadSet</c>, <c>ReadSetAsText</c> converts the raw stream for a set property value to a set (coded as a text value).</para>
		/// <para>Parameters:</para>
		/// <para><c>SetType</c>: The type of the set.</para>
		/// </summary>
		protected internal string ReadSetAsText(Type SetType)
		{
			TValueType ValType;
			String S;
			String Result;
			try
			{
				ValType = ReadValue();
				if (ValType != TValueType.vaSet)
					Unit.PropValueError();
				// Each item is added with a leading space, for example " fsBold fsItalic". The
				// empty string ends the set.
				Result = "";
				do
				{
					S = ReadStr();
					if (string.CompareOrdinal(S, "") != 0)
						Result += " " + S;
				}
				while (!(string.CompareOrdinal(S, "") == 0));
			}
			catch (System.Exception exc)
			{
				// The rest of the set body is skipped so the stream stays aligned for whoever
				// handles the rethrown error.
				Elrevia.Delphi.System.Unit.FExceptObject = (exc is RuntimeWrappedException) ? (exc as RuntimeWrappedException).WrappedException : exc;
				SkipSetBody();
				throw;
			}
			return Result;
		}
		/// <summary>
		/// <para>Used to set the reader Position property.</para>
		/// </summary>
		protected internal void SetPosition(int Value)
		{
			// Any buffered bytes belong to the old position and are dropped.
			FStream.Position = Value;
			FBufPos = 0;
			FBufCount = 0;
		}
		/// <summary>
		/// <para>Skips the specified number of bytes in the stream.</para>
		/// </summary>
		protected internal unsafe void SkipBytes(int Count)
		{
			// Skips by reading pointer-sized pieces through Read, so the buffer is refilled as
			// needed. A Count of zero or less skips nothing.
			byte[] Buffer = new byte[sizeof(IntPtr)];
			if (Count > 0)
				do
				{
					if (Count > sizeof(IntPtr))
					{
						Read(ref Buffer, sizeof(IntPtr));
						Count -= sizeof(IntPtr);
					}
					else
					{
						Read(ref Buffer, Count);
						Count = 0;
					}
				}
				while (!(Count <= 0));
		}
		/// <summary>
		/// <para>If a read error occurs while reading a value of type vaSet with the ReadSetAsText method, SkipSetBody can allow the reader to skip ahead in the stream</para>
		/// </summary>
		protected internal void SkipSetBody()
		{
			while (!(string.CompareOrdinal(ReadStr(), "") == 0))
				;
		}
		/// <summary>
		/// <para>Skips the name and value of a property.</para>
		/// </summary>
		protected internal void SkipProperty()
		{
			ReadStr();
			SkipValue();
		}
		/// <summary>
		/// <para>Skips the data of a component, optionally including its header.</para>
		/// </summary>
		protected internal void SkipComponent(bool SkipHeader)
		{
			// Follows the layout ReadComponent reads: prefix, class name, component name, then the
			// property list and the child list. SkipHeader is false when the header has already
			// been read.
			TFilerFlags Flags = default(TFilerFlags);
			int Dummy = default(int);
			if (SkipHeader)
			{
				ReadPrefix(ref Flags, ref Dummy);
				ReadStr();
				ReadStr();
			}
			while (!EndOfList()) SkipProperty();
			ReadListEnd();
			while (!EndOfList()) SkipComponent(true);
			ReadListEnd();
		}
		#endregion

		#region protected
		/// <summary>
		/// <para>Allows user subclasses to have read-only access to the current value of the PropName property.</para>
		/// </summary>
		protected internal String PropName
		{
			get
			{
				return FPropName;
			}

		}
		/// <summary>
		/// <para>Allows the class to determine whether internal property-reading methods can handle exceptions when reading property paths or value errors.</para>
		/// </summary>
		protected internal bool CanHandleExceptions
		{
			get
			{
				return FCanHandleExcepts;
			}

		}
		#endregion
		#region public
		/// <summary>
		/// <para>Moves the stream back to the position of the reader and marks the reader as disposed.</para>
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				// Steps the stream back over the unread buffered bytes, leaving it just after the
				// last byte consumed. The guard makes this happen only once.
				FStream.Seek(FBufPos - FBufCount, TSeekOrigin.soCurrent);
				Disposed_ = true;
			}
		}
		/// <summary>
		/// <para>External data can be loaded under <c>BeginReferences</c>, which initializes internal lists.</para>
		/// </summary>
		public void BeginReferences()
		{
			// With FFixups already set, ReadData only collects references and leaves them to
			// FixupReferences.
			FLoaded = new TList();
			FFixups = new TList();
		}
		/// <summary>
		/// <para>Reads a value and verifies that it has the expected type (the value specified by <c>Value</c>).</para>
		/// </summary>
		public void CheckValue(TValueType Value)
		{
			if (ReadValue() != Value)
			{
				// Steps back over the wrong type byte so that SkipValue skips the whole unexpected
				// value. This keeps the stream aligned if OnError handles the error.
				FBufPos--;
				SkipValue();
				Unit.PropValueError();
			}
		}
		/// <summary>
		/// <para>Used by component property editors or other routines to identify and read properties of components not normally accessible to an application or property editor.</para>
		/// <para>Parameters:</para>
		/// <para><c>Name</c>: The name of the property to define.</para>
		/// <para><c>ReadData</c>: A reading method, such as ReadString, ReadInteger, or ReadCollection.</para>
		/// <para><c>WriteData</c>: Not used when the filer is a reader.</para>
		/// <para><c>HasData</c>: Not used when the filer is a reader.</para>
		/// </summary>
		public override void DefineProperty([In] String Name, TReaderProc ReadData, TWriterProc WriteData, bool HasData)
		{
			// The name matches case-insensitively. Emptying FPropName tells ReadProperty the value
			// was consumed.
			if (Elrevia.Vcl.SysUtils.Unit.SameText(Name, FPropName) && ReadData != null)
			{
				ReadData(this);
				FPropName = string.Empty;
			}
		}
		/// <summary>
		/// <para>Used to identify and read binary properties of components manually (that is, not through <c>DefineProperties</c> method of the <c>TPersistent</c> class.)</para>
		/// <para>Parameters:</para>
		/// <para><c>Name</c>: The name of the property to define.</para>
		/// <para><c>ReadData</c>: A Elrevia.Vcl.Classes.TStreamProc method that reads the property.</para>
		/// <para><c>WriteData</c>: Not used when the filer is a reader.</para>
		/// <para><c>HasData</c>: Not used when the filer is a reader.</para>
		/// </summary>
		public override void DefineBinaryProperty([In] String Name, TStreamProc ReadData, TStreamProc WriteData, bool HasData)
		{
			TMemoryStream Stream;
			int I = default(int);
			if (Elrevia.Vcl.SysUtils.Unit.SameText(Name, FPropName) && ReadData != null)
			{
				if (ReadValue() != TValueType.vaBinary)
				{
					// Steps back so the unexpected value is skipped whole. Setting the flag lets
					// OnError handle the error, since DefineProperties runs with it off.
					FBufPos--;
					SkipValue();
					FCanHandleExcepts = true;
					Unit.PropValueError();
				}
				Stream = new TMemoryStream();
				try
				{
					Read(ref I, 4);
					// The length must fit in what is left of the stream before the memory stream
					// is sized to it.
					if (I < 0 || I > AvailableBytes())
						throw new EReadError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SReadError"));
					Stream.SetSize(I);
					byte[] tmpM = Stream.Memory;
					Read(ref tmpM, I);
					// Errors raised by the reading method may likewise go to OnError.
					FCanHandleExcepts = true;
					ReadData(Stream);
				}
				finally
				{
					Stream.Free();
				}
				FPropName = string.Empty;
			}
		}
		/// <summary>
		/// <para>Called by <c>ReadData</c> to indicate that the next item to be read from the stream is the end of a list, to which no name is associated.</para>
		/// </summary>
		public bool EndOfList()
		{
			bool Result;
			Result = (ReadValue() == TValueType.vaNull);
			// The same peek as NextValue: the list-end byte is not consumed here, and ReadListEnd
			// consumes it.
			FBufPos--;
			return Result;
		}
		/// <summary>
		/// <para>Indicates that all requested items have been read and no more loading is necessary.</para>
		/// </summary>
		public void EndReferences()
		{
			FreeFixups();
			FLoaded?.Free();
			FLoaded = null;
		}
		/// <summary>
		/// <para>Called by ReadComponents, FixupReferences resolves any references to external objects and notifies the loaded components.</para>
		/// </summary>
		public void FixupReferences()
		{
			// Resolves local references first, then global ones, then calls Loaded on everything
			// read. FLoaded must have been created by BeginReferences.
			DoFixupReferences();
			Unit.GlobalFixupReferences();
			int Last = FLoaded.Count - 1;
			for (int i = 0; i <= Last; i++)
			{
				(Elrevia.Delphi.System.Unit.GetClassHelper(FLoaded[i] as Component, typeof(TComponentHelper)) as IComponentVirtuals).Loaded();
			}
		}
		public override void FlushBuffer()
		{
			// Position is computed from the buffer state, so it must be read before FBufPos and
			// FBufCount are cleared.
			FStream.Position = Position;
			FBufPos = 0;
			FBufCount = 0;
		}
		/// <summary>
		/// <para>Used to preview the next type of value in the stream.</para>
		/// </summary>
		public TValueType NextValue()
		{
			TValueType Result;
			// Peeks by reading the type byte and stepping back. ReadValue always leaves that byte
			// in the current buffer, even after a refill, so the decrement never crosses a buffer
			// boundary.
			Result = ReadValue();
			FBufPos--;
			return Result;
		}
		/// <summary>
		/// Copies across buffer refills in pieces of whatever is buffered, so Count may exceed the
		/// buffer size.
		/// </summary>
		public void Read(ref byte[] Buffer, int Offset, int Count)
		{
			if (Count > 0)
				do
				{
					int Len;
					Len = FBufCount - FBufPos;
					if (Len <= 0)
					{
						ReadBuffer(0);
						Len = FBufCount;
					}
					if (Len > Count)
						Len = Count;
					Array.Copy(FBuffer, FBufPos, Buffer, Offset, Len);
					Count -= Len;
					Offset += Len;
					FBufPos += Len;
				}
				while (!(Count <= 0));
		}
		public void Read(ref byte[] Buffer, int Count)
		{
			Read(ref Buffer, 0, Count);
		}
		public void Read(ref byte Buffer, [DefaultParameterValue(1)] int Count)
		{
			Buffer = 0;
			EnsureAtLeast(Count);
			if (Count >= 1)
				Buffer = FBuffer[FBufPos];
			FBufPos += Count;
		}
		/// <summary>
		/// Count 1 reads a single byte as the character; Count 2 or more reads a little-endian
		/// UTF-16 unit.
		/// </summary>
		public void Read(ref char Buffer, [DefaultParameterValue(2)] int Count)
		{
			Buffer = '\0';
			EnsureAtLeast(Count);
			if (Count == 1)
				Buffer = (char)FBuffer[FBufPos];
			else
				if (Count >= 2)
				Buffer = (char)(FBuffer[FBufPos] | FBuffer[FBufPos + 1] << 8);
			FBufPos += Count;
		}
		public void Read(ref AnsiChar Buffer, [DefaultParameterValue(1)] int Count)
		{
			Buffer = (AnsiChar)0;
			EnsureAtLeast(Count);
			if (Count >= 1)
				Buffer = (AnsiChar)FBuffer[FBufPos];
			FBufPos += Count;
		}
		public void Read(ref sbyte Buffer, [DefaultParameterValue(1)] int Count)
		{
			Buffer = 0;
			EnsureAtLeast(Count);
			if (Count > 0)
			{
				Buffer = (sbyte)FBuffer[FBufPos];
				if (Count > 1)
					Buffer |= (sbyte)(FBuffer[FBufPos + 1] << 8);
			}
			FBufPos += Count;
		}
		public void Read(ref short Buffer, [DefaultParameterValue(2)] int Count)
		{
			Buffer = 0;
			EnsureAtLeast(Count);
			if (Count > 0)
			{
				Buffer = FBuffer[FBufPos];
				if (Count > 1)
					Buffer = unchecked((short)(Buffer | FBuffer[FBufPos + 1] << 8));
			}
			FBufPos += Count;
		}
		public void Read(ref ushort Buffer, [DefaultParameterValue(2)] int Count)
		{
			Buffer = 0;
			EnsureAtLeast(Count);
			if (Count > 0)
			{
				Buffer = FBuffer[FBufPos];
				if (Count > 1)
					Buffer |= unchecked((ushort)(FBuffer[FBufPos + 1] << 8));
			}
			FBufPos += Count;
		}
		/// <summary>
		/// Like the other integer overloads, this decodes Count bytes little-endian, up to the
		/// width of the type. Extra bytes are consumed but ignored, and Count 0 yields 0. Example:
		/// bytes 0x34 0x12 read with Count 2 give 0x1234.
		/// </summary>
		public void Read(ref int Buffer, [DefaultParameterValue(4)] int Count)
		{
			Buffer = 0;
			EnsureAtLeast(Count);
			if (Count > 0)
			{
				Buffer = FBuffer[FBufPos];
				if (Count > 1)
				{
					Buffer |= FBuffer[FBufPos + 1] << 8;
					if (Count > 2)
					{
						Buffer |= FBuffer[FBufPos + 2] << 16;
						if (Count > 3)
							Buffer |= FBuffer[FBufPos + 3] << 24;
					}
				}
			}
			FBufPos += Count;
		}
		public void Read(ref uint Buffer, [DefaultParameterValue(4)] int Count)
		{
			Buffer = 0;
			EnsureAtLeast(Count);
			if (Count > 0)
			{
				Buffer = FBuffer[FBufPos];
				if (Count > 1)
				{
					Buffer |= unchecked((uint)(FBuffer[FBufPos + 1] << 8));
					if (Count > 2)
					{
						Buffer |= unchecked((uint)(FBuffer[FBufPos + 2] << 16));
						if (Count > 3)
							Buffer |= unchecked((uint)(FBuffer[FBufPos + 3] << 24));
					}
				}
			}
			FBufPos += Count;
		}
		public void Read(ref long Buffer, [DefaultParameterValue(8)] int Count)
		{
			Buffer = 0;
			EnsureAtLeast(Count);
			if (Count > 0)
			{
				Buffer = FBuffer[FBufPos];
				if (Count > 1)
				{
					Buffer |= unchecked((long)(int)FBuffer[FBufPos + 1] << 8);
					if (Count > 2)
					{
						Buffer |= unchecked((long)(int)FBuffer[FBufPos + 2] << 16);
						if (Count > 3)
						{
							Buffer |= unchecked((long)(int)FBuffer[FBufPos + 3] << 24);
							if (Count > 4)
							{
								Buffer |= unchecked((long)(int)FBuffer[FBufPos + 4] << 32);
								if (Count > 5)
								{
									Buffer |= unchecked((long)(int)FBuffer[FBufPos + 5] << 40);
									if (Count > 6)
									{
										Buffer |= unchecked((long)(int)FBuffer[FBufPos + 6] << 48);
										if (Count > 7)
											Buffer |= unchecked((long)(int)FBuffer[FBufPos + 7] << 56);
									}
								}
							}
						}
					}
				}
			}
			FBufPos += Count;
		}
		public void Read(ref ulong Buffer, [DefaultParameterValue(8)] int Count)
		{
			Buffer = 0;
			EnsureAtLeast(Count);
			if (Count > 0)
			{
				Buffer = FBuffer[FBufPos];
				if (Count > 1)
				{
					Buffer |= unchecked((ulong)FBuffer[FBufPos + 1] << 8);
					if (Count > 2)
					{
						Buffer |= unchecked((ulong)FBuffer[FBufPos + 2] << 16);
						if (Count > 3)
						{
							Buffer |= unchecked((ulong)FBuffer[FBufPos + 3] << 24);
							if (Count > 4)
							{
								Buffer |= unchecked((ulong)FBuffer[FBufPos + 4] << 32);
								if (Count > 5)
								{
									Buffer |= unchecked((ulong)FBuffer[FBufPos + 5] << 40);
									if (Count > 6)
									{
										Buffer |= unchecked((ulong)FBuffer[FBufPos + 6] << 48);
										if (Count > 7)
											Buffer |= unchecked((ulong)FBuffer[FBufPos + 7] << 56);
									}
								}
							}
						}
					}
				}
			}
			FBufPos += Count;
		}
		public void Read(ref float Buffer, [DefaultParameterValue(4)] int Count)
		{
			Buffer = 0;
			EnsureAtLeast(Count);
			if (Count >= 4)
				Buffer = BitConverter.ToSingle(FBuffer, FBufPos);
			FBufPos += Count;
		}
		public void Read(ref double Buffer, [DefaultParameterValue(8)] int Count)
		{
			byte[] Temp = new byte[10];
			Buffer = 0;
			EnsureAtLeast(Count);
			// Ten or more bytes hold an 80-bit extended value. Read already advances FBufPos by
			// 10, so only the remaining Count - 10 is added.
			if (Count >= 10)
			{
				Read(ref Temp, 10);
				Buffer = Elrevia.Delphi.System.Unit.ExtendedAsBytesToDouble(Temp);
				FBufPos = FBufPos + (Count - 10);
			}
			else
			{
				// With fewer than 10 bytes, 8 are taken as a double and 4 as a single. Below 4 the
				// result is 0, and the bytes are still consumed.
				if (Count >= 8)
					Buffer = BitConverter.ToDouble(FBuffer, FBufPos);
				else
				if (Count >= 4)
					Buffer = BitConverter.ToSingle(FBuffer, FBufPos);
				FBufPos += Count;
			}
		}
		public bool ReadBoolean()
		{
			// Consumes one value type of any kind; only vaTrue yields true.
			return ReadValue() == TValueType.vaTrue;
		}
		public char ReadChar()
		{
			return this.ReadWideChar();
		}
		public AnsiChar ReadAnsiChar()
		{
			String S = ReadString();
			if ((S == null ? 0 : S.Length) > 1)
				Unit.PropValueError();
			return (AnsiChar)(byte)S[0];
		}
		public char ReadWideChar()
		{
			String S = ReadString();
			if ((S == null ? 0 : S.Length) > 1)
				Unit.PropValueError();
			return S[0];
		}
		/// <summary>
		/// <para>Reads the items of a collection from the stream into <c>Collection</c>.</para>
		/// </summary>
		public void ReadCollection(TCollection Collection)
		{
			TValueType V;
			MarshalByRefObject Item;
			Collection.BeginUpdate();
			try
			{
				// Existing items are cleared only when the stream holds at least one item, so an
				// empty list keeps them.
				if (!EndOfList())
					Collection.Clear();
				while (!EndOfList())
				{
					V = NextValue();
					// An item may be preceded by an integer index, which is read and discarded.
					if (V >= TValueType.vaInt8 && V < TValueType.vaExtended)
						ReadInteger();
					Item = Collection.Add();
					ReadListBegin();
					while (!EndOfList()) ReadProperty(Item);
					ReadListEnd();
				}
				ReadListEnd();
			}
			finally
			{
				Collection.EndUpdate();
			}
		}
		/// <summary>
		/// <para>Performs the complete reading of a component from a stream.</para>
		/// <para>Parameters:</para>
		/// <para><c>Component</c>: The object to receive the data. If Component is nil, the method finds or creates the component and returns it.</para>
		/// </summary>
		public Component ReadComponent(Component Component)
		{
			TReadComponentLocals Locals = default(TReadComponentLocals);
			int ChildPos = default(int);
			Locals.Component = Component;
			ReadPrefix(ref Locals.Flags, ref ChildPos);
			Locals.CompClass = ReadStr();
			Locals.CompName = ReadStr();
			Component SaveParent = FParent;
			// Parent and lookup root may change for this component and its children. Both are
			// restored in the finally block.
			Component SaveLookupRoot = FLookupRoot;
			try
			{
				Locals.Result = Locals.Component;
				if (Locals.Result == null)
					if ((Locals.Flags & TFilerFlags.ffInherited) != 0)
						FindInheritedComponent(this, ref Locals);
					else
						CreateNotInheritedComponent(ref Locals, this);
				if (Locals.Result != null)
				{
					try
					{
						// Subcomponents are collected first so that they receive csLoading and
						// csReading together with their owner.
						CollectSubComponents(ref Locals, Locals.Result);
						TComponentHelper.set_FComponentState(Locals.Result, TComponentHelper.get_FComponentState(Locals.Result) | TComponentState.csLoading);
						SetStateForSubComponents(ref Locals, TComponentState.csLoading, true);
						if ((Locals.Flags & TFilerFlags.ffInherited) == 0)
							SetupNotInheritedComponent(this, ref Locals);
						// SetupNotInheritedComponent clears Result after OnError handles a
						// failure. By then the component has been freed if the reader made it, and
						// its data has been skipped.
						if (Locals.Result == null)
						{
							Elrevia.Delphi.System.Unit.FExceptObject = null;
							return null;
						}
						// An inline component becomes the lookup root, so inherited children
						// inside it are found there.
						if ((TComponentHelper.get_ComponentState(Locals.Result) & TComponentState.csInline) != 0)
							FLookupRoot = Locals.Result;
						TComponentHelper.set_FComponentState(Locals.Result, TComponentHelper.get_FComponentState(Locals.Result) | TComponentState.csReading);
						SetStateForSubComponents(ref Locals, TComponentState.csReading, true);
						(Elrevia.Delphi.System.Unit.GetClassHelper(Locals.Result, typeof(TComponentHelper)) as IComponentVirtuals).ReadState(this);
						TComponentHelper.set_FComponentState(Locals.Result, TComponentHelper.get_FComponentState(Locals.Result) & ~TComponentState.csReading);
						SetStateForSubComponents(ref Locals, TComponentState.csReading, false);
						if ((Locals.Flags & TFilerFlags.ffChildPos) != 0)
							(Elrevia.Delphi.System.Unit.GetClassHelper(Parent, typeof(TComponentHelper)) as IComponentVirtuals).SetChildOrder(Locals.Result, ChildPos);
						if ((Locals.Flags & TFilerFlags.ffInherited) != 0 || (TComponentHelper.get_ComponentState(Locals.Result) & TComponentState.csInline) != 0)
						{
							// Inherited and inline components may already be in FLoaded, so they
							// and their subcomponents are added only once. FLoaded must exist;
							// BeginReferences or ReadRootComponent creates it.
							if (FLoaded.IndexOf(Locals.Result) < 0)
							{
								AddSubComponentsToLoaded(this, ref Locals, Locals.Result);
								FLoaded.Add(Locals.Result);
							}
						}
						else
						{
							AddSubComponentsToLoaded(this, ref Locals, Locals.Result);
							FLoaded.Add(Locals.Result);
						}
					}
					catch (System.Exception e)
					{
						Object Ex = (e is RuntimeWrappedException) ? (e as RuntimeWrappedException).WrappedException : e;
						Elrevia.Delphi.System.Unit.FExceptObject = Ex;
						// Only a component the reader created is freed. One passed in, or one
						// found as an ancestor, stays alive.
						if (IsNewComponent(ref Locals))
							TObjectHelper.Free(Locals.Result);
						throw;
					}
				}
			}
			finally
			{
				FParent = SaveParent;
				FLookupRoot = SaveLookupRoot;
			}
			return Locals.Result;
		}
		/// <summary>
		/// <para>Reads a list of components, passing each of them to a component read procedure.</para>
		/// <para>Parameters:</para>
		/// <para><c>AOwner</c>: Owner of the components being read.</para>
		/// <para><c>AParent</c>: Parent of the components being read.</para>
		/// <para><c>Proc</c>: A component read procedure.</para>
		/// </summary>
		public void ReadComponents(Component AOwner, Component AParent, TReadComponentsProc Proc)
		{
			// Each component in the list carries its own signature. References are resolved and
			// Loaded is called only after all of them are read. EndReferences frees the lists even
			// on failure.
			Root = AOwner;
			Owner = AOwner;
			Parent = AParent;
			BeginReferences();
			try
			{
				FFinder = new TClassFinder(TObjectHelper.ClassType(AOwner), true);
				try
				{
					while (!EndOfList())
					{
						ReadSignature();
						Component Component = ReadComponent(null);
						if (Proc != null)
							Proc(Component);
					}
					ReadListEnd();
					FixupReferences();
				}
				finally
				{
					Object FinderObject = FFinder as Object;
					Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref FinderObject); FFinder = FinderObject as TClassFinder;
				}
			}
			finally
			{
				EndReferences();
			}
		}
		/// <summary>
		/// <para>Reads a value of type vaExtended, or converts a value of a different type to the extended-precision floating-point format and returns the value.</para>
		/// </summary>
		[return: Extended]
		public double ReadFloat()
		{
			// vaExtended holds 10 bytes of 80-bit extended precision, converted to double.
			if (NextValue() == TValueType.vaExtended)
			{
				ReadValue();
				byte[] Buffer = new byte[10];
				Read(ref Buffer, 10);
				return Elrevia.Delphi.System.Unit.ExtendedAsBytesToDouble(Buffer);
			}
			else
				return ReadDouble();
		}
		/// <summary>
		/// <para>Reads a value of type vaSingle, or converts an integer value to a single-precision floating-point number.</para>
		/// </summary>
		public float ReadSingle()
		{
			float Result = default(float);
			// Any other value type goes through ReadInt64, so the integer forms are accepted.
			if (NextValue() == TValueType.vaSingle)
			{
				ReadValue();
				Read(ref Result, 4);
			}
			else
				Result = ReadInt64();
			return Result;
		}
		/// <summary>
		/// <para>Reads a value of type vaDouble or converts a value of a different type to the double floating-point format and returns the value.</para>
		/// </summary>
		public double ReadDouble()
		{
			double Result = default(double);
			// Any other value type is read through ReadSingle, which accepts vaSingle and the
			// integer forms.
			if (NextValue() == TValueType.vaDouble)
			{
				ReadValue();
				Read(ref Result, 8);
			}
			else
				Result = ReadSingle();
			return Result;
		}
		public Currency ReadCurrency()
		{
			long CurrVal = 0;
			if (NextValue() == TValueType.vaCurrency)
			{
				ReadValue();
				Read(ref CurrVal, 8);
				return Currency.FromOACurrency(CurrVal);
			}
			else
				return (Currency)ReadFloat();
		}
		public TDateTime ReadDate()
		{
			double Ts = default(double);
			if (NextValue() == TValueType.vaDate)
			{
				ReadValue();
				Read(ref Ts, 8);
				return TDateTime.FromOADate(Ts);
			}
			else
				return (TDateTime)ReadFloat();
		}
		/// <summary>
		/// <para>Reads an identifier value from the reader.</para>
		/// </summary>
		public String ReadIdent()
		{
			String Result = default(String);
			switch (ReadValue())
			{
				case TValueType.vaIdent:
					Result = ReadStr();
					break;
				// These value types carry no text, so the identifier is produced from the type
				// alone.
				case TValueType.vaFalse:
					Result = "False";
					break;
				case TValueType.vaTrue:
					Result = "True";
					break;
				case TValueType.vaNil:
					Result = "nil";
					break;
				case TValueType.vaNull:
					Result = "Null";
					break;
				default:
					Unit.PropValueError();
					break;
			}
			return Result;
		}
		/// <summary>
		/// <para>Called by <c>ReadData</c> to read an integer value.</para>
		/// </summary>
		public int ReadInteger()
		{
			int Result;
			switch (ReadValue())
			{
				case TValueType.vaInt8:
					EnsureAtLeast(1);
					// The byte is sign-extended: 0xFF reads as -1.
					Result = (sbyte)FBuffer[FBufPos];
					FBufPos++;
					break;
				case TValueType.vaInt16:
					EnsureAtLeast(2);
					Result = BitConverter.ToInt16(FBuffer, FBufPos);
					FBufPos = FBufPos + 2;
					break;
				case TValueType.vaInt32:
					EnsureAtLeast(4);
					Result = BitConverter.ToInt32(FBuffer, FBufPos);
					FBufPos = FBufPos + 4;
					break;
				default:
					Unit.PropValueError();
					Result = 0;
					break;
			}
			return Result;
		}
		public long ReadInt64()
		{
			long Result = default(long);
			if (NextValue() == TValueType.vaInt64)
			{
				ReadValue();
				Read(ref Result, 8);
			}
			else
				Result = ReadInteger();
			return Result;
		}
		public void ReadListBegin()
		{
			CheckValue(TValueType.vaList);
		}
		public void ReadListEnd()
		{
			CheckValue(TValueType.vaNull);
		}
		/// <summary>
		/// <para>Used by ReadComponent to read information about a component.</para>
		/// </summary>
		public virtual void ReadPrefix(ref TFilerFlags Flags, ref int AChildPos)
		{
			Flags = default(TFilerFlags);
			// A prefix byte has all four high bits set and the flags in its low four. Without a
			// prefix, Flags is empty and AChildPos is untouched. ffChildPos means an integer
			// position follows.
			if (((byte)NextValue() & 0xF0) == 0xF0)
			{
				Flags = (TFilerFlags)(byte)Elrevia.Delphi.System.Unit.SetConvert((uint)((byte)ReadValue() & 0x0F), 1, 0, 1, 0);
				if ((Flags & TFilerFlags.ffChildPos) != 0)
					AChildPos = ReadInteger();
			}
		}
		
		/// <summary>
		/// <para>Converts a form or module from a stream in memory to a component by calling ReadComponent recursively.</para>
		/// <para>Parameters:</para>
		/// <para><c>Root</c>: The object to receive the form or module resources. If Root is nil, the reader creates an instance with an owner of nil.</para>
		/// </summary>
		public Component ReadRootComponent(Component Root)
		{
			ReadSignature();
			TComponentState CsState;
			Exception E;
			Component Result = null;
			int ChildPos = default(int);
			TFilerFlags Flags = default(TFilerFlags);
			TList SaveLoaded;
			// The global name space writer lock is held for the whole load and released in the
			// outer finally.
			System.Threading.LockCookie Cookie = Unit.GlobalNameSpace.UpgradeToWriterLock(int.MaxValue);
			try
			{
				try
				{
					ReadPrefix(ref Flags, ref ChildPos);
					// Without a root, the class named in the stream is created with no owner and
					// given the stored name. With a root, the stored class name is skipped.
					if (Root == null)
					{
						Result = CreateComponentFromType(Unit.FindClass(ReadStr()), null);
						(Elrevia.Delphi.System.Unit.GetClassHelper(Result, typeof(TComponentHelper)) as IVclComponent).set_Name(ReadStr());
					}
					else
					{
						Result = Root;
						ReadStr();
						// In the designer the stored name is dropped. Otherwise it is made unique
						// among global components; for example, "Form1" becomes "Form1_1" when
						// "Form1" is taken.
						if ((TComponentHelper.get_ComponentState(Result) & TComponentState.csDesigning) != 0)
							ReadStr();
						else
						{
							CsState = TComponentHelper.get_ComponentState(Result);
							CsState |= TComponentState.csLoading;
							CsState |= TComponentState.csReading;
							TComponentHelper.set_FComponentState(Result, CsState);
							(Elrevia.Delphi.System.Unit.GetClassHelper(Result, typeof(TComponentHelper)) as IVclComponent).set_Name(GetUniqueName(ReadStr()));
						}
					}
					FRoot = Result;
					FFinder = new TClassFinder(TObjectHelper.ClassType(Result), true);
					try
					{
						FLookupRoot = Result;
						// When Unit.GlobalLoaded is set, that list is used as it is, and neither
						// the Loaded calls nor freeing the list happen here.
						SaveLoaded = Unit.GlobalLoaded;
						if (SaveLoaded != null)
							FLoaded = SaveLoaded;
						else
							FLoaded = new TList();
						try
						{
							if (FLoaded.IndexOf(FRoot) < 0)
								FLoaded.Add(FRoot);
							FOwner = FRoot;
							CsState = TComponentHelper.get_ComponentState(FRoot);
							CsState |= TComponentState.csLoading;
							CsState |= TComponentState.csReading;
							TComponentHelper.set_FComponentState(FRoot, CsState);
							(Elrevia.Delphi.System.Unit.GetClassHelper(FRoot, typeof(TComponentHelper)) as IComponentVirtuals).ReadState(this);
							CsState = TComponentHelper.get_ComponentState(FRoot);
							CsState &= ~TComponentState.csReading;
							TComponentHelper.set_FComponentState(FRoot, CsState);
							if (SaveLoaded == null)
							{
								int Last = FLoaded.Count - 1;
								for (int i = 0; i <= Last; i++)
								{
									(Elrevia.Delphi.System.Unit.GetClassHelper(FLoaded[i] as Component, typeof(TComponentHelper)) as IComponentVirtuals).Loaded();
								}
							}
						}
						finally
						{
							if (SaveLoaded == null)
								FLoaded?.Free();
							FLoaded = null;
						}
					}
					finally
					{
						Object FinderObject = FFinder as Object;
						Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref FinderObject); FFinder = FinderObject as TClassFinder;
					}
					// Retries the global fixups for as long as OnError reports the error as
					// handled. Without a handler, the first failure propagates.
					for (; ; )
					{
						try
						{
							Unit.GlobalFixupReferences();
							Elrevia.Delphi.System.Unit.FExceptObject = null;
							break;
						}
						catch (System.Exception exc)
						{
							Elrevia.Delphi.System.Unit.FExceptObject = exc;
							E = exc;
							if (!Error(E.Message))
								throw;
							Elrevia.Delphi.System.Unit.FExceptObject = null;
						}
					}
				}
				catch (System.Exception exc2)
				{
					Object Ex = (exc2 is RuntimeWrappedException) ? (exc2 as RuntimeWrappedException).WrappedException : exc2;
					Elrevia.Delphi.System.Unit.FExceptObject = Ex;
					Unit.RemoveFixupReferences(Root, string.Empty);
					// A root that the reader created is freed; one that was passed in survives.
					if (Root == null)
						TObjectHelper.Free(Result);
					throw;
				}
			}
			finally
			{
				Unit.GlobalNameSpace.DowngradeFromWriterLock(ref Cookie);
			}
			return Result;
		}
		public void ReadSignature()
		{
			int Buffer = default(int);
			Read(ref Buffer, 4);
			// Every stream begins with a fixed 4-byte value read little-endian. Anything else
			// raises SInvalidImage.
			if (Buffer != 809914452)
				Unit.ReadError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SInvalidImage"));
		}
		/// <summary>
		/// <para>Called by method properties and <c>ReadData</c> to return a short string value</para>
		/// </summary>
		public String ReadStr()
		{
			String Result;
			byte NumChars = default(byte);
			// A single length byte limits a short string to 255 bytes. An empty short string
			// terminates set bodies.
			Read(ref NumChars, 1);
			EnsureAtLeast(NumChars);
			Result = Elrevia.Delphi.System.Unit.AnsiEncoding.GetString(FBuffer, FBufPos, NumChars);
			FBufPos += NumChars;
			return Result;
		}
		public String ReadString()
		{
			String Result = default(String);
			int StrLen;
			TValueType VType;
			VType = NextValue();
			// Wide and UTF-8 forms go to ReadWideString, which sends narrow forms back here. Each
			// reads the other's forms directly, so at most one hop is made.
			if (VType == TValueType.vaWString || VType == TValueType.vaUTF8String)
				Result = ReadWideString();
			else
			{
				StrLen = 0;
				switch (ReadValue())
				{
					case TValueType.vaString:
						Read(ref StrLen, 1);
						break;
					case TValueType.vaLString:
						Read(ref StrLen, 4);
						break;
					default:
						Unit.PropValueError();
						break;
				}
				EnsureAtLeast(StrLen);
				Result = Elrevia.Delphi.System.Unit.AnsiEncoding.GetString(FBuffer, FBufPos, StrLen);
				FBufPos += StrLen;
			}
			return Result;
		}
		/// <summary>
		/// <para>Called by ReadPropValue, a reader reads a wide string value (Unicode multi-byte character string).</para>
		/// </summary>
		public String ReadWideString()
		{
			String Result = default(String);
			int Count;
			System.Text.StringBuilder BufStr;
			int Len = default(int);
			TValueType VType;
			VType = NextValue();
			if (VType == TValueType.vaString || VType == TValueType.vaLString)
				Result = ReadString();
			else
			{
				Len = 0;
				switch (ReadValue())
				{
					case TValueType.vaWString:
						Read(ref Len, 4);
						// Len counts UTF-16 units. Capping it at int.MaxValue >> 1 keeps the byte
						// count Len << 1 from overflowing. Example: Len 3 needs 6 bytes.
						if (Len < 0 || Len > (int.MaxValue >> 1))
							throw new EReadError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SReadError"));
						EnsureAtLeast(Len << 1);
						BufStr = new System.Text.StringBuilder();
						{
							int Last = Len - 1;
							for (int k = 0; k <= Last; k++)
							{
								Count = FBufPos + (k << 1);
								BufStr.Append((char)(FBuffer[Count] | FBuffer[Count + 1] << 8));
							}
						}
						Result = BufStr.ToString();
						FBufPos = FBufPos + (Len << 1);
						break;
					case TValueType.vaUTF8String:
						// The UTF-8 length counts bytes, not characters.
						Read(ref Len, 4);
						EnsureAtLeast(Len);
						Result = System.Text.Encoding.UTF8.GetString(FBuffer, FBufPos, Len);
						FBufPos += Len;
						break;
					default:
						Unit.PropValueError();
						break;
				}
			}
			return Result;
		}
		/// <summary>
		/// <para>Reads the next TValueType from the stream.</para>
		/// </summary>
		public TValueType ReadValue()
		{
			TValueType Result;
			EnsureAtLeast(1);
			Result = (TValueType)FBuffer[FBufPos];
			FBufPos++;
			return Result;
		}
		/// <summary>
		/// <para>Reads a property value from a reader as a variant.</para>
		/// </summary>
		[return: Elrevia.Vcl.Variants.Variant]
		public Object ReadVariant()
		{
			Object Result = default(Object);
			TValueType VarType;
			VarType = NextValue();
			switch (VarType)
			{
				case TValueType.vaNull:
				case TValueType.vaNil:
					{
						// vaNull gives a Null variant; vaNil leaves the result null.
						if (ReadValue() != TValueType.vaNil)
							Result = Elrevia.Vcl.Variants.Unit.Null();
						break;
					}

				case TValueType.vaInt8:
					// Narrow integer types keep their width in the variant.
					Result = unchecked((sbyte)ReadInteger());
					break;
				case TValueType.vaInt16:
					Result = unchecked((short)ReadInteger());
					break;
				case TValueType.vaInt32:
					Result = ReadInteger();
					break;
				case TValueType.vaExtended:
					Result = ReadFloat();
					break;
				case TValueType.vaString:
				case TValueType.vaLString:
					Result = ReadString();
					break;
				case TValueType.vaFalse:
				case TValueType.vaTrue:
					Result = ReadBoolean();
					break;
				case TValueType.vaSingle:
					Result = ReadSingle();
					break;
				case TValueType.vaCurrency:
					Result = ReadCurrency();
					break;
				case TValueType.vaDate:
					Result = ReadDate();
					break;
				case TValueType.vaWString:
				case TValueType.vaUTF8String:
					Result = ReadWideString();
					break;
				case TValueType.vaInt64:
					Result = ReadInt64();
					break;
				case TValueType.vaDouble:
					Result = ReadDouble();
					break;
				default:
					throw new EReadError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SReadError"));
			}
			return Result;
		}
		/// <summary>
		/// <para>Writes the value that will be read from the reader to a specified writer object.</para>
		/// <para>Parameters:</para>
		/// <para>Writer</para>
		/// <para>: A <c>Classes.TWriter</c> object, to which the currently read value will be copied.</para>
		/// </summary>
		public void CopyValue(TWriter Writer)
		{
			// Copies the next value to Writer in the same encoding without interpreting it. Value
			// types not listed are neither read nor written.
			TCopyValueLocals Locals = default(TCopyValueLocals);
			Locals.Writer = Writer;
			switch (NextValue())
			{
				case TValueType.vaNull:
				case TValueType.vaFalse:
				case TValueType.vaTrue:
				case TValueType.vaNil:
					Locals.Writer.WriteValue(ReadValue());
					break;
				case TValueType.vaList:
				case TValueType.vaCollection:
					CopyList(this, ref Locals);
					break;
				case TValueType.vaInt8:
				case TValueType.vaInt16:
				case TValueType.vaInt32:
					Locals.Writer.WriteInteger(ReadInteger());
					break;
				case TValueType.vaExtended:
					Locals.Writer.WriteFloat(ReadFloat());
					break;
				case TValueType.vaString:
					Locals.Writer.WriteString(ReadString());
					break;
				case TValueType.vaIdent:
					Locals.Writer.WriteIdent(ReadIdent());
					break;
				case TValueType.vaBinary:
				case TValueType.vaLString:
				case TValueType.vaUTF8String:
					CopyBinary(this, ref Locals, 1);
					break;
				case TValueType.vaWString:
					CopyBinary(this, ref Locals, 2);
					break;
				case TValueType.vaSet:
					CopySet(this, ref Locals);
					break;
				case TValueType.vaSingle:
					Locals.Writer.WriteSingle(ReadSingle());
					break;
				case TValueType.vaCurrency:
					Locals.Writer.WriteCurrency(ReadCurrency());
					break;
				case TValueType.vaDate:
					Locals.Writer.WriteDate(ReadDate());
					break;
				case TValueType.vaInt64:
					Locals.Writer.WriteInt64(ReadInt64());
					break;
				case TValueType.vaDouble:
					Locals.Writer.WriteDouble(ReadDouble());
					break;
			}
		}
		/// <summary>
		/// <para>Used by component property editors or other routines to skip property values that the user interface cannot handle.</para>
		/// </summary>
		public void SkipValue()
		{
			// Fixed-size values skip their payload: 10 bytes for vaExtended, and 8 for vaCurrency,
			// vaDate, vaInt64 and vaDouble. vaNull has no payload.
			switch (ReadValue())
			{
				case TValueType.vaList:
					SkipList(this);
					break;
				case TValueType.vaInt8:
					SkipBytes(1);
					break;
				case TValueType.vaInt16:
					SkipBytes(2);
					break;
				case TValueType.vaInt32:
					SkipBytes(4);
					break;
				case TValueType.vaExtended:
					SkipBytes(10);
					break;
				case TValueType.vaString:
				case TValueType.vaIdent:
					ReadStr();
					break;
				case TValueType.vaBinary:
					SkipBinary(this, 1);
					break;
				case TValueType.vaSet:
					SkipSetBody();
					break;
				case TValueType.vaLString:
					SkipBinary(this, 1);
					break;
				case TValueType.vaCollection:
					SkipCollection(this);
					break;
				case TValueType.vaSingle:
					SkipBytes(4);
					break;
				case TValueType.vaCurrency:
					SkipBytes(8);
					break;
				case TValueType.vaDate:
					SkipBytes(8);
					break;
				case TValueType.vaWString:
					SkipBinary(this, 2);
					break;
				case TValueType.vaInt64:
					SkipBytes(8);
					break;
				case TValueType.vaUTF8String:
					SkipBinary(this, 1);
					break;
				case TValueType.vaDouble:
					SkipBytes(8);
					break;
				case TValueType.vaNull:
					break;
			}
		}
		#endregion

		#endregion
		#region properties
		
		/// <summary>
		/// <para>Used for setting the owner of the component being read.</para>
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public System.ComponentModel.Component Owner
		{

			get
			{
				return FOwner;
			}

			set
			{
				FOwner = value;
			}
		}
		/// <summary>
		/// <para>Indicates the parent of the component being read.</para>
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public System.ComponentModel.Component Parent
		{

			get
			{
				return FParent;
			}

			set
			{
				FParent = value;
			}
		}
		/// <summary>
		/// <para>Indicates the absolute current position in the reader.</para>
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public int Position
		{

			get
			{
				return this.GetPosition();
			}

			set
			{
				SetPosition(value);
			}
		}
		
		/// <summary>
		/// <para>Specifies an event handler to use for errors in reading or loading a file. Tempting as it is to use this event for autoadjustments in the event of a nonfatal error in the file, there is no way to know whether the file is corrupted in a way that makes all subsequent information suspect. Thus hanging a handler off this event can expose subroutines to a whole range of bugs involving using component states during form or module loading while they are still undefined. Use this event with great care, if at all.</para>
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public event TReaderError OnError
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				// As with every event here, adding replaces any previous handler, and removing
				// clears it only when the same delegate is passed.
				set_OnError(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_OnError() == (object)value)
					set_OnError(null);
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TReaderError get_OnError()
		{
			return FOnError;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnError(TReaderError Value)
		{
			FOnError = Value;
		}
		
		/// <summary>
		/// <para>A handler for the OnFindMethod event.</para>
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public event TFindMethodEvent OnFindMethod
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnFindMethod(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_OnFindMethod() == (object)value)
					set_OnFindMethod(null);
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TFindMethodEvent get_OnFindMethod()
		{
			return FOnFindMethod;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnFindMethod(TFindMethodEvent Value)
		{
			FOnFindMethod = Value;
		}

		/// <summary>
		/// <para>A handler for the OnFindMethodInstance event.</para>
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public event TFindMethodInstanceEvent OnFindMethodInstance
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnFindMethodInstance(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_OnFindMethodInstance() == (object)value)
					set_OnFindMethodInstance(null);
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TFindMethodInstanceEvent get_OnFindMethodInstance()
		{
			return FOnFindMethodInstance;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnFindMethodInstance(TFindMethodInstanceEvent Value)
		{
			FOnFindMethodInstance = Value;
		}

		/// <summary>
		/// <para>A handler for the OnSetName event.</para>
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public event TSetNameEvent OnSetName
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnSetName(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_OnSetName() == (object)value)
					set_OnSetName(null);
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TSetNameEvent get_OnSetName()
		{
			return FOnSetName;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnSetName(TSetNameEvent Value)
		{
			FOnSetName = Value;
		}

		/// <summary>
		/// <para>A handler for the OnReferenceName event.</para>
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public event TReferenceNameEvent OnReferenceName
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnReferenceName(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_OnReferenceName() == (object)value)
					set_OnReferenceName(null);
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TReferenceNameEvent get_OnReferenceName()
		{
			return FOnReferenceName;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnReferenceName(TReferenceNameEvent Value)
		{
			FOnReferenceName = Value;
		}

		/// <summary>
		/// <para>A handler for the OnAncestorNotFound event.</para>
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public event TAncestorNotFoundEvent OnAncestorNotFound
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnAncestorNotFound(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_OnAncestorNotFound() == (object)value)
					set_OnAncestorNotFound(null);
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TAncestorNotFoundEvent get_OnAncestorNotFound()
		{
			return FOnAncestorNotFound;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnAncestorNotFound(TAncestorNotFoundEvent Value)
		{
			FOnAncestorNotFound = Value;
		}

		/// <summary>
		/// <para>A handler for the OnCreateComponent event.</para>
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public event TCreateComponentEvent OnCreateComponent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnCreateComponent(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_OnCreateComponent() == (object)value)
					set_OnCreateComponent(null);
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TCreateComponentEvent get_OnCreateComponent()
		{
			return FOnCreateComponent;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnCreateComponent(TCreateComponentEvent Value)
		{
			FOnCreateComponent = Value;
		}

		/// <summary>
		/// <para>A handler for the OnFindComponentClass event.</para>
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public event TFindComponentClassEvent OnFindComponentClass
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnFindComponentClass(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_OnFindComponentClass() == (object)value)
					set_OnFindComponentClass(null);
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TFindComponentClassEvent get_OnFindComponentClass()
		{
			return FOnFindComponentClass;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnFindComponentClass(TFindComponentClassEvent Value)
		{
			FOnFindComponentClass = Value;
		}

		/// <summary>
		/// <para>A handler for the OnFindComponentInstance event.</para>
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public event TFindComponentInstanceEvent OnFindComponentInstance
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnFindComponentInstance(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_OnFindComponentInstance() == (object)value)
					set_OnFindComponentInstance(null);
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TFindComponentInstanceEvent get_OnFindComponentInstance()
		{
			return FOnFindComponentInstance;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnFindComponentInstance(TFindComponentInstanceEvent Value)
		{
			FOnFindComponentInstance = Value;
		}
		
		#endregion
		#region constructors

		static TReader()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		public TReader(TStream Stream, int BufSize)
				: base(Stream, BufSize)
		{ }
		#endregion
		/// <summary>
		/// <para>Tells whether a type name equals a class name, or ends with it after a dot.</para>
		/// </summary>
		private static bool ClassNameMatches([In] String AClassName, [In] String TypeName)
		{
			// Example: "TEdit" matches "TEdit" and "Ns.TEdit" but not "MyTEdit", because a longer
			// type name needs a dot just before the matched part.
			int ClassLen = (AClassName == null ? 0 : AClassName.Length);
			int TypeLen = (TypeName == null ? 0 : TypeName.Length);
			if (ClassLen > TypeLen)
				return false;
			if (ClassLen < TypeLen && TypeName[TypeLen - ClassLen - 1] != '.')
				return false;
			for (int i = ClassLen - 1; i >= 0; i--)
			{
				if (AClassName[ClassLen - i - 1] != TypeName[TypeLen - i - 1])
					return false;
			}
			return true;
		}

		private static void AddSubComponentsToLoaded(TReader Self, [In] ref TReadComponentLocals a, Component Component)
		{
			int Last = (a.SubComponents == null ? 0 : a.SubComponents.Length) - 1;
			for (int i = 0; i <= Last; i++)
			{
				Self.FLoaded.Add(a.SubComponents[i]);
			}
		}

		private static void CollectSubComponents([In] ref TReadComponentLocals a, Component Component)
		{
			int Last = TComponentHelper.get_ComponentCount(Component) - 1;
			for (int i = 0; i <= Last; i++)
			{
				if ((TComponentHelper.get_FComponentStyle(TComponentHelper.get_Components(Component, i)) & TComponentStyle.csSubComponent) != 0)
				{
					Component[] OldSubComponents = a.SubComponents;
					// Grows the array by one for each match, keeping the owner's component order.
					int NewLength = (OldSubComponents == null ? 0 : OldSubComponents.Length) + 1;
					a.SubComponents = new Component[NewLength];
					if (OldSubComponents != null)
						Array.Copy(OldSubComponents, a.SubComponents, OldSubComponents.Length);
					a.SubComponents[NewLength - 1] = TComponentHelper.get_Components(Component, i);
				}
			}
		}
		/// <summary>
		/// <para>Adds or removes a component state on all collected subcomponents.</para>
		/// </summary>
		private static void SetStateForSubComponents([In] ref TReadComponentLocals a, TComponentState State, [DefaultParameterValue(true)] bool Add)
		{
			int Last = (a.SubComponents == null ? 0 : a.SubComponents.Length) - 1;
			for (int i = 0; i <= Last; i++)
			{
				if (Add)
					TComponentHelper.set_FComponentState(a.SubComponents[i], TComponentHelper.get_FComponentState(a.SubComponents[i]) | State);
				else
					TComponentHelper.set_FComponentState(a.SubComponents[i], TComponentHelper.get_FComponentState(a.SubComponents[i]) & ~State);
			}
		}
		/// <summary>
		/// <para>Tells whether the component being read was created by the reader itself.</para>
		/// </summary>
		private static bool IsNewComponent([In] ref TReadComponentLocals a)
		{
			return !((a.Flags & TFilerFlags.ffInherited) != 0 || a.Component != null);
		}

		/// <summary>
		/// <para>Frees a newly created component, skips its data and reports the error; returns true when the error was handled.</para>
		/// </summary>
		private static bool HandleComponentError(TReader Self, [In] ref TReadComponentLocals a, ref Component Component, Exception E)
		{
			if (IsNewComponent(ref a))
				TObjectHelper.Free(Component);
			// Clearing the caller's Result tells ReadComponent that no component was read.
			Component = null;
			// The header has already been read, so only the component's body is skipped, which
			// keeps the stream aligned for what follows.
			Self.SkipComponent(false);
			return Self.Error(E.Message);
		}
		private static void CreateNotInheritedComponent([In] ref TReadComponentLocals a, TReader Self)
		{
			try
			{
				Elrevia.Delphi.System.TMetaClass ComponentClass = Self.FindComponentClass(a.CompClass);
				a.Result = null;
				// OnCreateComponent may supply the instance; otherwise it is created with the
				// reader's Owner.
				if (Self.FOnCreateComponent != null)
					Self.FOnCreateComponent(Self, ComponentClass, ref a.Result);
				if (a.Result == null)
				{
					try
					{
						a.Result = Self.CreateComponentFromType(ComponentClass, Self.Owner);
						if ((a.Flags & TFilerFlags.ffInline) != 0)
							TComponentHelper.set_FComponentState(a.Result, TComponentHelper.get_FComponentState(a.Result) | (TComponentState.csLoading | TComponentState.csInline));
					}
					catch (System.Exception e)
					{
						Object Ex = (e is RuntimeWrappedException) ? (e as RuntimeWrappedException).WrappedException : e;
						Elrevia.Delphi.System.Unit.FExceptObject = Ex;
						// Cleared before rethrowing so the error path has no half-made component
						// to free.
						a.Result = null;
						throw;
					}
				}
				TComponentHelper.set_FComponentState(a.Result, TComponentHelper.get_FComponentState(a.Result) | TComponentState.csLoading);
			}
			catch (System.Exception exc)
			{
				Elrevia.Delphi.System.Unit.FExceptObject = exc;
				Exception E = exc;
				if (!HandleComponentError(Self, ref a, ref a.Result, E))
					throw;
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
		}
		private static void SetupNotInheritedComponent(TReader Self, [In] ref TReadComponentLocals a)
		{
			try
			{
				(Elrevia.Delphi.System.Unit.GetClassHelper(a.Result, typeof(TComponentHelper)) as IComponentVirtuals).SetParentComponent(Self.Parent);
				Self.SetName(a.Result, ref a.CompName);
				// In the designer, the component is marked inline when FindGlobalComponent returns
				// this very component for its name.
				if ((TComponentHelper.get_ComponentState(a.Result) & TComponentState.csDesigning) != 0 && Object.Equals(Unit.FindGlobalComponent(a.CompName), a.Result))
					TComponentHelper.set_FComponentState(a.Result, TComponentHelper.get_FComponentState(a.Result) | TComponentState.csInline);
			}
			catch (System.Exception exc)
			{
				Elrevia.Delphi.System.Unit.FExceptObject = exc;
				Exception E = exc;
				if (!HandleComponentError(Self, ref a, ref a.Result, E))
					throw;
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
		}
		private static void FindInheritedComponent(TReader Self, [In] ref TReadComponentLocals a)
		{
			try
			{
				a.Result = Self.FindAncestorComponent(a.CompName, Self.FindComponentClass(a.CompClass));
				// Parent becomes the ancestor's parent component, or Root when there is none.
				// ReadComponent restores the previous Parent afterwards.
				Self.Parent = (Elrevia.Delphi.System.Unit.GetClassHelper(a.Result, typeof(TComponentHelper)) as IComponentVirtuals).GetParentComponent();
				if (Self.Parent == null)
					Self.Parent = Self.Root;
			}
			catch (System.Exception exc)
			{
				Elrevia.Delphi.System.Unit.FExceptObject = exc;
				Exception E = exc;
				if (!HandleComponentError(Self, ref a, ref a.Result, E))
					throw;
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
		}
		private static void RaisePropertyException([In] ref TReadPropertyLocals a, Exception E)
		{
			String InstanceName = "";
			if (a.AInstance is Component)
				InstanceName = TComponentHelper.get_Name(a.AInstance as Component);
			// An unnamed component, or an object that is not a component, is identified by its
			// class name instead.
			if (Elrevia.Delphi.System.Unit.WStrCmp(InstanceName, "") == 0)
				InstanceName = TObjectHelper.ClassName(Elrevia.Delphi.System.Unit.GetMetaFromObject(a.AInstance));
			throw EStreamError.CreateFmt(EReadError.EReadErrorMeta.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SPropertyException"), new Object[] { InstanceName, Elrevia.Vcl.TypInfo.Unit.DotSep, a.PropPath, E.Message });
		}
		private static void InvalidPropertyPath(TReader Self)
		{
			Self.SkipValue();
			Unit.ReadError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SInvalidPropertyPath"));
		}
		private static void SetIntegerFromIdent(MarshalByRefObject Instance, MemberInfo PropInfo, [In] String Ident)
		{
			TIdentToInt IdentToInt = Unit.FindIdentToInt(TPropInfoHelper.PropType(PropInfo));
			int Value = 0;
			if (IdentToInt != null && IdentToInt(Ident, ref Value))
				Elrevia.Vcl.TypInfo.Unit.SetOrdProp(Instance, PropInfo, Value);
			else
				Unit.PropValueError();
		}
		private static void AddPropFixup(TReader Self, MarshalByRefObject Instance, MemberInfo PropInfo, [In] String Ident)
		{
			// Every reference starts local to Root with no root name. DoFixupReferences splits off
			// a root name when the lookup fails.
			Self.FFixups.Add(new TPropFixup(Instance, Self.Root, PropInfo, string.Empty, Ident));
		}
		private static void ReadVariantProp(TReader Self, [In] ref TReadPropValueLocals a)
		{
			Elrevia.Vcl.TypInfo.Unit.SetVariantProp(a.Instance, a.PropInfo, Self.ReadVariant());
		}
		private static void ReadInterfaceProp([In] ref TReadPropValueLocals a, TReader Self)
		{
			// A nil interface value is skipped and leaves the property unchanged.
			if (Self.NextValue() == TValueType.vaNil)
				Self.SkipValue();
			else
				Self.FFixups.Add(new TPropIntfFixup(a.Instance, Self.Root, a.PropInfo, string.Empty, Self.ReadIdent()));
		}
		/// <summary>
		/// <para>Returns a component name that is unique among the global components, adding a numeric suffix when needed.</para>
		/// </summary>
		private static String GetUniqueName([In] String Name)
		{
			int I = 0;
			String Result = Name;
			// Tries Name, then Name_1, Name_2 and so on, until the name is free.
			while (!Unit.IsUniqueGlobalComponentName(Result))
			{
				I++;
				Result = Elrevia.Vcl.SysUtils.Unit.Format("%s_%d", new Object[] { Name, I });
			}
			return Result;
		}
		private static void SkipList(TReader Self)
		{
			while (!Self.EndOfList())
				Self.SkipValue();
			Self.ReadListEnd();
		}
		private static void SkipBinary(TReader Self, int BytesPerUnit)
		{
			int I = default(int);
			Self.Read(ref I, 4);
			// The count is in units of BytesPerUnit bytes, which is 2 for wide strings.
			Self.SkipBytes(I * BytesPerUnit);
		}
		private static void SkipCollection(TReader Self)
		{
			while (!Self.EndOfList())
			{
				TValueType ValueType = Self.NextValue();
				// An optional integer index precedes each item. The byte after it is the item's
				// list-begin marker, which ReadCollection checks with ReadListBegin.
				if (ValueType >= TValueType.vaInt8 && ValueType < TValueType.vaExtended)
					Self.SkipValue();
				Self.SkipBytes(1);
				while (!Self.EndOfList())
					Self.SkipProperty();
				Self.ReadListEnd();
			}
			Self.ReadListEnd();
		}
		private static void CopySet(TReader Self, [In] ref TCopyValueLocals a)
		{
			a.Writer.WriteValue(Self.ReadValue());
			String S;
			// The terminating empty string is copied too.
			do
			{
				S = Self.ReadStr();
				a.Writer.WriteStr(S);
			}
			while (!(string.CompareOrdinal(S, "") == 0));
		}
		private static void CopyList(TReader Self, [In] ref TCopyValueLocals a)
		{
			a.Writer.WriteValue(Self.ReadValue());
			while (!Self.EndOfList())
				Self.CopyValue(a.Writer);
			Self.ReadListEnd();
			// Closes the list in the writer after consuming its end in the reader.
			a.Writer.WriteListEnd();
		}
		private static unsafe void CopyBytes([In] ref TCopyValueLocals a, TReader Self, int Count)
		{
			byte[] Buffer = new byte[sizeof(IntPtr)];
			// Copies through a pointer-sized buffer, so large values need no buffer of their own.
			for (; Count > sizeof(IntPtr); Count -= sizeof(IntPtr))
			{
				Self.Read(ref Buffer, sizeof(IntPtr));
				a.Writer.Write(Buffer, sizeof(IntPtr));
			}
			if (Count > 0)
			{
				Self.Read(ref Buffer, Count);
				a.Writer.Write(Buffer, Count);
			}
		}
		private static void CopyBinary(TReader Self, [In] ref TCopyValueLocals a, int BytesPerUnit)
		{
			// Copies the type byte and the 4-byte count as they are, then count × BytesPerUnit
			// bytes. A wide string of 3 characters copies 6 bytes.
			a.Writer.WriteValue(Self.ReadValue());
			int I = default(int);
			Self.Read(ref I, 4);
			a.Writer.Write(I, 4);
			CopyBytes(ref a, Self, I * BytesPerUnit);
		}
	}
}
