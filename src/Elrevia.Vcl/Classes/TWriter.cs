/*
 * Serializes a tree of components and their published properties into a tagged binary stream
 * through a write buffer that is flushed to the underlying stream when full. WriteRootComponent or
 * WriteDescendent writes the signature and starts WriteComponent, which lets the component write
 * itself and reaches WriteData for the per-component record. WriteData writes the flags prefix,
 * class and name, all stored properties and then the children, which recurse back through
 * WriteComponent. Ancestor, RootAncestor, FAncestorList, FAncestorPos, FChildPos and FPropPath are
 * shared state that each nested step saves and restores, so a property is compared with the
 * matching property of the ancestor and is skipped when it is unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.TypInfo;
using Elrevia.Vcl.Variants;

namespace Elrevia.Vcl.Classes {
	public partial class TWriter : TFiler, System.IDisposable {
		/// <summary>
		/// Ancestor root used when children are looked up; swapped for an inline ancestor inside
		/// WriteData and restored afterwards.
		/// </summary>
		internal Component FRootAncestor;
		/// <summary>
		/// Prefix put before each property name, such as "Font." while a nested object's properties
		/// are written; it is empty at the top level and inside collections.
		/// </summary>
		internal string FPropPath;
		/// <summary>
		/// Children of the current ancestor, collected by AddAncestor in WriteData and searched by
		/// name in FindAncestor; null when there is no ancestor component.
		/// </summary>
		internal TList FAncestorList;
		/// <summary>
		/// Index of the next expected ancestor child; a mismatch with the actual ancestor makes
		/// WriteData emit an explicit child position.
		/// </summary>
		internal int FAncestorPos;
		/// <summary>
		/// Count of children written so far at this level, written as the child position when
		/// ffChildPos is set.
		/// </summary>
		internal int FChildPos;
		internal TFindAncestorEvent FOnFindAncestor;
		internal TFindMethodNameEvent FOnFindMethodName;
		internal bool FUseQualifiedNames;
		/// <summary>
		/// Set by Dispose so the final flush happens only once.
		/// </summary>
		protected internal bool Disposed_;
		/// <summary>
		/// Runs the Unit class constructor before any TWriter code.
		/// </summary>
		static TWriter() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		public TWriter(TStream Stream, int BufSize) : base(Stream, BufSize) {
		}
		/// <summary>
		/// Callback for GetChildren that gathers the ancestor's children into FAncestorList.
		/// </summary>
		internal void AddAncestor(Component Component) => FAncestorList.Add(Component);
		/// <summary>
		/// Flushes when the pending bytes plus Amount would overflow the buffer; the buffer is not
		/// enlarged, so Amount must fit in an empty buffer.
		/// </summary>
		internal void EnsureAtLeast(int Amount) {
			var required = FBufPos + Amount;
			var buffer = FBuffer;
			if (required > (buffer != null ? buffer.Length : 0)) WriteBuffer();
		}
		/// <summary>
		/// Logical position includes bytes still held in the buffer, e.g. stream at 100 with 20
		/// buffered gives 120.
		/// </summary>
		internal int GetPosition() => (int)(FStream.Position + FBufPos);
		internal void SetPosition(int Value) {
			var streamPosition = (int)FStream.Position;
			// A target inside the buffered range only moves FBufPos: stream at 100 with 20
			// buffered and Value 110 gives FBufPos 10, and the 10 bytes past it are never flushed.
			// Any other target flushes and seeks.
			if (Value < streamPosition || Value > streamPosition + FBufPos) {
				WriteBuffer();
				FStream.Position = Value;
			} else FBufPos = Value - streamPosition;
		}
		/// <summary>
		/// Sends exactly FBufPos bytes, so anything past a rewound FBufPos is dropped.
		/// </summary>
		internal void WriteBuffer() {
			FStream.WriteBuffer(FBuffer, FBufPos);
			FBufPos = 0;
		}
		/// <summary>
		/// Writes one component record: prefix, class name, name, property list, end marker,
		/// children, end marker.
		/// </summary>
		internal virtual void WriteData(Component Instance) {
			var buffer = FBuffer;
			var bufferFree = (buffer != null ? buffer.Length : 0) - FBufPos;
			var className = TObjectHelper.ClassName(Elrevia.Delphi.System.Unit.GetMetaFromObject(Instance));
			var classNameLength = className?.Length ?? 0;
			var name = TComponentHelper.get_Name(Instance);
			// Flushes early when the class name, name and a small fixed overhead do not fit, so
			// the header tends to stay in one buffer.
			if (bufferFree < classNameLength + (name?.Length ?? 0) + 1 + 5 + 3) WriteBuffer();
			// Saved so an empty inherited record can be rewound and dropped at the end.
			var startPosition = Position;
			TFilerFlags flags = 0;
			// Inline components count as inherited only when an ancestor exists, the component is
			// marked as ancestor and an ancestor list is active; otherwise they are flagged
			// inline.
			if ((TComponentHelper.get_ComponentState(Instance) & TComponentState.csInline) != 0) {
				if ((object)Ancestor != null && (TComponentHelper.get_ComponentState(Instance) & TComponentState.csAncestor) != 0 && FAncestorList != null) flags |= TFilerFlags.ffInherited;
				else flags |= TFilerFlags.ffInline;
			} else if ((object)Ancestor != null) flags |= TFilerFlags.ffInherited;
			// If the current ancestor is not the ancestor child expected at FAncestorPos, the
			// child position is written so the reader can place the component.
			if (FAncestorList != null && FAncestorPos < FAncestorList.Count) {
				if ((object)Ancestor == null || !object.Equals(FAncestorList[FAncestorPos], (object)Ancestor)) flags |= TFilerFlags.ffChildPos;
			}
			WritePrefix(flags, FChildPos);
			// Qualified names prefix the class name with the unit name from the class's type data.
			if (UseQualifiedNames) {
				WriteStr(string.Concat(TypInfo.Unit.GetTypeData(TObjectHelper.ClassInfo(TObjectHelper.ClassType(Instance))).UnitName(), ".", className));
			} else {
				WriteStr(className);
			}
			WriteStr(name);
			// Position right after the header, used below to detect that nothing but end markers
			// followed.
			var propertiesPosition = Position;
			// Advances the ancestor cursor only when this component matched an ancestor; the child
			// count always moves on while an ancestor list is active.
			if (FAncestorList != null && FAncestorPos < FAncestorList.Count) {
				if ((object)Ancestor != null) FAncestorPos++;
				FChildPos++;
			}
			WriteProperties(Instance);
			WriteListEnd();
			// The children get their own ancestor list and counters, so the parent's state is
			// saved here and restored in the finally block.
			var oldAncestorList = FAncestorList;
			var oldAncestorPos = FAncestorPos;
			var oldChildPos = FChildPos;
			var oldRoot = FRoot;
			var oldRootAncestor = FRootAncestor;
			try {
				FAncestorList = null;
				FAncestorPos = 0;
				FChildPos = 0;
				if (!IgnoreChildren) {
					try {
						// The ancestor's children are gathered first so each child of Instance can
						// be matched by name in WriteComponent.
						if ((object)FAncestor != null && (object)FAncestor is Component) {
							if ((TComponentHelper.get_ComponentState((object)FAncestor as Component) & TComponentState.csInline) != 0) FRootAncestor = (object)FAncestor as Component;
							FAncestorList = new TList();
							(Elrevia.Delphi.System.Unit.GetClassHelper((object)FAncestor as Component, typeof(TComponentHelper)) as IComponentVirtuals).GetChildren(new TGetChildProc(AddAncestor), FRootAncestor);
						}
						// An inline instance becomes the root for its own children, so their
						// references resolve within it.
						if ((TComponentHelper.get_ComponentState(Instance) & TComponentState.csInline) != 0) FRoot = Instance;
						(Elrevia.Delphi.System.Unit.GetClassHelper(Instance, typeof(TComponentHelper)) as IComponentVirtuals).GetChildren(new TGetChildProc(WriteComponent), FRoot);
					} finally {
						// The list built for the children is freed before the outer finally
						// restores the parent's list.
						FAncestorList?.Free();
					}
				}
			} finally {
				FAncestorList = oldAncestorList;
				FAncestorPos = oldAncestorPos;
				FChildPos = oldChildPos;
				FRoot = oldRoot;
				FRootAncestor = oldRootAncestor;
			}
			// Closes the children list.
			WriteListEnd();
			// An inherited non-root component whose record holds only the two one-byte end markers
			// has no differences from its ancestor, so rewinding to startPosition removes the
			// whole record.
			if (!object.Equals((object)Instance, (object)Root) && flags == TFilerFlags.ffInherited && Position == propertiesPosition + 2) Position = startPosition;
		}
		/// <summary>
		/// Chooses the smallest encoding: identical ANSI and UTF-8 bytes give a short string (up to
		/// 255 bytes, one-byte length) or a long string (four-byte length). Otherwise a UTF-8 form
		/// longer than twice the character count gives a wide string with the character count, else
		/// UTF-8 with its byte count. Example: a two-character string with six UTF-8 bytes exceeds
		/// four, so it is written wide; one character with two UTF-8 bytes stays UTF-8.
		/// </summary>
		internal void WriteMinStr(string Value) {
			int length;
			byte[] utf8Bytes;
			byte[] ansiBytes;
			ansiBytes = Elrevia.Delphi.System.Unit.AnsiEncoding.GetBytes(Value);
			utf8Bytes = System.Text.Encoding.UTF8.GetBytes(Value);
			if (!BytesEqual(ansiBytes, utf8Bytes)) {
				length = utf8Bytes != null ? utf8Bytes.Length : 0;
				if (length > (Value?.Length ?? 0) << 1) {
					WriteValue(TValueType.vaWString);
					utf8Bytes = Elrevia.Delphi.System.Unit.WideBytesOf(Value);
					length = utf8Bytes != null ? utf8Bytes.Length : 0;
					Write(length / 2, 4);
				} else {
					WriteValue(TValueType.vaUTF8String);
					Write(length, 4);
				}
				Write(utf8Bytes, length);
			} else {
				length = ansiBytes != null ? ansiBytes.Length : 0;
				if (length <= 255) {
					WriteValue(TValueType.vaString);
					Write(length, 1);
				} else {
					WriteValue(TValueType.vaLString);
					Write(length, 4);
				}
				Write(ansiBytes, length);
			}
		}
		/// <summary>
		/// Passed to IsDefaultPropertyValue so it can read the writer's current ancestor and root
		/// context.
		/// </summary>
		internal void GetLookupInfo(ref MarshalByRefObject Ancestor, ref Component Root, ref Component LookupRoot,
			ref Component RootAncestor) {
			Ancestor = this.Ancestor;
			Root = this.Root;
			LookupRoot = this.LookupRoot;
			RootAncestor = this.RootAncestor;
		}
		/// <summary>
		/// The OnFindMethodName handler may supply a name; an empty result falls back to looking up
		/// the method's code address in the lookup root's class.
		/// </summary>
		protected internal virtual string FindMethodName(TMethod Method) {
			var methodName = "";
			if ((object)FOnFindMethodName != null) FOnFindMethodName(this, Method, ref methodName);
			if (Elrevia.Delphi.System.Unit.WStrCmp(methodName, "") == 0) methodName = TObjectHelper.MethodName(Elrevia.Delphi.System.Unit.GetMetaFromObject(FLookupRoot), Method.Code);
			return methodName;
		}
		/// <summary>
		/// Method references and component references are resolved against the new root as well.
		/// </summary>
		protected internal override void SetRoot(Component Value) {
			base.SetRoot(Value);
			FLookupRoot = Value;
		}
		/// <summary>
		/// Data is first written to a memory stream so its size is known: the binary marker, a
		/// four-byte size, then the bytes.
		/// </summary>
		protected internal void WriteBinary(TStreamProc WriteData) {
			var stream = new TMemoryStream();
			try {
				WriteData(stream);
				WriteValue(TValueType.vaBinary);
				var size = (int)stream.Size;
				Write(size, 4);
				Write(stream.Memory, size);
			} finally {
				stream.Free();
			}
		}
		/// <summary>
		/// Nothing is written when Flags is zero. Otherwise one byte with the high four bits set
		/// and the flags in the low bits, followed by the child position when ffChildPos is set.
		/// </summary>
		protected internal void WritePrefix(TFilerFlags Flags, int AChildPos) {
			byte prefix;
			if (Flags != 0) {
				prefix = (byte)(240 | (byte)Flags);
				Write(prefix, 1);
				if ((Flags & TFilerFlags.ffChildPos) != 0) WriteInteger(AChildPos);
			}
		}
		protected internal void WriteProperty(MarshalByRefObject Instance,
			MemberInfo PropInfo) {
			// Collects the per-property state that the static Write*Prop helpers share through a
			// ref parameter.
			TWritePropertyLocals info = default(TWritePropertyLocals);
			info.PropInfo = PropInfo;
			info.Instance = Instance;
			if (TypInfo.Unit.CanRead(info.PropInfo)) {
				// A property is written if it is writable, or if it is a read-only class property
				// holding a subcomponent, whose own properties are then streamed.
				if (TypInfo.Unit.CanWrite(info.PropInfo) || TTypeInfoHelper.Kind(TPropInfoHelper.PropType(info.PropInfo)) == TTypeKind.tkClass && ((TypInfo.Unit.GetObjectProp(info.Instance, info.PropInfo, null) is Component) && (TComponentHelper.get_ComponentStyle(TypInfo.Unit.GetObjectProp(info.Instance, info.PropInfo, null) as Component) & TComponentStyle.csSubComponent) != 0)) {
					// Values equal to their default or to the ancestor's value are skipped.
					if (!(Unit.IsDefaultPropertyValue(info.Instance, info.PropInfo, new TGetLookupInfoEvent(this.GetLookupInfo), this, FOnFindMethodName))) {
						// Records whether the ancestor can be used for nested-object comparisons
						// in WriteObjectProp.
						info.AncestorValid = Unit.AncestorIsValid(Ancestor, Root, RootAncestor);
						info.PropType = TPropInfoHelper.PropType(info.PropInfo);
						switch (TTypeInfoHelper.Kind(info.PropType)) {
						case TTypeKind.tkUnknown:
							break;
						case TTypeKind.tkInteger:
						case TTypeKind.tkChar:
						case TTypeKind.tkEnumeration:
						case TTypeKind.tkSet:
						case TTypeKind.tkWChar:
							TWriter.WriteOrdProp(this, ref info);
							break;
						case TTypeKind.tkFloat:
							TWriter.WriteFloatProp(this, ref info);
							break;
						case TTypeKind.tkString:
						case TTypeKind.tkLString:
						case TTypeKind.tkWString:
							TWriter.WriteStrProp(this, ref info);
							break;
						case TTypeKind.tkClass:
							TWriter.WriteObjectProp(this, ref info);
							break;
						case TTypeKind.tkMethod:
							TWriter.WriteMethodProp(this, ref info);
							break;
						case TTypeKind.tkVariant:
							TWriter.WriteVariantProp(this, ref info);
							break;
						case TTypeKind.tkInt64:
							TWriter.WriteInt64Prop(this, ref info);
							break;
						case TTypeKind.tkInterface:
							TWriter.WriteInterfaceProp();
							break;
						default:
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Writes every stored property, then lets the instance add its custom properties through
		/// DefineProperty and DefineBinaryProperty.
		/// </summary>
		protected internal void WriteProperties(MarshalByRefObject Instance) {
			MemberInfo[] propList = TypInfo.Unit.GetPropList(Instance);
			int count = propList != null ? propList.Length : 0;
			for (int index = 0; index < count; index++) {
				MemberInfo propInfo = propList[index];
				// A null entry ends the list early.
				if ((object)propInfo == null) break;
				if (TypInfo.Unit.IsStoredProp(Instance, propInfo)) {
					WriteProperty(Instance, propInfo);
				}
			}
			(Elrevia.Delphi.System.Unit.GetClassHelper(Instance, typeof(TPersistentHelper)) as IPersistentVirtuals).DefineProperties(this);
		}
		/// <summary>
		/// The full name includes any nesting path, e.g. "Font." + "Size".
		/// </summary>
		protected internal void WritePropName(string PropName) => WriteStr(FPropPath + PropName);
		protected internal void WriteValue(TValueType Value) => Write((byte)Value, 1);
		/// <summary>
		/// Flushes any buffered bytes once; later calls do nothing.
		/// </summary>
		public virtual void Dispose() {
			if (!Disposed_) {
				WriteBuffer();
				Disposed_ = true;
			}
		}
		/// <summary>
		/// A custom property is written only when it has data and a write callback: its name, then
		/// whatever the callback writes.
		/// </summary>
		public override void DefineProperty(string Name, TReaderProc ReadData, TWriterProc WriteData, bool HasData) {
			if (HasData && WriteData != null) {
				WritePropName(Name);
				WriteData(this);
			}
		}
		public override void DefineBinaryProperty(string Name, TStreamProc ReadData, TStreamProc WriteData,
			bool HasData) {
			if (HasData && WriteData != null) {
				WritePropName(Name);
				WriteBinary(WriteData);
			}
		}
		public override void FlushBuffer() => WriteBuffer();
		/// <summary>
		/// A range running past the end of Buffer is shortened to the bytes available and filled up
		/// with zeros: an 8-byte source with Count 10 copies 8 bytes and adds 2 zero bytes.
		/// </summary>
		public void Write(byte[] Buffer, int Offset, int Count) {
			int chunk;
			int padding;
			int sourceIndex = Offset;
			int sourceLength = Buffer != null ? Buffer.Length : 0;
			if (Offset + Count > sourceLength) {
				chunk = sourceLength - Offset;
				padding = Count - chunk;
				Count = chunk;
			} else padding = 0;
			// Copies in chunks that fit the free buffer space, flushing whenever the buffer is
			// full.
			while (Count > 0) {
				var target = FBuffer;
				chunk = (target != null ? target.Length : 0) - FBufPos;
				if (chunk <= 0) {
					WriteBuffer();
					var flushed = FBuffer;
					chunk = flushed != null ? flushed.Length : 0;
				}
				if (chunk > Count) chunk = Count;
				Array.Copy(Buffer, sourceIndex, FBuffer, FBufPos, chunk);
				sourceIndex += chunk;
				FBufPos += chunk;
				Count -= chunk;
			}
			// Writes the zero padding the same way, chunk by chunk.
			while (padding > 0) {
				var target = FBuffer;
				chunk = (target != null ? target.Length : 0) - FBufPos;
				if (chunk <= 0) {
					WriteBuffer();
					var flushed = FBuffer;
					chunk = flushed != null ? flushed.Length : 0;
				}
				if (chunk > padding) chunk = padding;
				for (int index = 0; index < chunk; index++) {
					FBuffer[FBufPos + index] = 0;
				}
				FBufPos += chunk;
				padding -= chunk;
			}
		}
		public void Write(byte[] Buffer, int Count) => Write(Buffer, 0, Count);
		/// <summary>
		/// Writes the low Count bytes, least significant first; 0x1234 with Count 2 gives 34 then
		/// 12. Counts above 4 add zero bytes after the four value bytes.
		/// </summary>
		public void Write(int Buffer, int Count) {
			EnsureAtLeast(Count);
			FBuffer[FBufPos] = (byte)(Buffer & 255);
			if (Count > 1) {
				FBuffer[FBufPos + 1] = (byte)(Buffer >> 8);
				if (Count > 2) {
					FBuffer[FBufPos + 2] = (byte)(Buffer >> 16 & 255);
					if (Count > 3) {
						FBuffer[FBufPos + 3] = (byte)(Buffer >> 24 & 255);
						if (Count > 4) {
							FBufPos += 4;
							Write(0, Count - 4);
							return;
						}
					}
				}
			}
			FBufPos += Count;
		}
		public void Write(byte Buffer, int Count) {
			EnsureAtLeast(1);
			FBuffer[FBufPos] = Buffer;
			FBufPos += Count;
		}
		/// <summary>
		/// Same byte order as the int overload, used for the four-byte signature.
		/// </summary>
		public void Write(uint Buffer, int Count) {
			EnsureAtLeast(4);
			FBuffer[FBufPos] = (byte)(Buffer & 255);
			if (Count > 1) {
				FBuffer[FBufPos + 1] = (byte)(Buffer >> 8 & 255);
				if (Count > 2) {
					FBuffer[FBufPos + 2] = (byte)(Buffer >> 16 & 255);
					if (Count > 3) {
						FBuffer[FBufPos + 3] = (byte)(Buffer >> 24 & 255);
						if (Count > 4) {
							FBufPos += 4;
							Write(0, Count - 4);
							return;
						}
					}
				}
			}
			FBufPos += Count;
		}
		/// <summary>
		/// Up to four bytes use the int path; wider counts take the BitConverter bytes, zero-padded
		/// by the array overload when Count exceeds 8.
		/// </summary>
		public void Write(long Buffer, int Count) {
			if (Count <= 4) Write((int)Buffer, Count);
			else {
				var bytes = new byte[8];
				BitConverter.GetBytes(Buffer).CopyTo(bytes, 0);
				Write(bytes, Count);
			}
		}
		/// <summary>
		/// Count picks the format: 4 is single precision and throws OverflowException when the
		/// value turns into infinity or NaN, 8 is double, 10 is extended. Any other count writes
		/// Count zero bytes.
		/// </summary>
		public void Write([Extended] double Buffer, int Count) {
			byte[] bytes;
			switch (Count) {
			case 4:
				float single = (float)Buffer;
				if (float.IsInfinity(single) || float.IsNaN(single)) throw new OverflowException();
				bytes = BitConverter.GetBytes(single);
				break;
			case 8:
				bytes = BitConverter.GetBytes(Buffer);
				break;
			case 10:
				bytes = Elrevia.Delphi.System.Unit.DoubleToExtendedAsBytes(Buffer);
				break;
			default:
				bytes = new byte[0];
				break;
			}
			Write(bytes, Count);
		}
		public void WriteBoolean(bool Value) {
			if (Value) WriteValue(TValueType.vaTrue);
			else WriteValue(TValueType.vaFalse);
		}
		/// <summary>
		/// Clears Ancestor so collection items are never compared with an ancestor. Each item is a
		/// list of properties, and a final end marker closes the collection; a null collection
		/// yields just the marker and the end.
		/// </summary>
		public void WriteCollection(TCollection Value) {
			MarshalByRefObject oldAncestor;
			oldAncestor = Ancestor;
			Ancestor = null;
			try {
				WriteValue(TValueType.vaCollection);
				if ((object)Value != null) {
					int count = Value.Count;
					for (int index = 0; index < count; index++) {
						WriteListBegin();
						WriteProperties(Value[index]);
						WriteListEnd();
					}
				}
				WriteListEnd();
			} finally {
				Ancestor = oldAncestor;
			}
		}
		/// <summary>
		/// Sets csWriting on the component and its subcomponents while the component writes its own
		/// state, then clears it.
		/// </summary>
		public void WriteComponent(Component Component) {
			MarshalByRefObject oldAncestor;
			Component oldRootAncestor;
			oldAncestor = Ancestor;
			oldRootAncestor = RootAncestor;
			try {
				TComponentHelper.set_FComponentState(Component, TComponentHelper.get_FComponentState(Component) | TComponentState.csWriting);
				int count = TComponentHelper.get_ComponentCount(Component);
				for (int index = 0; index < count; index++) {
					if ((TComponentHelper.get_ComponentStyle(TComponentHelper.get_Components(Component, index)) & TComponentStyle.csSubComponent) != 0) {
						TComponentHelper.set_FComponentState(TComponentHelper.get_Components(Component, index), TComponentHelper.get_FComponentState(TComponentHelper.get_Components(Component, index)) | TComponentState.csWriting);
					}
				}
				// With an ancestor list active, the ancestor is the ancestor child with the same
				// name, or null.
				if (FAncestorList != null) Ancestor = TWriter.FindAncestor(this, TComponentHelper.get_Name(Component));
				// The OnFindAncestor handler may replace the ancestor and root ancestor, but only
				// when the current ancestor is null or a component.
				if ((object)FOnFindAncestor != null) {
					if ((object)Ancestor == null || (object)Ancestor is Component) {
						var ancestor = (object)Ancestor as Component;
						FOnFindAncestor(this, Component, TComponentHelper.get_Name(Component), ref ancestor, ref FRootAncestor);
						Ancestor = ancestor;
					}
				}
				(Elrevia.Delphi.System.Unit.GetClassHelper(Component, typeof(TComponentHelper)) as IComponentVirtuals).WriteState(this);
				TComponentHelper.set_FComponentState(Component, TComponentHelper.get_FComponentState(Component) & ~TComponentState.csWriting);
				count = TComponentHelper.get_ComponentCount(Component);
				for (int index = 0; index < count; index++) {
					if ((TComponentHelper.get_ComponentStyle(TComponentHelper.get_Components(Component, index)) & TComponentStyle.csSubComponent) != 0) {
						TComponentHelper.set_FComponentState(TComponentHelper.get_Components(Component, index), TComponentHelper.get_FComponentState(TComponentHelper.get_Components(Component, index)) & ~TComponentState.csWriting);
					}
				}
			} finally {
				// Restored so siblings written next start from the parent's ancestor context.
				Ancestor = oldAncestor;
				FRootAncestor = oldRootAncestor;
			}
		}
		public void WriteChar(AnsiChar Value) => WriteString(Elrevia.Delphi.System.Unit.AnsiCharToStr(Value));
		public void WriteChar(char Value) => WriteString(Elrevia.Delphi.System.Unit.CharToStr(Value));
		/// <summary>
		/// Sets up root, lookup root and ancestors before writing the signature and the root
		/// component; it is the entry point for a whole tree.
		/// </summary>
		public void WriteDescendent(Component Root, Component AAncestor) {
			FRootAncestor = AAncestor;
			FAncestor = AAncestor;
			FRoot = Root;
			FLookupRoot = Root;
			WriteSignature();
			WriteComponent(Root);
		}
		public void WriteFloat([Extended] double Value) => WriteDouble(Value);
		/// <summary>
		/// The float is widened to double and written back as four single-precision bytes.
		/// </summary>
		public void WriteSingle(float Value) {
			WriteValue(TValueType.vaSingle);
			Write((double)Value, 4);
		}
		public void WriteDouble(double Value) {
			WriteValue(TValueType.vaDouble);
			Write(Value, 8);
		}
		public void WriteCurrency(Currency Value) {
			WriteValue(TValueType.vaCurrency);
			Write(Value.ToOACurrency(), 8);
		}
		public void WriteDate(TDateTime Value) {
			WriteValue(TValueType.vaDate);
			Write(Value.ToOADate(), 8);
		}
		/// <summary>
		/// "False", "True", "Null" and "nil" in any case map to their one-byte markers; any other
		/// identifier is a marker followed by a short string.
		/// </summary>
		public void WriteIdent(string Ident) {
			if (Elrevia.Vcl.SysUtils.Unit.SameText(Ident, "False")) WriteValue(TValueType.vaFalse);
			else if (Elrevia.Vcl.SysUtils.Unit.SameText(Ident, "True")) WriteValue(TValueType.vaTrue);
			else if (Elrevia.Vcl.SysUtils.Unit.SameText(Ident, "Null")) WriteValue(TValueType.vaNull);
			else if (Elrevia.Vcl.SysUtils.Unit.SameText(Ident, "nil")) WriteValue(TValueType.vaNil);
			else {
				WriteValue(TValueType.vaIdent);
				WriteStr(Ident);
			}
		}
		/// <summary>
		/// Picks the narrowest signed form: 100 is one byte, 200 needs two bytes (C8 00), 40000
		/// needs four.
		/// </summary>
		public void WriteInteger(int Value) {
			if (Value >= -128 && Value <= 127) {
				WriteValue(TValueType.vaInt8);
				Write(Value, 1);
			} else if (Value >= -32768 && Value <= 32767) {
				WriteValue(TValueType.vaInt16);
				Write(Value, 2);
			} else {
				WriteValue(TValueType.vaInt32);
				Write(Value, 4);
			}
		}
		/// <summary>
		/// Values inside the 32-bit range fall back to the int encoding; only larger ones take
		/// eight bytes.
		/// </summary>
		public void WriteInteger(long Value) {
			if (Value >= -2147483648L && Value <= 2147483647L) WriteInteger((int)Value);
			else {
				WriteValue(TValueType.vaInt64);
				Write(Value, 8);
			}
		}
		public void WriteInt64(long Value) => WriteInteger(Value);
		public void WriteListBegin() => WriteValue(TValueType.vaList);
		public void WriteListEnd() => WriteValue(TValueType.vaNull);
		public void WriteRootComponent(Component Root) => WriteDescendent(Root, null);
		/// <summary>
		/// Every root written through WriteDescendent starts with this fixed four-byte signature.
		/// </summary>
		public void WriteSignature() => Write(809914452U, 4);
		/// <summary>
		/// Writes one length byte and the ANSI bytes; only the first 255 bytes are written for
		/// longer strings. Null or empty gives a single zero byte.
		/// </summary>
		public void WriteStr(string Value) {
			int length;
			byte[] bytes;
			length = Value?.Length ?? 0;
			if (length > 0) {
				bytes = Elrevia.Delphi.System.Unit.AnsiEncoding.GetBytes(Value);
				length = bytes != null ? bytes.Length : 0;
			} else {
				bytes = new byte[0];
			}
			if (length > 255) length = 255;
			Write(length, 1);
			Write(bytes, length);
		}
		public void WriteString(string Value) => WriteMinStr(Value);
		public void WriteWideString(string Value) => WriteMinStr(Value);
		/// <summary>
		/// Variant arrays raise EWriteError. The type code is masked to its low 12 bits, dropping
		/// flag bits, and each code is written with the matching typed writer; unknown codes are
		/// written as strings.
		/// </summary>
		public void WriteVariant([Variant] object Value) {
			int varType;
			if (Variants.Unit.VarIsArray(Value)) {
				throw new EWriteError(Elrevia.Delphi.System.Unit.LoadResString(typeof(global::Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SWriteError"));
			}
			varType = Variants.Unit.VarType(Value) & 4095;
			switch (varType) {
			case 0:
				WriteValue(TValueType.vaNil);
				break;
			case 1:
				WriteValue(TValueType.vaNull);
				break;
			case 2:
			case 3:
			case 16:
			case 17:
			case 18:
				WriteInteger(VariantHelper.op_ImplicitToInt32(Value));
				break;
			case 4:
				WriteSingle(VariantHelper.op_ImplicitToSingle(Value));
				break;
			case 5:
				WriteDouble(VariantHelper.op_ImplicitToDouble(Value));
				break;
			case 6:
				WriteCurrency(VariantHelper.op_ImplicitToCurrency(Value));
				break;
			case 7:
				WriteDate(VariantHelper.op_ImplicitToTDateTime(Value));
				break;
			case 8:
			case 9:
			case 10:
				WriteWideString(VariantHelper.op_ImplicitToString(Value));
				break;
			case 11:
				WriteBoolean(VariantHelper.op_ImplicitToBoolean(Value));
				break;
			case 12:
			case 13:
			case 14:
			case 15:
				WriteWideString(VariantHelper.op_ImplicitToString(Value));
				break;
			case 19:
			case 20:
				WriteInt64(VariantHelper.op_ImplicitToInt64(Value));
				break;
			default:
				WriteWideString(VariantHelper.op_ImplicitToString(Value));
				break;
			}
		}
		[Browsable(false)]
		public int Position { get => GetPosition(); set => SetPosition(value); }
		[Browsable(false)]
		public Component RootAncestor { get => FRootAncestor; set => FRootAncestor = value; }
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TFindAncestorEvent get_OnFindAncestor() => FOnFindAncestor;
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnFindAncestor(TFindAncestorEvent Value) => FOnFindAncestor = Value;
		[Browsable(false)]
		public event TFindAncestorEvent OnFindAncestor {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add => set_OnFindAncestor(value);
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				if ((object)get_OnFindAncestor() == (object)value) set_OnFindAncestor(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TFindMethodNameEvent get_OnFindMethodName() => FOnFindMethodName;
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnFindMethodName(TFindMethodNameEvent Value) => FOnFindMethodName = Value;
		[Browsable(false)]
		public event TFindMethodNameEvent OnFindMethodName {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add => set_OnFindMethodName(value);
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				if ((object)get_OnFindMethodName() == (object)value) set_OnFindMethodName(null);
			}
		}
		[Browsable(false)]
		public bool UseQualifiedNames { get => FUseQualifiedNames; set => FUseQualifiedNames = value; }
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTWriter : TFiler.MetaClass {
			public static TWriter.MetaTWriter Instance;
			public MetaTWriter() {
				FInstanceTypeHandle = typeof(global::Elrevia.Vcl.Classes.TWriter).TypeHandle;
				FClassParent = TFiler.MetaClass.Instance;
			}
			static MetaTWriter() {
				Instance = new TWriter.MetaTWriter();
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Classes.TWriter).TypeHandle);
			}
			public override object __n44d8890f883820620ec58307(TStream Stream, int BufSize) => new TWriter(Stream, BufSize);
		}
		/// <summary>
		/// Case-insensitive name search through the ancestor list; the first match wins, and no
		/// match gives null.
		/// </summary>
		private static Component FindAncestor([In] TWriter Self, [In] string Name) {
			int count = Self.FAncestorList.Count;
			for (int index = 0; index < count; index++) {
				Component candidate = Self.FAncestorList[index] as Component;
				if (Elrevia.Vcl.SysUtils.Unit.SameText(TComponentHelper.get_Name(candidate), Name)) {
					return candidate;
				}
			}
			return null;
		}
		private static void WriteInfoName([In] ref TWritePropertyLocals info, [In] TWriter Self) {
			Self.WritePropName(info.PropInfo.Name);
		}
		/// <summary>
		/// Writes an identifier when a converter is registered for IntType and maps Value,
		/// otherwise the plain integer.
		/// </summary>
		private static void WriteIntProp([In] TWriter Self, Type IntType, int Value) {
			string ident = default;
			var intToIdent = Unit.FindIntToIdent(IntType);
			if ((object)intToIdent != null && intToIdent(Value, ref ident)) Self.WriteIdent(ident);
			else Self.WriteInteger(Value);
		}
		/// <summary>
		/// The collection property's name is written with the current path, then the path is
		/// cleared so item property names stay unprefixed.
		/// </summary>
		private static void WriteCollectionProp([In] TWriter Self, [In] ref TWritePropertyLocals info, TCollection Collection) {
			string oldPropPath;
			TWriter.WriteInfoName(ref info, Self);
			oldPropPath = Self.FPropPath;
			try {
				Self.FPropPath = "";
				Self.WriteCollection(Collection);
			} finally {
				Self.FPropPath = oldPropPath;
			}
		}
		/// <summary>
		/// Writes the name for each set bit, passing 1 &lt;&lt; bit, and ends with an empty string.
		/// Value 5 writes the names for 1 and 4. The unsigned shift lets a negative value end the
		/// loop.
		/// </summary>
		private static void WriteSetProp([In] ref TWritePropertyLocals info, [In] TWriter Self, int Value) {
			int bit;
			Self.WriteValue(TValueType.vaSet);
			bit = 0;
			while (Value != 0) {
				if ((Value & 1) != 0)
					Self.WriteStr(TypInfo.Unit.GetEnumName(info.PropType, 1 << bit));
				Value = (int)((uint)Value >> 1);
				bit++;
			}
			Self.WriteStr("");
		}
		/// <summary>
		/// Reads the value before writing the name, then encodes it according to the ordinal kind.
		/// </summary>
		private static void WriteOrdProp([In] TWriter Self, [In] ref TWritePropertyLocals info) {
			int value;
			value = TypInfo.Unit.GetOrdProp(info.Instance, info.PropInfo);
			TWriter.WriteInfoName(ref info, Self);
			switch (TTypeInfoHelper.Kind(info.PropType)) {
			case TTypeKind.tkInteger:
				TWriter.WriteIntProp(Self, TPropInfoHelper.PropType(info.PropInfo), value);
				break;
			case TTypeKind.tkChar:
				Self.WriteChar((AnsiChar)(byte)value);
				break;
			case TTypeKind.tkWChar:
				Self.WriteChar((char)value);
				break;
			case TTypeKind.tkSet:
				TWriter.WriteSetProp(ref info, Self, value);
				break;
			case TTypeKind.tkEnumeration:
				Self.WriteIdent(TypInfo.Unit.GetEnumName(info.PropType, value));
				break;
			case TTypeKind.tkUnknown:
				break;
			}
		}
		private static void WriteFloatProp([In] TWriter Self, [In] ref TWritePropertyLocals info) {
			double value;
			value = TypInfo.Unit.GetFloatProp(info.Instance, info.PropInfo);
			TWriter.WriteInfoName(ref info, Self);
			Self.WriteFloat(value);
		}
		private static void WriteInt64Prop([In] TWriter Self, [In] ref TWritePropertyLocals info) {
			long value;
			value = TypInfo.Unit.GetInt64Prop(info.Instance, info.PropInfo);
			TWriter.WriteInfoName(ref info, Self);
			Self.WriteInt64(value);
		}
		private static void WriteStrProp([In] TWriter Self, [In] ref TWritePropertyLocals info) {
			string value;
			value = TypInfo.Unit.GetWideStrProp(info.Instance, info.PropInfo);
			TWriter.WriteInfoName(ref info, Self);
			Self.WriteWideString(value);
		}
		/// <summary>
		/// Builds the text of a component reference: owned by the lookup root gives the plain name;
		/// the lookup root itself gives "Owner"; with a named owner and a named component gives
		/// "Owner.Name", made recursive when the owner is itself owned by the lookup root; named
		/// but without a named owner gives "Name.Owner". An empty result means the reference is not
		/// written.
		/// </summary>
		private static string GetComponentValue([In] TWriter Self, Component Component) {
			if (object.Equals(TComponentHelper.get_Owner(Component), Self.LookupRoot)) return TComponentHelper.get_Name(Component);
			else if (object.Equals(Component, Self.LookupRoot)) return "Owner";
			else if ((object)TComponentHelper.get_Owner(Component) != null && Elrevia.Delphi.System.Unit.WStrCmp(TComponentHelper.get_Name(TComponentHelper.get_Owner(Component)), "") != 0 && Elrevia.Delphi.System.Unit.WStrCmp(TComponentHelper.get_Name(Component), "") != 0) {
				if (Unit.OwnedBy(TComponentHelper.get_Owner(Component), Self.LookupRoot)) return TWriter.GetComponentValue(Self, TComponentHelper.get_Owner(Component)) + "." + TComponentHelper.get_Name(Component);
				else return TComponentHelper.get_Name(TComponentHelper.get_Owner(Component)) + "." + TComponentHelper.get_Name(Component);
			}
			else if (Elrevia.Delphi.System.Unit.WStrCmp(TComponentHelper.get_Name(Component), "") != 0) return TComponentHelper.get_Name(Component) + ".Owner";
			else return "";
		}
		/// <summary>
		/// Null writes nil. A component that is not a subcomponent is written as a reference name.
		/// Other objects have their properties written inline under the path "Prop.", compared with
		/// the same property of the ancestor.
		/// </summary>
		private static void WriteObjectProp([In] TWriter Self, [In] ref TWritePropertyLocals info) {
			object value = TypInfo.Unit.GetObjectProp(info.Instance, info.PropInfo, null);
			if (value == null) {
				TWriter.WriteInfoName(ref info, Self);
				Self.WriteValue(TValueType.vaNil);
			} else if (value is MarshalByRefObject) {
				if (value is Component && (TComponentHelper.get_ComponentStyle(value as Component) & TComponentStyle.csSubComponent) == 0) {
					string componentValue = TWriter.GetComponentValue(Self, value as Component);
					if (Elrevia.Delphi.System.Unit.WStrCmp(componentValue, "") != 0) {
						TWriter.WriteInfoName(ref info, Self);
						Self.WriteIdent(componentValue);
					}
				} else {
					MarshalByRefObject oldAncestor = Self.Ancestor;
					string oldPropPath = Self.FPropPath;
					try {
						Self.FPropPath = Self.FPropPath + info.PropInfo.Name + ".";
						if (info.AncestorValid) {
							Self.Ancestor = TypInfo.Unit.GetObjectProp(Self.Ancestor, info.PropInfo, null) as MarshalByRefObject;
						}
						Self.WriteProperties(value as MarshalByRefObject);
					} finally {
						Self.Ancestor = oldAncestor;
						Self.FPropPath = oldPropPath;
					}
					if (value is TCollection) {
						// Runs after Ancestor is restored, so the outer ancestor's collection is
						// the one compared; the collection is written unless it equals that one.
						if (!info.AncestorValid || !Unit.CollectionsEqual(value as TCollection, TypInfo.Unit.GetObjectProp(Self.Ancestor, info.PropInfo, null) as TCollection, Self.FLookupRoot, Self.FRootAncestor)) TWriter.WriteCollectionProp(Self, ref info, value as TCollection);
					}
				}
			}
		}
		private static void WriteInterfaceProp() {
		}
		/// <summary>
		/// A method with no code address is written as nil, otherwise as the identifier from
		/// FindMethodName.
		/// </summary>
		private static void WriteMethodProp([In] TWriter Self, [In] ref TWritePropertyLocals info) {
			TMethod method;
			method = TypInfo.Unit.GetMethodProp(info.Instance, info.PropInfo);
			TWriter.WriteInfoName(ref info, Self);
			if ((object)method.Code == null) Self.WriteValue(TValueType.vaNil);
			else Self.WriteIdent(Self.FindMethodName(method));
		}
		private static void WriteVariantProp([In] TWriter Self, [In] ref TWritePropertyLocals info) {
			object value;
			value = TypInfo.Unit.GetVariantProp(info.Instance, info.PropInfo);
			TWriter.WriteInfoName(ref info, Self);
			Self.WriteVariant(value);
		}
		/// <summary>
		/// Null arrays count as length zero; arrays match only with equal length and equal bytes.
		/// </summary>
		private static bool BytesEqual([In] byte[] B1, [In] params byte[] B2) {
			int length = B1 != null ? B1.Length : 0;
			if (length != (B2 != null ? B2.Length : 0)) return false;
			for (int index = 0; index < length; index++) {
				if (B1[index] != B2[index]) return false;
			}
			return true;
		}
	}
}
