/*
 * Reboots the machine and exits the program. When relaunch arguments are given, it first registers
 * a run-once launcher so the program starts again with those arguments after the next sign-in.
 */
using appupdatercommon.utilities;
using meldanix.interfaces;
using PelviMex.Actions;
using System;
using System.Windows.Forms;

namespace meldanix.controllers.actions.utility
{
    public class SilentRebootAction : ActionForUIElementBase
    {
        public string RelaunchArguments { get; protected set; }
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(SilentRebootAction));

        public SilentRebootAction(string relaunchArguments)
        {
            RelaunchArguments = relaunchArguments;
        }

        private void SetLauncherInRegistry()
        {
            // A RunOnce value under the current user runs once at that user's next logon, and
            // Windows then removes it.
            var key = RegistryWriter.Open(Registry.Hive.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\RunOnce");
            if (key == null)
            {
                LOG.Error("Error opening registry keySOFTWARE\\Microsoft\\Windows\\CurrentVersion\\RunOnce");
                return;
            }

            var launcher = "pcdlauncher.exe";
            if (MainController.Instance.CustomizationManager.IsVista)
            {
                launcher = "sessionchecker.exe";
            }
            
            // With arguments "-startingpage bsod", the value is the quoted launcher path followed
            // by the arguments, as in "<startup folder>\pcdlauncher.exe" -startingpage bsod.
            String value = "\"" + Application.StartupPath + "\\" + launcher +  "\" " + RelaunchArguments;
            key.Write("pcdlauncher", value, Microsoft.Win32.RegistryValueKind.String);
        }

        public override void Execute()
        {
            // Null or empty arguments skip the registry entry. A missing key is only logged. In
            // both cases the reboot still goes ahead.
            if (!String.IsNullOrEmpty(RelaunchArguments))
                SetLauncherInRegistry();

            // The reboot action is executed before the exit action.
            MainController.Instance.ActionManager.Execute(MainController.Instance.ViewController.ActionFactory.CreateRebootComputer());
            MainController.Instance.ActionManager.Execute(new ExitAction(false, MeldanixExitCode.OdeRebootRequired));
        }

        public override bool CanExecute()
        {
            return true;
        }
    }
}
