/*
 * Implements the process-wide support for the control layer: window-handle-to-control lookup,
 * mouse capture, drag-and-drop and docking, device-context release, cursor-name conversion and IME
 * access. InitWndProc receives the first message of each new window for CreationControl and
 * records the handle in ControlHash, which FindControl, IsDelphiHandle, FindVCLWindow and
 * DoControlMsg read. A drag runs through static state: DragInitControl fills DragControl and
 * DragObject, DragTo runs on each mouse move to find a target and send it CM_DRAG messages, and
 * DragDone or CancelDrag ends the drag and resets that state. The static constructor first forces
 * the static constructors of the units it depends on, then runs Initialization, which creates
 * Mouse, Screen and Application.
 */
using System;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.SysUtils;
using In = System.Runtime.InteropServices.InAttribute;
using Out = System.Runtime.InteropServices.OutAttribute;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Consts;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.Controls
{
	public partial class Unit
	{
		/// <summary>
		/// Forces each listed unit's static constructor to run before Initialization, because
		/// InitControls and Initialization use Screen, Application, class registration and Windows
		/// calls from those units. Without this, their statics could still be unset when this unit
		/// starts.
		/// </summary>
		static Unit()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MultiMon.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.WinUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Imm.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.CommCtrl.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Graphics.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Menus.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ImgList.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ActnList.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Types.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ActiveX.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Math.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Themes.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Consts.Unit).TypeHandle);
			Initialization();
		}
		/// <summary>
		/// Created once by InitControls during static initialization and null before then.
		/// </summary>
		public static TMouse Mouse = null;
		/// <summary>
		/// Set by InitControls to whether the USER32 module loaded in the process exports
		/// AnimateWindow.
		/// </summary>
		public static bool SupportsAnimateWindow = false;
		/// <summary>
		/// Mirrors an alignment for right-to-left layout: left and right justification swap, and
		/// any other value, such as centered, comes back unchanged.
		/// </summary>
		public static void ChangeBiDiModeAlignment(ref Elrevia.Vcl.Classes.TAlignment Alignment)
		{
			TAlignment OldAlignment = Alignment;
			if(OldAlignment == TAlignment.taLeftJustify)
			{
				Alignment = TAlignment.taRightJustify;
			}
			else if(OldAlignment == TAlignment.taRightJustify)
			{
				Alignment = TAlignment.taLeftJustify;
			}
		}
		/// <summary>
		/// Must point at the control whose window is being created before the create call, because
		/// InitWndProc reads it on the new window's first message to bind the handle.
		/// </summary>
		public static TWinControl CreationControl = null;
		internal const int GWL_WNDPROC = -4;
		internal const int GWL_STYLE = -16;
		internal const int GWL_ID = -12;
		internal const int WS_CHILD = 0x40000000;
		internal const uint GW_OWNER = 4;
		internal const int VK_CONTROL = 17;
		internal const uint CM_DRAG = 45359;
		internal const int CN_BASE = 48128;
		internal const uint SEM_NOOPENFILEERRORBOX = 0x8000;
		/// <summary>
		/// Window procedure for a window's first message: it stores the handle in CreationControl,
		/// swaps the window procedure to the control's own instance procedure so later messages
		/// bypass this one, registers the handle in ControlHash, and then forwards this first
		/// message to that instance procedure so it is not lost.
		/// </summary>
		public static int InitWndProc([Elrevia.Vcl.Windows.HWND] uint HWindow, uint Msg, int WParam, int LParam)
		{
			int Result;
			CreationControl.WindowHandle = HWindow;
			Elrevia.Vcl.Windows.Unit.SetWindowLong(HWindow, GWL_WNDPROC, CreationControl.FHandle.FObjInstance);
			// A child window created with ID 0 gets its own handle value as its ID, giving each
			// child a nonzero ID distinct from its siblings.
			if((Elrevia.Vcl.Windows.Unit.GetWindowLong(HWindow, GWL_STYLE) & WS_CHILD) != 0 && Elrevia.Vcl.Windows.Unit.GetWindowLong(HWindow, GWL_ID) == 0)
			{
				Elrevia.Vcl.Windows.Unit.SetWindowLong(HWindow, GWL_ID, (int)HWindow);
			};
			// Created on first use, so FindControl must handle a null table before any window
			// exists.
			if(ControlHash == null)
			{
				ControlHash = new System.Collections.Hashtable();
			};
			ControlHash[(object)HWindow] = CreationControl;
			Result = System.Convert.ToInt32(CreationControl.FHandle.FObjInstance.Invoke(HWindow, Msg, WParam, LParam));
			return ( Result );
		}
		/// <summary>
		/// Tree class that dock sites use by default; it can be reassigned to change the tree
		/// created for new docking sites.
		/// </summary>
		[Elrevia.Delphi.System.TAliasType(typeof(TDockTreeClass))]
		public static TDockTree.MetaTDockTree DefaultDockTreeClass = TDockTree.MetaTDockTree.Create;
		/// <summary>
		/// Kept in static readonly fields so the delegates passed to native code stay reachable and
		/// are not garbage collected while Windows still holds their pointers.
		/// </summary>
		public static readonly TFNWndProc InitProcDelegate = new TFNWndProc(InitWndProc);
		public static readonly TFNWndProc WindowProcDelegate = new TFNWndProc(Elrevia.Vcl.Windows.Unit.DefWindowProc);
		/// <summary>
		/// Returns the control registered for a window handle, or null for handle 0, unknown
		/// handles, or before any window has been created.
		/// </summary>
		public static TWinControl FindControl([Elrevia.Vcl.Windows.HWND] uint Handle)
		{
			TWinControl Result;
			if(ControlHash != null)
			{
				Result = (TWinControl)ControlHash[(object)Handle];
			}
			else
			{
				Result = null;
			};
			return ( Result );
		}
		/// <summary>
		/// Sends the message synchronously to the application window and returns its reply, or
		/// returns 0 without sending when that window does not exist yet.
		/// </summary>
		public static int SendAppMessage(uint Msg, int WParam, int LParam)
		{
			int Result;
			if(Elrevia.Vcl.Forms.Unit.Application.Handle != 0)
			{
				Result = SendMessage(Elrevia.Vcl.Forms.Unit.Application.Handle, Msg, WParam, LParam);
			}
			else
			{
				Result = 0;
			};
			return ( Result );
		}
		/// <summary>
		/// Seven anchor sets, one per index. The first and last entries are both left plus top, and
		/// the sixth anchors all four sides.
		/// </summary>
		public static TAnchors[] AnchorAlign = {
			TAnchors.akLeft | TAnchors.akTop,
			TAnchors.akLeft | TAnchors.akTop | TAnchors.akRight,
			TAnchors.akLeft | TAnchors.akRight | TAnchors.akBottom,
			TAnchors.akLeft | TAnchors.akTop | TAnchors.akBottom,
			TAnchors.akTop | TAnchors.akRight | TAnchors.akBottom,
			TAnchors.akLeft | TAnchors.akTop | TAnchors.akRight | TAnchors.akBottom,
			TAnchors.akLeft | TAnchors.akTop};
		public static TWinControl NullDockSite = null;
		public static bool NewStyleControls = false;
		internal static bool IMM32DLL = false;
		internal static bool IMM32DLLChecked = false;
		/// <summary>
		/// Maps each window handle (boxed uint) to its TWinControl. Entries are added by
		/// InitWndProc.
		/// </summary>
		internal static System.Collections.Hashtable ControlHash = null;
		/// <summary>
		/// Name table for the built-in cursors that IntToIdent and IdentToInt search. crSizeAll and
		/// crSize share the value -22, so both names parse to the same cursor.
		/// </summary>
		internal static readonly TIdentMapEntry[] Cursors = {
			new TIdentMapEntry { Value = 0, Name = "crDefault" },
			new TIdentMapEntry { Value = -2, Name = "crArrow" },
			new TIdentMapEntry { Value = -3, Name = "crCross" },
			new TIdentMapEntry { Value = -4, Name = "crIBeam" },
			new TIdentMapEntry { Value = -6, Name = "crSizeNESW" },
			new TIdentMapEntry { Value = -7, Name = "crSizeNS" },
			new TIdentMapEntry { Value = -8, Name = "crSizeNWSE" },
			new TIdentMapEntry { Value = -9, Name = "crSizeWE" },
			new TIdentMapEntry { Value = -10, Name = "crUpArrow" },
			new TIdentMapEntry { Value = -11, Name = "crHourGlass" },
			new TIdentMapEntry { Value = -12, Name = "crDrag" },
			new TIdentMapEntry { Value = -13, Name = "crNoDrop" },
			new TIdentMapEntry { Value = -14, Name = "crHSplit" },
			new TIdentMapEntry { Value = -15, Name = "crVSplit" },
			new TIdentMapEntry { Value = -16, Name = "crMultiDrag" },
			new TIdentMapEntry { Value = -17, Name = "crSQLWait" },
			new TIdentMapEntry { Value = -18, Name = "crNo" },
			new TIdentMapEntry { Value = -19, Name = "crAppStart" },
			new TIdentMapEntry { Value = -20, Name = "crHelp" },
			new TIdentMapEntry { Value = -21, Name = "crHandPoint" },
			new TIdentMapEntry { Value = -22, Name = "crSizeAll" },
			new TIdentMapEntry { Value = -22, Name = "crSize" }};
		/// <summary>
		/// Converts a cursor number to its name through the Cursors table and returns false when
		/// the number has no entry, e.g. -3 gives "crCross".
		/// </summary>
		public static bool CursorToIdent(int Cursor, ref string Ident)
		{
			bool Result;
			Result = Elrevia.Vcl.Classes.Unit.IntToIdent(Cursor, ref Ident, Cursors);
			return ( Result );
		}
		public static bool IdentToCursor([In] string Ident, ref int Cursor)
		{
			bool Result;
			Result = Elrevia.Vcl.Classes.Unit.IdentToInt(Ident, ref Cursor, Cursors);
			return ( Result );
		}
		/// <summary>
		/// Returns the part of a hint before the first "|", or the whole hint if it has none. Pos
		/// and Copy are 1-based: for "Save|Saves the file" Pos gives 5 and Copy(Hint, 1, 4) gives
		/// "Save".
		/// </summary>
		public static string GetShortHint([In] string Hint)
		{
			string Result;
			int Temp = 0;
			{
				Temp = Elrevia.Delphi.System.Unit.Pos("|", Hint);
				if(Temp == 0)
				{
					Result = Hint;
				}
				else
				{
					Result = Elrevia.Delphi.System.Unit.Copy(Hint, 1, Temp - 1);
				};
			};
			return ( Result );
		}
		/// <summary>
		/// Returns the part of a hint after the first "|", or the whole hint if there is none. For
		/// "Save|Saves the file" Pos gives 5 and Copy from 6 to the end gives "Saves the file".
		/// </summary>
		public static string GetLongHint([In] string Hint)
		{
			string Result;
			int Temp = 0;
			{
				Temp = Elrevia.Delphi.System.Unit.Pos("|", Hint);
				if(Temp == 0)
				{
					Result = Hint;
				}
				else
				{
					Result = Elrevia.Delphi.System.Unit.Copy(Hint, Temp + 1, int.MaxValue);
				};
			};
			return ( Result );
		}
		/// <summary>
		/// Windows only records capture for windowed controls, so when the captured window is the
		/// parent of the stored non-windowed CaptureControl, that child is returned instead of its
		/// parent.
		/// </summary>
		public static TControl GetCaptureControl()
		{
			TControl Result;
			Result = FindControl(Elrevia.Vcl.Windows.Unit.GetCapture());
			if(Result != null && CaptureControl != null && object.Equals(CaptureControl.Parent, Result))
			{
				Result = CaptureControl;
			};
			return ( Result );
		}
		/// <summary>
		/// Always releases the current capture first. A non-windowed control captures through its
		/// parent's handle and is remembered in CaptureControl. A non-windowed control with no
		/// parent ends with no capture at all, and a null Control just releases capture.
		/// </summary>
		public static void SetCaptureControl(TControl Control)
		{
			Elrevia.Vcl.Windows.Unit.ReleaseCapture();
			CaptureControl = null;
			if(Control != null)
			{
				if(!(Control is TWinControl))
				{
					if(Control.Parent == null)
					{
						return;
					};
					CaptureControl = Control;
					Control = Control.Parent;
				};
				Elrevia.Vcl.Windows.Unit.SetCapture(((TWinControl)Control).Handle);
			};
		}
		/// <summary>
		/// Decides whether a dock drop on Target is allowed where the mouse is. It returns true
		/// unless a different top-level window lies in front of Target's top-level window at that
		/// point and overlaps the rectangle Target reports for the drop.
		/// </summary>
		internal static bool DragCheckTarget([In] ref TDockSiteRec DragRec, TWinControl Target)
		{
			bool Result;
			bool FClick = false;
			TCheckTargetInfo CheckInfo;
			TRect R = default(TRect);
			TWinControl Temp0 = null;
			FClick = true;
			CheckInfo = new TCheckTargetInfo();
			CheckInfo.CurrentWnd = DragFindWindow(DragRec.MousePos);
			// A window under the mouse that is not owned by the application window must be one of
			// this program's controls. It is replaced by its top-level ancestor, and when no
			// control is registered for it the check passes at once.
			if(Elrevia.Vcl.Windows.Unit.GetWindow(CheckInfo.CurrentWnd, GW_OWNER) != Elrevia.Vcl.Forms.Unit.Application.Handle)
			{
				{
					Temp0 = FindControl(CheckInfo.CurrentWnd);
					if(Temp0 == null)
					{
						return ( FClick );
					};
					while(Temp0.Parent != null)
					{
						Temp0 = Temp0.Parent;
					};
					CheckInfo.CurrentWnd = Temp0.Handle;
				};
			};
			if(CheckInfo.CurrentWnd != 0)
			{
				Temp0 = Target;
				while(Temp0.Parent != null)
				{
					Temp0 = Temp0.Parent;
				};
				CheckInfo.TargetWnd = Temp0.Handle;
				if(CheckInfo.CurrentWnd != CheckInfo.TargetWnd)
				{
					if(DragRec.Client.Parent != null)
					{
						Temp0 = DragRec.Client.Parent;
						while(Temp0.Parent != null)
						{
							Temp0 = Temp0.Parent;
						};
						CheckInfo.ClientWnd = Temp0.Handle;
					}
					else if(DragRec.Client is TWinControl)
					{
						CheckInfo.ClientWnd = ((TWinControl)DragRec.Client).Handle;
					}
					else
					{
						CheckInfo.ClientWnd = 0;
					};
					CheckInfo.Found = false;
					CheckInfo.MousePos = DragRec.MousePos;
					// IsBeforeTargetWindow is called for each window of this thread in enumeration
					// order and sets CheckInfo.Found. Only a Found result can make the check fail.
					Elrevia.Vcl.Windows.Unit.EnumThreadWindows(Elrevia.Vcl.Windows.Unit.GetCurrentThreadId(), new TFNWndEnumProc(CheckInfo.IsBeforeTargetWindow), 0);
					if(CheckInfo.Found)
					{
						TRect OtherR = new TRect();
						Elrevia.Vcl.Windows.Unit.GetWindowRect(CheckInfo.CurrentWnd, out OtherR);
						Target.GetSiteInfo(DragRec.Client, ref R, DragRec.MousePos, ref DragRec.CanDock);
						// A window that is the dragged control's current host site never blocks
						// the drop, because the control is leaving it. Any other covering window
						// blocks it when its rectangle intersects R.
						if((!(DragObject is TDragDockObject)) || (((TDragDockObject)DragObject).Control.HostDockSite == null) || (((TDragDockObject)DragObject).Control.HostDockSite.Handle != CheckInfo.CurrentWnd))
						{
							if(Elrevia.Vcl.Types.Unit.IntersectRect(out OtherR, OtherR, R))
							{
								FClick = false;
							};
						};
					};
				};
			};
			Result = FClick;
			return ( Result );
		}
		/// <summary>
		/// True when the dock site is a child window of the dragged windowed control, which would
		/// dock a control into its own descendant. Non-windowed clients never match.
		/// </summary>
		internal static bool DragCheckContainer([In] ref TDockSiteRec DragRec)
		{
			bool Result;
			if(DragRec.Client is TWinControl)
			{
				Result = (int)Elrevia.Vcl.Windows.Unit.IsChild(((TWinControl)DragRec.Client).Handle, DragRec.Site.Handle) != 0;
			}
			else
			{
				Result = false;
			};
			return ( Result );
		}
		/// <summary>
		/// Finds the dock site under the mouse for Client. Only registered sites are tried, and
		/// only when auto-docking is in effect after the Control key is applied. Each candidate
		/// must be showing, enabled and visible, must not be the client or inside it, and must
		/// accept the client at this point. QualifyingSites picks one site among those that pass,
		/// and DragCheckTarget then confirms it.
		/// </summary>
		internal static TWinControl GetDockSiteAtPos(TPoint MousePos, TControl Client)
		{
			TWinControl Result;
			TDockSiteRec DragRec = default(TDockSiteRec);
			int I = 0;
			TRect R = new TRect();
			DragRec.Client = Client;
			DragRec.MousePos = MousePos;
			Result = null;
			// GetKeyState sets the high bit while a key is down, and the XOR makes Control invert
			// AutoDragDocking: holding it turns docking off when it is on by default, and on when
			// it is off.
			if(DockSiteList != null && (Elrevia.Vcl.Forms.Unit.Application.AutoDragDocking ^ (Elrevia.Vcl.Windows.Unit.GetKeyState(VK_CONTROL) & -32768) != 0))
			{
				// QualifyingSites must already exist here, because DragDone frees it and sets it
				// to null at the end of each drag.
				QualifyingSites.Clear();
				for(int index_ = 0, stop_ = (DockSiteList.Count - 1); index_ <= stop_; index_++)
				{
					I = index_;
					DragRec.Site = (TWinControl)DockSiteList[I];
					if((!object.Equals(DragRec.Site, DragRec.Client)) && (DragRec.Site.Showing && DragRec.Site.Enabled && (int)Elrevia.Vcl.Windows.Unit.IsWindowVisible(DragRec.Site.Handle) != 0 && !DragCheckContainer(ref DragRec)))
					{
						// Skips the site that already hosts the client when the client is its only
						// visible dock client, since docking there would change nothing. With two
						// or more visible clients the client may be moved within the same site.
						if((!object.Equals((TWinControl)DragRec.Client.HostDockSite, DragRec.Site)) || (DragRec.Site.VisibleDockClientCount > 1))
						{
							// CanDock is reset to true for each site, so GetSiteInfo can refuse
							// one site without that refusal carrying over to the next.
							DragRec.CanDock = true;
							DragRec.Site.GetSiteInfo(DragRec.Client, ref R, DragRec.MousePos, ref DragRec.CanDock);
							if(DragRec.CanDock && Elrevia.Vcl.Types.Unit.PtInRect(R, DragRec.MousePos))
							{
								QualifyingSites.AddSite(DragRec.Site);
							};
						};
					};
				};
				if(QualifyingSites.Count > 0)
				{
					Result = QualifyingSites.GetTopSite();
				};
				if(Result != null && !DragCheckTarget(ref DragRec, Result))
				{
					Result = null;
				};
			};
			return ( Result );
		}
		/// <summary>
		/// Adds Site to DockSiteList or removes it, creating the list on first use. Adding a site
		/// twice or removing one that is absent does nothing, and a null Site is ignored.
		/// </summary>
		internal static void RegisterDockSite(TWinControl Site, bool DoRegister)
		{
			int Index;
			if(Site != null)
			{
				if(DockSiteList == null)
				{
					DockSiteList = new TList();
				};
				Index = DockSiteList.IndexOf(Site);
				if(DoRegister)
				{
					if(Index == -1)
					{
						DockSiteList.Add(Site);
					};
				}
				else if(Index != -1)
				{
					DockSiteList.Delete(Index);
				};
			};
		}
		/// <summary>
		/// Packs the drag message, position, source, target and dock flag into a CM_DRAG message
		/// and sends it synchronously to Handle. It returns the window's reply, or 0 without
		/// sending when Handle is 0.
		/// </summary>
		internal static int DragMessage([Elrevia.Vcl.Windows.HWND] uint Handle, TDragMessage Msg, TDragObject Source, object Target, [In] TPoint Pos)
		{
			int Result;
			TDragRec DragRec;
			TCMDrag Message;
			Result = 0;
			if(Handle != 0)
			{
				DragRec = new TDragRec();
				DragRec.Pos = Pos;
				DragRec.Target = Target;
				DragRec.Source = Source;
				DragRec.Docking = (ActiveDrag == TDragOperation.dopDock);
				Message = new TCMDrag();
				Message.DragMessage = Msg;
				Message.DragRec = DragRec;
				Result = SendMessage(Handle, CM_DRAG, Message.OriginalMessage.WParam, Message.OriginalMessage.LParam);
			};
			return ( Result );
		}
		/// <summary>
		/// Sends dmFindTarget with a null Target and returns DragRec.Target as read after the
		/// synchronous send. With Handle 0 nothing is sent and the result is null.
		/// </summary>
		internal static object DragTargetMessage([Elrevia.Vcl.Windows.HWND] uint Handle, TDragMessage Msg, TDragObject Source, [In] TPoint Pos)
		{
			object Result;
			TDragRec DragRec;
			TCMDrag Message;
			Result = null;
			if(Handle != 0)
			{
				DragRec = new TDragRec();
				DragRec.Pos = Pos;
				DragRec.Target = null;
				DragRec.Source = Source;
				DragRec.Docking = (ActiveDrag == TDragOperation.dopDock);
				Message = new TCMDrag();
				Message.DragMessage = Msg;
				Message.DragRec = DragRec;
				SendMessage(Handle, CM_DRAG, Message.OriginalMessage.WParam, Message.OriginalMessage.LParam);
				Result = DragRec.Target;
			};
			return ( Result );
		}
		/// <summary>
		/// True only for a nonzero handle whose window belongs to this process and has a control
		/// registered in ControlHash.
		/// </summary>
		internal static bool IsDelphiHandle([Elrevia.Vcl.Windows.HWND] uint Handle)
		{
			bool Result;
			uint Id = 0;
			Result = false;
			if(Handle != 0 && Elrevia.Vcl.Windows.Unit.GetWindowThreadProcessId(Handle, out Id) != 0 && Id == Elrevia.Vcl.Windows.Unit.GetCurrentProcessId())
			{
				Result = FindControl(Handle) != null;
			};
			return ( Result );
		}
		[return: Elrevia.Vcl.Windows.HWND]
		internal static uint DragFindWindow([In] TPoint Pos)
		{
			uint Result;
			Result = Elrevia.Vcl.Windows.Unit.WindowFromPoint(Pos);
			if(Result != 0)
			{
				do
				{
					if(IsDelphiHandle(Result))
					{
						break;
					};
					Result = Elrevia.Vcl.Windows.Unit.GetParent(Result);
				}
				while (Result != 0);
			};
			return ( Result );
		}
		/// <summary>
		/// Plain drags take the window under the point and ask it for a target with dmFindTarget.
		/// Docking uses GetDockSiteAtPos instead. When no dock site is found, Handle keeps its
		/// previous value.
		/// </summary>
		internal static object DragFindTarget([In] TPoint Pos, [Elrevia.Vcl.Windows.HWND] ref uint Handle, TDragKind DragKind, TControl Client)
		{
			object Result;
			if(DragKind == TDragKind.dkDrag)
			{
				Handle = DragFindWindow(Pos);
				Result = DragTargetMessage(Handle, TDragMessage.dmFindTarget, DragObject, Pos);
			}
			else
			{
				Result = GetDockSiteAtPos(Pos, Client);
				if(Result != null)
				{
					Handle = ((TWinControl)Result).Handle;
				};
			};
			return ( Result );
		}
		/// <summary>
		/// Sends DragMsg to the current target and treats a nonzero reply as acceptance. With no
		/// target it returns false without sending anything.
		/// </summary>
		internal static bool DoDragOver(TDragMessage DragMsg)
		{
			bool Result;
			Result = false;
			if(DragObject.DragTarget != null)
			{
				Result = DragMessage(DragObject.DragHandle, DragMsg, DragObject, DragObject.DragTarget, DragObject.DragPos) != 0;
			};
			return ( Result );
		}
		/// <summary>
		/// For a dock target that uses a dock manager, finds which existing dock client the pointer
		/// is over. It walks up from the control under the pointer until it meets one of the
		/// target's dock clients or the target itself. The result is null when the only client is
		/// the dragged control, since nothing else can be docked against.
		/// </summary>
		internal static TControl GetDropOnControl()
		{
			TControl Result;
			TWinControl Target;
			TControl Control;
			int I = 0;
			Result = null;
			Target = DragObject.DragTarget as TWinControl;
			if(Target != null)
			{
				if(Target.UseDockManager)
				{
					if(Target.FDockClients != null && Target.DockClientCount > 0)
					{
						// The cast assumes a dock drag, which holds because DragTo calls this only
						// when ActiveDrag is dopDock.
						if(!(Target.DockClientCount == 1 && object.Equals(((TDragDockObject)DragObject).Control, Target.FDockClients[0])))
						{
							Control = FindDragTarget(DragObject.DragPos, false);
							while(Control != null && !object.Equals(Control, Target))
							{
								I = Target.FDockClients.IndexOf(Control);
								if(I != -1)
								{
									Result = Target[I];
									break;
								};
								Control = Control.Parent;
							};
						};
					};
				};
			};
			return ( Result );
		}
		/// <summary>
		/// Handles one mouse move during a drag or dock: it finds the target, sends leave and enter
		/// when the target changes, sends a move message to set the cursor, moves the drag image,
		/// and for docking updates the drop control, edge and outline.
		/// </summary>
		internal static void DragTo([In] TPoint Pos)
		{
			TControl DragTarget = null;
			TCursor DragCursor;
			TDragDockObject DockObject;
			TDragDockObject DragDockObject;
			bool Visible = false;
			uint DragTargetHandle = 0;
			// Nothing happens until the mouse has moved at least DragThreshold pixels on either
			// axis from DragStartPos, unless a drag is already active. With threshold 5 and start
			// (100,100), a move to (103,106) starts the drag because |100-106| = 6 ≥ 5.
			if((ActiveDrag != TDragOperation.dopNone) || (System.Math.Abs(DragStartPos.X - Pos.X) >= DragThreshold || System.Math.Abs(DragStartPos.Y - Pos.Y) >= DragThreshold))
			{
				DragTarget = (TControl)DragFindTarget(Pos, ref DragTargetHandle, DragControl.DragKind, DragControl);
				if(ActiveDrag == TDragOperation.dopNone && DragImageList != null)
				{
					DragImageList.BeginDrag(Elrevia.Vcl.Windows.Unit.GetDesktopWindow(), DragStartPos.X, DragStartPos.Y);
				};
				if(DragControl.DragKind == TDragKind.dkDrag)
				{
					ActiveDrag = TDragOperation.dopDrag;
					Visible = false;
				}
				else
				{
					// Visible is false on the first dock move because no outline has been drawn
					// yet, so there is nothing to erase before drawing.
					Visible = ActiveDrag != TDragOperation.dopNone;
					ActiveDrag = TDragOperation.dopDock;
				};
				if(!object.Equals(DragTarget, DragObject.DragTarget))
				{
					DoDragOver(TDragMessage.dmDragLeave);
					// A dmDragLeave or dmDragEnter handler can end the drag and clear DragObject,
					// so the method stops before touching it.
					if(DragObject == null)
					{
						return;
					};
					DragObject.DragTarget = DragTarget;
					DragObject.DragHandle = DragTargetHandle;
					DragObject.DragPos = Pos;
					DoDragOver(TDragMessage.dmDragEnter);
					if(DragObject == null)
					{
						return;
					};
				};
				DragObject.DragPos = Pos;
				// DragTargetPos holds the pointer in the target's client coordinates and is later
				// used for GetDockEdge and as the drop point in DragDone.
				if(DragObject.DragTarget != null) DragObject.DragTargetPos = ((TControl)DragObject.DragTarget).ScreenToClient(Pos);
				DragCursor = DragObject.GetDragCursor(DoDragOver(TDragMessage.dmDragMove), Pos.X, Pos.Y);
				if(DragImageList != null)
				{
					// The drag image stays visible when there is no target, when the target's
					// style asks for drag images, or when the drag object always wants them.
					// Otherwise the image is ended and only the cursor shows.
					if(DragTarget == null || (DragTarget.ControlStyle & TControlStyle.csDisplayDragImage) != 0 || DragObject.AlwaysShowDragImages)
					{
						DragImageList.DragCursor = DragCursor;
						if(!DragImageList.Dragging)
						{
							DragImageList.BeginDrag(Elrevia.Vcl.Windows.Unit.GetDesktopWindow(), Pos.X, Pos.Y);
						}
						else
						{
							DragImageList.DragMove(Pos.X, Pos.Y);
						};
					}
					else
					{
						DragImageList.EndDrag();
						Elrevia.Vcl.Windows.Unit.SetCursor(Elrevia.Vcl.Forms.Unit.Screen.get_Cursors((short)DragCursor));
					};
				};
				Elrevia.Vcl.Windows.Unit.SetCursor(Elrevia.Vcl.Forms.Unit.Screen.get_Cursors((short)DragCursor));
				if(ActiveDrag == TDragOperation.dopDock)
				{
					DockObject = (TDragDockObject)DragObject;
					if(DragTarget == null)
					{
						DockObject.Control.DockTrackNoTarget((TDragDockObject)DragObject, Pos.X, Pos.Y);
					}
					else
					{
						// The dock edge is measured against the dock client under the pointer when
						// there is one, and against the target site otherwise.
						DockObject.FDropOnControl = GetDropOnControl();
						if(DockObject.FDropOnControl == null)
						{
							DockObject.FDropAlign = ((TWinControl)DragObject.DragTarget).GetDockEdge(DragObject.DragTargetPos);
						}
						else
						{
							DockObject.FDropAlign = DockObject.FDropOnControl.GetDockEdge(DockObject.FDropOnControl.ScreenToClient(Pos));
						};
					};
					if(DragObject != null)
					{
						DragDockObject = (TDragDockObject)DragObject;
						// The outline is redrawn only when the dock rectangle changed since the
						// last draw. FEraseDockRect records what is on screen so the next change
						// can erase it.
						if(!DragDockObject.FDockRect.Equals(DragDockObject.FEraseDockRect))
						{
							if(Visible)
							{
								DragDockObject.EraseDragDockImage();
							};
							DragDockObject.DrawDragDockImage();
							DragDockObject.FEraseDockRect = DragDockObject.FDockRect;
						};
					};
				};
			};
		}
		/// <summary>
		/// Starts a drag or dock for Control. It asks the control for a drag object through
		/// DoStartDrag or DoStartDock, creates a default object when none is supplied, and for
		/// docking records the control's starting screen rectangle before handing off to DragInit.
		/// </summary>
		internal static void DragInitControl(TControl Control, bool Immediate, int Threshold)
		{
			try
			{
				TDragObject DragObject = null;
				DragControl = Control;
				DragInternalObject = false;
				if(Control.FDragKind == TDragKind.dkDrag)
				{
					Control.DoStartDrag(ref DragObject);
					// A start handler that clears DragControl cancels the drag, and nothing more
					// is set up.
					if(DragControl == null)
					{
						Elrevia.Delphi.System.Unit.FExceptObject = null;
						return;
					};
					if(DragObject == null)
					{
						DragObject = new TDragControlObject(Control);
						// Marks the drag object as created here rather than supplied by the
						// control's handler.
						DragInternalObject = true;
					};
				}
				else
				{
					Control.DoStartDock(ref DragObject);
					if(DragControl == null)
					{
						Elrevia.Delphi.System.Unit.FExceptObject = null;
						return;
					};
					if(DragObject == null)
					{
						DragObject = new TDragDockObject(Control);
						DragInternalObject = true;
					};
					TPoint P = default(TPoint);
					TDragDockObject Temp0 = (TDragDockObject)DragObject;
					if(Temp0.Control is TWinControl)
					{
						Elrevia.Vcl.Windows.Unit.GetWindowRect(((TWinControl)Temp0.Control).Handle, out Temp0.FDockRect);
					}
					else
					{
						// A parentless non-windowed control has no screen position, so its
						// rectangle starts at the cursor. Other non-windowed controls start at
						// their client origin in screen coordinates, and the size comes from Width
						// and Height.
						if(Temp0.Control.Parent == null && !(Temp0.Control is TWinControl))
						{
							Elrevia.Vcl.Windows.Unit.GetCursorPos(out P);
							Temp0.FDockRect.TopLeft = P;
						}
						else
						{
							Temp0.FDockRect.TopLeft = Temp0.Control.ClientToScreen(Elrevia.Vcl.Types.Unit.Point(0, 0));
						};
						Temp0.FDockRect.BottomRight = Elrevia.Vcl.Types.Unit.Point(Temp0.FDockRect.Left + Temp0.Control.Width, Temp0.FDockRect.Top + Temp0.Control.Height);
					};
					// Making the erase rectangle equal the dock rectangle means the first DragTo
					// sees no change and draws nothing until the outline moves.
					Temp0.FEraseDockRect = Temp0.FDockRect;
				};
				DragInit(DragObject, Immediate, Threshold);
			}
			catch(System.Exception Ex)
			{
				// Exceptions that are not derived from System.Exception come wrapped in
				// RuntimeWrappedException, so the inner object is stored as the current exception.
				// DragControl is cleared so no half-started drag remains before the rethrow.
				object E = Ex;
				if(Ex is System.Runtime.CompilerServices.RuntimeWrappedException) E = ((System.Runtime.CompilerServices.RuntimeWrappedException)Ex).WrappedException;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				DragControl = null;
				throw;
			};
		}
		/// <summary>
		/// Outside a dock drop the result is just whether a target exists. For a dock drop, a
		/// floating control or one with no host site always succeeds, and otherwise the old host's
		/// DoUnDock decides whether the control may leave.
		/// </summary>
		internal static bool DragTargetDone([In] ref TDragDoneRec DragRec)
		{
			bool Result;
			Result = DragObject.DragTarget != null;
			if(DragRec.Drop && ActiveDrag == TDragOperation.dopDock)
			{
				if(DragControl.Floating || DragControl.FHostDockSite == null)
				{
					Result = true;
				}
				else if(DragControl.FHostDockSite != null)
				{
					Result = DragControl.FHostDockSite.DoUnDock(DragObject.DragTarget as TWinControl, DragControl);
				};
			};
			return ( Result );
		}
		/// <summary>
		/// Ends the current drag. Cancelling blocks re-entry from handlers called during shutdown.
		/// DragObject and DragControl are cleared before the final drop or cancel message, and
		/// DragSave keeps the object so Finished can still be called.
		/// </summary>
		public static void DragDone(bool Drop)
		{
			TDragDoneRec DragRec;
			TDragDockObject DockObject = null;
			bool Accepted = false;
			TDragMessage DropMsg = TDragMessage.dmDragDrop;
			TPoint P = new TPoint();
			DragRec.Drop = Drop;
			if(DragObject != null && !DragObject.Cancelling)
			{
				try
				{
					DragSave = DragObject;
					try
					{
						DragObject.Cancelling = true;
						DragObject.FDropped = DragRec.Drop;
						DragObject.ReleaseCapture(DragCapture);
						if(ActiveDrag == TDragOperation.dopDock)
						{
							DockObject = (TDragDockObject)DragObject;
							// For docking, the outline is erased, and with no target the control
							// will float.
							DockObject.EraseDragDockImage();
							DockObject.Floating = (DockObject.DragTarget == null);
						};
						if(DragObject.DragTarget != null && DragObject.DragTarget is TControl)
						{
							P = DragObject.DragTargetPos;
						}
						else
						{
							P = DragObject.DragPos;
						};
						// Accepted needs DragTargetDone to succeed and Drop to be true, and also
						// needs either a floating dock or an active drag whose target returns
						// nonzero for dmDragLeave. The dmDragLeave message is sent before Drop is
						// tested, so the target is told the drag is leaving even when the drop is
						// cancelled.
						Accepted = ((((!(!DragTargetDone(ref DragRec) || ((ActiveDrag != TDragOperation.dopDock || !DockObject.Floating) && ((ActiveDrag == TDragOperation.dopNone) || !DoDragOver(TDragMessage.dmDragLeave)) || !DragRec.Drop))) ? 1 : 0) != 0));
						if(ActiveDrag == TDragOperation.dopDock)
						{
							if(Accepted && DockObject.Floating)
							{
								// A floating control may no longer belong to its form, so the form
								// stops naming it as the active control before it floats.
								TCustomForm Form = Elrevia.Vcl.Forms.Unit.GetParentForm(DockObject.Control, true);
								if(Form != null)
								{
									if(object.Equals(Form.ActiveControl, DockObject.Control)) Form.ActiveControl = null;
								};
								DragControl.FloatControl((TDragDockObject)DragObject);
							};
						}
						else if(DragImageList != null)
						{
							DragImageList.EndDrag();
						}
						else
						{
							Elrevia.Vcl.Windows.Unit.SetCursor(DragSaveCursor);
						};
						DragControl = null;
						DragObject = null;
						if(DragSave != null && DragSave.DragTarget != null)
						{
							DropMsg = TDragMessage.dmDragDrop;
							// A refused drop becomes dmDragCancel, and the position passed to the
							// target and to Finished is reset to (0,0).
							if(!Accepted)
							{
								DropMsg = TDragMessage.dmDragCancel;
								DragSave.FDragPos.X = 0;
								DragSave.FDragPos.Y = 0;
								P.X = 0;
								P.Y = 0;
							};
							DragMessage(DragSave.DragHandle, DropMsg, DragSave, DragSave.DragTarget, DragSave.DragPos);
						};
					}
					finally
					{
						// Runs even if a handler throws, so the next drag starts with no
						// qualifying sites, no drag object, Cancelling cleared, and Finished
						// called once on the saved object.
						QualifyingSites.Free();
						QualifyingSites = null;
						if(DragSave != null)
						{
							DragSave.Cancelling = false;
							DragSave.Finished(DragSave.DragTarget, P.X, P.Y, Accepted);
						};
						DragObject = null;
					};
				}
				finally
				{
					// Runs last, after the inner cleanup, so no drag state survives an exception.
					DragControl = null;
					ActiveDrag = TDragOperation.dopNone;
				};
			};
		}
		/// <summary>
		/// Ends any drag in progress as a cancelled drop. It also clears DragControl when a drag
		/// was started but DragObject was never set.
		/// </summary>
		public static void CancelDrag()
		{
			if(DragObject != null)
			{
				DragDone(false);
			};
			DragControl = null;
		}
		/// <summary>
		/// Returns the nearest ancestor-or-self of the window under the point that has a registered
		/// control. Unlike DragFindWindow it does not check the owning process. It returns null
		/// when no window qualifies.
		/// </summary>
		public static TWinControl FindVCLWindow([In] TPoint Pos)
		{
			TWinControl Result;
			uint Handle = Elrevia.Vcl.Windows.Unit.WindowFromPoint(Pos);
			Result = null;
			if(Handle != 0)
			{
				do
				{
					Result = FindControl(Handle);
					if(Result != null)
					{
						break;
					};
					Handle = Elrevia.Vcl.Windows.Unit.GetParent(Handle);
				}
				while (Handle != 0);
			};
			return ( Result );
		}
		/// <summary>
		/// Returns the windowed control under the point, narrowed to the child control at that spot
		/// when ControlAtPos finds one. AllowDisabled lets disabled children match.
		/// </summary>
		public static TControl FindDragTarget([In] TPoint Pos, bool AllowDisabled)
		{
			TControl Result;
			TWinControl Target;
			TPoint ClientPos;
			Result = null;
			Target = FindVCLWindow(Pos);
			if(Target != null)
			{
				Result = Target;
				ClientPos = Target.ScreenToClient(Pos);
				TControl Control = Target.ControlAtPos(ClientPos, AllowDisabled, false);
				if(Control != null) Result = Control;
			};
			return ( Result );
		}
		/// <summary>
		/// Creates the list on first use, so callers can hold null for an empty list.
		/// </summary>
		internal static void ListAdd(ref TList List, object Item)
		{
			if(List == null)
			{
				List = new TList();
			};
			List.Add(Item);
		}
		/// <summary>
		/// Sets the list to null once it is empty, keeping the null-means-empty rule that ListAdd
		/// relies on. The list must not be null when this is called.
		/// </summary>
		internal static void ListRemove(ref TList List, object Item)
		{
			List.Remove(Item);
			if(List.Count == 0)
			{
				List = null;
			};
		}
		/// <summary>
		/// Subtracts the offsets from the window origin. With origin (0,0), DX 10 and DY 5 the
		/// origin becomes (-10,-5), so drawing at logical (0,0) lands at device (10,5).
		/// </summary>
		public static void MoveWindowOrg([Elrevia.Vcl.Windows.HDC] uint DC, int DX, int DY)
		{
			TPoint P;
			Elrevia.Vcl.Windows.Unit.GetWindowOrgEx(DC, out P);
			Elrevia.Vcl.Windows.Unit.SetWindowOrgEx(DC, P.X - DX, P.Y - DY, System.IntPtr.Zero);
		}
		internal static TThreadList CanvasList = null;
		/// <summary>
		/// Frees the handle of the first canvas in CanvasList that can be locked without waiting
		/// and then stops. Canvases locked by other code are skipped.
		/// </summary>
		internal static void FreeDeviceContext()
		{
			TControlCanvas Canvas;
			TList List;
			List = CanvasList.LockList();
			try
			{
				for(int index_ = 0, stop_ = (List.Count - 1); index_ <= stop_; index_++)
				{
					Canvas = (TControlCanvas)List[index_];
					if(Canvas.TryLock())
					{
						try
						{
							Canvas.FreeHandle();
							Elrevia.Delphi.System.Unit.FExceptObject = null;
							// The return releases only one device context per call. The finally
							// blocks still unlock the canvas and the list.
							return;
						}
						finally
						{
							Canvas.Unlock();
						};
					};
				};
			}
			finally
			{
				CanvasList.UnlockList();
			};
		}
		/// <summary>
		/// Frees the handle of every canvas that can be locked at the moment and skips the rest.
		/// The whole list stays locked for the loop.
		/// </summary>
		internal static void FreeDeviceContexts()
		{
			TControlCanvas Canvas;
			TList List;
			List = CanvasList.LockList();
			try
			{
				for(int index_ = (List.Count - 1); index_ >= 0; index_--)
				{
					Canvas = (TControlCanvas)List[index_];
					if(Canvas.TryLock())
					{
						try
						{
							Canvas.FreeHandle();
						}
						finally
						{
							Canvas.Unlock();
						};
					};
				};
			}
			finally
			{
				CanvasList.UnlockList();
			};
		}
		/// <summary>
		/// Wraps a raw window-procedure pointer in a TIntPtrToWndProc and returns a delegate to
		/// that wrapper's WndProc method.
		/// </summary>
		internal static TFNWndProc IntPtrToWndProc(IntPtr WndProc)
		{
			TFNWndProc Result;
			TIntPtrToWndProc Conv = new TIntPtrToWndProc(WndProc);
			Result = new TFNWndProc(Conv.WndProc);
			return ( Result );
		}
		/// <summary>
		/// Copies the class settings field by field. The menu name pointer is turned into a managed
		/// string with PtrToStringAuto.
		/// </summary>
		internal static tagWNDCLASS WndClassFromWndClassInfo(TWndClassInfo WndClassInfo)
		{
			tagWNDCLASS Result = default(tagWNDCLASS);
			Result.style = WndClassInfo.style;
			Result.cbClsExtra = WndClassInfo.cbClsExtra;
			Result.cbWndExtra = WndClassInfo.cbWndExtra;
			Result.hInstance = WndClassInfo.hInstance;
			Result.hIcon = WndClassInfo.hIcon;
			Result.hCursor = WndClassInfo.hCursor;
			Result.hbrBackground = WndClassInfo.hbrBackground;
			Result.lpszMenuName = System.Runtime.InteropServices.Marshal.PtrToStringAuto(WndClassInfo.lpszMenuName);
			return ( Result );
		}
		/// <summary>
		/// Reflects a message to the control that owns ControlHandle, using the message number plus
		/// CN_BASE. Message 5 becomes 48133, for example. It returns false, without sending, when
		/// no control is registered for the handle.
		/// </summary>
		internal static bool DoControlMsg([Elrevia.Vcl.Windows.HWND] uint ControlHandle, ref object Message)
		{
			bool Result;
			TMessage M;
			TWinControl Control;
			Result = false;
			Control = FindControl(ControlHandle);
			if(Control != null)
			{
				M = Elrevia.Vcl.Messages.Unit.UnwrapMessage(Message);
				M.Result = Control.Perform((uint)(M.Msg + CN_BASE), M.WParam, M.LParam);
				Result = true;
			};
			return ( Result );
		}
		/// <summary>
		/// Converts client coordinates into coordinates relative to the window's outer rectangle,
		/// including the non-client area. When the client origin is at screen (108,131) and the
		/// window rectangle starts at (100,100), client (0,0) becomes (8,31).
		/// </summary>
		internal static TPoint ClientToWindow([Elrevia.Vcl.Windows.HWND] uint Handle, int X, int Y)
		{
			TPoint Result;
			TRect Window;
			TPoint Client;
			Client.X = X;
			Client.Y = Y;
			Elrevia.Vcl.Windows.Unit.ClientToScreen(Handle, ref Client);
			Elrevia.Vcl.Windows.Unit.GetWindowRect(Handle, out Window);
			Result.X = Client.X - Window.Left;
			Result.Y = Client.Y - Window.Top;
			return ( Result );
		}
		/// <summary>
		/// Returns StartZone when it is visible, otherwise the first visible zone after it in the
		/// sibling chain, or null when none is visible.
		/// </summary>
		internal static TDockZone NextVisibleZone(TDockZone StartZone)
		{
			TDockZone Result;
			Result = StartZone;
			while(Result != null && !Result.Visible)
			{
				Result = Result.FNextSibling;
			};
			return ( Result );
		}
		/// <summary>
		/// True when the parent zone has an orientation, or when Zone is its tree's top zone and
		/// has an orientation of its own. A zone without a parent counts as having no parent
		/// orientation.
		/// </summary>
		internal static bool IsOrientationSet(TDockZone Zone)
		{
			bool Result;
			bool Temp0 = false;
			if((Zone.FParentZone == null || Zone.FParentZone.FOrientation == TDockOrientation.doNoOrient) && (!object.Equals(Zone.FTree.FTopZone, Zone) || Zone.FOrientation == TDockOrientation.doNoOrient))
			{
				Temp0 = false;
			}
			else
			{
				Temp0 = true;
			};
			Result = ((((Temp0) ? 1 : 0) != 0));
			return ( Result );
		}
		/// <summary>
		/// Only on Far East locales, and only once per process, loads imm32.dll to see whether it
		/// exists and frees it again. Later IME wrappers rely on IMM32DLL. The error mode is
		/// changed for the duration of the load so a missing file shows no error box, and the
		/// finally restores the old mode.
		/// </summary>
		internal static void InitIMM32()
		{
			if(Elrevia.Vcl.SysUtils.Unit.SysLocale.FarEast)
			{
				uint Res = Elrevia.Vcl.Windows.Unit.SetErrorMode(SEM_NOOPENFILEERRORBOX);
				try
				{
					if(!IMM32DLLChecked)
					{
						IMM32DLLChecked = true;
						int TempHinst = Elrevia.Vcl.Windows.Unit.LoadLibrary("imm32.dll");
						IMM32DLL = TempHinst != 0;
						if(IMM32DLL) Elrevia.Vcl.Windows.Unit.FreeLibrary(TempHinst);
					};
				}
				finally
				{
					Elrevia.Vcl.Windows.Unit.SetErrorMode(Res);
				};
			};
		}
		/// <summary>
		/// Enables or disables the IME for a window. It passes -1 as the true LongBool and returns
		/// false without calling when imm32 was not found.
		/// </summary>
		public static bool Win32NLSEnableIME([Elrevia.Vcl.Windows.HWND] uint hWnd, bool Enable)
		{
			bool Result;
			if(IMM32DLL)
			{
				Result = Elrevia.Vcl.Imm.Unit.WINNLSEnableIME(hWnd, (Elrevia.Delphi.System.LongBool)(Enable ? -1 : 0));
			}
			else
			{
				Result = false;
			};
			return ( Result );
		}
		internal static readonly byte[] ImeConversionModes = {
			0, 8, 9, 3, 11, 9, 1, 9};
		/// <summary>
		/// Applies an IME mode to a window on Far East locales. imDontCare does nothing and
		/// imDisable turns the IME off. The other modes turn it on and, when an input context
		/// exists, set its open or conversion status. The conversion status read first is written
		/// back unchanged for imClose and imOpen, and the context is released afterwards.
		/// </summary>
		public static void SetImeMode([Elrevia.Vcl.Windows.HWND] uint hWnd, TImeMode Mode)
		{
			int hImc = 0;
			uint dwConv = 0;
			uint dwSent = 0;
			if(Elrevia.Vcl.SysUtils.Unit.SysLocale.FarEast && Mode != TImeMode.imDontCare)
			{
				if(Mode == TImeMode.imDisable)
				{
					Win32NLSEnableIME(hWnd, false);
				}
				else
				{
					Win32NLSEnableIME(hWnd, true);
					if(IMM32DLL)
					{
						hImc = Elrevia.Vcl.Imm.Unit.ImmGetContext(hWnd);
						if(hImc != 0)
						{
							Elrevia.Vcl.Imm.Unit.ImmGetConversionStatus(hImc, out dwConv, out dwSent);
							switch(Mode)
							{
								case TImeMode.imClose:
								Elrevia.Vcl.Imm.Unit.ImmSetOpenStatus(hImc, false);
								break;

								case TImeMode.imOpen:
								Elrevia.Vcl.Imm.Unit.ImmSetOpenStatus(hImc, true);
								break;

								default:
								
								Elrevia.Vcl.Imm.Unit.ImmSetOpenStatus(hImc, true);
								Elrevia.Vcl.Imm.Unit.ImmGetConversionStatus(hImc, out dwConv, out dwSent);
								// Clears the conversion bits with values 1, 2 and 8, then ORs in
								// the table entry for this mode. The index is the mode's ordinal
								// minus 4, so this branch needs ordinals 4 through 11. Ordinal 5,
								// for example, selects entry 1, which is 8.
								dwConv = dwConv & 0xFFFFFFF4 | ImeConversionModes[(byte)Mode - 4];
								break;
							};
							Elrevia.Vcl.Imm.Unit.ImmSetConversionStatus(hImc, dwConv, dwSent);
							Elrevia.Vcl.Imm.Unit.ImmReleaseContext(hWnd, hImc);
						};
					};
				};
			};
		}
		/// <summary>
		/// Returns the window's input context, or 0 when imm32 is unavailable. A nonzero result
		/// must be released with Imm32ReleaseContext.
		/// </summary>
		public static int Imm32GetContext([Elrevia.Vcl.Windows.HWND] uint hWnd)
		{
			int Result;
			if(IMM32DLL)
			{
				Result = Elrevia.Vcl.Imm.Unit.ImmGetContext(hWnd);
			}
			else
			{
				Result = 0;
			};
			return ( Result );
		}
		/// <summary>
		/// Like the other Imm32 wrappers below, it calls through only when imm32 was found and
		/// otherwise returns false without calling.
		/// </summary>
		public static bool Imm32ReleaseContext([Elrevia.Vcl.Windows.HWND] uint hWnd, int hImc)
		{
			bool Result;
			if(IMM32DLL)
			{
				Result = Elrevia.Vcl.Imm.Unit.ImmReleaseContext(hWnd, hImc);
			}
			else
			{
				Result = false;
			};
			return ( Result );
		}
		public static bool Imm32SetCompositionWindow(int hImc, Elrevia.Vcl.Imm.tagCOMPOSITIONFORM lpCompForm)
		{
			bool Result;
			if(IMM32DLL)
			{
				Result = Elrevia.Vcl.Imm.Unit.ImmSetCompositionWindow(hImc, ref lpCompForm);
			}
			else
			{
				Result = false;
			};
			return ( Result );
		}
		public static bool Imm32SetCompositionFont(int hImc, ref Elrevia.Vcl.Windows.tagLOGFONT lpLogfont)
		{
			bool Result;
			if(IMM32DLL)
			{
				Result = Elrevia.Vcl.Imm.Unit.ImmSetCompositionFont(hImc, ref lpLogfont);
			}
			else
			{
				Result = false;
			};
			return ( Result );
		}
		public static bool Imm32IsIME([Elrevia.Vcl.Windows.HKL] uint hKl)
		{
			bool Result;
			if(IMM32DLL)
			{
				Result = Elrevia.Vcl.Imm.Unit.ImmIsIME(hKl);
			}
			else
			{
				Result = false;
			};
			return ( Result );
		}
		public static bool Imm32NotifyIME(int hImc, uint dwAction, uint dwIndex, uint dwValue)
		{
			bool Result;
			if(IMM32DLL)
			{
				Result = Elrevia.Vcl.Imm.Unit.ImmNotifyIME(hImc, dwAction, dwIndex, dwValue);
			}
			else
			{
				Result = false;
			};
			return ( Result );
		}
		/// <summary>
		/// Creates the shared objects in a fixed order: the canvas list, the IME check, Mouse,
		/// Screen and then Application, which has hints enabled. It registers cursor name
		/// conversion for TCursor and checks whether USER32 exports AnimateWindow.
		/// </summary>
		internal static void InitControls()
		{
			CanvasList = new TThreadList();
			InitIMM32();
			Mouse = new TMouse();
			Elrevia.Vcl.Forms.Unit.Screen = new TScreen(null);
			Elrevia.Vcl.Forms.Unit.Application = new TApplication(null);
			Elrevia.Vcl.Forms.Unit.Application.ShowHint = true;
			Elrevia.Vcl.Classes.Unit.RegisterIntegerConsts(typeof(TCursor), new TIdentToInt(IdentToCursor), new TIntToIdent(CursorToIdent));
			int LMod = Elrevia.Vcl.Windows.Unit.GetModuleHandle("USER32");
			if(LMod != 0)
			{
				SupportsAnimateWindow = Elrevia.Vcl.Windows.Unit.GetProcAddress(LMod, "AnimateWindow") != System.IntPtr.Zero;
			};
			FlagControl = new TControl(null);
		}
		/// <summary>
		/// Three cursor values used for sizing, with 0 as the first entry.
		/// </summary>
		internal static readonly TCursor[] SizeCursors = {
			(TCursor)0, (TCursor)(-15), (TCursor)(-14)};
		/// <summary>
		/// The non-windowed control that holds capture through its parent. It is set and cleared by
		/// SetCaptureControl.
		/// </summary>
		internal static TControl CaptureControl = null;
		/// <summary>
		/// DragControl, DragObject and ActiveDrag describe the drag in progress and are reset by
		/// DragDone. ActiveDrag stays dopNone until DragTo sees the threshold passed.
		/// </summary>
		internal static TControl DragControl = null;
		internal static TDragObject DragObject = null;
		internal static bool DragInternalObject = false;
		internal static uint DragCapture = 0;
		internal static TPoint DragStartPos;
		internal static uint DragSaveCursor = 0;
		internal static int DragThreshold = 0;
		internal static TDragOperation ActiveDrag = TDragOperation.dopNone;
		internal static TDragImageList DragImageList = null;
		/// <summary>
		/// Every dock site registered through RegisterDockSite. It is null until the first site is
		/// registered.
		/// </summary>
		internal static TList DockSiteList = null;
		internal static TSiteList QualifyingSites = null;
		/// <summary>
		/// Keeps the ending drag object while DragDone clears DragObject, so the final message and
		/// Finished can still reach it.
		/// </summary>
		internal static TDragObject DragSave = null;
		internal static TControl FlagControl = null;
		internal static readonly ushort[] ShowFlags = {
			151, 87};
		internal static readonly int[] InnerStyles = {
			0, 8, 4, 0};
		internal static readonly int[] OuterStyles = {
			0, 2, 1, 0};
		internal static readonly int[] EdgeStyles = {
			0, 0, 4096, 16384};
		internal static readonly int[] Ctl3DStyles = {
			32768, 0};
		internal static readonly int[] AnimationStyle = {
			8, 4, 524288};
		internal static int TreeStreamEndFlag = -1;
		/// <summary>
		/// NewStyleControls is true when the low byte of GetVersion, the major version, is at least
		/// 4. The method then sets up the shared objects and NullDockSite, starts the TControl
		/// class group and makes it active, and groups image lists, contained actions and action
		/// lists with TControl.
		/// </summary>
		public static void Initialization()
		{
			NewStyleControls = (ushort)(Elrevia.Vcl.Windows.Unit.GetVersion() & 0xff) >= 4;
			InitControls();
			NullDockSite = new TWinControl(null);
			Elrevia.Vcl.Classes.Unit.StartClassGroup(TControl.TControlClass.Instance);
			Elrevia.Vcl.Classes.Unit.ActivateClassGroup(TControl.TControlClass.Instance);
			Elrevia.Vcl.Classes.Unit.GroupDescendentsWith(Elrevia.Vcl.ImgList.TCustomImageList.TCustomImageListClass.Static, TControl.TControlClass.Instance);
			Elrevia.Vcl.Classes.Unit.GroupDescendentsWith(Elrevia.Vcl.ActnList.TContainedAction.Meta.Instance, TControl.TControlClass.Instance);
			Elrevia.Vcl.Classes.Unit.GroupDescendentsWith(Elrevia.Vcl.ActnList.TCustomActionList.TCustomActionListClass.Instance, TControl.TControlClass.Instance);
		}
		/// <summary>
		/// Standard user32 SendMessage. It is synchronous and returns the window procedure's
		/// result.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		[System.Security.SuppressUnmanagedCodeSecurityAttribute]
		internal static extern int SendMessage([Elrevia.Vcl.Windows.HWND] uint hWnd, uint Msg, int wParam, int lParam);
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "DefWindowProc", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		[System.Security.SuppressUnmanagedCodeSecurityAttribute]
		internal static extern int DefWindowProc([Elrevia.Vcl.Windows.HWND] uint hWnd, uint Msg, int wParam, int lParam);
		/// <summary>
		/// Two overloads bind the same user32 entry, one taking a managed delegate and one taking a
		/// raw pointer to the previous window procedure.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "CallWindowProc", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		[System.Security.SuppressUnmanagedCodeSecurityAttribute]
		internal static extern int CallWindowProc(Elrevia.Vcl.Windows.TFNWndProc lpPrevWndFunc, [Elrevia.Vcl.Windows.HWND] uint hWnd, uint Msg, int wParam, int lParam);
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "CallWindowProc", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		[System.Security.SuppressUnmanagedCodeSecurityAttribute]
		internal static extern int CallWindowProc(System.IntPtr lpPrevWndFunc, [Elrevia.Vcl.Windows.HWND] uint hWnd, uint Msg, int wParam, int lParam);
	}
}
