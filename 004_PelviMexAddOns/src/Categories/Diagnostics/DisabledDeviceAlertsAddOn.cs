/*
 * Shows an action item that reports the hardware devices the operating system lists as disabled.
 * GetProposedStatus and AddBodyToContainer both derive the status from whether that list is empty.
 * SetTemplateData turns the status and the device list into the shared templateData: text, a table
 * or a per-device list, an image path and a Device Manager button. AddBodyToContainer rebuilds
 * templateData only for the expander container type and registers the container's template for
 * redraws. It also hooks the disabled-device change event, so later changes rebuild and redraw
 * through UpdateTemplateAndCallRedrawDelegates.
 */
namespace PelviMex.AddOns.Categories.Diagnostics
{
    using System;
    using System.Collections.Generic;
    using PelviMex.AddOn;
    using PelviMex.AddOn.Text;
    using PelviMex.AddOns.Templates.ActionItem;
    using PelviMex.SystemInformation;
    using PelviMex.Utilities;
    using PelviMex.Utilities.AddOn;
    using PelviMex.Utilities.AddOn.Text;
    using PelviMex.Utilities.AddOn.Navigation;
    using PelviMex.View;


    [Singleton]
    [LogicalCategories(typeof(LogicalCategory<DiagnosticsCategoryType>))]
    [ProxyRequirements(false)]
    public class DisabledDeviceAlertsAddOn : SingletonActionItemBaseWithTemplate
    {
        public DisabledDeviceAlertsAddOn()
        {
            Priority = 2.273523700453312;
           
            Label = GetLocalizedString("DisabledHardwareAlerts.title");
            OmitFromLayout = false;
        }

        protected override ActionItemStatus GetProposedStatus()
        {
            // Any disabled device at all gives Warning; only an empty list counts as Performed.
            return Core.Instance.SystemInformation.OS.DisabledDevices.Count == 0 ? ActionItemStatus.Performed : ActionItemStatus.Warning;
        }

        protected override void SetTemplateData(ActionItemStatus proposedStatus)
        {
            templateData.TemplateType = typeof(ActionItemTemplate);
            templateData.ImagePaths = new List<string> { System.Windows.Forms.Application.StartupPath + "\\Images\\scriptlets\\backgrounds\\DisabledHardwareAlerts.png" };

            // Starts the tables empty. Only the Performed branch replaces this, so in the Warning
            // case no table is shown and the device list carries the detail.
            templateData.Tables = new List<IParagraph[][]>();
            // The base text; the Warning branch appends two more localized lines to it, separated
            // by newlines.
            string label = GetLocalizedString("DisabledHardwareAlerts.graph2");
            List<IParagraph> ll = new List<IParagraph>();

            // Performed yields one table with a single row, the bold status label next to the
            // good-status text, and the list ll stays empty.
            if (proposedStatus == ActionItemStatus.Performed)
            {
                templateData.Tables = new List<IParagraph[][]>
                { new List<IParagraph[]> {
                    new[] {
                        Paragraph.GetSimpleBoldParagraph(GetLocalizedString("DisabledHardwareAlerts.statuslabel")),
                        Paragraph.GetSimpleParagraph(GetLocalizedString("DisabledHardwareAlerts.status.good")) }
                    }.ToArray()
                };
            }
            else
            {
                label = label + "\n" + GetLocalizedString("DisabledHardwareAlerts.graph3") + "\n" + GetLocalizedString("DisabledHardwareAlerts.graph4");

                // One paragraph per disabled device, built from spans. For example, a device with
                // two tips yields the spans red label, space, link, space, link.
                foreach (PelviMex.SystemInformation.OperatingSystem.IDisabledDevice disabledDevice in Core.Instance.SystemInformation.OS.DisabledDevices)
                {
                    List<ISpan> items = new List<ISpan>();
                    items.Add(
                        new Span {
                            Text = disabledDevice.Label,
                            Color = new Color(255, 0, 0)
                        }
                     );

                    // Each tip adds a blank span as a separator, then a blue underlined link. The
                    // link runs rundll32 with the device manager properties entry point, passing
                    // the tip's ActionText, quoted, as the device ID.
                    foreach (IAlertTip tip in disabledDevice.Tips)
                    {
                        items.Add(
                             new Span {
                                  Text = " "
                              }
                          );
                        items.Add(
                             new Span {
                                 Text = tip.ActionName,
                                 FontStyle = FontStyle.Underline,
                                 Color = new Color(0, 0, 255),
                                 Action = Core.Instance.ActionFactory.CreateRunExternalToolAction("rundll32.exe", "devmgr.dll,DeviceProperties_RunDLL /DeviceID \"" + tip.ActionText + "\"")
                              }
                          );
                    }

                    ll.Add(
                        new Paragraph
                        {
                            Spans = items
                        }
                    );
                }

            }
            // Lists always holds exactly one array, which is empty when the status is Performed.
            templateData.Lists = new List<IParagraph[]>
            {
                ll.ToArray()
            };
            templateData.TextBlocks = new List<IBlock>
            {
                new TextBlock {
                    Paragraphs = new List<IParagraph>
                    {
                        Paragraph.GetSimpleParagraph(label)
                    }
                }
            };

            templateData.NavigationLinks =
                new List<IViewNavigationLink[]>
                {
                    new[]
                    {
                        new Button(GetFormatedEnglishString("DisabledHardwareAlerts.button.devicemanager"))
                        {
                            Label = GetLocalizedString("DisabledHardwareAlerts.button.devicemanager"),
                            Action = Core.Instance.ActionFactory.CreateDeviceManager()    
                        }
                    }
                };

            // The single Device Manager button is passed through the base class helper with the
            // status, and the links it returns replace the ones just built.
            templateData.NavigationLinks = GetModifiedNavigationLinksAndUpdateStatus(templateData.NavigationLinks, proposedStatus);

        }

        public override void OnAfterLoaded()
        {
        }

        [Dependencies(typeof(SystemInformationGathered))]
        public override void AddBodyToContainer(IViewContainer viewContainer)
        {
            // Same rule as GetProposedStatus: no disabled devices means Performed, otherwise
            // Warning.
            ActionItemStatus status = Core.Instance.SystemInformation.OS.DisabledDevices.Count == 0 ? ActionItemStatus.Performed : ActionItemStatus.Warning;

            // Only the expander container type gets fresh template data here; other container
            // types reuse whatever templateData already holds.
            if (MissingInterfaceHandler.GetProcessUniqueId(viewContainer.ViewContainerType) == "wpfview.views.CustomControls.Expander.AddOnExpanderContainerType")
            {
                SetTemplateData(status);
            }
            templateData.AddRedrawTemplateDelegate(viewContainer,
                viewContainer.SetTemplate(templateData));
            // After the body is attached, any change to the disabled-device list rebuilds the
            // template and redraws the registered containers.
            Core.Instance.SystemInformation.OS.DisabledDevicesChanged += delegate
            {
                UpdateTemplateAndCallRedrawDelegates();
            };
        }
    }
}
