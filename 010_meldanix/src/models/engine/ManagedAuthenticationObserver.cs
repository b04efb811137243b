/*
 * Handles authentication callbacks from the asapi engine. A failure is logged and recorded in
 * HasAuthenticationFailed, and the user is shown an error unless the scheduled-task or nochrome
 * command-line option was given. The process then exits with code -9. Completion is only logged.
 */
using System;
using asapi;
using meldanix.controllers;
using meldanix.helpers.Utilities;
using meldanix.models.properties;
using PelviMex.View;

namespace meldanix.models.engine
{
    using meldanix.interfaces;

    internal class ManagedAuthenticationObserver : AuthenticationObserver
    {
        private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof (ManagedAuthenticationObserver));

        public bool HasAuthenticationFailed { get; private set; }

        public override bool getUUID(MeldanixStringReference uuid)
        {
            Log.Error("getUUID method of authentication observer not implemented");
            throw new ApplicationException("getUUID not implemented");
        }

        public override bool handleAuthenticationFailed()
        {
            Log.Error("On handle authentication failed");

            this.HasAuthenticationFailed = true;

            // Either option skips the splash cleanup and the message box, so runs with either
            // option exit without showing anything.
            if (!MainController.Instance.CommandLineManager.HasGivenOption("scheduled-task") && !MainController.Instance.CommandLineManager.HasGivenOption("nochrome"))
            {
                UtilSplashKiller.KillSplashScreens();

                // In safe mode a separate safe-mode message is shown instead of the license error
                // box.
                if (!WindowsSystem.isOsInSafeMode())
                {
                    MainController.Instance.ViewController.ShowMessageBox(MeldanixLocalization.GetString("licenseAuthenticationFailed"), MeldanixLocalization.GetString("TestResult.-4"), MELDANIXMessageBoxOption.OK,
                        MELDANIXMessageBoxLook.ERROR);
                }
                else
                {
                    MainController.Instance.ViewController.ShowMessageBox(MeldanixLocalization.GetString("CUIWindow.safeModeError"));
                }
            }

            // Reached on every path, so the process ends here and the caller never sees the return
            // value.
            System.Environment.Exit(-9);
            return false;
        }

        public override void handleAuthenticationProcessComplete()
        {
            Log.Debug("On handle authentication process complete");
        }
    }
}
