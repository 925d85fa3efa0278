using System;
using System.ComponentModel;
using Elrevia.Vcl;

namespace Elrevia.Vcl.Forms {
	/// <summary>
	/// TApplication's constructor and the handling of the application's top-most windows and owned
	/// popups while it is minimized, deactivated or shows a modal message box.
	/// </summary>
	public partial class TApplication {
		private const uint HWND_TOPMOST = 0xFFFFFFFFu;
		private const uint HWND_NOTOPMOST = 0xFFFFFFFEu;
		private const uint SWP_NOSIZE_NOMOVE_NOACTIVATE = 0x0013u; /* SWP_NOSIZE | SWP_NOMOVE | SWP_NOACTIVATE */

		/// <summary>
		/// The application object: its lists, hint and icon defaults and title (the exe name), the
		/// exception handlers of Classes, and, in a program (not under a host), its hidden window.
		/// </summary>
		public TApplication(Component AOwner) {
			Vcl.Classes.TComponentHelper.Create(this, AOwner);
			if (Vcl.Classes.Unit.ApplicationHandleException == null) Vcl.Classes.Unit.ApplicationHandleException = HandleException;
			if (Vcl.Classes.Unit.ApplicationShowException == null) Vcl.Classes.Unit.ApplicationShowException = ShowException;
			FTopMostList = new Vcl.Classes.TList();
			FWindowHooks = new Vcl.Classes.TList();
			FPopupOwners = new Vcl.Classes.TList();
			FHintControl = null;
			FHintWindow = null;
			FHintColor = Vcl.Graphics.TColor.clInfoBk;
			FHintPause = 500;
			FHintShortCuts = true;
			FHintShortPause = 50;
			FHintHidePause = 2500;
			FShowHint = false;
			FActive = true;
			FAutoDragDocking = true;
			FShowMainForm = true;
			FUpdateFormatSettings = true;
			FUpdateMetricSettings = true;
			FBiDiMode = Vcl.Classes.TBiDiMode.bdLeftToRight;
			FCurrentPopupID = 0;
			FIcon = new Vcl.Graphics.TIcon();
			FIcon.set_OnChange(new Vcl.Classes.TNotifyEvent(IconChanged));
			FTitle = System.IO.Path.GetFileNameWithoutExtension(GetExeName() ?? String.Empty);
			if (!Elrevia.Delphi.System.Unit.IsLibrary()) CreateHandle();
			HookSynchronizeWakeup();
		}

		/// <summary>
		/// Takes the application's top-most windows (the main form only with IncludeMain) out of the
		/// top-most band, on the first of nested calls; RestoreTopMosts puts them back.
		/// </summary>
		internal void DoNormalizeTopMosts(bool IncludeMain) {
			if (Handle != 0) {
				if (FTopMostLevel == 0) {
					TTopMostEnumInfo Info = new TTopMostEnumInfo();
					Info.TopWindow = Handle;
					Info.IncludeMain = IncludeMain;
					FTopMostList.Clear();
					Vcl.Windows.Unit.EnumWindows(new Vcl.Windows.TFNWndEnumProc(Info.GetTopMostWindows), 0);
					for (int I = 0; I <= FTopMostList.Count - 1; I++)
						Vcl.Windows.Unit.SetWindowPos((uint)FTopMostList[I], HWND_NOTOPMOST, 0, 0, 0, 0, SWP_NOSIZE_NOMOVE_NOACTIVATE);
				}
				FTopMostLevel++;
			}
		}

		/// <summary>Ends one DoNormalizeTopMosts; the last one makes the windows top-most again.</summary>
		public void RestoreTopMosts() {
			if ((Handle != 0) && (FTopMostLevel > 0)) {
				FTopMostLevel--;
				if (FTopMostLevel == 0) {
					for (int I = FTopMostList.Count - 1; I >= 0; I--)
						Vcl.Windows.Unit.SetWindowPos((uint)FTopMostList[I], HWND_TOPMOST, 0, 0, 0, 0, SWP_NOSIZE_NOMOVE_NOACTIVATE);
					FTopMostList.Clear();
				}
			}
		}

		/// <summary>Shows or hides the popups owned by the application window and by the process's other owner windows.</summary>
		internal void DoShowOwnedPopups(bool Show) {
			if (Handle == 0) return;
			TPopupOwnerEnumInfo Info = new TPopupOwnerEnumInfo();
			FPopupOwners!.Clear();
			Vcl.Windows.Unit.EnumWindows(new Vcl.Windows.TFNWndEnumProc(Info.GetPopupOwnerWindows), 0);
			for (int I = 0; I <= FPopupOwners.Count - 1; I++)
				Vcl.Windows.Unit.ShowOwnedPopups((uint)FPopupOwners[I], (Elrevia.Delphi.System.LongBool)(Show ? -1 : 0));
			FPopupOwners.Clear();
			Vcl.Windows.Unit.ShowOwnedPopups(Handle, (Elrevia.Delphi.System.LongBool)(Show ? -1 : 0));
		}
	}
}
