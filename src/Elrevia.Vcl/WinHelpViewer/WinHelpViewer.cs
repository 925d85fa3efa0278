/*
 * Keeps one shared help viewer and its registration state. Initialization builds the viewer and
 * registers it, and a help manager is handed back into the viewer. Finalization shuts the viewer
 * down only if a manager was recorded, then clears the shared interface references. FindWinHelp
 * scans the top-level windows with a finder object whose flags start cleared.
 */
using System;using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.HelpIntfs;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.WinHelpViewer
{
	public class Unit
	{
		
		/// <summary>
		/// Holds a resource key in the form "unit:name" rather than the message text.
		/// </summary>
		[TResourceKeyString]
		public const String hNoKeyword = "Elrevia.Vcl.WinHelpViewer:hNoKeyword";
		
		public static IWinHelpTester WinHelpTester;
		
		public static String ViewerName;
		
		internal static TWinHelpViewer HelpViewer;
		
		internal static Elrevia.Vcl.HelpIntfs.ICustomHelpViewer HelpViewerIntf;
		
		static Unit()
		{

			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Classes.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.HelpIntfs.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Windows.Unit).TypeHandle);
			
			global::Elrevia.Delphi.System.Unit.AddFinalization(new _FinalizeHandler(global::Elrevia.Vcl.WinHelpViewer.Unit.Finalization));
			
			Initialization();
		}
		
		internal static TWinHelpFinder FindWinHelp()
		{

			TWinHelpFinder result = new TWinHelpFinder();
			TWinHelpFinder Finder;
			Finder = result;
			// The flags and handle are reset before enumeration, so each call starts with nothing
			// found.
			Finder.FoundMainWindow = false;
			Finder.FoundDialog = false;
			Finder.HelpWnd = 0;
			// EnumWindows calls WindowEnumerationTester for each top-level window, passing 0 as
			// the extra argument.
			global::Elrevia.Vcl.Windows.Unit.EnumWindows(new TFNWndEnumProc(Finder.WindowEnumerationTester), 0);
			return result;
		}
		
		public static void Finalization()
		{
			try
			{
				// A non-null FHelpManager means registration handed back a manager, so the viewer
				// is shut down through InternalShutDown.
				if(Unit.HelpViewer.FHelpManager != null)
					Unit.HelpViewer.InternalShutDown();
				Unit.HelpViewerIntf = null;
				Unit.WinHelpTester = null;
			}
			finally
			{
			}
		}
		
		public static void Initialization()
		{

			Unit.HelpViewer = new TWinHelpViewer();
			// RegisterViewer writes the manager into the viewer's FHelpManager through the out
			// parameter. Finalization reads that field to decide whether to call InternalShutDown.
			global::Elrevia.Vcl.HelpIntfs.Unit.RegisterViewer(Unit.HelpViewerIntf, out Unit.HelpViewer.FHelpManager);
		}
	}
}
