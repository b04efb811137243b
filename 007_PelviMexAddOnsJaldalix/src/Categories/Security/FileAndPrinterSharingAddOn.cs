/*
 * Presents the machine's file and printer shares as an informational action item in the security
 * category. AddBodyToContainer sets the status and, for the expander container, calls
 * SetTemplateData. SetTemplateData subscribes to NetworkShare property updates and builds a note,
 * a warning list, a table of shares with per-share actions, and buttons for the printers folder
 * and the OS sharing settings. The status is Informational whatever shares exist, so the shares
 * affect only what is displayed. Share lists are fetched from NetworkShare anew each time they are
 * needed.
 */
namespace PelviMex.AddOns.Jaldalix.Categories.Security
{
    using System.Collections.Generic;
    using PelviMex.AddOn;
    using PelviMex.AddOn.Text;
    using PelviMex.Utilities;
    using PelviMex.Utilities.AddOn;
    using PelviMex.View;
    using PelviMex.Utilities.AddOn.Navigation;
    using PelviMex.Utilities.AddOn.Text;
    using PelviMex.Utilities.SystemInformation.OperatingSystem;
    using System.IO;

    [ProxyRequirements(false)]
    [LogicalCategories(typeof(LogicalCategory<PelviMex.AddOns.Categories.SecurityCategoryType>))]
    [Singleton]
    public class FileAndPrinterSharingAddOn : SingletonActionItemBaseWithTemplate, IPriority
    {
        public FileAndPrinterSharingAddOn()
        {
            this.Priority = 6.005261846106822;
            this.Label = GetLocalizedString("FileAndPrinterSharing.title");
            this.OmitFromLayout = false;
        }

        [Dependencies(typeof(SystemInformationGathered))]
        public override void AddBodyToContainer(IViewContainer viewContainer)
        {
            Core.Instance.GetLogger(typeof(FileAndPrinterSharingAddOn)).Debug("Executing body of FileAndPrinterSharingAddOn");

            // Status is assigned before the container check, so it is set even for containers that
            // receive no body.
            Status = GetProposedStatus();

            // Other container types return without a template or a redraw registration.
            if (MissingInterfaceHandler.GetProcessUniqueId((ITypeIsIdentity)viewContainer.ViewContainerType) == "wpfview.views.CustomControls.Expander.AddOnExpanderContainerType")
            {
                SetTemplateData(Status);
            }
            else
            {
                return;
            }

            templateData.AddRedrawTemplateDelegate(viewContainer, viewContainer.SetTemplate(templateData));
        }

        protected override void SetTemplateData(ActionItemStatus proposedStatus)
        {
            // Changes to a share's name, path or comment call UpdateTemplateAndCallRedrawDelegates
            // to rebuild this content.
            RegisterForUpdates();

            templateData.TemplateType = typeof(PelviMex.AddOns.Templates.ActionItem.ActionItemTemplate);
            templateData.ImagePaths = new List<string> { System.Windows.Forms.Application.StartupPath + "\\Images\\scriptlets\\backgrounds\\FileAndPrinterSharing.png" };
            templateData.TextBlocks = new List<PelviMex.AddOn.Text.IBlock> { new PelviMex.Utilities.AddOn.Text.TextBlock { Paragraphs = new List<PelviMex.AddOn.Text.IParagraph> { Paragraph.GetSimpleParagraph(GetLocalizedString("FileAndPrinterSharing.note")) } } };

            List<PelviMex.AddOn.Text.IParagraph> warningInfo = new System.Collections.Generic.List<PelviMex.AddOn.Text.IParagraph>();

            if (IsSharingFilesOrPrinters())
            {
                warningInfo.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("FileAndPrinterSharing.error.accessible")));
            }

            // Lists holds one list in every case, and that list is empty when nothing is shared.
            templateData.Lists = new System.Collections.Generic.List<PelviMex.AddOn.Text.IParagraph[]> { warningInfo.ToArray() };

            List<PelviMex.AddOn.Text.IParagraph[]> tableInfo = new System.Collections.Generic.List<PelviMex.AddOn.Text.IParagraph[]>();

            // IsSharingFilesOrPrinters queries both share lists, and the branch below queries them
            // again, so the rows reflect the second query.
            if (IsSharingFilesOrPrinters())
            {
                List<NetworkShare> shares = NetworkShare.GetFileShares();
                foreach (NetworkShare share in shares)
                {
                    // Each file-share row has five cells: label, share name, an Explorer link
                    // opening the share path, a remove link keyed by the share name, and a link to
                    // the share's property sheet.
                    tableInfo.Add(new PelviMex.AddOn.Text.IParagraph[] { 
                        Paragraph.GetSimpleBoldParagraph(GetLocalizedString("FileAndPrinterSharing.shared.folder") + ":"), 
                        Paragraph.GetSimpleParagraph(share.Name),
                        Paragraph.GetSimpleLinkParagraph(GetLocalizedString("FileSharing.button.explorer"), 
                        Core.Instance.ActionFactory.CreateRunExternalToolAction("%WINDIR%\\explorer.exe", share.Path)),
                        Paragraph.GetSimpleLinkParagraph(GetLocalizedString("PrinterSharing.button.remove"), Core.Instance.ActionFactory.CreateRemoveNetworkShare(share.Name)),
                        Paragraph.GetSimpleLinkParagraph(GetLocalizedString("FileSharing.button.change"), Core.Instance.ActionFactory.CreateShowNetworkSharePropertySheet(share.Path))
                    });
                }

                List<NetworkShare> printers = NetworkShare.GetPrinterShares();
                foreach (NetworkShare printer in printers)
                {
                    // Printer rows put an empty cell where file rows have the Explorer link,
                    // keeping both at five cells with remove fourth. The settings link runs
                    // PrintUIEntry with the name inside /n"…"; quotes are stripped and null
                    // becomes empty, so the name cannot end that argument early.
                    tableInfo.Add(new PelviMex.AddOn.Text.IParagraph[] { 
                        Paragraph.GetSimpleBoldParagraph(GetLocalizedString("FileAndPrinterSharing.label.sharedPrinter")), 
                        Paragraph.GetSimpleParagraph(printer.Name), 
                        Paragraph.GetSimpleParagraph(""), 
                        Paragraph.GetSimpleLinkParagraph(GetLocalizedString("PrinterSharing.button.remove"), 
                        Core.Instance.ActionFactory.CreateRemoveNetworkShare(printer.Name)),
                        Paragraph.GetSimpleLinkParagraph(GetLocalizedString("PrinterSharing.button.settings"), Core.Instance.ActionFactory.CreateRunExternalToolAction("%WINDIR%\\System32\\RUNDLL32", "PRINTUI.DLL,PrintUIEntry /n\"" + (printer.Name ?? string.Empty).Replace("\"", string.Empty) + "\" /p /t1"))
                    });
                }
            }
            else
            {
                // With no shares of either kind, the table holds a single two-cell row saying so.
                tableInfo.Add(new PelviMex.AddOn.Text.IParagraph[] { 
                    Paragraph.GetSimpleBoldParagraph(GetLocalizedString("FileAndPrinterSharing.table.noshareslabel")), 
                    Paragraph.GetSimpleParagraph(GetLocalizedString("FileAndPrinterSharing.table.nosharesvalue"))
                });
            }

            templateData.Tables = new System.Collections.Generic.List<PelviMex.AddOn.Text.IParagraph[][]> { tableInfo.ToArray() };

            List<IViewNavigationLink> initialLinks = new List<IViewNavigationLink>();

            // The printers-and-faxes folder button is offered in every case.
            initialLinks.Add(new PelviMex.Utilities.AddOn.Navigation.Button(GetFormatedEnglishString("PrinterSharing.button.viewfolder")) { 
                Label = GetLocalizedString("PrinterSharing.button.viewfolder"), 
                Action = Core.Instance.ActionFactory.CreatePrintersAndFaxesFolder() });

            // Windows XP gets the OS help topic for File Sharing; other versions get the Network
            // and Sharing Center.
            if (Core.Instance.SystemInformation.OS.IsWindowsXP)
            {
                initialLinks.Add(new PelviMex.Utilities.AddOn.Navigation.Button(GetFormatedEnglishString("FileSharing.button.sharinghelp")) { 
                    Label = GetLocalizedString("FileSharing.button.sharinghelp"), 
                    Action = Core.Instance.ActionFactory.CreateShowWindowOSHelp("File Sharing")
                });
            }
            else
            {
                initialLinks.Add(new PelviMex.Utilities.AddOn.Navigation.Button(GetFormatedEnglishString("FileSharing.button.networkcenter")) { 
                    Label = GetLocalizedString("FileSharing.button.networkcenter"), 
                    Action = Core.Instance.ActionFactory.CreateNetworkSharingCenter() });
            }

            templateData.NavigationLinks = GetModifiedNavigationLinksAndUpdateStatus(
                new System.Collections.Generic.List<IViewNavigationLink[]>
                {
                    initialLinks.ToArray()      
                }, proposedStatus);
        }

        /// <summary>
        /// Returns Informational regardless of shares; SetTemplateData hands the value to
        /// GetModifiedNavigationLinksAndUpdateStatus.
        /// </summary>
        protected override ActionItemStatus GetProposedStatus()
        {
            return ActionItemStatus.Informational;
        }

        private void RegisterForUpdates()
        {
            Core.Instance.SystemInformation.Devices.RegisterForUpdatesToProperties("NetworkShare", new List<string> { "NetworkShare_ShareName", "NetworkShare_SharePath", "NetworkShare_ShareComment" }, new SystemInformation.PropertyUpdateDelegate(UpdateTemplateAndCallRedrawDelegates));
        }

        private bool IsSharingFilesOrPrinters()
        {
            // Sums the two counts, so a single printer share is enough; each call enumerates both
            // share lists.
            return (NetworkShare.GetFileShares().Count + NetworkShare.GetPrinterShares().Count) > 0;
        }
    }
}
