/*
 * Builds the small category tiles of the diagnostics and tools pages: a picture, a bold title and
 * a column of clickable links, each carrying an IAction. GetImageAndLinkControlOfType creates a
 * control, sets Image and Title, and calls AddSmartActionLink once per link. For the hard drive
 * tile it first asks GetAppropriateTestHardDriveAction which action the test link should run. Each
 * link keeps its action in its Tag, and every link shares actionLink_LinkClicked, which reads the
 * Tag back and hands it to the main controller's action manager.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using asapi;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.controllers.actions.utility;
using meldanix.helpers.externalinterfaces;
using meldanix.models.externaltools;
using meldanix.models.properties;
using meldanix.models.script.conditionalscripts;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;

namespace meldanix.views.pages.diagnosticsandtools
{
    /// <summary>
    /// UI control that displays an image, a bold title and a set of links that 
    /// act as buttons. The number of links is unlimited.
    /// </summary>
    public partial class ImageAndLinksControl : UserControl
    {
        /// <summary>
        /// The type of image and links displayed.
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// Each value picks one case of the switch in GetImageAndLinkControlOfType; a value
            /// with no matching case yields a control that still shows the designer's placeholder
            /// "Title" text and has no image or links.
            /// </summary>
            HardDrive,
            TestHardware,
            Reports,
            Help,
            Troubleshooting,
            AdditionalTools
        }

        #region Static Methods

        /// <summary>
        /// Returns the appropriate hard drive test action, which may be:
        /// The device page, when there is more than one hard drive
        /// The script confirmation page for the known script specification of the hard drive
        /// The script confirmation page for a script of all the hard drive tests
        /// </summary>
        /// <returns>
        /// IAction, or null when there is no hard drive
        /// </returns>
        private static IAction GetAppropriateTestHardDriveAction() {
            // The index starts at zero and is passed by reference, so the second iterateDevices
            // call below continues from wherever the first one left it.
            uint deviceIndex = 0;
            Device hardDrive = asapicsharp.iterateDevices(ref deviceIndex, DeviceCapability.HardDrive());
            // With no hard drive at all the caller leaves the test link out entirely.
            if (hardDrive == null) {
                return null;
            }

            // A second non-null result means more than one hard drive, so the user is sent to the
            // device page to pick one instead of getting a script for the first drive only.
            if (asapicsharp.iterateDevices(ref deviceIndex, DeviceCapability.HardDrive()) != null) {
                return new ShowDevicePage(DeviceCapability.HardDrive());
            }

            // With exactly one drive, a cached script specification for that device is preferred;
            // the build-a-script fallback below runs only when none is found.
            ScriptSpecification spec = ScriptSpecificationCache.Instance.GetSpecificationByDevice(hardDrive);
            if (spec != null) {
                return new ShowScriptConfirmationPage(spec, hardDrive, (CategoryNode)null);
            }

            // Fallback script: one TestRunSpec per test the drive reports, in firstTest/nextTest
            // order, stopping at the first null.
            Script script = new Script();
            for (Test test = hardDrive.firstTest(); test != null; test = hardDrive.nextTest()) {
                script.append(new TestRunSpec(hardDrive, test));
            }
            return new ShowScriptConfirmationPage(script, hardDrive, (CategoryNode)null);
        }

        /// <summary>
        /// Returns an instance with the appropriate properties for the given type. 
        /// The instance should have all properties loaded and may be treated as 
        /// another control.
        /// </summary>
        /// <param name="type">Type</param>
        /// <returns>ImageAndLinksControl</returns>
        public static ImageAndLinksControl GetImageAndLinkControlOfType(Type type)
        {
            // The new control starts with its designer defaults, so each case only fills in the
            // image, the localized title and the links, in the top-to-bottom order they will
            // appear.
            ImageAndLinksControl imageAndLinksControl = new ImageAndLinksControl();
            switch (type)
            {
                case Type.AdditionalTools:
                    imageAndLinksControl.Image = ImageManager.GetImage("tools\\tools_additional_tools");
                    imageAndLinksControl.Title = MeldanixLocalization.GetString("Diagntools.category.tools");
                    imageAndLinksControl.AddSmartActionLink(MeldanixLocalization.GetString("Diagntools.category.tools.devmanager"), ExternalToolsUtility.DEVICE_MANAGER);
                    imageAndLinksControl.AddSmartActionLink(MeldanixLocalization.GetString("Diagntools.category.tools.ctrlpanel"), ExternalToolsUtility.CONTROL_PANEL);
                    imageAndLinksControl.AddSmartActionLink(MeldanixLocalization.GetString("Diagntools.category.morelink"), new ShowMoreAdditionalToolsPage());
                    break;
                case Type.HardDrive:
                    imageAndLinksControl.Image = ImageManager.GetImage("tools\\tools_manage_hard_drive");
                    imageAndLinksControl.Title = MeldanixLocalization.GetString("Diagntools.category.hd.title");
                    imageAndLinksControl.AddSmartActionLink(MeldanixLocalization.GetString("DriveSpaceTool.title"), new ShowDiskUtilityAppPage());
                    // The test link's action depends on how many hard drives exist; when there is
                    // none the link is skipped rather than added disabled, so this tile then shows
                    // two links instead of three.
                    IAction hardDriveTestAction = GetAppropriateTestHardDriveAction();
                    if (hardDriveTestAction != null)
                        imageAndLinksControl.AddSmartActionLink(MeldanixLocalization.GetString("Diagntools.category.hd.test"), hardDriveTestAction);
                    imageAndLinksControl.AddSmartActionLink(MeldanixLocalization.GetString("Diagntools.category.hd.defrag"), ExternalToolsUtility.DiskDefragmentationGui);
                    break;

                case Type.Help:
                    imageAndLinksControl.Image = ImageManager.GetImage("tools\\tools_help");
                    imageAndLinksControl.Title = MeldanixLocalization.GetString("Diagntools.category.help");                    
                    imageAndLinksControl.AddSmartActionLink(MeldanixLocalization.GetString("Diagntools.category.help.forum"), new RunExternalToolAction(AppSetting.URL_FORUMS.StringValue));
                    imageAndLinksControl.AddSmartActionLink(MeldanixLocalization.GetString("Diagntools.category.help.support"), new RunExternalToolAction(AppSetting.URL_SUPPORT_AND_DOWNLOADS.StringValue));
                    imageAndLinksControl.AddSmartActionLink(MeldanixLocalization.GetString("Diagntools.category.morelink"), new ShowMoreHelpPage());
                    break;
                case Type.Reports:
                    imageAndLinksControl.Image = ImageManager.GetImage("tools\\tools_reports");
                    imageAndLinksControl.Title = MeldanixLocalization.GetString("Diagntools.category.reports");
                    imageAndLinksControl.AddSmartActionLink(MeldanixLocalization.GetString("Diagntools.category.reports.sysinfo"), new ShowSystemInformationPage());
                    imageAndLinksControl.AddSmartActionLink(MeldanixLocalization.GetString("Diagntools.category.reports.history"), new ShowScanHistoryReportPage());
                    imageAndLinksControl.AddSmartActionLink(MeldanixLocalization.GetString("Diagntools.category.reports.performance"), new ShowPerformanceAndConfigurationHistoryPage());
                    imageAndLinksControl.AddSmartActionLink(MeldanixLocalization.GetString("Diagntools.category.reports.critical.update.history"), new ShowCriticalMessageUpdateHistoryPage());

                    break;
                case Type.TestHardware:
                    imageAndLinksControl.Image = ImageManager.GetImage("tools\\tools_test_hardware");
                    imageAndLinksControl.Title = MeldanixLocalization.GetString("Diagntools.category.hardware");
                    imageAndLinksControl.AddSmartActionLink(MeldanixLocalization.GetString("Diagntools.category.hardware.test"), new ShowDiagnosticPage());
                    // The bootable media link appears only when the main page style setting is
                    // system_tools; otherwise this tile has two links.
                    if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools)
                    {
                        imageAndLinksControl.AddSmartActionLink(MeldanixLocalization.GetString("CUIWindow.bootableDiagnosticCD"), new LaunchWebPage(AppSetting.CREATE_BOOTABLE_MEDIA_LINK.StringValue));
                    }
                    imageAndLinksControl.AddSmartActionLink(MeldanixLocalization.GetString("Diagntools.category.hardware.scenarios"), new ShowCareCenterRunScriptPage());
                    break;
                case Type.Troubleshooting:
                    imageAndLinksControl.Image = ImageManager.GetImage("tools\\tools_troubleshooting");
                    imageAndLinksControl.Title = MeldanixLocalization.GetString("Diagntools.category.troubleshoot");
                    imageAndLinksControl.AddSmartActionLink(MeldanixLocalization.GetString("Diagntools.category.troubleshoot.cddvd"), new ShowScriptletSolutionPage("WorkWithCDs"));
                    imageAndLinksControl.AddSmartActionLink(MeldanixLocalization.GetString("Diagntools.category.troubleshoot.system"), new ShowScriptletSolutionPage("ImprovePerformance"));
                    imageAndLinksControl.AddSmartActionLink(MeldanixLocalization.GetString("Diagntools.category.troubleshoot.network"), new ShowNetworkAppPage());
                    imageAndLinksControl.AddSmartActionLink(MeldanixLocalization.GetString("Diagntools.category.morelink"), new ShowScriptletSolutionPage("BeginDiagnosis"));
                    break;
            }
            return imageAndLinksControl;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ImageAndLinksControl()
        {
            // InitializeComponent creates titleLabel, so the style changes below must follow it;
            // the bottom margin of 3 separates the title from the first link.
            InitializeComponent();
            // Adjust the title label style.
            titleLabel.Margin = new Padding(0, 0, 0, 3);
            titleLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Sets the image for this control.
        /// </summary>
        public Image Image
        {
            set
            {
                imagePictureBox.Image = value;
            }
        }


        /// <summary>
        /// Sets the title for this control.
        /// </summary>
        public string Title
        {
            set
            {
                titleLabel.Text = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a new link with the specified text and action.
        /// </summary>
        /// <param name="text">String</param>
        /// <param name="action">IAction</param>
        public void AddSmartActionLink(string text, IAction action)
        {
            // Each call appends one link below those added earlier; the link keeps its action in
            // Tag so the shared click handler can find it.
            SmartLinkLabel smartLinkLabel = new SmartLinkLabel();
            smartLinkLabel.Text = text;
            smartLinkLabel.Tag = action;

            smartLinkLabel.AutoSize = true;
            smartLinkLabel.Margin = new Padding(10, 0, 1, 1);
            smartLinkLabel.SmartFont = smartLinkLabel.SmartFont.SetSmartFontSize(SmartFontSize.Small_1);
            // All links share one handler, which tells them apart only through the sender's Tag.
            smartLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.actionLink_LinkClicked);

            // The table always ends with a percent-sized filler row. That row becomes an auto-size
            // row holding the new link, and a fresh filler is appended, so links stay packed under
            // the title and leftover height gathers at the bottom. Example: the designer leaves
            // RowCount 3 (image, title, filler at row 2); the first link goes into row 2 and
            // RowCount becomes 4 with the filler at row 3; a second link goes into row 3, filler
            // at row 4.
            tablePanel.RowStyles[tablePanel.RowCount - 1] = new RowStyle(SizeType.AutoSize);
            tablePanel.Controls.Add(smartLinkLabel, 0, tablePanel.RowCount - 1);
            // RowCount and RowStyles grow together, one style per row, so RowCount - 1 above
            // always indexes the filler.
            tablePanel.RowCount += 1;
            tablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 99f));

            // A null action still produces a visible but greyed-out link; the click handler also
            // skips null, so nothing runs either way.
            if (action == null)
            {
                smartLinkLabel.Enabled = false;
            }
        }

        /// <summary>
        /// Used as a single point to manage the execution of IActions 
        /// from this control.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">LinkLabelLinkClickedEventArgs</param>
        private void actionLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only labels created in AddSmartActionLink subscribe to this handler, so the cast
            // matches every sender that reaches it.
            SmartLinkLabel smartLinkLabel = (SmartLinkLabel)sender;
            IAction action = (IAction)smartLinkLabel.Tag;
            if (action != null)
            {
                // Execution goes through the shared action manager rather than calling the action
                // directly, so every link in every tile runs its action by the same route.
                MainController.Instance.ActionManager.Execute(action);
            }
        }

        #endregion
    }
}
