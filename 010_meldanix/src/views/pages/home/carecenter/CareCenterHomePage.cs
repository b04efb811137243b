/*
 * Builds a home page with three navigation buttons, a summary box and a scriptlet-driven news
 * browser, and keeps the button text and images in step with alert data. The constructor sets up
 * the controls and sizes the buttons to the news browser's width. It also subscribes to the
 * scriptlet loader and the alert cache. Each scriptlet load or alert change reruns
 * SetButtonContents, which rebuilds all three button messages from AlertsCache. Each category
 * color change swaps one button's image. The buttons stay disabled until the all-scriptlets-loaded
 * callback fires. Dispose stops the retry timer and unregisters the loader and load-complete
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using asapi;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.controllers.tonopah;
using meldanix.helpers.externalinterfaces;
using meldanix.models.alerts;
using meldanix.models.datetime;
using meldanix.models.properties;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.loader;
using meldanix.models.scriptlet.views;
using meldanix.models.scriptlet.external;
using meldanix.views.custom.controls;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.helpers;
using meldanix.views.panels;
using log4net;

namespace meldanix.views.pages.home.carecenter
{
    public class CareCenterHomePage : ElementPanel
    {
        private ILog LOG = LogManager.GetLogger(typeof (CareCenterHomePage));

        /// <summary>
        /// Holds the three buttons in a fixed order: health, security, then diagnostics.
        /// SetButtonContents snapshots and compares messages by index, so the order and the length
        /// must stay the same between the snapshot and the check.
        /// </summary>
        private HomeImageButton[] buttons;

        private IContainer components;
        private AlertsBanner alertsBanner1;
        private CurvedContainer systemSummaryBox;
        private ScriptletContainer newsContainer;
        private HomeImageButton diagAndToolsButton;
        private HomeImageButton systemSecurityButton;
        private HomeImageButton systemHealthButton;
        
        private Timer retryNewsAndInformationTimer = new Timer();
        /// <summary>
        /// The retry interval is in milliseconds, so 30000 is 30 seconds before the news box is
        /// reloaded.
        /// </summary>
        private int retryTimerInterval = 30000;

        #region CareCenterHomePage Construction & Disposal
        public CareCenterHomePage()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Enable double buffered & optimized double buffered
            SetStyle(ControlStyles.ResizeRedraw |
                     ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer, true);

            BackColor = Color.Black;

            // set up retry timer
            retryNewsAndInformationTimer.Interval = retryTimerInterval;
            retryNewsAndInformationTimer.Tick += retryNewsAndInformationTimer_Tick;
            // Any exception during setup is logged and swallowed, so the page is still built.
            // StandardElementInfoProviderInitialization below runs whether or not this block
            // fails.
            try
            {
                // Sys Summary Box
                InitializeSummaryBox();
                
                // News box                
                InitializeButtons();
                // Button layout reads only the browser bounds set in InitializeComponent, so it
                // does not depend on the news scriptlets having loaded.
                InitializeNewsBox();

                // Register the button's contents for changes
                MainController.Instance.ScriptletLoader.LoadCategory(Category.HealthActionItem, scripts => TriggerSetButtonContents(scripts));
                MainController.Instance.ScriptletLoader.LoadCategory(Category.SecurityActionItem, scripts => TriggerSetButtonContents(scripts));
                // The completion callback is keyed by this control's Name, which
                // InitializeComponent sets. Dispose unregisters with the same key, so the Name
                // must not change in between.
                MainController.Instance.RegisterAllScriptletLoadingComplete(Name, () => 
                {
                    // Re-enables the buttons that InitializeButtons disabled.
                    systemHealthButton.Enabled = true;
                    systemSecurityButton.Enabled = true;
                    diagAndToolsButton.Enabled = true;
                } 
                );

                // Listen for changes in Alert status
                AlertsCache.Instance.OnAlertsChanged += SetButtonContents;
                AlertsCache.Instance.mgrScriptCategoryResults.RegisterScriptletChangeForCategory(Category.HealthActionItem, UpdateHealthButtonImage);
                AlertsCache.Instance.mgrScriptCategoryResults.RegisterScriptletChangeForCategory(Category.SecurityActionItem, UpdateSecurityButtonImage);
                AlertsCache.Instance.mgrScriptCategoryResults.KickStart();
            }
            catch (Exception e)
            {
                LOG.Error("Exception initializing the CareCenterHomePage", e);
            }

            StandardElementInfoProviderInitialization();
        }

        /// Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // The timer is stopped and disposed only inside this branch. InitializeComponent
            // always creates components, so in practice it runs on every disposing call.
            if (disposing && components != null)
            {
                components.Dispose();

                retryNewsAndInformationTimer.Stop();
                retryNewsAndInformationTimer.Dispose();
            }

            if (disposing)
            {
                // Removes the loader and completion callbacks so the disposed page no longer
                // receives updates.
                ScriptletLoader loader = MainController.Instance.ScriptletLoader;
                loader.UnregisterLoadCallback(Category.HealthActionItem, TriggerSetButtonContents);
                loader.UnregisterLoadCallback(Category.SecurityActionItem, TriggerSetButtonContents);
                MainController.Instance.UnregisterAllScriptletLoadingComplete(Name);
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Stops the timer first, so each Start gives exactly one retry of the news load.
        /// </summary>
        private void retryNewsAndInformationTimer_Tick(object sender, EventArgs e)
        {
            retryNewsAndInformationTimer.Stop();
            InitializeNewsBox();
        }
        #endregion


        #region InitializeContainers
        /// <summary>
        /// Fills the buttons array and sets each button's label, initial image, navigation action
        /// and fix-link text. The image Tag records the resource key that was loaded. All three
        /// buttons start disabled and are enabled by the load-complete callback in the constructor.
        /// </summary>
        private void InitializeButtons()
        {
            buttons = new HomeImageButton[3];
            buttons[0] = systemHealthButton;
            buttons[0].ButtonLabel = MeldanixLocalization.GetString("Homebutton.systemhealth.title");
            buttons[0].ButtonImage = ImageManagerFactory.GetImage("carecenter\\home_system_health_gray");
            buttons[0].ButtonImage.Tag = "carecenter\\home_system_health_gray";
            buttons[0].Action = new ShowSystemHealthPage();
            buttons[0].Enabled = false;
            buttons[0].LinkLabel = MeldanixLocalization.GetString("Homebutton.fixlink.text");
            buttons[1] = systemSecurityButton;
            buttons[1].ButtonLabel = MeldanixLocalization.GetString("Homebutton.systemsecurity.title");
            buttons[1].ButtonImage = ImageManagerFactory.GetImage("carecenter\\home_system_security_gray");
            buttons[1].ButtonImage.Tag = "carecenter\\home_system_security_gray";
            buttons[1].Action = new ShowSystemSecurityPage();
            buttons[1].Enabled = false;
            buttons[1].LinkLabel = MeldanixLocalization.GetString("Homebutton.fixlink.text");
            buttons[2] = diagAndToolsButton;
            buttons[2].ButtonImage = ImageManagerFactory.GetImage("carecenter\\home_diagsandtools");
            buttons[2].ButtonImage.Tag = "carecenter\\home_diagsandtools";
            buttons[2].ButtonLabel = MeldanixLocalization.GetString("Homebutton.diagntools.title");
            buttons[2].Action = new ShowDiagnosticsAndToolsPage();
            buttons[2].Enabled = false;
            buttons[2].LinkLabel = MeldanixLocalization.GetString("Homebutton.fixlink.text");

            // Align the buttons with the news browser
            FixButtonPositions();
        }

        /// <summary>
        /// Spreads the three buttons evenly across the news browser's width, with a 6-pixel gap
        /// between neighbors and a fixed height of 229. With the designer bounds, left is 8 and
        /// right is 861, so the total width is 853. Each button is (853 - 12) / 3 = 280 wide,
        /// placed at lefts 8, 294 and 580, and the last one ends at 860.
        /// </summary>
        private void FixButtonPositions()
        {
            //Adjust size and location of support buttons
            int vertGap = 6;
            int buttonHeight = 229;
            int buttonContainerLeft = newsContainer.WebBrowser.Left;
            int buttonContainerRight = newsContainer.WebBrowser.Right;
            int buttonWidthTotal = buttonContainerRight - buttonContainerLeft;
            // Integer division truncates, so up to two pixels may be left unused at the right
            // edge.
            int buttonWidthEach = (buttonWidthTotal - (vertGap*2))/3;

            //Adjust Health Button 
            systemHealthButton.Left = buttonContainerLeft;
            systemHealthButton.Width = buttonWidthEach;
            systemHealthButton.Height = buttonHeight;

            //Adjust Security Button
            systemSecurityButton.Left = systemHealthButton.Right + vertGap;
            systemSecurityButton.Width = buttonWidthEach;
            systemSecurityButton.Height = buttonHeight;

            //Adjust Advanced Tools Button
            diagAndToolsButton.Left = systemSecurityButton.Right + vertGap;
            diagAndToolsButton.Width = buttonWidthEach;
            diagAndToolsButton.Height = buttonHeight;
        }

        // Temporary type of method used for loading scriptlets while maintaining the unmodified method of displaying
        private ScriptletDisplayer TriggerSetButtonContents(List<ViewableScriptlet> scriptlets)
        {
            SetButtonContents();
            return null;
        }

        /// <summary>
        /// Loads the Information category and shows only the scriptlets named EvritraNewsDisplay in
        /// the news container. Every match is displayed, in list order. The critical-update
        /// registration runs on each call, including calls from the retry timer tick.
        /// </summary>
        private void InitializeNewsBox()
        {
            // load scriptlets and display them
            // Load the news actionItem
            MainController.Instance.ScriptletLoader.LoadCategory(Category.Information, scripts =>
            {
                foreach (ViewableScriptlet vs in scripts)
                {
                    if ("EvritraNewsDisplay" == vs.Name)
                    {
                        newsContainer.DisplayActionItem(vs);
                    }
                }
                return null;
            });

            // Listen to see if any of our news ever changes
            MainController.Instance.TonopahController.CriticalUpdateEvent.RegisterNewManifestAvailable(NewCriticalMessagesAvailable);
        }

        private void NewOffersAvailable(string fileLocation)
        {
        }

        /// <summary>
        /// The file location argument is ignored. Messages come from the already-loaded Message
        /// category instead.
        /// </summary>
        private void NewCriticalMessagesAvailable(string fileLocation)
        {
            // Load the Message actionitem
            List<ViewableScriptlet> scripts = MainController.Instance.ScriptletLoader.GetLoadedCategory(Category.Message);
            DisplayMessages(scripts);
        }

        // Temporary method that has the ability to display a scriptlet while 
        // the scriptlet display is undergoing an overhaul
        private void DisplayMessages(List<ViewableScriptlet> scripts)
        {
            foreach (ViewableScriptlet vs in scripts)
            {
                newsContainer.DisplayScriptlet(vs);
            }
        }

        private void sll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MainController.Instance.ActionManager.Execute(new ShowApplicationSettingsPage());
        }
        #endregion

        /// <summary>
        /// Maps a category color to the security button image: red shows error, yellow shows
        /// warning, gray shows gray, and any other value shows good. The Tag keeps the resource
        /// key, and Invalidate forces a repaint with the new image.
        /// </summary>
        private void UpdateSecurityButtonImage(ScriptletCategoryResultManager.ScriptletCategoryColor color)
        {
            if (color == ScriptletCategoryResultManager.ScriptletCategoryColor.red)
            {
                systemSecurityButton.ButtonImage = ImageManagerFactory.GetImage("carecenter\\home_system_security_error");
                systemSecurityButton.ButtonImage.Tag = "carecenter\\home_system_security_error";
            }
            else if (color == ScriptletCategoryResultManager.ScriptletCategoryColor.yellow)
            {
                systemSecurityButton.ButtonImage = ImageManagerFactory.GetImage("carecenter\\home_system_security_warning");
                systemSecurityButton.ButtonImage.Tag = "carecenter\\home_system_security_warning";
            }
            else if (color == ScriptletCategoryResultManager.ScriptletCategoryColor.gray)
            {
                systemSecurityButton.ButtonImage = ImageManagerFactory.GetImage("carecenter\\home_system_security_gray");
                systemSecurityButton.ButtonImage.Tag = "carecenter\\home_system_security_gray";
            }
            else
            {
                systemSecurityButton.ButtonImage = ImageManagerFactory.GetImage("carecenter\\home_system_security_good");
                systemSecurityButton.ButtonImage.Tag = "carecenter\\home_system_security_good";
            }
            systemSecurityButton.Invalidate();
        }

        /// <summary>
        /// Maps a category color to the health button image using the same rule as the security
        /// button: red, yellow and gray get their own images, and any other value shows good.
        /// </summary>
        private void UpdateHealthButtonImage(ScriptletCategoryResultManager.ScriptletCategoryColor color)
        {
            if (color == ScriptletCategoryResultManager.ScriptletCategoryColor.red)
            {
                systemHealthButton.ButtonImage = ImageManagerFactory.GetImage("carecenter\\home_system_health_error");
                systemHealthButton.ButtonImage.Tag = "carecenter\\home_system_health_error";
            }
            else if(color == ScriptletCategoryResultManager.ScriptletCategoryColor.yellow)
            {
                systemHealthButton.ButtonImage = ImageManagerFactory.GetImage("carecenter\\home_system_health_warning");
                systemHealthButton.ButtonImage.Tag = "carecenter\\home_system_health_warning";
            }
            else if (color == ScriptletCategoryResultManager.ScriptletCategoryColor.gray)
            {
                systemHealthButton.ButtonImage = ImageManagerFactory.GetImage("carecenter\\home_system_health_gray");
                systemHealthButton.ButtonImage.Tag = "carecenter\\home_system_health_gray";
            }
            else
            {
                systemHealthButton.ButtonImage = ImageManagerFactory.GetImage("carecenter\\home_system_health_good");
                systemHealthButton.ButtonImage.Tag = "carecenter\\home_system_health_good";
            }
            systemHealthButton.Invalidate();
        }

        /// <summary>
        /// Rebuilds all three button messages from the unignored issue_found results in
        /// AlertsCache. Each message is assigned fresh on every call, so text appended here never
        /// builds up across calls.
        /// </summary>
        private void SetButtonContents()
        {
            // Takes the before-snapshot only when GAPIProvider is enabled, which is the same
            // condition that guards the comparison at the end.
            string[] originalStrings = null;
            // Only update touch points when the messages actually change
            if (GAPIProvider.IsEnabled)
            {
                originalStrings = new string[buttons.Length];
                for (int i = 0; i < buttons.Length; i++)
                {
                    originalStrings[i] = buttons[i].ButtonMessage;
                }
            }
            // Update number of issues found
            List<CheckResult> alertsSumList = AlertsCache.Instance.GetCheckResults(ActionItemStatusCode.issue_found, AlertsCache.IgnoredChecksPolicy.ReturnOnlyUnignoredChecks);
            // Sums IssueCount per category, and results in other categories are skipped. For
            // example, health results with counts 1 and 2 give 3 and select the plural errors key
            // with NumberOfIssues set to 3. A total of exactly 1 selects the singular key.
            int healthFailures = 0;
            int securityFailures = 0;

            foreach (CheckResult cr in alertsSumList)
            {
                if (Category.HealthActionItem == cr.ScriptletLocation)
                {
                    healthFailures += cr.IssueCount;
                }

                if (Category.SecurityActionItem == cr.ScriptletLocation)
                {
                    securityFailures += cr.IssueCount;
                }
            }

            // Set button strings with updated information
            if (healthFailures > 0)
            {
                systemHealthButton.ButtonMessage = (healthFailures > 1)
                                                       ? MeldanixLocalization.GetString("Homebutton.systemhealth.errors", new Params(new[]
                                                           {
                                                               "NumberOfIssues", healthFailures.ToString()
                                                           }))
                                                       : MeldanixLocalization.GetString("Homebutton.systemhealth.error", new Params(new[]
                                                           {
                                                               "NumberOfIssues", healthFailures.ToString()
                                                           }));
                // ShowFixLink is only ever set to true here. This method does not clear it when
                // the count falls back to zero.
                systemHealthButton.ShowFixLink = true;
            }
            else systemHealthButton.ButtonMessage = MeldanixLocalization.GetString("Homebutton.systemhealth.good");

            // Update health button message to include AMP results
            ScriptLog ampLog = EventDataStoreStorage.Get.GetMostRecentHardwareScan();
            // Appends a second line holding the scan-date label, the date and the result. PASS,
            // FAIL and USER ABORTED are replaced with localized text, and any other result string
            // is shown as-is.
            if (ampLog != null)
            {
                string str = systemHealthButton.ButtonMessage;
                string results = ampLog.result().toString();
                if (results == "PASS")
                {
                    results = MeldanixLocalization.GetString("Homebutton.systemscan.result.pass");
                }
                else if (results == "FAIL")
                {
                    results = MeldanixLocalization.GetString("Homebutton.systemscan.result.fail");
                }
                else if (results == "USER ABORTED")
                {
                    results = MeldanixLocalization.GetString("Homebutton.systemscan.result.aborted");
                }
                systemHealthButton.ButtonMessage = str + "\r\n" + MeldanixLocalization.GetString("Homebutton.systemscan.scandate") + " " +             
                                         DateTimeUtility.ToSystemDate(ampLog.timeStamp()) + ": " + results;
            }

            // Applies the same singular/plural rule to security issues as to health issues.
            if (securityFailures > 0)
            {
                systemSecurityButton.ButtonMessage = (securityFailures > 1)
                                                         ? MeldanixLocalization.GetString("Homebutton.systemsecurity.errors", new Params(new[]
                                                           {
                                                               "NumberOfIssues", securityFailures.ToString()
                                                           }))
                                                         : MeldanixLocalization.GetString("Homebutton.systemsecurity.error", new Params(new[]
                                                           {
                                                               "NumberOfIssues", securityFailures.ToString()
                                                           })); ;
                systemSecurityButton.ShowFixLink = true;
            }
            else systemSecurityButton.ButtonMessage = MeldanixLocalization.GetString("Homebutton.systemsecurity.good");

            diagAndToolsButton.ButtonMessage = MeldanixLocalization.GetString("Homebutton.diagntools.desc");

            // Update elements if text changed
            if (GAPIProvider.IsEnabled)
            {
                for (int i = 0; i < buttons.Length; i++)
                {
                    // A change in any one message triggers UpdateElementInfos once. The break
                    // stops it from repeating for further changed buttons.
                    if (originalStrings[i] != buttons[i].ButtonMessage)
                    {
                        UpdateElementInfos();
                        break;
                    }
                }
            }
        }

        #region Summary Box
        /// <summary>
        /// Fills and borders the summary box in the same light gray, then docks a
        /// SystemSummaryTable to fill the box's inner panel.
        /// </summary>
        private void InitializeSummaryBox()
        {
            systemSummaryBox.NonGradientColor = Color.FromArgb(219, 219, 219);
            systemSummaryBox.BorderColor = Color.FromArgb(219, 219, 219);

            // Add a substance
            Control holder = new SystemSummaryTable();
            holder.Dock = DockStyle.Fill;
            systemSummaryBox.CurvedPanel.Controls.Add(holder);
        }
        #endregion

        private void CareCenterHomePage_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        ///     Takes user to system health page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void systemHealthButton_Click(object sender, EventArgs e)
        {
            MainController.Instance.ActionManager.Execute(new ShowSystemHealthPage());
        }

        /// <summary>
        ///     Takes user to system security page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void systemSecurityButton_Click(object sender, EventArgs e)
        {
            MainController.Instance.ActionManager.Execute(new ShowSystemSecurityPage());
        }

        private void helpButton_Click(object sender, EventArgs e)
        {
            MainController.Instance.ActionManager.Execute(new ShowAnswerCenterPage());
        }

        private void advancedToolsButton_Click(object sender, EventArgs e)
        {
            MainController.Instance.ActionManager.Execute(new ShowDiagnosticsAndToolsPage());
        }

        private void button5_Click(object sender, EventArgs e)
        {
            MainController.Instance.ActionManager.Execute(new ShowAlertsPage());
        }
        
        /// <summary>
        /// Adds element info for the three buttons in the same order as the buttons array.
        /// </summary>
        public override void DerivedAddElementInfos()
        {
            elementContainer.AddElementInfo(GAPIProviderHelper.CreateUIElementInfo(systemHealthButton));
            elementContainer.AddElementInfo(GAPIProviderHelper.CreateUIElementInfo(systemSecurityButton));
            elementContainer.AddElementInfo(GAPIProviderHelper.CreateUIElementInfo(diagAndToolsButton));
        }

        #region Component Designer generated code
        /// <summary>
        /// Designer layout. The button positions and sizes set here are overwritten by
        /// FixButtonPositions. It is the container's WebBrowser that is added as the child control,
        /// not the ScriptletContainer itself.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            systemHealthButton = new HomeImageButton();
            systemSecurityButton = new HomeImageButton();
            diagAndToolsButton = new HomeImageButton();
            newsContainer = new ScriptletContainer("NewsAndInformation", "NewsAndInformation", DisplayStyle.Solution, false);
            systemSummaryBox = new CurvedContainer();
            alertsBanner1 = new AlertsBanner();
            SuspendLayout();
            // 
            // systemHealthButton
            // 
            systemHealthButton.Action = null;
            systemHealthButton.ButtonImage = null;
            systemHealthButton.ButtonLabel = "";
            systemHealthButton.ButtonMessage = "";
            systemHealthButton.LinkLabel = "linkLabel";
            systemHealthButton.Location = new Point(8, 100);
            systemHealthButton.Name = "systemHealthButton";
            systemHealthButton.ShowFixLink = false;
            systemHealthButton.Size = new Size(282, 227);
            systemHealthButton.TabIndex = 3;
            // 
            // systemSecurityButton
            // 
            systemSecurityButton.Action = null;
            systemSecurityButton.ButtonImage = null;
            systemSecurityButton.ButtonLabel = "";
            systemSecurityButton.ButtonMessage = "";
            systemSecurityButton.LinkLabel = "linkLabel";
            systemSecurityButton.Location = new Point(330, 100);
            systemSecurityButton.Name = "systemSecurityButton";
            systemSecurityButton.ShowFixLink = false;
            systemSecurityButton.Size = new Size(282, 227);
            systemSecurityButton.TabIndex = 4;
            // 
            // diagAndToolsButton
            // 
            diagAndToolsButton.Action = null;
            diagAndToolsButton.ButtonImage = null;
            diagAndToolsButton.ButtonLabel = "";
            diagAndToolsButton.ButtonMessage = "";
            diagAndToolsButton.LinkLabel = "linkLabel";
            diagAndToolsButton.Location = new Point(618, 100);
            diagAndToolsButton.Name = "diagAndToolsButton";
            diagAndToolsButton.ShowFixLink = false;
            diagAndToolsButton.Size = new Size(229, 227);
            diagAndToolsButton.TabIndex = 5;
            // 
            // newsContainer
            // 
            newsContainer.WebBrowser.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            newsContainer.WebBrowser.AutoSize = true;
            newsContainer.WebBrowser.Location = new Point(8, 336);
            newsContainer.WebBrowser.Margin = new Padding(3, 0, 3, 0);
            newsContainer.WebBrowser.Name = "newsContainer";
            newsContainer.WebBrowser.Size = new Size(853, 229);
            newsContainer.WebBrowser.TabIndex = 6;
            // 
            // systemSummaryBox
            // 
            systemSummaryBox.AddColorGradient = false;
            systemSummaryBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            systemSummaryBox.AutoSize = true;
            systemSummaryBox.BackColor = Color.Transparent;
            systemSummaryBox.ContainerType = CurvedContainer.CurvedContainerType.FULL;
            systemSummaryBox.Location = new Point(7, 10);
            systemSummaryBox.Margin = new Padding(0);
            systemSummaryBox.Name = "systemSummaryBox";
            systemSummaryBox.NonGradientColor = Color.Transparent;
            systemSummaryBox.Size = new Size(861, 30);
            systemSummaryBox.TabIndex = 0;
            systemSummaryBox.TabStop = false;
            // 
            // alertsBanner1
            // 
            alertsBanner1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            alertsBanner1.BackColor = Color.FromArgb(0, 255, 0);
            alertsBanner1.Location = new Point(0, 48);
            alertsBanner1.Name = "alertsBanner1";
            alertsBanner1.Size = new Size(883, 46);
            alertsBanner1.TabIndex = 2;
            // 
            // CareCenterHomePage
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(systemHealthButton);
            Controls.Add(systemSecurityButton);
            Controls.Add(diagAndToolsButton);
            Controls.Add(newsContainer.WebBrowser);
            Controls.Add(systemSummaryBox);
            Controls.Add(alertsBanner1);
            Margin = new Padding(0, 3, 0, 3);
            Name = "CareCenterHomePage";
            Size = new Size(880, 565);
            Paint += CareCenterHomePage_Paint;
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
