/*
 * Starts the application by pointing the working directory at the executable's folder, naming the
 * UI thread and setting up WinForms rendering, then running the MainController singleton with the
 * command-line arguments. An AuthenticationFailed exception is logged, reported in a localized
 * error box and followed by an exit action through the controller's ActionManager. Any other
 * exception is logged as fatal and rethrown.
 */
namespace meldanix
{
    using System;
    using System.Diagnostics;
    using System.Threading;
    using System.Windows.Forms;

    using meldanix.controllers;
    using meldanix.controllers.actions.utility;
    using meldanix.helpers.externalinterfaces;
    using meldanix.interfaces;
    using meldanix.models.properties;
    using meldanix.views.custom.utilities;

    using meldanix.views.pages.advancedtools;

    using Properties;

    /// <summary>
    /// Main program class for the PelviMex application.  
    /// 
    /// This simply starts the main controller, and uses the main controller's ActionManager
    /// to Exit the program if the license authentication fails.
    /// </summary>
    static class Program
    {
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(Program));

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string [] args)
        {
            // Relative paths used elsewhere, such as the report template under Resources, then
            // resolve from the executable's folder wherever the program was launched from.
            Environment.CurrentDirectory = Application.StartupPath;

            Thread.CurrentThread.Name = "MainGUI";
            Application.EnableVisualStyles();
            // WinForms throws if this is called after the first window has been created, so it
            // must stay ahead of the controller start.
            Application.SetCompatibleTextRenderingDefault(false);

            MainController controller = MainController.Instance;
            StartController_HandelAsapiAuthenticationErrors(args, controller);
        }

        private static void StartController_HandelAsapiAuthenticationErrors(string[] args, MainController controller)
        {
            try
            {
                controller.Start(args);
            }
            catch (AuthenticationFailed ex)
            {
                // The exception text is added only when it is non-empty, so an empty message logs
                // just this prefix.
                string message = "Catch All - Authentication Exception: ";

                if (!String.IsNullOrEmpty(ex.Message))
                {
                    message += ex.Message;
                }

                LOG.Error(message);

                MeldanixMessageBox.Show(MeldanixLocalization.GetString("licenseAuthenticationFailed"),
                   MeldanixLocalization.GetString("TestResult.-4"),
                   MessageBoxButtons.OK, MessageBoxIcon.Error);

                MainController.Instance.ActionManager.Execute(new ExitAction(false));
            }
            catch (System.Exception e)
            {
                LOG.Fatal("Man, we've hit a major error: " + e.Message + "; " + e.StackTrace);
                // The stack trace is already in the log, and rethrowing still lets the error end
                // Main.
                throw e;
            }
        }
    }
}
