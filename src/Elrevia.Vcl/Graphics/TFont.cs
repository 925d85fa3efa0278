/*
 * Keeps a font's attributes in a shared, interned TFontData record and creates the GDI font handle
 * for that record on demand. Each TFont setter copies the current record, changes one field and
 * passes the copy to the font manager. The manager's TAtomicValues table hands back an existing
 * equal record if one is still alive, so fonts with identical attributes share one record and one
 * handle. A change is signalled only when the interned record differs from the one already held.
 * TGraphicsObject supplies the change event and an optional owner lock, TResData the handle and
 * cloning, and tagLOGFONT the structure passed to CreateFontIndirect.
 */
using Elrevia.Vcl.Graphics;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Windows;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Collections;
using System.Threading;
using System.Reflection;
using System;

namespace Elrevia.Vcl.Graphics
{
	/// <summary>
	/// Color and PixelsPerInch are held per instance. Every other attribute is read from and
	/// written through FResource, which must be a TFontData because each accessor casts it.
	/// </summary>
	public class TFont : TGraphicsObject
	{
		/// <summary>
		/// Class reference object for TFont. Its parent link points at the TGraphicsObject class
		/// reference, and its factory method creates a TFont that starts with the default data.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTFont : TGraphicsObject.MetaTGraphicsObject
		{
			public static TFont.MetaTFont Instance;
			
			public MetaTFont()
			{
				FInstanceTypeHandle = typeof(TFont).TypeHandle;
				FClassParent = TGraphicsObject.MetaTGraphicsObject.Instance;
			}
			
			/// <summary>
			/// Creates the singleton first, then forces TFont's static constructor, which in turn
			/// forces Unit's static constructor.
			/// </summary>
			static MetaTFont()
			{
				Instance = new TFont.MetaTFont();
				RuntimeHelpers.RunClassConstructor(typeof(TFont).TypeHandle);
			}
			
			public override object __n44d8890f883820620ec58307()
			{
				return new TFont();
			}
		}
		
		/// <summary>
		/// Color is not part of TFontData, so it is neither shared nor compared when records are
		/// interned. Two fonts that differ only in color can hold the same record and handle.
		/// </summary>
		internal TColor FColor;
		/// <summary>
		/// Used only to convert between Size in points and Height in pixels. The constructor sets
		/// it from the screen resolution.
		/// </summary>
		internal int FPixelsPerInch;
		/// <summary>
		/// Optional second listener, told after OnChange on every change. It is set through
		/// FontAdapter.
		/// </summary>
		internal IChangeNotifier FNotify;
		/// <summary>
		/// Returns a copy whose handle is cleared, so a setter can edit it without touching the
		/// record that other fonts share.
		/// </summary>
		internal TFontData GetFontData()
		{
			return ((TFontData)(FResource)).Clone();
		}
		
		/// <summary>
		/// EnterResource returns a live record equal to FontData if there is one, otherwise it
		/// registers FontData itself. Equality ignores the handle, so setting Height to -16 when it
		/// is already -16 leaves FResource alone and fires no change.
		/// </summary>
		internal void SetFontData(TFontData FontData)
		{
			TResData resData = Unit.FontManager.EnterResource(FontData);
			if (!Object.Equals(resData, FResource))
			{
				FResource = resData;
				Changed();
			}
		}
		
		/// <summary>
		/// Runs the base OnChange handler first, then the adapter.
		/// </summary>
		protected internal override void Changed()
		{
			base.Changed();
			if (FNotify != null)
				FNotify.Changed();
		}
		
		/// <summary>
		/// Creates the GDI font lazily and stores it in the shared record, so every TFont holding
		/// that record gets the same handle. The first check skips locking once a handle exists.
		/// The second check runs under the font manager lock because another thread may have
		/// created the handle in between; without it, a later handle would overwrite an earlier
		/// one.
		/// </summary>
		[return: HFONT]
		protected internal uint GetHandle()
		{
			TFontData fontData = (TFontData)(FResource);
			tagLOGFONT logFont = new tagLOGFONT();
			if (fontData.Handle == 0)
			{
				Unit.FontManager.Lock();
				try
				{
					if (fontData.Handle == 0)
					{
						// Height passes through unchanged, so a Size of 12 at 96 pixels per inch
						// arrives here as -16.
						logFont.lfHeight = fontData.Height;
						logFont.lfWidth = 0;
						// Orientation fills both the escapement and the per-character orientation,
						// so the text line and its glyphs turn by the same angle.
						logFont.lfEscapement = fontData.Orientation;
						logFont.lfOrientation = fontData.Orientation;
						// Bold maps to weight 700 and every other style to 400, so no other weight
						// can be expressed.
						if ((fontData.Style & TFontStyles.fsBold) != 0)
							logFont.lfWeight = 700;
						else
							logFont.lfWeight = 400;
						logFont.lfItalic = (byte)((fontData.Style & TFontStyles.fsItalic) != 0 ? 1 : 0);
						logFont.lfUnderline = (byte)((fontData.Style & TFontStyles.fsUnderline) != 0 ? 1 : 0);
						logFont.lfStrikeOut = (byte)((fontData.Style & TFontStyles.fsStrikeOut) != 0 ? 1 : 0);
						logFont.lfCharSet = (byte)fontData.Charset;
						// A face named Default, in any letter case, is replaced by the default
						// font's name for the native call. The record itself keeps the name
						// Default.
						if (SysUtils.Unit.SameText(fontData.Name, "Default"))
							logFont.lfFaceName = Unit.DefFontData.Name;
						else
							logFont.lfFaceName = fontData.Name;
						logFont.lfQuality = 0;
						if (logFont.lfOrientation != 0)
							logFont.lfOutPrecision = 7;
						else
							logFont.lfOutPrecision = 0;
						logFont.lfClipPrecision = 0;
						// Variable pitch maps to 2 and fixed pitch to 1; any other value gives 0.
						switch (fontData.Pitch)
						{
							case TFontPitch.fpVariable:
							logFont.lfPitchAndFamily = 2;
							break;
							case TFontPitch.fpFixed:
							logFont.lfPitchAndFamily = 1;
							break;
							default:
							logFont.lfPitchAndFamily = 0;
							break;
						}
						// The handle is written into the shared record, not into this font, while
						// the lock is still held.
						fontData.FontHandle = Windows.Unit.CreateFontIndirect(ref logFont);
					}
				}
				finally
				{
					// Released in finally so that a failing CreateFontIndirect does not leave the
					// manager locked.
					Unit.FontManager.Unlock();
				}
			}
			// Reads back through TResData.Handle, which reinterprets the stored uint as an int,
			// then casts it to uint again.
			return (uint)fontData.Handle;
		}
		
		protected internal int GetHeight()
		{
			return ((TFontData)(FResource)).Height;
		}
		
		[return: TFontName]
		protected internal string GetName()
		{
			return ((TFontData)(FResource)).Name;
		}
		
		protected internal int GetOrientation()
		{
			return ((TFontData)(FResource)).Orientation;
		}
		
		protected internal TFontPitch GetPitch()
		{
			return ((TFontData)(FResource)).Pitch;
		}
		
		/// <summary>
		/// Converts pixels to points: Height -16 at 96 pixels per inch gives MulDiv(-16, 72, 96) =
		/// -12, and negating that gives Size 12.
		/// </summary>
		protected internal int GetSize()
		{
			return (-Windows.Unit.MulDiv(Height, 72, FPixelsPerInch));
		}
		
		protected internal TFontStyles GetStyle()
		{
			return ((TFontData)(FResource)).Style;
		}
		
		protected internal TFontCharset GetCharset()
		{
			return ((TFontData)(FResource)).Charset;
		}
		
		/// <summary>
		/// A change event fires only on a real change. Color never reaches the shared record.
		/// </summary>
		protected internal void SetColor([In] TColor Value)
		{
			if (FColor != Value)
			{
				FColor = Value;
				Changed();
			}
		}
		
		/// <summary>
		/// Reading Handle for the comparison may first create a handle through GetHandle. On a
		/// difference, the font data for the given handle is looked up and interned like any other
		/// setter's record.
		/// </summary>
		protected internal void SetHandle([In] [HFONT] uint Value)
		{
			if (Handle != Value)
			{
				TFontData fontData = Unit.GetHandleFontData(Value);
				SetFontData(fontData);
			}
		}
		
		/// <summary>
		/// Each of these setters follows the same copy, edit and intern sequence. A value equal to
		/// the current one ends in SetFontData without a change event.
		/// </summary>
		protected internal void SetHeight([In] int Value)
		{
			TFontData fontData = GetFontData();
			fontData.Height = Value;
			SetFontData(fontData);
		}
		
		protected internal void SetOrientation([In] int Value)
		{
			TFontData fontData = GetFontData();
			fontData.Orientation = Value;
			SetFontData(fontData);
		}
		
		/// <summary>
		/// An empty name leaves the font unchanged. Any other name goes through the usual copy and
		/// intern sequence.
		/// </summary>
		protected internal void SetName([In] [TFontName] string Value)
		{
			if (Elrevia.Delphi.System.Unit.WStrCmp(Value, "") != 0)
			{
				TFontData fontData = GetFontData();
				fontData.Name = Value;
				SetFontData(fontData);
			}
		}
		
		protected internal void SetPitch([In] TFontPitch Value)
		{
			TFontData fontData = GetFontData();
			fontData.Pitch = Value;
			SetFontData(fontData);
		}
		
		/// <summary>
		/// Converts points to pixels through Height: Size 12 at 96 pixels per inch gives MulDiv(12,
		/// 96, 72) = 16, stored as Height -16.
		/// </summary>
		protected internal void SetSize([In] int Value)
		{
			Height = -Windows.Unit.MulDiv(Value, FPixelsPerInch, 72);
		}
		
		protected internal void SetStyle([In] TFontStyles Value)
		{
			TFontData fontData = GetFontData();
			fontData.Style = Value;
			SetFontData(fontData);
		}
		
		protected internal void SetCharset([In] TFontCharset Value)
		{
			TFontData fontData = GetFontData();
			fontData.Charset = Value;
			SetFontData(fontData);
		}
		
		/// <summary>
		/// Starts from the interned default record and the screen resolution. From the outset, the
		/// record is shared with every other font still holding default data.
		/// </summary>
		public TFont()
		{
			FResource = Unit.FontManager.EnterResource(Unit.DefFontData);
			FColor = (TColor)(-16777208);
			FPixelsPerInch = Unit.ScreenLogPixels;
		}
		
		/// <summary>
		/// Copies from another TFont while holding both owner locks, this font's first. The
		/// source's record goes through SetFontData, so both fonts end up holding the same interned
		/// record. When resolutions differ, the point size is reapplied: source Height -16 at 96
		/// gives Size 12, which becomes Height -20 at 120. Sources that are not TFont go to the
		/// base Assign.
		/// </summary>
		public override void Assign(System.MarshalByRefObject Source)
		{
			if (Source is TFont)
			{
				Lock();
				try
				{
					TFont font = (TFont)(Source);
					font.Lock();
					try
					{
						SetFontData((TFontData)(font.FResource));
						Color = font.Color;
						if (PixelsPerInch != font.PixelsPerInch)
							Size = font.Size;
					}
					finally
					{
						font.Unlock();
					}
				}
				finally
				{
					Unlock();
				}
			}
			else
			{
				base.Assign(Source);
			}
		}
		
		/// <summary>
		/// There is room for one adapter; setting this property replaces any earlier one.
		/// </summary>
		[Browsable(false)]
		public IChangeNotifier FontAdapter
		{
			get
			{
				return FNotify;
			}
			set{ FNotify = value; }
		}
		
		[Browsable(false)]
		public uint Handle
		{
			[return: HFONT]
			get{return GetHandle();}
			[param: In]
			[param: HFONT]
			set{SetHandle(value);}
		}
		
		/// <summary>
		/// Setting it neither rescales Height nor fires Changed, so only the reported Size moves.
		/// Height -16 reads as Size 12 at 96 but as Size 8 at 144.
		/// </summary>
		[Browsable(false)]
		public int PixelsPerInch
		{
			get{return FPixelsPerInch;}
			set{FPixelsPerInch = value;}
		}
		
		[Browsable(true)]
		public TFontCharset Charset
		{
			get{return GetCharset();}
			[param: In]
			set{SetCharset(value);}
		}
		
		[Browsable(true)]
		public TColor Color
		{
			get{return FColor;}
			[param: In]
			set{SetColor(value);}
		}
		
		[Browsable(true)]
		public int Height
		{
			get{return GetHeight();}
			[param: In]
			set{SetHeight(value);}
		}
		
		[Browsable(true)]
		[TFontName]
		public string Name
		{
			[return: TFontName]
			get{return GetName();}
			[param: In]
			[param: TFontName]
			set{SetName(value);}
		}
		
		[Browsable(true)]
		[DefaultValue(0)]
		public int Orientation
		{
			get{return GetOrientation();}
			[param: In]
			set{SetOrientation(value);}
		}
		
		[Browsable(true)]
		[DefaultValue((short)0)]
		public TFontPitch Pitch
		{
			get{return GetPitch();}
			[param: In]
			set{SetPitch(value);}
		}
		
		[Browsable(true)]
		public int Size
		{
			get{return GetSize();}
			[param: In]
			set{SetSize(value);}
		}
		
		/// <summary>
		/// Always returns false. Size is derived from Height and PixelsPerInch and holds no state
		/// of its own.
		/// </summary>
		public bool stored_Size()
		{
			return false;
		}
		
		[Browsable(true)]
		public TFontStyles Style
		{
			get{return GetStyle();}
			[param: In]
			set{SetStyle(value);}
		}
		
		/// <summary>
		/// Forces Unit's static constructor before any TFont member runs, because the constructor
		/// and setters use Unit.FontManager and Unit.DefFontData.
		/// </summary>
		static TFont()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
	
	/// <summary>
	/// Base for shared resource records. A subclass stores the native handle and decides how it is
	/// read and cleared. This class deletes the handle on Dispose and copies a record without it.
	/// </summary>
	public abstract class TResData : IDisposable
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTResData : TMetaClass
		{
			public static TResData.MetaTResData Instance;
			
			public MetaTResData()
			{
				FInstanceTypeHandle = typeof(TResData).TypeHandle;
			}
			
			static MetaTResData()
			{
				Instance = new TResData.MetaTResData();
				RuntimeHelpers.RunClassConstructor(typeof(TResData).TypeHandle);
			}
			
			public virtual object __n44d8890f883820620ec58307()
			{
				return Activator.CreateInstance(typeof(TResData));
			}
		}
		
		/// <summary>
		/// Guards Dispose so that DeleteObject is called at most once per record.
		/// </summary>
		protected internal bool Disposed_;
		protected internal abstract int GetHandle();
		
		protected internal abstract void ClearHandle();
		
		/// <summary>
		/// Deletes the GDI object, suppresses finalization and marks the record disposed; any later
		/// call does nothing.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				Windows.Unit.DeleteObject((uint)Handle);
				GC.SuppressFinalize(this);
				Disposed_ = true;
			}
		}
		
		/// <summary>
		/// Makes a shallow copy and clears its handle, so only the original refers to the native
		/// object.
		/// </summary>
		public TResData Clone()
		{
			TResData copy = (TResData)(MemberwiseClone());
			copy.ClearHandle();
			return copy;
		}
		
		[Browsable(false)]
		public int Handle
		{
			get{return GetHandle();}
		}
		
		public void Free() => TObjectHelper.Free(this);
		[return: TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
		public TMetaClass ClassType() => TObjectHelper.ClassType(this);
		public static string ClassName(TResData.MetaTResData Self) => TObjectHelper.ClassName(Self);
		public static bool ClassNameIs(TResData.MetaTResData Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);
		[return: TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
		public static TMetaClass ClassParent(TResData.MetaTResData Self) => TObjectHelper.ClassParent(Self);
		public static Type ClassInfo(TResData.MetaTResData Self) => TObjectHelper.ClassInfo(Self);
		public static bool InheritsFrom(TResData.MetaTResData Self, TMetaClass AClass) => TObjectHelper.InheritsFrom(Self, AClass);
		public static MemberInfo MethodAddress(TResData.MetaTResData Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);
		public static string MethodName(TResData.MetaTResData Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);
		public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);
		public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);
		
		static TResData()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}


namespace Elrevia.Vcl.Windows
{
	/// <summary>
	/// Type modifier whose GetImplType reports uint as its underlying type.
	/// </summary>
	public class HGDIOBJ : TUniqueTypeModifier
	{
		public static Type GetImplType()
		{
			return typeof(uint);
		}
	}
	
	/// <summary>
	/// Marks uint values that hold font handles and reports uint as their underlying type.
	/// </summary>
	public class HFONT : TUniqueTypeModifier
	{
		public static Type GetImplType()
		{
			return typeof(uint);
		}
	}
}


namespace Elrevia.Vcl.Graphics
{
	/// <summary>
	/// Height, Orientation, Pitch, Style, Charset and Name form the record's identity. FontHandle
	/// is carried along but is not used by Equals or GetHashCode, so interning matches records
	/// whether or not a handle exists.
	/// </summary>
	public class TFontData : TResData
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTFontData : TResData.MetaTResData
		{
			public static TFontData.MetaTFontData Instance;
			
			public MetaTFontData()
			{
				FInstanceTypeHandle = typeof(TFontData).TypeHandle;
				FClassParent = TResData.MetaTResData.Instance;
			}
			
			static MetaTFontData()
			{
				Instance = new TFontData.MetaTFontData();
				RuntimeHelpers.RunClassConstructor(typeof(TFontData).TypeHandle);
			}
			
			public override object __n44d8890f883820620ec58307()
			{
				return new TFontData();
			}
		}
		
		/// <summary>
		/// Stays 0 until TFont.GetHandle creates the font, and is reset to 0 on clones.
		/// </summary>
		public uint FontHandle;
		public int Height;
		public int Orientation;
		public TFontPitch Pitch;
		public TFontStyles Style;
		public TFontCharset Charset;
		public string Name;
		protected internal override void ClearHandle()
		{
			FontHandle = 0;
		}
		
		protected internal override int GetHandle()
		{
			// unchecked keeps handle values above int.MaxValue as negative ints instead of
			// throwing.
			return unchecked((int)(FontHandle));
		}
		
		/// <summary>
		/// Typed form of the base clone; the copy's handle is 0.
		/// </summary>
		public TFontData Clone()
		{
			return (TFontData)(((TResData)this).Clone());
		}
		
		public override int GetHashCode()
		{
			// Combines the same fields that Equals compares, so equal records hash alike, which
			// TAtomicValues relies on because it buckets by this value. In C#, the shifts bind
			// tighter than the XORs.
			return Height ^ ((sbyte) ((byte)(Pitch))) << 1 ^ (byte)(Style) << 2 ^ (byte)(Charset) << 3 ^ Orientation << 4 ^ Name.GetHashCode();
		}
		
		public override bool Equals(object Value)
		{
			if (Value is TFontData)
			{
				TFontData other = Value as TFontData;
				int equal;
				// All six identity fields must match. FontHandle is not compared, so a fresh clone
				// with handle 0 still equals the record it was copied from.
				if (Height != other.Height || Pitch != other.Pitch || Style != other.Style || Charset != other.Charset || Elrevia.Delphi.System.Unit.WStrCmp(Name, other.Name) != 0 || Orientation != other.Orientation)
					equal = 0;
				else
					equal = 1;
				return equal != 0;
			}
			else
			{
				return false;
			}
		}
		
		static TFontData()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}


namespace Elrevia.Vcl.Graphics
{
	/// <summary>
	/// Front end for interning: EnterResource forwards to a TAtomicValues table under this
	/// manager's monitor. TFont.GetHandle takes the same monitor while it creates a handle, so
	/// interning and handle creation do not overlap.
	/// </summary>
	internal class TResourceManager
	{
		[CLSCompliant(false)]
		[ComVisible(false)]
		protected internal class MetaTResourceManager : TMetaClass
		{
			public static TResourceManager.MetaTResourceManager Instance;
			
			public MetaTResourceManager()
			{
				FInstanceTypeHandle = typeof(TResourceManager).TypeHandle;
			}
			
			static MetaTResourceManager()
			{
				Instance = new TResourceManager.MetaTResourceManager();
				RuntimeHelpers.RunClassConstructor(typeof(TResourceManager).TypeHandle);
			}
			
			public virtual object __n44d8890f883820620ec58307()
			{
				return new TResourceManager();
			}
		}
		
		/// <summary>
		/// Canonical records, held weakly by the table.
		/// </summary>
		public Elrevia.Vcl.Classes.TAtomicValues Resources;
		
		public TResourceManager()
		{
			Resources = new Elrevia.Vcl.Classes.TAtomicValues();
		}
		
		/// <summary>
		/// Returns the live record equal to ResData, or ResData itself after registering it.
		/// Callers must keep the returned object, not their argument.
		/// </summary>
		public TResData EnterResource(TResData ResData)
		{
			Lock();
			try
			{
				return (TResData)(Resources.GetAtomicValueOf(ResData));
			}
			finally
			{
				Unlock();
			}
		}
		
		/// <summary>
		/// Monitor is reentrant, so a thread that already holds this lock can take it again without
		/// blocking.
		/// </summary>
		public void Lock()
		{
			Monitor.Enter(this);
		}
		
		public void Unlock()
		{
			Monitor.Exit(this);
		}
		
		public void Free() => TObjectHelper.Free(this);
		[return: TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
		public TMetaClass ClassType() => TObjectHelper.ClassType(this);
		public static string ClassName(TResourceManager.MetaTResourceManager Self) => TObjectHelper.ClassName(Self);
		public static bool ClassNameIs(TResourceManager.MetaTResourceManager Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);
		[return: TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
		public static TMetaClass ClassParent(TResourceManager.MetaTResourceManager Self) => TObjectHelper.ClassParent(Self);
		public static Type ClassInfo(TResourceManager.MetaTResourceManager Self) => TObjectHelper.ClassInfo(Self);
		public static bool InheritsFrom(TResourceManager.MetaTResourceManager Self, TMetaClass AClass) => TObjectHelper.InheritsFrom(Self, AClass);
		public static MemberInfo MethodAddress(TResourceManager.MetaTResourceManager Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);
		public static string MethodName(TResourceManager.MetaTResourceManager Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);
		public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);
		public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);
		
		static TResourceManager()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}

	/// <summary>
	/// Base for graphics attributes. It holds the current resource record, a single OnChange
	/// handler and an optional lock object supplied by the owner. Its persistence members forward
	/// to TPersistentHelper.
	/// </summary>
	public class TGraphicsObject : MarshalByRefObject, IPersistentVirtuals
	{
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaTGraphicsObject : TMetaClass
		{
			public static TGraphicsObject.MetaTGraphicsObject Instance;
			
			public MetaTGraphicsObject()
			{
				FInstanceTypeHandle = typeof(TGraphicsObject).TypeHandle;
			}
			
			static MetaTGraphicsObject()
			{
				Instance = new TGraphicsObject.MetaTGraphicsObject();
				RuntimeHelpers.RunClassConstructor(typeof(TGraphicsObject).TypeHandle);
			}
			
			public virtual object __n44d8890f883820620ec58307()
			{
				return new TGraphicsObject();
			}
		}
		
		internal Elrevia.Vcl.Classes.TNotifyEvent FOnChange;
		/// <summary>
		/// Record shared with other objects that hold equal data. TFont only writes the native
		/// handle into it.
		/// </summary>
		internal TResData FResource;
		/// <summary>
		/// Lock object supplied by the owner; when it is null, Lock and Unlock do nothing.
		/// </summary>
		internal object FOwnerLock;
		protected internal virtual void Changed()
		{
			if (FOnChange != null)
				FOnChange(this);
		}
		
		protected internal void Lock()
		{
			if (FOwnerLock != null)
				Monitor.Enter(FOwnerLock);
		}
		
		protected internal void Unlock()
		{
			if (FOwnerLock != null)
				Monitor.Exit(FOwnerLock);
		}
		
		/// <summary>
		/// True only when a record exists and its handle is nonzero. Unlike reading TFont.Handle,
		/// this never creates a handle.
		/// </summary>
		public bool HandleAllocated()
		{
			int allocated;
			if (FResource == null || FResource.Handle == 0)
				allocated = 0;
			else
				allocated = 1;
			return allocated != 0;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Classes.TNotifyEvent get_OnChange()
		{
			return FOnChange;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnChange(Elrevia.Vcl.Classes.TNotifyEvent Value)
		{
			FOnChange = Value;
		}
		
		/// <summary>
		/// Holds one handler: adding replaces the previous one, and removing clears it only when
		/// the given handler is the current one.
		/// </summary>
		[Browsable(false)]
		public event TNotifyEvent OnChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add{set_OnChange(value);}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnChange() == value)
					set_OnChange(null);
			}
		}
		
		[Browsable(false)]
		public object OwnerLock
		{
			get{return FOwnerLock;}
			set{FOwnerLock = value;}
		}
		
		/// <summary>
		/// The virtual methods and their explicit interface versions forward to one another, so an
		/// override in a subclass is reached through both paths.
		/// </summary>
		protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
		{
			Elrevia.Vcl.Classes.TPersistentHelper.AssignTo(this, Dest);
		}
		
		void IPersistentVirtuals.AssignTo(System.MarshalByRefObject Dest)
		{
			this.AssignTo(Dest);
		}
		
		protected internal virtual void DefineProperties(Elrevia.Vcl.Classes.TFiler Filer)
		{
			Elrevia.Vcl.Classes.TPersistentHelper.DefineProperties(this, Filer);
		}
		
		void IPersistentVirtuals.DefineProperties(Elrevia.Vcl.Classes.TFiler Filer)
		{
			this.DefineProperties(Filer);
		}
		
		protected internal virtual System.MarshalByRefObject GetOwner()
		{
			return Elrevia.Vcl.Classes.TPersistentHelper.GetOwner(this);
		}
		System.MarshalByRefObject IPersistentVirtuals.GetOwner()
		{
			return this.GetOwner();
		}
		
		public TGraphicsObject()
		{
			Elrevia.Vcl.Classes.TPersistentHelper.Create(this);
		}
		
		public virtual void Assign(System.MarshalByRefObject Source)
		{
			Elrevia.Vcl.Classes.TPersistentHelper.Assign(this, Source);
		}
		
		public virtual string GetNamePath()
		{
			return Elrevia.Vcl.Classes.TPersistentHelper.GetNamePath(this);
		}
		
		public virtual Elrevia.Vcl.Classes.IDesignerNotify GetRootDesigner()
		{
			return Elrevia.Vcl.Classes.TPersistentHelper.GetRootDesigner(this);
		}
		
		public void Free() => TObjectHelper.Free(this);
		[return: TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
		public TMetaClass ClassType() => TObjectHelper.ClassType(this);
		public static string ClassName(TGraphicsObject.MetaTGraphicsObject Self) => TObjectHelper.ClassName(Self);
		public static bool ClassNameIs(TGraphicsObject.MetaTGraphicsObject Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);
		[return: TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
		public static TMetaClass ClassParent(TGraphicsObject.MetaTGraphicsObject Self) => TObjectHelper.ClassParent(Self);
		public static Type ClassInfo(TGraphicsObject.MetaTGraphicsObject Self) => TObjectHelper.ClassInfo(Self);
		public static bool InheritsFrom(TGraphicsObject.MetaTGraphicsObject Self, TMetaClass AClass) => TObjectHelper.InheritsFrom(Self, AClass);
		public static MemberInfo MethodAddress(TGraphicsObject.MetaTGraphicsObject Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);
		public static string MethodName(TGraphicsObject.MetaTGraphicsObject Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);
		public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);
		public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);
		
		static TGraphicsObject()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}


namespace Elrevia.Vcl.Classes
{
	/// <summary>
	/// Maps each value's hash code to a chain of weak references. GetAtomicValueOf hands back one
	/// canonical instance per group of equal values for as long as that instance stays alive.
	/// Entries do not keep values alive, and dead entries are unlinked when a lookup walks their
	/// chain.
	/// </summary>
	public class TAtomicValues : IEnumerable
	{
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaTAtomicValues : TMetaClass
		{
			public static TAtomicValues.MetaTAtomicValues Instance;
			
			public MetaTAtomicValues()
			{
				FInstanceTypeHandle = typeof(TAtomicValues).TypeHandle;
			}
			
			static MetaTAtomicValues()
			{
				Instance = new TAtomicValues.MetaTAtomicValues();
				RuntimeHelpers.RunClassConstructor(typeof(TAtomicValues).TypeHandle);
			}
			
			public virtual object __n44d8890f883820620ec58307()
			{
				return new TAtomicValues();
			}
		}
		
		/// <summary>
		/// The key is the int hash code, and the value is the head TValue of that hash's chain.
		/// </summary>
		internal Hashtable Table;
		
		public TAtomicValues()
		{
			Table = new Hashtable();
		}
		
		/// <summary>
		/// Walks the chain for Value's hash under this object's monitor. A live target that Equals
		/// Value is returned; otherwise Value is pushed onto the front and returned. Interning
		/// record A with Height -16 and then an equal copy B returns A both times, and B is not
		/// stored.
		/// </summary>
		public object GetAtomicValueOf(object Value)
		{
			TValue current, previous;
			object result = null;
			Monitor.Enter(this);
			try
			{
				TValue head, oldHead;
				int hash = Value.GetHashCode();
				previous = null;
				current = (TValue)(Table[hash]);
				head = current;
				oldHead = current;
				while (current != null)
				{
					// A collected entry is unlinked. At the front, the head moves on. Further
					// along, the entry is bypassed and the loop steps back to the previous node so
					// it continues after it.
					if (!current.Ref.IsAlive)
					{
						if (previous == null)
						{
							head = current.Next;
						}
						else
						{
							previous.Next = current.Next;
							current = previous;
						}
					}
					else
					{
						// Distinct values with the same hash share a chain and are told apart by
						// Equals.
						result = current.Ref.Target;
						if (result != null && result.Equals(Value))
							break;
					}
					previous = current;
					current = current.Next;
				}
				// current is null only when the walk ended without finding a match.
				if (current == null)
				{
					result = Value;
					current = new TValue();
					current.Ref = new WeakReference(Value);
					current.Next = head;
					head = current;
				}
				// The chain is written back to the table only if its head moved, either through a
				// removal at the front or through an insertion.
				if (!Object.Equals(head, oldHead))
					Table[hash] = head;
			}
			finally
			{
				Monitor.Exit(this);
			}
			return result;
		}
		
		/// <summary>The values still alive, as entries (hash, value): what the resource managers walk on a palette change.</summary>
		public IEnumerator GetEnumerator()
		{
			// The snapshot is built under the monitor and enumerated after the monitor is
			// released, so callers can intern values while walking it. Dead entries are skipped
			// but not removed.
			ArrayList values = new ArrayList();
			Monitor.Enter(this);
			try
			{
				foreach (DictionaryEntry entry in Table)
					for (TValue current = (TValue)(entry.Value); current != null; current = current.Next)
					{
						object target = current.Ref.Target;
						if (target != null)
							values.Add(new DictionaryEntry(entry.Key, target));
					}
			}
			finally
			{
				Monitor.Exit(this);
			}
			return values.GetEnumerator();
		}
		
		public void Free() => TObjectHelper.Free(this);
		[return: TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
		public TMetaClass ClassType() => TObjectHelper.ClassType(this);
		public static string ClassName(TAtomicValues.MetaTAtomicValues Self) => TObjectHelper.ClassName(Self);
		public static bool ClassNameIs(TAtomicValues.MetaTAtomicValues Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);
		[return: TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
		public static TMetaClass ClassParent(TAtomicValues.MetaTAtomicValues Self) => TObjectHelper.ClassParent(Self);
		public static Type ClassInfo(TAtomicValues.MetaTAtomicValues Self) => TObjectHelper.ClassInfo(Self);
		public static bool InheritsFrom(TAtomicValues.MetaTAtomicValues Self, TMetaClass AClass) => TObjectHelper.InheritsFrom(Self, AClass);
		public static MemberInfo MethodAddress(TAtomicValues.MetaTAtomicValues Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);
		public static string MethodName(TAtomicValues.MetaTAtomicValues Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);
		public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);
		public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);
		
		static TAtomicValues()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
	
	/// <summary>
	/// One chain link: a weak reference to an interned value and the next link for the same hash.
	/// </summary>
	internal class TValue
	{
		[CLSCompliant(false)]
		[ComVisible(false)]
		protected internal class MetaTValue : TMetaClass
		{
			public static TValue.MetaTValue Instance;

			public MetaTValue()
			{
				FInstanceTypeHandle = typeof(TValue).TypeHandle;
			}

			static MetaTValue()
			{
				Instance = new TValue.MetaTValue();
				RuntimeHelpers.RunClassConstructor(typeof(TValue).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307()
			{
				return new TValue();
			}
		}
		
		public TValue Next;
		public WeakReference Ref;
		
		public void Free() => TObjectHelper.Free(this);
		[return: TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
		public TMetaClass ClassType() => TObjectHelper.ClassType(this);
		public static string ClassName(TValue.MetaTValue Self) => TObjectHelper.ClassName(Self);
		public static bool ClassNameIs(TValue.MetaTValue Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);
		[return: TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
		public static TMetaClass ClassParent(TValue.MetaTValue Self) => TObjectHelper.ClassParent(Self);
		public static Type ClassInfo(TValue.MetaTValue Self) => TObjectHelper.ClassInfo(Self);
		public static bool InheritsFrom(TValue.MetaTValue Self, TMetaClass AClass) => TObjectHelper.InheritsFrom(Self, AClass);
		public static MemberInfo MethodAddress(TValue.MetaTValue Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);
		public static string MethodName(TValue.MetaTValue Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);
		public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);
		public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);
		
		static TValue()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}


namespace Elrevia.Vcl.Windows
{
	/// <summary>
	/// Managed layout of the Win32 LOGFONT passed by reference to CreateFontIndirect. Fields follow
	/// the native order, and the face name is marshaled inline as a fixed buffer of 32 characters.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
	public struct tagLOGFONT
	{
		public int lfHeight;
		public int lfWidth;
		public int lfEscapement;
		public int lfOrientation;
		public int lfWeight;
		public byte lfItalic;
		public byte lfUnderline;
		public byte lfStrikeOut;
		public byte lfCharSet;
		public byte lfOutPrecision;
		public byte lfClipPrecision;
		public byte lfQuality;
		public byte lfPitchAndFamily;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string lfFaceName;
		static tagLOGFONT()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}


namespace Elrevia.Vcl.Graphics
{
	/// <summary>
	/// Type modifier marking strings that hold font face names; it reports string as the underlying
	/// type.
	/// </summary>
	public class TFontName : TUniqueTypeModifier
	{
		public static Type GetImplType()
		{
			return typeof(string);
		}
	}
}
