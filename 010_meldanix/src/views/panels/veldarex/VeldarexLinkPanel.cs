using System;
using System.Text;
using System.Windows.Forms;
using meldanix.models;
using System.Diagnostics;
using meldanix.models.properties;
using System.Drawing;
using meldanix.views.custom.utilities;
using asapi;
using meldanix.controllers;
using meldanix.views.custom.controls;
using meldanix.models.alerts;
using meldanix.helpers.externalinterfaces;
using log4net;
using meldanix.models.script;
using meldanix.models.categorizer;
using meldanix.controllers.actions.utility;
using meldanix.controllers.actions.pagenav;
using meldanix.views.pages.testing.scriptconfirmation;
using meldanix.models.script.conditionalscripts;
using meldanix.models.externaltools;


namespace meldanix.views.panels.veldarex
{
    /// <summary>
    /// This control is a panel that contains a collection links related to different
    /// application actions and tasks.
    /// </summary>
    public class VeldarexLinkPanel : UserControl
    {
        private readonly Padding SeperatorMargin = new Padding(8, 0, 0, 1);
        private readonly Padding SeperatorTextMargin = new Padding(8, 9, 0, 1);
        private readonly Padding ButtonMargin = new Padding(8, 0, 0, 1);
        private readonly Padding ButtonPadding = new Padding(5, 0, 5, 0);

        /// <summary>
        /// Do not use this member.  Use the <code>LOG</code> property member instead.
        /// It is initialized on demand.
        /// </summary>
        private static ILog __log;

        private IAction resultAction;

        private System.ComponentModel.IContainer components;
        private DoubleBufferedPanel ScrollingPanel;
        private DynamicPictureBox poweredLogo;
        private DoubleBufferedTableLayoutPanel contentPanel;

        /// <summary>
        /// Logger used to log messages for this class.
        /// </summary>
        private static ILog LOG
        {
            get
            {
                if (__log == null)
                {
                    __log = LogManager.GetLogger(typeof(LinkPanel));
                }
                return __log;
            }
        }

        public VeldarexLinkPanel()
        {
            InitializeComponent();
            IntializePoweredByLogo();
            // Make sure this entire control is visible.  Shift it as far to the left as possible.
            Left = 0;

            // The designer leaves one row and two column styles, including a fixed 20 pixel
            // column. These are cleared so every link sits in a single auto-sized column and rows
            // start at zero.
            this.contentPanel.Controls.Clear();
            this.contentPanel.ColumnCount = 1;
            this.contentPanel.ColumnStyles.Clear();
            this.contentPanel.ColumnStyles.Add(new ColumnStyle());

            this.contentPanel.RowCount = 0;
            this.contentPanel.RowStyles.Clear();

            AddLinks();

            // This must run after AddLinks, because the content panel's height is only known once
            // all rows exist. Without it the scrolling panel would not scroll to the last link.
            ScrollingPanel.AutoScrollMinSize = new Size(0, this.contentPanel.Height);

            // listen for page actions that are executed.
            MainController.Instance.ActionManager.OnPageActionExecuted += OnPageActionExecuted;
        }
        /// <summary>
        /// Intializes the Meldanix page's PoweredBy Logo
        /// </summary>
        private void IntializePoweredByLogo()
        {
            // With no logo configured, the logo stays hidden and the scrolling panel fills the
            // whole control instead of stopping above the logo area.
            if (AppSetting.IMAGES_POWEREDBY_LOGO.StringValue != null)
            {
                poweredLogo.Visible = true;
                poweredLogo.Image = AppSetting.IMAGES_POWEREDBY_LOGO.ImageValue;
                // The logo starts at full size. Hover handlers are only attached when a link URL
                // exists, and the grow and shrink animations then run between 100 and 95 percent.
                poweredLogo.PercentageInitial = 100.0;
                if (AppSetting.URL_POWERBY_LOGO.StringValue != null)
                {
                    poweredLogo.Tag = AppSetting.URL_POWERBY_LOGO.StringValue;
                    poweredLogo.Click += new EventHandler(poweredLogo_Click);
                    poweredLogo.MouseEnter += new EventHandler(feedback_MouseEnter);
                    poweredLogo.MouseLeave += new EventHandler(feedback_MouseLeave);

                    poweredLogo.Cursor = Cursors.Hand;
                    poweredLogo.PercentageFinal = 95.0;
                }
            }
            else
            {
                ScrollingPanel.Dock = DockStyle.Fill;
            }
        }
        /// <summary>
        /// Add the different links to the list.  The list can contain different types of links.
        /// Clicking on the links results in different behavior.
        /// </summary>
        private void AddLinks()
        {
            foreach (ICategoryNode Node in CategorizerUtility.GetListOfTopLevelNodes())
            {   
                if (Node is CategoryNode)
                {
                    AddCategoryNode(Node as CategoryNode);
                }
                else if (Node is UIElementNode)
                {
                    AddUIElementNode(Node as UIElementNode);
                }
            }
        }
        /// <summary>
        /// Add another category of devices.
        /// </summary>
        private void AddCategoryNode(CategoryNode categoryNode)
        {
            FadeBackgroundButton link = new FadeBackgroundButton();
            link.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            link.AutoSize = true;
            link.Cursor = Cursors.Hand;
            link.Image = ImageManagerFactory.GetImage24(categoryNode.icon());
            link.ImageAlign = ContentAlignment.MiddleLeft;
            link.Text = categoryNode.name();
            link.TextAlign = ContentAlignment.MiddleLeft;
            link.TextImageRelation = TextImageRelation.ImageBeforeText;
            link.Margin = ButtonMargin;
            link.Padding = ButtonPadding;
            link.ToolTipText = categoryNode.description();
            link.Tag = categoryNode;
            link.Click += new EventHandler(OnCategoryNodeLinkClicked);
            // RowCount++ places the control in the next free row and grows the table in one step.
            // A RowStyle is then added for each new row so RowStyles stays in step with RowCount.
            this.contentPanel.Controls.Add(link, 0, this.contentPanel.RowCount++);
            this.contentPanel.RowStyles.Add(new RowStyle());
        }
        /// <summary>
        /// Add another element into the content panel.
        /// </summary>
        private void AddUIElementNode(UIElementNode UIElementNode)
        {
            // These type checks are independent ifs, not else-ifs. A node whose type matches none
            // of them adds no row at all.
            if (UIElementNode.elementType() == "separator")
            {
                SmartLabel separatorLabel = new SmartLabel();
                separatorLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                separatorLabel.AutoSizeVertical = true;
                separatorLabel.Margin = SeperatorTextMargin;
                separatorLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
                separatorLabel.Text = UIElementNode.name();
                // A separator takes two rows: a bold heading label followed by a thin line.
                this.contentPanel.Controls.Add(separatorLabel, 0, this.contentPanel.RowCount++);
                this.contentPanel.RowStyles.Add(new RowStyle());

                SeparatorLine separator = new SeparatorLine();
                separator.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                separator.AutoSize = true;
                separator.BackColor = Color.Transparent;
                separator.ForeColor = Color.Transparent;
                separator.Margin = SeperatorMargin;
                separator.MinimumSize = new Size(0, 1);
                separator.TabStop = false;
                this.contentPanel.Controls.Add(separator, 0, this.contentPanel.RowCount++);
                this.contentPanel.RowStyles.Add(new RowStyle());
            }
            if (UIElementNode.elementType() == "linkpanelaction")
            {
                FadeBackgroundButton actionLink = new FadeBackgroundButton();
                actionLink.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                actionLink.AutoSize = true;
                actionLink.Cursor = Cursors.Hand;
                actionLink.Image = ImageManagerFactory.GetImage24(UIElementNode.icon());
                actionLink.ImageAlign = ContentAlignment.MiddleLeft;
                actionLink.Text = UIElementNode.name();
                actionLink.TextAlign = ContentAlignment.MiddleLeft;
                actionLink.TextImageRelation = TextImageRelation.ImageBeforeText;
                actionLink.Margin = ButtonMargin;
                actionLink.Padding = ButtonPadding;
                actionLink.ToolTipText = UIElementNode.description();
                // The Tag holds the elementData string, and OnLinkPanelActionClicked switches on
                // it to choose the action to run.
                actionLink.Tag = UIElementNode.elementData();

                if (UIElementNode.elementData() == "alerts")
                {
                    // With no alerts the link is disabled. With alerts it is recoloured and gets a
                    // tooltip that uses the singular text for one alert and the count for several.
                    if (AlertsCache.Instance.Alerts.Count > 0)
                    {
                        actionLink.StartForeColor = AppSetting.COLOR_ALERTSHEADER_LINK.ColorValue;

                        if (AlertsCache.Instance.Alerts.Count == 1)
                        {
                            actionLink.ToolTipText = MeldanixLocalization.GetString("singleAlert");
                        }
                        else
                        {
                            actionLink.ToolTipText = string.Format(MeldanixLocalization.GetString("multipleAlerts"), AlertsCache.Instance.Alerts.Count);
                        }

                        if (AppSetting.ALERTS_BLINK_COUNT.IntValue != 0)
                        {
                            // The timer lives only in this closure and keeps ticking every second
                            // until the blink count is used up. One blink is two ticks: an opaque
                            // tick, then a transparent tick that uses up one count. For example, a
                            // setting of 3 gives opaque, transparent, opaque, transparent, opaque,
                            // transparent, then stops after 6 seconds with the link left
                            // transparent.
                            Timer t = new Timer();
                            t.Interval = 1000; // 1 second
                            bool active = false;
                            int count = AppSetting.ALERTS_BLINK_COUNT.IntValue;
                            t.Tick += delegate(object a, EventArgs b)
                            {
                                if (active)
                                {
                                    actionLink.goTransparent();

                                    // Only a positive count is decremented, so a negative setting
                                    // never reaches zero and the link blinks for as long as the
                                    // panel exists. A setting of zero never gets here because no
                                    // timer is created.
                                    if (count > 0)
                                    {
                                        if (--count == 0)
                                        {
                                            t.Stop();
                                        }
                                    }
                                }
                                else
                                {
                                    actionLink.goOpaque();
                                }
                                active = !active;
                            };
                            t.Start();
                        }
                    }
                    else
                    {
                        actionLink.Enabled = false;
                    }
                }
                else if (UIElementNode.elementData() == "lastTestResult")
                {
                    // This starts disabled because no results exist yet. OnPageActionExecuted
                    // enables it when the first script results page is shown.
                    actionLink.Enabled = false;
                    resultAction = null;
                }
                else if (UIElementNode.elementData() == "createBootableCd")
                {
                    // check if any device has CD-Burning capablity
                    // if no device has CD-Burning capability, disable the button
                    Device device = asapicsharp.firstDevice(DeviceCapability.CDR());
                    // The link is disabled when no device reports CD-R capability.
                    if (device == null)
                    {
                        actionLink.Enabled = false;
                    }
                }
                
                actionLink.Click += new EventHandler(OnLinkPanelActionClicked);
                this.contentPanel.Controls.Add(actionLink, 0, this.contentPanel.RowCount++);
                this.contentPanel.RowStyles.Add(new RowStyle());
            }
            if (UIElementNode.elementType() == "linkpanelurlaction")
            {
                FadeBackgroundButton actionLink = new FadeBackgroundButton();
                actionLink.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                actionLink.AutoSize = true;
                actionLink.Cursor = Cursors.Hand;
                actionLink.Image = ImageManagerFactory.GetImage24(UIElementNode.icon());
                actionLink.ImageAlign = ContentAlignment.MiddleLeft;
                actionLink.Text = UIElementNode.name();
                actionLink.TextAlign = ContentAlignment.MiddleLeft;
                actionLink.TextImageRelation = TextImageRelation.ImageBeforeText;
                actionLink.Margin = ButtonMargin;
                actionLink.Padding = ButtonPadding;
                actionLink.ToolTipText = UIElementNode.description();

                // For contactUs, the configured URL is used when set. Otherwise the literal
                // "contactUs" becomes the target passed to RunExternalToolAction.
                if (UIElementNode.elementData() == "contactUs")
                {
                    if (AppSetting.HELP_CONTACTUS_URL.StringValue != null)
                    {
                        actionLink.Tag = AppSetting.HELP_CONTACTUS_URL.StringValue;
                    }
                    else
                    {
                        actionLink.Tag = UIElementNode.elementData();
                    }
                }
                else
                {
                    actionLink.Tag = UIElementNode.elementData();
                }

                actionLink.Click += new EventHandler(OnLinkPanelUrlActionClicked);
                this.contentPanel.Controls.Add(actionLink, 0, this.contentPanel.RowCount++);
                this.contentPanel.RowStyles.Add(new RowStyle());
            }
            if (UIElementNode.elementType() == "linkpanelscript")
            {
                FadeBackgroundButton scriptLink = new FadeBackgroundButton();
                scriptLink.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                scriptLink.AutoSize = true;
                scriptLink.Cursor = Cursors.Hand;
                scriptLink.Image = ImageManagerFactory.GetImage24(UIElementNode.icon());
                scriptLink.ImageAlign = ContentAlignment.MiddleLeft;
                scriptLink.Text = UIElementNode.name();
                scriptLink.TextAlign = ContentAlignment.MiddleLeft;
                scriptLink.TextImageRelation = TextImageRelation.ImageBeforeText;
                scriptLink.Margin = ButtonMargin;
                scriptLink.Padding = ButtonPadding;
                scriptLink.ToolTipText = UIElementNode.description();
                // Script and script editor links store the node key, not elementData. The key is
                // looked up in ScriptSpecificationCache on click.
                scriptLink.Tag = UIElementNode.key();
                scriptLink.Click += new EventHandler(OnLinkPanelScriptClicked);
                this.contentPanel.Controls.Add(scriptLink, 0, this.contentPanel.RowCount++);
                this.contentPanel.RowStyles.Add(new RowStyle());
            }
            if (UIElementNode.elementType() == "linkpanelscripteditor")
            {
                FadeBackgroundButton scriptEditorLink = new FadeBackgroundButton();
                scriptEditorLink.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                scriptEditorLink.AutoSize = true;
                scriptEditorLink.Cursor = Cursors.Hand;
                scriptEditorLink.Image = ImageManagerFactory.GetImage24(UIElementNode.icon());
                scriptEditorLink.ImageAlign = ContentAlignment.MiddleLeft;
                scriptEditorLink.Text = UIElementNode.name();
                scriptEditorLink.TextAlign = ContentAlignment.MiddleLeft;
                scriptEditorLink.TextImageRelation = TextImageRelation.ImageBeforeText;
                scriptEditorLink.Margin = ButtonMargin;
                scriptEditorLink.Padding = ButtonPadding;
                scriptEditorLink.ToolTipText = UIElementNode.description();
                scriptEditorLink.Tag = UIElementNode.key();
                scriptEditorLink.Click += new EventHandler(OnLinkPanelScriptEditorClicked);
                this.contentPanel.Controls.Add(scriptEditorLink, 0, this.contentPanel.RowCount++);
                this.contentPanel.RowStyles.Add(new RowStyle());
            }
        }

        /// <summary>
        /// The expected input is a <code>UIElementNode</code> object from the categorizer.
        /// The object's <code>elementData()</code> method should return something from the following list:
        /// <list type="bullet">
        /// <item1><description>exit</description></item1>
        /// <item1><description>remoteAssistance</description></item1>
        /// <item1><description>contactUs</description></item1>
        /// <item1><description>offersLink</description></item1>
        /// <item1><description>solutionsLink</description></item1>
        /// <item1><description>alerts</description></item1>
        /// <item1><description>systemInformation</description></item1>
        /// <item1><description>systemProfile</description></item1>
        /// <item1><description>lastTestResult</description></item1>
        /// <item1><description>opticalMediaChecker</description></item1>
        /// <item1><description>versionInformation</description></item1>
        /// <item1><description>refreshDevices</description></item1>
        /// <item1><description>openHelp</description></item1>
        /// <item1><description>createBootableCd</description></item1>
        /// <item1><description>showSettingsPage</description></item1>
        /// </list>
        /// Clicking on each element causes the application to perform that task.
        /// </summary>
        public void OnLinkPanelActionClicked(object source, EventArgs args)
        {
            Control sourceControl = source as Control;
            // The Tag is the elementData string set in AddUIElementNode. A value matching none of
            // the branches below does nothing.
            string tag = sourceControl.Tag as string;

            if (tag == "exit")
            {
                MainController.Instance.ActionManager.Execute(new ExitAction(true));
            }
            else if (tag == "remoteAssistance")
            {
                MainController.Instance.ActionManager.Execute(ExternalToolsUtility.REMOTE_ASSISTANCE);
            }
            else if (tag == "contactUs")
            {
                MainController.Instance.ActionManager.Execute(new ShowContactPage());
            }
            else if (tag == "offersLink")
            {
                MainController.Instance.ActionManager.Execute(new ShowOffersLinkPage());
            }
            else if (tag == "solutionsLink")
            {
                MainController.Instance.ActionManager.Execute(new ShowSolutionsLinkPage("BeginDiagnosis"));
            }
            else if (tag == "alerts")
            {
                MainController.Instance.ActionManager.Execute(new ShowAlertsPage());
            }
            else if (tag == "systemInformation")
            {
                MainController.Instance.ActionManager.Execute(new ShowSystemInformationPage());
            }
            else if (tag == "systemProfile")
            {
                MainController.Instance.ActionManager.Execute(new ShowSystemProfilePage());
            }
            else if (tag == "lastTestResult")
            {
                // This stays null until a script results page has been shown. Until then, a click
                // does nothing.
                if (resultAction != null)
                {
                    MainController.Instance.ActionManager.Execute(resultAction);
                }
            }
            else if (tag == "opticalMediaChecker")
            {
                string _applicationPath = "applauncher.exe";
                // This builds the arguments for the launcher, for example "pcdrmediachecker.p5x
                // run -toolmodule -ePid 1234 -lang en". The current process id is passed as -ePid.
                string _parameters = ("pcdrmediachecker.p5x run -toolmodule -ePid " + Process.GetCurrentProcess().Id.ToString());
                AsapiLocale currlocale = asapicsharp.locale();
                _parameters += " -lang " + currlocale.language();

                // -cust and -var are appended only when the locale supplies a non-empty value.
                if (currlocale.customer() != string.Empty)
                {
                    _parameters += " -cust " + currlocale.customer();
                }

                if (currlocale.variant() != string.Empty)
                {
                    _parameters += " -var " + currlocale.variant();
                }

                IAction action = new RunExternalToolAction(_applicationPath, _parameters);
                MainController.Instance.ActionManager.Execute(action);
            }
            else if (tag == "versionInformation")
            {
                MainController.Instance.ActionManager.Execute(new ShowVersionInformationPage());
            }
            else if (tag == "refreshDevices")
            {
                bool forceOpticalScan = true;
                // A refresh from this link always forces an optical drive scan.
                MainController.Instance.ActionManager.Execute(new EnumerateHardwareAction(true, forceOpticalScan));
            }
            else if (tag == "openHelp")
            {
                MainController.Instance.ActionManager.Execute(new ShowHelpWindow());
            }
            else if (tag == "createBootableCd")
            {
                MainController.Instance.ActionManager.Execute(
                    ExternalToolsUtility.CREATE_BOOTABLE_CD);
            }
            else if (tag == "showSettingsPage")
            {
                MainController.Instance.ActionManager.Execute(new ShowApplicationSettingsPage());
            }
        }
        /// <summary>
        /// Handle a click event on the link panel.  If a URL is found to launch it on the web
        /// browser.
        /// </summary>
        public void OnLinkPanelUrlActionClicked(object source, EventArgs e)
        {
            Control control = (source as Control);
            if (control != null)
            {
                string link = control.Tag as string;
                if (link != null)
                {
                    MainController.Instance.ActionManager.Execute(new RunExternalToolAction(link));
                }
            }
        }
        /// <summary>
        /// Handle a click event on the script link panel button.  This is used to execute
        /// Veldarex scripts.
        /// </summary>
        public void OnLinkPanelScriptClicked(object source, EventArgs e)
        {
            string key = ((Control)source).Tag.ToString();
            ScriptSpecification script = ScriptSpecificationCache.Instance.
                GetSpecificationByKey(key);
            if (script != null)
            {
                
                // The setting decides whether the user confirms first or the script starts at
                // once. Any other value does nothing on click.
                LinkPanelScriptAction scriptAction = (LinkPanelScriptAction)AppSetting.LINKPANEL_SCRIPTACTION.EnumValue<LinkPanelScriptAction>();
                if (scriptAction == LinkPanelScriptAction.ShowScriptConfirmationPage)
                {
                    MainController.Instance.ActionManager.Execute(
                        new ShowScriptConfirmationPage(script, null, null));
                }
                else if (scriptAction == LinkPanelScriptAction.ShowScriptRunningPage)
                {
                    ScriptSpecificationControl specControl = new ScriptSpecificationControl(script, null);
                    MainController.Instance.ActionManager.Execute(
                          new ShowScriptRunningPage(new UIScriptContainer(specControl.Script)));
                }
            }
            else
            {
                // An unknown key is logged, and nothing is shown to the user.
                LOG.Error("Conditional Script with key (" + key + ") could not be found.");
            }
        }
        /// <summary>
        /// Handle a click event on the script editor link panel button.  This is used to show
        /// the script editor page.
        /// </summary>
        public void OnLinkPanelScriptEditorClicked(object source, EventArgs e)
        {
            MainController.Instance.ActionManager.Execute(new ShowScriptEditorPage());
        }
        /// <summary>
        /// Handle a click event from the link panel.  When a category node in the tree is clicked
        /// the action manager is asked to show the device page with a curated list of devices based
        /// on the categorizer tag information.
        /// </summary>
        public void OnCategoryNodeLinkClicked(object source, EventArgs e)
        {
            // The Tag always holds the CategoryNode set in AddCategoryNode, so this cast matches
            // how category buttons are built.
            CategoryNode node = (CategoryNode)((Control)source).Tag;
            MainController.Instance.ActionManager.Execute(new ShowDevicePage(node));
        }

        /// <summary>
        /// Listen for when an action is actually executed, so that we can attach
        /// some behavior.
        /// </summary>
        private void OnPageActionExecuted(object source, PageActionExecutedEvtArgs args)
        {
            // The whole panel is greyed out while a page that requires disabling to run tests is
            // shown. It is enabled again by the next page action that does not require it.
            this.Enabled = !args.PageAction.RequiresDisablingToRunTests();

            if (args.PageAction is ShowScriptResultsPage)
            {
                // The link is enabled only the first time results appear. After that, resultAction
                // is never null again and the link is already enabled.
                if (resultAction == null)
                {
                    foreach (Control control in this.contentPanel.Controls)
                    {
                        // This finds the "lastTestResult" button by the elementData string that
                        // AddUIElementNode put in its Tag. Category buttons hold a CategoryNode
                        // and script buttons hold a key, so the string check is needed.
                        if (control.Tag is string && control.Tag.ToString() == "lastTestResult")
                        {
                            control.Enabled = true;
                        }
                    }
                }
                // A clone is stored so this link reopens the results as they were when the page
                // ran. Later changes to the executed action do not affect it. Each new results
                // page replaces the stored one.
                resultAction = (ShowScriptResultsPage)((ShowScriptResultsPage)args.PageAction).Clone();
            }
        }

        private void poweredLogo_Click(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            string link = control.Tag as string;
            // The Tag holds the configured URL, and it is opened by the shell. An empty value does
            // nothing.
            if (!string.IsNullOrEmpty(link))
            {
                Process.Start(link);
            }
        }
        private void feedback_MouseEnter(object sender, EventArgs e)
        {
            poweredLogo.StartGrow();
        }
        private void feedback_MouseLeave(object sender, EventArgs e)
        {
            poweredLogo.StartShrink();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The action manager is a long-lived singleton. Unsubscribing stops it from holding
            // this panel and calling into it after disposal.
            MainController.Instance.ActionManager.OnPageActionExecuted -= OnPageActionExecuted;
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ScrollingPanel = new DoubleBufferedPanel(this.components);
            this.poweredLogo = new DynamicPictureBox();
            this.contentPanel = new DoubleBufferedTableLayoutPanel(this.components);
            this.ScrollingPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScrollingPanel
            // 
            this.ScrollingPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ScrollingPanel.AutoScroll = true;
            this.ScrollingPanel.Controls.Add(this.contentPanel);
            this.ScrollingPanel.Location = new Point(0, 0);
            this.ScrollingPanel.Margin = new Padding(0);
            this.ScrollingPanel.Name = "ScrollingPanel";
            this.ScrollingPanel.Size = new Size(220, 455);
            this.ScrollingPanel.TabIndex = 0;
            this.ScrollingPanel.ThisThumbScroll = true;
            // 
            // poweredLogo
            // 
            this.poweredLogo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.poweredLogo.AnimationInterval = 25;
            this.poweredLogo.BackColor = Color.Transparent;
            this.poweredLogo.CurrentStep = 0;
            this.poweredLogo.Image = null;
            this.poweredLogo.Location = new Point(3, 458);
            this.poweredLogo.Name = "poweredLogo";
            this.poweredLogo.PercentageFinal = 100D;
            this.poweredLogo.PercentageInitial = 80D;
            this.poweredLogo.PictureAlignment = PictureAlignments.MIDDLE_LEFT;
            this.poweredLogo.Size = new Size(214, 23);
            this.poweredLogo.TabIndex = 1;
            this.poweredLogo.Text = "dynamicPictureBox1";
            this.poweredLogo.TimeToFinishAnimation = 0.2;
            this.poweredLogo.ToolTipText = "";
            this.poweredLogo.Visible = false;
            // 
            // contentPanel
            // 
            this.contentPanel.AutoSize = true;
            this.contentPanel.ColumnCount = 1;
            this.contentPanel.ColumnStyles.Add(new ColumnStyle());
            this.contentPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.contentPanel.Dock = DockStyle.Top;
            this.contentPanel.Location = new Point(0, 0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.RowCount = 1;
            this.contentPanel.RowStyles.Add(new RowStyle());
            this.contentPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.contentPanel.Size = new Size(220, 0);
            this.contentPanel.TabIndex = 0;
            // 
            // VeldarexLinkPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.poweredLogo);
            this.Controls.Add(this.ScrollingPanel);
            this.Margin = new Padding(0);
            this.Name = "LinkPanel";
            this.Size = new Size(220, 484);
            this.ScrollingPanel.ResumeLayout(false);
            this.ScrollingPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
