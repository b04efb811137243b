/*
 * A strip of five pillar buttons for page navigation. The constructor gives each button its
 * images, a localized caption and a page action. A click or the Return key runs that action
 * through the action manager. Selecting a button grows it and shrinks the others. Enumeration
 * events then hook up the dynamic state: scriptlet category results set each button's colored
 * badge, a non-laptop chassis swaps the health images, and a critical-panel notification toggles a
 * red alert on the home button. The panel's height decides whether buttons use small mode and
 * whether a gradient backdrop is painted.
 */
namespace meldanix.views.panels.lttlite
{
    using appupdatercommon.utilities;
    using meldanix.controllers;
    using meldanix.controllers.actions.pagenav;
    using meldanix.helpers.externalinterfaces;
    using meldanix.interfaces;
    using PreStartEnumerationHandler = meldanix.interfaces.PreStartEnumerationHandler;
    using meldanix.models.alerts;
    using meldanix.models.messages;
    using meldanix.models.properties;
    using meldanix.models.scriptlet;
    using meldanix.models.scriptlet.loader;
    using meldanix.views.custom.controls;
    using meldanix.views.helpers;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// Hosts the buttons in a five-column table built by InitializeComponent and reports each
    /// button to the base ElementPanel through DerivedAddElementInfos.
    /// </summary>
    public class JaldalixLiteLinkPanel : ElementPanel
    {
        private IContainer components;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private JaldalixPillarButton systemHealthPictureBox;
        private JaldalixPillarButton securityPictureBox;
        private JaldalixPillarButton ubtPictureBox;
        private JaldalixPillarButton diagnosticsPictureBox;
        private JaldalixPillarButton evritraSupportPictureBox;
        /// <summary>
        /// Holds the five buttons in the order the constructor adds them: health, security, home,
        /// diagnostics, news. The shrink, resize and element-info loops walk this list, so a button
        /// left out of it never shrinks, never changes size mode and is never reported.
        /// </summary>
        private List<JaldalixPillarButton> allButtons = new List<JaldalixPillarButton>();
        /// <summary>
        /// Static, so it is shared by every instance of this panel. The deferred startup calls in
        /// ButtonClicked and hPictureBox_KeyUp run once per process, on the first activation from
        /// any instance.
        /// </summary>
        private static bool veryFirstButtonClick = true;

        public JaldalixLiteLinkPanel()
        {
            // Must come first because the button fields are created there. The assignments below
            // replace the null images, null actions and placeholder captions the designer sets.
            this.InitializeComponent();
            // Replaces the SystemColors.Control back color that InitializeComponent assigns.
            this.BackColor = Color.Transparent;
            this.systemHealthPictureBox.Image = ImageManagerFactory.GetImage("jaldalix\\notebook_system_health");
            this.systemHealthPictureBox.SelectedImage = ImageManagerFactory.GetImage("jaldalix\\notebook_system_health_selected");
            this.systemHealthPictureBox.SmallButtonImage = ImageManagerFactory.GetImage("jaldalix\\system_health_notebook_small");
            this.systemHealthPictureBox.Text = MeldanixLocalization.GetString("Homebutton.systemhealth.title");
            this.systemHealthPictureBox.Action = new ShowSystemHealthPage();
            this.systemHealthPictureBox.Click += new EventHandler(this.ButtonClicked);
            // Buttons start with an Indeterminate badge until a category result arrives through
            // UpdateButtonImage. The home button gets no badge here and keeps None from the
            // designer.
            this.systemHealthPictureBox.CurrentBadge = JaldalixPillarButton.BadgeType.Indeterminate;
            this.systemHealthPictureBox.KeyUp += new KeyEventHandler(this.hPictureBox_KeyUp);
            this.allButtons.Add(this.systemHealthPictureBox);
            this.securityPictureBox.Image = ImageManagerFactory.GetImage("jaldalix\\security_networking");
            this.securityPictureBox.SelectedImage = ImageManagerFactory.GetImage("jaldalix\\security_networking_selected");
            this.securityPictureBox.SmallButtonImage = ImageManagerFactory.GetImage("jaldalix\\security_networking_small");
            this.securityPictureBox.Text = MeldanixLocalization.GetString("Homebutton.systemsecurity.title");
            this.securityPictureBox.Action = new ShowSystemSecurityPage();
            this.securityPictureBox.Click += new EventHandler(this.ButtonClicked);
            this.securityPictureBox.CurrentBadge = JaldalixPillarButton.BadgeType.Indeterminate;
            this.securityPictureBox.KeyUp += new KeyEventHandler(this.hPictureBox_KeyUp);
            this.allButtons.Add(this.securityPictureBox);
            // The home button is the only one given an AlertImage, because it is the only button
            // whose IsAlert flag SetButtonAlert toggles.
            this.ubtPictureBox.Image = ImageManagerFactory.GetImage("jaldalix\\evritra_value");
            this.ubtPictureBox.SelectedImage = ImageManagerFactory.GetImage("jaldalix\\evritra_value_selected");
            this.ubtPictureBox.SmallButtonImage = ImageManagerFactory.GetImage("jaldalix\\evritra_value_small");
            this.ubtPictureBox.AlertImage = ImageManagerFactory.GetImage("jaldalix\\evritra_value_alert");
            this.ubtPictureBox.Text = MeldanixLocalization.GetString("Homebutton.home.title");
            this.ubtPictureBox.Action = new ShowHomePage();
            this.ubtPictureBox.Click += new EventHandler(this.ButtonClicked);
            this.ubtPictureBox.KeyUp += new KeyEventHandler(this.hPictureBox_KeyUp);
            this.allButtons.Add(this.ubtPictureBox);
            this.diagnosticsPictureBox.Image = ImageManagerFactory.GetImage("jaldalix\\diagnostics");
            this.diagnosticsPictureBox.SelectedImage = ImageManagerFactory.GetImage("jaldalix\\diagnostics_selected");
            this.diagnosticsPictureBox.SmallButtonImage = ImageManagerFactory.GetImage("jaldalix\\diagnostics_small");
            this.diagnosticsPictureBox.Text = MeldanixLocalization.GetString("Homebutton.diagntools.title");
            this.diagnosticsPictureBox.Action = new ShowDiagnosticPage();
            this.diagnosticsPictureBox.Click += new EventHandler(this.ButtonClicked);
            this.diagnosticsPictureBox.CurrentBadge = JaldalixPillarButton.BadgeType.Indeterminate;
            this.diagnosticsPictureBox.KeyUp += new KeyEventHandler(this.hPictureBox_KeyUp);
            this.allButtons.Add(this.diagnosticsPictureBox);
            this.evritraSupportPictureBox.Image = ImageManagerFactory.GetImage("jaldalix\\news_information");
            this.evritraSupportPictureBox.SelectedImage = ImageManagerFactory.GetImage("jaldalix\\news_information_selected");
            this.evritraSupportPictureBox.SmallButtonImage = ImageManagerFactory.GetImage("jaldalix\\news_information_small");
            this.evritraSupportPictureBox.Text = MeldanixLocalization.GetString("Homebutton.newsinformation.title");
            this.evritraSupportPictureBox.Action = new ShowNewsInformationPage();
            this.evritraSupportPictureBox.Click += new EventHandler(this.ButtonClicked);
            this.evritraSupportPictureBox.CurrentBadge = JaldalixPillarButton.BadgeType.Indeterminate;
            this.evritraSupportPictureBox.KeyUp += new KeyEventHandler(this.hPictureBox_KeyUp);
            this.allButtons.Add(this.evritraSupportPictureBox);
            // When any button raises ShrinkAllButMe, every other button shrinks and is deselected.
            foreach (JaldalixPillarButton button in this.allButtons)
            {
                button.ShrinkAllButMe += new JaldalixPillarButton.ShrinkAllButMeDelegate(this.ShrinkAllButMeListener);
            }
            // Runs only after allButtons is filled, because ShrinkAllButMeListener iterates that
            // list to shrink the buttons that were not chosen.
            this.SetStartupButton();
            // Starts the category result manager now. The per-category color callbacks are
            // registered later, in EnumerationManager_OnPreStartEnumeration.
            AlertsCache.Instance.mgrScriptCategoryResults.KickStart();
            MainController.Instance.ActionManager.OnPageActionExecuted += new EventHandler<PageActionExecutedEvtArgs>(this.ActionManager_OnPageActionExecuted);
            MainController.Instance.EnumerationManager.OnPreStartEnumeration += new PreStartEnumerationHandler(this.EnumerationManager_OnPreStartEnumeration);
            MainController.Instance.EnumerationManager.OnEnumerationFinished += new EnumerationFinishedHandler(this.EnumerationManager_OnEnumerationFinished);
            base.ElementInfoProviderInitOnPaintEvent(this);
            // Records the moment the panel's Load event fires, for startup timing.
            base.Load += delegate (object a, EventArgs b) {
                double time = StopWatchLogger.Clock();
                StopWatchLogger.NoteClock(StopWatchLogger.noteLinkPanelLoaded, time);
            };
        }

        /// <summary>
        /// Keyboard counterpart of ButtonClicked; only the Return key acts. The sender is cast to
        /// ISingleActionContainer, so the handler is valid only on controls that implement it, like
        /// the pillar buttons.
        /// </summary>
        private void hPictureBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (veryFirstButtonClick)
                {
                    MainController.Instance.StartDeferred();
                    MainController.Instance.PostUILaunchProcesses();
                    veryFirstButtonClick = false;
                }
                MainController.Instance.ActionManager.Execute(((ISingleActionContainer) sender).Action);
            }
        }

        /// <summary>
        /// Choosing the start page follows a precedence order. The "lttstartingpage" command-line
        /// option beats the STARTUP_PAGE setting. If both are empty, the page is "home" when the
        /// enabled-buttons setting is null or contains "home", and otherwise the first
        /// comma-separated entry. Example: no startup page and enabled buttons
        /// "security,diagntools" gives "security", so the security button is selected.
        /// </summary>
        private void SetStartupButton()
        {
            string startPage = AppSetting.STARTUP_PAGE.StringValue;
            // A null enabled-buttons setting counts as the home button being enabled. The test
            // uses Contains, which is a substring match, not a match on a whole list entry.
            bool homeIcon = (AppSetting.LINKPANEL_ENABLED_BUTTONS.StringValue == null) || AppSetting.LINKPANEL_ENABLED_BUTTONS.StringValue.Contains("home");
            CommandLineOption lttstartingpage = MainController.Instance.CommandLineManager.GetGivenOptionFromString("lttstartingpage");
            if (lttstartingpage != null)
            {
                startPage = lttstartingpage.Argument;
            }
            if (string.IsNullOrEmpty(startPage))
            {
                if (homeIcon)
                {
                    startPage = "home";
                }
                else
                {
                    // The first entry is taken exactly as written and compared exactly below, so
                    // surrounding spaces stop it from matching any name.
                    startPage = AppSetting.LINKPANEL_ENABLED_BUTTONS.StringValue.Split(new char[] { ',' })[0];
                }
            }
            // Names are compared exactly and are case-sensitive. Any other value, including "home"
            // or an unrecognized name, falls through to the final branch and selects the home
            // button.
            if (startPage == "newsandinformation")
            {
                this.evritraSupportPictureBox.Selected = true;
                this.evritraSupportPictureBox.StartGrow();
                this.ShrinkAllButMeListener(this.evritraSupportPictureBox);
            }
            else if (startPage == "diagntools")
            {
                this.diagnosticsPictureBox.Selected = true;
                this.diagnosticsPictureBox.StartGrow();
                this.ShrinkAllButMeListener(this.diagnosticsPictureBox);
            }
            else if (startPage == "security")
            {
                this.securityPictureBox.Selected = true;
                this.securityPictureBox.StartGrow();
                this.ShrinkAllButMeListener(this.securityPictureBox);
            }
            else if (startPage == "health")
            {
                this.systemHealthPictureBox.Selected = true;
                this.systemHealthPictureBox.StartGrow();
                this.ShrinkAllButMeListener(this.systemHealthPictureBox);
            }
            else
            {
                this.ubtPictureBox.Selected = true;
                this.ubtPictureBox.StartGrow();
                this.ShrinkAllButMeListener(this.ubtPictureBox);
            }
        }

        /// <summary>
        /// Runs when enumeration is about to start. It re-enables the panel, loads three scriptlet
        /// categories with callbacks that return null, and registers color callbacks for four
        /// categories. Diagnostics has its callback registered here but its category is only loaded
        /// in EnumerationManager_OnEnumerationFinished.
        /// </summary>
        private void EnumerationManager_OnPreStartEnumeration(object source, EventArgs args)
        {
            base.Enabled = true;
            MainController.Instance.ScriptletLoader.LoadCategory(Category.HealthActionItem, arg => null);
            MainController.Instance.ScriptletLoader.LoadCategory(Category.SecurityActionItem, arg => null);
            MainController.Instance.ScriptletLoader.LoadCategory(Category.NewsAndInformation, arg => null);
            AlertsCache.Instance.mgrScriptCategoryResults.RegisterScriptletChangeForCategory(Category.HealthActionItem, delegate (ScriptletCategoryResultManager.ScriptletCategoryColor color) {
                this.UpdateButtonImage(this.systemHealthPictureBox, color);
            });
            AlertsCache.Instance.mgrScriptCategoryResults.RegisterScriptletChangeForCategory(Category.SecurityActionItem, delegate (ScriptletCategoryResultManager.ScriptletCategoryColor color) {
                this.UpdateButtonImage(this.securityPictureBox, color);
            });
            AlertsCache.Instance.mgrScriptCategoryResults.RegisterScriptletChangeForCategory(Category.NewsAndInformation, delegate (ScriptletCategoryResultManager.ScriptletCategoryColor color) {
                this.UpdateButtonImage(this.evritraSupportPictureBox, color);
            });
            AlertsCache.Instance.mgrScriptCategoryResults.RegisterScriptletChangeForCategory(Category.Diagnostics, delegate (ScriptletCategoryResultManager.ScriptletCategoryColor color) {
                this.UpdateButtonImage(this.diagnosticsPictureBox, color);
            });
            StopWatchLogger.NoteClock("Link panel OnPreStartEnumeration exited", StopWatchLogger.Clock());
        }

        /// <summary>
        /// Swaps to the desktop health images only when the chassis property is found and its value
        /// is not "Laptop". A missing property keeps the notebook images. The swap is posted to the
        /// UI thread with BeginInvoke.
        /// </summary>
        private void EnumerationManager_OnEnumerationFinished(object source, EnumerationFinishedEventArgs args)
        {
            asapi.DeviceProperty property = asapi.asapicsharp.findDeviceProperty(asapi.DeviceCapability.Chassis(), "ChassisType");
            if ((property != null) && (property.value().toString() != "Laptop"))
            {
                MainController.Instance.BeginInvoke(delegate (object[] arg) {
                    this.systemHealthPictureBox.Image = ImageManagerFactory.GetImage("jaldalix\\desktop_system_health");
                    this.systemHealthPictureBox.SelectedImage = ImageManagerFactory.GetImage("jaldalix\\desktop_system_health_selected");
                    this.systemHealthPictureBox.SmallButtonImage = ImageManagerFactory.GetImage("jaldalix\\system_health_desktop_small");
                }, new object[1]);
            }
            // Diagnostics is loaded after enumeration finishes, unlike the three categories loaded
            // at pre-start.
            MainController.Instance.ScriptletLoader.LoadCategory(Category.Diagnostics, arg => null);
            // Registers two callbacks: one raises the red alert on the home button and one clears
            // it. Each runs on the UI thread through MainController.Invoke.
            HomePageMessage.RegisterCriticalPanelNotification(() => MainController.Instance.Invoke(() => this.SetButtonAlert(this.ubtPictureBox, true)), () => MainController.Instance.Invoke(() => this.SetButtonAlert(this.ubtPictureBox, false)));
            StopWatchLogger.NoteClock("Link panel OnEnumerationFinished exited", StopWatchLogger.Clock());
        }

        /// <summary>
        /// Maps a category color to the badge of the same name, one to one. Any color value not
        /// listed here clears the badge to None.
        /// </summary>
        private void UpdateButtonImage(JaldalixPillarButton button, ScriptletCategoryResultManager.ScriptletCategoryColor color)
        {
            switch (color)
            {
                case ScriptletCategoryResultManager.ScriptletCategoryColor.green:
                    button.CurrentBadge = JaldalixPillarButton.BadgeType.Green;
                    break;

                case ScriptletCategoryResultManager.ScriptletCategoryColor.gray:
                    button.CurrentBadge = JaldalixPillarButton.BadgeType.Gray;
                    break;

                case ScriptletCategoryResultManager.ScriptletCategoryColor.red:
                    button.CurrentBadge = JaldalixPillarButton.BadgeType.Red;
                    break;

                case ScriptletCategoryResultManager.ScriptletCategoryColor.yellow:
                    button.CurrentBadge = JaldalixPillarButton.BadgeType.Yellow;
                    break;

                case ScriptletCategoryResultManager.ScriptletCategoryColor.blue:
                    button.CurrentBadge = JaldalixPillarButton.BadgeType.Blue;
                    break;

                case ScriptletCategoryResultManager.ScriptletCategoryColor.indeterminate:
                    button.CurrentBadge = JaldalixPillarButton.BadgeType.Indeterminate;
                    break;

                default:
                    button.CurrentBadge = JaldalixPillarButton.BadgeType.None;
                    break;
            }
        }

        /// <summary>
        /// Disables the whole panel while an executed page action reports that it needs disabling
        /// to run tests. The panel is enabled again by the next action that does not, or by the
        /// pre-start enumeration handler.
        /// </summary>
        private void ActionManager_OnPageActionExecuted(object sender, PageActionExecutedEvtArgs e)
        {
            base.Enabled = !e.PageAction.RequiresDisablingToRunTests();
        }

        /// <summary>
        /// The first activation, by click or Return, triggers the deferred startup and post-launch
        /// processes before the button's action runs. Later activations only run the action.
        /// </summary>
        private void ButtonClicked(object sender, EventArgs e)
        {
            if (veryFirstButtonClick)
            {
                MainController.Instance.StartDeferred();
                MainController.Instance.PostUILaunchProcesses();
                veryFirstButtonClick = false;
            }
            MainController.Instance.ActionManager.Execute(((ISingleActionContainer) sender).Action);
        }

        /// <summary>
        /// Compares by reference and skips the source, so the caller must select and grow the
        /// chosen button itself, as SetStartupButton and SetCurrentButton do. Passing an object
        /// that is not in allButtons shrinks and deselects all five.
        /// </summary>
        private void ShrinkAllButMeListener(object source)
        {
            foreach (JaldalixPillarButton button in this.allButtons)
            {
                if (button != source)
                {
                    button.StartShrink();
                    button.Selected = false;
                }
            }
        }

        /// <summary>
        /// Below 140 pixels of height every button switches to small mode. OnPaint uses the same
        /// threshold, so the backdrop is drawn only when the buttons are full size. The designer
        /// height of 184 starts in full mode.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            foreach (JaldalixPillarButton button in this.allButtons)
            {
                button.SmallButtonMode = base.Height < 140;
            }
        }

        /// <summary>
        /// Adds one UI element info per button, in allButtons order.
        /// </summary>
        public override void DerivedAddElementInfos()
        {
            foreach (JaldalixPillarButton button in this.allButtons)
            {
                base.elementContainer.AddElementInfo(GAPIProviderHelper.CreateUIElementInfo(button));
            }
        }

        /// <summary>
        /// If reading the draw-horizon setting throws, the exception is swallowed and the backdrop
        /// is not drawn, the same as a false value.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            bool draw = false;
            try
            {
                draw = AppSetting.DRAW_HORIZON_ON_BUTTON_LINKPANEL.BoolValue;
            }
            catch
            {
            }
            if (draw && (base.Height >= 140))
            {
                Graphics g = e.Graphics;
                Rectangle rect = base.ClientRectangle;
                // The ellipse is twice the panel's width and centered on it. For an 800-pixel-wide
                // client area at X 0: X becomes -400, the width becomes 1600, and the ellipse is
                // 400 high starting at Y 25. The path gradient then fades from light gray at the
                // center to black at the rim.
                rect.Height = 400;
                rect.Y = 25;
                rect.X -= rect.Width / 2;
                rect.Width *= 2;
                GraphicsPath path = new GraphicsPath();
                path.AddEllipse(rect);
                PathGradientBrush pgb = new PathGradientBrush(path) {
                    SurroundColors = new Color[] { Color.Black },
                    CenterColor = Color.FromArgb(0xdd, 0xdd, 0xdd)
                };
                // Fills the whole client area, so any part outside the ellipse takes no color from
                // this brush.
                g.FillRectangle(pgb, base.ClientRectangle);
                rect = base.ClientRectangle;
                // A second band, 60 pixels high at Y 100, is drawn over the first with a vertical
                // (90 degree) gradient from dark gray to black.
                rect.Height = 60;
                rect.Y = 100;
                g.FillRectangle(new LinearGradientBrush(rect, Color.FromArgb(0x33, 0x33, 0x33), Color.Black, 90f), rect);
            }
        }

        /// <summary>
        /// Raising an alert forces a red badge. Clearing it sets the badge to None rather than
        /// restoring an earlier color.
        /// </summary>
        private void SetButtonAlert(JaldalixPillarButton button, bool isAlert)
        {
            button.IsAlert = isAlert;
            if (isAlert)
            {
                button.CurrentBadge = JaldalixPillarButton.BadgeType.Red;
            }
            else
            {
                button.CurrentBadge = JaldalixPillarButton.BadgeType.None;
            }
        }

        /// <summary>
        /// Public way to select a button by name. Unlike SetStartupButton, it accepts "home"
        /// explicitly and does nothing for a null or unrecognized name, so the current selection
        /// stays unchanged.
        /// </summary>
        public void SetCurrentButton(string buttonName)
        {
            JaldalixPillarButton button = null;
            if (buttonName != null)
            {
                if (!(buttonName == "newsandinformation"))
                {
                    if (!(buttonName == "diagntools"))
                    {
                        if (!(buttonName == "security"))
                        {
                            if (!(buttonName == "health"))
                            {
                                if (buttonName == "home")
                                {
                                    button = this.ubtPictureBox;
                                }
                            }
                            else
                            {
                                button = this.systemHealthPictureBox;
                            }
                        }
                        else
                        {
                            button = this.securityPictureBox;
                        }
                    }
                    else
                    {
                        button = this.diagnosticsPictureBox;
                    }
                }
                else
                {
                    button = this.evritraSupportPictureBox;
                }
            }
            if (button != null)
            {
                button.Selected = true;
                button.StartGrow();
                this.ShrinkAllButMeListener(button);
            }
        }

        /// <summary>
        /// Releases the designer's component container only when called from Dispose, not from a
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a one-row table of five 20 percent columns holding, left to right, health,
        /// security, home, diagnostics and news. Each button is 160 by 160 on an 800 by 184 panel.
        /// Images, actions and captions are left null or as placeholders for the constructor to
        /// fill.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.doubleBufferedTableLayoutPanel1 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(components);
            this.systemHealthPictureBox = new JaldalixPillarButton();
            this.securityPictureBox = new JaldalixPillarButton();
            this.ubtPictureBox = new JaldalixPillarButton();
            this.diagnosticsPictureBox = new JaldalixPillarButton();
            this.evritraSupportPictureBox = new JaldalixPillarButton();
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 5;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.systemHealthPictureBox, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.securityPictureBox, 1, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.ubtPictureBox, 2, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.diagnosticsPictureBox, 3, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.evritraSupportPictureBox, 4, 0);
            this.doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 1;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(800, 184);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 0;
            // 
            // systemHealthPictureBox
            // 
            this.systemHealthPictureBox.Action = null;
            this.systemHealthPictureBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.systemHealthPictureBox.AnimationInterval = 25;
            this.systemHealthPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.systemHealthPictureBox.BadgeText = null;
            this.systemHealthPictureBox.CurrentBadge = JaldalixPillarButton.BadgeType.None;
            this.systemHealthPictureBox.CurrentStep = 0;
            this.systemHealthPictureBox.Image = null;
            this.systemHealthPictureBox.Location = new System.Drawing.Point(0, 12);
            this.systemHealthPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.systemHealthPictureBox.Name = "systemHealthPictureBox";
            this.systemHealthPictureBox.PercentageFinal = 100D;
            this.systemHealthPictureBox.PercentageInitial = 80D;
            this.systemHealthPictureBox.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_CENTER;
            this.systemHealthPictureBox.Selected = false;
            this.systemHealthPictureBox.SelectedImage = null;
            this.systemHealthPictureBox.Size = new System.Drawing.Size(160, 160);
            this.systemHealthPictureBox.SmallButtonImage = null;
            this.systemHealthPictureBox.SmallButtonMode = false;
            this.systemHealthPictureBox.TabIndex = 0;
            this.systemHealthPictureBox.Text = "dynamicPictureBox1";
            this.systemHealthPictureBox.TimeToFinishAnimation = 0.1D;
            this.systemHealthPictureBox.ToolTipText = "";
            // 
            // securityPictureBox
            // 
            this.securityPictureBox.Action = null;
            this.securityPictureBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.securityPictureBox.AnimationInterval = 25;
            this.securityPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.securityPictureBox.BadgeText = null;
            this.securityPictureBox.CurrentBadge = JaldalixPillarButton.BadgeType.None;
            this.securityPictureBox.CurrentStep = 0;
            this.securityPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.securityPictureBox.Image = null;
            this.securityPictureBox.Location = new System.Drawing.Point(160, 12);
            this.securityPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.securityPictureBox.Name = "securityPictureBox";
            this.securityPictureBox.PercentageFinal = 100D;
            this.securityPictureBox.PercentageInitial = 80D;
            this.securityPictureBox.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_CENTER;
            this.securityPictureBox.Selected = false;
            this.securityPictureBox.SelectedImage = null;
            this.securityPictureBox.Size = new System.Drawing.Size(160, 160);
            this.securityPictureBox.SmallButtonImage = null;
            this.securityPictureBox.SmallButtonMode = false;
            this.securityPictureBox.TabIndex = 1;
            this.securityPictureBox.Text = "dynamicPictureBox2";
            this.securityPictureBox.TimeToFinishAnimation = 0.1D;
            this.securityPictureBox.ToolTipText = "";
            // 
            // ubtPictureBox
            // 
            this.ubtPictureBox.Action = null;
            this.ubtPictureBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ubtPictureBox.AnimationInterval = 25;
            this.ubtPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.ubtPictureBox.BadgeText = null;
            this.ubtPictureBox.CurrentBadge = JaldalixPillarButton.BadgeType.None;
            this.ubtPictureBox.CurrentStep = 0;
            this.ubtPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ubtPictureBox.Image = null;
            this.ubtPictureBox.Location = new System.Drawing.Point(320, 12);
            this.ubtPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.ubtPictureBox.Name = "ubtPictureBox";
            this.ubtPictureBox.PercentageFinal = 100D;
            this.ubtPictureBox.PercentageInitial = 80D;
            this.ubtPictureBox.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_CENTER;
            this.ubtPictureBox.Selected = false;
            this.ubtPictureBox.SelectedImage = null;
            this.ubtPictureBox.Size = new System.Drawing.Size(160, 160);
            this.ubtPictureBox.SmallButtonImage = null;
            this.ubtPictureBox.SmallButtonMode = false;
            this.ubtPictureBox.TabIndex = 2;
            this.ubtPictureBox.Text = "dynamicPictureBox3";
            this.ubtPictureBox.TimeToFinishAnimation = 0.1D;
            this.ubtPictureBox.ToolTipText = "";
            // 
            // diagnosticsPictureBox
            // 
            this.diagnosticsPictureBox.Action = null;
            this.diagnosticsPictureBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.diagnosticsPictureBox.AnimationInterval = 25;
            this.diagnosticsPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.diagnosticsPictureBox.BadgeText = null;
            this.diagnosticsPictureBox.CurrentBadge = JaldalixPillarButton.BadgeType.None;
            this.diagnosticsPictureBox.CurrentStep = 0;
            this.diagnosticsPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.diagnosticsPictureBox.Image = null;
            this.diagnosticsPictureBox.Location = new System.Drawing.Point(480, 12);
            this.diagnosticsPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.diagnosticsPictureBox.Name = "diagnosticsPictureBox";
            this.diagnosticsPictureBox.PercentageFinal = 100D;
            this.diagnosticsPictureBox.PercentageInitial = 80D;
            this.diagnosticsPictureBox.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_CENTER;
            this.diagnosticsPictureBox.Selected = false;
            this.diagnosticsPictureBox.SelectedImage = null;
            this.diagnosticsPictureBox.Size = new System.Drawing.Size(160, 160);
            this.diagnosticsPictureBox.SmallButtonImage = null;
            this.diagnosticsPictureBox.SmallButtonMode = false;
            this.diagnosticsPictureBox.TabIndex = 3;
            this.diagnosticsPictureBox.Text = "dynamicPictureBox4";
            this.diagnosticsPictureBox.TimeToFinishAnimation = 0.1D;
            this.diagnosticsPictureBox.ToolTipText = "";
            // 
            // evritraSupportPictureBox
            // 
            this.evritraSupportPictureBox.Action = null;
            this.evritraSupportPictureBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.evritraSupportPictureBox.AnimationInterval = 25;
            this.evritraSupportPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.evritraSupportPictureBox.BadgeText = null;
            this.evritraSupportPictureBox.CurrentBadge = JaldalixPillarButton.BadgeType.None;
            this.evritraSupportPictureBox.CurrentStep = 0;
            this.evritraSupportPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.evritraSupportPictureBox.Image = null;
            this.evritraSupportPictureBox.Location = new System.Drawing.Point(640, 12);
            this.evritraSupportPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.evritraSupportPictureBox.Name = "evritraSupportPictureBox";
            this.evritraSupportPictureBox.PercentageFinal = 100D;
            this.evritraSupportPictureBox.PercentageInitial = 80D;
            this.evritraSupportPictureBox.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_CENTER;
            this.evritraSupportPictureBox.Selected = false;
            this.evritraSupportPictureBox.SelectedImage = null;
            this.evritraSupportPictureBox.Size = new System.Drawing.Size(160, 160);
            this.evritraSupportPictureBox.SmallButtonImage = null;
            this.evritraSupportPictureBox.SmallButtonMode = false;
            this.evritraSupportPictureBox.TabIndex = 4;
            this.evritraSupportPictureBox.Text = "dynamicPictureBox5";
            this.evritraSupportPictureBox.TimeToFinishAnimation = 0.1D;
            this.evritraSupportPictureBox.ToolTipText = "";
            // 
            // JaldalixLiteLinkPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.doubleBufferedTableLayoutPanel1);
            this.Name = "JaldalixLiteLinkPanel";
            this.Size = new System.Drawing.Size(800, 184);
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
