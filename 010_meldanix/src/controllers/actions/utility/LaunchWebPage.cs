/*
 * Opens a URL in a browser. Execute refuses in service mode and moves the work off the UI thread.
 * ExecuteInternal then checks privacy consent for proxy URLs, resolves the URL to an executable
 * one through the internet core, and launches it. Resolution failures show a no-connection or
 * proxy-failure dialog. If launching throws, a fixed browser path under Program Files is tried,
 * and if that also throws, a localized no-browser message is shown. Dialogs are queued to the UI
 * thread when running elsewhere and skipped when suppressDialogs is set.
 */
using System;
using System.Diagnostics;
using System.Threading;
using PelviMex.Internet;
using PelviMex.View;
using meldanix.interfaces;
using meldanix.models.properties;
using meldanix.views.windows.dialogs;

namespace meldanix.controllers.actions.utility
{
    public class LaunchWebPage : ActionForUIElementBase
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(LaunchWebPage));

        /// <summary>
        /// Set by ExecuteInternal to the resolved URL; it stays null if consent is refused before
        /// resolution.
        /// </summary>
        public string ActualUrl { get; private set; }

        /// <summary>
        /// Passed unchanged to GetExecutableUrl along with Url.
        /// </summary>
        public System.Collections.Hashtable Substitutions { get; set; }

        /// <summary>
        /// Trimmed. It stays null when the constructor gets null; that case is only logged.
        /// </summary>
        public readonly string Url;
        private readonly ILaunchWebpagePrivacyConsentHandler privacyConsentHandler;
        public readonly bool suppressDialogs;
        /// <summary>
        /// Holds the failure text for ShowMessage, since QueueTask takes a parameterless method.
        /// </summary>
        private string localizedMessage;

        /// <summary>
        /// The shorter constructors use DefaultLaunchWebpagePrivacyHandler for consent.
        /// </summary>
        public LaunchWebPage(string url)
            : this(url, suppressDialogs: false, privacyConsentHandler: new DefaultLaunchWebpagePrivacyHandler())
        {

        }

        public LaunchWebPage(string url, bool suppressDialogs)
            : this(url, suppressDialogs, privacyConsentHandler: new DefaultLaunchWebpagePrivacyHandler())
        {

        }

        public LaunchWebPage(string url, bool suppressDialogs, ILaunchWebpagePrivacyConsentHandler privacyConsentHandler)
        {
            if (url != null)
            {
                Url = url.Trim();
            }
            else
            {
                LOG.Error("url is null");
            }
            this.privacyConsentHandler = privacyConsentHandler;
            this.suppressDialogs = suppressDialogs;
            HeaderString = "LaunchWebPage";
        }

        private string GetActualUrl(out UrlResult result)
        {
            return MainController.Instance.Core.Internet.GetExecutableUrl(Url, Substitutions, out result);
        }

        public override void Execute()
        {
            if (MainController.Instance.Core.Configuration.HasCommandLineOption("service"))
            {
                LOG.Debug("Preventing the app from opening web pages when running in Session 0 (service mode).");
                return;
            }
            // look explicitly for the UI thread; if this is run from a UI element, we want it to run on a 
            // non-UI thread to get normal dialog boxes.
            if (MainController.Instance.Core.UISynchronization.IsCurrentThreadNotTheUIThread)
            {
                // Already off the UI thread, so it runs inline. From the UI thread a new thread is
                // started and not waited on.
                ExecuteInternal(null);
            }
            else
            {
                Thread thread = new Thread(new ParameterizedThreadStart(ExecuteInternal));
                thread.Start();
            }
        }

        public override bool CanExecute()
        {
            return true;
        }

		public bool CacheAction() {
			return false;
		}

        public override String ToString()
        {
            return String.Format("meldanix.controllers.actions.utility.LaunchWebPage {{Url: {0}}}", Url);
        }

        private static void ShowNoConnection()
        {
            MainController.Instance.ViewController.ShowMessageBox(MeldanixLocalization.GetString("rma.internet.connection.required"),
                                         MeldanixLocalization.GetString("title"),
                                         MELDANIXMessageBoxOption.OK,
                                         MELDANIXMessageBoxLook.WARNING,
                                         MELDANIXMessageBoxType.CONFIRM);
        }

        private void ShowMessage()
        {
            MainController.Instance.ViewController.ShowMessageBox(localizedMessage);
        }

        private static void ShowProxyFailure()
        {
            if (PelviMex.Core.Instance.Configuration.HasCommandLineOption("service"))
            {
                LOG.Debug("Suppressing proxy failure message because the UI is running in service mode");
                return;
            }

            new ProxyURLFailureDialog().ShowDialog();
        }

        private void ExecuteInternal(object o)
        {
            bool success = false;
            try
            {
                // Consent is checked only when this customization flag is off and the URL starts
                // with "proxy". A refusal returns without any fallback.
                if (!MainController.Instance.CustomizationManager.IsDell
                    && Url.StartsWith("proxy")
                    && !privacyConsentHandler.ShouldLaunchWebpage())
                {
                    LOG.Debug("Not launching the proxy url because the user is not opted in to downloads.");
                    return;
                }

                UrlResult urlGetResult;
                ActualUrl = GetActualUrl(out urlGetResult);

                // An unreachable host shows the no-connection dialog and returns; the browser
                // fallback is not tried.
                if (urlGetResult == UrlResult.UnableToReachHost)
                {
                    if (!suppressDialogs)
                    {
                        if (MainController.Instance.Core.UISynchronization.IsCurrentThreadNotTheUIThread)
                        {
                            MainController.Instance.Core.UISynchronization.QueueTask(ShowNoConnection);
                        }
                        else
                        {
                            ShowNoConnection();
                        }
                    }
                    return;
                }
                // An empty result or a non-executable URL shows the proxy-failure dialog and
                // returns, again without the fallback.
                if (String.IsNullOrEmpty(ActualUrl) || urlGetResult == UrlResult.NotExecutable)
                {
                    LOG.Error("Url not launched, as executable url could not be retrieved for potentially non-executable url: " + Url);
                    if (!suppressDialogs)
                    {
                        if (MainController.Instance.Core.UISynchronization.IsCurrentThreadNotTheUIThread)
                        {
                            MainController.Instance.Core.UISynchronization.QueueTask(ShowProxyFailure);
                        }
                        else
                        {
                            ShowProxyFailure();
                        }
                    }
                    return;
                }

                LOG.Debug("Attempting to launch url: " + ActualUrl);

                // With the IsXP flag the shell starts the URL directly; otherwise the default
                // browser command is run as an external tool.
                if (MainController.Instance.CustomizationManager.IsXP)
                {
                    Process.Start(ActualUrl);
                }
                else
                {
                    string browserCommand = PelviMex.Utilities.SystemInformation.OperatingSystem.OperatingSystem.GetDefaultBrowserCommand(ActualUrl);
                    LOG.Debug("Browser command: " + browserCommand);
                    MainController.Instance.ActionManager.Execute(new RunExternalToolAction(browserCommand));
                }
                success = true;
            }
            catch (Exception e)
            {
                // Any exception from resolution or launch is logged and leads to the fallback
                // below.
                LOG.Info("Swallowed exception: " + e);
                success = false;
            }


            if (!success)
            {
                try
                {
                    // The fallback is given the raw Url, not ActualUrl.
                    string toolPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                    toolPath += "\\Internet Explorer\\iexplore.exe";
                    LOG.Debug("Attempting to launch ie: " + toolPath);

                    if (MainController.Instance.CustomizationManager.IsXP)
                    {
                        Process.Start(toolPath, Url);
                    }
                    else
                    {
                        MainController.Instance.ActionManager.Execute(new RunExternalToolAction(toolPath, Url));
                    }
                    success = true;
                }
                catch (Exception e)
                {
                    LOG.Info("Swallowed exception: " + e);
                    success = false;
                }
            }

            // Reached only when both launch attempts threw. The message is stored in
            // localizedMessage before being queued so that ShowMessage can read it.
            if (!success)
            {
                string retMsg = MeldanixLocalization.GetString("launchwebpage.error.nobrowser", new Params("url", Url));
                LOG.Info("LaunchWebPage failure notice: " + retMsg);
                if (!suppressDialogs)
                {
                    localizedMessage = retMsg;
                    if (MainController.Instance.Core.UISynchronization.IsCurrentThreadNotTheUIThread)
                    {
                        MainController.Instance.Core.UISynchronization.QueueTask(ShowMessage);
                    }
                    else
                    {
                        ShowMessage();
                    }
                }
            }
        }

    }
}
