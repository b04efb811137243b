/*
 * Builds the toolbar status kept in the registry. It counts failed, critical and warning
 * scriptlets and tracks new and critical message names. It then writes hover text, an optional
 * tooltip and a scanning flag under the IMS subkey of the application's LocalMachine base key.
 * AlertsChangedHandler refreshes the counts and UpdateNewMessagesImp refreshes the message lists;
 * either can trigger Write, which reads whatever both produced last. Nothing is written when
 * USE_TONOPAH is off or the base key is missing, and each write opens or creates the subkeys it
 * needs and closes them before returning.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using Microsoft.Win32;

using meldanix.controllers;
using meldanix.models.scriptlet.loader;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.controller;
using meldanix.models.properties;
using meldanix.controllers.tonopah;
using meldanix.helpers.externalinterfaces;
using meldanix.helpers.Utilities;
using meldanix.models.messages;
using meldanix.models.alerts;
using PelviMex;
using PelviMex.AddOn;
using MessageAlertType = meldanix.models.messages.MessageAlertType;

namespace meldanix.helpers.Utilities
{
    class TonopahResultsWriter
    {
        /// <summary>
        /// False when the silentenumeration option was given; AlertsChangedHandler then only
        /// updates the counts and does not write.
        /// </summary>
        private bool writeOnAlertsChanged;
        public TonopahResultsWriter()
        {
            if (!MainController.Instance.CommandLineManager.HasGivenOption("silentenumeration"))
            {
                writeOnAlertsChanged = true;
            }

            // Subscribing in the constructor means a writer recounts alerts on every change from
            // its creation on.
            AlertsCache.Instance.OnAlertsChanged += AlertsChangedHandler;
        }

        public void Write(bool writeTooltip)
        {
            if (AppSetting.USE_TONOPAH)
            {
                // Opens the base key under LocalMachine for writing, which needs rights to write
                // that hive; nothing is written while the installer's key is missing.
                RegistryKey parent = Registry.LocalMachine.OpenSubKey(AppSetting.REGISTRY_BASEDIRECTORY.StringValue, true);
                if (parent == null)
                {
                    return;
                }
                RegistryKey tonopahKey = OpenSubKey(parent, "IMS");

                String action;
                String tooltipDescription = "";
                String tooltipTitle = "";
                List<string> valuesToWrite = new List<string>();

                DateTime dateNow = DateTime.Now;

                bool isCritical = false;
                // Priority order: critical scriptlets or critical messages first, then new
                // messages when content display is on, then failures plus warnings, and otherwise
                // a passed message. For example, numFail 2, numWarning 1 and no messages gives the
                // issues text with {number} set to 3 and the click.view action.
                if (numCriticalFail > 0 || criticalMessages.Count > 0)
                {
                    valuesToWrite.Add(GetLocalizedString("toolbar.critical.problem"));
                    action = GetLocalizedString("toolbar.click.solve");
                    if (criticalMessages.Count > 0)
                    {
                        // When both critical messages and critical failures exist, the tooltip
                        // speaks of the messages; the hover text is the same either way.
                        tooltipTitle = ReplaceNumber("toolbar.critical.message", criticalMessages.Count);
                        tooltipDescription = GetLocalizedString("toolbar.click.view.important.messages");
                    }
                    else
                    {
                        tooltipTitle = GetLocalizedString("toolbar.critical.problem");
                        tooltipDescription = GetLocalizedString("toolbar.click.view.solve");
                    }
                    isCritical = true;
                }
                else
                {
                    bool isViewable = false;
                    if (TonopahSettings.Get.GlobalDisplayContent)
                    {
                        if (newMessages.Count > 0)
                        {
                            valuesToWrite.Add(ReplaceNumber("toolbar.new.messages", newMessages.Count));
                            isViewable = true;

                            tooltipDescription = GetLocalizedString("toolbar.click.view.important.messages");
                            tooltipTitle = ReplaceNumber("toolbar.new.messages.available", newMessages.Count);
                        }
                    }
                    // Still empty here means there is no critical state, and either there are no
                    // new messages or content display is off.
                    if (valuesToWrite.Count == 0)
                    {
                        if (numFail > 0 || numWarning > 0)
                        {
                            valuesToWrite.Add(ReplaceNumber("toolbar.issues.discovered", numFail + numWarning));
                            if (string.IsNullOrEmpty(tooltipDescription) || string.IsNullOrEmpty(tooltipTitle))
                            {
                                tooltipDescription = GetLocalizedString("toolbar.click.view.solve");
                                tooltipTitle = ReplaceNumber("toolbar.important.issues.discovered", numFail + numWarning);
                            }
                            isViewable = true;
                        }
                        else
                        {
                            // In the passed case the tooltip title and text stay empty, so
                            // WriteTooltipValues writes no tooltip.
                            valuesToWrite.Add(GetLocalizedString("toolbar.scan.passed"));
                        }
                    }
                    // The view action goes with messages or issues to look at; the passed case
                    // gets the launch action.
                    action = GetLocalizedString(isViewable ? "toolbar.click.view" : "toolbar.click.launch");
                }
                // Hover values are written on every call. The tooltip is written only when the
                // caller asked for it and the state is critical or the balloon setting is on.
                WriteHoverValues(tonopahKey, valuesToWrite, action, isCritical, dateNow);
                if (writeTooltip)
                {
                    //alway display callout balloons when critical
                    if (isCritical || AppSetting.TOOLBAR_POPUP_BALLOOONS.BoolValue)
                    {
                        WriteTooltipValues(tonopahKey, tooltipTitle, tooltipDescription, isCritical, dateNow);
                    }
                }
                tonopahKey.Close();
                parent.Close();
            }
        }

        private string ReplaceNumber(string key, int num)
        {
            // The count is capped at 9 before it is substituted, so 12 new messages are shown as
            // 9.
            if (num > 9)
                num = 9;
            return GetLocalizedString(key, "{number}", num.ToString());
        }

        public void AlertsChangedHandler()
        {
            // The counts are rebuilt from zero on each change, so they mirror the loaded
            // categories instead of accumulating.
            numFail=numCriticalFail=numWarning=0;
            // Only these four categories are tallied; a scriptlet in any other category does not
            // affect the toolbar counts.
            List<Category> categories = new List<Category>() { Category.HealthActionItem, Category.NewsAndInformation, Category.SecurityActionItem, Category.Diagnostics };
            foreach (Category cat in categories)
            {
                List<ViewableScriptlet> list = MainController.Instance.ScriptletLoader.GetLoadedCategory(cat);

                foreach (ViewableScriptlet item in list)
                {
                    if (item.Scriptlet.Status == ActionItemStatus.Fail)
                    {
                        numFail++;
                    }
                    if (item.Scriptlet.Status == ActionItemStatus.CriticalFail)
                    {
                        numCriticalFail++;
                    }
                    if (item.Scriptlet.Status == ActionItemStatus.Warning)
                    {
                        numWarning++;
                    }
                }
            }

            // While new or critical messages exist, the handler does not write. The recounted
            // values are still kept and used by the next Write, from the message path or from
            // WriteResults.
            if (writeOnAlertsChanged && newMessages.Count == 0 && criticalMessages.Count==0)
            {
                Write(false);
            }
        }



        /// <summary>
        /// Static, so it can be called without a writer instance. A true value also makes sure a
        /// Tooltip app_counter value exists, seeding it with 0 when it is absent.
        /// </summary>
        public static void WriteScanning(bool isScanning)
        {
            if (AppSetting.USE_TONOPAH)
            {
                RegistryKey parent = Registry.LocalMachine.OpenSubKey(AppSetting.REGISTRY_BASEDIRECTORY.StringValue, true);
                if (parent == null)
                {
                    return;
                }
                RegistryKey tonopahKey = OpenSubKey(parent, "IMS");
                WriteScanning(tonopahKey, isScanning);
                if (isScanning)
                {
                    RegistryKey commKey = OpenSubKey(tonopahKey, "Tooltip");
                    Object valueObj = commKey.GetValue("app_counter");
                    if (valueObj == null)
                    {
                        commKey.SetValue("app_counter", 0, RegistryValueKind.DWord);
                    }
                    commKey.Close();
                }

                tonopahKey.Close();
                parent.Close();
            }
        }

        private static void WriteScanning(RegistryKey parent, bool isScanning)
        {
            // The scanning flag and its localized label go to the separate State and Strings
            // subkeys.
            RegistryKey stateKey = OpenSubKey(parent, "State");
            RegistryKey stringsKey = OpenSubKey(parent, "Strings");
            stateKey.SetValue("isScanning", isScanning, RegistryValueKind.DWord);
            stringsKey.SetValue("scanning", GetLocalizedString("toolbar.scanning"));
            stringsKey.Close();
            stateKey.Close();
        }

        private void WriteTooltipValues(RegistryKey parent, string title, string action, bool critical, DateTime date)
        {
            // With an empty title or text nothing at all is written, including the counter
            // increment.
            if (string.IsNullOrEmpty(title) || string.IsNullOrEmpty(action))
            {
                return;
            }

            // Non-critical tooltips get a timeout value of 9 and critical ones get 0.
            int timeout = 9;
            if (critical)
                timeout = 0;

            RegistryKey tooltipKey = OpenSubKey(parent, "Tooltip");
            WriteCommonValues(tooltipKey, title, action, date, critical);           
            tooltipKey.SetValue("timeout", timeout, RegistryValueKind.DWord);            
            // The counter defaults to 0 when absent and rises by one for each tooltip written, so
            // a stored 4 becomes 5.
            int counter = (int)tooltipKey.GetValue("app_counter",0);
            counter++;
            tooltipKey.SetValue("app_counter", counter, RegistryValueKind.DWord);
            tooltipKey.Close();
        }

        private void WriteHoverValues(RegistryKey parent, List<string> msg, string action, bool critical, DateTime date)
        {
            RegistryKey hoverKey = OpenSubKey(parent, "Hover");
            // The hover title is the plain localized title, without the {customer} substitution
            // that GetLocalizedString applies.
            WriteCommonValues(hoverKey, MeldanixLocalization.GetString("title"), action, date, critical);
            // Each message line becomes one entry of a multi-string value.
            hoverKey.SetValue("msg", msg.ToArray(), RegistryValueKind.MultiString);
            hoverKey.SetValue("date", "("+date.ToShortDateString()+")", RegistryValueKind.String);

            hoverKey.Close();
        }
        private static String GetLocalizedString(string key, string replace, string replaceWith)
        {
            // The {customer} placeholder is filled first and the given placeholder after it;
            // ReplaceNumber uses this for {number}.
            return GetLocalizedString(key).Replace(replace, replaceWith);
        }
        private static String GetLocalizedString(string key)
        {
            return MeldanixLocalization.GetString(key).Replace("{customer}", MeldanixLocalization.GetString("customer"));
        }

        private void WriteCommonValues(RegistryKey key, string title, string action, DateTime date, bool critical)
        {
            key.SetValue("title", title, RegistryValueKind.String);
            key.SetValue("action", action, RegistryValueKind.String);
            // No value kind is given for the DateTime, so the registry API stores it as a string
            // taken from its ToString form.
            key.SetValue("timestamp", date);
            key.SetValue("critical", critical, RegistryValueKind.DWord);
        }

        private static RegistryKey OpenSubKey(RegistryKey parent, string name)
        {
            // Opens the subkey for writing and creates it when it is missing.
            RegistryKey child = parent.OpenSubKey(name, true);
            if (child == null)
            {
                child = parent.CreateSubKey(name);
            }

            return child;
        }

        public void RegisterForUpdates()
        {
            // The Information category is watched for the welcome message only when
            // silentenumeration was given.
            if (MainController.Instance.CommandLineManager.HasGivenOption("silentenumeration"))
            {
                ScriptletLoader.Instance.LoadCategory(Category.Information, InformationChanged);
            }

            UpdateNewMessages();

        }

        private void UpdateNewMessages()
        {
            // On the main UI thread the message query is moved to the thread pool; on any other
            // thread it runs inline.
            if (MainController.Instance.IsMainUIThread)
            {
                System.Threading.ThreadPool.QueueUserWorkItem(UpdateNewMessagesImp);
            }
            else
            {
                UpdateNewMessagesImp(null);
            }
        }
        private void UpdateNewMessagesImp(object o)
        {
            // UpdateNewMessages itself is passed as the callback to the message collection. Both
            // lists are cleared and rebuilt without duplicate names, critical messages going to
            // criticalMessages and all others to newMessages. Clearing also drops a
            // welcome-message name that InformationChanged added earlier.
            List<ISummarizableMessage> list = MessageCollection.Instance.GetAllNewMessages(UpdateNewMessages);
            newMessages.Clear();
            criticalMessages.Clear();
            foreach (ISummarizableMessage item in list)
            {
                if (item.AlertType == MessageAlertType.Critical)
                {
                    if (!criticalMessages.Contains(item.Name))
                    {
                        criticalMessages.Add(item.Name);
                    }
                }
                else
                {
                    if (!newMessages.Contains(item.Name))
                    {
                        newMessages.Add(item.Name);
                    }
                }

            }
            Write(false);

        }

        private ScriptletDisplayer InformationChanged(List<ViewableScriptlet> scripts)
        {
            foreach (ViewableScriptlet scriptlet in scripts)
            {
                // Only the scriptlet named WelcomeMessage counts, and only while it is not marked
                // viewed; it is added without calling Write.
                if (scriptlet.Name == "WelcomeMessage")
                {
                    if (!newMessages.Contains(scriptlet.Name) && !Storage.GetMessageViewed(scriptlet.Name))
                        newMessages.Add(scriptlet.Name);
                }
            }
            return null;
        }

        private List<String> newMessages = new List<string>();
        private List<String> criticalMessages = new List<string>();
        private int numFail;
        private int numWarning;
        private int numCriticalFail;
    }
}
