/*
 * Builds the application header: a toolbar row (home, back, page history, device type, find,
 * refresh, help), an optional product and serial number row, and a painted banner with a logo and
 * title. The constructor sets button images and tooltips, then fills the banner text, the product
 * rows and the device-type list from asapi. Whenever the action manager reports an executed page
 * action, OnPageActionExecuted rebuilds the history dropdown and sets the toolbar and back button
 * state. Button clicks and history selections send new actions back through that same action
 * manager. The event subscription made in the constructor is removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using asapi;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.controllers.actions.utility;
using meldanix.helpers.externalinterfaces;
using meldanix.models.properties;
using meldanix.models.version;
using meldanix.views.contextmenu;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using Math = System.Math;

namespace meldanix.views.headers {
    public class ClassicHeader : UserControl {
        /// <summary>
        /// Created on first use by the LOG getter below.
        /// </summary>
        private static log4net.ILog __log;
        private static log4net.ILog LOG {
            get {
                if (__log == null) {
                    __log = log4net.LogManager.GetLogger(typeof(ClassicHeader));
                }
                return __log;
            }
        }

        #region Device Capability Item Class
        /// <summary>
        /// Wraps a device capability so the combo box shows its localized description. Ordering and
        /// equality both compare that text, so two capabilities with the same description count as
        /// one entry and sort alphabetically.
        /// </summary>
        private class DeviceCapabilityItem : IComparable<DeviceCapabilityItem>, IEquatable<DeviceCapabilityItem> {

            private DeviceCapability cap;

            public DeviceCapabilityItem(asapi.DeviceCapability cap) {
                this.cap = cap;
            }

            public override string ToString() {
                return cap.localizedDescription();
            }

            public DeviceCapability Capability {
              get { return this.cap; }
            }

            /// <summary>
            /// Culture-sensitive string comparison of the localized descriptions, used by List.Sort
            /// in RefreshDeviceTypeComboBox.
            /// </summary>
            public int CompareTo(DeviceCapabilityItem other) {
              return this.ToString().CompareTo(other.ToString());
            }

            /// <summary>
            /// Used by List.Contains in RefreshDeviceTypeComboBox to drop duplicate descriptions.
            /// </summary>
            public bool Equals(DeviceCapabilityItem other) {
              return this.ToString().Equals(other.ToString());
            }
        }
        #endregion

        private IContainer components;
        private ComboBox historyCombo;
        private DoubleBufferedTableLayoutPanel mainTableLayoutPanel;
        private DoubleBufferedTableLayoutPanel dropDownPanel;
        private DoubleBufferedTableLayoutPanel bannerTableLayoutPanel;
        private ComboBox deviceTypeCombo;
        private SmartButton homeButton;
        private SmartButton backButton;
        private SmartButton refreshButton;
        private SmartButton findButton;

        private HelpContextMenu helpMenu = new HelpContextMenu();
        /// <summary>
        /// Top colour of the toolbar fade painted in dropDownPanel_Paint.
        /// </summary>
        private Color fadeColor = AppSetting.COLOR_HEADER_FADE_BACKCOLOR.ColorValue;
        /// <summary>
        /// Image drawn at the right edge of the banner; the constructor swaps in the RTL variant,
        /// which the paint handler draws at the left edge instead.
        /// </summary>
        private Image headerRight = AppSetting.IMAGES_HEADER_RIGHTBANNER.ImageValue;
        private DoubleBufferedTableLayoutPanel productSerialTableLayoutPanel;
        private SmartButton helpButton;
        private PictureBox headerPicture;

        public ClassicHeader() {
            InitializeComponent();
            // The action manager is a long-lived singleton, so this handler must be removed in
            // Dispose. Otherwise it keeps this control alive and keeps being called after
            // disposal.
            MainController.Instance.ActionManager.OnPageActionExecuted += new EventHandler<PageActionExecutedEvtArgs>(OnPageActionExecuted);
            
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            refreshButton.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage32("refresh");
            refreshButton.ToolTipText = MeldanixLocalization.GetString("CUIWindow.refreshToolTip");

            // In right-to-left languages "back" points right, so the mirrored arrow is used.
            if (!MeldanixLocalization.IsRTLLanguage) {
                backButton.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage32("arrow_left");
            } else {
                backButton.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage32("arrow_right");
            }

            backButton.ToolTipText = MeldanixLocalization.GetString("CUIWindow.backToolTipText");

            homeButton.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage32("home");
            homeButton.ToolTipText = MeldanixLocalization.GetString("CUIWindow.homeToolTip");

            helpButton.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage32("help");
            helpButton.ToolTipText = MeldanixLocalization.GetString("HelpWindow.title");

            findButton.Text = MeldanixLocalization.GetString("find");
            findButton.ToolTipText = MeldanixLocalization.GetString("findADevice");

            SetBannerText();
            // Picks a different logo when the locale's customer string matches this value and the
            // customization manager reports IsSolvorix; all other cases use the configured left
            // banner image.
            if (asapi.asapicsharp.locale().customer() == "hp" && MainController.Instance.CustomizationManager.IsSolvorix) {
              headerPicture.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage("solvorix_logo");
            } else {
              headerPicture.Image = AppSetting.IMAGES_HEADER_LEFTBANNER.ImageValue;
            }

            // The banner images differ in size, so the width is set explicitly to avoid cropping.

            this.headerPicture.Width = this.headerPicture.Image.Width;

            // Must be set before the first paint, because bannerTableLayoutPanel_Paint reads
            // headerRight on every repaint.
            if (MeldanixLocalization.IsRTLLanguage) {
              headerRight = AppSetting.IMAGES_HEADER_RIGHTBANNER_RTL.ImageValue;
            }

            // Both run only once, at construction; nothing in this class rebuilds the product rows
            // or the device-type list later.
            HandleProductSerialNumber();
            RefreshDeviceTypeComboBox();
        }

        /// <summary>
        /// Puts the title into column 1 of the banner (column 0 holds headerPicture). When the
        /// version setting is on, a nested two-row panel holds the title above a version line;
        /// otherwise the title label goes straight into the cell.
        /// </summary>
        private void SetBannerText() {

            if (AppSetting.SHOW_HEADER_VERSION.BoolValue) {
                DoubleBufferedTableLayoutPanel versionPanel = new DoubleBufferedTableLayoutPanel();
                versionPanel.RowCount = 2;
                versionPanel.ColumnCount = 1;
                versionPanel.Dock = DockStyle.Fill;
                versionPanel.BackColor = Color.Transparent;

                SmartLabel label = new SmartLabel();
                label.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                label.Antialiased = true;
                label.AutoSize = false;
                label.BackColor = Color.Transparent;
                label.Height = 35;
                label.Margin = new Padding(3, 3, 3, 3);
                label.SmartFont = new SmartFont(SmartFontSize.Header_1, SmartFontStyle.Bold);
                label.Text = MeldanixLocalization.GetString("title");
                label.UseDynamicFontSize = true;

                versionPanel.Controls.Add(label, 0, 0);

                label = new SmartLabel();
                label.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                label.Antialiased = true;
                label.AutoSize = false;
                label.Height = 18;
                label.Margin = new Padding(6, 3, 3, 3);
                label.SmartFont = new SmartFont(SmartFontSize.Header_4, SmartFontStyle.Bold);
                label.Text = MeldanixLocalization.GetString("VersionInformationPage.versionNumber") + ": " + VersionUtility.GetMajorMinorBuildIDRevision();

                versionPanel.Controls.Add(label, 0, 1);
                bannerTableLayoutPanel.Controls.Add(versionPanel, 1, 0);
            } else {
                SmartLabel label2 = new SmartLabel();
                label2.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                label2.Antialiased = true;
                label2.AutoSize = false;
                label2.BackColor = Color.Transparent;
                label2.Height = 35;
                label2.Margin = new Padding(3, 3, 3, 3);
                label2.SmartFont = new SmartFont(SmartFontSize.Header_1, SmartFontStyle.Bold);
                label2.Text = MeldanixLocalization.GetString("title");
                label2.UseDynamicFontSize = true;

                bannerTableLayoutPanel.Controls.Add(label2, 1, 0);
            }
        }

        /// <summary>
        /// Tries the OEMInfo device first and uses the configured specification only when no such
        /// device exists. When the setting is off, the whole product row is hidden.
        /// </summary>
        private void HandleProductSerialNumber() {
            if (AppSetting.SHOW_PRODUCT_SERIAL_NUMBER.BoolValue) {

                // If no OEM information is available, fall back to the configured specification.
                if (!Display_OEM()) {
                    Display_OTS();
                }
            } else {
                // hide it if it's not to be shown
                productSerialTableLayoutPanel.Visible = false;
            }
        }

        /// <summary>
        /// Reads one property of the first matching device. If the property is missing, it logs the
        /// failure and returns "", so the caller still adds a row, with an empty value.
        /// </summary>
        private String GetProperty(DeviceCapability dc, String propKey) {
            DeviceProperty deviceProperty = asapicsharp.findDeviceProperty(dc, propKey);

            if (deviceProperty != null) {
                return deviceProperty.value().toString();
            } else {
                LOG.Error("ClassicHeader::GetProperty - failed to get property from asapi, devcap = " + dc.toString() + ", prop = " + propKey);
                return "";
            }
        }

        /**
       * Retrieve information from OTS for use as Product Name and Serial Number
       * in the header.
       */
        private void Display_OTS() {
            // An empty or null specification adds no rows and also skips the warranty link below.
            string infoString = AppSetting.HEADER_SYSINFO_SPECIFICATION.StringValue;

            if (string.IsNullOrEmpty(infoString)) {
                return;
            }

            // The specification is a ';'-separated list of entries. An entry "key,value" shows a
            // fixed value; an entry "key,capability,property" reads the property from the first
            // matching device. The key is a localization string id. An entry with only one piece
            // is skipped.
            string[] otsProperties = infoString.Split(";".ToCharArray());
            foreach (string otsProperty in otsProperties) {
                string[] propertyPieces = otsProperty.Split(",".ToCharArray());
                if (propertyPieces.Length < 2) {
                    continue;
                }
                // Example: "ModelKey,ABC" gives a row labelled with the localized text of ModelKey
                // and the fixed value ABC. "ModelKey,SomeCap,SomeProp" reads SomeProp from the
                // first SomeCap device. Pieces after the third are ignored.
                string propertyKey = MeldanixLocalization.GetString(propertyPieces[0]);
                string propertyValue;

                if (propertyPieces.Length == 2) {
                    propertyValue = propertyPieces[1];
                } else {
                    propertyValue = GetProperty(asapi.DeviceCapability.getConstantByString(propertyPieces[1]), propertyPieces[2]);
                }

                this.AddHeaderString(propertyKey, propertyValue);
            }

            // The URL is read again when the link is clicked, not captured here, so the click uses
            // the setting's value at that moment.
            if (AppSetting.UPGRADE_WARRANTY_LINK.StringValue != null) {
                this.AddHeaderLink(MeldanixLocalization.GetString("header.update.warranty.link"),
                  delegate(object sender, LinkLabelLinkClickedEventArgs e) {
                      MainController.Instance.ActionManager.Execute(new LaunchWebPage(AppSetting.UPGRADE_WARRANTY_LINK.StringValue));
                  });
            }
        }

        /**
       * Retrieve information from OEM Info for use as Product Name and Serial Number
       * in the header.
       */
        private bool Display_OEM() {
            // Returns false only when no OEMInfo device exists. If the device exists but none of
            // the three properties does, it still returns true and adds nothing, so the OTS
            // fallback is not used.
            Device device = asapicsharp.firstDevice(DeviceCapability.OEMInfo());
            if (device == null) {
                LOG.Error("No OEMInfo device present to retrieve product and serial number information.");
                return false;
            }

            DeviceProperty property;

            property = device.property("HPModel");
            if (property != null) {
                this.AddHeaderString(MeldanixLocalization.GetString("SysinfoBand.ModelName"), property.value().toString());
            }

            property = device.property("HPProduct");
            if (property != null) {
                this.AddHeaderString(MeldanixLocalization.GetString("SysinfoBand.ProductNumber"), property.value().toString());
            }

            property = device.property("HPSerial");
            if (property != null) {
                this.AddHeaderString(MeldanixLocalization.GetString("SysinfoBand.SerialNumber"), property.value().toString());
            }

            return true;
        }

        /**
         * Adds a value to the banner display.
         */
        private void AddHeaderString(String key, String value) {
            // The panel has one row and GrowStyle AddColumns, so each label is added as a new
            // column. The key and value labels sit side by side, and later pairs continue to the
            // right.
            SmartLabel keyLabel = new SmartLabel();
            keyLabel.Text = key + ":";
            keyLabel.SmartFont = new SmartFont(SmartFontSize.Small_1, SmartFontStyle.Bold);
            keyLabel.AutoSize = true;
            this.productSerialTableLayoutPanel.Controls.Add(keyLabel);

            SmartLabel valueLabel = new SmartLabel();
            valueLabel.Text = value;
            valueLabel.AutoSize = true;
            this.productSerialTableLayoutPanel.Controls.Add(valueLabel);
        }

        /** 
         * Adds a clickable value to the banner display.
         */
        private void AddHeaderLink(String text, LinkLabelLinkClickedEventHandler linkClicked) {
            // Added after any header strings, so the link becomes the rightmost column of the
            // product row.
            SmartLinkLabel label = new SmartLinkLabel();
            label.Text = text;
            label.SmartFont = new SmartFont(SmartFontSize.Small_1);
            label.AutoSize = true;
            label.LinkClicked += linkClicked;
            this.productSerialTableLayoutPanel.Controls.Add(label);
        }

        /// <summary>
        /// Walks every device by index and keeps one entry per distinct localized description,
        /// skipping devices that have no test (firstTest is null). The list is sorted, and the
        /// dropdown is widened to fit the longest entry.
        /// </summary>
        private void RefreshDeviceTypeComboBox() {
            deviceTypeCombo.Items.Clear();
            List<DeviceCapabilityItem> caps = new List<DeviceCapabilityItem>();
            for (uint i = 0; i < asapicsharp.deviceCount(); ++i) {
              Device device = asapicsharp.deviceByIndex(i);
              DeviceCapabilityItem capItem = new DeviceCapabilityItem(device.deviceType());

              // Contains relies on the description-based Equals, so a second device of a type
              // already listed is skipped.
              if (!caps.Contains(capItem) && device.firstTest() != null) {
                caps.Add(capItem);
              }
            }
            // Sort the device caps
            caps.Sort();
            // Off-screen label used only to measure text width in the default font. DropDownWidth
            // grows to the widest PreferredWidth plus 20 and never shrinks: a widest text of 180
            // px gives 200.
            System.Windows.Forms.Label label = new Label();
            label.Font = SmartFont.DefaultFont;

            foreach (DeviceCapabilityItem capItem in caps) {
                label.Text = capItem.ToString();
                deviceTypeCombo.DropDownWidth = Math.Max(deviceTypeCombo.DropDownWidth, label.PreferredWidth + 20);
            
                deviceTypeCombo.Items.Add(capItem);
            }
        }

        /// <summary>
        /// Clears and rebuilds the history list after every page action. Each history entry is
        /// inserted at index 0, so the entry enumerated last ends up at the top. A non-cached
        /// current action is then put above all of them.
        /// </summary>
        internal void OnPageActionExecuted(object source, PageActionExecutedEvtArgs args) {
            historyCombo.Items.Clear();
            foreach (IAction action in MainController.Instance.ActionManager.PageHistory) {
              historyCombo.Items.Insert(0, new SmartComboBoxItem(action, action.HeaderString));
            }
            if (!args.PageAction.CacheAction()) {
                historyCombo.Items.Insert(0, new SmartComboBoxItem(args.PageAction, args.PageAction.HeaderString));
            }
            // The handler is detached while index 0 is selected in code. Otherwise the selection
            // would run comboBox1_SelectedIndexChanged, execute the action again and re-enter this
            // method.
            historyCombo.SelectedIndexChanged -= new EventHandler(comboBox1_SelectedIndexChanged);
            historyCombo.SelectedIndex = 0;
            historyCombo.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
            // Disables the whole toolbar row while the current page action requires it.
            dropDownPanel.Enabled = !args.PageAction.RequiresDisablingToRunTests();
            // Back is enabled only when the history list has more than one entry, i.e. there is a
            // page before the current one.
            backButton.Enabled = (MainController.Instance.ActionManager.PageHistory.List.Count > 1);
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e) {
            SmartComboBoxItem selectedItem = historyCombo.SelectedItem as SmartComboBoxItem;
            // Executing the chosen action raises OnPageActionExecuted again, which rebuilds this
            // list with the selection at the top.
            MainController.Instance.ActionManager.Execute(selectedItem.Tag as IAction);
        }

        private void refreshItem_Click(object sender, EventArgs e) {
            bool refreshOnlyLocalizable = true;
            MainController.Instance.ActionManager.Execute(new EnumerateHardwareAction(true, refreshOnlyLocalizable));
        }

        /// <summary>
        /// Navigates through the page history rather than through Execute; the history list and
        /// back button are updated when OnPageActionExecuted next runs.
        /// </summary>
        private void backButton_Click(object sender, EventArgs e) {
            MainController.Instance.ActionManager.PageHistory.GotoPreviousPage();
        }

        private void home_Click(object sender, EventArgs e) {
            MainController.Instance.ActionManager.Execute(new ShowHomePage());
        }

        private void findButton_Click(object sender, EventArgs e) {
            DeviceTypeDropDownChanged();
        }
        /// <summary>
        /// Does nothing when no device type is selected; otherwise it opens the device page for the
        /// selected capability.
        /// </summary>
        private void DeviceTypeDropDownChanged() {
            // get the selected dropdown
            if (deviceTypeCombo.SelectedItem != null) {
                // Get the selected DeviceCapability Item from ComboBox
                DeviceCapabilityItem cap = (DeviceCapabilityItem) deviceTypeCombo.SelectedItem;
                MainController.Instance.ActionManager.Execute(new ShowDevicePage(cap.Capability));
            }
        }

        private void helpButton_Click(object sender, EventArgs e) {
            // Opens the help menu just below the button, aligned to its left edge (offset 0,
            // button height).
            helpMenu.GetHelpContextMenuStrip().Show((Button)sender, 0, ((Button)sender).Height);
        }

        /// <summary>
        /// Fills the top half of the toolbar with fadeColor and the bottom half with a vertical
        /// gradient from fadeColor to BackColor. For a height of 44, rows 0–21 are solid and rows
        /// 22–43 are the gradient. The brush is built for the top rectangle before it is moved
        /// down.
        /// </summary>
        private void dropDownPanel_Paint(object sender, PaintEventArgs e) {
            Graphics graphics = e.Graphics;
            Rectangle rect = new Rectangle();
            rect.Height = (dropDownPanel.ClientRectangle.Height / 2);
            rect.Width = dropDownPanel.ClientRectangle.Width;
            Brush solidBrush = new SolidBrush(fadeColor);
            Brush linearGradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, fadeColor, this.BackColor, 90.0f, true);
            graphics.FillRectangle(solidBrush, rect);
            rect.Y = (dropDownPanel.ClientRectangle.Height / 2);
            graphics.FillRectangle(linearGradientBrush, rect);
        }

        /// <summary>
        /// Clears the banner to BackColor, draws the right-hand image, then draws light gray lines
        /// along the top and bottom edges.
        /// </summary>
        private void bannerTableLayoutPanel_Paint(object sender, PaintEventArgs e) {
            Graphics graphics = e.Graphics;
            graphics.FillRectangle(new SolidBrush(this.BackColor), bannerTableLayoutPanel.ClientRectangle);

            Image bgImg = headerRight;
            if (bgImg != null) {
                // Right-aligns the image when the panel is wider than it: a 659 px panel and a 300
                // px image give startX 359. A narrower panel starts the image at 0.
                float startX = (bannerTableLayoutPanel.ClientRectangle.Width > bgImg.Width) ? (bannerTableLayoutPanel.ClientRectangle.Width - bgImg.Width) : 0;
                if (MeldanixLocalization.IsRTLLanguage) {
                  startX = 0;
                }
                graphics.DrawImage(bgImg, startX, 0, bgImg.Width, bgImg.Height);
            }

            // Uses Height - 1 so the bottom line falls on the last visible pixel row rather than
            // just outside the client area.
            int bottom = (bannerTableLayoutPanel.ClientRectangle.Y + bannerTableLayoutPanel.ClientRectangle.Height - 1);
            Point topLeft = new Point(0, bannerTableLayoutPanel.ClientRectangle.Y);
            Point topRight = new Point(bannerTableLayoutPanel.ClientRectangle.Width, bannerTableLayoutPanel.ClientRectangle.Y);
            graphics.DrawLine(Pens.LightGray, topLeft, topRight);
            
            Point bottomLeft = new Point(0, bottom);
            Point bottomRight = new Point(bannerTableLayoutPanel.ClientRectangle.Width, bottom);
            graphics.DrawLine(Pens.LightGray, bottomLeft, bottomRight);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // Runs whether disposing is true or false. Removing a new delegate works because
            // delegates compare equal by target and method.
            MainController.Instance.ActionManager.OnPageActionExecuted -= new EventHandler<PageActionExecutedEvtArgs>(OnPageActionExecuted);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout: the main panel stacks the toolbar (row 0), the product/serial panel (row 1) and
        /// the banner (row 2, fixed at 70 px). The toolbar has seven columns, and the history combo
        /// in column 2 takes all remaining width. The banner has two columns: the logo in column 0
        /// and, in column 1, the title that SetBannerText adds later.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            mainTableLayoutPanel = new DoubleBufferedTableLayoutPanel(components);
            dropDownPanel = new DoubleBufferedTableLayoutPanel(components);
            this.historyCombo = new System.Windows.Forms.ComboBox();
            deviceTypeCombo = new System.Windows.Forms.ComboBox();
            this.homeButton = new SmartButton();
            this.backButton = new SmartButton();
            this.findButton = new SmartButton();
            this.refreshButton = new SmartButton();
            this.helpButton = new SmartButton();
            bannerTableLayoutPanel = new DoubleBufferedTableLayoutPanel(components);
            this.headerPicture = new System.Windows.Forms.PictureBox();
            productSerialTableLayoutPanel = new DoubleBufferedTableLayoutPanel(components);
            mainTableLayoutPanel.SuspendLayout();
            dropDownPanel.SuspendLayout();
            bannerTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.headerPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            mainTableLayoutPanel.AutoSize = true;
            mainTableLayoutPanel.ColumnCount = 1;
            mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            mainTableLayoutPanel.Controls.Add(dropDownPanel, 0, 0);
            mainTableLayoutPanel.Controls.Add(bannerTableLayoutPanel, 0, 2);
            mainTableLayoutPanel.Controls.Add(productSerialTableLayoutPanel, 0, 1);
            mainTableLayoutPanel.Dock = DockStyle.Fill;
            mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            mainTableLayoutPanel.RowCount = 3;
            mainTableLayoutPanel.RowStyles.Add(new RowStyle());
            mainTableLayoutPanel.RowStyles.Add(new RowStyle());
            mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 70F));
            mainTableLayoutPanel.Size = new System.Drawing.Size(659, 124);
            mainTableLayoutPanel.TabIndex = 4;
            // 
            // dropDownPanel
            // 
            dropDownPanel.AutoSize = true;
            dropDownPanel.ColumnCount = 7;
            dropDownPanel.ColumnStyles.Add(new ColumnStyle());
            dropDownPanel.ColumnStyles.Add(new ColumnStyle());
            dropDownPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            dropDownPanel.ColumnStyles.Add(new ColumnStyle());
            dropDownPanel.ColumnStyles.Add(new ColumnStyle());
            dropDownPanel.ColumnStyles.Add(new ColumnStyle());
            dropDownPanel.ColumnStyles.Add(new ColumnStyle());
            dropDownPanel.Controls.Add(this.historyCombo, 2, 0);
            dropDownPanel.Controls.Add(deviceTypeCombo, 3, 0);
            dropDownPanel.Controls.Add(this.homeButton, 0, 0);
            dropDownPanel.Controls.Add(this.backButton, 1, 0);
            dropDownPanel.Controls.Add(this.findButton, 4, 0);
            dropDownPanel.Controls.Add(this.refreshButton, 5, 0);
            dropDownPanel.Controls.Add(this.helpButton, 6, 0);
            dropDownPanel.Dock = DockStyle.Fill;
            dropDownPanel.Location = new System.Drawing.Point(0, 0);
            dropDownPanel.Margin = new System.Windows.Forms.Padding(0);
            dropDownPanel.Name = "dropDownPanel";
            dropDownPanel.RowCount = 1;
            dropDownPanel.RowStyles.Add(new RowStyle());
            dropDownPanel.Size = new System.Drawing.Size(659, 44);
            dropDownPanel.TabIndex = 4;
            dropDownPanel.Paint += new PaintEventHandler(dropDownPanel_Paint);
            // 
            // historyCombo
            // 
            this.historyCombo.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.historyCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.historyCombo.FormattingEnabled = true;
            this.historyCombo.Location = new System.Drawing.Point(91, 11);
            this.historyCombo.Name = "historyCombo";
            this.historyCombo.Size = new System.Drawing.Size(248, 21);
            this.historyCombo.TabIndex = 3;
            this.historyCombo.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // deviceTypeCombo
            // 
            deviceTypeCombo.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            deviceTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            deviceTypeCombo.FormattingEnabled = true;
            deviceTypeCombo.Location = new System.Drawing.Point(345, 11);
            deviceTypeCombo.Name = "deviceTypeCombo";
            deviceTypeCombo.Size = new System.Drawing.Size(142, 21);
            deviceTypeCombo.TabIndex = 4;
            // 
            // homeButton
            // 
            this.homeButton.ApplyDialogStyle = true;
            this.homeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.homeButton.Dock = DockStyle.Fill;
            this.homeButton.Location = new System.Drawing.Point(3, 3);
            this.homeButton.Name = "homeButton";
            this.homeButton.Size = new System.Drawing.Size(38, 38);
            this.homeButton.TabIndex = 1;
            this.homeButton.ToolTipText = "";
            this.homeButton.UseVisualStyleBackColor = true;
            this.homeButton.Click += new System.EventHandler(this.home_Click);
            this.homeButton.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // backButton
            // 
            this.backButton.ApplyDialogStyle = true;
            this.backButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.backButton.Dock = DockStyle.Fill;
            this.backButton.Location = new Point(47, 3);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(38, 38);
            this.backButton.TabIndex = 2;
            this.backButton.ToolTipText = "";
            this.backButton.UseVisualStyleBackColor = true;
            this.backButton.Click += new System.EventHandler(backButton_Click);
            this.backButton.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // findButton
            // 
            this.findButton.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.findButton.ApplyDialogStyle = true;
            this.findButton.Location = new System.Drawing.Point(493, 3);
            this.findButton.Name = "findButton";
            this.findButton.Size = new System.Drawing.Size(75, 38);
            this.findButton.TabIndex = 5;
            this.findButton.Text = "Find";
            this.findButton.ToolTipText = "";
            this.findButton.UseVisualStyleBackColor = true;
            this.findButton.Click += new System.EventHandler(this.findButton_Click);
            this.findButton.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // refreshButton
            // 
            this.refreshButton.ApplyDialogStyle = true;
            this.refreshButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.refreshButton.Location = new System.Drawing.Point(574, 3);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(38, 38);
            this.refreshButton.TabIndex = 6;
            this.refreshButton.ToolTipText = "";
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.refreshItem_Click);
            this.refreshButton.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // helpButton
            // 
            this.helpButton.ApplyDialogStyle = true;
            this.helpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.helpButton.Location = new System.Drawing.Point(618, 3);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(38, 38);
            this.helpButton.TabIndex = 7;
            this.helpButton.ToolTipText = "";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            this.helpButton.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // bannerTableLayoutPanel
            // 
            bannerTableLayoutPanel.AutoSize = true;
            bannerTableLayoutPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            bannerTableLayoutPanel.ColumnCount = 2;
            bannerTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            bannerTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            bannerTableLayoutPanel.Controls.Add(this.headerPicture, 0, 0);
            bannerTableLayoutPanel.Dock = DockStyle.Fill;
            bannerTableLayoutPanel.Location = new System.Drawing.Point(0, 50);
            bannerTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            bannerTableLayoutPanel.MaximumSize = new System.Drawing.Size(4000, 70);
            bannerTableLayoutPanel.Name = "bannerTableLayoutPanel";
            bannerTableLayoutPanel.RowCount = 1;
            bannerTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            bannerTableLayoutPanel.Size = new System.Drawing.Size(659, 70);
            bannerTableLayoutPanel.TabIndex = 5;
            bannerTableLayoutPanel.Paint += new PaintEventHandler(bannerTableLayoutPanel_Paint);
            // 
            // headerPicture
            // 
            this.headerPicture.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.headerPicture.BackColor = System.Drawing.Color.Transparent;
            this.headerPicture.Location = new System.Drawing.Point(13, 3);
            this.headerPicture.Margin = new System.Windows.Forms.Padding(13, 3, 3, 3);
            this.headerPicture.Name = "headerPicture";
            this.headerPicture.Size = new System.Drawing.Size(64, 64);
            this.headerPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.headerPicture.TabIndex = 4;
            this.headerPicture.TabStop = false;
            // 
            // productSerialTableLayoutPanel
            // 
            productSerialTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None)));
            productSerialTableLayoutPanel.AutoSize = true;
            productSerialTableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            productSerialTableLayoutPanel.ColumnCount = 1;
            productSerialTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            productSerialTableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.AddColumns;
            productSerialTableLayoutPanel.Location = new System.Drawing.Point(329, 47);
            productSerialTableLayoutPanel.Name = "productSerialTableLayoutPanel";
            productSerialTableLayoutPanel.RowCount = 1;
            productSerialTableLayoutPanel.RowStyles.Add(new RowStyle());
            productSerialTableLayoutPanel.Size = new System.Drawing.Size(0, 0);
            productSerialTableLayoutPanel.TabIndex = 6;
            // 
            // ClassicHeader
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(mainTableLayoutPanel);
            this.DoubleBuffered = true;
            this.Name = "ClassicHeader";
            this.Size = new System.Drawing.Size(659, 124);
            mainTableLayoutPanel.ResumeLayout(false);
            mainTableLayoutPanel.PerformLayout();
            dropDownPanel.ResumeLayout(false);
            bannerTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.headerPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
