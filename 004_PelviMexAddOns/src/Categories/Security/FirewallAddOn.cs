/*
 * Builds the firewall item in the security category. It derives a status from the operating
 * system's firewall state, then fills a template with a header message, a table of firewall
 * programs with their on or off state, and launch buttons. SetHost lets the item attach only when
 * the EnumerateSecurityInfo setting is "true" or ForceShow is set. AddBodyToContainer fills the
 * template only for the expander container type and registers a redraw delegate, while
 * SetTemplateData subscribes to Firewall property changes. A nested list of recognised products,
 * checked against the registry and the Start menu, supplies the buttons and the test for
 * unrecognised firewalls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using PelviMex.AddOns;
using PelviMex.AddOns.Templates.ActionItem;
using PelviMex.SystemInformation;
using PelviMex.Utilities.AddOn;
using PelviMex.Utilities.AddOn.Navigation;
using PelviMex.Utilities.AddOn.Text;
using PelviMex.Utilities.SystemInformation;
using PelviMex.View;
using Button = PelviMex.Utilities.AddOn.Navigation.Button;
using OperatingSystem = PelviMex.Utilities.SystemInformation.OperatingSystem;

namespace PelviMex.AddOns.Categories.Security
{
    [SingletonAttribute]
    [LogicalCategoriesAttribute(typeof(Utilities.LogicalCategory<SecurityCategoryType>))]
    [ProxyRequirementsAttribute(false)]
    public class FirewallAddOn : SingletonActionItemBaseWithTemplate<FirewallAddOn>
    {

        /// <summary>
        /// Describes one recognised firewall product: its button label, a registry key and value
        /// name whose presence marks it installed, a Start menu pattern, and a name fragment looked
        /// for in enabled firewall names.
        /// </summary>
        private class SupportedFirewallDefinition
        {
            internal string Name { get; private set; }
            /// <summary>
            /// Key and Value are read only by GetInstalledSupportedFirewalls for the registry
            /// lookup.
            /// </summary>
            private string Key { get; set; }
            private string Value { get; set; }
            /// <summary>
            /// Holds a regular expression, not an address: it is matched against Start menu entries
            /// and also passed to CreateRunStartMenuLink for the product's button.
            /// </summary>
            internal string Url { get; private set; }
            /// <summary>
            /// Used in HasUnsupportedFirewallEnabled as a plain case-sensitive substring through
            /// string.Contains, not as a pattern.
            /// </summary>
            internal string Regex { get; private set; }

            private SupportedFirewallDefinition(string name, string key, string value, string url, string regex)
            {
                Name = name;
                Key = key;
                Value = value;
                Url = url;
                Regex = regex;
            }

            /// <summary>
            /// Keeps the order of GetSupportedFirewalls and rebuilds the list, with fresh registry
            /// and Start menu reads, on every call; a definition with a null key or value name is
            /// skipped entirely, so its Start menu pattern is never tried.
            /// </summary>
            internal static List<SupportedFirewallDefinition> GetInstalledSupportedFirewalls()
            {
                List<SupportedFirewallDefinition> definitions = new List<SupportedFirewallDefinition>();
                object firewallObject;
                foreach (SupportedFirewallDefinition definition in GetSupportedFirewalls())
                {
                    if (null != definition.Key && null != definition.Value)
                    {
                        // Registry.GetValue gives null when the key is absent and the supplied
                        // default, here also null, when the value name is absent, so both count as
                        // not found.
                        firewallObject = Registry.GetValue(definition.Key, definition.Value, null);
                        // The Start menu match is a fallback for a product with no registry entry;
                        // the || skips the Start menu scan once the registry value is found.
                        if (null != firewallObject || Core.Instance.SystemInformation.OS.StartMenu.HasAnyMatchForRegex(definition.Url))
                        {
                            definitions.Add(definition);
                        }
                    }
                }
                return definitions;
            }

            /// <summary>
            /// Returns a new list of seven definitions in fixed order, which is the order their
            /// buttons appear in.
            /// </summary>
            private static List<SupportedFirewallDefinition> GetSupportedFirewalls()
            {
                List<SupportedFirewallDefinition> firewalls = new List<SupportedFirewallDefinition>();

                // The Start menu pattern accepts the name followed by any run of spaces and digits
                // before a .lnk extension in any letter case.
                SupportedFirewallDefinition defintion = new SupportedFirewallDefinition("Norton Internet Security", @"HKEY_LOCAL_MACHINE\Software\Symantec\InstalledApps", "Norton Internet Security", "^Norton Internet Security(\\s*\\d*)*\\.[Ll][Nn][Kk]", "Norton");
                firewalls.Add(defintion);

                defintion = new SupportedFirewallDefinition("Norton 360", @"HKEY_LOCAL_MACHINE\Software\Symantec\InstalledApps", "Norton 360", "^Norton 360", "Norton");
                firewalls.Add(defintion);

                // Here the installed marker is the Path value under an executable's App Paths key
                // rather than a product key.
                defintion = new SupportedFirewallDefinition("Symantec Client Firewall", @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\NMain.exe", "Path", "Symantec Client Firewall", "Symantec");
                firewalls.Add(defintion);

                defintion = new SupportedFirewallDefinition("Zone Alarm", @"HKEY_LOCAL_MACHINE\Software\Zone Labs\ZoneAlarm", "InstallDirectory", "^ZoneAlarm Security", "Zone");
                firewalls.Add(defintion);

                defintion = new SupportedFirewallDefinition("Windows Live OneCare", @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\OneCare Protection", "InstallLocation", "Windows Live OneCare", "OneCare");
                firewalls.Add(defintion);

                defintion = new SupportedFirewallDefinition("McAfee SecurityCenter", @"HKEY_LOCAL_MACHINE\SOFTWARE\McAfee.com\Personal Firewall", "VersionInfo", "McAfee SecurityCenter", "McAfee");
                firewalls.Add(defintion);
                
                defintion = new SupportedFirewallDefinition("AVG Firewall", @"HKEY_LOCAL_MACHINE\SOFTWARE\AVG\Avg8\FwSetup", "fwdinf1", "AVG User Interface", "AVG");
                firewalls.Add(defintion);

                return firewalls;
            }
        }

        public FirewallAddOn()
        {            
            Priority = 6.0010904898803982;
            Label = GetLocalizedString("Firewall.title");
            OmitFromLayout = false;
        }

        /// <summary>
        /// NotFound when no firewall is enabled; Warning only when Windows Firewall is on, at least
        /// one other firewall is installed and no third-party firewall is on; otherwise Fine. For
        /// example, Windows Firewall on plus one installed but disabled third-party product gives
        /// Warning.
        /// </summary>
        protected override ActionItemStatus GetProposedStatus()
        {
            if (OperatingSystem.Firewall.IsEnabled())
            {
                if (OperatingSystem.Firewall.IsWindowsFirewallEnabled()
                    && OperatingSystem.Firewall.GetInstalledFirewalls().Count > 0
                    && !OperatingSystem.Firewall.IsThirdPartyFirewallEnabled()
                    )
                {
                    return ActionItemStatus.Warning;
                }
                else
                {
                    return ActionItemStatus.Fine;
                }
            }
            else
            {
                return ActionItemStatus.NotFound;
            }
        }
        
        /// <summary>
        /// Returning false keeps the item from attaching. The setting is lowercased first, so
        /// "True" also passes, and ForceShow overrides any other value.
        /// </summary>
        public override bool SetHost(IHost host)
        {
            string enumerateSecurityInfoConfig = Core.Instance.Configuration.GetAlternateSetting("pcdrsysinfosoftware", "EnumerateSecurityInfo.value");
            if (enumerateSecurityInfoConfig.ToLower() != "true" && !Utilities.Configuration.ForceShow)
            {
                return false;
            }

            return base.SetHost(host);
        }

        protected override void SetTemplateData(ActionItemStatus proposedStatus)
        {
            // Subscribes before the template fields are filled, and does so on every rebuild of
            // the template.
            RegisterForUpdates();
            templateData.TemplateType = typeof(ActionItemTemplate);
            // image
            templateData.ImagePaths = new List<string> { Application.StartupPath + @"\Images\scriptlets\backgrounds\FireWall.png" };
            // graph
            templateData.TextBlocks = new List<IBlock>
            {
                new TextBlock
                {
                    Paragraphs = new List<IParagraph>
                                 {
                                     Paragraph.GetSimpleParagraph(GetLocalizedString("Firewall.graph1"))
                                 }
                }
            };
            // The header holds a red error when no firewall is enabled, or a warning under the
            // same condition GetProposedStatus uses for Warning; the unsupported-firewall note can
            // follow either one or appear alone.
            List<IParagraph> paragraphsHeader = new List<IParagraph>();
            if (!OperatingSystem.Firewall.IsEnabled())
            {
                paragraphsHeader.Add(
                    Paragraph.GetSimpleParagraph(GetLocalizedString("Firewall.error.disabled"), new Color(255, 0, 0))
                );
            }
            else if (OperatingSystem.Firewall.IsWindowsFirewallEnabled()
                && OperatingSystem.Firewall.GetInstalledFirewalls().Count > 0
                && !OperatingSystem.Firewall.IsThirdPartyFirewallEnabled()
                )
            {
                paragraphsHeader.Add(
                    Paragraph.GetSimpleParagraph(GetLocalizedString("Firewall.warning.disabled"))
                );
            }
            if (HasUnsupportedFirewallEnabled())
            {
                paragraphsHeader.Add(
                    Paragraph.GetSimpleParagraph(GetLocalizedString("Firewall.error.unsupported"))
                );
            }
            // header
            templateData.Lists = new List<IParagraph[]>
            {
                paragraphsHeader.ToArray()
            };
            // table
            List<IParagraph[]> paragraphsTable = new List<IParagraph[]>();
            // Each name and on-flag pair becomes a row with the name in bold and an on or off
            // text; the off text reuses the AntiVirus not-scanning string.
            List<KeyValuePair<string, bool>> programStatuses = OperatingSystem.Firewall.GetFirewallStatus();
            if (programStatuses.Count > 0)
            {
                foreach (KeyValuePair<string, bool> pair in programStatuses)
                {
                    paragraphsTable.Add(
                        new[]
                        {
                            Paragraph.GetSimpleBoldParagraph(pair.Key),
                            Paragraph.GetSimpleParagraph(pair.Value ? GetLocalizedString("Firewall.text.on") : GetLocalizedString("AntiVirus.text.notscanning"))
                        }
                    );
                }
                // The Windows Firewall row, showing its own state, is appended after the program
                // rows only when no third-party firewall is on.
                if (!OperatingSystem.Firewall.IsThirdPartyFirewallEnabled())
                {
                    paragraphsTable.Add(
                        new[]
                        {
                            Paragraph.GetSimpleBoldParagraph(GetLocalizedString("Firewall.WindowsFirewall")),
                            Paragraph.GetSimpleParagraph(OperatingSystem.Firewall.IsWindowsFirewallEnabled() ? GetLocalizedString("Firewall.text.on") : GetLocalizedString("AntiVirus.text.notscanning"))
                        }
                    );
                }
            }
            else if (OperatingSystem.Firewall.IsWindowsFirewallEnabled())
            {
                // With no program statuses, the table falls back to a single Windows Firewall on
                // row, or, when that is also off, a single-cell off row.
                paragraphsTable.Add(
                    new[]
                    {
                        Paragraph.GetSimpleBoldParagraph(GetLocalizedString("Firewall.WindowsFirewall")),
                        Paragraph.GetSimpleParagraph(GetLocalizedString("Firewall.text.on"))
                    }
                );
            }
            else
            {
                paragraphsTable.Add(
                    new[]
                    {
                        Paragraph.GetSimpleParagraph(GetLocalizedString("Firewall.text.off"))
                    }
                );
            }
            templateData.Tables = new List<IParagraph[][]>
                                  {
                                      paragraphsTable.ToArray()
                                  };
            // buttons
            {
                // One button per installed recognised product runs its Start menu link; the button
                // id is the display name with non-alphanumeric characters removed.
                List<IViewNavigationLink> supportedFirewallLinks = new List<IViewNavigationLink>();
                foreach (SupportedFirewallDefinition definition in SupportedFirewallDefinition.GetInstalledSupportedFirewalls())
                {
                    supportedFirewallLinks.Add(
                        new Button(RemoveNonAlphaNumericCharacters(definition.Name))
                        {
                            Label = definition.Name,
                            Action = Core.Instance.ActionFactory.CreateRunStartMenuLink("", definition.Url)
                        }
                    );
                }
                // Calls GetInstalledSupportedFirewalls again, repeating the registry and Start
                // menu checks; when nothing is found, a Windows Firewall button whose action comes
                // from CreateWindowsFirewall becomes the only button, with an id from the English
                // string and a localized label.
                if (SupportedFirewallDefinition.GetInstalledSupportedFirewalls().Count < 1)
                {
                    supportedFirewallLinks.Add(
                        new Button(GetFormatedEnglishString("Firewall.WindowsFirewall"))
                        {
                            Label = GetLocalizedString("Firewall.WindowsFirewall"),
                            Action = Core.Instance.ActionFactory.CreateWindowsFirewall()
                        }
                    );
                }
                templateData.NavigationLinks = new List<IViewNavigationLink[]>
                {
                    supportedFirewallLinks.ToArray()
                };
                // Replaces the link set assigned just above with the result of
                // GetModifiedNavigationLinksAndUpdateStatus, which also receives the proposed
                // status.
                templateData.NavigationLinks = GetModifiedNavigationLinksAndUpdateStatus(templateData.NavigationLinks, proposedStatus);
            }
        }

        /// <summary>
        /// Asks for UpdateTemplateAndCallRedrawDelegates to be called when the Firewall properties
        /// WindowsFirewallEnabled, ProgramEnabled or DisplayName change.
        /// </summary>
        private void RegisterForUpdates()
        {
            SystemInformation.PropertyUpdateDelegate updateDelegate = UpdateTemplateAndCallRedrawDelegates;
            Core.Instance.SystemInformation.Devices.RegisterForUpdatesToProperties(
                "Firewall",
                new List<string>
                {
                    "WindowsFirewallEnabled",
                    "ProgramEnabled",
                    "DisplayName"
                }.AsReadOnly(),
                updateDelegate);
        }

        [DependenciesAttribute(typeof(SystemInformationGathered))]
        public override void AddBodyToContainer(IViewContainer viewContainer)
        {
            // Only the expander container type gets template data; any other container returns
            // before data is set or a redraw delegate is registered.
            if ("wpfview.views.CustomControls.Expander.AddOnExpanderContainerType" == viewContainer.ViewContainerType.GetProcessUniqueId())
            {
                SetTemplateData(GetProposedStatus());
            }
            else
            {
                return;
            }
            // The value returned by SetTemplate is registered on the template data for this
            // container, so later property updates can redraw it.
            templateData.AddRedrawTemplateDelegate(
                viewContainer,
                viewContainer.SetTemplate(templateData)
            );
        }

        /// <summary>Test whether an unsupported program is in the list of firewall programs/services.</summary>
        private bool HasUnsupportedFirewallEnabled()
        {
            // Returns true at the first enabled firewall name that contains neither the fragment
            // of any installed recognised product nor "Windows"; an empty list gives false. For
            // example, a name containing "Windows" is never flagged, while a name matching no
            // installed product's fragment is.
            List<string> firewallsEnabled = OperatingSystem.Firewall.GetEnabledFirewalls();
            bool firewallSupported;
            foreach (string enabled in firewallsEnabled)
            {
                firewallSupported = false;
                // Only products detected as installed can mark a name as supported, and the
                // installed list is rebuilt for each enabled name.
                foreach (SupportedFirewallDefinition definition in SupportedFirewallDefinition.GetInstalledSupportedFirewalls())
                {
                    if (enabled.Contains(definition.Regex))
                    {
                        firewallSupported = true;
                        break; // the foreach
                    }
                }
                // the firewall program status and the windows service are separate,
                // and the firewall program status cannot reveal if it is the windows firewall or 
                // another firewall managing the windows firewall (like avast!)
                // the UI depends on that program status name to say "Windows Firewall" on the table page
                if (!firewallSupported && !enabled.Contains("Windows"))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
