using System;
using System.Collections.Generic;
using System.Text;


using PelviMex.Actions;

using meldanix.controllers;
using meldanix.interfaces;

using meldanix.models.properties;

namespace meldanix.models.messages
{
    /// <summary>
    ///  This class represents a welcome panel link that will be shown periodically on the homepage.
    ///  When clicked, it can either launch a report or update, or switch to a category page on the homepage.
    /// </summary>
    public class WelcomePanelLink
    {
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(WelcomePanelLink));

        /// <summary>
        ///  Constructor.  Saves off the strings that will be launched when the object's Launch method is called.
        /// </summary>
        public WelcomePanelLink(string key, string command)   
        {
            Text = GetLocalizedString(key);
            // Only this exact key marks the link as the Last Scan link.
            IsLastScan = (key == "homepage.welcome.last.scan");
            command_ = command;
        }
        
        /// <summary>
        /// This flag is shared by all links and is only ever set to true, never reset.
        /// </summary>
        private static bool isEnumerationComplete = false;
        
        /// <summary>
        ///  Loads in the list of welcome panel links from the property in the environment.props.
        ///  The property is a comma-separated list of alternating localization keys and commands:
        ///  name-from-localization,command,name-from-localization,command,...
        ///
        ///  For example:
        ///  homepage.welcome.demo,tab://homepage.welcome.demo,homepage.welcome.device.manager,scriptlet://category|report
        /// </summary>
        static public List<WelcomePanelLink> Load()
        {
            // If the first enumeration has already happened, the event will not fire again, so the
            // flag is set directly.
            if (MainController.Instance.EnumerationManager.HasFirstEnumerationHappened)
            {
                isEnumerationComplete = true;
            }
            else
            {
                // Each Load during enumeration adds another handler. They all set the same flag,
                // so the repeats are harmless.
                MainController.Instance.EnumerationManager.OnEnumerationFinished +=
                    new EnumerationFinishedHandler(delegate(object o, EnumerationFinishedEventArgs args)
                    {
                        isEnumerationComplete = true;
                    });
            }
            
            List<WelcomePanelLink> results = new List<WelcomePanelLink>();
            string linkList = AppSetting.HOMEPAGE_WELCOME_LINKS.StringValue;
            if (!String.IsNullOrEmpty(linkList))
            {
                // Empty items are dropped before pairing, so "a,,b" pairs a with b. A
                // whitespace-only item is not empty, so it stays in place and shifts the pairs.
                string[] linksArray = linkList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                // For every link pair we have in the list, add it.
                for (int i = 0; i < linksArray.Length - 1; i += 2)
                {
                    // The loop stops at Length - 1, so a trailing key without a command is
                    // ignored; e.g. five items give two links.
                    results.Add(new WelcomePanelLink(linksArray[i].Trim(), linksArray[i+1].Trim()));
                }
            }
            
            return results;
        }
        
        /// <summary>
        /// Handlers are never removed and stay registered for the life of the process.
        /// </summary>
        static private List<ExecuteNavigateToTabDelegate> onNavigateOperations = new List<ExecuteNavigateToTabDelegate>();

        /// <summary>
        ///  Called by the homepage, registers the Navigate-To-Tab event so that it will be called
        ///  should the user push a welcome panel link that has the tab command set.
        /// </summary>
        public static void RegisterForTabNavigation(ExecuteNavigateToTabDelegate onNavigate)
        {
            if (onNavigate != null)
            {
                lock (onNavigateOperations)
                {
                    onNavigateOperations.Add(onNavigate);
                }
            }
        }
        
        /// <summary>
        ///  Called whenever the page is to navigate to a tab.
        /// </summary>
        static private void OnNavigateToTab(string categoryId)
        {
            // Copy the functions over into a temporary list so that the list can be locked
            // only while the functions are being copied, then unlocked while the functions
            // are executed.
            List<ExecuteNavigateToTabDelegate> funcs = new List<ExecuteNavigateToTabDelegate>();
            lock (onNavigateOperations)
            {
                // The handlers are copied but not cleared, so, unlike the message flags, every
                // handler fires on every tab link.
                onNavigateOperations.ForEach((ExecuteNavigateToTabDelegate f) => {funcs.Add(f);});
            }
            
            // Handlers run outside the lock, so one may register another handler without changing
            // the list being iterated.
            funcs.ForEach((ExecuteNavigateToTabDelegate f) => {f.Invoke(categoryId);});
        }

        /// <summary>
        /// Gets the time delay (in milliseconds) between transitions in the welcome panel.
        /// </summary>
        static public int TimerDelay
        {
            get 
            {
                int timerDelay = AppSetting.HOMEPAGE_WELCOME_LINK_TIMER_INTERVAL.IntValue;
                // Zero or negative settings fall back to 5 seconds; e.g. a setting of 8 gives 8000
                // ms.
                if (timerDelay <= 0) {
                    timerDelay = 5;
                }
                return timerDelay * 1000; // convert to MS
            }
        }

        // Gets the localized text to display on the link.
        public string Text { get; private set; }

        // Returns whether or not this link is for the Last Scan.
        public bool IsLastScan { get; private set; }
        
        // Gets the command associated with the link.
        public string Command { get { return command_; } }
        
        private string command_;
        
        /// <summary>
        ///  Launches the command associated with the link - either a report, report-group, update, or
        ///  homepage tab.
        /// </summary>
        public void Launch()
        {
            const string scriptletPrefix = "scriptlet://";
            const string tabPrefix = "tab://";
            const string pagenavPrefix = "pagenav://";
            
            // scriptlet://<category-name>|<report-name>
            if (command_.StartsWith(scriptletPrefix)) {
            
                // Replace removes every occurrence of the prefix, not just the leading one.
                string scriptlet = command_.Replace(scriptletPrefix, "");
                // Empty parts are dropped, so "a||b" still gives two parts. Any other count does
                // nothing and logs nothing.
                string[] parts = scriptlet.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                
                // Confirm it's of the right number of separated elements, and run the scriptlet
                if (parts.Length == 2)
                { 
            		MainController.Instance.ActionManager.Execute(
            		    MainController.Instance.Core.ActionFactory.CreateShowActionItemAddOn(parts[0], parts[1]));                    
                }
            }
            else if (command_.StartsWith(tabPrefix)) {
            
                // Trim out the "normal" part of the tab
                string tab = command_.Replace(tabPrefix, "");
                
                OnNavigateToTab(tab);
                
                // note: caller is responsible for actual tabbing...
            }
            else if (command_.StartsWith(pagenavPrefix)) {
            
                IAction action = null;
                string page = command_.Replace(pagenavPrefix, "");
                
                // Page names are matched case-insensitively.
                switch (page.ToLowerInvariant())
                {
                    case "drivespacemanager":
                        action = MainController.Instance.Core.ActionFactory.CreateShowDiskUtilityAppPage();
                        break;
                    case "performanceandconfigurationhistory":
                        action = MainController.Instance.Core.ActionFactory.CreateShowPerformanceAndConfigurationHistoryPage();
                        break;
                    case "diagnosticpage":
                        action = MainController.Instance.Core.ActionFactory.CreateShowDiagnosticPage();
                        break;
                    case "applicationsettingspage":
                        action = MainController.Instance.Core.ActionFactory.CreateShowApplicationSettingsPage();
                        break;
                    case "scriptconfirmationpage":
                        // Until the first enumeration finishes, this link opens the diagnostic
                        // page instead.
                        if (isEnumerationComplete)
                        {
                            action = MainController.Instance.Core.ActionFactory.CreateShowScriptConfirmationPage();
                        }
                        else
                        {
                            // The initial enumeration scan might not have all the drivers loaded yet.
                            action = MainController.Instance.Core.ActionFactory.CreateShowDiagnosticPage();
                        }
                        break;
                    default:
                        LOG.Error("Unknown page specified from a welcome panel link: " + page);
                        break;
                }
                
        		if (action != null)
        		{
        		    MainController.Instance.ActionManager.Execute(action);
        		}
            }
            else
            {
                LOG.Error("Unknown command from a welcome panel link: " + command_);                
            }
        }

        /// <summary>
        ///  Convenience function that gets a key from localization (so that g# of Add-On
        ///  files is reduced) and replaces the {customer} variable with the customer name
        ///  associated with this app.
        /// </summary>
        private string GetLocalizedString(string key)
        {
            // Every "{customer}" in the string is replaced.
            return (MeldanixLocalization.GetString(key).Replace("{customer}", MeldanixLocalization.GetString("customer")));
        }
    }
}
