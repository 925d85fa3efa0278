/*
 * Defines the contracts of a pluggable help system. Viewers report their name and which keywords,
 * topics or context IDs they handle, then show help. A manager gives viewers a handle and help
 * file and releases them by ID, and selectors choose from string lists. IHelpSystem is the front
 * end callers use. Extended and special viewers layer topic, context and direct WinHelp-style
 * calls on top of the basic viewer.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.HelpIntfs;
namespace Elrevia.Vcl.HelpIntfs {
    using WndProc = System.Windows.Forms.Message;

    public interface ICustomHelpViewer {
        string GetViewerName();
        int UnderstandsKeyword([In] string HelpString);
        TStringList GetHelpStrings([In] string HelpString);
        bool CanShowTableOfContents();
        void ShowTableOfContents();
        void ShowHelp([In] string HelpString);
        /// <summary>
        /// The ViewerID passed here is the same kind of value that IHelpManager.Release takes.
        /// </summary>
        void NotifyID([In] int ViewerID);
        void SoftShutDown();
        void ShutDown();
    }
    public interface IExtendedHelpViewer : ICustomHelpViewer {
        bool UnderstandsTopic([In] string Topic);
        void DisplayTopic([In] string Topic);
        bool UnderstandsContext([In] int ContextID, [In] string HelpFileName);
        void DisplayHelpByContext([In] int ContextID, [In] string HelpFileName);
    }
    public interface IHelpManager {
        int GetHandle();
        string GetHelpFile();
        void Release([In] int ViewerID);
    }
    public interface IHelpSelector {
        int SelectKeyword(TStrings Keywords);
        int TableOfContents(TStrings Contents);
    }
    public interface IHelpSelector2 : IHelpSelector {
        int SelectContext(TStrings Viewers);
    }
    public interface IHelpSystem {
        void ShowHelp([In] string HelpKeyword, [In] string HelpFileName);
        void ShowContextHelp([In] int ContextID, [In] string HelpFileName);
        void ShowTableOfContents();
        void ShowTopicHelp([In] string Topic, [In] string HelpFileName);
        void AssignHelpSelector(IHelpSelector Selector);
        bool Hook(int Handle, string HelpFile, ushort Comand, int Data);
    }
    public interface ISpecialWinHelpViewer : IExtendedHelpViewer, ICustomHelpViewer {
        bool CallWinHelp(int Handle, [In] string HelpFile, ushort Command, int Data);
    }
}
