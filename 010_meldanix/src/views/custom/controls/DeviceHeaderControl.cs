/*
 * Builds a header strip with a device or category icon, its name, a "device information" link with
 * a small image, and a separator line underneath. Device constructors pass the device name and
 * 48px type icon through the private constructor; the category constructor, and devices that are
 * suppressed or rejected by DevicePropFilterHelper, then run SupressDeviceInfo. Clicking the
 * picture, the info image or either link opens a modal DeviceInfoDialog for the stored device, and
 * hovering any of them starts the picture's grow animation while leaving starts the shrink.
 * TitleStyle restyles fonts, anchors, margins and the separator, and reads showDeviceInfo, so its
 * result depends on whether suppression ran first.
 */
using System;
using System.Windows.Forms;
using meldanix.models.device;
using meldanix.models.properties;
using meldanix.views.custom.utilities;
using Win32Exception = System.ComponentModel.Win32Exception;
using asapi;
using meldanix.views.pages.sysinfo;
using meldanix.models;


namespace meldanix.views.custom.controls
{
    public class DeviceHeaderControl : UserControl
    {
        /// <summary>
        /// Set only by the device constructor, so it stays null for a category header;
        /// ShowDeviceInfo passes it to the dialog.
        /// </summary>
        private asapi.Device device;
        private bool titleStyle;
        private System.ComponentModel.IContainer components;
        private DoubleBufferedTableLayoutPanel bodyLayoutPanel;
        private DoubleBufferedTableLayoutPanel textLayoutPanel;
        private SmartLinkLabel deviceLinkLabel;
        private SmartLinkLabel deviceInfoLinkLabel;
        private PictureBox deviceInfoImage;
        private SeparatorLine separatorLine1;
        private DynamicPictureBox devicePicture;

        public bool TitleStyle
        {
            get { return titleStyle; }
            set
            {
                // Acts only on a change; the field starts false, so assigning false to a new
                // control leaves the designer layout as it is.
                if (titleStyle != value)
                {
                    titleStyle = value;
                    if (titleStyle)
                    {
                        devicePicture.PercentageInitial = 100;
                        deviceInfoImage.Visible = false;
                        deviceInfoImage.Margin = new Padding(0);

                        deviceInfoLinkLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                        deviceInfoLinkLabel.Antialiased = true;
                        deviceInfoLinkLabel.Margin = new Padding(3, 0, 3, 0);
                        deviceInfoLinkLabel.SmartFont = new SmartFont(SmartFontSize.Small_1);
                        // The info image is hidden in title style, so the link moves into column 0
                        // to take its place.
                        textLayoutPanel.SetColumn(deviceInfoLinkLabel, 0);

                        // With the info row shown, the name anchors to the bottom of the top row
                        // so it sits just above the info line; when suppressed, the name spans
                        // both rows and keeps its Left anchor.
                        if (showDeviceInfo)
                        {
                            deviceLinkLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                        }
                        deviceLinkLabel.Antialiased = true;
                        deviceLinkLabel.Margin = new Padding(3, 0, 3, 0);
                        deviceLinkLabel.SmartFont = new SmartFont(SmartFontSize.Header_4);
                        deviceLinkLabel.TitleStyle = true;
                        // Title style uses a 2px separator whose gradient ends in black; the else
                        // branch restores the designer's 3px height with a white end.
                        separatorLine1.EndColor = System.Drawing.Color.Black;
                        separatorLine1.MinimumSize = new System.Drawing.Size(separatorLine1.MinimumSize.Width, 2);
                        separatorLine1.Size = new System.Drawing.Size(separatorLine1.Size.Width, 2);
                    }
                    else
                    {
                        // Restores the designer's 80 percent start only while the info link is
                        // shown; a suppressed header keeps the picture at 100.
                        devicePicture.PercentageInitial = showDeviceInfo ? 80 : 100;
                        deviceInfoImage.Visible = showDeviceInfo;
                        deviceInfoImage.Margin = new Padding(3);
                        deviceInfoLinkLabel.Margin = new Padding(3);

                        deviceInfoLinkLabel.Anchor = AnchorStyles.Left;
                        deviceInfoLinkLabel.Antialiased = false;
                        deviceInfoLinkLabel.SmartFont = new SmartFont();
                        textLayoutPanel.SetColumn(deviceInfoLinkLabel, 1);

                        deviceLinkLabel.Anchor = AnchorStyles.Left;
                        deviceLinkLabel.Antialiased = false;
                        deviceLinkLabel.Margin = new Padding(3);
                        deviceLinkLabel.SmartFont = new SmartFont();
                        deviceLinkLabel.TitleStyle = false;
                        separatorLine1.EndColor = System.Drawing.Color.White;
                        separatorLine1.MinimumSize = new System.Drawing.Size(separatorLine1.MinimumSize.Width, 3);
                        separatorLine1.Size = new System.Drawing.Size(separatorLine1.Size.Width, 3);
                    }
                }
            }
        }

        /// <summary>
        /// Cleared only by SupressDeviceInfo and never set back to true.
        /// </summary>
        private bool showDeviceInfo = true;

        private DeviceHeaderControl(string text, System.Drawing.Image icon)
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            devicePicture.Image = icon;
            // Touch style enlarges the box to 24x24 and loads the matching 24px image; other
            // styles keep the designer's 16x16 box.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() != PageStyle.touch)
            {
                deviceInfoImage.Image = ImageManager.GetImage16("system_information_2");
            }
            else
            {
                deviceInfoImage.Size = new System.Drawing.Size(24, 24);
                deviceInfoImage.Image = ImageManager.GetImage24("system_information_2");
            }

            deviceLinkLabel.Text = text;
            deviceInfoLinkLabel.Text = MeldanixLocalization.GetString("AbstractDevicePage.deviceInformation");
        }

        public DeviceHeaderControl(asapi.Device device, bool supressDeviceInfoLink)
            : this(device.name(), ImageManager.GetImage48(device.deviceType().iconName()))
        {
            this.device = device;
            // Either the caller's flag or the filter's verdict is enough to hide the info link.
            if (supressDeviceInfoLink || !new DevicePropFilterHelper(device).DisplayDevice())
            {
                SupressDeviceInfo();
            }
        }

        public DeviceHeaderControl(asapi.Device device)
            : this(device, false)
        {

        }

        /// <summary>
        /// A category has no device to describe, so the info link is always suppressed.
        /// </summary>
        public DeviceHeaderControl(asapi.CategoryNode categoryNode)
            : this(categoryNode.title(), ImageManager.GetImage48(categoryNode.icon()))
        {
            SupressDeviceInfo();
        }

        private void SupressDeviceInfo()
        {
            deviceLinkLabel.PrettyEnabled = false;
            deviceLinkLabel.DisabledLinkColor = deviceLinkLabel.ForeColor;
            // Letting the name span both rows fills the space left by the hidden info row.
            textLayoutPanel.SetRowSpan(deviceLinkLabel, 2);
            deviceInfoLinkLabel.Visible = false;
            deviceInfoImage.Visible = false;
            devicePicture.PercentageInitial = 100.0;
            devicePicture.Cursor = Cursors.Default;
            // Only the picture's handlers are removed; the handlers wired to the labels and info
            // image stay attached.
            devicePicture.Click -= devicePicture_Click;
            devicePicture.MouseEnter -= devicePicture_MouseEnter;
            devicePicture.MouseLeave -= devicePicture_MouseLeave;
            showDeviceInfo = false;
        }

        private void ShowDeviceInfo()
        {
            var dialog = new DeviceInfoDialog(device);
            // Modal: returns only after the dialog is closed.
            dialog.ShowDialog();
        }


        #region UI event handlers

        private void devicePicture_MouseEnter(object sender, EventArgs e)
        {
            devicePicture.StartGrow();
        }

        private void devicePicture_MouseLeave(object sender, EventArgs e)
        {
            devicePicture.StartShrink();
        }

        private void LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowDeviceInfo();
        }

        private void devicePicture_Click(object sender, EventArgs e)
        {
            ShowDeviceInfo();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 2x2 body panel with the picture at (0,0), the text panel at (1,0) and the
        /// separator spanning row 1; the text panel puts the name across its top row and the info
        /// image and link in its bottom row, and every clickable child shares the same click and
        /// hover handlers.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            bodyLayoutPanel = new DoubleBufferedTableLayoutPanel(components);
            textLayoutPanel = new DoubleBufferedTableLayoutPanel(components);
            deviceInfoLinkLabel = new SmartLinkLabel();
            deviceInfoImage = new PictureBox();
            deviceLinkLabel = new SmartLinkLabel();
            separatorLine1 = new SeparatorLine();
            devicePicture = new DynamicPictureBox();
            bodyLayoutPanel.SuspendLayout();
            textLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)deviceInfoImage).BeginInit();
            SuspendLayout();
            // 
            // bodyLayoutPanel
            // 
            bodyLayoutPanel.AutoSize = true;
            bodyLayoutPanel.ColumnCount = 2;
            bodyLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            bodyLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            bodyLayoutPanel.Controls.Add(textLayoutPanel, 1, 0);
            bodyLayoutPanel.Controls.Add(separatorLine1, 0, 1);
            bodyLayoutPanel.Controls.Add(devicePicture, 0, 0);
            bodyLayoutPanel.Dock = DockStyle.Fill;
            bodyLayoutPanel.Location = new System.Drawing.Point(0, 0);
            bodyLayoutPanel.Name = "bodyLayoutPanel";
            bodyLayoutPanel.RowCount = 2;
            bodyLayoutPanel.RowStyles.Add(new RowStyle());
            bodyLayoutPanel.RowStyles.Add(new RowStyle());
            bodyLayoutPanel.Size = new System.Drawing.Size(709, 57);
            bodyLayoutPanel.TabIndex = 0;
            // 
            // textLayoutPanel
            // 
            textLayoutPanel.AutoSize = true;
            textLayoutPanel.ColumnCount = 2;
            textLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            textLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            textLayoutPanel.Controls.Add(deviceInfoLinkLabel, 1, 1);
            textLayoutPanel.Controls.Add(deviceInfoImage, 0, 1);
            textLayoutPanel.Controls.Add(deviceLinkLabel, 0, 0);
            textLayoutPanel.Dock = DockStyle.Fill;
            textLayoutPanel.Location = new System.Drawing.Point(54, 0);
            textLayoutPanel.Margin = new Padding(0);
            textLayoutPanel.Name = "textLayoutPanel";
            textLayoutPanel.RowCount = 2;
            textLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            textLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            textLayoutPanel.Size = new System.Drawing.Size(655, 54);
            textLayoutPanel.TabIndex = 1;
            // 
            // deviceInfoLinkLabel
            // 
            deviceInfoLinkLabel.Anchor = AnchorStyles.Left;
            deviceInfoLinkLabel.ApplyDialogStyle = true;
            deviceInfoLinkLabel.AutoSize = true;
            deviceInfoLinkLabel.LinkBehavior = LinkBehavior.HoverUnderline;
            deviceInfoLinkLabel.Location = new System.Drawing.Point(25, 32);
            deviceInfoLinkLabel.Margin = new Padding(3);
            deviceInfoLinkLabel.Name = "deviceInfoLinkLabel";
            deviceInfoLinkLabel.Size = new System.Drawing.Size(103, 13);
            deviceInfoLinkLabel.TabIndex = 1;
            deviceInfoLinkLabel.TabStop = true;
            deviceInfoLinkLabel.Text = "deviceInfoLinkLabel";
            deviceInfoLinkLabel.MouseLeave += devicePicture_MouseLeave;
            deviceInfoLinkLabel.LinkClicked += LinkLabel_LinkClicked;
            deviceInfoLinkLabel.MouseEnter += devicePicture_MouseEnter;
            // 
            // deviceInfoImage
            // 
            deviceInfoImage.Anchor = AnchorStyles.Left;
            deviceInfoImage.Cursor = Cursors.Hand;
            deviceInfoImage.Location = new System.Drawing.Point(3, 30);
            deviceInfoImage.Name = "deviceInfoImage";
            deviceInfoImage.Size = new System.Drawing.Size(16, 16);
            deviceInfoImage.TabIndex = 2;
            deviceInfoImage.TabStop = false;
            deviceInfoImage.MouseLeave += devicePicture_MouseLeave;
            deviceInfoImage.Click += devicePicture_Click;
            deviceInfoImage.MouseEnter += devicePicture_MouseEnter;
            // 
            // deviceLinkLabel
            // 
            deviceLinkLabel.Anchor = AnchorStyles.Left;
            deviceLinkLabel.ApplyDialogStyle = true;
            deviceLinkLabel.AutoSize = true;
            textLayoutPanel.SetColumnSpan(deviceLinkLabel, 2);
            deviceLinkLabel.LinkBehavior = LinkBehavior.HoverUnderline;
            deviceLinkLabel.Location = new System.Drawing.Point(3, 3);
            deviceLinkLabel.Margin = new Padding(3);
            deviceLinkLabel.Name = "deviceLinkLabel";
            deviceLinkLabel.Size = new System.Drawing.Size(125, 17);
            deviceLinkLabel.TabIndex = 0;
            deviceLinkLabel.TabStop = true;
            deviceLinkLabel.Text = "deviceLinkLabel";
            deviceLinkLabel.MouseLeave += devicePicture_MouseLeave;
            deviceLinkLabel.LinkClicked += LinkLabel_LinkClicked;
            deviceLinkLabel.MouseEnter += devicePicture_MouseEnter;
            // 
            // separatorLine1
            // 
            separatorLine1.AutoSize = true;
            separatorLine1.BackColor = System.Drawing.Color.Transparent;
            bodyLayoutPanel.SetColumnSpan(separatorLine1, 2);
            separatorLine1.Dock = DockStyle.Fill;
            separatorLine1.ForeColor = System.Drawing.Color.Transparent;
            separatorLine1.Location = new System.Drawing.Point(0, 54);
            separatorLine1.Margin = new Padding(0);
            separatorLine1.MinimumSize = new System.Drawing.Size(0, 3);
            separatorLine1.Name = "separatorLine1";
            separatorLine1.Size = new System.Drawing.Size(709, 3);
            separatorLine1.TabStop = false;
            // 
            // devicePicture
            // 
            devicePicture.Anchor = AnchorStyles.None;
            devicePicture.AnimationInterval = 25;
            devicePicture.BackColor = System.Drawing.Color.Transparent;
            devicePicture.Cursor = Cursors.Hand;
            devicePicture.Image = null;
            devicePicture.Location = new System.Drawing.Point(3, 3);
            devicePicture.Name = "devicePicture";
            devicePicture.PercentageFinal = 100D;
            devicePicture.PercentageInitial = 80D;
            devicePicture.PictureAlignment = PictureAlignments.MIDDLE_RIGHT;
            devicePicture.Size = new System.Drawing.Size(48, 48);
            devicePicture.TabIndex = 0;
            devicePicture.TabStop = false;
            devicePicture.TimeToFinishAnimation = 0.1D;
            devicePicture.ToolTipText = "";
            devicePicture.MouseLeave += devicePicture_MouseLeave;
            devicePicture.Click += devicePicture_Click;
            devicePicture.MouseEnter += devicePicture_MouseEnter;
            // 
            // DeviceHeaderControl
            // 
            AutoScaleMode = AutoScaleMode.None;
            AutoSize = true;
            Controls.Add(bodyLayoutPanel);
            Name = "DeviceHeaderControl";
            Size = new System.Drawing.Size(709, 57);
            bodyLayoutPanel.ResumeLayout(false);
            bodyLayoutPanel.PerformLayout();
            textLayoutPanel.ResumeLayout(false);
            textLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)deviceInfoImage).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
