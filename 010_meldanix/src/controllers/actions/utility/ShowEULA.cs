/*
 * Opens the licence agreement kept in the application folder. On Windows 8, 8.1 and 10 it opens
 * eula.pdf through the shell. Elsewhere it uses the PDF only when an executable is registered for
 * .pdf and the file exists; otherwise it falls back to eula.rtf. The association check calls the
 * native AssocQueryString twice, once to size the buffer and once to fill it.
 */
using meldanix.interfaces;
using System.IO;
using PelviMex.Actions;
using PelviMex.Utilities;
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace meldanix.controllers.actions.utility
{
    public class ShowEULA : ActionForUIElementBase
    {
    
        [DllImport("Shlwapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern uint AssocQueryString(AssocF flags, AssocStr str,
                                            string pszAssoc, string pszExtra,
                                            [Out] StringBuilder pszOut,
                                            [In, Out] ref uint pcchOut);
        
        public override void Execute()
        {
			if (MainController.Instance.CustomizationManager.IsWindows8 || MainController.Instance.CustomizationManager.IsWindows8Dot1 || MainController.Instance.CustomizationManager.IsWindows10)
			{
				// The shell launch lets Windows pick the PDF handler. The path is quoted because
				// the startup folder may contain spaces. This path does not check that the file
				// exists.
				RunExternalToolAction rea1 = new RunExternalToolAction("\"" + Application.StartupPath + "\\eula.pdf" + "\"");
				rea1.UseShellExecute = true;
				rea1.UseTaskUACLaunch = false;
				MainController.Instance.ActionManager.Execute(rea1);
				return;
			}

	        var localPath = Application.StartupPath + "\\eula.pdf";
            string association;
            if (FileExtentionInfo(AssocStr.Executable, ".pdf", out association) && File.Exists(localPath))
            {
                MainController.Instance.ActionManager.Execute(new RunExternalToolAction("\"" + localPath + "\""));
            }
            else
            {
                MainController.Instance.ActionManager.Execute(new RunExternalToolAction("\"" + Application.StartupPath + "\\eula.rtf" + "\""));
            }
        }

        /// <summary>
        /// Flag values passed to AssocQueryString; Init_ByExeName and Open_ByExeName share 0x2 and
        /// are interchangeable.
        /// </summary>
        [Flags]
        public enum AssocF
        {
            Init_NoRemapCLSID = 0x1,
            Init_ByExeName = 0x2,
            Open_ByExeName = 0x2,
            Init_DefaultToStar = 0x4,
            Init_DefaultToFolder = 0x8,
            NoUserSettings = 0x10,
            NoTruncate = 0x20,
            Verify = 0x40,
            RemapRunDll = 0x80,
            NoFixUps = 0x100,
            IgnoreBaseClass = 0x200
        }
        /// <summary>
        /// Numbered from 1 to match the native association-string values, so entries must keep
        /// their order.
        /// </summary>
        public enum AssocStr
        {
            Command = 1,
            Executable,
            FriendlyDocName,
            FriendlyAppName,
            NoOpen,
            ShellNewValue,
            DDECommand,
            DDEIfExec,
            DDEApplication,
            DDETopic
        }

        public static bool FileExtentionInfo(AssocStr assocStr, string doctype, out string output)
        {
            uint pcchOut = 0;
            // This first call passes no buffer, so the native function only writes the required
            // length into pcchOut.
            AssocQueryString(AssocF.Verify, assocStr, doctype, null, null, ref pcchOut);

            StringBuilder pszOut = new StringBuilder((int)pcchOut);
            uint pcchOut2 = AssocQueryString(AssocF.Verify, assocStr, doctype, null, pszOut, ref pcchOut);

            output = pszOut.ToString();
            try
            {
                // A handler path that does not end in exe, compared case-insensitively, counts as
                // no association.
                if (!output.ToLower().EndsWith("exe"))
                {
                    pcchOut2 = 1;
                }
            }
            catch
            {
                pcchOut2 = 1; 
            }

            // True only when the native call returned zero (S_OK) and the handler ends in exe.
            return (pcchOut2 == 0);
        }

        public override bool CanExecute()
        {
            return true;
        }
    }
}
