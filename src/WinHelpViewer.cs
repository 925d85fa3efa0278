/*
 * Serves help requests from a help manager by driving WinHelp through the WinHelp API. Every
 * display request first calls MakeWinHelpHappy, which finds the WinHelp window and restarts
 * WinHelp if one of its dialogs is open. IsNewQuery then compares the request with the last
 * command or context stored here, so an identical request is not resent while WinHelp is running.
 * HelpFile builds the file path from the caller, the help manager and the optional WinHelpTester.
 * SoftShutDown sends HELP_QUIT and resets the last command type, so the next request always counts
 * as new.
 */
using System;
using System.ComponentModel;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Classes;
using System.Runtime.InteropServices;
using Elrevia.Vcl.HelpIntfs;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.WinHelpViewer;

namespace Elrevia.Vcl.WinHelpViewer
{
	internal class TWinHelpViewer: ICustomHelpViewer, IExtendedHelpViewer, ISpecialWinHelpViewer, IDisposable
	{
		/// <summary>
		/// Set through NotifyID and handed back to HelpManager.Release in InternalShutDown.
		/// </summary>
		internal int FViewerID;
		/// <summary>
		/// Together with FLastCommand and FLastContext, this describes the most recent request sent
		/// to WinHelp.
		/// </summary>
		internal TWHCommandType FLastCommandType;
		internal string FLastCommand;
		internal int FLastContext;
		public IHelpManager FHelpManager;
		protected internal bool Disposed_;

		/// <summary>
		/// Returns false only when the WinHelp main window exists, the type matches the last one,
		/// and the command (case-sensitive) or the context is equal. Matching twhContents or
		/// twhQuit types still return true.
		/// </summary>
		internal bool IsNewQuery(TWHCommandType QueryType, string Command, int Context)
		{
			bool __result;
			TWinHelpFinder WinHelpWndInfo;
			__result = true;
			WinHelpWndInfo = Unit.FindWinHelp();
			if (WinHelpWndInfo.FoundMainWindow && (QueryType == FLastCommandType))
			{
				switch (QueryType)
				{
					case TWHCommandType.twhCommand:
						__result = (SysUtils.Unit.CompareStr(Command, FLastCommand) != 0);
						break;
					case TWHCommandType.twhContext:
						__result = (Context != FLastContext);
						break;
				}
			}
			return __result;
		}

		internal bool MakeWinHelpHappy()
		{
			bool __result;
			TWinHelpFinder WinHelpWndInfo;
			__result = false;
			WinHelpWndInfo = Unit.FindWinHelp();
			if (WinHelpWndInfo.FoundMainWindow)
			{
				// Enumerates the windows of WinHelp's thread into the same finder object, setting
				// FoundDialog when a dialog is open.
				Elrevia.Vcl.Windows.Unit.EnumThreadWindows(Elrevia.Vcl.Windows.Unit.GetWindowThreadProcessId(WinHelpWndInfo.HelpWnd, IntPtr.Zero), new TFNWndEnumProc(WinHelpWndInfo.DialogEnumerationTester), 0);
			}
			// IsBusyWindow returns false, so this method returns true. The only variable is
			// whether a restart happens first.
			if (!IsBusyWindow(WinHelpWndInfo))
			{
				if (CouldBeUnstableWindow(WinHelpWndInfo))
				{
					RestartWinHelp();
				}
				__result = true;
			}
			return __result;
		}

		internal bool IsBusyWindow(TWinHelpFinder WndInfo)
		{
			return false;
		}

		internal bool CouldBeUnstableWindow(TWinHelpFinder WndInfo)
		{
			return WndInfo.FoundDialog;
		}

		internal void RestartWinHelp()
		{
			// Quits WinHelp, yields with Sleep(0) until more than 1000 ms have passed, then
			// reopens the resolved help file with HELP_FORCEFILE.
			SoftShutDown();
			uint Start;
			Start = Elrevia.Vcl.Windows.Unit.GetTickCount();
			do
			{
				Elrevia.Vcl.Windows.Unit.Sleep(0);
			}
			while (!(Elrevia.Vcl.Windows.Unit.GetTickCount() - Start > 1000));
			string Name;
			Name = HelpFile("");
			if (!string.IsNullOrEmpty(Name))
			{
				Elrevia.Vcl.Windows.Unit.WinHelp((uint)HelpManager.GetHandle(), Name, (uint)Elrevia.Vcl.Windows.Unit.HELP_FORCEFILE, 0);
			}
		}

		public TWinHelpViewer()
		{
			// Publishes this instance through the global Unit.HelpViewerIntf.
			Unit.HelpViewerIntf = this as ICustomHelpViewer;
		}

		public virtual void Dispose()
		{
			// Disposed_ makes repeated calls do nothing.
			if (!Disposed_)
			{
				Unit.HelpViewer = null;
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Resolution order: an empty Name takes the manager's file; if still empty, the tester's
		/// default is used; any tester then prefixes its help path. For example, "" with manager
		/// file "app.hlp" and path "docs" gives "docs" + PathDelim + "app.hlp". With a tester set,
		/// the result is never empty.
		/// </summary>
		public string HelpFile([In] string Name)
		{
			string __result = "";
			string actualName;
			if (string.IsNullOrEmpty(Name) && (FHelpManager != null))
			{
				actualName = HelpManager.GetHelpFile();
			}
			else
			{
				actualName = Name;
			}
			if (string.IsNullOrEmpty(actualName) && (Unit.WinHelpTester != null))
			{
				actualName = Unit.WinHelpTester.GetDefaultHelpFile();
			}
			if (Unit.WinHelpTester != null)
			{
				actualName = Unit.WinHelpTester.GetHelpPath() + SysUtils.Unit.PathDelim.ToString() + actualName;
			}
			__result = actualName;
			return __result;
		}

		/// <summary>
		/// Unlike ShutDown, this also releases the viewer ID with the manager before dropping the
		/// reference.
		/// </summary>
		public void InternalShutDown()
		{
			SoftShutDown();
			if (FHelpManager != null)
			{
				HelpManager.Release(ViewerID);
				HelpManager = null;
			}
		}

		public string GetViewerName()
		{
			string __result;
			__result = Unit.ViewerName;
			return __result;
		}

		/// <summary>
		/// Returns a match count of 1 or 0; without a tester, every keyword counts as one match.
		/// </summary>
		public int UnderstandsKeyword([In] string HelpString)
		{
			int __result;
			if (Unit.WinHelpTester != null)
			{
				if (Unit.WinHelpTester.CanShowALink(HelpString, HelpFile("")))
				{
					__result = 1;
				}
				else
				{
					__result = 0;
				}
			}
			else
			{
				__result = 1;
			}
			return __result;
		}

		public TStringList GetHelpStrings([In] string HelpString)
		{
			TStringList __result;
			if (Unit.WinHelpTester != null)
			{
				__result = Unit.WinHelpTester.GetHelpStrings(HelpString);
			}
			else
			{
				// Without a tester, returns a new list with the single entry "<viewer name>:
				// <keyword>".
				__result = new TStringList();
				__result.Add(GetViewerName() + ": " + HelpString);
			}
			return __result;
		}

		public bool CanShowTableOfContents()
		{
			bool __result;
			__result = true;
			return __result;
		}

		public void ShowTableOfContents()
		{
			if (MakeWinHelpHappy())
			{
				// Set before the call so that the next command or context request differs in type
				// and is resent.
				FLastCommandType = TWHCommandType.twhContents;
				string Name;
				Name = HelpFile(HelpManager.GetHelpFile());
				if (!string.IsNullOrEmpty(Name))
				{
					Elrevia.Vcl.Windows.Unit.WinHelp((uint)HelpManager.GetHandle(), Name, (uint)Elrevia.Vcl.Windows.Unit.HELP_CONTENTS, 0);
				}
			}
		}

		public void ShowHelp([In] string HelpString)
		{
			if (string.IsNullOrEmpty(HelpString))
			{
				// An empty keyword raises an error before WinHelp is touched.
				throw new EHelpSystemException(Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), "Elrevia.Vcl.WinHelpViewer:hNoKeyword"));
			}
			string Command;
			// A WinHelp macro in which %0:s refers to the keyword and %1:s to the resolved help
			// file.
			Command = SysUtils.Unit.Format("IE(AL(\"%s\",4),\"AL(\\\"%0:s\\\",3)\",\"JK(\\\"%1:s\\\",\\\"%0:s\\\")\")", new object[]{HelpString, HelpFile("")});
			if (MakeWinHelpHappy())
			{
				string Path;
				Path = HelpFile("");
                // The command is sent only if it differs from the last one and the path is
                // non-empty. It is recorded first so an identical repeat is suppressed.
                if (IsNewQuery(TWHCommandType.twhCommand, Command, 0) && !string.IsNullOrEmpty(Path))
                {
                    FLastCommandType = TWHCommandType.twhCommand;
                    FLastCommand = Command;
                    Elrevia.Vcl.Windows.Unit.WinHelp((uint)HelpManager.GetHandle(), Path, (uint)Elrevia.Vcl.Windows.Unit.HELP_COMMAND, Command);
                }
			}
		}

		public void NotifyID([In] int ViewerID)
		{
			FViewerID = ViewerID;
		}

		public void SoftShutDown()
		{
			// Resetting to twhQuit makes the next command or context query count as new.
			FLastCommandType = TWHCommandType.twhQuit;
			Elrevia.Vcl.Windows.Unit.WinHelp(0, "", (uint)Elrevia.Vcl.Windows.Unit.HELP_QUIT, 0);
		}

		public void ShutDown()
		{
			SoftShutDown();
			if (FHelpManager != null)
			{
				// Unlike InternalShutDown, the manager reference is dropped without calling
				// Release, and the global tester is cleared too.
				HelpManager = null;
			}
			if (Unit.WinHelpTester != null)
			{
				Unit.WinHelpTester = null;
			}
		}

		public bool UnderstandsTopic([In] string Topic)
		{
			bool __result;
			__result = true;
			if (Unit.WinHelpTester != null)
			{
				__result = Unit.WinHelpTester.CanShowTopic(Topic, HelpFile(""));
			}
			return __result;
		}

		public void DisplayTopic([In] string Topic)
		{
			string Command;
			string Path;
			// A JumpID macro with an empty file argument and the topic as its ID.
			Command = SysUtils.Unit.Format("JumpID(\"\",\"%s\")", new object[]{Topic});
			Path = HelpFile("");
			if (MakeWinHelpHappy())
			{
				if (IsNewQuery(TWHCommandType.twhCommand, Command, 0) && !string.IsNullOrEmpty(Path))
				{
					FLastCommandType = TWHCommandType.twhCommand;
					FLastCommand = Command;
					Elrevia.Vcl.Windows.Unit.WinHelp((uint)HelpManager.GetHandle(), Path, (uint)Elrevia.Vcl.Windows.Unit.HELP_COMMAND, Command);
				}
			}
		}

		public bool UnderstandsContext([In] int ContextID, [In] string HelpFileName)
		{
			bool __result;
			__result = true;
			if (Unit.WinHelpTester != null)
			{
				__result = Unit.WinHelpTester.CanShowContext(ContextID, HelpFile(HelpFileName));
			}
			return __result;
		}

		public void DisplayHelpByContext([In] int ContextID, [In] string HelpFileName)
		{
			string Path;
			Path = HelpFile(HelpFileName);
			// Contexts are compared numerically, so requesting the same ID twice in a row while
			// WinHelp is open sends it once.
			if (MakeWinHelpHappy() && (IsNewQuery(TWHCommandType.twhContext, "", ContextID) && !string.IsNullOrEmpty(Path)))
			{
				FLastCommandType = TWHCommandType.twhContext;
				FLastContext = ContextID;
				Elrevia.Vcl.Windows.Unit.WinHelp((uint)HelpManager.GetHandle(), Path, (uint)Elrevia.Vcl.Windows.Unit.HELP_CONTEXT, (uint)ContextID);
			}
		}

		public bool CallWinHelp(int Handle, [In] string HelpFileName, ushort Command, int Data)
		{
			bool __result;
			__result = false;
			if (MakeWinHelpHappy())
			{
				bool DoCall;
				switch (Command)
				{
                    case Elrevia.Vcl.Windows.Unit.HELP_COMMAND:
                    case Elrevia.Vcl.Windows.Unit.HELP_PARTIALKEY:
                    case Elrevia.Vcl.Windows.Unit.HELP_MULTIKEY:
                    case Elrevia.Vcl.Windows.Unit.HELP_CONTEXTMENU:
                    case Elrevia.Vcl.Windows.Unit.HELP_CONTEXTPOPUP:
                    case Elrevia.Vcl.Windows.Unit.HELP_CONTEXT:
                    case Elrevia.Vcl.Windows.Unit.HELP_KEY:
                        // For these commands the key is "Command,Data", e.g. command 1 with data
                        // 42 gives "1,42". Equal keys are not resent. Other commands are always
                        // sent.
                        DoCall = IsNewQuery(TWHCommandType.twhCommand, SysUtils.Unit.IntToStr(Command) + "," + SysUtils.Unit.IntToStr(Data), 0);
                        break;
					default:
						DoCall = true;
						break;
				}
				if (DoCall)
				{
					FLastCommandType = TWHCommandType.twhCommand;
					FLastCommand = SysUtils.Unit.IntToStr(Command) + "," + SysUtils.Unit.IntToStr(Data);
					// Returns true when WinHelp reports success with a nonzero value.
					__result = ((int)Elrevia.Vcl.Windows.Unit.WinHelp((uint)Handle, HelpFile(HelpFileName), (uint)Command, (uint)Data) != 0);
				}
			}
			return __result;
		}

		[Browsable(false)]
		public int ViewerID
		{
			get
			{
				return FViewerID;
			}
		}

		[Browsable(false)]
		public IHelpManager HelpManager
		{
			get
			{
				return FHelpManager;
			}
			set
			{
				FHelpManager = value;
			}
		}
	}

	/// <summary>
	/// Collects window-search results across callbacks. Nothing here resets the Found flags.
	/// </summary>
	internal class TWinHelpFinder
	{
		internal string HelpTitle;
		internal uint HelpWnd;
		internal uint DialogWnd;
		internal bool FoundMainWindow;
		internal bool FoundDialog;

		/// <summary>
		/// EnumWindows callback. It reads up to 256 characters of the class name and matches
		/// "MS_WINHELP" case-insensitively. Returning false (0) once the window is found stops the
		/// enumeration.
		/// </summary>
		public Elrevia.Delphi.System.LongBool WindowEnumerationTester(uint wnd, int Info)
		{
			Elrevia.Delphi.System.LongBool __result;
			System.Text.StringBuilder Name;
			Name = new System.Text.StringBuilder(256);
			Elrevia.Vcl.Windows.Unit.GetClassName(wnd, Name, Name.Capacity);
			if (Elrevia.Vcl.SysUtils.Unit.SameText(Name.ToString(), "MS_WINHELP"))
			{
				HelpWnd = wnd;
				FoundMainWindow = true;
			}
			__result = (Elrevia.Delphi.System.LongBool)(-((!FoundMainWindow) ? 1 : 0));
			return __result;
		}

		/// <summary>
		/// Same scheme for dialog windows, but with a case-sensitive class-name match; it stops at
		/// the first dialog found.
		/// </summary>
		public Elrevia.Delphi.System.LongBool DialogEnumerationTester(uint wnd, int Info)
		{
			Elrevia.Delphi.System.LongBool __result;
			System.Text.StringBuilder Name;
			Name = new System.Text.StringBuilder(256);
			Elrevia.Vcl.Windows.Unit.GetClassName(wnd, Name, Name.Capacity);
			if (Elrevia.Vcl.SysUtils.Unit.SameStr(Name.ToString(), "#32770"))
			{
				FoundDialog = true;
				DialogWnd = wnd;
			}
			__result = (Elrevia.Delphi.System.LongBool)(-((!FoundDialog) ? 1 : 0));
			return __result;
		}
	}
}
