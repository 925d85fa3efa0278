/*
 * Declares an interface that checks whether an ALink, topic or integer context can be shown from a
 * file and supplies help strings and paths, plus an internal four-value command enum.
 */
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.WinHelpViewer
{
    public interface IWinHelpTester
    {
        bool CanShowALink([In] string ALink, [In] string FileName);
        bool CanShowTopic([In] string Topic, [In] string FileName);
        bool CanShowContext([In] int Context, [In] string FileName);
        Elrevia.Vcl.Classes.TStringList GetHelpStrings([In] string ALink);
        string GetHelpPath();
        string GetDefaultHelpFile();
    }

    internal enum TWHCommandType : byte
    {
        twhContext = 0,
        twhCommand = 1,
        twhContents = 2,
        twhQuit = 3
    }
}
