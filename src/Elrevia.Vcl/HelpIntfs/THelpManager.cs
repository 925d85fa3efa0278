/*
 * Routes help requests from the application to whichever registered help viewers claim them.
 * RegisterViewer files each viewer under a rising ID, and Release removes it by that ID. Each
 * Show* method walks a copy of the list and keeps the viewers that say yes. It throws
 * EHelpSystemException when none do, and otherwise lets the selector choose or takes the first.
 * Hook turns a WinHelp-style command into one of these calls and records the handle and file that
 * viewers read back through GetHandle and GetHelpFile.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.HelpIntfs
{
	/// <summary>Raised by the help system when no registered viewer can show the help asked for.</summary>
	public class EHelpSystemException : Exception
	{
		public EHelpSystemException()
			: base()
		{
		}

		public EHelpSystemException(string Message)
			: base(Message)
		{
		}
	}

	/// <summary>
	/// The help system: keeps the registered help viewers, hands each request to the viewers that
	/// understand it (asking the help selector to choose when several do) and gives the viewers the
	/// window handle and help file of the request under way.
	/// </summary>
	internal class THelpManager : IHelpManager, IHelpSystem
	{
		private sealed class TViewerEntry
		{
			public int ID;
			public ICustomHelpViewer Viewer;
		}

		internal ArrayList FViewers = new ArrayList();
		internal int FNextID;
		/// <summary>
		/// Within this class only Hook writes it, so GetHandle returns 0 until the first Hook call.
		/// </summary>
		internal int FHandle;
		/// <summary>
		/// Hook, ShowHelp, ShowContextHelp and ShowTopicHelp set this before asking viewers, so a
		/// viewer calling GetHelpFile sees the current request's file. ShowTableOfContents leaves
		/// the previous value.
		/// </summary>
		internal string FHelpFile = "";
		internal IHelpSelector FHelpSelector;

		public THelpManager()
		{
		}

		/// <summary>
		/// IDs start at 1 and rise by one per call; they are never reused, and the same viewer
		/// registered twice gets two entries. NotifyID runs after the Add, so the viewer is already
		/// listed when it learns its ID.
		/// </summary>
		public IHelpManager RegisterViewer(ICustomHelpViewer NewViewer)
		{
			TViewerEntry Entry = new TViewerEntry();
			FNextID = FNextID + 1;
			Entry.ID = FNextID;
			Entry.Viewer = NewViewer;
			FViewers.Add(Entry);
			NewViewer.NotifyID(Entry.ID);
			return this;
		}

		// IHelpManager
		public int GetHandle()
		{
			return FHandle;
		}

		public string GetHelpFile()
		{
			return FHelpFile;
		}

		/// <summary>
		/// Walks backwards so that RemoveAt cannot shift an unvisited entry into the current index.
		/// Every entry with the ID is removed; an unknown ID changes nothing.
		/// </summary>
		public void Release([In] int ViewerID)
		{
			for (int I = FViewers.Count - 1; I >= 0; I--)
				if (((TViewerEntry)FViewers[I]).ID == ViewerID)
					FViewers.RemoveAt(I);
		}

		// IHelpSystem
		public void ShowHelp([In] string HelpKeyword, [In] string HelpFileName)
		{
			FHelpFile = HelpFileName;
			TStringList Keywords = new TStringList();
			ArrayList Owners = new ArrayList();
			// Keywords and Owners grow together, so index i names both a keyword and the viewer
			// that offered it. For example, if viewer A returns two strings and B returns none,
			// Keywords is [a1, a2, HelpKeyword] and Owners is [A, A, B].
			foreach (TViewerEntry Entry in ViewerSnapshot())
				if (Entry.Viewer.UnderstandsKeyword(HelpKeyword) > 0)
				{
					TStringList Strings = Entry.Viewer.GetHelpStrings(HelpKeyword);
					if (Strings == null || Strings.Count == 0)
					{
						Keywords.Add(HelpKeyword);
						Owners.Add(Entry.Viewer);
					}
					else
						for (int I = 0; I < Strings.Count; I++)
						{
							Keywords.Add(Strings[I]);
							Owners.Add(Entry.Viewer);
						}
				}
			if (Owners.Count == 0)
				throw new EHelpSystemException(Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), "Elrevia.Vcl.HelpIntfs:hNothingFound"));
			int Index = 0;
			// With one candidate or no selector the first one wins. A selector index outside the
			// list, such as -1, shows nothing and raises nothing.
			if (Owners.Count > 1 && FHelpSelector != null)
				Index = FHelpSelector.SelectKeyword(Keywords);
			if (Index >= 0 && Index < Owners.Count)
				((ICustomHelpViewer)Owners[Index]).ShowHelp(Keywords[Index]);
		}

		public void ShowContextHelp([In] int ContextID, [In] string HelpFileName)
		{
			FHelpFile = HelpFileName;
			ArrayList Viewers = new ArrayList();
			foreach (TViewerEntry Entry in ViewerSnapshot())
			{
				IExtendedHelpViewer Viewer = Entry.Viewer as IExtendedHelpViewer;
				if (Viewer != null && Viewer.UnderstandsContext(ContextID, HelpFileName))
					Viewers.Add(Viewer);
			}
			if (Viewers.Count == 0)
				throw new EHelpSystemException(Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), "Elrevia.Vcl.HelpIntfs:hNoContext"));
			// A negative index from SelectViewer means no viewer is called.
			int Index = SelectViewer(Viewers);
			if (Index >= 0)
				((IExtendedHelpViewer)Viewers[Index]).DisplayHelpByContext(ContextID, HelpFileName);
		}

		public void ShowTableOfContents()
		{
			ArrayList Viewers = new ArrayList();
			TStringList Names = new TStringList();
			foreach (TViewerEntry Entry in ViewerSnapshot())
				if (Entry.Viewer.CanShowTableOfContents())
				{
					Viewers.Add(Entry.Viewer);
					Names.Add(Entry.Viewer.GetViewerName());
				}
			if (Viewers.Count == 0)
				throw new EHelpSystemException(Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), "Elrevia.Vcl.HelpIntfs:hNoTableOfContents"));
			int Index = 0;
			// Unlike the context and topic requests, this choice goes through the plain
			// IHelpSelector, by viewer name.
			if (Viewers.Count > 1 && FHelpSelector != null)
				Index = FHelpSelector.TableOfContents(Names);
			if (Index >= 0 && Index < Viewers.Count)
				((ICustomHelpViewer)Viewers[Index]).ShowTableOfContents();
		}

		public void ShowTopicHelp([In] string Topic, [In] string HelpFileName)
		{
			FHelpFile = HelpFileName;
			ArrayList Viewers = new ArrayList();
			foreach (TViewerEntry Entry in ViewerSnapshot())
			{
				IExtendedHelpViewer Viewer = Entry.Viewer as IExtendedHelpViewer;
				if (Viewer != null && Viewer.UnderstandsTopic(Topic))
					Viewers.Add(Viewer);
			}
			if (Viewers.Count == 0)
				throw new EHelpSystemException(Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), "Elrevia.Vcl.HelpIntfs:hNoTopics"));
			int Index = SelectViewer(Viewers);
			if (Index >= 0)
				((IExtendedHelpViewer)Viewers[Index]).DisplayTopic(Topic);
		}

		public void AssignHelpSelector(IHelpSelector Selector)
		{
			FHelpSelector = Selector;
		}

		/// <summary>
		/// A WinHelp-style command: a viewer that takes WinHelp commands gets it as it is; otherwise
		/// the commands that ask for a context, the contents or a keyword become those requests.
		/// </summary>
		public bool Hook(int Handle, string HelpFile, ushort Comand, int Data)
		{
			FHandle = Handle;
			FHelpFile = HelpFile;
			// The first ISpecialWinHelpViewer in registration order receives every command. Its
			// answer is returned even for commands the switch below would handle or reject.
			foreach (TViewerEntry Entry in ViewerSnapshot())
			{
				ISpecialWinHelpViewer Viewer = Entry.Viewer as ISpecialWinHelpViewer;
				if (Viewer != null)
					return Viewer.CallWinHelp(Handle, HelpFile, Comand, Data);
			}
			switch (Comand)
			{
				case Elrevia.Vcl.Windows.Unit.HELP_CONTEXT:
				case Elrevia.Vcl.Windows.Unit.HELP_CONTEXTPOPUP:
					ShowContextHelp(Data, HelpFile);
					return true;
				case Elrevia.Vcl.Windows.Unit.HELP_CONTENTS:
					ShowTableOfContents();
					return true;
				case Elrevia.Vcl.Windows.Unit.HELP_KEY:
				case Elrevia.Vcl.Windows.Unit.HELP_PARTIALKEY:
					// Data is read as a pointer to a string, and 0 gives an empty keyword. The
					// Show* calls in this switch throw EHelpSystemException when no viewer fits,
					// and Hook passes that on.
					ShowHelp(Data == 0 ? "" : Marshal.PtrToStringAuto((IntPtr)Data), HelpFile);
					return true;
				case Elrevia.Vcl.Windows.Unit.HELP_QUIT:
					foreach (TViewerEntry Entry in ViewerSnapshot())
						Entry.Viewer.SoftShutDown();
					return true;
				default:
					return false;
			}
		}

		private ArrayList ViewerSnapshot()
		{
			// A shallow copy: a viewer that registers or releases during a loop changes FViewers,
			// not the list being enumerated, so the ArrayList enumerator does not throw.
			return (ArrayList)FViewers.Clone();
		}

		/// <summary>The viewer to use among several: the selector chooses by viewer name when it can.</summary>
		private int SelectViewer(ArrayList Viewers)
		{
			// Only an IHelpSelector2 can choose here; a plain IHelpSelector is ignored. An index
			// at or past the count becomes -1.
			IHelpSelector2 Selector = FHelpSelector as IHelpSelector2;
			if (Viewers.Count == 1 || Selector == null)
				return 0;
			TStringList Names = new TStringList();
			foreach (ICustomHelpViewer Viewer in Viewers)
				Names.Add(Viewer.GetViewerName());
			int Index = Selector.SelectContext(Names);
			return Index < Viewers.Count ? Index : -1;
		}
	}
}
