/*
 * Runs a Windows GUI application's message loop and owns its zero-sized top-level window. Run
 * calls HandleMessage over and over. HandleMessage either takes one message through
 * ProcessMessage, which applies the OnMessage handler and a chain of filters before dispatching,
 * or falls into Idle for mouse tracking, action updates and WaitMessage. WndProc is installed as
 * the window procedure by CreateHandle. It turns system messages into minimise, restore,
 * activation, enable and shutdown handling, and it posts private messages back to the same window
 * so some events fire later from the queue. Hints are driven by HintMouseMessage, a single Win32
 * timer and ActivateHint, while help, action dispatch and popup-form slots go through the active
 * form and the main form, with the application's own handlers as fallback.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl;

namespace Elrevia.Vcl.Forms {
	public partial class TApplication : Component, IDisposable, Vcl.Classes.IComponentVirtuals, Vcl.Classes.IPersistentVirtuals {
		/// <summary>
		/// Created on demand by SetHandle or CreateHandle. It carries the window handle that
		/// GetHandle returns (0 while this field is null) and the object instance that CreateHandle
		/// installs as the window procedure.
		/// </summary>
		internal TApplicationResources? FResources;
		internal Vcl.Classes.TBiDiMode FBiDiMode;
		internal string? FBiDiKeyboard;
		internal string? FNonBiDiKeyboard;
		/// <summary>
		/// Set by CreateForm to the first TForm created and cleared by ControlDestroyed. While it
		/// is null, Run only sets and resets FRunning.
		/// </summary>
		internal TForm? FMainForm;
		/// <summary>
		/// The control that DoMouseIdle last found under the cursor. Idle cancels the hint while it
		/// is null.
		/// </summary>
		internal Vcl.Controls.TControl? FMouseControl;
		internal Vcl.HelpIntfs.IHelpSystem? FHelpSystem;
		internal string? FHelpFile;
		internal string? FHint;
		/// <summary>
		/// True after ActivateHint accepted a hint for FHintControl. HintMouseMessage uses it to
		/// pick FHintShortPause instead of FHintPause for the next control.
		/// </summary>
		internal bool FHintActive;
		internal Vcl.Graphics.TIcon? FIcon;
		internal bool FUpdateFormatSettings;
		internal bool FUpdateMetricSettings;
		internal bool FShowMainForm;
		internal Vcl.Graphics.TColor FHintColor;
		internal Vcl.Controls.TControl? FHintControl;
		/// <summary>
		/// Screen rectangle of the hint control. While the cursor stays inside it over the same
		/// control, HintMouseMessage leaves the hint alone.
		/// </summary>
		internal Vcl.Types.TRect FHintCursorRect;
		internal int FHintHidePause;
		internal int FHintPause;
		internal bool FHintShortCuts;
		internal int FHintShortPause;
		internal Vcl.Controls.THintWindow? FHintWindow;
		internal bool FShowHint;
		/// <summary>
		/// Together with FTimerHandle this describes the single hint timer: the handle is 0 when no
		/// timer runs, and the mode says whether expiry shows or hides the hint. StartHintTimer
		/// kills any earlier timer first, so at most one is active.
		/// </summary>
		internal TTimerMode FTimerMode;
		internal ushort FTimerHandle;
		/// <summary>
		/// Holds the title only while no window has been created here. CreateHandle uses it as the
		/// window caption, and it is emptied once the text lives in the window, after which
		/// GetTitle reads the window instead.
		/// </summary>
		internal string FTitle;
		internal Vcl.Classes.TList FTopMostList;
		internal int FTopMostLevel;
		internal Vcl.Classes.TList? FPopupOwners;
		internal int FPopupLevel;
		/// <summary>
		/// Set by ProcessMessage on WM_QUIT and by WndProc on WM_ENDSESSION. Run keeps looping
		/// until it is true.
		/// </summary>
		internal bool FTerminate;
		internal bool FActive;
		internal bool FAllowTesting;
		internal int FTestLib;
		/// <summary>
		/// True only after CreateHandle has made the window. While false, Handle can be a window
		/// assigned through SetHandle, and the dialog handle and help requests go to that window as
		/// messages instead of local fields.
		/// </summary>
		internal bool FHandleCreated;
		internal bool FRunning;
		/// <summary>
		/// TWindowHook delegates that WndProc tries in order before its own handling. It is
		/// dereferenced without a null check, so it must exist before a handle is assigned or any
		/// message arrives.
		/// </summary>
		internal Vcl.Classes.TList? FWindowHooks;
		/// <summary>
		/// Holds what DisableTaskWindows returned when the application window was disabled, until
		/// WM_ENABLE passes it back to EnableTaskWindows. Non-null means windows disabled by that
		/// call are still disabled.
		/// </summary>
		internal Object? FWindowList;
		internal uint FDialogHandle;
		internal bool FAutoDragDocking;
		internal int FActionUpdateDelay;
		/// <summary>
		/// Nesting depth kept by ModalStarted and ModalFinished.
		/// </summary>
		internal int FModalLevel;
		internal uint FPopupControlWnd;
		internal int FCurrentPopupID;
		/// <summary>
		/// Slot array of popup forms, each keyed by an ID taken from FCurrentPopupID, which only
		/// counts up. A freed slot has FormID -1 and a null Form, and AddPopupForm reuses the first
		/// such slot.
		/// </summary>
		internal TPopupForm[]? FPopupForms;
		internal Vcl.ActnList.TActionEvent? FOnActionExecute;
		internal Vcl.ActnList.TActionEvent? FOnActionUpdate;
		internal TExceptionEvent? FOnException;
		internal TGetHandleEvent? FOnGetActiveFormHandle;
		internal TGetHandleEvent? FOnGetMainFormHandle;
		internal TMessageEvent? FOnMessage;
		internal Vcl.Classes.TNotifyEvent? FOnModalBegin;
		internal Vcl.Classes.TNotifyEvent? FOnModalEnd;
		internal THelpEvent? FOnHelp;
		internal Vcl.Classes.TNotifyEvent? FOnHint;
		internal TIdleEvent? FOnIdle;
		internal Vcl.Classes.TNotifyEvent? FOnDeactivate;
		internal Vcl.Classes.TNotifyEvent? FOnActivate;
		internal Vcl.Classes.TNotifyEvent? FOnMinimize;
		internal Vcl.Classes.TNotifyEvent? FOnRestore;
		internal TShortCutEvent? FOnShortCut;
		internal TShowHintEvent? FOnShowHint;
		internal TSettingChangeEvent FOnSettingChange;
		internal Vcl.Classes.TNotifyEvent? FOnShutDown;
		/// <summary>
		/// Makes the body of Dispose run once.
		/// </summary>
		protected internal bool Disposed_;

		/// <summary>
		/// SetHandle installs this as a main-window hook, and WndProc also calls it directly for
		/// each message no hook consumed. On a taskbar-created or setting-change message it
		/// refreshes format settings and screen metrics, each gated by its flag, and it resets
		/// screen fonts only for taskbar-created. The result stays false, so as a hook it never
		/// stops later hooks or WndProc from handling the message.
		/// </summary>
		internal bool CheckIniChange(ref Vcl.Messages.TMessage Message) {
			bool result = false;
			if ((Message.Msg == Vcl.Forms.Unit.RM_TaskbarCreated) || (Message.Msg == Elrevia.Vcl.Messages.Unit.WM_SETTINGCHANGE)) {
				if (UpdateFormatSettings) {
					// The thread locale is reset to the user default before GetFormatSettings, so
					// the settings are read from the locale now in effect.
					Vcl.Windows.Unit.SetThreadLocale(1024u/*LOCALE_USER_DEFAULT*/);
					Vcl.SysUtils.Unit.GetFormatSettings();
				}
				if (UpdateMetricSettings) Vcl.Forms.Unit.Screen.GetMetricSettings();
				if (Message.Msg == Vcl.Forms.Unit.RM_TaskbarCreated) Vcl.Forms.Unit.Screen.ResetFonts();
			}
			return result;
		}

		/// <summary>
		/// Offers the action to the active form first. The main form is asked only when the active
		/// form did not handle it and is a different, non-null form. With no active form nothing is
		/// asked and the result is false. Execute selects ActionExecute, otherwise ActionUpdate.
		/// </summary>
		internal bool DispatchActionCall(bool Execute, Vcl.Classes.TBasicAction Action) {
			TCustomForm? LForm;
			bool result = false;
			LForm = Vcl.Forms.Unit.Screen.ActiveForm;
			if (LForm != null) if (Execute) result = LForm.ActionExecute(Action) || (!Equals(MainForm, LForm) && (MainForm != null) && MainForm.ActionExecute(Action)); else result = LForm.ActionUpdate(Action) || (!Equals(MainForm, LForm) && (MainForm != null) && MainForm.ActionUpdate(Action));
			return result;
		}

		/// <summary>
		/// Calls UpdateActions on each screen form whose handle is allocated and whose window is
		/// visible and enabled. Idle calls it directly, or when ActionUpdateDelay is positive but
		/// the idle timer cannot be created.
		/// </summary>
		internal void DoActionIdle() {
			int I;
			TCustomForm Form;
			int _stop6 = (Vcl.Forms.Unit.Screen.CustomFormCount - 1);
			for (I = 0; I <= _stop6; I++) {
				Form = Vcl.Forms.Unit.Screen[I];
				if (Form.HandleAllocated() && ((int)Vcl.Windows.Unit.IsWindowVisible(Form.Handle) != 0) && ((int)Vcl.Windows.Unit.IsWindowEnabled(Form.Handle) != 0)) Form.UpdateActions();
			}
		}

		/// <summary>
		/// Finds the control under the cursor and returns it, which may be null. When it differs
		/// from FMouseControl, one message is performed on the old control and another on the new
		/// one. While the mouse is captured, only the captured control receives these messages, so
		/// an old or new control that is not the capture control is skipped.
		/// </summary>
		internal Vcl.Controls.TControl DoMouseIdle() {
			Vcl.Controls.TControl result, Captured;
			Vcl.Types.TPoint CursorPos;
			Vcl.Windows.Unit.GetCursorPos(out CursorPos);
			result = Vcl.Controls.Unit.FindDragTarget(CursorPos, true);
			Captured = Vcl.Controls.Unit.GetCaptureControl();
			if (!Equals(FMouseControl, result)) {
				if (((FMouseControl != null) && (Captured == null)) || ((Captured != null) && Equals(FMouseControl, Captured))) FMouseControl!.Perform(45076u, 0, 0);
				FMouseControl = result;
				if (((FMouseControl != null) && (Captured == null)) || ((Captured != null) && Equals(FMouseControl, Captured))) FMouseControl!.Perform(45075u, 0, 0);
			}
			return result;
		}

		/// <summary>
		/// Prefers the active custom form's help file when it is non-empty. Otherwise it uses the
		/// application's HelpFile, which may be null. For example, a form with no file of its own
		/// gets the application file.
		/// </summary>
		internal string GetCurrentHelpFile() {
			string result;
			TCustomForm? ActiveCustomForm;
			ActiveCustomForm = Vcl.Forms.Unit.Screen.ActiveCustomForm;
			if ((ActiveCustomForm != null) && (String.Compare(ActiveCustomForm.FHelpFile ?? String.Empty, String.Empty, StringComparison.Ordinal) != 0)) result = ActiveCustomForm.HelpFile; else result = HelpFile;
			return result;
		}


		/// <summary>
		/// When the window was not created here, the value is asked of the window by message 45105
		/// with WParam 1, and WndProc answers from FDialogHandle. SetDialogHandle writes through
		/// the same message with WParam 0.
		/// </summary>
		[return: Vcl.Windows.HWND]
		internal uint GetDialogHandle() {
			uint result;
			if (!FHandleCreated)
			result = (uint)Vcl.Forms.Unit.SendMessage(Handle, 45105u, 1, 0);
			else result = FDialogHandle;
			return result;
		}


		/// <summary>
		/// An OnGetActiveFormHandle handler may supply the window. A zero answer, or no handler,
		/// falls back to GetActiveWindow.
		/// </summary>
		[return: Vcl.Windows.HWND]
		internal uint GetActiveFormHandle() {
			uint result;
			result = 0;
			if (FOnGetActiveFormHandle != null) FOnGetActiveFormHandle(ref result);
			if (result == 0)
			result = Vcl.Windows.Unit.GetActiveWindow();
			return result;
		}


		/// <summary>
		/// The handler is asked first, then MainForm.Handle is used. The result is 0 when neither
		/// gives a window.
		/// </summary>
		[return: Vcl.Windows.HWND]
		internal uint GetMainFormHandle() {
			uint result;
			result = 0;
			if (FOnGetMainFormHandle != null) FOnGetMainFormHandle(ref result);
			if ((result == 0) && (MainForm != null)) result = MainForm.Handle;
			return result;
		}

		internal string GetExeName() {
			return Elrevia.Delphi.System.Unit.ParamStr(0);
		}


		/// <summary>
		/// Falls back to the stock application icon when Icon has no handle.
		/// </summary>
		[return: Vcl.Windows.HICON]
		internal uint GetIconHandle() {
			uint result;
			result = Icon.Handle;
			if (result == 0) result = Vcl.Windows.Unit.LoadIcon(0, 32512/*IDI_APPLICATION*/);
			return result;
		}

		/// <summary>
		/// With a created window the title is read back from the window text, up to 255 characters
		/// into the 256-character buffer. Before that, the stored FTitle is returned.
		/// </summary>
		internal string GetTitle() {
			string result;
			if (FHandleCreated) {
				StringBuilder ATitle = new StringBuilder(256);
				Vcl.Windows.Unit.GetWindowText(Handle, ATitle, ATitle.Capacity);
				result = ATitle.ToString();
			} else result = FTitle;
			return result;
		}


		/// <summary>
		/// Returns 0 until SetHandle or CreateHandle has created FResources.
		/// </summary>
		[return: Vcl.Windows.HWND]
		internal uint GetHandle() {
			if (FResources != null) return FResources.FHandle; else return 0;
		}

		/// <summary>
		/// Stops the timer first so it does not fire again. tmShow then shows the hint at the
		/// current cursor position, and tmHide only hides the window, leaving FHintControl and
		/// FHintActive as they are.
		/// </summary>
		internal void HintTimerExpired() {
			StopHintTimer();
			switch (FTimerMode) {
				case TTimerMode.tmShow: {
					Vcl.Types.TPoint LPoint;
					Vcl.Windows.Unit.GetCursorPos(out LPoint);
					ActivateHint(LPoint);
					break;
				}
				case TTimerMode.tmHide:
					HideHint();
					break;
			}
		}

		/// <summary>
		/// With new-style controls the big icon (WM_SETICON with WParam 1) and the class icon are
		/// both replaced. Otherwise a minimised window is invalidated so PaintIcon draws the new
		/// icon. In both cases every form is then sent a notification message.
		/// </summary>
		internal void IconChanged(Object Sender) {
			if (Vcl.Controls.Unit.NewStyleControls) {
				Vcl.Forms.Unit.SendMessage(Handle, 128u/*WM_SETICON*/, 1, (int)GetIconHandle());
				Vcl.Windows.Unit.SetClassLong(Handle, -14/*GCL_HICON*/, (int)GetIconHandle());
			} else
			if ((int)Vcl.Windows.Unit.IsIconic(Handle) != 0) Vcl.Windows.Unit.InvalidateRect(Handle, IntPtr.Zero, (Elrevia.Delphi.System.LongBool)(-1));
			NotifyForms(45085);
		}

		/// <summary>
		/// The active custom form's OnHelp handler is asked first, otherwise the application's, and
		/// either may clear CallWinHelp. The help system is skipped for a designing form, for a
		/// hidden form with minimum tab order and no active control, or when a handler already
		/// returned true. Otherwise a form with an allocated handle and its own file hooks help
		/// against that form's window, and failing that a non-empty HelpFile is used against the
		/// main form's window. With neither file and a window not created here, the request is
		/// posted and WndProc comes back here.
		/// </summary>
		internal bool InvokeHelp(ushort Command, int Data) {
			TCustomForm? LForm;
			bool result = false;
			uint LHandle;
			bool CallWinHelp = true;
			LForm = Vcl.Forms.Unit.Screen.ActiveCustomForm;
			if ((LForm != null) && (LForm.FOnHelp != null)) result = LForm.FOnHelp(Command, Data, ref CallWinHelp); else if (FOnHelp != null) result = FOnHelp(Command, Data, ref CallWinHelp);
			if (LForm != null) {
				if ((Vcl.Classes.TComponentHelper.get_ComponentState(LForm) & Vcl.Classes.TComponentState.csDesigning) != 0) CallWinHelp = false;
				if (LForm.TabOrder == Vcl.Controls.TTabOrder.MinValue && !LForm.Visible && LForm.ActiveControl == null) CallWinHelp = false;
			}
			if (CallWinHelp && !result) 
			if ((LForm != null) && LForm.HandleAllocated() && (String.Compare(LForm.FHelpFile ?? String.Empty, String.Empty, StringComparison.Ordinal) != 0)) {
				LHandle = LForm.Handle;
				if (ValidateHelpSystem()) result = HelpSystem!.Hook((int)LHandle, LForm.FHelpFile!, Command, Data);
			} else if (String.Compare(FHelpFile ?? String.Empty, String.Empty, StringComparison.Ordinal) != 0) {
				LHandle = Handle;
				if (MainForm != null) LHandle = MainForm.Handle;
				if (ValidateHelpSystem()) result = HelpSystem!.Hook((int)LHandle, FHelpFile!, Command, Data);
			} else
			if (!FHandleCreated) Vcl.Windows.Unit.PostMessage(Handle, 45087u, Command, Data);
			return result;
		}

		/// <summary>
		/// Performs Msg synchronously on every form in Screen.Forms, in index order.
		/// </summary>
		internal void NotifyForms(ushort Msg) {
			int I;
			int _stop7 = (Vcl.Forms.Unit.Screen.FormCount - 1);
			for (I = 0; I <= _stop7; I++) {
				Vcl.Forms.Unit.Screen.get_Forms(I).Perform(Msg, 0, 0);
			}
		}

		/// <summary>
		/// Acts only on message 45129. It finds the slot whose FormID equals the message's PopupID
		/// and whose Form still exists. A form registered with a popup parent is recreated as a
		/// popup of the given owner window; any other form only gets its handle ensured and its
		/// control state updated.
		/// </summary>
		internal void PopupControlProc(ref Vcl.Messages.TMessage Message) {
			if (Message.Msg == 45129) {
				Vcl.Controls.TCMCreatePopup PopupMesg;
				int I;
				PopupMesg = new Vcl.Controls.TCMCreatePopup(Message);
				int _stop12 = (FPopupForms != null ? FPopupForms.Length : 0) - 1;
				for (I = 0; I <= _stop12; I++) {
					if ((FPopupForms![I].FormID == PopupMesg.PopupID) && (FPopupForms[I].Form != null)) {
						if (FPopupForms[I].WasPopup) FPopupForms[I].Form!.RecreateAsPopup(PopupMesg.OwnerWnd); else { FPopupForms[I].Form!.HandleNeeded(); FPopupForms[I].Form!.UpdateControlState();}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Removes at most one message without waiting and returns whether one was there.
		/// HandleMessage idles only when this returns false. OnMessage runs first, then the filters
		/// in order, and the first filter that claims the message skips TranslateMessage and
		/// DispatchMessage. IsPreProcessMessage and IsHintMsg are evaluated before Handled, so they
		/// still run on messages the handler marked as handled.
		/// </summary>
		internal bool ProcessMessage(ref Vcl.Windows.tagMSG Msg) {
			bool result = false;
			if ((int)Vcl.Windows.Unit.PeekMessage(out Msg, 0, 0, 0, Elrevia.Vcl.Windows.Unit.PM_REMOVE) != 0) {
				result = true;
				if (Msg.message != Elrevia.Vcl.Messages.Unit.WM_QUIT) {
					bool Handled = false;
					if (FOnMessage != null) FOnMessage(ref Msg, ref Handled);
					if (!IsPreProcessMessage(ref Msg) && !IsHintMsg(ref Msg) && !Handled && !IsMDIMsg(ref Msg) && !IsKeyMsg(ref Msg) && !IsDlgMsg(ref Msg)) {
						Vcl.Windows.Unit.TranslateMessage(ref Msg);
						Vcl.Windows.Unit.DispatchMessage(ref Msg);
					}
				} else {
					// On WM_QUIT, OnShutDown fires and DoneApplication runs before FTerminate is
					// set, so Run's loop ends after this pass.
					if (FOnShutDown != null) FOnShutDown(this);
					Vcl.Forms.Unit.DoneApplication();
					FTerminate = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Every form is notified by message, but only when the mode really changes.
		/// </summary>
		internal void SetBiDiMode(Vcl.Classes.TBiDiMode Value) {
			int I;
			if (FBiDiMode != Value) {
				FBiDiMode = Value;
				int _stop8 = (Vcl.Forms.Unit.Screen.FormCount - 1);
				for (I = 0; I <= _stop8; I++) {
					Vcl.Forms.Unit.Screen.get_Forms(I).Perform(45117u, 0, 0);
				}
			}
		}

		/// <summary>
		/// FDialogHandle is updated locally in both cases. IsDlgMsg feeds messages to
		/// IsDialogMessage for this window while it is nonzero.
		/// </summary>
		internal void SetDialogHandle([Vcl.Windows.HWND] uint Value) {
			if (!FHandleCreated) Vcl.Forms.Unit.SendMessage(Handle, 45105u, 0, (int)Value);
			FDialogHandle = Value;
		}

		/// <summary>
		/// Ignored once CreateHandle has made the window, and when the value is unchanged. The
		/// CheckIniChange hook is removed while Handle still returns the old window and added again
		/// only for a nonzero new one, so assigning 0 just detaches.
		/// </summary>
		internal void SetHandle([Vcl.Windows.HWND] uint Value) {
			if (!FHandleCreated && Value != Handle) {
				if (Handle != 0) UnhookMainWindow(CheckIniChange);
				if (FResources == null) FResources = new TApplicationResources();
				FResources!.FHandle = Value;
				if (Value != 0) HookMainWindow(CheckIniChange);
			}
		}

		/// <summary>
		/// Acts only when the text changes, with null and empty treated as equal. With an OnHint
		/// handler that handler is called. Otherwise a THintAction carrying the text is executed,
		/// and the action is freed even if Execute throws.
		/// </summary>
		internal void SetHint(string? Value) {
			if (String.Compare(FHint ?? String.Empty, Value ?? String.Empty, StringComparison.Ordinal) != 0) {
				FHint = Value;
				if (FOnHint != null) FOnHint(this); else
				{
					Vcl.StdActns.THintAction LAction;
					LAction = new Vcl.StdActns.THintAction(this);
					LAction.Hint = Value;
					try { ((Vcl.ActnList.TCustomAction)LAction).Execute();} finally { LAction.Free();}
				}
			}
		}

		/// <summary>
		/// An existing hint window takes the new colour at once. Windows created later get it in
		/// SetShowHint, and ActivateHint copies it into the hint info.
		/// </summary>
		internal void SetHintColor(Vcl.Graphics.TColor Value) {
			if (FHintColor != Value) {
				FHintColor = Value;
				if (FHintWindow != null) FHintWindow.Color = FHintColor;
			}
		}

		/// <summary>
		/// Copies Value into the existing Icon through Assign, so the Icon object itself is kept.
		/// </summary>
		internal void SetIcon(Vcl.Graphics.TIcon Value) {

			Icon.Assign(Value);

		}

		/// <summary>
		/// Turning hints on creates a window from HintWindowClass when that class is set. Turning
		/// them off frees the window and clears the field.
		/// </summary>
		internal void SetShowHint(bool Value) {
			if (FShowHint != Value) {
				FShowHint = Value;
				if (FShowHint) {
					if (Vcl.Forms.Unit.HintWindowClass != null) {
						FHintWindow = Vcl.Forms.Unit.HintWindowClass.__n44d8890f883820620ec58307(this) as Vcl.Controls.THintWindow;
						FHintWindow!.Color = FHintColor;
					}
				} else {
					FHintWindow!.Free();
					FHintWindow = null;
				}
			}
		}

		/// <summary>
		/// Before the window exists the value is only stored for CreateHandle. Afterwards the
		/// window text is written when it differs from the current text or while FTitle is still
		/// non-empty, and FTitle is emptied so GetTitle keeps reading the window.
		/// </summary>
		internal void SetTitle(string Value) {
			if (FHandleCreated) {
				if ((String.Compare(GetTitle() ?? String.Empty, Value ?? String.Empty, StringComparison.Ordinal) != 0) || (String.Compare(FTitle ?? String.Empty, String.Empty, StringComparison.Ordinal) != 0)) {
					Vcl.Windows.Unit.SetWindowText(Handle, Value);
					FTitle = String.Empty;
				}
			} else FTitle = Value;
		}

		/// <summary>
		/// Result goes through a local so the handler can change it by ref and the change is
		/// written back into the message. Without a handler the message is left untouched.
		/// </summary>
		internal void SettingChange(ref Vcl.Messages.TWMSettingChange Message) {
			int LResult;
			if (FOnSettingChange != null) {
				LResult = Message.Result;
				FOnSettingChange(this, Message.Flag, Message.Section, ref LResult);
				Message.Result = LResult;
			}
		}

		/// <summary>
		/// Value is in milliseconds. A thread timer with no window is created, so its id is the
		/// only handle kept. If SetTimer fails (returns 0), the hint is cancelled instead of
		/// waiting forever.
		/// </summary>
		internal void StartHintTimer(int Value, TTimerMode TimerMode) {
			StopHintTimer();
			FTimerHandle = (ushort)Vcl.Windows.Unit.SetTimer(0, 0, (uint)Value, Unit.HintTimerDelegate);
			FTimerMode = TimerMode;
			if (FTimerHandle == 0) CancelHint();
		}

		/// <summary>
		/// Safe to call with no timer running; the handle is reset to 0 so a later StartHintTimer
		/// does not kill a stale id.
		/// </summary>
		internal void StopHintTimer() {
			if (FTimerHandle != 0) {
				Vcl.Windows.Unit.KillTimer(0, FTimerHandle);
				FTimerHandle = 0;
			}
		}

		/// <summary>
		/// Result is zeroed first. The first hook that returns true ends processing with the Result
		/// it left. Otherwise CheckIniChange runs and the switch handles the message, with unlisted
		/// messages going to DefWindowProc. Any exception is stored as the current exception
		/// object, reported through HandleException and cleared, so none leaves the window
		/// procedure.
		/// </summary>
		internal void WndProc(ref Vcl.Messages.TMessage Message) {
			int I;
			try {
				Message.Result = 0;
				for (I = 0; I <= FWindowHooks!.Count - 1; I++) {
					if ((FWindowHooks[I] as TWindowHook)!(ref Message)) {
						Elrevia.Delphi.System.Unit.FExceptObject = null;
						return;
					}
				}
				CheckIniChange(ref Message);
				switch (Message.Msg) {
					case Elrevia.Vcl.Messages.Unit.WM_SYSCOMMAND:
						// The low four bits of wParam are used by the system, so masking with
						// 65520 leaves the command. Minimize and restore go through Minimize and
						// Restore so forms and events take part.
						switch (Message.WParam & 65520) {
							case 61472/*SC_MINIMIZE*/:
								Minimize();
								break;
							case 61728/*SC_RESTORE*/:
								Restore();
								break;
							default:
								DefaultHandler(this, ref Message);
								break;
						}
						break;
					// WM_CLOSE closes the main form instead of the window. With no main form the
					// request is ignored.
					case Elrevia.Vcl.Messages.Unit.WM_CLOSE: if (MainForm != null) MainForm.Close(); break;
					case Elrevia.Vcl.Messages.Unit.WM_PAINT: if ((int)Vcl.Windows.Unit.IsIconic(Handle) != 0) PaintIcon(this); else DefaultHandler(this, ref Message); break;
					// The erase is handed to DefWindowProc as WM_ICONERASEBKGND.
					case Elrevia.Vcl.Messages.Unit.WM_ERASEBKGND: Message.Msg = Elrevia.Vcl.Messages.Unit.WM_ICONERASEBKGND; DefaultHandler(this, ref Message); break;
					case Elrevia.Vcl.Messages.Unit.WM_QUERYDRAGICON: Message.Result = (int)GetIconHandle(); break;
					// 45082 is posted so the focus hand-off happens from the queue after this
					// focus change. Its case below passes focus to the top-most window.
					case Elrevia.Vcl.Messages.Unit.WM_SETFOCUS:
						Vcl.Windows.Unit.PostMessage(Handle, 45082u, 0, 0);
						DefaultHandler(this, ref Message);
						break;
					// FActive follows the activation flag, and top-most windows are restored or
					// normalised at once. OnActivate and OnDeactivate fire later, through the
					// posted 45056 and 45057.
					case Elrevia.Vcl.Messages.Unit.WM_ACTIVATEAPP:
						DefaultHandler(this, ref Message);
						Vcl.Messages.TWMActivateApp LActivateApp = new Vcl.Messages.TWMActivateApp(Message);
						FActive = (int)LActivateApp.Active != 0;
						if ((int)LActivateApp.Active != 0) {
							RestoreTopMosts();
							Vcl.Windows.Unit.PostMessage(Handle, 45056u, 0, 0);
						} else {
							NormalizeTopMosts();
							Vcl.Windows.Unit.PostMessage(Handle, 45057u, 0, 0);
						}
						break;
					// On enable, unless DisablingWindows is set, top-mosts are restored and
					// earlier disabled windows re-enabled before default handling. On disable the
					// default runs first. Other task windows are disabled only when FWindowList is
					// null, so a second disable cannot overwrite the list still needed for
					// re-enabling.
					case Elrevia.Vcl.Messages.Unit.WM_ENABLE:
						Vcl.Messages.TWMEnable LEnable = new Vcl.Messages.TWMEnable(Message);
						if ((int)LEnable.Enabled != 0) {
							if (!Vcl.Forms.Unit.DisablingWindows) {
								RestoreTopMosts();
								if (FWindowList != null) {
									Vcl.Forms.Unit.EnableTaskWindows(FWindowList);
									FWindowList = null;
								}
							}
							DefaultHandler(this, ref Message);
						} else {
							DefaultHandler(this, ref Message);
							if (FWindowList == null) FWindowList = Vcl.Forms.Unit.DisableTaskWindows(Handle);
							NormalizeAllTopMosts();
						}
						break;
					// These seven messages are forwarded to the window given in LParam with 48128
					// added to their number, and its reply becomes the result.
					case 306: case 307: case 308: case 309: case 310: case 311: case 312:
						Message.Result = Vcl.Forms.Unit.SendMessage((uint)Message.LParam, (uint)(48128 + Message.Msg), Message.WParam, Message.LParam);
						break;
					case Elrevia.Vcl.Messages.Unit.WM_ENDSESSION:
						Vcl.Messages.TWMEndSession LEndSession = new Vcl.Messages.TWMEndSession(Message);
						// Only a session that really ends (EndSession nonzero) sets FTerminate.
						if ((int)LEndSession.EndSession == 0) break;
						FTerminate = true;
						break;
					case 17/*WM_QUERYOPEN*/:
						// Returning 1 allows the minimised window to be opened.
						Message.Result = 1; break;
					case Elrevia.Vcl.Messages.Unit.WM_HELP:
					// Posted by InvokeHelp when the window is not its own; it re-enters InvokeHelp
					// with WParam as command and LParam as data.
					case 45087:
						InvokeHelp((ushort)Message.WParam, Message.LParam);
						break;
					// CheckIniChange has already run for this message above. Here the mouse
					// settings and OnSettingChange are updated before default handling.
					case Elrevia.Vcl.Messages.Unit.WM_SETTINGCHANGE:
						Vcl.Controls.Unit.Mouse.SettingChanged(Message.WParam);
						Vcl.Messages.TWMSettingChange LSettingChange = new Vcl.Messages.TWMSettingChange(Message);
						SettingChange(ref LSettingChange);
						DefaultHandler(this, ref Message);
						break;
					case Elrevia.Vcl.Messages.Unit.WM_FONTCHANGE:
						Vcl.Forms.Unit.Screen.ResetFonts();
						DefaultHandler(this, ref Message);
						break;
					case Elrevia.Vcl.Messages.Unit.WM_NULL:
						// Posted by WakeMainThread, so queued synchronise calls run on this
						// thread.
						Vcl.Classes.Unit.CheckSynchronize(0);
						break;
					case Elrevia.Vcl.Messages.Unit.WM_THEMECHANGED: if (Vcl.Themes.Unit.ThemeServices().ThemesEnabled) Vcl.Themes.Unit.ThemeServices().ApplyThemeChange();
						break;
					// The key message is rebuilt as TWMKey, and Result 1 reports that a shortcut
					// handled it.
					case 45078:
						Vcl.Messages.TWMKey LKey = new Vcl.Messages.TWMKey(Message);
						if (IsShortCut(ref LKey)) Message.Result = 1;
						break;
					// Runs a system command on the main form only when its window exists and is
					// enabled and visible. Focus moves to the main form for the call and is
					// restored afterwards, with FocusMessages off in between, and Result becomes
					// 1. Otherwise Result stays 0.
					case 45079:
						if (MainForm != null) {
							TForm LMainForm = MainForm;
							if ((LMainForm.Handle != 0) && ((int)Vcl.Windows.Unit.IsWindowEnabled(LMainForm.Handle) != 0) && ((int)Vcl.Windows.Unit.IsWindowVisible(LMainForm.Handle) != 0)) {
								Vcl.Forms.Unit.FocusMessages = false;
								uint LFocusHandle = Vcl.Windows.Unit.GetFocus();
								Vcl.Windows.Unit.SetFocus(LMainForm.Handle);
								LMainForm.Perform(274u/*WM_SYSCOMMAND*/, Message.WParam, Message.LParam);
								Vcl.Windows.Unit.SetFocus(LFocusHandle);
								Vcl.Forms.Unit.FocusMessages = true;
								Message.Result = 1;
							}
						}
						break;
					case 45056:
						if (FOnActivate != null) FOnActivate(this);
						break;
					case 45057:
						if (FOnDeactivate != null) FOnDeactivate(this);
						break;
					case 45082:
						// Only when the window is not minimised and itself holds focus does focus
						// move to the top-most window, if one is found.
						if (((int)Vcl.Windows.Unit.IsIconic(Handle) == 0) && (Vcl.Windows.Unit.GetFocus() == Handle)) {
							uint LTopWindow = Vcl.Forms.Unit.FindTopMostWindow(0);
							if (LTopWindow != 0) Vcl.Windows.Unit.SetFocus(LTopWindow);
						}
						break;
					case 45105:
						// WParam 1 reads the dialog handle into Result; any other WParam stores
						// LParam. This pairs with GetDialogHandle and SetDialogHandle.
						if (Message.WParam == 1) Message.Result = (int)FDialogHandle; else FDialogHandle = (uint)Message.LParam;
						break;

					default: DefaultHandler(this, ref Message); break;
				}
			} catch (Exception ex) {
				// A thrown non-Exception object arrives wrapped in RuntimeWrappedException. The
				// wrapped object is stored so HandleException reports the original.
				object LException = ex is RuntimeWrappedException wrappedEx ? wrappedEx.WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = LException;
				HandleException(this);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
		}

		/// <summary>
		/// Shows the application window when any visible form qualifies and hides it otherwise,
		/// stopping at the first match. A form qualifies when it has no parent window, has an
		/// allocated handle, or is not a child of its ParentWindow. Nothing happens while Handle is
		/// 0.
		/// </summary>
		internal void UpdateVisible() {
			int I;
			if (Handle != 0) {
				int _stop9 = (Vcl.Forms.Unit.Screen.FormCount - 1);
				for (I = 0; I <= _stop9; I++) {
					TForm AForm;
					AForm = Vcl.Forms.Unit.Screen.get_Forms(I);
					if (AForm.Visible) if (AForm.ParentWindow == 0 || AForm.HandleAllocated() || ((int)Vcl.Windows.Unit.IsChild(AForm.Handle, AForm.ParentWindow) == 0)) {
						SetAppVisible(this, true);
						return;
					}
				}
				SetAppVisible(this, false);
			}
		}

		/// <summary>
		/// Fetches the help system once and caches it in FHelpSystem. Later calls reuse it, and
		/// false means none is available.
		/// </summary>
		internal bool ValidateHelpSystem() {
			bool result = false;
			if (FHelpSystem == null) Vcl.HelpIntfs.Unit.GetHelpSystem(out FHelpSystem);
			if (FHelpSystem != null) result = true;
			return result;
		}

		/// <summary>
		/// Installed by HookSynchronizeWakeup. The posted WM_NULL makes WndProc call
		/// CheckSynchronize, and it also ends a WaitMessage in Idle.
		/// </summary>
		internal void WakeMainThread(Object Sender) {
			Vcl.Windows.Unit.PostMessage(Handle, Elrevia.Vcl.Messages.Unit.WM_NULL, 0, 0);
		}

		/// <summary>
		/// Runs when ProcessMessage found nothing. Mouse tracking comes first, the hint is
		/// cancelled when hints are on and nothing is under the cursor, and Application.Hint takes
		/// the long hint of that control, so OnHint fires only on change. OnIdle may set Done to
		/// false to be called again without waiting.
		/// </summary>
		protected internal void Idle(Vcl.Windows.tagMSG Msg) {
			Vcl.Controls.TControl CurrentHintControl;
			bool Done;
			CurrentHintControl = DoMouseIdle();
			if (FShowHint && (FMouseControl == null)) CancelHint();
			Vcl.Forms.Unit.Application.Hint = Vcl.Controls.Unit.GetLongHint(Vcl.Forms.Unit.GetHint(CurrentHintControl));
			Done = true;
			try {
				if (FOnIdle != null) FOnIdle(this, ref Done);
				// With ActionUpdateDelay at 0 or below, actions update on every idle pass.
				// Otherwise a timer is created only when none is pending, and actions update at
				// once if SetTimer fails. For example, a delay of 100 asks SetTimer for 100 ms
				// with IdleTimerProc as callback.
				if (Done) if (FActionUpdateDelay <= 0) DoActionIdle(); else if (Vcl.Forms.Unit.IdleTimerHandle == 0) {
					Vcl.Forms.Unit.IdleTimerDelegate = new Vcl.Windows.TFNTimerProc(Vcl.Forms.Unit.IdleTimerProc);
					Vcl.Forms.Unit.IdleTimerHandle = (int)Vcl.Windows.Unit.SetTimer(0, 0, (uint)FActionUpdateDelay, Vcl.Forms.Unit.IdleTimerDelegate);
					if (Vcl.Forms.Unit.IdleTimerHandle == 0) DoActionIdle();
				}
			} catch (Exception ex) {
				object LException = ex is RuntimeWrappedException wrappedEx ? wrappedEx.WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = LException;
				HandleException(this);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			// On the main thread, synchronise work reported by CheckSynchronize keeps the loop
			// from sleeping. WaitMessage blocks until the next message only when Done is still
			// true.
			if (Equals(System.Threading.Thread.CurrentThread, Elrevia.Delphi.System.Unit.MainThread()) && Vcl.Classes.Unit.CheckSynchronize(0)) Done = false;
			if (Done) Vcl.Windows.Unit.WaitMessage();

		}

		/// <summary>
		/// The global exception hooks are cleared only while they still point at this instance's
		/// HandleException and ShowException, so handlers set by others stay. Popup owners are
		/// freed before base.Dispose; the popup-control window, help system reference, hook list
		/// and top-most list are released after it.
		/// </summary>
		public new virtual void Dispose() {
			if (!Disposed_) {
				UnhookSynchronizeWakeup();
				if ((Vcl.Classes.Unit.ApplicationHandleException != null) && (Vcl.Classes.Unit.DelegatesEqual(Vcl.Classes.Unit.ApplicationHandleException as Delegate, new NotifyProc(HandleException) as Delegate))) Vcl.Classes.Unit.ApplicationHandleException = null;
				if ((Vcl.Classes.Unit.ApplicationShowException != null) && (Vcl.Classes.Unit.DelegatesEqual(Vcl.Classes.Unit.ApplicationShowException as Delegate, new ExceptionProc(ShowException) as Delegate))) Vcl.Classes.Unit.ApplicationShowException = null;
				FActive = false;
				// FreeAndNil takes a ref object, so each list goes through a local and the nulled
				// value is written back.
				object LPopupOwners = FPopupOwners;
				Vcl.SysUtils.Unit.FreeAndNil(ref LPopupOwners);
				FPopupOwners = LPopupOwners as Vcl.Classes.TList;
				base.Dispose();
				if (FPopupControlWnd != 0) Vcl.WinUtils.Unit.DeallocateHWnd(FPopupControlWnd);
				if (FHelpSystem != null) FHelpSystem = null;
				object LWindowHooks = FWindowHooks;
				Vcl.SysUtils.Unit.FreeAndNil(ref LWindowHooks);
				FWindowHooks = LWindowHooks as Vcl.Classes.TList;
				object LTopMostList = FTopMostList;
				Vcl.SysUtils.Unit.FreeAndNil(ref LTopMostList);
				FTopMostList = LTopMostList as Vcl.Classes.TList;
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Returns the existing ID when the form is found before the first free slot. Otherwise the
		/// form takes the next ID in that free slot, or in a new slot appended at the end. Example:
		/// slots [A:0, free:-1, C:2] with FCurrentPopupID 3 put D into slot 1 with ID 3, and
		/// FCurrentPopupID becomes 4.
		/// </summary>
		public int AddPopupForm(TCustomForm APopupForm) {
			int result;
			int I;
			I = 0;
			while (I < (FPopupForms != null ? FPopupForms.Length : 0)) {
				if (Equals(FPopupForms![I].Form, APopupForm)) return FPopupForms[I].FormID;
				if (FPopupForms[I].FormID == -1) break;
				I++;
			}
			result = FCurrentPopupID;
			FCurrentPopupID++;
			if (I >= (FPopupForms != null ? FPopupForms.Length : 0)) {
				I = FPopupForms != null ? FPopupForms.Length : 0;
				Array.Resize(ref FPopupForms, I + 1);
			}
			FPopupForms![I].FormID = result;
			FPopupForms![I].Form = APopupForm;
			// WasPopup records whether the form had an internal popup parent window.
			// PopupControlProc uses it to choose between recreating the form and only creating its
			// handle.
			FPopupForms![I].WasPopup = APopupForm.FInternalPopupParentWnd != 0;
			return result;
		}

		/// <summary>
		/// Considers only keyboard messages. Without capture, the target is the main form for its
		/// client window, else the nearest ancestor that is a known control, or the message window
		/// itself. The message is sent there with 48128 added, and a nonzero reply means it was
		/// consumed. With capture, only a capture window from this module's instance is sent it.
		/// </summary>
		public bool IsKeyMsg(ref Vcl.Windows.tagMSG Msg) {
			uint M;
			bool result = false;
			if ((Msg.message >= Elrevia.Vcl.Messages.Unit.WM_KEYFIRST) && (Msg.message <= Elrevia.Vcl.Messages.Unit.WM_KEYLAST)) {
				M = Vcl.Windows.Unit.GetCapture();
				if (M == 0) {
					M = Msg.hwnd;
					if ((MainForm != null) && (M == MainForm.ClientHandle)) M = MainForm.Handle; else {
						while ((Vcl.Controls.Unit.FindControl(M) == null) && (M != 0)) M = Vcl.Windows.Unit.GetParent(M);
						if (M == 0) M = Msg.hwnd;
					}
					if (Vcl.Forms.Unit.SendMessage(M, 48128u + Msg.message, Msg.wParam, Msg.lParam) != 0) result = true;

				} else if ((Vcl.Windows.Unit.GetWindowLong(M, -6/*GWL_HINSTANCE*/) == Vcl.WinUtils.Unit.HInstance()) && (Vcl.Forms.Unit.SendMessage(M, 48128u + Msg.message, Msg.wParam, Msg.lParam) != 0)) result = true;
			}
			return result;
		}

		/// <summary>
		/// While FDialogHandle is nonzero, IsDialogMessage on that window decides whether the
		/// message is consumed.
		/// </summary>
		public bool IsDlgMsg(ref Vcl.Windows.tagMSG Msg) {
			bool result = false;
			if (FDialogHandle != 0) result =
				(int)Vcl.Windows.Unit.IsDialogMessage(FDialogHandle, ref Msg) != 0;
			return result;
		}

		/// <summary>
		/// Cancels the hint when the hint window reports that this message should end it. It
		/// returns false, so the message is still dispatched.
		/// </summary>
		public bool IsHintMsg(ref Vcl.Windows.tagMSG Msg) {
			bool result = false;
			if ((FHintWindow != null) && FHintWindow.IsHintMsg(ref Msg)) CancelHint();
			return result;
		}

		/// <summary>
		/// Applies only when the main form is an MDI frame and the active form is an MDI child. The
		/// system accelerators are then translated against the frame's client window.
		/// </summary>
		public bool IsMDIMsg(ref Vcl.Windows.tagMSG Msg) {
			bool result = false;
			if (MainForm != null && MainForm.FormStyle == TFormStyle.fsMDIForm && (Vcl.Forms.Unit.Screen.ActiveForm != null && Vcl.Forms.Unit.Screen.ActiveForm.FormStyle == TFormStyle.fsMDIChild)) result = (int)Vcl.Windows.Unit.TranslateMDISysAccel(MainForm.ClientHandle, ref Msg) != 0;
			return result;
		}

		/// <summary>
		/// Skipped during mouse capture. The message goes to PreProcessMessage of the main form for
		/// its client window, or of the nearest window up the parent chain that is a known control.
		/// A window with no such ancestor gives false.
		/// </summary>
		public bool IsPreProcessMessage(ref Vcl.Windows.tagMSG Msg) {
			uint M;
			Vcl.Controls.TWinControl? AWinControl;
			bool result = false;
			M = Vcl.Windows.Unit.GetCapture();
			if (M == 0) {
				M = Msg.hwnd;
				if (MainForm != null && (M == MainForm.ClientHandle)) AWinControl = MainForm; else {
					AWinControl = Vcl.Controls.Unit.FindControl(M);
					if (AWinControl == null) do {
						M = Vcl.Windows.Unit.GetParent(M);
						if (M == 0) break;
						AWinControl = Vcl.Controls.Unit.FindControl(M);
					} while (AWinControl == null);
				}
				if (AWinControl != null) result = AWinControl.PreProcessMessage(ref Msg);
			}
			return result;
		}

		/// <summary>
		/// OnShortCut is asked first. The main form is tried only when the handler did not claim
		/// the key and the main form's window is enabled.
		/// </summary>
		public bool IsShortCut(ref Vcl.Messages.TWMKey Message) {
			bool result = false;
			if (FOnShortCut != null) FOnShortCut(ref Message, ref result);
			result = result || ((MainForm != null) && ((int)Vcl.Windows.Unit.IsWindowEnabled(MainForm.Handle) != 0) && MainForm.IsShortCut(ref Message));
			return result;
		}

		/// <summary>
		/// Example: an unhandled, enabled TCustomAction with DisableIfNoHandler and no OnExecute
		/// ends up disabled; with OnExecute set it stays enabled. The result is still false in both
		/// cases.
		/// </summary>
		public bool DispatchAction(bool Execute, Vcl.Classes.TBasicAction Action) {
			bool result;
			result = DispatchActionCall(Execute, Action);
			if ((!result) && (Action is Vcl.ActnList.TCustomAction) && ((Action as Vcl.ActnList.TCustomAction)!.Enabled) && ((Action as Vcl.ActnList.TCustomAction)!.DisableIfNoHandler)) (Action as Vcl.ActnList.TCustomAction)!.Enabled = (Action.get_OnExecute() != null);
			return result;
		}

		public bool DispatchAction(bool Execute, Vcl.Classes.TBasicAction Action, bool EnabledCheck) {
			// With EnabledCheck false, the Enabled adjustment in the other overload is skipped.
			if (EnabledCheck) return DispatchAction(Execute, Action); else return DispatchActionCall(Execute, Action);
		}

		/// <summary>
		/// Shows the hint for FHintControl only when hints are on, this task is in the foreground
		/// and the control under CursorPos still maps to FHintControl. The hint info is filled with
		/// defaults, offered to the control by message and then to OnShowHint, and either may edit
		/// it or veto it. Success places and shows the window, installs hint hooks and starts a
		/// reshow or hide timer.
		/// </summary>
		public void ActivateHint(Vcl.Types.TPoint CursorPos) {
			Vcl.Controls.TCMHintInfo LMessage;
			int LHintTextWidth;
			Vcl.Controls.THintInfo LInfo = default;
			FHintActive = false;
			if (FShowHint && (FHintControl != null) && Vcl.Forms.Unit.ForegroundTask() && Equals(FHintControl, Vcl.Forms.Unit.GetHintControl(Vcl.Controls.Unit.FindDragTarget(CursorPos, true)))) {
				LInfo.HintControl = FHintControl;
				LInfo.HintPos = CursorPos;
				// The hint sits one cursor height (SM_CYCURSOR) below the cursor position.
				LInfo.HintPos.Y = LInfo.HintPos.Y + GetCursorHeight();
				LInfo.HintMaxWidth = Vcl.Forms.Unit.Screen.Width;
				LInfo.HintColor = FHintColor;
				LInfo.CursorRect = FHintControl.BoundsRect;
				Vcl.Types.TPoint LCtlOrigin = FHintControl.ClientOrigin;
				Vcl.Types.TPoint LParentOrigin = new Vcl.Types.TPoint { X = 0, Y = 0 };
				if (FHintControl.Parent != null) LParentOrigin = FHintControl.Parent.ClientOrigin; else
				if ((FHintControl is Vcl.Controls.TWinControl) && ((FHintControl as Vcl.Controls.TWinControl)!.ParentWindow != 0)) Vcl.Windows.Unit.ClientToScreen((FHintControl as Vcl.Controls.TWinControl)!.ParentWindow, ref LParentOrigin);
				// Moves BoundsRect from parent client coordinates into the control's own. Example:
				// bounds (10,20,110,40), parent origin (100,100) and control origin (110,120) give
				// an offset of (-10,-20), so the rect becomes (0,0,100,20).
				Vcl.Types.Unit.OffsetRect(ref LInfo.CursorRect, LParentOrigin.X - LCtlOrigin.X, LParentOrigin.Y - LCtlOrigin.Y);
				LInfo.CursorPos = FHintControl.ScreenToClient(CursorPos);
				LInfo.HintStr = Vcl.Controls.Unit.GetShortHint(Vcl.Forms.Unit.GetHint(FHintControl));
				LInfo.ReshowTimeout = 0;
				LInfo.HideTimeout = FHintHidePause;
				LInfo.HintWindowClass = Vcl.Forms.Unit.HintWindowClass;
				LInfo.HintData = null;
				LMessage = new Vcl.Controls.TCMHintInfo();
				LMessage.HintInfo = LInfo;
				// A reply of 0 keeps the hint and anything else suppresses it. The control may
				// also have edited HintInfo, which is copied back.
				bool LIsEqual = FHintControl.Perform(45360u, (Vcl.Controls.TCMObjectMsg)LMessage) == 0;
				LInfo = LMessage.HintInfo;
				if (LIsEqual && FOnShowHint != null) FOnShowHint(ref LInfo.HintStr, ref LIsEqual, ref LInfo);
				FHintActive = LIsEqual && (FHintControl != null);
				// Empty hint text shows no window and falls through to the code at the end.
				if (FHintActive && (String.Compare(LInfo.HintStr ?? String.Empty, String.Empty, StringComparison.Ordinal) != 0)) {
					CreateHintWindow(this, LInfo.HintWindowClass);
					FHintWindow!.BiDiMode = FHintControl!.BiDiMode;
					Vcl.Types.TRect LHintRect = FHintWindow!.CalcHintRect(LInfo.HintMaxWidth, LInfo.HintStr!, LInfo.HintData);
					Vcl.Types.Unit.OffsetRect(ref LHintRect, LInfo.HintPos.X, LInfo.HintPos.Y);
					if (FHintWindow.UseRightToLeftAlignment()) {
						// In right-to-left mode the rect shifts left by the widest line plus 5
						// pixels. Example: a widest line of 80 moves both Left and Right by 85.
						LHintTextWidth = GetHintTextWidth(this, LInfo.HintStr) + 5;
						LHintRect.Left = LHintRect.Left - LHintTextWidth;
						LHintRect.Right = LHintRect.Right - LHintTextWidth;
					}
					// Stored in screen coordinates for HintMouseMessage to test the cursor
					// against.
					FHintCursorRect.TopLeft = FHintControl.ClientToScreen(LInfo.CursorRect.TopLeft);
					FHintCursorRect.BottomRight = FHintControl.ClientToScreen(LInfo.CursorRect.BottomRight);
					FHintWindow!.Color = LInfo.HintColor;
					FHintWindow.ActivateHintData(LHintRect, LInfo.HintStr!, LInfo.HintData);
					Vcl.Forms.Unit.HookHintHooks();
					// A positive ReshowTimeout schedules a reshow. Otherwise the hint hides after
					// HideTimeout, which is FHintHidePause unless the control or the handler
					// changed it.
					if (LInfo.ReshowTimeout > 0) StartHintTimer(LInfo.ReshowTimeout, TTimerMode.tmShow); else StartHintTimer(LInfo.HideTimeout, TTimerMode.tmHide);
					return;
				}
			}
			// When the first check failed, LInfo is still default, so ReshowTimeout is 0 and the
			// hint is cancelled.
			if (LInfo.ReshowTimeout > 0) StartHintTimer(LInfo.ReshowTimeout, TTimerMode.tmShow); else CancelHint();
		}

		/// <summary>
		/// Activates the application window's last active popup when that is a different, visible,
		/// enabled window. Otherwise nothing changes.
		/// </summary>
		public void BringToFront() {
			uint LHandle;
			if (Handle != 0) {
				LHandle = Vcl.Windows.Unit.GetLastActivePopup(Handle);
				if ((LHandle != 0) && (LHandle != Handle) && ((int)Vcl.Windows.Unit.IsWindowVisible(LHandle) != 0) && ((int)Vcl.Windows.Unit.IsWindowEnabled(LHandle) != 0)) Vcl.Windows.Unit.SetForegroundWindow(LHandle);
			}
		}

		/// <summary>
		/// Clears every cached reference to Control held here and in Screen, then lets Screen
		/// recompute its last active form. Clearing the active custom form also clears the active
		/// form.
		/// </summary>
		public void ControlDestroyed(Vcl.Controls.TControl? Control) {
			if (Equals(FMainForm, Control)) FMainForm = null;
			if (Equals(FMouseControl, Control)) FMouseControl = null;
			if (Equals(Vcl.Forms.Unit.Screen.FActiveControl, Control)) Vcl.Forms.Unit.Screen.FActiveControl = null;
			if (Equals(Vcl.Forms.Unit.Screen.FActiveCustomForm, Control)) {
				Vcl.Forms.Unit.Screen.FActiveCustomForm = null;
				Vcl.Forms.Unit.Screen.FActiveForm = null;
			}
			if (Equals(Vcl.Forms.Unit.Screen.FFocusedForm, Control)) Vcl.Forms.Unit.Screen.FFocusedForm = null;
			if (Equals(FHintControl, Control)) FHintControl = null;
			Vcl.Forms.Unit.Screen.UpdateLastActive();
		}

		/// <summary>
		/// Does nothing without a hint control. Otherwise it hides the window, clears the control
		/// and active flag, removes hint hooks and stops the timer.
		/// </summary>
		public void CancelHint() {
			if (FHintControl != null) {
				HideHint();
				FHintControl = null;
				FHintActive = false;
				Vcl.Forms.Unit.UnhookHintHooks();
				StopHintTimer();
			}
		}

		/// <summary>
		/// Instantiates InstanceClass with the application as owner when it is a control, data
		/// module or frame class; any other class leaves Reference null. The first TForm gets its
		/// window created at once and becomes MainForm, and later forms never replace it.
		/// </summary>
		public void CreateForm([Elrevia.Delphi.System.TAliasType(typeof(Vcl.Classes.TComponentClass))] Elrevia.Delphi.System.TMetaClass InstanceClass, ref object? Reference) {
			Component? Instance;
			Instance = null;
			if (Elrevia.Delphi.System.TObjectHelper.InheritsFrom(InstanceClass, Vcl.Controls.TControl.TControlClass.Instance)) Instance = ((InstanceClass as object as Vcl.Controls.TControl.TControlClass)!).__n44d8890f883820620ec58307(this) as Vcl.Controls.TControl; else if (Elrevia.Delphi.System.TObjectHelper.InheritsFrom(InstanceClass, Vcl.Classes.TDataModule.MetaTDataModule.Instance)) Instance = ((InstanceClass as object as Vcl.Classes.TDataModule.MetaTDataModule)!).__n44d8890f883820620ec58307(this) as Vcl.Classes.TDataModule; else if (Elrevia.Delphi.System.TObjectHelper.InheritsFrom(InstanceClass, TCustomFrame.MetaTCustomFrame.Instance)) Instance = ((InstanceClass as object as TCustomFrame.MetaTCustomFrame)!).__n44d8890f883820620ec58307(this) as TCustomFrame;
			Reference = Instance as object;
			if ((FMainForm == null) && (Instance is TForm)) {
				(Instance as TForm)!.HandleNeeded(); FMainForm = Instance as TForm;
			}
		}

		public void CreateHandle() {
			uint SysMenu;
			Vcl.Windows.TWndClassInfo Foo;
			Vcl.Windows.tagWNDCLASS TempClass;
			// Skipped once the window exists or in a console program.
			if (!FHandleCreated && !Elrevia.Delphi.System.Unit.IsConsole) {
				if (FResources == null) FResources = new TApplicationResources();
				FResources!.FObjectInstance = Vcl.WinUtils.Unit.MakeObjectInstance(new Vcl.WinUtils.TWndMethod(WndProc));
				TempClass = new Vcl.Windows.tagWNDCLASS();
				TempClass.lpfnWndProc = new Vcl.Windows.TFNWndProc(Vcl.Forms.Unit.DefWindowProc);
				TempClass.lpszMenuName = String.Empty;
				TempClass.lpszClassName = "TApplication";
				// The class is registered only when it is not already known for this instance. Its
				// procedure is DefWindowProc, and a failed registration throws EOutOfResources.
				if ((int)Vcl.Windows.Unit.GetClassInfo(Vcl.WinUtils.Unit.HInstance(), TempClass.lpszClassName, out Foo) == 0) {
					TempClass.hInstance = Vcl.WinUtils.Unit.HInstance();
					if (Vcl.Windows.Unit.RegisterClass(ref TempClass) == 0) throw new Vcl.Classes.EOutOfResources(Elrevia.Delphi.System.Unit.LoadResString(typeof(Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SWindowClass"));
				}
				// The window starts at the screen centre with zero size, with FTitle as its
				// caption.
				FResources!.FHandle = Vcl.Windows.Unit.CreateWindow(TempClass.lpszClassName, FTitle, 2227830784u/*WS_POPUP | WS_CLIPSIBLINGS | WS_CAPTION | WS_SYSMENU | WS_MINIMIZEBOX*/, Vcl.MultiMon.Unit.GetSystemMetrics(0/*SM_CXSCREEN*/) / 2, Vcl.MultiMon.Unit.GetSystemMetrics(1/*SM_CYSCREEN*/) / 2, 0, 0, 0, 0, Vcl.WinUtils.Unit.HInstance(), IntPtr.Zero);
				FTitle = String.Empty;
				FHandleCreated = true;
				// Setting GWL_WNDPROC routes all later messages to WndProc through the object
				// instance.
				Vcl.Windows.Unit.SetWindowLong(Handle, -4/*GWL_WNDPROC*/, FResources!.FObjectInstance);
				if (Vcl.Controls.Unit.NewStyleControls) {
					Vcl.Forms.Unit.SendMessage(Handle, 128u/*WM_SETICON*/, 1, (int)GetIconHandle());
					Vcl.Windows.Unit.SetClassLong(Handle, -14/*GCL_HICON*/, (int)GetIconHandle());
				}
				// Maximize and Size are always removed from the system menu, and Move is removed
				// too with new-style controls.
				SysMenu = Vcl.Windows.Unit.GetSystemMenu(Handle, (Elrevia.Delphi.System.LongBool)0);
				Vcl.Windows.Unit.DeleteMenu(SysMenu, 61488u/*SC_MAXIMIZE*/, 0u/*MF_BYCOMMAND*/);
				Vcl.Windows.Unit.DeleteMenu(SysMenu, 61440u/*SC_SIZE*/, 0u/*MF_BYCOMMAND*/);
				if (Vcl.Controls.Unit.NewStyleControls) Vcl.Windows.Unit.DeleteMenu(SysMenu, 61456u/*SC_MOVE*/, 0u/*MF_BYCOMMAND*/);
			}
		}

		/// <summary>
		/// Runs one idle pass with a WM_NULL message. Idle may block in WaitMessage before this
		/// returns.
		/// </summary>
		public void DoApplicationIdle() {
			Vcl.Windows.tagMSG Msg;
			Msg = new Vcl.Windows.tagMSG();
			Msg.message = Elrevia.Vcl.Messages.Unit.WM_NULL;
			Msg.hwnd = 0;
			Msg.wParam = 0;
			Msg.lParam = 0;
			Idle(Msg);
		}

		/// <summary>
		/// Only OnActionExecute is asked; without it the result is false.
		/// </summary>
		public bool ExecuteAction(Vcl.Classes.TBasicAction Action) {
			bool Handled;
			Handled = false;
			if (FOnActionExecute != null) FOnActionExecute(Action, ref Handled);
			return Handled;
		}

		/// <summary>
		/// Any mouse capture is cancelled first with WM_CANCELMODE. EAbort is ignored, other
		/// exceptions go to OnException or ShowException, and a non-Exception object goes to
		/// SysUtils.ShowException.
		/// </summary>
		public void HandleException(Object? Sender) {
			Object X;
			if (Vcl.Windows.Unit.GetCapture() != 0) Vcl.Forms.Unit.SendMessage(Vcl.Windows.Unit.GetCapture(), 31u/*WM_CANCELMODE*/, 0, 0);
			X = Elrevia.Delphi.System.Unit.ExceptObject();
			if (X is Exception) {
				if (!(X is Vcl.SysUtils.EAbort)) if (FOnException != null) FOnException(Sender, (X as Exception)!); else ShowException((X as Exception)!);
			} else Vcl.SysUtils.Unit.ShowException(X, IntPtr.Zero);
		}

		public void HandleMessage() {
			Vcl.Windows.tagMSG Msg;
			Msg = new Vcl.Windows.tagMSG();
			// Idle runs only when no message was waiting, so a busy queue skips idle work.
			if (!ProcessMessage(ref Msg)) Idle(Msg);
		}

		public bool HelpCommand(int Command, int Data) {
			bool result;
			result = InvokeHelp((ushort)Command, Data);
			return result;
		}

		/// <summary>
		/// Returns false only when no help system is available. The help file comes from
		/// GetCurrentHelpFile, as it does for HelpJump and HelpKeyword.
		/// </summary>
		public bool HelpContext(Vcl.Classes.THelpContext Context) {
			bool result;
			result = true;
			if (ValidateHelpSystem()) HelpSystem!.ShowContextHelp((int)Context, GetCurrentHelpFile()); else result = false;
			return result;
		}

		public bool HelpJump(string JumpID) {
			bool result;
			result = true;
			if (ValidateHelpSystem()) HelpSystem!.ShowTopicHelp(JumpID, GetCurrentHelpFile()); else result = false;
			return result;
		}

		public bool HelpKeyword(string Keyword) {
			bool result;
			result = true;
			if (ValidateHelpSystem()) HelpSystem!.ShowHelp(Keyword, GetCurrentHelpFile()); else result = false;
			return result;
		}

		/// <summary>
		/// Only hides a visible window. FHintControl and the timer stay, unlike CancelHint.
		/// </summary>
		public void HideHint() {
			if ((FHintWindow != null) && FHintWindow.HandleAllocated() && ((int)Vcl.Windows.Unit.IsWindowVisible(FHintWindow.Handle) != 0)) Vcl.Windows.Unit.ShowWindow(FHintWindow.Handle, 0/*SW_HIDE*/);
		}

		/// <summary>
		/// A cursor over no control, or over one with ShowHint off, cancels the hint. A new
		/// control, or leaving FHintCursorRect, sends the control message 45121 with the active
		/// flag in WParam and the pause in LParam, and the control may rewrite LParam. An active
		/// hint with LParam 0 reshows at once; anything else cancels and starts a show timer for
		/// LParam milliseconds.
		/// </summary>
		public void HintMouseMessage(Vcl.Controls.TControl Control, ref Vcl.Messages.TMessage Message) {
			Vcl.Controls.TControl? TempHint;
			Vcl.Messages.TWMMouse Msg;
			int LPause;
			Vcl.Types.TPoint CursorPos;
			Msg = new Vcl.Messages.TWMMouse(Message);
			TempHint = Vcl.Forms.Unit.GetHintControl(Vcl.Controls.Unit.FindDragTarget(Control.ClientToScreen(Vcl.Windows.Unit.SmallPointToPoint(Msg.Pos)), true));
			if (TempHint == null || !TempHint.ShowHint) CancelHint(); else
			if (!Equals(TempHint, FHintControl) || !Vcl.Types.Unit.PtInRect(FHintCursorRect, Control.ClientToScreen(Vcl.Windows.Unit.SmallPointToPoint(Msg.Pos)))) {
				bool LActive = FHintActive;
				if (LActive) LPause = FHintShortPause; else LPause = FHintPause;
				Vcl.Messages.TMessage Message2 = new Vcl.Messages.TMessage(45121u, LActive ? 1 : 0, LPause);
				TempHint.get_WindowProc()(ref Message2);
				if (LActive && (Message2.LParam == 0)) {
					FHintActive = LActive;
					FHintControl = TempHint;
					Vcl.Windows.Unit.GetCursorPos(out CursorPos);
					ActivateHint(CursorPos);
				} else {
					CancelHint();
					FHintActive = LActive;
					FHintControl = TempHint;
					StartHintTimer(Message2.LParam, TTimerMode.tmShow);
				}
			}
		}

		/// <summary>
		/// Hooks run in the order added, and the same hook can be added more than once.
		/// </summary>
		public void HookMainWindow(TWindowHook Hook) {
			FWindowHooks!.Add(Hook as object);
		}

		/// <summary>
		/// Points the global WakeMainThread at this instance so background synchronise requests
		/// post WM_NULL here.
		/// </summary>
		public void HookSynchronizeWakeup() {
			Vcl.Classes.Unit.WakeMainThread = new Vcl.Classes.TNotifyEvent(WakeMainThread);
		}

		public void Initialize() {
		}

		/// <summary>
		/// True only on a Middle East system locale with a mode other than bdLeftToRight.
		/// </summary>
		public bool IsRightToLeft() {
			bool result;
			result = (Vcl.SysUtils.Unit.SysLocale.MiddleEast && (FBiDiMode != Vcl.Classes.TBiDiMode.bdLeftToRight));
			return result;
		}

		/// <summary>
		/// The box is owned by the active form's window, or by the application window when there is
		/// none. While it is open, other task windows are disabled and focus state is saved; the
		/// finally block restores both and reactivates the active form even if MessageBox throws.
		/// </summary>
		public int MessageBox(string Text, string Caption, int Flags = 0) {
			int result;
			uint LCenterHwnd;
			int SrcMon;
			int DstMon;
			Vcl.MultiMon.tagMONITORINFO MInfo;
			Vcl.Types.TRect R = default;
			Object TaskWindows;
			int FocusState;
			LCenterHwnd = ActiveFormHandle;
			uint W;
			if (LCenterHwnd == 0) W = Handle; else W = LCenterHwnd;
			SrcMon = Vcl.MultiMon.Unit.MonitorFromWindow(LCenterHwnd, 2/*MONITOR_DEFAULTTONEAREST*/);
			DstMon = Vcl.MultiMon.Unit.MonitorFromWindow(Handle, 2/*MONITOR_DEFAULTTONEAREST*/);
			// When the active form is on a different monitor, the application window's corner
			// moves to that monitor's centre (flags 29 keep size, z-order and activation) and
			// moves back afterwards to the centre of its saved rect.
			if (SrcMon != DstMon) {
				MInfo = new Vcl.MultiMon.tagMONITORINFO();
				MInfo.cbSize = Convert.ToUInt32(Marshal.SizeOf(new Vcl.MultiMon.tagMONITORINFO()));
				Vcl.MultiMon.Unit.GetMonitorInfo(SrcMon, ref MInfo);
				Vcl.Windows.Unit.GetWindowRect(Handle, out R);
				Vcl.Windows.Unit.SetWindowPos(Handle, 0, MInfo.rcMonitor.Left + (MInfo.rcMonitor.Right - MInfo.rcMonitor.Left) / 2, MInfo.rcMonitor.Top + (MInfo.rcMonitor.Bottom - MInfo.rcMonitor.Top) / 2, 0, 0, 29/*SWP_NOSIZE | SWP_NOZORDER | SWP_NOREDRAW | SWP_NOACTIVATE*/);
			}
			TaskWindows = Vcl.Forms.Unit.DisableTaskWindows(LCenterHwnd);
			FocusState = Vcl.Forms.Unit.SaveFocusState();
			// RTL reading is added to Flags when UseRightToLeftReading holds.
			if (UseRightToLeftReading()) Flags |= 0x00100000/*MB_RTLREADING*/;
			try {
				result = Vcl.Windows.Unit.MessageBox(W, Text, Caption, (uint)Flags);
			} finally {
				if (SrcMon != DstMon) Vcl.Windows.Unit.SetWindowPos(Handle, 0, R.Left + (R.Right - R.Left) / 2, R.Top + (R.Bottom - R.Top) / 2, 0, 0, 29/*SWP_NOSIZE | SWP_NOZORDER | SWP_NOREDRAW | SWP_NOACTIVATE*/);
				Vcl.Forms.Unit.EnableTaskWindows(TaskWindows);
				Vcl.Windows.Unit.SetActiveWindow(LCenterHwnd);
				Vcl.Forms.Unit.RestoreFocusState(FocusState);
			}
			return result;
		}

		/// <summary>
		/// Does nothing if already minimised. Top-mosts are normalised and owned popups hidden
		/// first, and OnMinimize fires last.
		/// </summary>
		public void Minimize() {
			if ((int)Vcl.Windows.Unit.IsIconic(Handle) == 0) {
				NormalizeTopMosts();
				Vcl.Windows.Unit.SetActiveWindow(Handle);
				DoShowOwnedPopups(false);
				if ((MainForm != null) && (FShowMainForm || MainForm.Visible) && ((int)Vcl.Windows.Unit.IsWindowEnabled(MainForm.Handle) != 0)) {
					// With a usable main form, the application window is placed below it at its
					// position and width with zero height, then minimised through DefWindowProc.
					// Otherwise ShowWinNoAnimate minimises it.
					Vcl.Windows.Unit.SetWindowPos(Handle, MainForm.Handle, MainForm.Left, MainForm.Top, MainForm.Width, 0, Elrevia.Vcl.Windows.Unit.SWP_SHOWWINDOW);
					Vcl.Forms.Unit.DefWindowProc(Handle, Elrevia.Vcl.Messages.Unit.WM_SYSCOMMAND, 61472/*SC_MINIMIZE*/, 0);
				} else Vcl.Forms.Unit.ShowWinNoAnimate(Handle, Elrevia.Vcl.Windows.Unit.SW_MINIMIZE);
				if (FOnMinimize != null) FOnMinimize(this);
			}
		}

		public void ModalStarted() {
			// OnModalBegin fires only on the step from 0 to 1, so nested modal loops raise it
			// once.
			FModalLevel++; if (FModalLevel == 1 && FOnModalBegin != null) FOnModalBegin(this);
		}

		public void ModalFinished() {
			// OnModalEnd fires only when the level returns to 0.
			FModalLevel--; if (FModalLevel == 0 && FOnModalEnd != null) FOnModalEnd(this);
		}

		public void NormalizeAllTopMosts() { DoNormalizeTopMosts(true); }

		public void NormalizeTopMosts() { DoNormalizeTopMosts(false); }

		/// <summary>
		/// Drains every waiting message without idling or waiting. A WM_QUIT sets Terminated but
		/// the drain goes on until the queue is empty.
		/// </summary>
		public void ProcessMessages() {
			Vcl.Windows.tagMSG Msg;
			Msg = new Vcl.Windows.tagMSG();
			do {
			} while (ProcessMessage(ref Msg));
		}

		/// <summary>
		/// Frees only the first matching slot. The array never shrinks and IDs are not handed out
		/// again.
		/// </summary>
		public void RemovePopupForm(TCustomForm APopupForm) {
			int I;
			int _stop10 = (FPopupForms != null ? FPopupForms.Length : 0) - 1;
			for (I = 0; I <= _stop10; I++) {
				if (Equals(FPopupForms![I].Form, APopupForm)) {
					FPopupForms![I].Form = null;
					FPopupForms![I].FormID = -1;
					break;
				}
			}
		}

		/// <summary>
		/// Does nothing unless minimised. The window is restored through DefWindowProc when the
		/// main form is usable, otherwise through ShowWinNoAnimate.
		/// </summary>
		public void Restore() {
			if ((int)Vcl.Windows.Unit.IsIconic(Handle) != 0) {
				Vcl.Windows.Unit.SetActiveWindow(Handle);
				if ((MainForm != null) && (FShowMainForm || MainForm.Visible) && ((int)Vcl.Windows.Unit.IsWindowEnabled(MainForm.Handle) != 0)) Vcl.Forms.Unit.DefWindowProc(Handle, Elrevia.Vcl.Messages.Unit.WM_SYSCOMMAND, 61728/*SC_RESTORE*/, 0); else Vcl.Forms.Unit.ShowWinNoAnimate(Handle, 9/*SW_RESTORE*/);
				// Moves the application window back to the screen centre, undoing the placement
				// done by Minimize.
				Vcl.Windows.Unit.SetWindowPos(Handle, 0, Vcl.MultiMon.Unit.GetSystemMetrics(0/*SM_CXSCREEN*/) / 2, Vcl.MultiMon.Unit.GetSystemMetrics(1/*SM_CYSCREEN*/) / 2, 0, 0, Elrevia.Vcl.Windows.Unit.SWP_SHOWWINDOW);
				// A main form left minimised and hidden, as Run does for SW_SHOWMINNOACTIVE, is
				// switched to normal and shown here.
				if ((FMainForm != null) && (FMainForm.FWindowState == TWindowState.wsMinimized) && !FMainForm.Visible) {
					FMainForm.WindowState = TWindowState.wsNormal;
					FMainForm.Show();
				}
				RestoreTopMosts();
				DoShowOwnedPopups(true);
				// Focus returns to the screen's active control, and OnRestore fires last.
				if (Vcl.Forms.Unit.Screen.ActiveControl != null) Vcl.Windows.Unit.SetFocus(Vcl.Forms.Unit.Screen.ActiveControl.Handle);
				if (FOnRestore != null) FOnRestore(this);
			}
		}

		/// <summary>
		/// Runs nothing without a main form. Otherwise it applies the startup show command, shows
		/// or minimises the main form per ShowMainForm, and loops on HandleMessage until
		/// Terminated. FRunning is reset even if the loop throws.
		/// </summary>
		public void Run() {
			FRunning = true;
			try {
				if (FMainForm != null) {
					// 3 sets WindowState through the property. 7 sets only the field, so the form
					// is not touched now and is shown later by Restore.
					switch (Vcl.WinUtils.Unit.GetCmdShow()) {
						case 3/*SW_MAXIMIZE*/: MainForm!.WindowState = TWindowState.wsMaximized; break;
						case 7/*SW_SHOWMINNOACTIVE*/: FMainForm.FWindowState = TWindowState.wsMinimized; break;
					}
					if (FShowMainForm) if (FMainForm.FWindowState == TWindowState.wsMinimized) Minimize(); else FMainForm.Visible = true;
					do {
						// Exceptions are reported one message at a time, so one failure does not
						// end the loop.
						try { HandleMessage();} catch (Exception ex) {
							object LException = ex is RuntimeWrappedException wrappedEx ? wrappedEx.WrappedException : ex;
							Elrevia.Delphi.System.Unit.FExceptObject = LException;
							HandleException(this);
							Elrevia.Delphi.System.Unit.FExceptObject = null;
						}
					}
					while (!(Terminated));
				}
			} finally {
				FRunning = false;
			}
		}

		/// <summary>
		/// Walks to the innermost exception and keeps its message when non-empty, else the outer
		/// one. A message whose last character sorts above '.' gets a period appended: "Disk full"
		/// becomes "Disk full.", while "Done." and "(x)" stay as they are.
		/// </summary>
		public void ShowException(Exception E) {
			Exception LExcept;
			string msg;
			msg = E.Message;
			while (true) {
				LExcept = E.GetBaseException();
				if (Equals(LExcept, E)) {
					break;
				}
				E = LExcept;
				if (String.Compare(E.Message ?? String.Empty, String.Empty, StringComparison.Ordinal) != 0) msg = E.Message;
			}
			if (String.Compare(msg ?? String.Empty, String.Empty, StringComparison.Ordinal) != 0) if (msg![msg!.Length - 1] > 46) msg += ".";
			// Flag 16 shows the stop icon with an OK button, titled with the application title.
			MessageBox(msg, GetTitle(), 16/*MB_OK | MB_ICONSTOP*/);
		}

		public void Terminate() {
			// Only posts WM_QUIT. Run stops after ProcessMessage takes it and sets Terminated.
			Vcl.Windows.Unit.PostQuitMessage(0);
		}

		/// <summary>
		/// Removes only the first hook that equals Hook. A hook that is not present is ignored.
		/// </summary>
		public void UnhookMainWindow(TWindowHook Hook) {
			int I;
			int _stop11 = FWindowHooks!.Count - 1;
			for (I = 0; I <= _stop11; I++) {
				TWindowHook? LHook = FWindowHooks[I] as TWindowHook;
				if ((LHook as Delegate)!.Equals(Hook as object)) {
					FWindowHooks.Delete(I);
					break;
				}
			}
		}

		public void UnhookSynchronizeWakeup() {
			Vcl.Classes.Unit.WakeMainThread = null;
		}

		/// <summary>
		/// Only OnActionUpdate is asked; without it the result is false.
		/// </summary>
		public bool UpdateAction(Vcl.Classes.TBasicAction Action) {
			bool Handled;
			Handled = false;
			if (FOnActionUpdate != null) FOnActionUpdate(Action, ref Handled);
			return Handled;
		}

		public bool UseRightToLeftAlignment() {
			bool result;
			result = (Vcl.SysUtils.Unit.SysLocale.MiddleEast && (FBiDiMode == Vcl.Classes.TBiDiMode.bdRightToLeft));
			return result;
		}

		public bool UseRightToLeftReading() {
			bool result;
			result = (Vcl.SysUtils.Unit.SysLocale.MiddleEast && (FBiDiMode != Vcl.Classes.TBiDiMode.bdLeftToRight));
			return result;
		}

		public bool UseRightToLeftScrollBar() {
			bool result;
			// True on a Middle East locale for modes from bdRightToLeft up to, but not including,
			// bdRightToLeftReadingOnly in enum order.
			result = (Vcl.SysUtils.Unit.SysLocale.MiddleEast && (FBiDiMode >= Vcl.Classes.TBiDiMode.bdRightToLeft) && (FBiDiMode < Vcl.Classes.TBiDiMode.bdRightToLeftReadingOnly));
			return result;
		}

		[Browsable(false)]
		public bool Active {
			get => FActive;
		}

		[Browsable(false)]
		public int ActionUpdateDelay {
			get => FActionUpdateDelay;
			set => FActionUpdateDelay = value;
		}

		[Browsable(false)]
		public uint ActiveFormHandle {
			[return: Vcl.Windows.HWND] get => GetActiveFormHandle();
		}

		[Browsable(false)]
		public bool AllowTesting {
			get => FAllowTesting;
			set => FAllowTesting = value;
		}

		[Browsable(false)]
		public bool AutoDragDocking {
			get => FAutoDragDocking;
			set => FAutoDragDocking = value;
		}

		[Browsable(false)]
		public Vcl.HelpIntfs.IHelpSystem? HelpSystem {
			get => FHelpSystem;
		}

		[Browsable(false)]
		public string CurrentHelpFile {
			get => GetCurrentHelpFile();
		}

		[Browsable(false)]
		public uint DialogHandle {
			[return: Vcl.Windows.HWND] get => GetDialogHandle();
			[param: Vcl.Windows.HWND] set => SetDialogHandle(value);
		}

		[Browsable(false)]
		public string ExeName {
			get => GetExeName();
		}

		[Browsable(false)]
		public uint Handle {
			[return: Vcl.Windows.HWND] get => GetHandle();
			[param: Vcl.Windows.HWND] set => SetHandle(value);
		}

		[Browsable(false)]
		public string? HelpFile {
			get => FHelpFile;
			set => FHelpFile = value;
		}

		[Browsable(false)]
		public string? Hint {
			get => FHint;
			set => SetHint(value);
		}

		[Browsable(false)]
		public Vcl.Graphics.TColor HintColor {
			get => FHintColor;
			set => SetHintColor(value);
		}

		[Browsable(false)]
		public int HintHidePause {
			get => FHintHidePause;
			set => FHintHidePause = value;
		}

		[Browsable(false)]
		public int HintPause {
			get => FHintPause;
			set => FHintPause = value;
		}

		[Browsable(false)]
		public bool HintShortCuts {
			get => FHintShortCuts;
			set => FHintShortCuts = value;
		}

		[Browsable(false)]
		public int HintShortPause {
			get => FHintShortPause;
			set => FHintShortPause = value;
		}

		/// <summary>
		/// The getter assumes FIcon has been set. Assigning copies into that icon through SetIcon.
		/// </summary>
		[Browsable(false)]
		public Vcl.Graphics.TIcon Icon {
			get => FIcon!;
			set => SetIcon(value);
		}

		[Browsable(false)]
		public TForm? MainForm {
			get => FMainForm;
		}

		[Browsable(false)]
		public uint MainFormHandle {
			[return: Vcl.Windows.HWND] get => GetMainFormHandle();
		}

		[Browsable(false)]
		public int ModalLevel {
			get => FModalLevel;
		}

		[Browsable(false)]
		public Vcl.Classes.TBiDiMode BiDiMode {
			get => FBiDiMode;
			set => SetBiDiMode(value);
		}

		[Browsable(false)]
		public string? BiDiKeyboard {
			get => FBiDiKeyboard;
			set => FBiDiKeyboard = value;
		}

		[Browsable(false)]
		public string? NonBiDiKeyboard {
			get => FNonBiDiKeyboard;
			set => FNonBiDiKeyboard = value;
		}

		[Browsable(false)]
		public uint PopupControlWnd {
			[return: Vcl.Windows.HWND] get => FPopupControlWnd;
		}

		[Browsable(false)]
		public bool ShowHint {
			get => FShowHint;
			set => SetShowHint(value);
		}

		[Browsable(false)]
		public bool ShowMainForm {
			get => FShowMainForm;
			set => FShowMainForm = value;
		}

		[Browsable(false)]
		public bool Terminated {
			get => FTerminate;
		}

		/// <summary>
		/// Reads and writes go to the window text once CreateHandle has run, and to FTitle before
		/// that.
		/// </summary>
		[Browsable(false)]
		public string Title {
			get => GetTitle();
			set => SetTitle(value);
		}

		[Browsable(false)]
		public bool UpdateFormatSettings {
			get => FUpdateFormatSettings;
			set => FUpdateFormatSettings = value;
		}

		[Browsable(false)]
		public bool UpdateMetricSettings {
			get => FUpdateMetricSettings;
			set => FUpdateMetricSettings = value;
		}

		/// <summary>
		/// Each event holds one handler: add replaces the stored one, and remove clears it only
		/// when it is the stored one. These accessors lock on the instance through
		/// MethodImplOptions.Synchronized.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public Vcl.ActnList.TActionEvent? get_OnActionExecute() => FOnActionExecute;
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnActionExecute(Vcl.ActnList.TActionEvent? Value) => FOnActionExecute = Value;

		[Browsable(false)]
		public event Vcl.ActnList.TActionEvent? OnActionExecute {
			[MethodImpl(MethodImplOptions.Synchronized)] add {
				set_OnActionExecute(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove {
				if ((object?)get_OnActionExecute() == (object?)value) set_OnActionExecute(null);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public Vcl.ActnList.TActionEvent? get_OnActionUpdate() => FOnActionUpdate;
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnActionUpdate(Vcl.ActnList.TActionEvent? Value) => FOnActionUpdate = Value;

		[Browsable(false)]
		public event Vcl.ActnList.TActionEvent? OnActionUpdate {
			[MethodImpl(MethodImplOptions.Synchronized)] add {
				set_OnActionUpdate(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove {
				if ((object?)get_OnActionUpdate() == (object?)value) set_OnActionUpdate(null);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public Vcl.Classes.TNotifyEvent? get_OnActivate() => FOnActivate;
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnActivate(Vcl.Classes.TNotifyEvent? Value) => FOnActivate = Value;

		[Browsable(false)]
		public event Vcl.Classes.TNotifyEvent? OnActivate {
			[MethodImpl(MethodImplOptions.Synchronized)] add {
				set_OnActivate(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove {
				if ((object?)get_OnActivate() == (object?)value) set_OnActivate(null);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public Vcl.Classes.TNotifyEvent? get_OnDeactivate() => FOnDeactivate;
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnDeactivate(Vcl.Classes.TNotifyEvent? Value) => FOnDeactivate = Value;

		[Browsable(false)]
		public event Vcl.Classes.TNotifyEvent? OnDeactivate {
			[MethodImpl(MethodImplOptions.Synchronized)] add {
				set_OnDeactivate(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove {
				if ((object?)get_OnDeactivate() == (object?)value) set_OnDeactivate(null);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TExceptionEvent? get_OnException() => FOnException;
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnException(TExceptionEvent? Value) => FOnException = Value;

		[Browsable(false)]
		public event TExceptionEvent? OnException {
			[MethodImpl(MethodImplOptions.Synchronized)] add {
				set_OnException(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove {
				if ((object?)get_OnException() == (object?)value) set_OnException(null);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TGetHandleEvent? get_OnGetActiveFormHandle() => FOnGetActiveFormHandle;
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnGetActiveFormHandle(TGetHandleEvent? Value) => FOnGetActiveFormHandle = Value;

		[Browsable(false)]
		public event TGetHandleEvent? OnGetActiveFormHandle {
			[MethodImpl(MethodImplOptions.Synchronized)] add {
				set_OnGetActiveFormHandle(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove {
				if ((object?)get_OnGetActiveFormHandle() == (object?)value) set_OnGetActiveFormHandle(null);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TGetHandleEvent? get_OnGetMainFormHandle() => FOnGetMainFormHandle;
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnGetMainFormHandle(TGetHandleEvent? Value) => FOnGetMainFormHandle = Value;

		[Browsable(false)]
		public event TGetHandleEvent? OnGetMainFormHandle {
			[MethodImpl(MethodImplOptions.Synchronized)] add {
				set_OnGetMainFormHandle(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove {
				if ((object?)get_OnGetMainFormHandle() == (object?)value) set_OnGetMainFormHandle(null);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TIdleEvent? get_OnIdle() => FOnIdle;
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnIdle(TIdleEvent? Value) => FOnIdle = Value;

		[Browsable(false)]
		public event TIdleEvent? OnIdle {
			[MethodImpl(MethodImplOptions.Synchronized)] add {
				set_OnIdle(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove {
				if ((object?)get_OnIdle() == (object?)value) set_OnIdle(null);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public THelpEvent? get_OnHelp() => FOnHelp;
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnHelp(THelpEvent? Value) => FOnHelp = Value;

		[Browsable(false)]
		public event THelpEvent? OnHelp {
			[MethodImpl(MethodImplOptions.Synchronized)] add {
				set_OnHelp(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove {
				if ((object?)get_OnHelp() == (object?)value) set_OnHelp(null);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public Vcl.Classes.TNotifyEvent? get_OnHint() => FOnHint;
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnHint(Vcl.Classes.TNotifyEvent? Value) => FOnHint = Value;

		[Browsable(false)]
		public event Vcl.Classes.TNotifyEvent? OnHint {
			[MethodImpl(MethodImplOptions.Synchronized)] add {
				set_OnHint(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove {
				if ((object?)get_OnHint() == (object?)value) set_OnHint(null);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TMessageEvent? get_OnMessage() => FOnMessage;
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnMessage(TMessageEvent? Value) => FOnMessage = Value;

		[Browsable(false)]
		public event TMessageEvent? OnMessage {
			[MethodImpl(MethodImplOptions.Synchronized)] add {
				set_OnMessage(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove {
				if ((object?)get_OnMessage() == (object?)value) set_OnMessage(null);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public Vcl.Classes.TNotifyEvent? get_OnMinimize() => FOnMinimize;
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnMinimize(Vcl.Classes.TNotifyEvent? Value) => FOnMinimize = Value;

		[Browsable(false)]
		public event Vcl.Classes.TNotifyEvent? OnMinimize {
			[MethodImpl(MethodImplOptions.Synchronized)] add {
				set_OnMinimize(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove {
				if ((object?)get_OnMinimize() == (object?)value) set_OnMinimize(null);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public Vcl.Classes.TNotifyEvent? get_OnModalBegin() => FOnModalBegin;
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnModalBegin(Vcl.Classes.TNotifyEvent? Value) => FOnModalBegin = Value;

		[Browsable(false)]
		public event Vcl.Classes.TNotifyEvent? OnModalBegin {
			[MethodImpl(MethodImplOptions.Synchronized)] add {
				set_OnModalBegin(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove {
				if ((object?)get_OnModalBegin() == (object?)value) set_OnModalBegin(null);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public Vcl.Classes.TNotifyEvent? get_OnModalEnd() => FOnModalEnd;
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnModalEnd(Vcl.Classes.TNotifyEvent? Value) => FOnModalEnd = Value;

		[Browsable(false)]
		public event Vcl.Classes.TNotifyEvent? OnModalEnd {
			[MethodImpl(MethodImplOptions.Synchronized)] add {
				set_OnModalEnd(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove {
				if ((object?)get_OnModalEnd() == (object?)value) set_OnModalEnd(null);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public Vcl.Classes.TNotifyEvent? get_OnRestore() => FOnRestore;
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnRestore(Vcl.Classes.TNotifyEvent? Value) => FOnRestore = Value;

		[Browsable(false)]
		public event Vcl.Classes.TNotifyEvent? OnRestore {
			[MethodImpl(MethodImplOptions.Synchronized)] add {
				set_OnRestore(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove {
				if ((object?)get_OnRestore() == (object?)value) set_OnRestore(null);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TShowHintEvent? get_OnShowHint() => FOnShowHint;
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnShowHint(TShowHintEvent? Value) => FOnShowHint = Value;

		[Browsable(false)]
		public event TShowHintEvent? OnShowHint {
			[MethodImpl(MethodImplOptions.Synchronized)] add {
				set_OnShowHint(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove {
				if ((object?)get_OnShowHint() == (object?)value) set_OnShowHint(null);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TShortCutEvent? get_OnShortCut() => FOnShortCut;
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnShortCut(TShortCutEvent? Value) => FOnShortCut = Value;

		[Browsable(false)]
		public event TShortCutEvent? OnShortCut {
			[MethodImpl(MethodImplOptions.Synchronized)] add {
				set_OnShortCut(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove {
				if ((object?)get_OnShortCut() == (object?)value) set_OnShortCut(null);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public Vcl.Classes.TNotifyEvent? get_OnShutDown() => FOnShutDown;
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnShutDown(Vcl.Classes.TNotifyEvent? Value) => FOnShutDown = Value;

		[Browsable(false)]
		public event Vcl.Classes.TNotifyEvent? OnShutDown {
			[MethodImpl(MethodImplOptions.Synchronized)] add {
				set_OnShutDown(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove {
				if ((object?)get_OnShutDown() == (object?)value) set_OnShutDown(null);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TSettingChangeEvent get_OnSettingChange() => FOnSettingChange;
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnSettingChange(TSettingChangeEvent Value) => FOnSettingChange = Value;

		[Browsable(false)]
		public event TSettingChangeEvent OnSettingChange {
			[MethodImpl(MethodImplOptions.Synchronized)] add {
				set_OnSettingChange(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove {
				// The event type is non-nullable, but remove still stores null, and SettingChange
				// checks for null before calling it.
				if ((object)get_OnSettingChange() == (object)value) set_OnSettingChange(null!);
			}
		}

		/// <summary>
		/// Component and persistence plumbing follows, each member forwarding to TComponentHelper
		/// or TPersistentHelper. The explicit interface members call the virtual ones, so subclass
		/// overrides are reached through the interfaces.
		/// </summary>
		[return: Vcl.Classes.TComponentName]
		protected internal string GetName() => Vcl.Classes.TComponentHelper.GetName(this);
		[SpecialName]
		[return: Vcl.Classes.TComponentName]
		public string get_Name() => GetName();
		protected internal virtual void SetName([Vcl.Classes.TComponentName] string NewName) => Vcl.Classes.TComponentHelper.SetName(this, NewName);
		void Vcl.Classes.IComponentVirtuals.SetName(string NewName) => this.SetName(NewName);
		[SpecialName]
		public void set_Name([Vcl.Classes.TComponentName] string NewName) => SetName(NewName);
		public bool stored_Name() => Vcl.Classes.TComponentHelper.stored_Name(this);
		[return: Vcl.Variants.Variant]
		protected internal object GetTag() => Vcl.Classes.TComponentHelper.GetTag(this);
		[Browsable(true)]
		[Vcl.Variants.Variant]
		public object Tag {
			[return: Vcl.Variants.Variant] get => GetTag();
			[param: Vcl.Variants.Variant] set => SetTag(value);
		}

		protected internal void SetTag([Vcl.Variants.Variant] object Value) => Vcl.Classes.TComponentHelper.SetTag(this, Value);
		protected internal void ChangeName([Vcl.Classes.TComponentName] string NewName) => Vcl.Classes.TComponentHelper.ChangeName(this, NewName);
		protected internal virtual void DefineProperties(Vcl.Classes.TFiler Filer) => Vcl.Classes.TComponentHelper.DefineProperties(this, Filer);
		void Vcl.Classes.IPersistentVirtuals.DefineProperties(Vcl.Classes.TFiler Filer) => this.DefineProperties(Filer);
		protected internal virtual void GetChildren(Vcl.Classes.TGetChildProc Proc, Component? Root) => Vcl.Classes.TComponentHelper.GetChildren(this, Proc, Root);
		void Vcl.Classes.IComponentVirtuals.GetChildren(Vcl.Classes.TGetChildProc Proc, Component Root) => this.GetChildren(Proc, Root);
		protected internal virtual Component? GetChildOwner() => Vcl.Classes.TComponentHelper.GetChildOwner(this);
		Component Vcl.Classes.IComponentVirtuals.GetChildOwner() => this.GetChildOwner()!;
		protected internal virtual Component? GetChildParent() => Vcl.Classes.TComponentHelper.GetChildParent(this);
		Component Vcl.Classes.IComponentVirtuals.GetChildParent() => this.GetChildParent()!;
		protected internal virtual MarshalByRefObject? GetOwner() => Vcl.Classes.TComponentHelper.GetOwner(this);
		MarshalByRefObject Vcl.Classes.IPersistentVirtuals.GetOwner() => this.GetOwner()!;
		protected internal Vcl.Classes.TComponentSite? GetSiteObject() => Vcl.Classes.TComponentHelper.GetSiteObject(this);
		protected internal void HandleDisposed(object? Sender, System.EventArgs Args) => Vcl.Classes.TComponentHelper.HandleDisposed(this, Sender, Args);
		protected internal virtual void Loaded() => Vcl.Classes.TComponentHelper.Loaded(this);
		void Vcl.Classes.IComponentVirtuals.Loaded() => this.Loaded();
		protected internal virtual void Notification(Component AComponent, Vcl.Classes.TOperation Operation) => Vcl.Classes.TComponentHelper.Notification(this, AComponent, Operation);
		void Vcl.Classes.IComponentVirtuals.Notification(Component AComponent, Vcl.Classes.TOperation Operation) => this.Notification(AComponent, Operation);
		protected internal virtual void PaletteCreated() => Vcl.Classes.TComponentHelper.PaletteCreated(this);
		void Vcl.Classes.IComponentVirtuals.PaletteCreated() => this.PaletteCreated();
		protected internal virtual void ReadState(Vcl.Classes.TReader Reader) => Vcl.Classes.TComponentHelper.ReadState(this, Reader);
		void Vcl.Classes.IComponentVirtuals.ReadState(Vcl.Classes.TReader Reader) => this.ReadState(Reader);
		protected internal void SetAncestor(bool Value) => Vcl.Classes.TComponentHelper.SetAncestor(this, Value);
		protected internal void SetDesigning(bool Value, bool SetChildren = true) => Vcl.Classes.TComponentHelper.SetDesigning(this, Value, SetChildren);
		protected internal void SetInline(bool Value) => Vcl.Classes.TComponentHelper.SetInline(this, Value);
		protected internal void SetDesignInstance(bool Value) => Vcl.Classes.TComponentHelper.SetDesignInstance(this, Value);
		protected internal virtual void SetChildOrder(Component Child, int Order) => Vcl.Classes.TComponentHelper.SetChildOrder(this, Child, Order);
		void Vcl.Classes.IComponentVirtuals.SetChildOrder(Component Child, int Order) => this.SetChildOrder(Child, Order);
		protected internal virtual void Updating() => Vcl.Classes.TComponentHelper.Updating(this);
		void Vcl.Classes.IComponentVirtuals.Updating() => this.Updating();
		protected internal virtual void Updated() => Vcl.Classes.TComponentHelper.Updated(this);
		void Vcl.Classes.IComponentVirtuals.Updated() => this.Updated();
		protected internal virtual void ValidateRename(Component? AComponent, string CurName, string NewName) => Vcl.Classes.TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
		void Vcl.Classes.IComponentVirtuals.ValidateRename(Component AComponent, string CurName, string NewName) => this.ValidateRename(AComponent, CurName, NewName);
		protected internal virtual void ValidateContainer(Component AComponent) => Vcl.Classes.TComponentHelper.ValidateContainer(this, AComponent);
		void Vcl.Classes.IComponentVirtuals.ValidateContainer(Component AComponent) => this.ValidateContainer(AComponent);
		protected internal virtual void ValidateInsert(Component AComponent) => Vcl.Classes.TComponentHelper.ValidateInsert(this, AComponent);
		void Vcl.Classes.IComponentVirtuals.ValidateInsert(Component AComponent) => this.ValidateInsert(AComponent);
		protected internal virtual void WriteState(Vcl.Classes.TWriter Writer) => Vcl.Classes.TComponentHelper.WriteState(this, Writer);
		void Vcl.Classes.IComponentVirtuals.WriteState(Vcl.Classes.TWriter Writer) => this.WriteState(Writer);
		public void DestroyComponents() => Vcl.Classes.TComponentHelper.DestroyComponents(this);
		public void Destroying() => Vcl.Classes.TComponentHelper.Destroying(this);
		public Component? FindComponent(string AName) => Vcl.Classes.TComponentHelper.FindComponent(this, AName);
		public void FreeNotification(Component AComponent) => Vcl.Classes.TComponentHelper.FreeNotification(this, AComponent);
		public void RemoveFreeNotification(Component AComponent) => Vcl.Classes.TComponentHelper.RemoveFreeNotification(this, AComponent);
		public virtual Component? GetParentComponent() => Vcl.Classes.TComponentHelper.GetParentComponent(this);
		public virtual string GetNamePath() => Vcl.Classes.TComponentHelper.GetNamePath(this);
		public virtual bool HasParent() => Vcl.Classes.TComponentHelper.HasParent(this);
		public void InsertComponent(Component AComponent) => Vcl.Classes.TComponentHelper.InsertComponent(this, AComponent);
		public void RemoveComponent(Component AComponent) => Vcl.Classes.TComponentHelper.RemoveComponent(this, AComponent);
		public virtual void SetParentComponent(Component? Value) => Vcl.Classes.TComponentHelper.SetParentComponent(this, Value);
		public void SetSubComponent(bool IsSubComponent) => Vcl.Classes.TComponentHelper.SetSubComponent(this, IsSubComponent);
		public bool IsImplementorOf(object I) => Vcl.Classes.TComponentHelper.IsImplementorOf(this, I);
		public bool ReferenceInterface(object? I, Vcl.Classes.TOperation Operation) => Vcl.Classes.TComponentHelper.ReferenceInterface(this, I, Operation);
		public static void ChangeComponentName(Component Instance, string NewName) => Vcl.Classes.TComponentHelper.ChangeComponentName(Instance, NewName);
		public static void SetComponentParent(Component Instance, Component Parent) => Vcl.Classes.TComponentHelper.SetComponentParent(Instance, Parent);
		protected internal virtual void AssignTo(MarshalByRefObject Dest) => Vcl.Classes.TPersistentHelper.AssignTo(this, Dest);
		void Vcl.Classes.IPersistentVirtuals.AssignTo(MarshalByRefObject Dest) => this.AssignTo(Dest);
		public virtual void Assign(MarshalByRefObject? Source) => Vcl.Classes.TPersistentHelper.Assign(this, Source);
		public virtual Vcl.Classes.IDesignerNotify? GetRootDesigner() => Vcl.Classes.TPersistentHelper.GetRootDesigner(this);
		public void Free() => Elrevia.Delphi.System.TObjectHelper.Free(this);
		[return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
		public Elrevia.Delphi.System.TMetaClass ClassType() => Elrevia.Delphi.System.TObjectHelper.ClassType(this);
		public static string ClassName(TApplication.ClassRef Self) => Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
		public static bool ClassNameIs(TApplication.ClassRef Self, string Name) => Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
		[return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
		public static Elrevia.Delphi.System.TMetaClass ClassParent(TApplication.ClassRef Self) => Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
		public static Type ClassInfo(TApplication.ClassRef Self) => Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
		public static bool InheritsFrom(TApplication.ClassRef Self, Elrevia.Delphi.System.TMetaClass? AClass) => Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
		public static System.Reflection.MemberInfo MethodAddress(TApplication.ClassRef Self, string? AName) => Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
		public static string MethodName(TApplication.ClassRef Self, System.Reflection.MemberInfo? ACode) => Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
		public object FieldAddress(string? AName) => Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
		public void Dispatch(ref object Message) => Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);

		/// <summary>
		/// Runs the Forms unit's static initialisation before any TApplication code uses its
		/// globals such as Screen.
		/// </summary>
		static TApplication() {
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.Forms.Unit).TypeHandle);
		}

		/// <summary>
		/// Passes the message to DefWindowProc for the application window and stores its reply.
		/// </summary>
		private static void DefaultHandler(TApplication Self, ref Vcl.Messages.TMessage Message) => Message.Result = Vcl.Forms.Unit.DefWindowProc(Self.Handle, (uint)Message.Msg, Message.WParam, Message.LParam);
		private static void PaintIcon(TApplication Self) { uint DC; Vcl.Windows.tagPAINTSTRUCT PS; PS = new Vcl.Windows.tagPAINTSTRUCT(); PS.__Initialize__(); DC = Vcl.Windows.Unit.BeginPaint(Self.Handle, out PS); Vcl.Windows.Unit.DrawIcon(DC, 0, 0, Self.GetIconHandle()); Vcl.Windows.Unit.EndPaint(Self.Handle, ref PS); }
		/// <summary>
		/// Acts only while the window's real visibility matches AppVisible and a change is
		/// requested. The position flags then come from ShowFlags, indexed 1 for show and 0 for
		/// hide, and AppVisible is updated.
		/// </summary>
		private static void SetAppVisible(TApplication Self, bool Value) { if ((((int)Vcl.Windows.Unit.IsWindowVisible(Self.Handle) != 0) == Vcl.Forms.Unit.AppVisible) && (Vcl.Forms.Unit.AppVisible != Value)) { Vcl.Windows.Unit.SetWindowPos(Self.Handle, 0, 0, 0, 0, 0, ShowFlagTable.ShowFlags[Value ? 1 : 0]); Vcl.Forms.Unit.AppVisible = Value;} }
		private static int GetCursorHeight() => Vcl.MultiMon.Unit.GetSystemMetrics(Elrevia.Vcl.Windows.Unit.SM_CYCURSOR);
		/// <summary>
		/// A null class falls back to HintWindowClass. The existing window is freed and replaced
		/// only when it is missing or of another class.
		/// </summary>
		private static void CreateHintWindow(TApplication Self, [Elrevia.Delphi.System.TAliasType(typeof(Vcl.Controls.THintWindowClass))] Vcl.Controls.THintWindow.MetaTHintWindow HintClass) { if (HintClass == null) HintClass = Vcl.Forms.Unit.HintWindowClass; if ((Self.FHintWindow == null) || !Equals(Self.FHintWindow.ClassType(), HintClass)) { Self.FHintWindow!.Free(); Self.FHintWindow = HintClass.__n44d8890f883820620ec58307(Self) as Vcl.Controls.THintWindow; } }
		/// <summary>
		/// Returns the width of the widest line, splitting on CR, LF or CRLF. Example: "ab\r\ncde"
		/// is measured as "ab" and "cde" and the larger width is returned. Null or empty text gives
		/// 0.
		/// </summary>
		private static int GetHintTextWidth(TApplication Self, string? Value) { int Result = 0, W, Eol; int I; int StrLen = Value?.Length ?? 0; I = 1; if ((String.Compare(Value ?? String.Empty, String.Empty, StringComparison.Ordinal) != 0) && (I <= StrLen)) do { Eol = I; while ((I <= StrLen) && (Value![I - 1] != '\n') && (Value[I - 1] != '\r')) I++; string S = Value!.Substring(Eol - 1, I - Eol); W = Self.FHintWindow!.Canvas.TextWidth(S); if (W > Result) Result = W; if ((I <= StrLen) && (Value[I - 1] == '\r')) I++; if ((I <= StrLen) && (Value[I - 1] == '\n')) I++; } while (!(I > StrLen)); return Result; }

		/// <summary>
		/// Metaclass for TApplication. Instance is the shared reference, and its static constructor
		/// also runs TApplication's.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class ClassRef : Elrevia.Delphi.System.TMetaClass {
			public static TApplication.ClassRef Instance;
			public ClassRef() => FInstanceTypeHandle = typeof(TApplication).TypeHandle;
			static ClassRef() {
				Instance = new TApplication.ClassRef();
				RuntimeHelpers.RunClassConstructor(typeof(TApplication).TypeHandle);
			}
			/// <summary>
			/// Creates a TApplication owned by AOwner. SetShowHint and CreateForm call the method
			/// of the same name on other metaclasses.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307(Component AOwner) => new TApplication(AOwner);
			protected internal virtual void UpdateRegistry(bool Register, string? ClassID, string? ProgID) => Vcl.Classes.TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
		}
	}
}
