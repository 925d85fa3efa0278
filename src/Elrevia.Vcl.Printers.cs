/*
 * Wraps Windows printing for the VCL layer. TPrinter lists the installed printers through the
 * spooler and selects one, falling back to the system default when none has been chosen. It keeps
 * that printer's device-mode block and spooler handle, and runs print jobs through a canvas bound
 * to the device context. The printer and font lists are built on first use and cached in FPrinters
 * and FFonts until Refresh or a change of printer frees them. Copies and orientation are edited in
 * the shared DeviceMode block only while no job runs, and BeginDoc, NewPage, EndDoc and Abort
 * bracket the drawing.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Consts;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.WinSpool;
using Elrevia.Vcl.SysUtils;
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Reflection;

namespace Elrevia.Vcl.Printers
{
	public partial class TPrinter : IDisposable
	{
		internal TCanvas FCanvas;

		internal int FPageNumber;

		internal TStrings FPrinters;

		internal int FPrinterIndex;

		internal string FTitle;

		internal bool FPrinting;

		internal bool FAborted;

		internal TPrinterCapabilities FCapabilities;

		internal TStrings FFonts;

		internal TPrinterState State;

		internal uint DC;

		internal IntPtr DeviceMode;

		internal int FPrinterHandle;

		protected internal bool Disposed_;

		/// <summary>
		/// Callback that GetFonts passes to EnumFonts: it appends each reported face name to FFonts
		/// and returns 1 so the enumeration continues.
		/// </summary>
		internal int EnumFontsProc([In] ref tagLOGFONT LogFont, [In] ref tagTEXTMETRIC TextMetric, uint FontType, int Data)
		{
			FFonts.Add(LogFont.lfFaceName);
			return 1;
		}

		/// <summary>
		/// Reads the printer-name pointer at Offset in the EnumPrinters buffer and adds an entry
		/// whose object holds only the device name. It returns the offset of the next record so
		/// GetPrinters can walk the array.
		/// </summary>
		internal int GetPrinterInfo4(TStrings FPrinters, int Offset, IntPtr Mem)
		{
			IntPtr p = Marshal.ReadIntPtr(Mem, Offset);
			string text = Marshal.PtrToStringAuto(p);
			FPrinters.AddObject(text, new TPrinterDevice("", text, ""));
			return Offset + Marshal.SizeOf(typeof(_PRINTER_INFO_4));
		}

		/// <summary>
		/// Reads the printer-name pointer and the port-string pointer stored right after it. Each
		/// piece that FetchStr extracts from the port string becomes its own "device on port" entry
		/// with its own TPrinterDevice. Returns the offset of the next record.
		/// </summary>
		internal int GetPrinterInfo5(TStrings FPrinters, int Offset, IntPtr Mem)
		{
			IntPtr p = Marshal.ReadIntPtr(Mem, Offset);
			string text = Marshal.PtrToStringAuto(p);
			IntPtr intPtr = Marshal.ReadIntPtr(Mem, Offset + Marshal.SizeOf(typeof(IntPtr)));
			string text2 = Marshal.PtrToStringAuto(intPtr);
			string text3;
			// FetchStr returns the position to resume from, or 0 to stop, so the loop adds one
			// entry per piece.
			int num = Unit.FetchStr(text2, 1, out text3);
			if (num != 0)
			{
				do
				{
					FPrinters.AddObject(SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SDeviceOnPort"), new object[] { text, text3 }), new TPrinterDevice("", text, text3));
					num = Unit.FetchStr(text2, num, out text3);
				}
				while (num != 0);
			}
			return Offset + Marshal.SizeOf(typeof(_PRINTER_INFO_5));
		}

		/// <summary>
		/// Runs Marshal.DestroyStructure on the current block before adopting the new pointer.
		/// Passing IntPtr.Zero drops the block, so SetPrinter later builds a fresh one.
		/// </summary>
		internal void UpdateDeviceMode(IntPtr ADeviceMode)
		{
			if (DeviceMode != IntPtr.Zero)
			{
				Marshal.DestroyStructure(DeviceMode, typeof(_devicemode));
			}
			DeviceMode = ADeviceMode;
		}

		/// <summary>
		/// Creates the printer canvas on first use and keeps it until Dispose frees it.
		/// </summary>
		internal TCanvas GetCanvas()
		{
			if (FCanvas == null)
			{
				FCanvas = new TPrinterCanvas(this);
			}
			return FCanvas;
		}

		/// <summary>
		/// Reading the printer index first ensures that a printer, and so a device mode, is
		/// selected. Without a block the call raises SInvalidPrinterOp.
		/// </summary>
		internal int GetNumCopies()
		{
			_ = GetPrinterIndex();
			if (DeviceMode == IntPtr.Zero)
			{
				Unit.RaiseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SInvalidPrinterOp"));
			}
			return ((_devicemode)Marshal.PtrToStructure(DeviceMode, typeof(_devicemode))).dmCopies;
		}

		/// <summary>
		/// Fills the font list from the device context on first access. If enumeration throws, the
		/// partial list is freed and FFonts reset to null, so the next call starts over.
		/// </summary>
		internal TStrings GetFonts()
		{
			if (FFonts == null)
			{
				try
				{
					SetState(TPrinterState.psHandleIC);
					FFonts = new TStringList();
					Windows.Unit.EnumFonts(DC, IntPtr.Zero, EnumFontsProc, 0);
				}
				catch
				{
					object tObject = FFonts;
					SysUtils.Unit.FreeAndNil(ref tObject);
					FFonts = tObject as TStrings;
					throw;
				}
			}
			return FFonts;
		}

		/// <summary>
		/// Puts the printer in the psHandleIC state before DC is returned.
		/// </summary>
		[return: HDC]
		internal uint GetHandle()
		{
			SetState(TPrinterState.psHandleIC);
			return DC;
		}

		/// <summary>
		/// Only a dmOrientation of 1 maps to portrait; every other value, 0 included, reports
		/// landscape.
		/// </summary>
		internal TPrinterOrientation GetOrientation()
		{
			_ = GetPrinterIndex();
			if (DeviceMode == IntPtr.Zero)
			{
				Unit.RaiseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SInvalidPrinterOp"));
			}
			short dmOrientation = ((_devicemode)Marshal.PtrToStructure(DeviceMode, typeof(_devicemode))).dmOrientation;
			if (dmOrientation == 1)
			{
				return TPrinterOrientation.poPortrait;
			}
			return TPrinterOrientation.poLandscape;
		}

		/// <summary>
		/// Both page sizes query the capabilities of the context set up by SetState, so they follow
		/// the current printer and device mode.
		/// </summary>
		internal int GetPageHeight()
		{
			SetState(TPrinterState.psHandleIC);
			return Windows.Unit.GetDeviceCaps(DC, 10);
		}

		internal int GetPageWidth()
		{
			SetState(TPrinterState.psHandleIC);
			return Windows.Unit.GetDeviceCaps(DC, 8);
		}

		/// <summary>
		/// -1 means no printer has been chosen yet, so the first read selects the system default.
		/// </summary>
		internal int GetPrinterIndex()
		{
			if (FPrinterIndex == -1)
			{
				SetToDefaultPrinter();
			}
			return FPrinterIndex;
		}

		/// <summary>
		/// Refused during a job. The stored index replaces the old one, the font list of the old
		/// device is freed and the handle is dropped. Indexes outside 0..Printers.Count-1, other
		/// than -1, raise SPrinterIndexError.
		/// </summary>
		internal void SetPrinterIndex(int Value)
		{
			CheckPrinting(false);
			if (Value == -1 || PrinterIndex == -1)
			{
				SetToDefaultPrinter();
			}
			else if (Value < 0 || Value >= Printers.Count)
			{
				Unit.RaiseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SPrinterIndexError"));
			}
			FPrinterIndex = Value;
			FreeFonts();
			SetState(TPrinterState.psNoHandle);
		}

		/// <summary>
		/// Builds the printer list once. The first EnumPrinters call passes no buffer and only
		/// reports the needed size in cbBuf. The second call fills an unmanaged buffer, which is
		/// walked record by record and then freed. If no size is reported, the empty list is kept
		/// and returned.
		/// </summary>
		internal TStrings GetPrinters()
		{
			TStrings tStrings = FPrinters;
			if (FPrinters == null)
			{
				FPrinters = new TStringList();
				tStrings = FPrinters;
				try
				{
					uint dwFlags;
					int num;
					// The platform decides the enumeration flags and the record level. The level-4
					// reader takes names only; the level-5 reader also takes ports.
					if (SysUtils.Unit.Win32Platform == 2)
					{
						dwFlags = 6u;
						num = 4;
					}
					else
					{
						dwFlags = 2u;
						num = 5;
					}
					uint cbBuf = 0u;
					WinSpool.Unit.EnumPrinters(dwFlags, IntPtr.Zero, (uint)num, IntPtr.Zero, 0u, out cbBuf, out uint pcReturned);
					if (cbBuf == 0)
					{
						return tStrings;
					}
					IntPtr intPtr = Marshal.AllocHGlobal((int)cbBuf);
					try
					{
						if (WinSpool.Unit.EnumPrinters(dwFlags, IntPtr.Zero, (uint)num, intPtr, cbBuf, out cbBuf, out pcReturned) == 0)
						{
							return tStrings;
						}
						int num2 = 0;
						for (int num6 = 0; num6 < (int)pcReturned; num6++)
						{
							// Each reader returns the next offset, so with three records of size S
							// the offsets visited are 0, S and 2S.
							num2 = ((num != 4) ? GetPrinterInfo5(FPrinters, num2, intPtr) : GetPrinterInfo4(FPrinters, num2, intPtr));
						}
					}
					finally
					{
						Marshal.FreeHGlobal(intPtr);
					}
				}
				catch
				{
					// The half-built list is freed and reset to null, so a later call retries the
					// enumeration.
					FPrinters?.Free();
					FPrinters = null;
					throw;
				}
			}
			return tStrings;
		}

		/// <summary>
		/// Copies can change only while idle. The handle is dropped before the block is read,
		/// changed and written back in place.
		/// </summary>
		internal void SetNumCopies(int Value)
		{
			CheckPrinting(false);
			_ = GetPrinterIndex();
			if (DeviceMode == IntPtr.Zero)
			{
				Unit.RaiseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SInvalidPrinterOp"));
			}
			SetState(TPrinterState.psNoHandle);
			_devicemode obj2 = (_devicemode)Marshal.PtrToStructure(DeviceMode, typeof(_devicemode));
			obj2.dmCopies = (short)Value;
			Marshal.StructureToPtr(obj2, DeviceMode, fDeleteOld: true);
		}

		/// <summary>
		/// Unit.Orientations, indexed by the enum value, gives the orientation code written into
		/// the shared block.
		/// </summary>
		internal void SetOrientation(TPrinterOrientation Value)
		{
			CheckPrinting(false);
			_ = GetPrinterIndex();
			if (DeviceMode == IntPtr.Zero)
			{
				Unit.RaiseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SInvalidPrinterOp"));
			}
			SetState(TPrinterState.psNoHandle);
			_devicemode obj2 = (_devicemode)Marshal.PtrToStructure(DeviceMode, typeof(_devicemode));
			obj2.dmOrientation = (short)Unit.Orientations[(int)Value];
			Marshal.StructureToPtr(obj2, DeviceMode, fDeleteOld: true);
		}

		/// <summary>
		/// A size-only EnumPrinters call that fails raises an error unless the last error is 122.
		/// Error 123 raises SNoDefaultPrinter; any other raises the last Win32 error.
		/// </summary>
		internal void SetToDefaultPrinter()
		{
			uint dwFlags = 1u;
			uint cbBuf = 0u;
			uint pcReturned = 0u;
			if (WinSpool.Unit.EnumPrinters(dwFlags, IntPtr.Zero, 5u, IntPtr.Zero, 0u, out cbBuf, out pcReturned) == 0 && Windows.Unit.GetLastError() != 122)
			{
				if (Windows.Unit.GetLastError() == 123)
				{
					Unit.RaiseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SNoDefaultPrinter"));
				}
				else
				{
					SysUtils.Unit.RaiseLastWin32Error();
				}
			}
			string text = null;
			IntPtr intPtr = Marshal.AllocHGlobal((int)cbBuf);
			try
			{
				WinSpool.Unit.EnumPrinters(dwFlags, IntPtr.Zero, 5u, intPtr, cbBuf, out cbBuf, out pcReturned);
				if (pcReturned > 0)
				{
					IntPtr p = Marshal.ReadIntPtr(intPtr, 0);
					text = Marshal.PtrToStringAuto(p);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(intPtr);
			}
			// When the spooler returns no record, the default printer name from PrintDocument is
			// used instead.
			if (pcReturned <= 0)
			{
				PrintDocument printDocument = new PrintDocument();
				text = printDocument.DefaultPageSettings.PrinterSettings.PrinterName;
			}
			// The name is matched with WideSameText against each entry's Device. A match is
			// selected through SetPrinter with IntPtr.Zero, which discards the current block so a
			// fresh one is built. No match raises SNoDefaultPrinter.
			TStrings printers = this.Printers;
			for (int num2 = 0; num2 < printers.Count; num2++)
			{
				if (SysUtils.Unit.WideSameText(((TPrinterDevice)printers.get_Objects(num2)).Device, text))
				{
					TPrinterDevice tPrinterDevice = (TPrinterDevice)printers.get_Objects(num2);
					SetPrinter(tPrinterDevice.Device, tPrinterDevice.Driver, tPrinterDevice.Port, IntPtr.Zero);
					return;
				}
			}
			Unit.RaiseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SNoDefaultPrinter"));
		}

		/// <summary>
		/// With Value true a running job is required, else SNotPrinting is raised. With false no
		/// job may run, else SPrinting is raised.
		/// </summary>
		internal void CheckPrinting(bool Value)
		{
			if (Printing != Value)
			{
				if (Value)
				{
					Unit.RaiseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SNotPrinting"));
				}
				else
				{
					Unit.RaiseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SPrinting"));
				}
			}
		}

		/// <summary>
		/// Frees the TPrinterDevice of every entry before the list itself, leaving FPrinters null
		/// so GetPrinters rebuilds it.
		/// </summary>
		internal void FreePrinters()
		{
			if (FPrinters != null)
			{
				for (int num2 = 0; num2 < FPrinters.Count; num2++)
				{
					TObjectHelper.Free(FPrinters.get_Objects(num2));
				}
				object tObject2 = FPrinters;
				SysUtils.Unit.FreeAndNil(ref tObject2);
				FPrinters = tObject2 as TStrings;
			}
		}

		internal void FreeFonts()
		{
			object tObject = FFonts;
			SysUtils.Unit.FreeAndNil(ref tObject);
			FFonts = tObject as TStrings;
		}

		public TPrinter()
		{
			FPrinterIndex = -1;
		}

		/// <summary>
		/// Ends any running job first, then drops the handle and frees the lists and the canvas. It
		/// then closes the spooler handle and destroys the device-mode block. Disposed_ makes
		/// repeat calls do nothing.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				if (Printing)
				{
					EndDoc();
				}
				SetState(TPrinterState.psNoHandle);
				FreePrinters();
				FreeFonts();
				object tObject = FCanvas;
				SysUtils.Unit.FreeAndNil(ref tObject);
				FCanvas = tObject as TCanvas;
				if (FPrinterHandle != 0)
				{
					WinSpool.Unit.ClosePrinter(FPrinterHandle);
					FPrinterHandle = 0;
				}
				if (DeviceMode != IntPtr.Zero)
				{
					Marshal.DestroyStructure(DeviceMode, typeof(_devicemode));
					DeviceMode = IntPtr.Zero;
				}
				GC.SuppressFinalize(this);
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Cancels the job with AbortDoc on the canvas handle. FAborted is set before EndDoc so
		/// that EndDoc skips the spooler's own EndDoc.
		/// </summary>
		public void Abort()
		{
			CheckPrinting(true);
			Windows.Unit.AbortDoc(Canvas.Handle);
			FAborted = true;
			EndDoc();
			FAborted = true;
		}

		/// <summary>
		/// The canvas is refreshed and its font updated before the job starts, and the page counter
		/// starts at 1. The abort procedure is registered before StartDoc, and StartPage opens the
		/// first page so drawing can begin at once. Title becomes the document name.
		/// </summary>
		public void BeginDoc()
		{
			CheckPrinting(false);
			SetState(TPrinterState.psHandleDC);
			Canvas.Refresh();
			((TPrinterCanvas)Canvas).UpdateFont();
			FPrinting = true;
			FAborted = false;
			FPageNumber = 1;
			_DOCINFO _DOCINFO = default;
			_DOCINFO.cbSize = Marshal.SizeOf(typeof(_DOCINFO));
			_DOCINFO.lpszDocName = Title;
			_DOCINFO.lpszOutput = "";
			_DOCINFO.lpszDatatype = "";
			_DOCINFO.fwType = 0u;
			Windows.Unit.SetAbortProc(DC, Unit.AbortProc);
			Windows.Unit.StartDoc(DC, ref _DOCINFO);
			Windows.Unit.StartPage(DC);
		}

		/// <summary>
		/// EndPage closes the page left open by BeginDoc or NewPage. The spooler EndDoc is skipped
		/// after Abort, and the state returns to idle with PageNumber 0.
		/// </summary>
		public void EndDoc()
		{
			CheckPrinting(true);
			Windows.Unit.EndPage(DC);
			if (!Aborted)
			{
				Windows.Unit.EndDoc(DC);
			}
			FPrinting = false;
			FAborted = false;
			FPageNumber = 0;
		}

		/// <summary>
		/// Closes the current page and opens the next. For example, after BeginDoc and two NewPage
		/// calls, PageNumber is 3.
		/// </summary>
		public void NewPage()
		{
			CheckPrinting(true);
			Windows.Unit.EndPage(DC);
			Windows.Unit.StartPage(DC);
			FPageNumber++;
			Canvas.Refresh();
		}

		/// <summary>
		/// Reading PrinterIndex may select the default printer first. ADeviceMode receives the same
		/// pointer TPrinter keeps in DeviceMode.
		/// </summary>
		public void GetPrinter(ref string ADevice, ref string ADriver, ref string APort, ref IntPtr ADeviceMode)
		{
			TPrinterDevice tPrinterDevice = (TPrinterDevice)Printers.get_Objects(PrinterIndex);
			ADevice = tPrinterDevice.Device;
			ADriver = tPrinterDevice.Driver;
			APort = tPrinterDevice.Port;
			ADeviceMode = DeviceMode;
		}

		/// <summary>
		/// Selects a printer by device, driver and port, with an optional device-mode block. Fonts
		/// and the old spooler handle are released, and FPrinterIndex is set to the matching or
		/// newly appended entry. The printer is then opened, and a block is built through
		/// DocumentProperties when none exists.
		/// </summary>
		public void SetPrinter(string ADevice, string ADriver, string APort, IntPtr ADeviceMode)
		{
			CheckPrinting(false);
			if (ADeviceMode != DeviceMode)
			{
				UpdateDeviceMode(ADeviceMode);
			}
			_devicemode obj = default;
			if (DeviceMode != IntPtr.Zero)
			{
				obj = (_devicemode)Marshal.PtrToStructure(DeviceMode, typeof(_devicemode));
				// Capabilities come from the supplied block's dmFields before the printer is
				// opened, and again afterwards from whichever block is then in use.
				SetPrinterCapabilities((int)obj.dmFields);
			}
			FreeFonts();
			if (FPrinterHandle != 0)
			{
				WinSpool.Unit.ClosePrinter(FPrinterHandle);
				FPrinterHandle = 0;
			}
			SetState(TPrinterState.psNoHandle);
			// The first entry that IsEqual matches takes the new port. Without a match, a new
			// entry is appended and its index, the old count, is selected.
			int num = -1;
			TStrings printers = this.Printers;
			for (int num3 = 0; num3 < printers.Count; num3++)
			{
				if (((TPrinterDevice)printers.get_Objects(num3)).IsEqual(ADriver, ADevice, APort))
				{
					((TPrinterDevice)printers.get_Objects(num3)).Port = APort;
					num = num3;
					break;
				}
			}
			if (num == -1)
			{
				num = FPrinters.Count;
				FPrinters.AddObject(SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SDeviceOnPort"), new object[] { ADevice, APort }), new TPrinterDevice(ADriver, ADevice, APort));
			}
			FPrinterIndex = num;
			if (WinSpool.Unit.OpenPrinter(ADevice, out FPrinterHandle, IntPtr.Zero) != 0)
			{
				if (DeviceMode == IntPtr.Zero)
				{
					// The result of the first DocumentProperties call is the allocation size. If
					// the second call, which fills the block, returns a negative value, the block
					// is dropped.
					DeviceMode = Marshal.AllocHGlobal(WinSpool.Unit.DocumentProperties(0u, FPrinterHandle, ADevice, DeviceMode, DeviceMode, 0u));
					if (DeviceMode != IntPtr.Zero && WinSpool.Unit.DocumentProperties(0u, FPrinterHandle, ADevice, DeviceMode, DeviceMode, 2u) < 0)
					{
						UpdateDeviceMode(IntPtr.Zero);
					}
				}
				if (DeviceMode != IntPtr.Zero)
				{
					obj = (_devicemode)Marshal.PtrToStructure(DeviceMode, typeof(_devicemode));
					SetPrinterCapabilities((int)obj.dmFields);
				}
			}
		}

		/// <summary>
		/// Makes the next access enumerate fonts and printers again; FPrinterIndex is left
		/// unchanged.
		/// </summary>
		public void Refresh()
		{
			FreeFonts();
			FreePrinters();
		}

		[Browsable(false)]
		public bool Aborted => FAborted;

		[Browsable(false)]
		public TCanvas Canvas => GetCanvas();

		[Browsable(false)]
		public TPrinterCapabilities Capabilities => FCapabilities;

		[Browsable(false)]
		public int Copies
		{
			get
			{
				return GetNumCopies();
			}
			set
			{
				SetNumCopies(value);
			}
		}

		[Browsable(false)]
		public TStrings Fonts => GetFonts();

		[Browsable(false)]
		public uint Handle
		{
			[return: HDC]
			get
			{
				return GetHandle();
			}
		}

		[Browsable(false)]
		public TPrinterOrientation Orientation
		{
			get
			{
				return GetOrientation();
			}
			set
			{
				SetOrientation(value);
			}
		}

		[Browsable(false)]
		public int PageHeight => GetPageHeight();

		[Browsable(false)]
		public int PageWidth => GetPageWidth();

		[Browsable(false)]
		public int PageNumber => FPageNumber;

		[Browsable(false)]
		public int PrinterIndex
		{
			get
			{
				return GetPrinterIndex();
			}
			set
			{
				SetPrinterIndex(value);
			}
		}

		[Browsable(false)]
		public bool Printing => FPrinting;

		[Browsable(false)]
		public TStrings Printers => GetPrinters();

		[Browsable(false)]
		public string Title
		{
			get
			{
				return FTitle;
			}
			set
			{
				FTitle = value;
			}
		}

		/// <summary>
		/// These TObject-style helpers forward to TObjectHelper with the instance or the metaclass.
		/// </summary>
		public void Free() => TObjectHelper.Free(this);

		[return: TAliasType(typeof(TClass))]
		public TMetaClass ClassType() => TObjectHelper.ClassType(this);

		public static string ClassName(MetaTPrinter Self) => TObjectHelper.ClassName(Self);

		public static bool ClassNameIs(MetaTPrinter Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);

		[return: TAliasType(typeof(TClass))]
		public static TMetaClass ClassParent(MetaTPrinter Self) => TObjectHelper.ClassParent(Self);

		public static Type ClassInfo(MetaTPrinter Self) => TObjectHelper.ClassInfo(Self);

		public static bool InheritsFrom(MetaTPrinter Self, TMetaClass AClass) => TObjectHelper.InheritsFrom(Self, AClass);

		public static MemberInfo MethodAddress(MetaTPrinter Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);

		public static string MethodName(MetaTPrinter Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);

		public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);

		public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);

		/// <summary>
		/// Forces the static initializer of Unit to run before TPrinter is first used.
		/// </summary>
		static TPrinter()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		/// <summary>
		/// Its static constructor creates the single Instance and forces TPrinter's static
		/// initialization. Create builds a new printer object.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTPrinter : TMetaClass
		{
			public static MetaTPrinter Instance;

			public MetaTPrinter()
			{
				FInstanceTypeHandle = typeof(TPrinter).TypeHandle;
			}

			public virtual object Create()
			{
				return new TPrinter();
			}

			static MetaTPrinter()
			{
				Instance = new MetaTPrinter();
				RuntimeHelpers.RunClassConstructor(typeof(TPrinter).TypeHandle);
			}
		}
	}

	/// <summary>
	/// Holds the driver, device and port of one printer list entry; GetPrinters, SetPrinter and
	/// SetToDefaultPrinter read these fields.
	/// </summary>
	internal class TPrinterDevice
	{
		public string Driver;

		public string Device;

		public string Port;

		public TPrinterDevice(string ADriver, string ADevice, string APort)
		{
			Driver = ADriver;
			Device = ADevice;
			Port = APort;
		}

		/// <summary>
		/// Compares device names ordinally, with null treated as empty, and does not compare the
		/// driver. A stored empty port matches any port, so Port "" equals a request for "A", while
		/// a stored "A" and a requested "B" do not match.
		/// </summary>
		public bool IsEqual(string ADriver, string ADevice, string APort)
		{
			bool num = string.CompareOrdinal(Device ?? "", ADevice ?? "") == 0;
			bool flag = false;
			if (string.CompareOrdinal(Port ?? "", "") != 0)
			{
				flag = string.CompareOrdinal(Port ?? "", APort ?? "") != 0;
			}
			return num & !flag;
		}

		public void Free() => TObjectHelper.Free(this);

		[return: TAliasType(typeof(TClass))]
		public TMetaClass ClassType() => TObjectHelper.ClassType(this);

		public static string ClassName(MetaTPrinterDevice Self) => TObjectHelper.ClassName(Self);

		public static bool ClassNameIs(MetaTPrinterDevice Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);

		[return: TAliasType(typeof(TClass))]
		public static TMetaClass ClassParent(MetaTPrinterDevice Self) => TObjectHelper.ClassParent(Self);

		public static Type ClassInfo(MetaTPrinterDevice Self) => TObjectHelper.ClassInfo(Self);

		public static bool InheritsFrom(MetaTPrinterDevice Self, TMetaClass AClass) => TObjectHelper.InheritsFrom(Self, AClass);

		public static MemberInfo MethodAddress(MetaTPrinterDevice Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);

		public static string MethodName(MetaTPrinterDevice Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);

		public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);

		public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);

		static TPrinterDevice()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		/// <summary>
		/// Metaclass for TPrinterDevice; Create passes the three strings to the constructor.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		protected internal class MetaTPrinterDevice : TMetaClass
		{
			public static MetaTPrinterDevice Instance;

			public MetaTPrinterDevice()
			{
				FInstanceTypeHandle = typeof(TPrinterDevice).TypeHandle;
			}

			public virtual object Create(string ADriver, string ADevice, string APort)
			{
				return new TPrinterDevice(ADriver, ADevice, APort);
			}

			static MetaTPrinterDevice()
			{
				Instance = new MetaTPrinterDevice();
				RuntimeHelpers.RunClassConstructor(typeof(TPrinterDevice).TypeHandle);
			}
		}
	}
}
