/*
 * A WinForms tile for one device that shows its icon, type description, name and action links. It
 * is built either from a tree node, taking that node's script, or from a bare device, building a
 * script from the device's tests. Both constructors look up a cached script specification and
 * localize the link texts before calling InitControl. InitControl needs the specification because
 * GetIconName reads it, and it must come after localization because it may overwrite the run-test
 * text. Clicking the icon or the run link opens the script confirmation page, and hovering grows
 * or shrinks the icon.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using log4net;

using meldanix.controllers;
using meldanix.controllers.actions;
using meldanix.controllers.actions.pagenav;
using meldanix.controllers.actions.utility;
using meldanix.models.device;
using meldanix.models.script;
using meldanix.models.script.conditionalscripts;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using meldanix.views.pages.sysinfo;
using meldanix.models.properties;
using meldanix.models;
using asapi;


namespace meldanix.views.pages.device
{
    public partial class DeviceControl : UserControl, IDevicePageControl
    {
        /// <summary>
        /// Creates the logger on first read and keeps it in __log for later reads.
        /// </summary>
        private static ILog LOG
        {
            get
            {
                if (__log == null)
                {
                    __log = LogManager.GetLogger(typeof(DeviceControl));
                }

                return __log;
            }
        }

        public DeviceControl()
        {
            InitializeComponent();

            // Only the type description line is drawn bold; the name label keeps its designer
            // font.
            this.deviceType.SmartFont = new SmartFont(SmartFontStyle.Bold);
        }

        public DeviceControl(DeviceNode nodeElement)
            : this()
        {

            this.device = nodeElement.device();

            // The node must also be an ICategoryNode, or this cast throws; the script is
            // relabelled with the device name.
            this.scriptToRun = ((ICategoryNode)nodeElement).script();
            this.scriptToRun.setDescription(this.device.name());

            this.device.property(String.Empty);

            LocalizeStrings();
            // May be null when no specification exists for the device; later code checks for that.
            this.scriptSpec = ScriptSpecificationCache.Instance.GetSpecificationByDevice(this.device);

            InitControl();
        }

        public DeviceControl(Device device)
            : this()
        {
            Script script = new Script();

            this.device = device;

            // Walks the device's tests with its firstTest/nextTest cursor until it returns null,
            // adding one TestRunSpec per test in that order; a device with no tests gives an empty
            // script.
            for (Test test = device.firstTest(); test != null; test = device.nextTest())
            {
                TestRunSpec testToRun = new TestRunSpec(device, test);
                script.append(testToRun);
            }

            this.scriptToRun = script;
            this.scriptToRun.setDescription(device.name());
            this.scriptSpec = ScriptSpecificationCache.Instance.GetSpecificationByDevice(device);

            LocalizeStrings();
            InitControl();
        }

        private void LocalizeStrings()
        {
            this.runTestLink.Text = MeldanixLocalization.GetString("AbstractDevicePage.runTest");
            this.deviceInformationLink.Text = MeldanixLocalization.GetString("deviceInformation");
        }

        private void InitControl()
        {
            this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint,
                  true);
            // This name is also what IDevicePageControl.Name returns.
            this.Name = this.device.description();

            this.deviceName.Text = this.device.name();
            this.deviceType.Text = this.device.description();

            this.iconName = GetIconName(device);
            this.categoryImage.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage48(iconName);

            // A device that cannot run tests keeps its tile but gets a disabled run link that
            // shows its status.
            if (!DeviceUtility.CanRunTests(this.device))
            {
                NonFunctionalDevice(this.device);
            }

            this.deviceInformationLink.Visible = new DevicePropFilterHelper(this.device).DisplayDevice();
            
            // While allowTroubleshoot is false, Tag is left unset and the link stays hidden.
            // Otherwise Tag holds the helper's result, which the click handler passes on as a
            // string, and a null result hides the link.
            if (this.allowTroubleshoot)
            {
                this.troubleshootLink.Tag = new DeviceTroubleshooterHelper().DisplayTroubleshooter(this.device);
            }

            this.troubleshootLink.Visible = (this.troubleshootLink.Tag != null);
        }

        private void NonFunctionalDevice(Device d)
        {
            categoryImage.Cursor = Cursors.No;

            this.runTestLink.SmartFont = new SmartFont(SmartFontStyle.Bold);
            this.runTestLink.Cursor = Cursors.No;
            this.runTestLink.Enabled = false;
            this.runTestLink.DisabledLinkColor = Color.Red;

            // Replaces the localized "run test" text with the device status, drawn in red because
            // the link is disabled.
            this.runTestLink.Text = DeviceUtility.DeviceStatus(d);
        }

        private void GoToScriptConfirmationPage()
        {
            // Repeated here because the icon stays clickable even when the run link is disabled.
            if (!DeviceUtility.CanRunTests(this.device))
            {
                return;
            }

            // A specification, when one was found, takes precedence over the script built in the
            // constructor.
            if (this.scriptSpec != null)
            {
                MainController.Instance.ActionManager.Execute(new ShowScriptConfirmationPage(this.scriptSpec, this.device, null));
            }
            else
            {
                MainController.Instance.ActionManager.Execute(new ShowScriptConfirmationPage(this.scriptToRun, this.device, null));
            }
        }

        private void runTestLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GoToScriptConfirmationPage();
        }

        private void deviceInformationLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DeviceInfoDialog deviceInfo = new DeviceInfoDialog(this.device);

            deviceInfo.ShowDialog();
        }

        private void categoryImage_Click(object sender, EventArgs e)
        {
            GoToScriptConfirmationPage();
        }

        private void DeviceControl_MouseEnter(object sender, EventArgs e)
        {
            categoryImage.StartGrow();
        }

        private void DeviceControl_MouseLeave(object sender, EventArgs e)
        {
            categoryImage.StartShrink();
        }

        private string GetIconName(Device device)
        {
            // Later checks override earlier ones. For example, a printer whose IsDefaultPrinter
            // property is true gets the default-printer icon, unless the specification names its
            // own icon, which then wins.
            String iconName = device.deviceType().iconName();
            
            if (device.deviceType().operatorEquals(DeviceCapability.Printer()))
            {
                DeviceProperty isDefaultPrinter = device.property("IsDefaultPrinter");
                if (isDefaultPrinter != null &&
                    isDefaultPrinter.value().toBool())
                {
                    iconName = DeviceCapability.DefaultPrinter().iconName();
                }
            }

            if (this.scriptSpec != null && this.scriptSpec.IconName != null)
            {
                iconName = this.scriptSpec.IconName;
            }

            return iconName;
        }

        private void troubleshootLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link is visible only when Tag is non-null, so this check keeps a null path from
            // reaching the external tool action.
            if (troubleshootLink.Visible)
            {
                MainController.Instance.ActionManager.Execute(new RunExternalToolAction((string)this.troubleshootLink.Tag));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel2 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.deviceType = new meldanix.views.custom.controls.SmartLabel();
            this.runTestLink = new meldanix.views.custom.controls.SmartLinkLabel();
            this.deviceInformationLink = new meldanix.views.custom.controls.SmartLinkLabel();
            this.deviceName = new meldanix.views.custom.controls.SmartLabel();
            this.categoryImage = new meldanix.views.custom.controls.DynamicPictureBox();
            this.troubleshootLink = new meldanix.views.custom.controls.SmartLinkLabel();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanel2
            //
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.deviceType, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.runTestLink, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.deviceInformationLink, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.deviceName, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.categoryImage, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.troubleshootLink, 0, 5);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 6;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(131, 142);
            this.tableLayoutPanel2.TabIndex = 4;
            //
            // deviceType
            //
            this.deviceType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.deviceType.ApplyDialogStyle = true;
            this.deviceType.AutoSizeVertical = true;
            this.deviceType.Location = new System.Drawing.Point(3, 96);
            this.deviceType.Name = "deviceType";
            this.deviceType.Size = new System.Drawing.Size(125, 13);
            this.deviceType.TabIndex = 1;
            this.deviceType.Text = "deviceType";
            //
            // runTestLink
            //
            this.runTestLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.runTestLink.ApplyDialogStyle = true;
            this.runTestLink.AutoSizeVertical = true;
            this.runTestLink.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(149)))), ((int)(((byte)(144)))));
            this.runTestLink.ForeColor = System.Drawing.SystemColors.ControlText;
            this.runTestLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.runTestLink.Location = new System.Drawing.Point(3, 70);
            this.runTestLink.Name = "runTestLink";
            this.runTestLink.Size = new System.Drawing.Size(125, 13);
            this.runTestLink.TabIndex = 3;
            this.runTestLink.TabStop = true;
            this.runTestLink.Text = "Run test";
            this.runTestLink.MouseLeave += new System.EventHandler(this.DeviceControl_MouseLeave);
            this.runTestLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.runTestLink_LinkClicked);
            this.runTestLink.MouseEnter += new System.EventHandler(this.DeviceControl_MouseEnter);
            //
            // deviceInformationLink
            //
            this.deviceInformationLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.deviceInformationLink.ApplyDialogStyle = true;
            this.deviceInformationLink.AutoSizeVertical = true;
            this.deviceInformationLink.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(149)))), ((int)(((byte)(144)))));
            this.deviceInformationLink.ForeColor = System.Drawing.SystemColors.ControlText;
            this.deviceInformationLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.deviceInformationLink.Location = new System.Drawing.Point(3, 83);
            this.deviceInformationLink.Name = "deviceInformationLink";
            this.deviceInformationLink.Size = new System.Drawing.Size(125, 13);
            this.deviceInformationLink.TabIndex = 4;
            this.deviceInformationLink.TabStop = true;
            this.deviceInformationLink.Text = "Device Information";
            this.deviceInformationLink.MouseLeave += new System.EventHandler(this.DeviceControl_MouseLeave);
            this.deviceInformationLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.deviceInformationLink_LinkClicked);
            this.deviceInformationLink.MouseEnter += new System.EventHandler(this.DeviceControl_MouseEnter);
            //
            // deviceName
            //
            this.deviceName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.deviceName.ApplyDialogStyle = true;
            this.deviceName.AutoSizeVertical = true;
            this.deviceName.Location = new System.Drawing.Point(3, 109);
            this.deviceName.Name = "deviceName";
            this.deviceName.Size = new System.Drawing.Size(125, 13);
            this.deviceName.TabIndex = 2;
            this.deviceName.Text = "deviceName";
            //
            // categoryImage
            //
            this.categoryImage.AnimationInterval = 25;
            this.categoryImage.BackColor = System.Drawing.Color.Transparent;
            this.categoryImage.CurrentStep = 0;
            this.categoryImage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.categoryImage.Image = null;
            this.categoryImage.Location = new System.Drawing.Point(3, 3);
            this.categoryImage.Name = "categoryImage";
            this.categoryImage.PercentageFinal = 100D;
            this.categoryImage.PercentageInitial = 80D;
            this.categoryImage.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.BOTTOM_LEFT;
            this.categoryImage.Size = new System.Drawing.Size(64, 64);
            this.categoryImage.TabIndex = 5;
            this.categoryImage.Text = "dynamicPictureBox1";
            this.categoryImage.TimeToFinishAnimation = 0.2D;
            this.categoryImage.ToolTipText = "";
            this.categoryImage.MouseLeave += new System.EventHandler(this.DeviceControl_MouseLeave);
            this.categoryImage.Click += new System.EventHandler(this.categoryImage_Click);
            this.categoryImage.MouseEnter += new System.EventHandler(this.DeviceControl_MouseEnter);
            //
            // troubleshootLink
            //
            this.troubleshootLink.ApplyDialogStyle = true;
            this.troubleshootLink.AutoSize = true;
            this.troubleshootLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.troubleshootLink.Location = new System.Drawing.Point(3, 122);
            this.troubleshootLink.Name = "troubleshootLink";
            this.troubleshootLink.Size = new System.Drawing.Size(69, 13);
            this.troubleshootLink.TabIndex = 6;
            this.troubleshootLink.TabStop = true;
            this.troubleshootLink.Text = "Troubleshoot";
            this.troubleshootLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.troubleshootLink_LinkClicked);
            //
            // DeviceControl
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "DeviceControl";
            this.Size = new System.Drawing.Size(131, 142);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private meldanix.views.custom.controls.SmartLabel deviceType;
        private meldanix.views.custom.controls.SmartLabel deviceName;
        private meldanix.views.custom.controls.SmartLinkLabel runTestLink;
        private meldanix.views.custom.controls.SmartLinkLabel deviceInformationLink;
        private DoubleBufferedTableLayoutPanel tableLayoutPanel2;
        private DynamicPictureBox categoryImage;
        private SmartLinkLabel troubleshootLink;

        /// <summary>
        /// Nothing in this class sets this field, so the troubleshooter lookup in InitControl does
        /// not run.
        /// </summary>
        private bool allowTroubleshoot = false;
        private static ILog __log;

        private Script scriptToRun;
        private string iconName;
        private Device device;
        private ScriptSpecification scriptSpec;

        private System.ComponentModel.IContainer components;

        #region IDevicePageControl Members


        /// <summary>
        /// Explicit implementation that exposes the control's Name, which InitControl sets to the
        /// device description.
        /// </summary>
        string IDevicePageControl.Name
        {
            get { return this.Name; }
        }

        #endregion
    }
}
