/*
 * Rates the machine's warranty as an action item and builds its expander view. The expiration date
 * comes from the System device property WarrantyEndDate, falls back to a date cached in the
 * registry, and becomes DateTime.MinValue when neither parses. The status, the days-left text and
 * the table all derive from that one date, plus the WarrantyRequestStatus property and internet
 * connectivity. AddBodyToContainer fills the template through GetProposedStatus and
 * SetTemplateData. SetTemplateData subscribes to property updates, so later changes re-enter
 * UpdateTemplateAndCallRedrawDelegates. The helpers hold no fields, and each call re-reads its
 * sources.
 */
namespace PelviMex.AddOns.Jaldalix.Categories.Information
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using PelviMex.AddOn;
    using PelviMex.Utilities;
    using PelviMex.Utilities.AddOn;
    using PelviMex.Utilities.AddOn.Navigation;
    using PelviMex.Utilities.AddOn.Text;
    using Win32 = Microsoft.Win32;

    [ProxyRequirements(false)]
    [LogicalCategories(typeof(LogicalCategory<PelviMex.AddOns.Categories.InformationCategoryType>))]
    [Singleton]
    public class WarrantyAddOn : SingletonActionItemBaseWithTemplate
    {
        public WarrantyAddOn()
        {
            this.Priority = 8.006898497822597;
            this.Label = GetLocalizedString("WarrantyStatus.title");
            this.OmitFromLayout = false;
        }

        [Dependencies(typeof(GUIDisplayed))]
        public override void AddBodyToContainer(IViewContainer viewContainer)
        {
            // Only the expander container type gets content; any other container returns before a
            // template is set or a redraw delegate is registered.
            if (MissingInterfaceHandler.GetProcessUniqueId((ITypeIsIdentity)viewContainer.ViewContainerType) == "wpfview.views.CustomControls.Expander.AddOnExpanderContainerType")
            {
                SetTemplateData(GetProposedStatus());
            }
            else
            {
                return;
            }

            // Registers this container with the template data, paired with what SetTemplate
            // returned, so later updates can redraw it.
            templateData.AddRedrawTemplateDelegate(viewContainer, viewContainer.SetTemplate(templateData));
        }

        protected override ActionItemStatus GetProposedStatus()
        {
            // An expired or unknown (MinValue) date yields Pass, so only a machine still under
            // warranty can warn or fail.
            if (!HasCurrentWarranty())
            {
                return ActionItemStatus.Pass;
            }

            // Fail covers 0 to 30 days left, and also an unexplained request status while online
            // with no cached date. Example: 45 days left with status OK gives Warning (over 30, at
            // most 60), 90 days gives Pass, and 12 days gives Fail.
            if (WarrantyCheckSucceededOrFailedInnocently() && !FailCondition())
            {
                return WarningCondition() ? ActionItemStatus.Warning : ActionItemStatus.Pass;             
            }

            return ActionItemStatus.Fail;
        }

        protected override void SetTemplateData(ActionItemStatus proposedStatus)
        {
            // Subscribes each time the template is built, so a change to any of the four warranty
            // properties calls UpdateTemplateAndCallRedrawDelegates.
            RegisterForUpdates();

            templateData.TemplateType = typeof(PelviMex.AddOns.Templates.ActionItem.ActionItemTemplate);
            templateData.ImagePaths = new List<string> { System.Windows.Forms.Application.StartupPath + "\\Images\\scriptlets\\backgrounds\\WarrantyStatus.png" };

            List<PelviMex.AddOn.Text.IParagraph> textParagraphs = new List<PelviMex.AddOn.Text.IParagraph>();
            List<PelviMex.AddOn.Text.IParagraph> noticeParagraphs = new List<PelviMex.AddOn.Text.IParagraph>();

            textParagraphs.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("WarrantyStatus.text.introduction")));

            // Days-left or expiry text appears only when a cached date exists or the request
            // status is OK.
            if (WarrantyCheckSucceeded())
            {
                if (HasCurrentWarranty())
                {
                    // Within 60 days of expiry the days-left link is drawn in red; the else branch
                    // handles more than 60 days and leaves it uncoloured.
                    if (FailCondition() || WarningCondition())
                    {
                        textParagraphs.Add(Paragraph.GetSimpleInlineLinkParagraph(
                            GetLocalizedString("WarrantyStatus.text.graph2").Replace("{daysToExpiration}", DaysTillExpiration().ToString()),
                            Core.Instance.ActionFactory.CreateLaunchWebPage("proxy://b70a8bd0-2a3d-012d-b978-12313d01e201"),
                            new PelviMex.View.Color(255, 0, 0)));
                    }
                    else if (!FailCondition())
                    {
                        textParagraphs.Add(Paragraph.GetSimpleInlineLinkParagraph(
                            GetLocalizedString("WarrantyStatus.text.graph2").Replace("{daysToExpiration}", DaysTillExpiration().ToString()),
                            Core.Instance.ActionFactory.CreateLaunchWebPage("proxy://b70a8bd0-2a3d-012d-b978-12313d01e201")));
                    }
                }
                else
                {
                    // The sentence date is formatted as an en-US long date whatever the user's
                    // culture, unlike the table row below, which uses the current culture.
                    CultureInfo cultureInfo = new CultureInfo("en-US", false);
                    textParagraphs.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("WarrantyStatus.text.graph3").Replace("{warrantyExpirationDate}", GetWarrantyExpirationDate().ToString("D", cultureInfo))));
                }
            }

            // Offline, a link to the privacy dialog is shown, and the update hints below are left
            // out.
            if (!Core.Instance.Internet.Access.IsConnected)
            {
                textParagraphs.Add(Paragraph.GetSimpleInlineLinkParagraph(
                    GetLocalizedString("WarrantyStatus.error.internetdisabled"),
                    Core.Instance.ActionFactory.CreateShowPrivacyDialog(true)));
            }

            if ((Core.Instance.Internet.Access.IsConnected) && (WarrantyCheckSucceeded()))
            {
                textParagraphs.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("WarrantyStatus.text.clickupdate")));
                textParagraphs.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("WarrantyStatus.text.warning")));
            }

            // The in-progress notice goes into its own second text block, which otherwise stays
            // empty.
            if (WarrantyCheckInProgress())
            {
                noticeParagraphs.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("WarrantyStatus.text.notification")));
            }

            templateData.TextBlocks = new List<PelviMex.AddOn.Text.IBlock> { new PelviMex.Utilities.AddOn.Text.TextBlock { Paragraphs = textParagraphs }, new PelviMex.Utilities.AddOn.Text.TextBlock { Paragraphs = noticeParagraphs } };
            // Lists is set to an empty list, so this item shows no bullet list.
            templateData.Lists = new System.Collections.Generic.List<PelviMex.AddOn.Text.IParagraph[]>();

            List<PelviMex.AddOn.Text.IParagraph[]> tableInfo = new System.Collections.Generic.List<PelviMex.AddOn.Text.IParagraph[]>();

            // Without a successful check, the tables list still holds one table, but that table
            // has no rows.
            if (WarrantyCheckSucceeded())
            {
                tableInfo.Add(new PelviMex.AddOn.Text.IParagraph[] {
                    Paragraph.GetSimpleBoldParagraph(GetLocalizedString("WarrantyStatus.text.tabletitle")),
                    Paragraph.GetSimpleParagraph(GetLocalizedString(HasCurrentWarranty() ? "WarrantyStatus.text.inwarranty" : "WarrantyStatus.text.outwarranty"))
                });

                // If neither the device property nor the cache parses, this row shows
                // DateTime.MinValue in the current culture's long date form.
                tableInfo.Add(new PelviMex.AddOn.Text.IParagraph[] {
                    Paragraph.GetSimpleBoldParagraph(GetLocalizedString("WarrantyStatus.text.datelabel")),
                    Paragraph.GetSimpleParagraph(GetWarrantyExpirationDate().ToString("D"))
                });

                tableInfo.Add(new PelviMex.AddOn.Text.IParagraph[] {
                    Paragraph.GetSimpleBoldParagraph(GetLocalizedString("WarrantyStatus.text.typelabel")),
                    Paragraph.GetSimpleParagraph(WarrantyDescription())
                });
            }

            templateData.Tables = new System.Collections.Generic.List<PelviMex.AddOn.Text.IParagraph[][]> { tableInfo.ToArray() };

            List<IViewNavigationLink> liveLinks = new List<IViewNavigationLink>();

            // The update button is offered only online; its action is given
            // UpdateTemplateAndCallRedrawDelegates as its ExecuteOperationDelegate.
            if (Core.Instance.Internet.Access.IsConnected)
            {
                liveLinks.Add(new PelviMex.Utilities.AddOn.Navigation.Button(GetFormatedEnglishString("WarrantyStatus.text.updatebutton")) { 
                    Label = GetLocalizedString("WarrantyStatus.text.updatebutton"), 
                    Action = Core.Instance.ActionFactory.CreateUpdateEvritraWarrantyInfoAction(new ExecuteOperationDelegate(UpdateTemplateAndCallRedrawDelegates)) });
            }

            templateData.NavigationLinks = GetModifiedNavigationLinksAndUpdateStatus(
                new System.Collections.Generic.List<IViewNavigationLink[]>
                {
                    liveLinks.ToArray()           
                }, proposedStatus);
        }

        private bool WarrantyCheckInProgress()
        {
            // Only the exact string True counts as in progress, so any other value or casing reads
            // as not in progress; the redraw delegate is handed to the lookup.
            return Core.Instance.SystemInformation.GetProperty("WarrantyCheckInProgress", new SystemInformation.PropertyUpdateDelegate(UpdateTemplateAndCallRedrawDelegates), false) == "True";
        }

        private string WarrantyFromCache()
        {
            // Reads the cached end date from HKLM; a missing key gives null, which the ?? turns
            // into an empty string.
            return (Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\PelviMex\PelviMex for Windows", "warranty_end_date", "") ?? "").ToString();
        }

        private bool HasCachedWarranty()
        {
            string cacheValue = WarrantyFromCache();
            // Any non-empty cached string counts, even one GetWarrantyFromCache cannot parse, so
            // WarrantyCheckSucceeded can be true while the date is MinValue.
            return !string.IsNullOrEmpty(cacheValue) && cacheValue.Length > 0;
        }

        private DateTime GetWarrantyFromCache()
        {
            string cacheValue = WarrantyFromCache();
            DateTime returnValue;

            // Parses with the current culture; empty or unparseable text yields MinValue, which
            // callers treat as no date.
            if (DateTime.TryParse(cacheValue, out returnValue))
            {
                return returnValue;
            }

            return DateTime.MinValue;           
        }

        private DateTime GetWarrantyExpirationDate()
        {
            // The live device property wins; the registry cache is consulted only when this value
            // does not parse.
            string wTolerantValue = Core.Instance.SystemInformation.Devices.GetFirstProperty("System", "WarrantyEndDate", false);
            DateTime returnValue;

            if (DateTime.TryParse(wTolerantValue, out returnValue))
            {
                return returnValue;
            }

            return GetWarrantyFromCache();
        }

        private bool HasWarrantyExpired()
        {
            DateTime wTolerantValue = GetWarrantyExpirationDate();

            // MinValue counts as expired, and only dates before today expire, so a date equal to
            // today is still current.
            if ((wTolerantValue == DateTime.MinValue) || (wTolerantValue.CompareTo(DateTime.Today) < 0))
            {
                return true;
            }

            return false;
        }

        private int DaysTillExpiration()
        {
            DateTime wTolerantValue = GetWarrantyExpirationDate();
            
            if (wTolerantValue != DateTime.MinValue)
            {
                // Whole days from today, truncated, so a date 45.5 days ahead gives 45; with no
                // date the result is 0.
                return wTolerantValue.Subtract(DateTime.Today).Days;
            }

            return 0;
        }

        private bool HasExtendedWarranty()
        {
            // Lower-casing before the compare means True and TRUE both count.
            return (Core.Instance.SystemInformation.Devices.GetFirstProperty("System", "HasExtendedWarranty", false).ToLower() == "true");
        }

        private string WarrantyDescription()
        {
            // The Expired label is a fixed English string, not localized; otherwise extended text
            // takes precedence over WarrantyText.
            if (HasWarrantyExpired())
            {
                return "Expired";
            }

            return HasExtendedWarranty() ? Core.Instance.SystemInformation.Devices.GetFirstProperty("System", "ExtendedWarrantyText", false) : Core.Instance.SystemInformation.Devices.GetFirstProperty("System", "WarrantyText", false);
        }

        private bool WarrantyCheckSucceeded()
        {
            if (HasCachedWarranty())
            {
                return true;
            }

            // A cached date counts as success even when the request status reports an error.
            return Core.Instance.SystemInformation.Devices.GetFirstProperty("System", "WarrantyRequestStatus", false) == "OK";
        }

        private bool WarrantyCheckSucceededOrFailedInnocently()
        {
            if (HasCachedWarranty())
            {
                return true;
            }

            // Being offline, and communication or setup errors, are not held against the machine,
            // so GetProposedStatus judges those cases by the date alone.
            if (!Core.Instance.Internet.Access.IsConnected)
            {
                return true;
            }

            string requestStatus = Core.Instance.SystemInformation.Devices.GetFirstProperty("System", "WarrantyRequestStatus", false);
            return requestStatus == "OK" || requestStatus == "COMMUNICATION_ERROR" || requestStatus == "SETUP_ERROR";
        }

        private bool HasCurrentWarranty()
        {
            return !HasWarrantyExpired();
        }

        private bool FailCondition()
        {
            // Both thresholds use whole days from DaysTillExpiration: 0 to 30 days trips
            // FailCondition, and because WarningCondition spans 0 to 60 it is true whenever
            // FailCondition is.
            return !HasWarrantyExpired() && (DaysTillExpiration() <= 30);
        }

        private bool WarningCondition()
        {
            return !HasWarrantyExpired() && (DaysTillExpiration() <= 60);
        }

        private void RegisterForUpdates()
        {
            // Watches the System device properties that the date, extended-warranty and
            // request-status helpers read.
            Core.Instance.SystemInformation.Devices.RegisterForUpdatesToProperties("System", new List<string> { "WarrantyEndDate", 
                                                                                                                "HasExtendedWarranty", 
                                                                                                                "ExtendedWarrantyText", 
                                                                                                                "WarrantyRequestStatus" }, 
                                                                                   new SystemInformation.PropertyUpdateDelegate(UpdateTemplateAndCallRedrawDelegates));
        }
    }
}
