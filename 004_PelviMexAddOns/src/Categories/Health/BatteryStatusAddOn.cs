/*
 * Builds a health card that reports up to two batteries, a primary and a secondary, and offers
 * action buttons. Battery data are read fresh from the system-information device store by
 * GetBatteryInfo. It wraps each matching device's properties in a nested BatteryInfo, which
 * derives a condition text, a health color and an RMA eligibility flag. GetProposedStatus combines
 * those colors, a communications check and a required-app registry check into Error, Warning or
 * OK. SetTemplateData builds the messages, a capacity and condition table, and buttons from the
 * same queries, and subscribes to property changes so the card can be redrawn when battery or
 * warranty data change.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using PelviMex.AddOns.Templates.ActionItem;
using PelviMex.Utilities;
using PelviMex.Utilities.AddOn;
using PelviMex.Utilities.AddOn.Text;
using PelviMex.Utilities.AddOn.Navigation;
using PelviMex.SystemInformation;
using PelviMex.View;
using PelviMex.Actions;

namespace PelviMex.AddOns.Categories.Health
{
    [Singleton]
    [Dependencies(typeof(GUIDisplayed))]
    [LogicalCategories(typeof(LogicalCategory<HealthCategoryType>))]
    [ProxyRequirements(false)]
    public class BatteryStatusAddOn : SingletonActionItemBaseWithTemplate, IPriority
    {
        public BatteryStatusAddOn()
        {
            Priority = 9.00594830638213;
            Label = GetLocalizedString("BatteryStatus.title");
            OmitFromLayout = false;
        }

        /// <summary>
        /// Error is checked before Warning. A red battery, a removed battery (required app
        /// installed but zero batteries) or a battery whose identifying properties are all null
        /// gives Error, whatever else holds. Example: one yellow battery with the required app
        /// missing gives Warning; if the other slot is red, the result is Error.
        /// </summary>
        protected override ActionItemStatus GetProposedStatus()
        {
            if (FailCondition() || CommunicationsError())
            {
                return ActionItemStatus.Error;
            }
            else if (WarningCondition() || !HasRequiredAppInstalled())
            {
                return ActionItemStatus.Warning;
            }
            return ActionItemStatus.OK;
        }

        /// <summary>
        /// Every helper called here queries the device store again, so the text, the table and the
        /// buttons reflect the data as they are at the moment of this call.
        /// </summary>
        protected override void SetTemplateData(ActionItemStatus proposedStatus)
        {
            // Subscribes the redraw callback to the System and Battery properties before any of
            // them are read for this build.
            RegisterForUpdates();
            templateData.TemplateType = typeof(ActionItemTemplate);
            templateData.ImagePaths = new List<string> { System.Windows.Forms.Application.StartupPath + @"\Images\scriptlets\backgrounds\BatteryStatus.png" };

            templateData.TextBlocks = new List<IBlock>
                                      {
                                          new TextBlock{Paragraphs = new List<IParagraph>
                                           {
                                               Paragraph.GetSimpleParagraph(GetLocalizedString("BatteryStatus.opening.paragraph"))
                                           }}
                                      };

            // Each check below appends its own paragraph, so several messages can appear together,
            // in this fixed order. All of them go into the single list stored in
            // templateData.Lists.
            List<IParagraph> message = new List<IParagraph>();
            if (WarningCondition())
                message.Add(new Paragraph
                            {
                                Spans = new List<ISpan>
                                {
                                    new Span
                                    {
                                        Text = GetLocalizedString("BatteryStatus.yellow.message"),
                                        Color = new Color(255,0,0)
                                    }
                                }
                            });

            // Repeats the red-battery test but leaves out the BatteryRemoved case, which has its
            // own message below.
            if (BadBatteryNotRemoved())
                message.Add(new Paragraph
                            {
                                Spans = new List<ISpan>
                                {
                                    new Span
                                    {
                                        Text = GetLocalizedString("BatteryStatus.red.message"),
                                        Color = new Color(255,0,0)
                                    }
                                }
                            });

            if (BatteryRemoved())
                message.Add(new Paragraph
                            {
                                Spans = new List<ISpan>
                                {
                                    new Span
                                    {
                                        Text = GetLocalizedString("BatteryStatus.removed.message"),
                                        Color = new Color(255,0,0)
                                    }
                                }
                            });

            // HasRequiredAppInstalled returns true when no required app is configured, so this
            // message only appears when a configured app cannot be found in the registry.
            if (!HasRequiredAppInstalled())
                message.Add(new Paragraph
                            {
                                Spans = new List<ISpan>
                                {
                                    new Span
                                    {
                                        Text = GetLocalizedString("BatteryStatus.error.requiredAppMissing"),
                                        Color = new Color(255,0,0)
                                    }
                                }
                            });

            if (CommunicationsError())
                message.Add(new Paragraph
                            {
                                Spans = new List<ISpan>
                                {
                                    new Span
                                    {
                                        Text = GetLocalizedString("BatteryStatus.error.internalError.msg"),
                                        Color = new Color(255,0,0)
                                    }
                                }
                            });

            templateData.Lists = new List<IParagraph[]>
                               {
                                   message.ToArray(),
                               };

            // When BatteryRemoved is true, no rows are added and the table is an empty array.
            // Otherwise the first row is a header with an empty corner cell, followed by one row
            // for each slot whose lookup finds a device.
            System.Collections.Generic.List<IParagraph[]> powerStatus = new System.Collections.Generic.List<IParagraph[]>();
            if (!BatteryRemoved())
            {
                powerStatus.Add(new[] 
                                {
                                    Paragraph.GetSimpleParagraph(""),
                                    Paragraph.GetSimpleBoldParagraph(GetLocalizedString("BatteryStatus.table.header.percentoriginal")),
                                    Paragraph.GetSimpleBoldParagraph(GetLocalizedString("BatteryStatus.table.header.condition"))
                                });
                // BatteryOriginalCapacity and BatteryCondition call GetBatteryInfo again, so each
                // data row costs three enumerations of the Battery devices.
                if (GetBatteryInfo(true) != null)
                {
                    powerStatus.Add(new[]
                                    {
                                        Paragraph.GetSimpleBoldParagraph(GetLocalizedString("BatteryStatus.table.header.primary")),
                                        Paragraph.GetSimpleParagraph(BatteryOriginalCapacity(true)),
                                        Paragraph.GetSimpleParagraph(BatteryCondition(true))
                                    });
                }
                if (GetBatteryInfo(false) != null)
                {
                    powerStatus.Add(new[]
                                    {
                                        Paragraph.GetSimpleBoldParagraph(GetLocalizedString("BatteryStatus.table.header.secondary")),
                                        Paragraph.GetSimpleParagraph(BatteryOriginalCapacity(false)),
                                        Paragraph.GetSimpleParagraph(BatteryCondition(false))
                                    });
                }
            }
            templateData.Tables = new List<IParagraph[][]>
                               {
                                   powerStatus.ToArray()
                               };

            System.Collections.Generic.List<IViewNavigationLink> links = new System.Collections.Generic.List<IViewNavigationLink>();

            // HasRequiredAppInstalled on its own treats an empty setting as installed, so
            // HasRequiredApp is also checked to require a non-empty localized setting.
            if (HasRequiredApp() && HasRequiredAppInstalled())
            {
                links.Add(new Button(GetFormatedEnglishString("BatteryStatus.button.requiredapp"))
                             {
                                 Label = GetLocalizedString("BatteryStatus.button.requiredapp"),
                                 Action = Core.Instance.ActionFactory.CreateShowEvritraPowerManager()
                             });
            }

            // Only the first red battery is considered, primary before secondary, and it gets a
            // button only if its IsRMAable flag was set when BatteryInfo was built.
            BatteryInfo rmaable = GetBatteryInfoWithStatus(BatteryInfo.Color.Red);
            if (rmaable != null && rmaable.IsRMAable)
            {
                links.Add(new Button(GetFormatedEnglishString("BatteryStatus.button.rma"))
                {
                    Label = GetLocalizedString("BatteryStatus.button.rma"),
                    Action = CreateRunRMADialog(rmaable)
                });
            }

            // This configuration switch adds an RMA button for a present battery whatever its
            // health, preferring the primary slot. A positive count does not ensure that either
            // slot lookup matches; if neither does, CreateRunRMADialog receives null and returns
            // an error action.
            if (Utilities.Configuration.GetSettingAsBoolean("test.rma.button") && GetBatteryCount() > 0)
            {
                BatteryInfo battery = GetBatteryInfo(true);
                if (battery == null)
                    battery = GetBatteryInfo(false);
                links.Add(new Button(GetFormatedEnglishString("BatteryStatus.button.rma"))
                {
                    Label = GetLocalizedString("BatteryStatus.button.rma"),
                    Action = CreateRunRMADialog(battery)
                });
            }

            if (!HasRequiredAppInstalled())
                links.Add(new Button(GetFormatedEnglishString("BatteryStatus.button.installRequiredApp"))
                {
                    Label = GetLocalizedString("BatteryStatus.button.installRequiredApp"),
                    Action = Core.Instance.ActionFactory.CreateLaunchWebPage(GetLocalizedString("BatteryStatus.url.installRequiredApp"))
                });

            // The purchase button depends only on SettingsCountry matching one of three exact
            // country names.
            if (HasBatteryOffer())
                links.Add(new Button(GetFormatedEnglishString("BatteryStatus.button.purchase"))
                          {
                              Label = GetLocalizedString("BatteryStatus.button.purchase"),
                              Action = Core.Instance.ActionFactory.CreateLaunchWebPage("proxy://a2a04060-2a3d-012d-b978-12313d01e201")
                          });

            // All buttons form a single group. That group and the proposed status go to the
            // base-class helper, and its result becomes the card's links.
            templateData.NavigationLinks = GetModifiedNavigationLinksAndUpdateStatus(
                new List<IViewNavigationLink[]> { links.ToArray() }, proposedStatus);
        }

        /// <summary>
        /// The Battery property names match the list GetBatteryInfo requests, so a change to any
        /// value BatteryInfo reads triggers a redraw. WarrantyStartDate is watched because
        /// IsBatteryUnderWarranty falls back to it.
        /// </summary>
        private void RegisterForUpdates()
        {
            Core.Instance.SystemInformation.Devices.RegisterForUpdatesToProperties("System",
                                                                                   new List<string> { "WarrantyStartDate" },
                                                                                   UpdateTemplateAndCallRedrawDelegates);

            Core.Instance.SystemInformation.Devices.RegisterForUpdatesToProperties("Battery",
                                                                                   new List<string>
                                                                                   {
                                                                                       "BatteryName",
                                                                                       "BatteryManufacturerName",
                                                                                       "BatteryBarCodingNumber",
                                                                                       "BatteryCurrentChargePercentage",
                                                                                       "BatteryDesignedCapacityPercentage",
                                                                                       "BatteryTemperature",
                                                                                       "BatteryConditionInternal",
                                                                                       "BatteryHealthInternal",
                                                                                       "BatteryAPILocation",
                                                                                       "BatteryAPIType",
                                                                                       "BatteryWarrantyPeriod"
                                                                                   },
                                                                                   UpdateTemplateAndCallRedrawDelegates);
        }

        /// <summary>
        /// Returning false keeps the card out of the host when no Battery device is counted; the
        /// ForceShow setting overrides this.
        /// </summary>
        public override bool SetHost(IHost host)
        {
            if (GetBatteryCount() == 0 && !Utilities.Configuration.ForceShow)
                return false;

            return base.SetHost(host);
        }

        /// <summary>
        /// Template data are rebuilt only for the expander container identified by that id; any
        /// other container gets whatever templateData already holds. The registered redraw delegate
        /// ties later updates to this container.
        /// </summary>
        public override void AddBodyToContainer(IViewContainer viewContainer)
        {
            if (viewContainer.ViewContainerType.GetProcessUniqueId() ==  "wpfview.views.CustomControls.Expander.AddOnExpanderContainerType")
            {
                SetTemplateData(GetProposedStatus());
            }
            templateData.AddRedrawTemplateDelegate(viewContainer, viewContainer.SetTemplate(templateData));
        }

        /// <summary>
        /// Holds a snapshot of one battery device, taken once in the constructor. The derived
        /// members Condition, Health, IsRMAable and InternalError do not change afterwards;
        /// GetBatteryInfo builds a new instance on each call to reflect current data.
        /// </summary>
        private class BatteryInfo
        {
            /// <summary>
            /// The parsed number is cast straight to this enum and compared by exact value. A
            /// combined or unlisted value, such as 18 (16 plus 2), matches no named case and falls
            /// to the health-based default branch.
            /// </summary>
            private enum BatteryCondition : int
            {
                Normal             = 00,
                HighTemperatureWarning = 02,
                UnsupportedBattery = 04,
                TrickleCharge      = 08,
                Overheated         = 16,
                PermanentError     = 32,
                WrongACAdapterAttached           = 128,
                Unknown            = 1024
            };

            /// <summary>
            /// Unknown results when neither the condition nor the health string gives a recognized
            /// value.
            /// </summary>
            internal enum Color
            {
                Green,
                Yellow,
                Red,
                Unknown
            };

            /// <summary>
            /// True only when BatteryAPILocation is 1.
            /// </summary>
            internal bool Primary { get; private set; }
            internal string Name { get; private set; }
            internal string Manufacturer { get; private set; }
            internal string BarCode { get; private set; }
            internal string CurrentCharge { get; private set; }
            internal string WearPercent { get; private set; }
            internal string Temperature { get; private set; }
            /// <summary>
            /// Set when every identifying and charge value is null; Temperature is not part of this
            /// check.
            /// </summary>
            internal bool InternalError { get; private set; }
            internal string Condition { get; private set; }
            internal Color Health { get; private set; }
            internal bool IsRMAable { get; private set; }

            /// <summary>
            /// DetectInternalError reads Name, Manufacturer, BarCode, CurrentCharge and
            /// WearPercent, so it must run after they are assigned. If it ran earlier, it would see
            /// only nulls and flag every battery.
            /// </summary>
            internal BatteryInfo(IProperties properties)
            {
                Name = properties.GetStringValue("BatteryName");
                Manufacturer = properties.GetStringValue("BatteryManufacturerName");

                Primary = properties.GetIntValue("BatteryAPILocation") == 1;
                BarCode = properties.GetStringValue("BatteryBarCodingNumber");

                CurrentCharge = properties.GetStringValue("BatteryCurrentChargePercentage");
                WearPercent = properties.GetStringValue("BatteryDesignedCapacityPercentage");

                Temperature = properties.GetStringValue("BatteryTemperature");
                InternalError = DetectInternalError();

                // The condition is parsed once and shared by the condition text, the health color
                // and the RMA check.
                BatteryCondition condition = GetBatteryCondition(properties.GetStringValue("BatteryConditionInternal"));
                Condition = CreateConditionString(condition, properties.GetStringValue("BatteryHealthInternal"));
                Health = CreateHealthColor(condition, properties.GetStringValue("BatteryHealthInternal"));

                IsRMAable = RMAStatus(properties.GetStringValue("BatteryHealthInternal"), condition,
                                                    properties.GetStringValue("BatteryAPIType"),
                                                    properties.GetStringValue("BatteryWarrantyPeriod"));
            }

            /// <summary>
            /// Null, empty or non-numeric text gives Unknown. Any integer is cast even if it has no
            /// name, so "3" gives an unnamed value that takes the same default branches as Unknown.
            /// </summary>
            private BatteryCondition GetBatteryCondition(string conditionStr)
            {
                int intCondition;
                if (!string.IsNullOrEmpty(conditionStr) && int.TryParse(conditionStr, out intCondition))
                    return (BatteryCondition)intCondition;

                return BatteryCondition.Unknown;
            }

            /// <summary>
            /// The condition takes priority over health. A wrong adapter gives Yellow, and the four
            /// listed faults give Red. Only for other conditions (Normal, UnsupportedBattery,
            /// Unknown or unnamed) does the health string "0", "1" or "2" choose Green, Yellow or
            /// Red. Examples: condition "16" with health "0" gives Red; condition "0" with health
            /// "5" gives Unknown.
            /// </summary>
            private Color CreateHealthColor(BatteryCondition condition, string health)
            {
                switch (condition)
                {
                case BatteryCondition.WrongACAdapterAttached:
                    return Color.Yellow;

                case BatteryCondition.HighTemperatureWarning:
                case BatteryCondition.TrickleCharge:
                case BatteryCondition.Overheated:
                case BatteryCondition.PermanentError:
                    return Color.Red;

                default:
                    switch (health)
                    {
                    case "0":
                        return Color.Green;

                    case "1":
                        return Color.Yellow;

                    case "2":
                        return Color.Red;
                    }
                    break;
                }
                return Color.Unknown;

            }

            /// <summary>
            /// Every gate must pass. A permanent-error condition without health "2" is rejected,
            /// the localized setting must read exactly "true", BatteryAPIType must be "1", and the
            /// warranty must still be running. Example: health "2", condition 32, setting "true",
            /// API "1" and an unreadable warranty start gives true.
            /// </summary>
            private bool RMAStatus(string health, BatteryCondition condition, string api, string warrantyPeriod)
            {
                if (health != "2" && condition == BatteryCondition.PermanentError)
                    return false;

                if (Core.Instance.Localization.GetAlternateString("scriptlets", "BatteryStatus.setting.rma.enable") != "true")
                    return false;

                if (api != "1")
                    return false;

                return IsBatteryUnderWarranty(warrantyPeriod);
            }

            /// <summary>
            /// The warranty start date comes from a registry value, or else from the System
            /// device's WarrantyStartDate. If neither parses as a date, the battery counts as under
            /// warranty. Registry.GetValue returns null for a missing key and the given default for
            /// a missing value, and TryParse rejects both.
            /// </summary>
            private bool IsBatteryUnderWarranty(string warrantyPeriod)
            {
                string warranty = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\PelviMex\PelviMex for Windows", "warranty_start_date", "");

                DateTime warrantyStart;
                if (!DateTime.TryParse(warranty, out warrantyStart))
                {
                    warranty = Core.Instance.SystemInformation.Devices.GetFirstProperty("System", "WarrantyStartDate", false);
                    if (!DateTime.TryParse(warranty, out warrantyStart))
                        return true;
                }
                // DateTime.Now is local time. A start date in the future gives a negative delta,
                // which is below any limit.
                double delta = (DateTime.Now - warrantyStart).TotalMilliseconds;

                return delta < MillisecondsOfWarranty(warrantyPeriod);
            }

            /// <summary>
            /// A non-numeric, zero or negative period becomes one year, and each year counts as 365
            /// days with no leap days. Example: "3" gives 3 × 31,536,000,000 ms = 94,608,000,000
            /// ms.
            /// </summary>
            private double MillisecondsOfWarranty(string warrantyPeriodStr)
            {
                int warrantyPeriod;
                if (!int.TryParse(warrantyPeriodStr, out warrantyPeriod))
                    warrantyPeriod = 0;

                int warrantyYears = Math.Max(warrantyPeriod, 1);
                return warrantyYears * 365d * 24d * 3600d * 1000d;
            }

            /// <summary>
            /// Uses the same branches as CreateHealthColor to choose a key suffix, so the text and
            /// the color agree; both must be changed together. Unrecognized input keeps the
            /// "unknown" suffix. Example: condition 128 looks up
            /// BatteryStatus.text.condition.yellow.
            /// </summary>
            private string CreateConditionString(BatteryCondition condition, string health)
            {
                string conditionStr = "unknown";
                switch (condition)
                {
                case BatteryCondition.WrongACAdapterAttached:
                    conditionStr = "yellow";
                    break;

                case BatteryCondition.HighTemperatureWarning:
                case BatteryCondition.TrickleCharge:
                case BatteryCondition.Overheated:
                case BatteryCondition.PermanentError:
                    conditionStr = "red";
                    break;

                default:
                    switch (health)
                    {
                    case "0":
                        conditionStr = "green";
                        break;

                    case "1":
                        conditionStr = "yellow";
                        break;

                    case "2":
                        conditionStr = "red";
                        break;
                    }
                    break;
                }

                return Core.Instance.Localization.GetAlternateString("scriptlets",
                                                                     String.Format("BatteryStatus.text.condition.{0}",
                                                                                   conditionStr));
            }

            private bool DetectInternalError()
            {
                return Name == null && Manufacturer == null && BarCode == null && WearPercent == null &&
                       CurrentCharge == null;
            }
        }

        /// <summary>
        /// A red battery in either slot, or a battery removal as BatteryRemoved defines it, makes
        /// the card an error.
        /// </summary>
        private bool FailCondition()
        {
            BatteryInfo battery = GetBatteryInfoWithStatus(BatteryInfo.Color.Red);
            if (battery != null)
                return true;

            if (BatteryRemoved())
                return true;

            return false;
        }

        /// <summary>
        /// Each slot is looked up on its own. A slot with no matching device is not an error; only
        /// a device whose identifying properties all came back null is.
        /// </summary>
        private bool CommunicationsError()
        {
            BatteryInfo primary = GetBatteryInfo(true);
            if (primary != null && primary.InternalError)
                return true;

            BatteryInfo secondary = GetBatteryInfo(false);
            if (secondary != null && secondary.InternalError)
                return true;

            return false;
        }

        /// <summary>
        /// True when either slot reports Yellow.
        /// </summary>
        private bool WarningCondition()
        {
            BatteryInfo battery = GetBatteryInfoWithStatus(BatteryInfo.Color.Yellow);
            if (battery != null)
                return true;

            return false;
        }

        private bool BadBatteryNotRemoved()
        {
            BatteryInfo battery = GetBatteryInfoWithStatus(BatteryInfo.Color.Red);
            if (battery != null && !BatteryRemoved())
                return true;

            return false;
        }

        private bool OkayAndOutOfWarranty()
        {
            BatteryInfo battery = GetBatteryInfoWithStatus(BatteryInfo.Color.Red);
            if (battery != null)
                return false;

            battery = GetBatteryInfoWithStatus(BatteryInfo.Color.Yellow);
            if (battery != null)
                return false;

            battery = GetBatteryInfoWithStatus(BatteryInfo.Color.Green);
            if (battery != null && BatteryRemoved())
                return true;

            return false;
        }

        /// <summary>
        /// Compares the country with exact, case-sensitive names; a null country gives false.
        /// </summary>
        private bool HasBatteryOffer()
        {
            string country = Core.Instance.SystemInformation.GetProperty("SettingsCountry", null, false);
            return country == "United States" || country == "Canada" || country == "United Kingdom";
        }
         
        /// <summary>
        /// When both slots match, the primary battery is returned. Each call enumerates the Battery
        /// devices twice.
        /// </summary>
        private BatteryInfo GetBatteryInfoWithStatus(BatteryInfo.Color status)
        {
            BatteryInfo battery = GetBatteryInfo(true);
            if (battery != null && battery.Health == status)
                return battery;

            battery = GetBatteryInfo(false);
            if (battery != null && battery.Health == status)
                return battery;

            return null;
        }

        /// <summary>
        /// Enumerates every Battery device and returns the last match, since a later match
        /// overwrites the earlier one; it returns null if none matches. Location "1" means primary
        /// and "2" means secondary. Devices with no location fill the slots by order. Example: with
        /// two devices that have no location, the primary lookup takes the first and the secondary
        /// lookup takes the second; with only one, the secondary lookup returns null.
        /// </summary>
        private BatteryInfo GetBatteryInfo(bool primary)
        {
            BatteryInfo battery = null;
            bool seen = false;
            Core.Instance.SystemInformation.Devices.Accumulate("Battery",
                new List<string> {},
                properties =>
                {
                    string api = properties.GetStringValue("BatteryAPILocation");
                    // && binds tighter than ||, so each line is a separate alternative. The
                    // battery == null and seen checks look at this lambda's own running state, so the
                    // outcome depends on enumeration order.
                    if (primary && api == "1" ||
                        !primary && api == "2" ||
                        String.IsNullOrEmpty(api) && primary && battery == null || 
                        String.IsNullOrEmpty(api) && !primary && seen)

                        battery = new BatteryInfo(properties);
                    // seen becomes true after the first device whether or not it matched, which
                    // lets the secondary lookup skip the first device that has no location.
                    seen = true;
                },
                new List<string>
                {
                    "BatteryName",
                    "BatteryManufacturerName",
                    "BatteryBarCodingNumber",
                    "BatteryCurrentChargePercentage",
                    "BatteryDesignedCapacityPercentage",
                    "BatteryTemperature",
                    "BatteryConditionInternal",
                    "BatteryHealthInternal",
                    "BatteryAPILocation",
                    "BatteryAPIType",
                    "BatteryWarrantyPeriod"
                });
            return battery;
        }

        /// <summary>
        /// Finds the device GUID for the battery's slot by enumerating again. A device with a null
        /// location also qualifies, and the last non-null GUID among qualifying devices wins. With
        /// no battery or no GUID, an error action is returned instead of the RMA dialog.
        /// </summary>
        private IAction CreateRunRMADialog(BatteryInfo battery)
        {
            if (battery == null)
                return Core.Instance.ActionFactory.CreateErrorAction("CreateRunRMADialog");

            bool isPrimary = battery.Primary;
            string guid = null;

            Core.Instance.SystemInformation.Devices.Accumulate("Battery",
                new List<string> { "{GUID}" },
                properties =>
                {
                    string api = properties.GetStringValue("BatteryAPILocation");
                    if ((isPrimary && api == "1" || !isPrimary && api == "2") || api == null)
                    {
                        string tmpId = properties.GetStringValue("{GUID}");
                        if (tmpId != null)
                        {
                            guid = tmpId;
                        }
                    }
                },
                new List<string> { "BatteryAPILocation" });

            if (guid == null)
                return Core.Instance.ActionFactory.CreateErrorAction("CreateRunRMADialog");
            return Core.Instance.ActionFactory.CreateShowRMAAction(guid, "BatteryStatus");
        }

        /// <summary>
        /// Zero batteries count as a removal only when the required app is considered installed.
        /// </summary>
        private bool BatteryRemoved()
        {
            return HasRequiredAppInstalled() && GetBatteryCount() == 0;
        }

        /// <summary>
        /// Counts callbacks from the Battery enumeration; no properties are requested because only
        /// the number matters.
        /// </summary>
        private int GetBatteryCount()
        {
            int count = 0;
            Core.Instance.SystemInformation.Devices.Accumulate("Battery",
                new List<string>(),
                properties => ++count,
                new List<string>());
            return count;
        }

        /// <summary>
        /// Reads the localized string, not the alternate "scriptlets" string that
        /// HasRequiredAppInstalled uses.
        /// </summary>
        private bool HasRequiredApp()
        {
            return GetLocalizedString("BatteryStatus.setting.requiredApp").Length > 0;
        }

        /// <summary>
        /// The setting is a '|'-separated list read in pairs: a full registry key path, then a
        /// value name. The app counts as installed when the setting is empty, or when any pair
        /// names a non-empty string value. Example:
        /// "HKEY_CURRENT_USER\Software\A|Path|HKEY_LOCAL_MACHINE\Software\B|Path" checks two
        /// locations in turn.
        /// </summary>
        private bool HasRequiredAppInstalled()
        {
            string setting = Core.Instance.Localization.GetAlternateString("scriptlets", "BatteryStatus.setting.requiredApp");
            if (string.IsNullOrEmpty(setting))
                return true;

            string[] pairList = setting.Split('|');
            for (int i = 0; i < pairList.Length; i += 2)
            {
                string regKey = pairList[i+0];
                string regValue = pairList[i+1];

                string val = (string)Registry.GetValue(regKey, regValue, "");
                if (!string.IsNullOrEmpty(val))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Shows the designed-capacity percentage with "%" appended. A missing battery or a missing
        /// value falls back to the localized not-available text.
        /// </summary>
        private String BatteryOriginalCapacity(bool isPrimary)
        {
            BatteryInfo battery = GetBatteryInfo(isPrimary);
            if (battery != null && battery.WearPercent != null)
                return battery.WearPercent + "%";
            return GetLocalizedString("BatteryStatus.text.condition.notavailable");
        }

        /// <summary>
        /// Returns the localized condition text built in BatteryInfo, with the same not-available
        /// fallback as the capacity column.
        /// </summary>
        private String BatteryCondition(bool isPrimary)
        {
            BatteryInfo battery = GetBatteryInfo(isPrimary);
            if (battery != null && battery.Condition != null)
                return battery.Condition;
            return GetLocalizedString("BatteryStatus.text.condition.notavailable");
        }
    }
}
