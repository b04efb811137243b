/*
 * Shows an action item based on the most recent hardware scan, flagging it as a problem when any
 * scan result is exactly "FAIL". GetProposedStatus and SetTemplateData each ask the system
 * information for the scan. Both always pass the same cached update delegate, which rebuilds the
 * template and calls the redraw delegates. SetTemplateData picks one message by checking for a
 * missing scan, then a user abort, then a failure. It fills a two-row table with the scan time and
 * localized results, and adds scan, optional history and settings buttons. AddBodyToContainer
 * rebuilds the template for the expander container only and registers the container for redraws.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using PelviMex.AddOns.Templates.ActionItem;

using PelviMex.SystemInformation;
using PelviMex.Utilities;
using PelviMex.Utilities.AddOn;
using PelviMex.Utilities.AddOn.Text;
using PelviMex.Utilities.AddOn.Navigation;
using PelviMex.View;

namespace PelviMex.AddOns.Categories.Health
{
    [LogicalCategories(typeof(LogicalCategory<HealthCategoryType>))]
    [Singleton]
    [ProxyRequirements(false)]
    public class HardwareCheckAddOn : SingletonActionItemBaseWithTemplate, IPriority
    {
        public HardwareCheckAddOn()
        {
            Priority = 6.0082189053543305;
            Label = GetLocalizedString("HardwareCheck.title");
            OmitFromLayout = false;
        }

        /// <summary>
        /// Backing field for UpdateDelegate, filled on first use.
        /// </summary>
        private PropertyUpdateDelegate updateDelegate = null;
        private PropertyUpdateDelegate UpdateDelegate
        {
            get
            {
                // Created once and cached, so every HardwareScan call receives the same delegate
                // instance rather than a new one.
                if (updateDelegate == null)
                {
                    updateDelegate =
                        delegate
                        {
                            UpdateTemplateAndCallRedrawDelegates();
                        };
                }
                return updateDelegate;
            }
        }

        protected override ActionItemStatus GetProposedStatus()
        {
            // A null result means no scan is available; that case counts as Performed, not
            // Problem.
            IHardwareScanInfo info = Core.Instance.SystemInformation.Hardware.HardwareScan(UpdateDelegate);
            if (info != null && LastResultContains(info, "FAIL"))
            {
                return ActionItemStatus.Problem;
            }
            return ActionItemStatus.Performed;
        }

        protected override void SetTemplateData(ActionItemStatus proposedStatus)
        {
            IHardwareScanInfo info = Core.Instance.SystemInformation.Hardware.HardwareScan(UpdateDelegate);
            templateData.TemplateType = typeof(ActionItemTemplate);
            templateData.ImagePaths = new List<string> { System.Windows.Forms.Application.StartupPath + "\\Images\\scriptlets\\backgrounds\\HardwareCheck.png" };
            templateData.TextBlocks = new List<IBlock> { new TextBlock { Paragraphs = new List<IParagraph> { Paragraph.GetSimpleParagraph(GetLocalizedString("HardwareCheck.graph1")), Paragraph.GetSimpleParagraph(GetLocalizedString("HardwareCheck.graph2")) } } };
            List<IParagraph> ll = new List<IParagraph>();
            // Order matters: a scan whose results hold both "USER ABORTED" and "FAIL" shows the
            // cancel message, not the red failure line. A scan with neither leaves the list empty.
            if (info == null)
            {
                ll.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("HardwareCheck.error.HasAtLeastOneHardwareScan")));
            }
            else if (LastResultContains(info, "USER ABORTED"))
            {
                ll.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("HardwareCheck.error.LatestHardwareScanNoCancel")));
            }
            else if (LastResultContains(info, "FAIL"))
            {
                ll.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("HardwareCheck.error.LatestHardwareScanNoError"), new Color(255, 0, 0)));
            }
            templateData.Lists = new List<IParagraph[]>
            {
                ll.ToArray()
            };

            List<IParagraph[]> bua = new List<IParagraph[]>();

            // The F format is the full date and time pattern of the current culture.
            bua.Add(new IParagraph[]
            {
                Paragraph.GetSimpleBoldParagraph(GetLocalizedString("HardwareCheck.label.lastscan")),
                Paragraph.GetSimpleParagraph((info == null) ? (GetLocalizedString("HardwareCheck.text.notyet")) : (info.TimeStamp.ToString("F")))
            });
            // A missing scan shows a placeholder instead of results.
            bua.Add(new IParagraph[]
            {
                Paragraph.GetSimpleBoldParagraph(GetLocalizedString("HardwareCheck.label.result")),
                Paragraph.GetSimpleParagraph((info == null) ? "---" : LocalizedTestResult(info))
            });
            templateData.Tables = new List<IParagraph[][]> { bua.ToArray() };

            List<IViewNavigationLink> newArray = new List<IViewNavigationLink>();
            newArray.Add(
                new Button(GetFormatedEnglishString("HardwareCheck.button.hardwarescan"))
                {
                    Label = GetLocalizedString("HardwareCheck.button.hardwarescan"),
                    Action = Core.Instance.ActionFactory.CreateShowScriptRunningPage("scripts\\backgroundmon.xml")
                }
            );

            // The history button appears only for a failed scan, between the scan and settings
            // buttons, matching the Problem status.
            if (info != null && LastResultContains(info, "FAIL"))
            {
                newArray.Add(
                    new Button(GetFormatedEnglishString("HardwareCheck.button.history"))
                    {
                        Label = GetLocalizedString("HardwareCheck.button.history"),
                        Action = Core.Instance.ActionFactory.CreateShowScanHistoryReportPage()
                    }
                );
            }
            newArray.Add(
                    new Button(GetFormatedEnglishString("HardwareCheck.button.settings"))
                    {
                        Label = GetLocalizedString("HardwareCheck.button.settings"),
                        Action = Core.Instance.ActionFactory.CreateShowApplicationSettingsPage()
                    }
                );


            templateData.NavigationLinks = new List<IViewNavigationLink[]> {  newArray.ToArray() };

            // The two or three buttons are passed through the base helper with the status, and its
            // result replaces them.
            templateData.NavigationLinks = GetModifiedNavigationLinksAndUpdateStatus(templateData.NavigationLinks, proposedStatus);
        }

        [Dependencies(typeof(SystemInformationGathered))]
        public override void AddBodyToContainer(IViewContainer viewContainer)
        {
            if (MissingInterfaceHandler.GetProcessUniqueId(viewContainer.ViewContainerType) ==
                "wpfview.views.CustomControls.Expander.AddOnExpanderContainerType")
            {
                SetTemplateData(GetProposedStatus());
            }
            templateData.AddRedrawTemplateDelegate(viewContainer,
                viewContainer.SetTemplate(templateData));
        }

        /// <summary>
        /// Compares each result by equality, not substring search. Results {"PASS", "FAIL"} return
        /// true, while "FAILED" alone returns false, and an empty Results returns false.
        /// </summary>
        private bool LastResultContains(IHardwareScanInfo info, string error)
        {
            foreach (string result in info.Results)
            {
                if (result == error)
                {
                    return true;
                }
            }
            return false;
        }

        private bool LastResultContains(string error)
        {
            IHardwareScanInfo info = Core.Instance.SystemInformation.Hardware.HardwareScan(UpdateDelegate);
            if (info == null)
            {
                return false;
            }
            return LastResultContains(info, error);
        }

        /// <summary>
        /// Builds one localized line per result, joined by newlines with none at the end; an empty
        /// Results gives an empty string.
        /// </summary>
        string LocalizedTestResult(IHardwareScanInfo info)
        {
            string returnValue = "";
            foreach (string result in info.Results)
            {
                string resultKey;
                string resourceKey = "HardwareCheck.result.";
                // Spaces and underscores are removed to form the resource key, so "USER ABORTED"
                // looks up HardwareCheck.result.USERABORTED.
                resourceKey += Regex.Replace(result, "[ _]", "");
                resultKey = GetLocalizedString(resourceKey);
                if (returnValue.Length > 0)
                {
                    returnValue += "\n";
                }
                returnValue += resultKey;
            }
            return returnValue;
        }
    }
}
