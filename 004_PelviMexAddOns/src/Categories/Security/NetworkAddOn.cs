/*
 * Builds the Network panel of the security category. It reports internet status, connected
 * adapters, the wireless network and its security, radio state, and the default browser and mail
 * client. SetHost decides whether the panel appears at all, and AddBodyToContainer fills it only
 * for the expander container. SetTemplateData reads the cards through GetNetworkCards, folds them
 * into a few summary values and writes them as rows of one table into templateData. On the first
 * build it subscribes to network card property changes and to download-level changes, and both
 * call UpdateTemplateAndCallRedrawDelegates to rebuild the panel from fresh data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;
using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using PelviMex.AddOns.Templates.ActionItem;
using PelviMex.SystemInformation;
using PelviMex.Utilities;
using PelviMex.Utilities.AddOn;
using PelviMex.Utilities.SystemInformation;
using PelviMex.Utilities.SystemInformation.OperatingSystem;
using Paragraph = PelviMex.Utilities.AddOn.Text.Paragraph;
using TextBlock = PelviMex.Utilities.AddOn.Text.TextBlock;
using Application = System.Windows.Forms.Application;


namespace PelviMex.AddOns.Categories.Security
{
    [SingletonAttribute]
    [LogicalCategories(typeof(LogicalCategory<SecurityCategoryType>))]
    [ProxyRequirements(false)]
    [Dependencies(typeof(SystemInformationGathered))]
    public class NetworkAddOn : SingletonActionItemBaseWithTemplate
    {
        /// <summary>
        /// Set the first time SetTemplateData runs, so RegisterForUpdates adds its handlers once
        /// per instance. Rebuilds triggered by those same handlers then add no further
        /// subscriptions.
        /// </summary>
        private bool registeredForUpdates;

        #region Constructor
        public NetworkAddOn()
        {
            Priority = 6.00785123560808;
            Label = GetLocalizedString("Network.title");
            OmitFromLayout = false;
        }
        #endregion

        #region Methods
        #region SetHost

        /// <summary>
        /// On desktop devices this returns false before base.SetHost runs, so the host is never
        /// attached there. The ForceShow configuration flag overrides this and lets the base class
        /// decide, as on any other device.
        /// </summary>
        public override bool SetHost(IHost host)
        {
            bool retVal = false;

            if (DeviceDetails.IsDesktop && !Utilities.Configuration.ForceShow)
            {
                return false;
            }

            retVal = base.SetHost(host);

            return retVal;
        }
        #endregion

        /// <summary>
        /// The status is never computed from the card data; this panel reports values without
        /// judging them and always proposes Undetermined.
        /// </summary>
        protected override ActionItemStatus GetProposedStatus()
        {
            return ActionItemStatus.Undetermined;
        }

        /// <summary>
        /// Only the expander container type, matched by exact string, gets a panel. For any other
        /// container the method returns before building data or registering a redraw delegate.
        /// </summary>
        public override void AddBodyToContainer(IViewContainer viewContainer)
        {
            Status = ActionItemStatus.Undetermined;

            if (MissingInterfaceHandler.GetProcessUniqueId(viewContainer.ViewContainerType) == "wpfview.views.CustomControls.Expander.AddOnExpanderContainerType")
            {
                SetTemplateData(Status);
            }
            else
            {
                return;
            }

            // Passes the built templateData to the container, and registers the result of
            // SetTemplate with templateData under this container.
            templateData.AddRedrawTemplateDelegate(viewContainer, viewContainer.SetTemplate(templateData));
        }


        /// <summary>
        /// Builds the whole panel from scratch. It registers update handlers on the first call only,
        /// so later rebuilds reuse the same subscriptions.
        /// </summary>
        protected override void SetTemplateData(ActionItemStatus proposedStatus)
        {
            if (!registeredForUpdates)
            {
                registeredForUpdates = true;
                RegisterForUpdates();
            }

            templateData.TemplateType = typeof(ActionItemTemplate);
            // The image path is relative to the executable's folder. For example, a startup path
            // of C:\App yields C:\App\Images\scriptlets\backgrounds\Network.png.
            templateData.ImagePaths = new List<string>
                                          {
                                              Application.StartupPath + @"\Images\scriptlets\backgrounds\Network.png"
                                          };

            // Before display, the intro text's "{TM}" placeholder is replaced with the trademark
            // sign.
            templateData.TextBlocks = new List<IBlock>
                                          {
                                              new TextBlock
                                                  {
                                                      Paragraphs =
                                                          new List<IParagraph>
                                                              {
                                                                  Paragraph.GetSimpleParagraph(
                                                                      GetLocalizedString("Network.defaultText").Replace("{TM}", "™"))
                                                              }
                                                  }
                                          };


            // Wired cards are added first, so adapter names list wired before wireless. A card
            // with no WirelessLAN value is counted as wired.
            List<NetworkCard> wiredCards = GetNetworkCards(false);
            List<NetworkCard> wirelessCards = GetNetworkCards(true);

            List<NetworkCard> networkCards = new List<NetworkCard>();
            networkCards.AddRange(wiredCards);
            networkCards.AddRange(wirelessCards);

            // internetStatus stays "unknown" unless some card reports ConnectedToInternet. The
            // radio flags start true, so any single wireless card whose radio is off or unreported
            // turns them false.
            string internetStatus = GetLocalizedString("Network.text.unknown");
            string adapters = "";
            bool hardwareEnabled = true;
            bool softwareEnabled = true;
            bool connected = false;
            // ssid and security stay null unless a connected wireless card supplies them, and that
            // keeps their rows out of the table.
            string ssid = null;
            string security = null;


            foreach (NetworkCard networkCard in networkCards)
            {
                // Per-card internet state is only considered when the application itself has
                // internet access. Otherwise internetStatus is left alone, and the table shows the
                // access prompt instead.
                if (Core.Instance.Internet.Access.IsConnected)
                {
                    // One connected card wins regardless of order, because once connected is true
                    // a later false cannot reset the text. Cards [false, true] give notConnected
                    // then connected, while [true, false] keep connected. A card whose value is
                    // null changes nothing.
                    if (networkCard.ConnectedToInternet == true)
                    {
                        internetStatus = GetLocalizedString("Network.text.connected");
                        connected = true;
                    }
                    else if (networkCard.ConnectedToInternet == false && !connected)
                    {
                        internetStatus = GetLocalizedString("Network.text.notConnected");
                    }
                }

                // A card is listed when it reports a connection and is not explicitly disabled, so
                // an Enabled value of null still counts. Names are joined with ", ", e.g.
                // "Ethernet, Wi-Fi".
                if (networkCard.Connected == true && networkCard.Enabled != false)
                {
                    if (adapters.Length > 0)
                    {
                        adapters += ", ";
                    }

                    adapters += networkCard.Name;
                }

                // When several wireless cards are connected, the last one with a value supplies
                // the SSID and security shown.
                if (networkCard.Wireless == true)
                {
                    if (networkCard.Connected == true && networkCard.SSID != null)
                    {
                        ssid = networkCard.SSID;
                    }
                    if (networkCard.Connected == true && networkCard.Security != null)
                    {
                        security = networkCard.Security;
                    }

                    // The != true test makes an unreported radio state count as off, so one such
                    // card marks the radio row as disabled.
                    if (networkCard.RadioHardwareEnabled != true)
                    {
                        hardwareEnabled = false;
                    }
                    if (networkCard.RadioSoftwareEnabled != true)
                    {
                        softwareEnabled = false;
                    }
                }
            }

            // Lists is left empty and every detail goes into the single table built from
            // paragraphBlocks. Each entry is one row: a bold label followed by its value
            // paragraphs.
            templateData.Lists = new List<IParagraph[]>();

            List<IParagraph[]> paragraphBlocks = new List<IParagraph[]>();
            if (Core.Instance.Internet.Access.IsConnected)
            {
                paragraphBlocks.Add(new IParagraph[]
                    {
                        Paragraph.GetSimpleBoldParagraph(GetLocalizedString("Network.text.internetStatus")),
                        Paragraph.GetSimpleParagraph(internetStatus)
                    });
            }
            else
            {
                // Without internet access, the status row becomes a prompt that opens the privacy
                // dialog. GlobalDisplayTonopahContent, compared case-insensitively with "true",
                // selects an inline link; any other value gives a short explanation followed by a
                // separate link.
                string tonopahvalue = Core.Instance.SystemInformation.GetProperty("GlobalDisplayTonopahContent");

                if (tonopahvalue.ToLower() == "true")
                {
                    paragraphBlocks.Add(new IParagraph[]
                        {
                            Paragraph.GetSimpleBoldParagraph(GetLocalizedString("Network.text.internetStatus")),
                            Paragraph.GetSimpleInlineLinkParagraph(GetLocalizedString("InternetConnectivity.activate.online.support"),
                                                                   Core.Instance.ActionFactory.CreateShowPrivacyDialog(true))
                        });
                }
                else
                {
                    paragraphBlocks.Add(new IParagraph[]
                        {
                            Paragraph.GetSimpleBoldParagraph(GetLocalizedString("Network.text.internetStatus")),
                            Paragraph.GetSimpleParagraph(GetLocalizedString("InternetConnectivity.featureRequires")),
                            Paragraph.GetSimpleLinkParagraph(GetLocalizedString("InternetConnectivity.allow"),
                                                                   Core.Instance.ActionFactory.CreateShowPrivacyDialog(true))
                        });
                }

            }
            // The rows below appear only when they have data. An empty adapter list, a missing
            // SSID or security value, or an empty browser or mail client name leaves that row out.
            if (!string.IsNullOrEmpty(adapters))
            {
                paragraphBlocks.Add(new IParagraph[]
                    {
                        Paragraph.GetSimpleBoldParagraph(GetLocalizedString("Network.text.networkAdapters")),
                        Paragraph.GetSimpleParagraph(adapters)
                    });
            }
            if (!string.IsNullOrEmpty(ssid))
            {
                paragraphBlocks.Add(new IParagraph[]
                    {
                        Paragraph.GetSimpleBoldParagraph(GetLocalizedString("Network.text.wirelessNetwork")),
                        Paragraph.GetSimpleParagraph(ssid)
                    });
            }
            if (!string.IsNullOrEmpty(security))
            {
                paragraphBlocks.Add(new IParagraph[]
                    {
                        Paragraph.GetSimpleBoldParagraph(GetLocalizedString("Network.text.wirelessSecurity")),
                        Paragraph.GetSimpleParagraph(security)
                    });
            }
            // The radio row appears only when at least one wireless card exists. A disabled
            // hardware radio takes precedence over a disabled software radio in the message.
            if (wirelessCards.Count > 0)
            {
                string paragraphText;
                if (!hardwareEnabled)
                {
                    paragraphText = GetLocalizedString("Network.text.radio.hardwareDisabled");
                }
                else if (!softwareEnabled)
                {
                    paragraphText = GetLocalizedString("Network.text.radio.softwareDisabled");
                }
                else
                {
                    paragraphText = GetLocalizedString("Network.text.radio.enabled");
                }
                paragraphBlocks.Add(new IParagraph[]
                    {
                        Paragraph.GetSimpleBoldParagraph(GetLocalizedString("Network.text.wirelessRadio")),
                        Paragraph.GetSimpleParagraph(paragraphText)
                    });
            }
            string defaultBrowser = PelviMex.Utilities.SystemInformation.OperatingSystem.OperatingSystem.GetDefaultBrowser();
            if (!string.IsNullOrEmpty(defaultBrowser))
            {
                paragraphBlocks.Add(new IParagraph[]
                    {
                        Paragraph.GetSimpleBoldParagraph(GetLocalizedString("Network.text.defaultBrowser")),
                        Paragraph.GetSimpleParagraph(defaultBrowser)
                    });
            }
            string defaultEmail = PelviMex.Utilities.SystemInformation.OperatingSystem.OperatingSystem.GetDefaultMailClient();
            if (!string.IsNullOrEmpty(defaultEmail))
            {
                paragraphBlocks.Add(new IParagraph[]
                    {
                        Paragraph.GetSimpleBoldParagraph(GetLocalizedString("Network.text.defaultEmail")),
                        Paragraph.GetSimpleParagraph(defaultEmail)
                    });
            }

            templateData.Tables = new List<IParagraph[][]>
                                      {
                                          paragraphBlocks.ToArray()
                                      };


            List<IViewNavigationLink> buttons = new List<IViewNavigationLink>();
            
            // Exactly one button is offered. When IsAccessConnectionsInstalled finds the tool, the
            // button launches it; otherwise the button opens a web page to download it.
            if(IsAccessConnectionsInstalled())
            {
                buttons.Add(new PelviMex.Utilities.AddOn.Navigation.Button(GetFormatedEnglishString("Network.button.accessconnections"))
                                    {
                                        Label =
                                            GetLocalizedString("Network.button.accessconnections"),
                                        Action =
                                            Core.Instance.ActionFactory.
                                            CreateLaunchAccessConnections()
                                    }
                            );
            }
            else
            {
                buttons.Add(new PelviMex.Utilities.AddOn.Navigation.Button(GetFormatedEnglishString("Network.button.downloadaccessconnections"))
                    {
                        Label =
                            GetLocalizedString("Network.button.downloadaccessconnections"),
                        Action =
                            Core.Instance.ActionFactory.
                             CreateLaunchWebPage("proxy://390c0080-2a3d-012d-b978-12313d01e201")
                    }
                            );
            }


            // The button row and proposedStatus pass through
            // GetModifiedNavigationLinksAndUpdateStatus, and its result becomes the panel's
            // navigation links.
            templateData.NavigationLinks =
                GetModifiedNavigationLinksAndUpdateStatus(
                    new List<IViewNavigationLink[]>
                        {
                            buttons.ToArray()
                        }, proposedStatus
                );
        }


        /// <summary>
        /// Both subscriptions rebuild the whole panel through UpdateTemplateAndCallRedrawDelegates.
        /// The first fires on changes to the listed network card properties, which are the same
        /// ones NetworkCard reads. The second fires on the access object's DownloadLevelChanged
        /// event.
        /// </summary>
        private void RegisterForUpdates()
        {
            PropertyUpdateDelegate updateTemplate =
                () =>
                    {
                        UpdateTemplateAndCallRedrawDelegates();
                    };

            Core.Instance.SystemInformation.Devices.RegisterForUpdatesToProperties("NetworkCard", new List<string>
                                                                                             {
                                                                                                 "DeviceEnabled",
                                                                                                 "Description",
                                                                                                  "AdapterConnectionStatus",
                                                                                                  "WirelessLAN",
                                                                                                  "Gateway",
                                                                                                  "RadioHardwareEnabled",
                                                                                                  "RadioSoftwareEnabled",
                                                                                                  "SSID",
                                                                                                  "ConnectedToInternet",
                                                                                                  "WirelessSecurity",
                                                                                                  "WirelessEncryption"
                                                                                             }, updateTemplate);

            Core.Instance.Internet.Access.DownloadLevelChanged +=
                () =>
                    {
                        UpdateTemplateAndCallRedrawDelegates();
                    };
        }

        /// <summary>
        /// Holds one network card's properties, read once in the constructor. Each nullable flag
        /// stays null when GetBoolValue gives no value, and callers test with == true or != false
        /// to decide how a missing value counts.
        /// </summary>
        private class NetworkCard
        {
            internal string Name { get; private set; }
            internal bool? Connected { get; private set; }
            internal bool? Wireless { get; private set; }
            internal string Gateway { get; private set; }
            internal bool? RadioHardwareEnabled { get; private set; }
            internal bool? RadioSoftwareEnabled { get; private set; }
            internal string SSID { get; private set; }
            internal bool? ConnectedToInternet { get; private set; }
            internal bool? Enabled { get; private set; }
            internal string Security { get; private set; }
            internal string Encryption { get; private set; }

            internal NetworkCard(IProperties properties)
            {
                Name = properties.GetStringValue("Description");
                Gateway = properties.GetStringValue("Gateway");
                SSID = properties.GetStringValue("SSID");
                Security = properties.GetStringValue("WirelessSecurity");
                Encryption = properties.GetStringValue("WirelessEncryption");
                Connected = properties.GetBoolValue("AdapterConnectionStatus");
                Wireless = properties.GetBoolValue("WirelessLAN");
                RadioHardwareEnabled = properties.GetBoolValue("RadioHardwareEnabled");
                RadioSoftwareEnabled = properties.GetBoolValue("RadioSoftwareEnabled");
                ConnectedToInternet = properties.GetBoolValue("ConnectedToInternet");
                Enabled = properties.GetBoolValue("DeviceEnabled");
            }
        }

        /// <summary>
        /// Collects the cards of one kind through a callback that Accumulate calls with each
        /// network card's properties. Lifted bool? equality sends a card whose WirelessLAN is null
        /// to the wired list only. For example, values true, false and null give one wireless card
        /// and two wired ones.
        /// </summary>
        private List<NetworkCard> GetNetworkCards(bool wireless)
        {
            List<NetworkCard> cards = new List<NetworkCard>();

            DeviceAccumulatorCallback accumulateCards =
                properties =>
                    {
                        bool? wirelessProperty = properties.GetBoolValue("WirelessLAN");
                        if (wirelessProperty == wireless || (wirelessProperty == null && wireless == false))
                        {
                            cards.Add(new NetworkCard(properties));
                        }
                    };
            // The property names passed here are the ones NetworkCard reads: DeviceEnabled in the
            // first list and the rest in the second.
            Core.Instance.SystemInformation.Devices.Accumulate("NetworkCard", new List<string>
                                                                         {
                                                                             "DeviceEnabled"
                                                                         }, accumulateCards, new List<string>
                                                                                             {
                                                                                                 "Description",
                                                                                                  "AdapterConnectionStatus",
                                                                                                  "WirelessLAN",
                                                                                                  "Gateway",
                                                                                                  "RadioHardwareEnabled",
                                                                                                  "RadioSoftwareEnabled",
                                                                                                  "SSID",
                                                                                                  "ConnectedToInternet",
                                                                                                  "WirelessSecurity",
                                                                                                  "WirelessEncryption"
                                                                                             });
            return cards;
        }

        /// <summary>
        /// Wired cards always count as enabled. A wireless card needs both radio flags explicitly
        /// true, so a null flag counts as off.
        /// </summary>
        private bool IsRadioEnabled(NetworkCard networkCard)
        {
            if (networkCard.Wireless == true)
            {
                return networkCard.RadioHardwareEnabled == true && networkCard.RadioSoftwareEnabled == true;
            }
            return true;
        }

        /// <summary>
        /// Checks four registry locations in order: the machine-wide install path, the per-user
        /// value, then the same two under Wow6432Node. It returns true at the first non-empty
        /// string. Registry.GetValue returns null when the key is absent and the "" default when
        /// only the value is absent, and IsNullOrEmpty treats both as not installed.
        /// </summary>
        private bool IsAccessConnectionsInstalled()
        {
            string registryValue64 =                    (string) Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Evritra\Access Connections\Install", @"Path", @"");
            if(!string.IsNullOrEmpty(registryValue64))
            {
                return true;
            }
            registryValue64 = (string)Registry.GetValue(@"HKEY_CURRENT_USER\Software\Evritra\PRDCTR\Client\AcCon", @"LPDLLName", @"");
            if (!string.IsNullOrEmpty(registryValue64))
            {
                return true;
            }
            string registryValue32 = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Evritra\Access Connections\Install", @"Path", @"");
            if (!string.IsNullOrEmpty(registryValue32))
            {
                return true;
            }
            registryValue32 = (string)Registry.GetValue(@"HKEY_CURRENT_USER\Software\Wow6432Node\Evritra\PRDCTR\Client\AcCon", @"LPDLLName", @"");
            if (!string.IsNullOrEmpty(registryValue32))
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
