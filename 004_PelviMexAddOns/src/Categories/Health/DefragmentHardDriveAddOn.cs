/*
 * Shows an action item for the system drive's free space, sorting it into three states and listing
 * drive details and tool buttons. GetProposedStatus refreshes the drive information and maps the
 * free-space percentage to Problem below 9.5, Warning below 15 and Performed otherwise.
 * SetTemplateData repeats the same thresholds to pick a red warning line. The template gets a text
 * paragraph with the drive letter, a four-row table and a set of buttons. Some buttons depend on
 * free bytes, a localized setting and whether active protection is installed. AddBodyToContainer
 * rebuilds the template only for the expander container and registers the container for redraws.
 */
using System;
using System.Collections.Generic;
using System.IO;

using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using PelviMex.AddOns.Templates.ActionItem;
using PelviMex.Utilities;
using PelviMex.Utilities.AddOn;
using PelviMex.Utilities.AddOn.Navigation;
using PelviMex.Utilities.AddOn.Text;
using PelviMex.View;

namespace PelviMex.AddOns.Categories.Health
{
    using SystemInformation = PelviMex.Utilities.SystemInformation;

    [LogicalCategories(typeof(LogicalCategory<HealthCategoryType>))]
    [Singleton]
    public class DefragmentHardDriveAddOn : SingletonActionItemBaseWithTemplate, IPriority
    {
        public DefragmentHardDriveAddOn()
        {
            Priority = 9.00865327657587;
            Label = GetLocalizedString("HardDriveStatus.title");
            OmitFromLayout = false;
        }

        protected override ActionItemStatus GetProposedStatus()
        {
            // must hit every time, so values are updated
            SystemInformation.SystemDrive.GetInfo();

            // Thresholds are checked lowest first, so 8% free is a Problem, 12% a Warning, and 15%
            // or more is Performed.
            if (SystemInformation.SystemDrive.PercentFreeSpace() < 9.5)
                return ActionItemStatus.Problem;
            if (SystemInformation.SystemDrive.PercentFreeSpace() < 15.0)
                return ActionItemStatus.Warning;

            return ActionItemStatus.Performed;
        }

        protected override void SetTemplateData(ActionItemStatus proposedStatus)
        {
            // Refreshes drive data and keeps the returned DriveInfo, whose TotalFreeSpace in bytes
            // gates the defragment button further down.
            DriveInfo info = PelviMex.Utilities.SystemInformation.SystemDrive.GetInfo();

            templateData.TemplateType = typeof(ActionItemTemplate);
            templateData.ImagePaths = new List<string> { System.Windows.Forms.Application.StartupPath + "\\Images\\scriptlets\\backgrounds\\HardDriveStatus.png" };
            templateData.TextBlocks = new List<IBlock>
                {
                    new TextBlock
                    {
                        // The localized sentence carries a {driveLetter} placeholder, which is
                        // replaced with the system drive's letter.
                        Paragraphs = new List<IParagraph>
                        {
                            Paragraph.GetSimpleParagraph(GetLocalizedString("HardDriveStatus.graph1").Replace("{driveLetter}",
                                SystemInformation.SystemDrive.DriveLetter()))
                        }
                    }
                };

            {
                List<IParagraph> ll = new List<IParagraph>();
                // Mirrors the status thresholds: below 9.5% shows the very-low-space line and
                // below 15% the low-space line, both in red. Otherwise the list is empty but still
                // present as one array.
                if (SystemInformation.SystemDrive.PercentFreeSpace() < 9.5)
                {
                    ll.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("HardDriveStatus.error.vlowspace"), new Color(255, 0, 0)));
                }
                else if (SystemInformation.SystemDrive.PercentFreeSpace() < 15.0)
                {
                    ll.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("HardDriveStatus.error.lowspace"), new Color(255, 0, 0)));
                }
                templateData.Lists = new List<IParagraph[]>
                {
                    ll.ToArray()
                };
            }

            // Table rows are label/value pairs: capacity, free space, used space under the
            // percent-full label, and whether active protection is installed.
            List<IParagraph[]> txs = new List<IParagraph[]>();
            txs.Add(new IParagraph[] { Paragraph.GetSimpleBoldParagraph(GetLocalizedString("HardDriveStatus.label.capacity")), Paragraph.GetSimpleParagraph(SystemInformation.SystemDrive.MaxCapacity()) });
            txs.Add(new IParagraph[] { Paragraph.GetSimpleBoldParagraph(GetLocalizedString("HardDriveStatus.label.space")), Paragraph.GetSimpleParagraph(SystemInformation.SystemDrive.FreeSpace()) });
            // The protection row builds its resource key from a fixed prefix plus Installed or
            // Notinstalled; the four rows then become the single table.
            txs.Add(new IParagraph[] { Paragraph.GetSimpleBoldParagraph(GetLocalizedString("HardDriveStatus.label.percfull")), Paragraph.GetSimpleParagraph(SystemInformation.SystemDrive.UsedSpace()) }); txs.Add(new IParagraph[] { Paragraph.GetSimpleBoldParagraph(GetLocalizedString("HardDriveStatus.label.ActiveProtection")), Paragraph.GetSimpleParagraph(GetLocalizedString("HardDriveStatus.label." + (SystemInformation.SystemDrive.ActiveProtectionInstalled() ? "Installed" : "Notinstalled"))) }); templateData.Tables = new List<IParagraph[][]> { txs.ToArray() };

            // Disk utility and disk cleanup buttons are always added. Defragment is added only
            // when free space exceeds 5 × 2^30 = 5,368,709,120 bytes and the localized setting
            // reads exactly "true". The active protection button is added only when it is
            // installed. The list is then passed through the base helper with the status.
            List<IViewNavigationLink> by = new List<IViewNavigationLink>();
            by.Add(new Button(GetFormatedEnglishString("HardDriveStatus.button.dsmanager")) { Label = GetLocalizedString("HardDriveStatus.button.dsmanager"), Action = Core.Instance.ActionFactory.CreateShowDiskUtilityAppPage() });
            by.Add(new Button(GetFormatedEnglishString("HardDriveStatus.button.diskclean")) { Label = GetLocalizedString("HardDriveStatus.button.diskclean"), Action = Core.Instance.ActionFactory.CreateDiskCleanup() }); if (info.TotalFreeSpace > 5 * Math.Pow(2, 30) && GetLocalizedString("HardDriveStatus.setting.enableDiskDefrag") == "true") by.Add(new Button(GetFormatedEnglishString("HardDriveStatus.button.defrag")) { Label = GetLocalizedString("HardDriveStatus.button.defrag"), Action = Core.Instance.ActionFactory.CreateDiskDefragmentationGui() }); if (SystemInformation.SystemDrive.ActiveProtectionInstalled()) by.Add(new Button(GetFormatedEnglishString("HardDriveStatus.button.ActiveProtection")) { Label = GetLocalizedString("HardDriveStatus.button.ActiveProtection"), Action = Core.Instance.ActionFactory.CreateShowActiveProtectionControlPanel() }); templateData.NavigationLinks = base.GetModifiedNavigationLinksAndUpdateStatus(new List<IViewNavigationLink[]> { by.ToArray() }, proposedStatus);
        }

        public override void AddBodyToContainer(IViewContainer viewContainer)
        {
            // Other container types keep the existing templateData; the status here is recomputed,
            // which refreshes the drive info again.
            if (MissingInterfaceHandler.GetProcessUniqueId(viewContainer.ViewContainerType) == "wpfview.views.CustomControls.Expander.AddOnExpanderContainerType")
            {
                SetTemplateData(GetProposedStatus());
            }
            templateData.AddRedrawTemplateDelegate(viewContainer,
                viewContainer.SetTemplate(templateData));
        }
    }
}
