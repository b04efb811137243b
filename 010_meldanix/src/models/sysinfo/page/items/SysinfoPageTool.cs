/*
 * Turns a tool XML element into a page entry with a localized title and description, an
 * English-based tracking name and an action resolved from a URL-like action attribute. CallHandler
 * passes the tool to the page handler only when both a title and an action exist.
 */
using System;
using System.Xml;

using asapi;

using meldanix.models.properties;
using meldanix.models.sysinfo.page.items;
using meldanix.models.externaltools;
using PelviMex.Actions;
using PelviMex;
using meldanix.controllers;
using PelviMex.Utilities.Ui;

namespace meldanix.models.sysinfo.page.items {
    public class SysinfoPageTool : ISysinfoPageItem {

        readonly string title;
        readonly string description;
        readonly IAction action;
        readonly string trackingName;

        #region public
        public SysinfoPageTool(XmlNode subNode, SysinfoIncludesProvider includesProvider) {
            if(subNode.Attributes == null) {
                // Without attributes every field stays null, so CallHandler emits nothing for this
                // tool.
                return;
            }
            if(subNode.Attributes["name"] != null) {
                title = MeldanixLocalization.GetAlternateString("sharpuicategorizer", subNode.Attributes["name"].Value);
                // The tracking name is built from the English text, so it stays the same whatever
                // the UI language.
                trackingName = NameUtility.GetValidName(MeldanixLocalization.GetAlternateStringInLang("sharpuicategorizer", subNode.Attributes["name"].Value, "en"));
            }
            if(subNode.Attributes["description"] != null) {
                description = MeldanixLocalization.GetAlternateString("sharpuicategorizer", subNode.Attributes["description"].Value);
            }
            if(subNode.Attributes["action"] != null) {
                action = GetActionFromAttribute(subNode.Attributes["action"].Value);
            }
        }

        static IAction GetActionFromAttribute(string value) {
            if(value.StartsWith("tool://"))
                return ExternalToolsUtility.tryLoadTool(value.Substring(7));
            else if(value.StartsWith("script://")) {
                return MainController.Instance.ViewController.ActionFactory.CreateShowScriptRunningPage("script\\" + value.Substring(9));

            } else if(value.StartsWith("pagechange://")) {
                    return GetPageAction(value.Substring(13));
            }

            return null;
        }

        static IAction GetPageAction(string key) {
            // Keys other than the four listed here yield null, which hides the tool.
            switch(key) {
                case "settings":
                    return MainController.Instance.Core.ActionFactory.CreateShowSettingsDialog(null, null);
                case "checkup":
                    return MainController.Instance.Core.ActionFactory.CreateShowPCCheckupPage();
                case "proxy":
                    // Opens the settings dialog with the proxy settings pane preselected; the
                    // settings key passes null and opens it without a preselected pane.
                    return MainController.Instance.Core.ActionFactory.CreateShowSettingsDialog(new StringToIProcessUniqueIdentification("PelviMex.AddOns.Dsc.Categories.Settings.ProxySettingsPaneAddOn"), null);
                case "drivespacemanager":
                    return MainController.Instance.Core.ActionFactory.CreateShowDiskUtilityAppPage(); 
            }
            return null;
        }

        #endregion

        public void CallHandler(ISysinfoPageHandler sysinfoPageHandler) {
            // Both a title and an action are needed, so a tool with no name or an unresolved
            // action produces no handler call.
            if(!string.IsNullOrEmpty(title) && action != null)
                sysinfoPageHandler.HandleTool(title, description, trackingName, action);
        }

    }
}
