/*
 * Shows one device's properties in two tabs, a filtered summary and the full list, and saves the
 * list for the selected tab to an HTML or text file. The constructor fills each tab by running a
 * DeviceSysinfoIterator over the device into a DeviceSysinfoUIHandler, which writes rows into a
 * DeviceSysinfoTable. The iterator's flag is true for the summary and false for the full list.
 * Saving runs the iterator again for the selected tab, this time into a formatter chosen by the
 * file extension, and writes the formatter's string output. The save and close buttons and tab
 * changes each first run the action stored in the element's tag.
 */
using asapi;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.helpers.Utilities;
using meldanix.models.properties;
using meldanix.models.device;
using meldanix.views.custom.controls;
using meldanix.views.custom.formatters;
using meldanix.views.custom.utilities;
using meldanix.views.pages;
using PelviMex.Actions;
using PelviMex.Utilities.IO;
using PelviMex.View;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELDANIXView = PelviMex.View;
using System.Text.RegularExpressions;
using System.IO;
using System.Text;
using meldanix.controllers.actions;

namespace meldanix.views.pages.sysinfo
{
    public class DeviceInfoDialog : Form
    {
        /// <summary>
        /// Kept so that saving can iterate the same device again instead of reading back what the
        /// tables show.
        /// </summary>
        private readonly Device device;
        private System.ComponentModel.IContainer components;
        private SmartTabControl deviceInfoLevelTab;
        private System.Windows.Forms.TabPage summaryTabPage;
        private System.Windows.Forms.TabPage detailedTabPage;
        private SmartButton saveButton;
        private DoubleBufferedPanel summaryScrollingPanel;
        private DoubleBufferedPanel detailedScrollingPanel;
        private SmartButton closeButton;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        
        public DeviceInfoDialog(Device device)
        {
            // Must come first: the controls that the lines below caption, tag and fill are created
            // there.
            InitializeComponent();
            this.Name = "DeviceInfoDialog";
            this.Tag = ElementTagHelper.CreateFromElement(this, UIElementSignificance.Minor);

            this.device = device;

            this.Text = MeldanixLocalization.GetString("deviceInformation") + ": " + device.name();
            this.Font = SmartFont.DefaultFont;
            this.saveButton.Text = MeldanixLocalization.GetString("TestResultsPage.save");
            this.closeButton.Text = MeldanixLocalization.GetString("TestResultsPage.close");
            this.detailedTabPage.Text = MeldanixLocalization.GetString("allDeviceProperties");
            this.summaryTabPage.Text = MeldanixLocalization.GetString("filteredDeviceProperties");
            // Each button and tab page gets a tag that carries a SubpageSimple action named Save,
            // Close, Summary or Details. The click and tab-change handlers run these through
            // ExecuteActionOfTaggedElement.
            this.saveButton.Tag = ElementTagHelper.CreateFromElement(new meldanix.views.helpers.ElementTagWithAction(new meldanix.controllers.actions.pagenav.SubpageSimple("Save", SubpageUpdates.CTRL_BUTTONS, "")), this.saveButton);
            this.closeButton.Tag = ElementTagHelper.CreateFromElement(new meldanix.views.helpers.ElementTagWithAction(new meldanix.controllers.actions.pagenav.SubpageSimple("Close", SubpageUpdates.CTRL_BUTTONS, "")), this.closeButton);

            this.summaryTabPage.Tag =  ElementTagHelper.CreateFromElement(new meldanix.views.helpers.ElementTagWithAction(new meldanix.controllers.actions.pagenav.SubpageSimple("Summary", SubpageUpdates.CTRL_BUTTONS, "")), this.summaryTabPage);
            this.detailedTabPage.Tag = ElementTagHelper.CreateFromElement(new meldanix.views.helpers.ElementTagWithAction(new meldanix.controllers.actions.pagenav.SubpageSimple("Details", SubpageUpdates.CTRL_BUTTONS, "")), this.detailedTabPage);


            this.deviceInfoLevelTab.SelectedIndexChanged += new EventHandler(deviceInfoLevelTab_SelectedIndexChanged);
            
            // In the inception page style the summary page, which InitializeComponent adds first
            // at index 0, is removed and the full-list page gets another caption. The summary
            // table is still built below, but no page shows it.
            if (meldanix.models.properties.AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.inception)
            {
                this.deviceInfoLevelTab.TabPages.RemoveAt(0);
                this.detailedTabPage.Text = MeldanixLocalization.GetString("allDeviceProperties-noSummaryPage");
            }
            this.deviceInfoLevelTab.Font = SmartFont.DefaultFont;
            
            DeviceSysinfoTable detailedInfoControl = new DeviceSysinfoTable(device.description(), device.deviceType().iconName());
            var detailedSysinfoHandler = new DeviceSysinfoUIHandler(detailedInfoControl);
            var detailedSysinfoIterator = new DeviceSysinfoIterator(device, detailedSysinfoHandler, false);
            
            // Layout is suspended while the handler adds every row, so the table is laid out once
            // on resume. The Size read afterwards becomes the panel's scroll minimum.
            detailedInfoControl.SuspendPropertyTableLayout();
            detailedSysinfoIterator.Start();
            detailedInfoControl.ResumePropertyTableLayout();

            this.detailedScrollingPanel.Controls.Add(detailedInfoControl);
            // The panel scrolls once the table is larger than the panel. The width is then set to
            // match the panel and anchored left and right, so the table stretches with the dialog.
            this.detailedScrollingPanel.AutoScrollMinSize = detailedInfoControl.Size;
            detailedInfoControl.Width = this.detailedScrollingPanel.Width;
            detailedInfoControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            detailedInfoControl.BoldKeys = false;

            DeviceSysinfoTable summaryInfoControl = new DeviceSysinfoTable(device.description(), device.deviceType().iconName());
            var summarySysinfoHandler = new DeviceSysinfoUIHandler(summaryInfoControl);
            // True asks the iterator for the filtered summary set. The save handler passes the
            // same flag whenever the full-list tab is not selected.
            var summarySysinfoIterator = new DeviceSysinfoIterator(device, summarySysinfoHandler, true);
            
            summaryInfoControl.SuspendPropertyTableLayout();
            summarySysinfoIterator.Start();
            summaryInfoControl.ResumePropertyTableLayout();

            this.summaryScrollingPanel.Controls.Add(summaryInfoControl);
            this.summaryScrollingPanel.AutoScrollMinSize = summaryInfoControl.Size;
            summaryInfoControl.Width = this.summaryScrollingPanel.Width;
            summaryInfoControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            summaryInfoControl.BoldKeys = false;

            // Save is disabled while tests are running. This is checked only here at construction,
            // and the return value is ignored.
            CanSave();

            // Both calls run after the two tables have been added to their panels, so the tables
            // are already in the control tree.
            meldanix.views.custom.utilities.DialogStyle.DialogStyleUtility.SetDialogStyleRec(this, true);
            MouseHook.HookRec(this);

            // Replaces the icon that InitializeComponent loaded from resources with the
            // executable's associated icon.
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            // Forced to Yes only for right-to-left languages; otherwise the current value is kept.
            this.RightToLeft = MeldanixLocalization.IsRTLLanguage ? RightToLeft.Yes : this.RightToLeft;
            this.RightToLeftLayout = MeldanixLocalization.IsRTLLanguage;
        }

        private void deviceInfoLevelTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs the Summary or Details action tagged on the page that is now selected.
            ElementTagHelper.ExecuteActionOfTaggedElement(this.deviceInfoLevelTab.SelectedTab);
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // The tag action runs before any path is chosen, so it still runs when the save dialog
            // is cancelled.
            ElementTagHelper.ExecuteActionOfTaggedElement(sender);
            String textFilePath = "";

            // The invalid file-name characters form a regex character class, so each one in the
            // device name becomes a space; "Cam/01" becomes "Cam 01".
            string invalidChars = new string(Path.GetInvalidFileNameChars());

            if (AppSetting.AUTOSAVE_FILE_LOCATION.StringValue == "Desktop")
            {
                // Builds Desktop\<tab label> - <cleaned name>_yyyyMMdd_HHmmss.html. Both date
                // parts come from the same DateTime.Now argument, and this path always ends in
                // html.
                textFilePath = string.Format("{0}\\{1}_{2:yyyyMMdd}_{2:HHmmss}.html", Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                    ((this.deviceInfoLevelTab.SelectedTab == this.detailedTabPage ? MeldanixLocalization.GetString("allDeviceProperties") : MeldanixLocalization.GetString("filteredDeviceProperties")) + " - " + Regex.Replace(device.name(), "[" + invalidChars + "]", " ")),
                    System.DateTime.Now);
                // The confirmation is shown before the file is written.
                MainController.Instance.ViewController.ShowMessageBox(MeldanixLocalization.GetString("autoSaveConfirmation"), MeldanixLocalization.GetString("TestResultsPage.save"), MELDANIXMessageBoxOption.OK);
            }
            else
            {
                // The suggested name keeps the raw device name. An empty result means the dialog
                // was cancelled, and nothing is written.
                string path = SaveFileDialogUtil.ShowDialog(
                    (this.deviceInfoLevelTab.SelectedTab == this.detailedTabPage ? MeldanixLocalization.GetString("allDeviceProperties") : MeldanixLocalization.GetString("filteredDeviceProperties")) + " - " + device.name(), "html", FileDialogFilterExtensions.GetTextAndHtmlExtensionsFilter());
                if (String.IsNullOrEmpty(path))
                {
                    return;
                }
                textFilePath = path;
            }

            IDeviceSysinfoHandler sysinfoFormatter;
            // The format depends only on whether the path ends in "html". Any other extension,
            // such as .txt, gets the text formatter, which is given the file name without its
            // extension.
            if (textFilePath.EndsWith("html"))
            {
                sysinfoFormatter = new DeviceInformationHTML(true, false);
            }
            else
            {
                sysinfoFormatter = new DeviceInformationText(Path.GetFileNameWithoutExtension(textFilePath));
            }
            // In the inception style only the full-list tab remains, so the full list is saved.
            DeviceSysinfoIterator saveDeviceIterator = new DeviceSysinfoIterator(device, sysinfoFormatter, this.deviceInfoLevelTab.SelectedTab != this.detailedTabPage);
            saveDeviceIterator.Start();
            // Called only on the file formatters, after iteration and before ToString; the UI
            // handler throws on AddVersion.
            sysinfoFormatter.AddVersion();

            StreamWriterUtility.Write(sysinfoFormatter.ToString(), true, textFilePath);
        }

        public bool CanSave()
        {
            // Reads the running state from the ScriptRunner singleton, applies it to the button
            // and returns it so that callers can check it again later.
            var canSave = !ScriptRunner.instance().areTestsRunning();
            saveButton.Enabled = canSave;
            return canSave;
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            // The Close action runs before the form closes.
            ElementTagHelper.ExecuteActionOfTaggedElement(sender);
            this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceInfoDialog));
            this.doubleBufferedTableLayoutPanel1 = new DoubleBufferedTableLayoutPanel(this.components);
            this.saveButton = new SmartButton();
            this.deviceInfoLevelTab = new SmartTabControl();
            this.summaryTabPage = new System.Windows.Forms.TabPage();
            this.summaryScrollingPanel = new DoubleBufferedPanel(this.components);
            this.detailedTabPage = new System.Windows.Forms.TabPage();
            this.detailedScrollingPanel = new DoubleBufferedPanel(this.components);
            this.closeButton = new SmartButton();
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            this.deviceInfoLevelTab.SuspendLayout();
            this.summaryTabPage.SuspendLayout();
            this.detailedTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 2;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.saveButton, 0, 1);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.deviceInfoLevelTab, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.closeButton, 1, 1);
            this.doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(13, 13);
            this.doubleBufferedTableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 2;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(666, 445);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 1;
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveButton.ApplyDialogStyle = true;
            this.saveButton.AutoSize = true;
            this.saveButton.Location = new System.Drawing.Point(507, 419);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.TabIndex = 2;
            this.saveButton.Text = "saveButton";
            this.saveButton.ToolTipText = "";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // deviceInfoLevelTab
            // 
            this.doubleBufferedTableLayoutPanel1.SetColumnSpan(this.deviceInfoLevelTab, 2);
            this.deviceInfoLevelTab.Controls.Add(this.summaryTabPage);
            this.deviceInfoLevelTab.Controls.Add(this.detailedTabPage);
            this.deviceInfoLevelTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deviceInfoLevelTab.Location = new System.Drawing.Point(3, 3);
            this.deviceInfoLevelTab.Name = "deviceInfoLevelTab";
            this.deviceInfoLevelTab.SelectedIndex = 0;
            this.deviceInfoLevelTab.Size = new System.Drawing.Size(660, 410);
            this.deviceInfoLevelTab.TabIndex = 0;
            // 
            // summaryTabPage
            // 
            this.summaryTabPage.Controls.Add(this.summaryScrollingPanel);
            this.summaryTabPage.Location = new System.Drawing.Point(4, 22);
            this.summaryTabPage.Name = "summaryTabPage";
            this.summaryTabPage.Size = new System.Drawing.Size(652, 384);
            this.summaryTabPage.TabIndex = 0;
            this.summaryTabPage.Text = "tabPage1";
            this.summaryTabPage.UseVisualStyleBackColor = true;
            // 
            // summaryScrollingPanel
            // 
            this.summaryScrollingPanel.AutoScroll = true;
            this.summaryScrollingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.summaryScrollingPanel.Location = new System.Drawing.Point(0, 0);
            this.summaryScrollingPanel.Margin = new System.Windows.Forms.Padding(0);
            this.summaryScrollingPanel.Name = "summaryScrollingPanel";
            this.summaryScrollingPanel.Size = new System.Drawing.Size(652, 384);
            this.summaryScrollingPanel.TabIndex = 0;
            this.summaryScrollingPanel.ThisThumbScroll = true;
            // 
            // detailedTabPage
            // 
            this.detailedTabPage.Controls.Add(this.detailedScrollingPanel);
            this.detailedTabPage.Location = new System.Drawing.Point(4, 22);
            this.detailedTabPage.Name = "detailedTabPage";
            this.detailedTabPage.Size = new System.Drawing.Size(656, 388);
            this.detailedTabPage.TabIndex = 1;
            this.detailedTabPage.Text = "tabPage2";
            this.detailedTabPage.UseVisualStyleBackColor = true;
            // 
            // detailedScrollingPanel
            // 
            this.detailedScrollingPanel.AutoScroll = true;
            this.detailedScrollingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detailedScrollingPanel.Location = new System.Drawing.Point(0, 0);
            this.detailedScrollingPanel.Margin = new System.Windows.Forms.Padding(0);
            this.detailedScrollingPanel.Name = "detailedScrollingPanel";
            this.detailedScrollingPanel.Size = new System.Drawing.Size(656, 388);
            this.detailedScrollingPanel.TabIndex = 0;
            this.detailedScrollingPanel.ThisThumbScroll = true;
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.ApplyDialogStyle = true;
            this.closeButton.AutoSize = true;
            this.closeButton.Location = new System.Drawing.Point(588, 419);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 3;
            this.closeButton.Text = "closeButton";
            this.closeButton.ToolTipText = "";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // DeviceInfoDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(692, 471);
            this.Controls.Add(this.doubleBufferedTableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "DeviceInfoDialog";
            this.Padding = new System.Windows.Forms.Padding(13);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DeviceInfoDialog";
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel1.PerformLayout();
            this.deviceInfoLevelTab.ResumeLayout(false);
            this.summaryTabPage.ResumeLayout(false);
            this.detailedTabPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        

    }
}
