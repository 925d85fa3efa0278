/*
 * Keeps one shared THelpManager, created on first use by either RegisterViewer or GetHelpSystem.
 * Viewers registered through one call and the help system obtained through the other therefore act
 * on the same manager.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;

namespace Elrevia.Vcl.HelpIntfs
{
    public class Unit
    {
        /// <summary>
        /// Null until either public method first runs; both check it and create it, and nothing in
        /// this class sets it back to null.
        /// </summary>
        internal static THelpManager HelpManager;

        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Contnrs.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.RTLConsts.Unit).TypeHandle);
        }

        public static int RegisterViewer([In] ICustomHelpViewer newViewer, out IHelpManager Manager)
        {
            if (HelpManager == null)
            {
                HelpManager = new THelpManager();
            }
            Manager = HelpManager.RegisterViewer(newViewer);
            // The result is 0 on every path.
            return 0;
        }

        public static int GetHelpSystem(out IHelpSystem System)
        {
            if (HelpManager == null)
            {
                HelpManager = new THelpManager();
            }
            // The cast goes through object with as, so System is null rather than an exception
            // when THelpManager does not implement IHelpSystem.
            System = (object)HelpManager as IHelpSystem;
            return 0;
        }
    }
}
