/*
 * Builds a header panel that shows the product name, product, serial and BIOS values and the
 * machine's warranty state, with a settings link and a help button, and lets the user drag the
 * whole window by it. The constructor fills the labels from cached registry settings. It then
 * either calls UpdateValues at once or waits for the enumeration-finished event, which marshals
 * UpdateValues onto the control's thread with BeginInvoke. UpdateValues reads fresh system
 * properties, writes them back to the registry cache and, when the warranty check is enabled,
 * registers property observers and queues GetWarrantyInfo. Registry key changes and observer
 * callbacks queue the same query, whose result drives DisplayWarrantyStatus and
 * EnableWarrantyLinks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using asapi;
using DateTime = System.DateTime;
using log4net;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.controllers.actions.utility;
using meldanix.controllers.tonopah;
using meldanix.helpers.externalinterfaces;
using meldanix.helpers.Utilities;
using meldanix.interfaces;
using meldanix.models.properties;
using meldanix.models.scriptlet.actions;
using meldanix.models.scriptlet.observers;
using meldanix.models.scriptlet.observers.detail;
using meldanix.views.contextmenu;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using meldanix.views.helpers;
using meldanix.views.panels;

namespace meldanix.views.headers.lttlite {
// ReSharper disable once InconsistentNaming
    public class JaldalixLiteHeader : ElementPanel {
        #region fields and properties

        private static ILog __log;
        /// <summary>
        /// Created on first use and then reused, so the logger is only looked up when something is
        /// actually logged.
        /// </summary>
        private static ILog LOG { get { return __log ?? (__log = LogManager.GetLogger(typeof(JaldalixLiteHeader))); } }
        /// <summary>
        /// Watches a registry key under HKEY_CURRENT_USER; each change triggers a warranty refresh
        /// through registryNotifier_KeyChanged.
        /// </summary>
        private RegistryChangeNotifier registryNotifier;
        /// <summary>
        /// Held in fields so the observers registered in RegisterWarrantyObservers stay referenced
        /// by this header; observerB is replaced each time observerA fires.
        /// </summary>
        private MissingPropertyObserver observerA;
        private PropertyObserver observerB;

        private readonly HelpContextMenu helpMenu = new HelpContextMenu();
        /// <summary>
        /// Hover and focus flags for the help button; together they pick one of four images.
        /// </summary>
        private bool mouseOverHelp;
        private bool mouseDown;
        /// <summary>
        /// The point inside the control where the left button went down; drag offsets are measured
        /// against it.
        /// </summary>
        private Point movePosition = Point.Empty;

        private IContainer components;
        private DoubleBufferedFlowLayoutPanel doubleBufferedFlowLayoutPanel1;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private SmartLabel productNameLabel;
        private SmartLabel poweredByMeldanixLabel;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel2;
        private SmartLabel productValue;
        private SmartLabel productHeaderLabel;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel3;
        private SmartLabel serialValue;
        private SmartLabel serialHeaderLabel;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel4;
        private SmartLabel biosValue;
        private SmartLabel biosHeaderLabel;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel5;
        private SmartLabel warrantyValue;
        private SmartLabel warrantyHeaderLabel;
        private SmartLinkLabel warrantyGetOnline;
        private SmartLinkLabel warrantyUpgrade;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel6;
        private SmartLinkLabel settingsLink;
        private DynamicPictureBox helpPictureBox;

        #endregion

        public JaldalixLiteHeader() {
            InitializeComponent();

            productNameLabel.SmartFont = new SmartFont(SmartFontSize.Header_4, SmartFontStyle.Bold);
            poweredByMeldanixLabel.SmartFont = new SmartFont(SmartFontSize.Normal);
            productHeaderLabel.SmartFont = serialHeaderLabel.SmartFont = 
                biosHeaderLabel.SmartFont = warrantyHeaderLabel.SmartFont = new SmartFont(SmartFontSize.Small_2, SmartFontStyle.Bold);
            productValue.SmartFont = serialValue.SmartFont = 
                biosValue.SmartFont = warrantyGetOnline.SmartFont = 
                    warrantyUpgrade.SmartFont = warrantyValue.SmartFont = 
                        settingsLink.SmartFont = new SmartFont(SmartFontSize.Small_2);
            // "FFAAAAAA" parsed as hex gives an opaque light gray ARGB value, shared by the value
            // labels and the settings link.
            settingsLink.LinkColor = poweredByMeldanixLabel.ForeColor = 
                productValue.ForeColor = serialValue.ForeColor = 
                    biosValue.ForeColor = warrantyValue.ForeColor = Color.FromArgb(Convert.ToInt32("FFAAAAAA", 16));

            // If enumeration has already finished, the values are read now; otherwise the event
            // handler reads them later, and until then the labels show the registry cache set
            // below.
            if (MainController.Instance.EnumerationManager.MachineEnumeratedState == EnumerationState.ENUMERATED_STATE) {
                UpdateValues();
            }
            else {
                MainController.Instance.EnumerationManager.OnEnumerationFinished += EnumerationManager_OnEnumerationFinished;
            }

            productNameLabel.Text = MeldanixLocalization.GetString("title");
            poweredByMeldanixLabel.Text = " -  " + MeldanixLocalization.GetString("footer.logo");

            productHeaderLabel.Text = MeldanixLocalization.GetString("SystemSummaryTable.warranty.product");
            // Registry values are cached from an earlier UpdateValues, so a known product, serial
            // and BIOS appear before enumeration completes; empty cache entries leave the
            // designer's "..." in place.
            if (!string.IsNullOrEmpty(RegistrySetting.SYSTEM_SUMMARY_WARRANTY_PRODUCT.StringValue)) {
                productValue.Text = RegistrySetting.SYSTEM_SUMMARY_WARRANTY_PRODUCT.StringValue;
            }
            serialHeaderLabel.Text = MeldanixLocalization.GetString("SystemSummaryTable.warranty.serial");
            if (!string.IsNullOrEmpty(RegistrySetting.SYSTEM_SUMMARY_WARRANTY_SERIAL.StringValue)) {
                serialValue.Text = RegistrySetting.SYSTEM_SUMMARY_WARRANTY_SERIAL.StringValue;
            }
            biosHeaderLabel.Text = MeldanixLocalization.GetString("SystemSummaryTable.warranty.bios");
            if (!string.IsNullOrEmpty(RegistrySetting.SYSTEM_SUMMARY_WARRANTY_BIOS.StringValue)) {
                biosValue.Text = RegistrySetting.SYSTEM_SUMMARY_WARRANTY_BIOS.StringValue;
            }
            settingsLink.Text = MeldanixLocalization.GetString("CUIWindow.tablink.settings");
            settingsLink.Action = new ShowApplicationSettingsPage();

            // With the warranty check on, a stored end date is shown at once. With no stored date,
            // the value label is shown when internet access is allowed, and the get-online link is
            // shown when it is not.
            if (AppSetting.ENABLE_WARRANTY_CHECK.BoolValue) {
                if (!string.IsNullOrEmpty(RegistrySetting.WARRANTY_END_DATE.StringValue)) {
                    DisplayWarrantyStatus(RegistrySetting.WARRANTY_END_DATE.StringValue);
                }
                else if (InternetAccess.IsAllowed) {
                    EnableWarrantyLinks(true, false, false);
                }
                else {
                    EnableWarrantyLinks(false, true, false);
                }

                warrantyUpgrade.Text = MeldanixLocalization.GetString("SystemSummaryTable.warranty.upgrade");
                warrantyUpgrade.Tag = MeldanixLocalization.GetString("warranty.upgrade.url");
            } else {
                warrantyUpgrade.Text = MeldanixLocalization.GetString("EvritraHomePage.check.warranty.status");
                // Both registry checks guarantee productValue and serialValue already hold those
                // cached strings, so the link is built from real values; otherwise the generic
                // lookup URL is used.
                if (!string.IsNullOrEmpty(RegistrySetting.SYSTEM_SUMMARY_WARRANTY_PRODUCT.StringValue)
                    && !string.IsNullOrEmpty(RegistrySetting.SYSTEM_SUMMARY_WARRANTY_SERIAL.StringValue)) {
                    warrantyUpgrade.Tag = WarrantyUtil.GetWarrantyLink(productValue.Text, serialValue.Text);
                }
                else {
                    warrantyUpgrade.Tag = MeldanixLocalization.GetString("warranty.lookup.url");
                }
                EnableWarrantyLinks(false, false, true);
            }

            warrantyHeaderLabel.Text = MeldanixLocalization.GetString("SystemSummaryTable.warranty.label");

           // The get-online link text depends on the global display-content setting.
           if(TonopahSettings.Get.GlobalDisplayContent)
                warrantyGetOnline.Text = MeldanixLocalization.GetString("settings.Tonopah.EnableText");
            else
                warrantyGetOnline.Text = MeldanixLocalization.GetString("SystemSummaryTable.warranty.getonline");

            helpPictureBox.Image = ImageManager.GetImage("help");
            helpPictureBox.Cursor = Cursors.Hand;

            MainController.Instance.ActionManager.OnPageActionExecuted += ActionManager_OnPageActionExecuted;
            // Monitoring starts here and runs for the life of the header, so KeyChanged may fire
            // at any time after construction.
            registryNotifier = new RegistryChangeNotifier (RegistryChangeNotifier.HKEY_CURRENT_USER,
                "Software\\PelviMex\\PelviMex for Windows");
            registryNotifier.KeyChanged += registryNotifier_KeyChanged;
            registryNotifier.StartMonitorAsync();
            ElementInfoProviderInitOnPaintEvent(this);
        }

        /// <summary>
        /// Asks the asapi layer to refresh the WarrantyEndDate property of the first system device,
        /// then re-queries the warranty if the check is enabled; with no system device only the
        /// re-query happens.
        /// </summary>
        void registryNotifier_KeyChanged(object sender, EventArgs args) {
            Device sys = asapicsharp.firstDevice(DeviceCapability.System());
            if (sys != null)
            {
                asapicsharp.requestSystemInformationRefresh(sys, "WarrantyEndDate");
            }
            if (AppSetting.ENABLE_WARRANTY_CHECK.BoolValue) {
                GetWarrantyInfo();
            } 
        }

        /// <summary>
        /// Every warranty query goes through MainController's asynchronous queue instead of running
        /// inline in the caller, whether the caller is the constructor path, a registry change or a
        /// property observer.
        /// </summary>
        private void GetWarrantyInfo() {
            MainController.Instance.QueueAsynchronousProcess(() => {
                GetWarrantyInfoInMainThread();
            });
        }

        /// <summary>
        /// Sentinel strings from WarrantyUtil.GetWarranty are handled first; any other result is
        /// taken as a year-month-day end date and passed to DisplayWarrantyStatus.
        /// </summary>
        private void GetWarrantyInfoInMainThread() {
            string warranty = WarrantyUtil.GetWarranty();
            if (warranty == "ERROR" || warranty == "COMMUNICATION_ERROR" || warranty == "") { // ERROR response MUST FILTERED OUT
                // Do not change state
                if(RegistrySetting.WARRANTY_END_DATE.StringValue == null || RegistrySetting.WARRANTY_END_DATE.StringValue == "") {
                    warrantyValue.Text = MeldanixLocalization.GetString("SystemSummaryTable.warranty.undefined");
                    EnableWarrantyLinks(true, false, false);
                }
                return;
            }
            // No internet access clears the value text and shows only the get-online link.
            if (warranty == "NO_INTERNET") {
                warrantyValue.Text = "";
                EnableWarrantyLinks(false, true, false);
            }
            else {
                DisplayWarrantyStatus(warranty);
            }
        }

        /// <summary>
        /// Parses year-month-day by splitting on '-', then counts whole days to today. For an end
        /// date 10 days ahead, Days is 10, the expiry text gets NumberOfDays=10 and the upgrade
        /// link is shown. For an end date of today or earlier, Days is 0 or less and the expired
        /// message shows without the link.
        /// </summary>
        private void DisplayWarrantyStatus(string warranty) {
            string[] tokens = warranty.Trim().Split('-');
            DateTime dt = new DateTime(Int32.Parse(tokens[0]), Int32.Parse(tokens[1]), Int32.Parse(tokens[2]));
            LOG.Debug("days = " + (dt - System.DateTime.Today).Days);
            DateTime today = DateTime.Today;
            TimeSpan dateDiff = dt.Subtract(today);
            if (dateDiff.Days > 0)
            {
                warrantyValue.Text = MeldanixLocalization.GetString("SystemSummaryTable.warranty.expiry",
                    new Params("NumberOfDays", dateDiff.Days.ToString()));
                EnableWarrantyLinks(true, false, true);
            } else {
                warrantyValue.Text = MeldanixLocalization.GetString("SystemSummaryTable.warranty.expiry.message");
                EnableWarrantyLinks(true, false, false);
            }
        }

        /// <summary>
        /// Sets which of the three warranty parts show: the value label, the get-online link and
        /// the upgrade link. Each link is also enabled exactly when it is visible.
        /// </summary>
        private void EnableWarrantyLinks(bool valueEnabled, bool allowInternetEnabled, bool upgradeEnabled) {
            warrantyValue.Visible = valueEnabled;
            warrantyGetOnline.Visible = allowInternetEnabled;
            warrantyGetOnline.PrettyEnabled = allowInternetEnabled;
            warrantyUpgrade.Visible = upgradeEnabled;
            warrantyUpgrade.PrettyEnabled = upgradeEnabled;
        }

        /// <summary>
        /// After each page action, links are disabled while that action requires disabling for
        /// tests. Only visible warranty links are touched, so hidden ones keep the disabled state
        /// EnableWarrantyLinks gave them.
        /// </summary>
        private void ActionManager_OnPageActionExecuted(object sender, PageActionExecutedEvtArgs e) {
            settingsLink.PrettyEnabled = !(e.PageAction.RequiresDisablingToRunTests());
            if (warrantyGetOnline.Visible) {
                warrantyGetOnline.PrettyEnabled = !(e.PageAction.RequiresDisablingToRunTests());
            }
            if (warrantyUpgrade.Visible) {
                warrantyUpgrade.PrettyEnabled = !(e.PageAction.RequiresDisablingToRunTests());
            }
        }

        /// <summary>
        /// BeginInvoke runs UpdateValues on the control's own thread; the one-element argument
        /// array only satisfies the delegate's parameter list.
        /// </summary>
        private void EnumerationManager_OnEnumerationFinished(object source, EnumerationFinishedEventArgs args) {
            BeginInvoke(new AsyncInvokeDelegate(UpdateValues), new object[1]);
        }

        /// <summary>
        /// The args parameter is ignored. Fresh values are written to the registry only when
        /// non-empty, so a failed read never erases a previously cached value.
        /// </summary>
        private void UpdateValues(params object[] args) {
            productValue.Text = UtilSysinfoProperty.GetProperty(asapi.DeviceCapability.System(), "t1_product");
            serialValue.Text = UtilSysinfoProperty.GetProperty(asapi.DeviceCapability.System(), "t1_serial");
            biosValue.Text = UtilSysinfoProperty.GetProperty(asapi.DeviceCapability.SMBIOS_Struct(), "t0_ver");
            if (!string.IsNullOrEmpty(productValue.Text)) {
                RegistrySetting.SYSTEM_SUMMARY_WARRANTY_PRODUCT.StringValue = productValue.Text;
            }
            if (!string.IsNullOrEmpty(serialValue.Text)) {
                RegistrySetting.SYSTEM_SUMMARY_WARRANTY_SERIAL.StringValue = serialValue.Text;
            }
            if (!string.IsNullOrEmpty(biosValue.Text)) {
                RegistrySetting.SYSTEM_SUMMARY_WARRANTY_BIOS.StringValue = biosValue.Text;
            }
            
            // With the check enabled, the query runs now and again whenever the observed property
            // appears or changes. Otherwise only the upgrade link's target URL is refreshed from
            // the new product and serial.
            if (AppSetting.ENABLE_WARRANTY_CHECK.BoolValue) {
                RegisterWarrantyObservers("WarrantyRequestStatus", asapicsharp.firstDevice(DeviceCapability.System()));
                GetWarrantyInfo();
            } else {
                warrantyUpgrade.Tag = WarrantyUtil.GetWarrantyLink(productValue.Text, serialValue.Text);
            }
        }

        /// <summary>
        /// observerA waits for propKey to show up under "pcdrrealtime" on device d. When it does,
        /// the warranty is queried once and a PropertyObserver is attached to that property, and
        /// both of its callbacks trigger the same query again.
        /// </summary>
        private void RegisterWarrantyObservers(string propKey, Device d) {
            observerA = new MissingPropertyObserver(d);
            observerA.AddDelegate(delegate(Device de, DeviceProperty p) {
                                      GetWarrantyInfo();
                                      observerB = new PropertyObserver(de, p,
                                                                      delegate(Device device, DeviceProperty property) {
                                                                          GetWarrantyInfo();
                                                                      } ,
                                                                      delegate(Device device, DeviceProperty property) { 
                                                                          GetWarrantyInfo();
                                                                      }
                                                                      );
                                      p.registerObserver(observerB);
                                  });
            asapicsharp.registerPropertyObserver(d, "pcdrrealtime", propKey, observerA);
        }

        /// <summary>
        /// The help menu opens directly below the clicked control, at its left edge.
        /// </summary>
        private void helpPictureBox_Click(object sender, EventArgs e) {
            helpMenu.GetHelpContextMenuStrip().Show(((Control) sender), 0, ((Control) sender).Height);
        }

        /// <summary>
        /// Enter on the focused help button opens the same menu as a click, giving keyboard access.
        /// </summary>
        private void helpPictureBox_KeyUp(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return) {
                helpMenu.GetHelpContextMenuStrip().Show(((Control) sender), 0, ((Control) sender).Height);
            }
        }

        /// <summary>
        /// Images follow the state pair: neither gives "help", hover only "help_hovered", focus
        /// only "help_focused", and both "help_focused_hovered".
        /// </summary>
        private void helpPictureBox_MouseLeave(object sender, EventArgs e) {
            mouseOverHelp = false;
            if (helpPictureBox.Focused) {
                helpPictureBox.Image = ImageManager.GetImage("help_focused");
            }
            else {
                helpPictureBox.Image = ImageManager.GetImage("help");
            }
        }

        private void helpPictureBox_MouseEnter(object sender, EventArgs e) {
            mouseOverHelp = true;
            if (helpPictureBox.Focused) {
                helpPictureBox.Image = ImageManager.GetImage("help_focused_hovered");
            }
            else {
                helpPictureBox.Image = ImageManager.GetImage("help_hovered");
            }
        }

        /// <summary>
        /// Focus changes use the stored hover flag because no mouse event accompanies them.
        /// </summary>
        private void helpPictureBox_GotFocus(object sender, EventArgs e) {
            if (mouseOverHelp) {
                helpPictureBox.Image = ImageManager.GetImage("help_focused_hovered");
            }
            else {
                helpPictureBox.Image = ImageManager.GetImage("help_focused");
            }
        }

        private void helpPictureBox_LostFocus(object sender, EventArgs e) {
            if (mouseOverHelp) {
                helpPictureBox.Image = ImageManager.GetImage("help_hovered");
            }
            else {
                helpPictureBox.Image = ImageManager.GetImage("help");
            }
        }

        private void settingsLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            MainController.Instance.ActionManager.Execute(settingsLink.Action);
        }

        private void warrantyGetOnline_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            MainController.Instance.ActionManager.Execute(new ShowPrivacyNotice(true,true));
        }

        /// <summary>
        /// Tag holds the URL chosen in the constructor or UpdateValues; the "as" cast yields null
        /// if Tag is not a string.
        /// </summary>
        private void warrantyUpgrade_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            string url = warrantyUpgrade.Tag as string;
            UrlExecutor.Execute(url);
        }

        /// <summary>
        /// Only the settings link is added to the element container by this panel.
        /// </summary>
        public override void DerivedAddElementInfos() {
            elementContainer.AddElementInfo(GAPIProviderHelper.CreateUIElementInfo(settingsLink));
        }

        #region Form move

        /// <summary>
        /// Drag starts with the left button only; the same three move handlers are attached to this
        /// panel and most of its child labels and layout panels, so dragging works from almost
        /// anywhere on the header.
        /// </summary>
        private void Move_OnMouseDown(object sender, MouseEventArgs e) {
            if (e.Button != MouseButtons.Left) return;
            mouseDown = true;
            movePosition = e.Location;
        }

        private void Move_OnMouseUp(object sender, MouseEventArgs e) {
            if (e.Button != MouseButtons.Left) return;
            mouseDown = false;
        }

        /// <summary>
        /// The window moves by the offset between the current mouse position and the press point.
        /// With the window at Left 100, a press at X 10 and a move to X 14 sets Left to 104, while
        /// the mouse stays at X 10 relative to the control.
        /// </summary>
        private void Move_OnMouseMove(object sender, MouseEventArgs e) {
            if (e.Button != MouseButtons.Left) return;
            if (mouseDown) {
                if (TopLevelControl != null) TopLevelControl.Location = new Point(TopLevelControl.Left + e.X - movePosition.X, TopLevelControl.Top + e.Y - movePosition.Y);
            }

        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // The components container owns the layout panels built with it in InitializeComponent
            // and disposes them along with itself.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            this.doubleBufferedTableLayoutPanel1 = new DoubleBufferedTableLayoutPanel(components);
            this.doubleBufferedFlowLayoutPanel1 = new DoubleBufferedFlowLayoutPanel(components);
            this.doubleBufferedTableLayoutPanel2 = new DoubleBufferedTableLayoutPanel(components);
            this.productValue = new SmartLabel();
            this.productHeaderLabel = new SmartLabel();
            this.doubleBufferedTableLayoutPanel3 = new DoubleBufferedTableLayoutPanel(components);
            this.serialValue = new SmartLabel();
            this.serialHeaderLabel = new SmartLabel();
            this.doubleBufferedTableLayoutPanel4 = new DoubleBufferedTableLayoutPanel(components);
            this.biosValue = new SmartLabel();
            this.biosHeaderLabel = new SmartLabel();
            this.doubleBufferedTableLayoutPanel5 = new DoubleBufferedTableLayoutPanel(components);
            this.warrantyValue = new SmartLabel();
            this.warrantyHeaderLabel = new SmartLabel();
            this.warrantyGetOnline = new SmartLinkLabel();
            this.warrantyUpgrade = new SmartLinkLabel();
            this.productNameLabel = new SmartLabel();
            this.poweredByMeldanixLabel = new SmartLabel();
            this.doubleBufferedTableLayoutPanel6 = new DoubleBufferedTableLayoutPanel(components);
            this.settingsLink = new SmartLinkLabel();
            this.helpPictureBox = new DynamicPictureBox();
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            this.doubleBufferedFlowLayoutPanel1.SuspendLayout();
            this.doubleBufferedTableLayoutPanel2.SuspendLayout();
            this.doubleBufferedTableLayoutPanel3.SuspendLayout();
            this.doubleBufferedTableLayoutPanel4.SuspendLayout();
            this.doubleBufferedTableLayoutPanel5.SuspendLayout();
            this.doubleBufferedTableLayoutPanel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.AutoSize = true;
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 3;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.doubleBufferedFlowLayoutPanel1, 0, 1);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.productNameLabel, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.poweredByMeldanixLabel, 1, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.doubleBufferedTableLayoutPanel6, 2, 0);
            this.doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedTableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.doubleBufferedTableLayoutPanel1.RowCount = 2;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(739, 62);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 0;
            this.doubleBufferedTableLayoutPanel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseMove);
            this.doubleBufferedTableLayoutPanel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseDown);
            this.doubleBufferedTableLayoutPanel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseUp);
            // 
            // doubleBufferedFlowLayoutPanel1
            // 
            this.doubleBufferedFlowLayoutPanel1.AutoSize = true;
            this.doubleBufferedFlowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.doubleBufferedTableLayoutPanel1.SetColumnSpan(this.doubleBufferedFlowLayoutPanel1, 2);
            this.doubleBufferedFlowLayoutPanel1.Controls.Add(this.doubleBufferedTableLayoutPanel2);
            this.doubleBufferedFlowLayoutPanel1.Controls.Add(this.doubleBufferedTableLayoutPanel3);
            this.doubleBufferedFlowLayoutPanel1.Controls.Add(this.doubleBufferedTableLayoutPanel4);
            this.doubleBufferedFlowLayoutPanel1.Controls.Add(this.doubleBufferedTableLayoutPanel5);
            this.doubleBufferedFlowLayoutPanel1.Location = new System.Drawing.Point(5, 13);
            this.doubleBufferedFlowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.doubleBufferedFlowLayoutPanel1.Name = "doubleBufferedFlowLayoutPanel1";
            this.doubleBufferedFlowLayoutPanel1.Size = new System.Drawing.Size(487, 13);
            this.doubleBufferedFlowLayoutPanel1.TabIndex = 0;
            this.doubleBufferedFlowLayoutPanel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseMove);
            this.doubleBufferedFlowLayoutPanel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseDown);
            this.doubleBufferedFlowLayoutPanel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseUp);
            // 
            // doubleBufferedTableLayoutPanel2
            // 
            this.doubleBufferedTableLayoutPanel2.AutoSize = true;
            this.doubleBufferedTableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.doubleBufferedTableLayoutPanel2.ColumnCount = 2;
            this.doubleBufferedTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel2.Controls.Add(this.productValue, 1, 0);
            this.doubleBufferedTableLayoutPanel2.Controls.Add(this.productHeaderLabel, 0, 0);
            this.doubleBufferedTableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedTableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.doubleBufferedTableLayoutPanel2.Name = "doubleBufferedTableLayoutPanel2";
            this.doubleBufferedTableLayoutPanel2.RowCount = 1;
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel2.Size = new System.Drawing.Size(120, 13);
            this.doubleBufferedTableLayoutPanel2.TabIndex = 0;
            this.doubleBufferedTableLayoutPanel2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseMove);
            this.doubleBufferedTableLayoutPanel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseDown);
            this.doubleBufferedTableLayoutPanel2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseUp);
            // 
            // productValue
            // 
            this.productValue.ApplyDialogStyle = true;
            this.productValue.AutoSize = true;
            this.productValue.ForeColor = System.Drawing.Color.White;
            this.productValue.Location = new System.Drawing.Point(104, 0);
            this.productValue.Margin = new System.Windows.Forms.Padding(0);
            this.productValue.Name = "productValue";
            this.productValue.Size = new System.Drawing.Size(16, 13);
            this.productValue.TabIndex = 0;
            this.productValue.Text = "...";
            this.productValue.UseMnemonic = false;
            this.productValue.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseMove);
            this.productValue.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseDown);
            this.productValue.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseUp);
            // 
            // productHeaderLabel
            // 
            this.productHeaderLabel.ApplyDialogStyle = true;
            this.productHeaderLabel.AutoSize = true;
            this.productHeaderLabel.ForeColor = System.Drawing.Color.White;
            this.productHeaderLabel.Location = new System.Drawing.Point(0, 0);
            this.productHeaderLabel.Margin = new System.Windows.Forms.Padding(0);
            this.productHeaderLabel.Name = "productHeaderLabel";
            this.productHeaderLabel.Size = new System.Drawing.Size(104, 13);
            this.productHeaderLabel.TabIndex = 0;
            this.productHeaderLabel.Text = "productHeaderLabel";
            this.productHeaderLabel.UseMnemonic = false;
            this.productHeaderLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseMove);
            this.productHeaderLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseDown);
            this.productHeaderLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseUp);
            // 
            // doubleBufferedTableLayoutPanel3
            // 
            this.doubleBufferedTableLayoutPanel3.AutoSize = true;
            this.doubleBufferedTableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.doubleBufferedTableLayoutPanel3.ColumnCount = 2;
            this.doubleBufferedTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel3.Controls.Add(this.serialValue, 1, 0);
            this.doubleBufferedTableLayoutPanel3.Controls.Add(this.serialHeaderLabel, 0, 0);
            this.doubleBufferedTableLayoutPanel3.Location = new System.Drawing.Point(120, 0);
            this.doubleBufferedTableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.doubleBufferedTableLayoutPanel3.Name = "doubleBufferedTableLayoutPanel3";
            this.doubleBufferedTableLayoutPanel3.RowCount = 1;
            this.doubleBufferedTableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel3.Size = new System.Drawing.Size(108, 13);
            this.doubleBufferedTableLayoutPanel3.TabIndex = 0;
            this.doubleBufferedTableLayoutPanel3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseMove);
            this.doubleBufferedTableLayoutPanel3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseDown);
            this.doubleBufferedTableLayoutPanel3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseUp);
            // 
            // serialValue
            // 
            this.serialValue.ApplyDialogStyle = true;
            this.serialValue.AutoSize = true;
            this.serialValue.ForeColor = System.Drawing.Color.White;
            this.serialValue.Location = new System.Drawing.Point(92, 0);
            this.serialValue.Margin = new System.Windows.Forms.Padding(0);
            this.serialValue.Name = "serialValue";
            this.serialValue.Size = new System.Drawing.Size(16, 13);
            this.serialValue.TabIndex = 0;
            this.serialValue.Text = "...";
            this.serialValue.UseMnemonic = false;
            this.serialValue.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseMove);
            this.serialValue.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseDown);
            this.serialValue.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseUp);
            // 
            // serialHeaderLabel
            // 
            this.serialHeaderLabel.ApplyDialogStyle = true;
            this.serialHeaderLabel.AutoSize = true;
            this.serialHeaderLabel.ForeColor = System.Drawing.Color.White;
            this.serialHeaderLabel.Location = new System.Drawing.Point(0, 0);
            this.serialHeaderLabel.Margin = new System.Windows.Forms.Padding(0);
            this.serialHeaderLabel.Name = "serialHeaderLabel";
            this.serialHeaderLabel.Size = new System.Drawing.Size(92, 13);
            this.serialHeaderLabel.TabIndex = 0;
            this.serialHeaderLabel.Text = "serialHeaderLabel";
            this.serialHeaderLabel.UseMnemonic = false;
            // 
            // doubleBufferedTableLayoutPanel4
            // 
            this.doubleBufferedTableLayoutPanel4.AutoSize = true;
            this.doubleBufferedTableLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.doubleBufferedTableLayoutPanel4.ColumnCount = 2;
            this.doubleBufferedTableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel4.Controls.Add(this.biosValue, 1, 0);
            this.doubleBufferedTableLayoutPanel4.Controls.Add(this.biosHeaderLabel, 0, 0);
            this.doubleBufferedTableLayoutPanel4.Location = new System.Drawing.Point(228, 0);
            this.doubleBufferedTableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.doubleBufferedTableLayoutPanel4.Name = "doubleBufferedTableLayoutPanel4";
            this.doubleBufferedTableLayoutPanel4.RowCount = 1;
            this.doubleBufferedTableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel4.Size = new System.Drawing.Size(103, 13);
            this.doubleBufferedTableLayoutPanel4.TabIndex = 0;
            this.doubleBufferedTableLayoutPanel4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseMove);
            this.doubleBufferedTableLayoutPanel4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseDown);
            this.doubleBufferedTableLayoutPanel4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseUp);
            // 
            // biosValue
            // 
            this.biosValue.ApplyDialogStyle = true;
            this.biosValue.AutoSize = true;
            this.biosValue.ForeColor = System.Drawing.Color.White;
            this.biosValue.Location = new System.Drawing.Point(87, 0);
            this.biosValue.Margin = new System.Windows.Forms.Padding(0);
            this.biosValue.Name = "biosValue";
            this.biosValue.Size = new System.Drawing.Size(16, 13);
            this.biosValue.TabIndex = 0;
            this.biosValue.Text = "...";
            this.biosValue.UseMnemonic = false;
            this.biosValue.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseMove);
            this.biosValue.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseDown);
            this.biosValue.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseUp);
            // 
            // biosHeaderLabel
            // 
            this.biosHeaderLabel.ApplyDialogStyle = true;
            this.biosHeaderLabel.AutoSize = true;
            this.biosHeaderLabel.ForeColor = System.Drawing.Color.White;
            this.biosHeaderLabel.Location = new System.Drawing.Point(0, 0);
            this.biosHeaderLabel.Margin = new System.Windows.Forms.Padding(0);
            this.biosHeaderLabel.Name = "biosHeaderLabel";
            this.biosHeaderLabel.Size = new System.Drawing.Size(87, 13);
            this.biosHeaderLabel.TabIndex = 0;
            this.biosHeaderLabel.Text = "biosHeaderLabel";
            this.biosHeaderLabel.UseMnemonic = false;
            this.biosHeaderLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseMove);
            this.biosHeaderLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseDown);
            this.biosHeaderLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseUp);
            // 
            // doubleBufferedTableLayoutPanel5
            // 
            this.doubleBufferedTableLayoutPanel5.AutoSize = true;
            this.doubleBufferedTableLayoutPanel5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.doubleBufferedTableLayoutPanel5.ColumnCount = 4;
            this.doubleBufferedTableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel5.Controls.Add(this.warrantyValue, 1, 0);
            this.doubleBufferedTableLayoutPanel5.Controls.Add(this.warrantyHeaderLabel, 0, 0);
            this.doubleBufferedTableLayoutPanel5.Controls.Add(this.warrantyGetOnline, 2, 0);
            this.doubleBufferedTableLayoutPanel5.Controls.Add(this.warrantyUpgrade, 3, 0);
            this.doubleBufferedTableLayoutPanel5.Location = new System.Drawing.Point(331, 0);
            this.doubleBufferedTableLayoutPanel5.Margin = new System.Windows.Forms.Padding(0);
            this.doubleBufferedTableLayoutPanel5.Name = "doubleBufferedTableLayoutPanel5";
            this.doubleBufferedTableLayoutPanel5.RowCount = 1;
            this.doubleBufferedTableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel5.Size = new System.Drawing.Size(156, 13);
            this.doubleBufferedTableLayoutPanel5.TabIndex = 0;
            this.doubleBufferedTableLayoutPanel5.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseMove);
            this.doubleBufferedTableLayoutPanel5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseDown);
            this.doubleBufferedTableLayoutPanel5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseUp);
            // 
            // warrantyValue
            // 
            this.warrantyValue.ApplyDialogStyle = true;
            this.warrantyValue.AutoSize = true;
            this.warrantyValue.ForeColor = System.Drawing.Color.White;
            this.warrantyValue.Location = new System.Drawing.Point(108, 0);
            this.warrantyValue.Margin = new System.Windows.Forms.Padding(0);
            this.warrantyValue.Name = "warrantyValue";
            this.warrantyValue.Size = new System.Drawing.Size(16, 13);
            this.warrantyValue.TabIndex = 0;
            this.warrantyValue.Text = "...";
            this.warrantyValue.UseMnemonic = false;
            this.warrantyValue.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseMove);
            this.warrantyValue.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseDown);
            this.warrantyValue.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseUp);
            // 
            // warrantyHeaderLabel
            // 
            this.warrantyHeaderLabel.ApplyDialogStyle = true;
            this.warrantyHeaderLabel.AutoSize = true;
            this.warrantyHeaderLabel.ForeColor = System.Drawing.Color.White;
            this.warrantyHeaderLabel.Location = new System.Drawing.Point(0, 0);
            this.warrantyHeaderLabel.Margin = new System.Windows.Forms.Padding(0);
            this.warrantyHeaderLabel.Name = "warrantyHeaderLabel";
            this.warrantyHeaderLabel.Size = new System.Drawing.Size(108, 13);
            this.warrantyHeaderLabel.TabIndex = 0;
            this.warrantyHeaderLabel.Text = "warrantyHeaderLabel";
            this.warrantyHeaderLabel.UseMnemonic = false;
            this.warrantyHeaderLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseMove);
            this.warrantyHeaderLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseDown);
            this.warrantyHeaderLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseUp);
            // 
            // warrantyGetOnline
            // 
            this.warrantyGetOnline.Action = null;
            this.warrantyGetOnline.ApplyDialogStyle = true;
            this.warrantyGetOnline.AutoSize = true;
            this.warrantyGetOnline.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.warrantyGetOnline.Location = new System.Drawing.Point(124, 0);
            this.warrantyGetOnline.Margin = new System.Windows.Forms.Padding(0);
            this.warrantyGetOnline.Name = "warrantyGetOnline";
            this.warrantyGetOnline.Size = new System.Drawing.Size(16, 13);
            this.warrantyGetOnline.TabIndex = 1;
            this.warrantyGetOnline.TabStop = true;
            this.warrantyGetOnline.Text = "...";
            this.warrantyGetOnline.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.warrantyGetOnline_LinkClicked);
            // 
            // warrantyUpgrade
            // 
            this.warrantyUpgrade.Action = null;
            this.warrantyUpgrade.ApplyDialogStyle = true;
            this.warrantyUpgrade.AutoSize = true;
            this.warrantyUpgrade.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.warrantyUpgrade.Location = new System.Drawing.Point(140, 0);
            this.warrantyUpgrade.Margin = new System.Windows.Forms.Padding(0);
            this.warrantyUpgrade.Name = "warrantyUpgrade";
            this.warrantyUpgrade.Size = new System.Drawing.Size(16, 13);
            this.warrantyUpgrade.TabIndex = 2;
            this.warrantyUpgrade.TabStop = true;
            this.warrantyUpgrade.Text = "...";
            this.warrantyUpgrade.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.warrantyUpgrade_LinkClicked);
            // 
            // productNameLabel
            // 
            this.productNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.productNameLabel.ApplyDialogStyle = true;
            this.productNameLabel.AutoSize = true;
            this.productNameLabel.BackColor = System.Drawing.Color.Transparent;
            this.productNameLabel.ForeColor = System.Drawing.Color.White;
            this.productNameLabel.Location = new System.Drawing.Point(5, 0);
            this.productNameLabel.Margin = new System.Windows.Forms.Padding(0);
            this.productNameLabel.Name = "productNameLabel";
            this.productNameLabel.Size = new System.Drawing.Size(97, 13);
            this.productNameLabel.TabIndex = 0;
            this.productNameLabel.Text = "productNameLabel";
            this.productNameLabel.UseMnemonic = false;
            this.productNameLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseMove);
            this.productNameLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseDown);
            this.productNameLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseUp);
            // 
            // poweredByMeldanixLabel
            // 
            this.poweredByMeldanixLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.poweredByMeldanixLabel.ApplyDialogStyle = true;
            this.poweredByMeldanixLabel.AutoSize = true;
            this.poweredByMeldanixLabel.ForeColor = System.Drawing.Color.White;
            this.poweredByMeldanixLabel.Location = new System.Drawing.Point(102, 0);
            this.poweredByMeldanixLabel.Margin = new System.Windows.Forms.Padding(0);
            this.poweredByMeldanixLabel.Name = "poweredByMeldanixLabel";
            this.poweredByMeldanixLabel.Size = new System.Drawing.Size(105, 13);
            this.poweredByMeldanixLabel.TabIndex = 0;
            this.poweredByMeldanixLabel.Text = "poweredByMeldanixLabel";
            this.poweredByMeldanixLabel.UseMnemonic = false;
            this.poweredByMeldanixLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseMove);
            this.poweredByMeldanixLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseDown);
            this.poweredByMeldanixLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseUp);
            // 
            // doubleBufferedTableLayoutPanel6
            // 
            this.doubleBufferedTableLayoutPanel6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.doubleBufferedTableLayoutPanel6.AutoSize = true;
            this.doubleBufferedTableLayoutPanel6.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.doubleBufferedTableLayoutPanel6.ColumnCount = 2;
            this.doubleBufferedTableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel6.Controls.Add(this.settingsLink, 0, 0);
            this.doubleBufferedTableLayoutPanel6.Controls.Add(this.helpPictureBox, 1, 0);
            this.doubleBufferedTableLayoutPanel6.Location = new System.Drawing.Point(634, 0);
            this.doubleBufferedTableLayoutPanel6.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.doubleBufferedTableLayoutPanel6.Name = "doubleBufferedTableLayoutPanel6";
            this.doubleBufferedTableLayoutPanel6.RowCount = 1;
            this.doubleBufferedTableLayoutPanel1.SetRowSpan(this.doubleBufferedTableLayoutPanel6, 2);
            this.doubleBufferedTableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel6.Size = new System.Drawing.Size(105, 42);
            this.doubleBufferedTableLayoutPanel6.TabIndex = 0;
            this.doubleBufferedTableLayoutPanel6.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseMove);
            this.doubleBufferedTableLayoutPanel6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseDown);
            this.doubleBufferedTableLayoutPanel6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseUp);
            // 
            // settingsLink
            // 
            this.settingsLink.Action = null;
            this.settingsLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.settingsLink.ApplyDialogStyle = true;
            this.settingsLink.AutoSize = true;
            this.settingsLink.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.settingsLink.Location = new System.Drawing.Point(0, 29);
            this.settingsLink.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.settingsLink.Name = "settingsLink";
            this.settingsLink.Size = new System.Drawing.Size(63, 13);
            this.settingsLink.TabIndex = 3;
            this.settingsLink.TabStop = true;
            this.settingsLink.Text = "settingsLink";
            this.settingsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.settingsLink_LinkClicked);
            // 
            // helpPictureBox
            // 
            this.helpPictureBox.AnimationInterval = 25;
            this.helpPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.helpPictureBox.CurrentStep = 0;
            this.helpPictureBox.Image = null;
            this.helpPictureBox.Location = new System.Drawing.Point(63, 0);
            this.helpPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.helpPictureBox.Name = "helpPictureBox";
            this.helpPictureBox.PercentageFinal = 100D;
            this.helpPictureBox.PercentageInitial = 100D;
            this.helpPictureBox.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.TOP_RIGHT;
            this.helpPictureBox.Size = new System.Drawing.Size(42, 42);
            this.helpPictureBox.TabIndex = 4;
            this.helpPictureBox.Text = "help";
            this.helpPictureBox.TimeToFinishAnimation = 0.2;
            this.helpPictureBox.ToolTipText = "";
            this.helpPictureBox.MouseLeave += new System.EventHandler(this.helpPictureBox_MouseLeave);
            this.helpPictureBox.Click += new System.EventHandler(this.helpPictureBox_Click);
            this.helpPictureBox.GotFocus += new System.EventHandler(this.helpPictureBox_GotFocus);
            this.helpPictureBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.helpPictureBox_KeyUp);
            this.helpPictureBox.LostFocus += new System.EventHandler(this.helpPictureBox_LostFocus);
            this.helpPictureBox.MouseEnter += new System.EventHandler(this.helpPictureBox_MouseEnter);
            // 
            // JaldalixLiteHeader
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.doubleBufferedTableLayoutPanel1);
            this.Name = "JaldalixLiteHeader";
            this.Size = new System.Drawing.Size(739, 62);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Move_OnMouseUp);
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel1.PerformLayout();
            this.doubleBufferedFlowLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedFlowLayoutPanel1.PerformLayout();
            this.doubleBufferedTableLayoutPanel2.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel2.PerformLayout();
            this.doubleBufferedTableLayoutPanel3.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel3.PerformLayout();
            this.doubleBufferedTableLayoutPanel4.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel4.PerformLayout();
            this.doubleBufferedTableLayoutPanel5.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel5.PerformLayout();
            this.doubleBufferedTableLayoutPanel6.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel6.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
