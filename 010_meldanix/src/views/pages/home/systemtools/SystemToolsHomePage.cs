/*
 * Builds a home page with a column of navigation buttons, a tabbed information area, a
 * system-summary strip, a logo and, outside the pelvitia style, an offers panel. The constructor
 * fills the designer controls in a fixed order and then subscribes to scriptlet loading, the
 * alerts cache and per-category color changes, so the page keeps updating after construction.
 * buttonEnabler_ collects named requirements that other methods complete later, and its callback
 * enables the five buttons and navigation. The health and security buttons show summed issue
 * counts and colored images. The page-style and theme settings choose the logo, tab order, images
 * and which summary fields appear.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using log4net;

using meldanix.helpers.externalinterfaces;
using meldanix.controllers;
using meldanix.models.properties;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.views;
using meldanix.controllers.actions;
using meldanix.controllers.actions.pagenav;
using meldanix.models.alerts;
using meldanix.models.scriptlet.loader;
using meldanix.views.custom.controls;
using meldanix.views.custom.controls.systemtools;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.carecenteralerts;
using meldanix.controllers.tonopah;

namespace meldanix.views.pages.home.systemtools
{
    public class SystemToolsHomePage : UserControl
    {
        /// <summary>
        /// Shared by all instances; used for the constructor's error log and the health-button
        /// click trace.
        /// </summary>
        private static readonly ILog LOG = LogManager.GetLogger(typeof(SystemToolsHomePage));

        /// <summary>
        /// Number of tabs InsertTab has added so far. It becomes each new page's TabIndex and the
        /// index used to reach that page in infoTab.TabPages, so it must match the page count.
        /// </summary>
        int tabCount_ = 0;
        /// <summary>
        /// Created by InitAlertsTab; DisplayMessages writes every critical message into it.
        /// </summary>
        private CareCenterAlertsPage alerts;
        /// <summary>
        /// Set only by InitializeAdvertisementPanel, so it is null under the pelvitia style.
        /// DisplayOffers checks for that.
        /// </summary>
        private ScriptletContainer adPanel_;
        /// <summary>
        /// Must exist before InitBorderImagePanels runs, because InitializeAdvertisementPanel calls
        /// Add on it.
        /// </summary>
        private RequirementHandler buttonEnabler_;

        /// <summary>
        /// InitializeComponent comes first because every later step uses the designer fields.
        /// InitButtonEnabler comes before InitBorderImagePanels because that method can add the
        /// "Offers" requirement.
        /// </summary>
        public SystemToolsHomePage()
        {
            InitializeComponent();
            BackColor = Color.Transparent;
            InitButtonEnabler();
            InitButtons();
            InitBorderImagePanels();
            InitLogo();
            InitTabs();
            // At netbook resolution the three large buttons shrink from the designer heights (73,
            // 71, 73) to 40.
            if (MainController.Instance.CustomizationManager.IsRunningAtNetbookResolution)
            {
                systemHealthButton.Size = new Size(systemHealthButton.Size.Width, 40);
                diagAndToolsButton.Size = new Size(diagAndToolsButton.Size.Width, 40);
                systemSecurityButton.Size = new Size(systemSecurityButton.Size.Width, 40);
            }
            // The two small label buttons are always set to 33, replacing the designer heights of
            // 21 and 20.
            optionalButton.Size = new Size(optionalButton.Size.Width, 33);
            toolsButton.Size = new Size(toolsButton.Size.Width, 33);
            // A failure in any subscription below is only logged. The page still appears, but the
            // steps after the failing one are skipped.
            try
            {
                // The callback ignores the loaded list and recounts issues from the alerts cache.
                // Health and security each trigger one recount when they load.
                MainController.Instance.ScriptletLoader.LoadCategory(Category.HealthActionItem, (list) =>
                {
                    TriggerSetButtonContents(list);
                    return null;
                });

                MainController.Instance.ScriptletLoader.LoadCategory(Category.SecurityActionItem, (list) =>
                {
                    TriggerSetButtonContents(list);
                    return null;
                });
                // The key "SystemToolsHomePage" is the same one
                // Instance_OnAllScriptletLoadingComplete passes when it unregisters.
                MainController.Instance.RegisterAllScriptletLoadingComplete("SystemToolsHomePage", Instance_OnAllScriptletLoadingComplete);

                // Any change in the alerts cache recomputes both issue-count labels.
                AlertsCache.Instance.OnAlertsChanged += new AlertsCache.AlertsChangedHandler(SetButtonContents);
                // Each category reports a color to its own handler, which swaps that button's
                // images.
                AlertsCache.Instance.mgrScriptCategoryResults.RegisterScriptletChangeForCategory(Category.HealthActionItem, UpdateHealthButtonImage);
                AlertsCache.Instance.mgrScriptCategoryResults.RegisterScriptletChangeForCategory(Category.SecurityActionItem, UpdateSecurityButtonImage);
                // Called only after both color handlers are registered.
                AlertsCache.Instance.mgrScriptCategoryResults.KickStart();
            }
            catch (Exception err)
            {
                LOG.Error("Exception initializing the CareCenterHomePage", err);
            }
        }

        /// <summary>
        /// The pelvitia style gets its own logo; every other style shares the meldanix6 logo.
        /// </summary>
        private void InitLogo()
        {
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia)
            {
                logoPictureBox.Image = ImageManagerFactory.GetImage("systemtools\\pelvitia_logo");
            }
            else
            {
                logoPictureBox.Image = ImageManagerFactory.GetImage("systemtools\\meldanix6_logo");
            }
        }

        /// <summary>
        /// Tab order depends on the page style. Pelvitia shows the last scheduled run first; every
        /// other style shows alerts first.
        /// </summary>
        private void InitTabs()
        {
            // Only the tab control's color is set here; each page gets the same color in
            // InsertTab.
            infoTab.myBackColor = AppSetting.ColorsHomePageTab;
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia)
            {
                InitLastScheduledRunTab();
                InitAlertsTab();
            }
            else
            {
                InitAlertsTab();
                InitLastScheduledRunTab();
            }
            // InsertTab suspends layout on each TabPage it creates and never resumes it. This loop
            // resumes all of them once every tab has been added.
            foreach (Control control in infoTab.Controls)
            {
                control.ResumeLayout(false);
            }
        }

        /// <summary>
        /// Wraps the given control in a new double-buffered panel inside a new TabPage, appends the
        /// page to infoTab and bumps tabCount_. The panel is 620x150 at netbook resolution and
        /// 620x318 otherwise.
        /// </summary>
        private void InsertTab(string title, Control control)
        {
            var newsPanel = new DoubleBufferedPanel(components);
            

            #region newsPanel properties
            newsPanel.Dock = DockStyle.Fill;
            newsPanel.Location = new System.Drawing.Point(3, 3);
            newsPanel.Name = "newsPanel";
            if (MainController.Instance.CustomizationManager.IsRunningAtNetbookResolution)
            {
                newsPanel.Size = new Size(620, 150);
            }
            else
            {
                newsPanel.Size = new Size(620, 318);
            }
            newsPanel.TabIndex = 0;
            newsPanel.ThisThumbScroll = true;
            #endregion
            #region tabInfo properties
            var tabInfo = new System.Windows.Forms.TabPage();
            // Layout stays suspended until the loop at the end of InitTabs.
            tabInfo.SuspendLayout();
            tabInfo.Controls.Add(newsPanel);
            tabInfo.Location = new System.Drawing.Point(4, 22);
            tabInfo.Name = title;
            tabInfo.Padding = new System.Windows.Forms.Padding(3);
            tabInfo.Size = new System.Drawing.Size(626, 324);
            tabInfo.TabIndex = tabCount_;
            tabInfo.Text = title;
            tabInfo.UseVisualStyleBackColor = true;
            #endregion
            tabInfo.BackColor = AppSetting.ColorsHomePageTab;
            infoTab.Controls.Add(tabInfo);
            #region Smart infoTab properties
            // TabPages[tabCount_] is the page just added, provided infoTab held exactly tabCount_
            // pages before. For example, the second call uses index 1. Controls[0] is the wrapping
            // panel because it is the only control added to the page.
            infoTab.TabPages[tabCount_].Text = title;
            infoTab.TabPages[tabCount_].Controls[0].Controls.Add(control);
            #endregion
            tabCount_++;
        }

        /// <summary>
        /// Adds the "NewsTab" requirement and completes it once the Solution category has loaded.
        /// The requirement completes even if the named scriptlet is missing, because
        /// DisplaySpecificScriptlet then does nothing.
        /// </summary>
        private void InitNewsTab()
        {
            // The main template is used here; the other HtmlView tabs use HomePageTemplate.
            var sysinfo = new HtmlView(DisplayStyle.Solution, "HomePage", "MainTemplate");
            sysinfo.Dock = DockStyle.Fill;
            InsertTab(MeldanixLocalization.GetString("News.Information"), sysinfo);
            buttonEnabler_.Add("NewsTab");
            MainController.Instance.ScriptletLoader.LoadCategory(Category.Solution, (scripts) =>
            {
                DisplaySpecificScriptlet(sysinfo, "SystemToolsOtsHomePage");
                buttonEnabler_.Complete("NewsTab");
                return null;
            });
        }

        /// <summary>
        /// Creates its tab at once and fills it after the Information category loads. It adds no
        /// requirement, so it never holds back the buttons.
        /// </summary>
        private void InitLastScheduledRunTab()
        {
            var sysinfo = new HtmlView(DisplayStyle.Solution, "HomePage", "HomePageTemplate");
            sysinfo.Dock = DockStyle.Fill;
            InsertTab(MeldanixLocalization.GetString("Last.Scheduled.Run"), sysinfo);

            MainController.Instance.ScriptletLoader.LoadCategory(Category.Information, (scripts) =>
            {
                DisplaySpecificScriptlet(sysinfo, "LastScheduledRun"); 
                return null;
            });
        }
 
        /// <summary>
        /// Same pattern as the last-scheduled-run tab, but it shows the troubleshooters scriptlet.
        /// </summary>
        private void InitTroubleShootersTab()
        {
            HtmlView sysinfo = new HtmlView(DisplayStyle.Solution, "HomePage", "HomePageTemplate");
            sysinfo.Dock = DockStyle.Fill;
            InsertTab(MeldanixLocalization.GetString("SystemTools.HomePage.TroubleShooters"), sysinfo);

            MainController.Instance.ScriptletLoader.LoadCategory(Category.Information, (scripts) =>
            {
                DisplaySpecificScriptlet(sysinfo, "SystemToolsOtsTroubleShooters");
                return null;
            });
        }

        /// <summary>
        /// Creates the alerts tab, then subscribes to new critical-update and offer manifests. The
        /// offer subscription is made even under pelvitia, where DisplayOffers finds adPanel_ null.
        /// </summary>
        private void InitAlertsTab()
        {
            alerts = new CareCenterAlertsPage(true, DisplayStyle.SmallActionItem, "InformationAndAlerts");
            alerts.Dock = DockStyle.Fill;
            InsertTab(MeldanixLocalization.GetString("CUIWindow.tablink.alerts"), alerts);

            MainController.Instance.TonopahController.CriticalUpdateEvent.RegisterNewManifestAvailable(NewCriticalMessagesAvailable);
            
            MainController.Instance.TonopahController.OfferEvent.RegisterNewManifestAvailable(NewOffersAvailable);
        }


        /// <summary>
        /// The file location is not read; the handler shows whatever the loader already holds for
        /// the Offer category.
        /// </summary>
        private void NewOffersAvailable(string fileLocation)
        {
            var loadedOffers = MainController.Instance.ScriptletLoader.GetLoadedCategory(Category.Offer);
            DisplayOffers(loadedOffers);
        }

        /// <summary>
        /// Shows only the first offer and sets its style to ExpandedOffer before display. With
        /// three offers, only scripts[0] is shown. With an empty list or no panel nothing is
        /// displayed, but "Offers" is still completed.
        /// </summary>
        private void DisplayOffers(List<ViewableScriptlet> scripts)
        {
            if (scripts.Count > 0 && adPanel_ != null)
            {
                var script = scripts[0];
                script.Scriptlet.Style = DisplayStyle.ExpandedOffer;
                adPanel_.DisplayScriptlet(script);
            }
            buttonEnabler_.Complete("Offers");
        }

        /// <summary>
        /// The file location is not read; the handler passes the loader's current Message category
        /// to the alerts tab.
        /// </summary>
        private void NewCriticalMessagesAvailable(string fileLocation)
        {
            var loadedCategory = MainController.Instance.ScriptletLoader.GetLoadedCategory(Category.Message);
            DisplayMessages(loadedCategory);
        }

        /// <summary>
        /// Each message goes to the alerts page in list order, with no filtering or limit.
        /// </summary>
        private void DisplayMessages(List<ViewableScriptlet> scripts)
        {
            foreach (var script in scripts)
            {
                alerts.DisplayScriptlet(script);
            }
        }

        /// <summary>
        /// Shows the same scriptlet as InitNewsTab but with HomePageTemplate, and adds no
        /// requirement.
        /// </summary>
        private void InitMessagesTab()
        {
            var sysinfo = new HtmlView(DisplayStyle.Solution, "HomePage", "HomePageTemplate");
            sysinfo.Dock = DockStyle.Fill;
            InsertTab(MeldanixLocalization.GetString("SystemTools.HomePage.MyMessages"), sysinfo);
            MainController.Instance.ScriptletLoader.LoadCategory(Category.Solution, (scripts) =>
            {
                DisplaySpecificScriptlet(sysinfo, "SystemToolsOtsHomePage"); 
                return null;
            });
        }

        /// <summary>
        /// Click handlers are attached only here, so the three large buttons and two labels
        /// navigate only after all scriptlets have loaded. The method also completes
        /// "AllScriptlets" and removes the registration made in the constructor.
        /// </summary>
        void Instance_OnAllScriptletLoadingComplete()
        {
            // Replaces the gray diagnostics image set in InitButtons with the active one.
            diagAndToolsButton.LeftImage = "systemtools\\diagnostics_left"; 

            systemHealthButton.MouseClick_Common += systemHealthButton_MouseClick_Common;
            systemSecurityButton.MouseClick_Common += systemSecurityButton_MouseClick_Common;
            diagAndToolsButton.MouseClick_Common += diagAndToolsButton_MouseClick_Common;
            optionalButton.MouseClick += new MouseEventHandler(optionalButton_MouseClick);
            toolsButton.MouseClick += new MouseEventHandler(toolsButton_MouseClick);
            buttonEnabler_.Complete("AllScriptlets");
            // The label buttons get a hand cursor only once they become clickable; the large
            // buttons have one from the designer.
            toolsButton.Cursor = Cursors.Hand;
            optionalButton.Cursor = Cursors.Hand;
            MainController.Instance.UnregisterAllScriptletLoadingComplete("SystemToolsHomePage");
        }

        /// <summary>
        /// Looks a scriptlet up by name among the loaded ones and converts it for display. When the
        /// name is not found, the view keeps its current content.
        /// </summary>
        private void DisplaySpecificScriptlet(HtmlView view, string name)
        {
            Scriptlet script = MainController.Instance.ScriptletLoader.GetLoadedScriptlet(name);
            if (script != null)
            {
                view.DisplayScriptlet(ViewableScriptlet.CompleteScriptletConversion(script));
            }
        }

        /// <summary>
        /// Adapts SetButtonContents to the LoadCategory callback shape; the list is not used.
        /// </summary>
        private void TriggerSetButtonContents(List<ViewableScriptlet> scriptlets)
        {
            SetButtonContents();
        }

        /// <summary>
        /// Sums IssueCount over incomplete, unignored check results, split by category; results
        /// from other categories are skipped. For example, health results with 2 and 3 issues and
        /// one security result with 1 give labels of 5 and 1.
        /// </summary>
        private void SetButtonContents()
        {
            var results = AlertsCache.Instance.GetCheckResults(ActionItemStatusCode.Incomplete, AlertsCache.IgnoredChecksPolicy.ReturnOnlyUnignoredChecks);

            int healthCount = 0, securityCount = 0;
            foreach (var result in results)
            {
                if (result.ScriptletLocation == Category.HealthActionItem)
                {
                    healthCount += result.IssueCount;
                }
                else if (result.ScriptletLocation == Category.SecurityActionItem)
                {
                    securityCount += result.IssueCount;
                }
            }

            systemHealthButton.UpdateRightLabel(healthCount);
            systemSecurityButton.UpdateRightLabel(securityCount);
        }

        /// <summary>
        /// With the icebank theme the whole background is swapped (the nb_ image at netbook
        /// resolution) and LeftImage is cleared. Other themes keep the background and swap only
        /// LeftImage. Any color other than red, yellow or gray takes the last branch.
        /// </summary>
        private void UpdateHealthButtonImage(ScriptletCategoryResultManager.ScriptletCategoryColor color)
        {
            if (color == ScriptletCategoryResultManager.ScriptletCategoryColor.red)
            {

                if (AppSetting.PAGE_THEME.EnumValue<Theme>() == Theme.icebank)
                {
                    if (MainController.Instance.CustomizationManager.IsRunningAtNetbookResolution)
                    {
                        systemHealthButton.BackgroundImage = ImageManagerFactory.GetImage("systemtools\\nb_health_btn_red");
                    }
                    else
                    {
                        systemHealthButton.BackgroundImage = ImageManagerFactory.GetImage("systemtools\\health_left_red_ice");
                    }
                    systemHealthButton.LeftImage = null;
                }
                else
                {
                    systemHealthButton.LeftImage = "systemtools\\health_left_red";
                }
            }
            else if (color == ScriptletCategoryResultManager.ScriptletCategoryColor.yellow)
            {
                if (AppSetting.PAGE_THEME.EnumValue<Theme>() == Theme.icebank)
                {
                    if (MainController.Instance.CustomizationManager.IsRunningAtNetbookResolution)
                    {
                        systemHealthButton.BackgroundImage = ImageManagerFactory.GetImage("systemtools\\nb_health_btn_yellow");
                    }
                    else
                    {
                        systemHealthButton.BackgroundImage = ImageManagerFactory.GetImage("systemtools\\health_left_yellow_ice");
                    }
                    systemHealthButton.LeftImage = null;
                }
                else
                {
                    systemHealthButton.LeftImage = "systemtools\\health_left_yellow";
                }
            }
            else if (color == ScriptletCategoryResultManager.ScriptletCategoryColor.gray)
            {
                if (AppSetting.PAGE_THEME.EnumValue<Theme>() == Theme.icebank)
                {
                    if (MainController.Instance.CustomizationManager.IsRunningAtNetbookResolution)
                    {
                        systemHealthButton.BackgroundImage = ImageManagerFactory.GetImage("systemtools\\nb_health_btn_gray");
                    }
                    else
                    {
                        systemHealthButton.BackgroundImage = ImageManagerFactory.GetImage("systemtools\\health_left_gray_ice");
                    }
                    systemHealthButton.LeftImage = null;
                }
                else
                {
                    systemHealthButton.LeftImage = "systemtools\\health_left_gray";
                }
            }
            else //color == ScriptletCategoryResultManager.ScriptletCategoryColor.Green
            {
                if (AppSetting.PAGE_THEME.EnumValue<Theme>() == Theme.icebank)
                {
                    if (MainController.Instance.CustomizationManager.IsRunningAtNetbookResolution)
                    {
                        systemHealthButton.BackgroundImage = ImageManagerFactory.GetImage("systemtools\\nb_health_btn_green");
                    }
                    else
                    {
                        systemHealthButton.BackgroundImage = ImageManagerFactory.GetImage("systemtools\\health_left_green_ice");
                    }
                    systemHealthButton.LeftImage = null;
                }
                else
                {
                    systemHealthButton.LeftImage = "systemtools\\health_left_green";
                }
            }
            // Forces a repaint so the new images show at once.
            systemHealthButton.Invalidate();
        }

        /// <summary>
        /// Mirrors UpdateHealthButtonImage for the security button, with the same theme, resolution
        /// and fallback rules.
        /// </summary>
        private void UpdateSecurityButtonImage(ScriptletCategoryResultManager.ScriptletCategoryColor color)
        {
            if (color == ScriptletCategoryResultManager.ScriptletCategoryColor.red)
            {
                if (AppSetting.PAGE_THEME.EnumValue<Theme>() == Theme.icebank)
                {
                    if (MainController.Instance.CustomizationManager.IsRunningAtNetbookResolution)
                    {
                        systemSecurityButton.BackgroundImage = ImageManagerFactory.GetImage("systemtools\\nb_security_btn_red");
                    }
                    else
                    {
                        systemSecurityButton.BackgroundImage = ImageManagerFactory.GetImage("systemtools\\security_left_red_ice");
                    }
                    systemSecurityButton.LeftImage = null;
                }
                else
                {
                    systemSecurityButton.LeftImage = "systemtools\\security_left_red";
                }
            }
            else if (color == ScriptletCategoryResultManager.ScriptletCategoryColor.yellow)
            {
                if (AppSetting.PAGE_THEME.EnumValue<Theme>() == Theme.icebank)
                {
                    if (MainController.Instance.CustomizationManager.IsRunningAtNetbookResolution)
                    {
                        systemSecurityButton.BackgroundImage = ImageManagerFactory.GetImage("systemtools\\nb_security_btn_yellow");
                    }
                    else
                    {
                        systemSecurityButton.BackgroundImage = ImageManagerFactory.GetImage("systemtools\\security_left_yellow_ice");
                    }
                    systemSecurityButton.LeftImage = null;
                }
                else
                {
                    systemSecurityButton.LeftImage = "systemtools\\security_left_yellow";
                }
            }
            else if (color == ScriptletCategoryResultManager.ScriptletCategoryColor.gray)
            {
                if (AppSetting.PAGE_THEME.EnumValue<Theme>() == Theme.icebank)
                {
                    if (MainController.Instance.CustomizationManager.IsRunningAtNetbookResolution)
                    {
                        systemSecurityButton.BackgroundImage = ImageManagerFactory.GetImage("systemtools\\nb_security_btn_gray");
                    }
                    else
                    {
                        systemSecurityButton.BackgroundImage = ImageManagerFactory.GetImage("systemtools\\security_left_gray_ice");
                    }
                    systemSecurityButton.LeftImage = null;
                }
                else
                {
                    systemSecurityButton.LeftImage = "systemtools\\security_left_gray";
                }
            }
            else  //color == ScriptletCategoryResultManager.ScriptletCategoryColor.Green
            {
                if (AppSetting.PAGE_THEME.EnumValue<Theme>() == Theme.icebank)
                {
                    if (MainController.Instance.CustomizationManager.IsRunningAtNetbookResolution)
                    {
                        systemSecurityButton.BackgroundImage = ImageManagerFactory.GetImage("systemtools\\nb_security_btn_green");
                    }
                    else
                    {
                        systemSecurityButton.BackgroundImage = ImageManagerFactory.GetImage("systemtools\\security_left_green_ice");
                    }
                    systemSecurityButton.LeftImage = null;
                }
                else
                {
                    systemSecurityButton.LeftImage = "systemtools\\security_left_green";
                }
            }

            // Forces a repaint so the new images show at once.
            systemSecurityButton.Invalidate();
        }

        /// <summary>
        /// The offers panel is created only for non-pelvitia styles, so adPanel_ stays null under
        /// pelvitia.
        /// </summary>
        private void InitBorderImagePanels()
        {
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() != PageStyle.system_tools_pelvitia)
            {
                InitializeAdvertisementPanel();
            }

            // Replaces the designer's placeholder image set. Under pelvitia the advertisement
            // panel keeps its placeholder, because only InitializeAdvertisementPanel changes it.
            systemInformationPanel.ImageSet = "container";
            var sysInfo = new SystemSummaryTable();
            sysInfo.Dock = DockStyle.Fill;
            sysInfo.Margin = new Padding(0);

            // The ots, pelvitia and ots_tonopah styles hide the serial number and warranty. All
            // other styles hide the BIOS instead.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                sysInfo.ShowSerial = false;
                sysInfo.ShowWarranty = false;
            }
            else
            {
                sysInfo.ShowBios = false;
            }

            // The icebank theme uses its own summary background, stretched to fit the panel.
            systemSummaryPanel.BackgroundImage = AppSetting.PAGE_THEME.EnumValue<Theme>() != Theme.icebank
                                           ? ImageManagerFactory.GetImage("systemtools\\sys_info_breadcrumb_container")
                                           : ImageManagerFactory.GetImage("systemtools\\sys_info_breadcrumb_container_ice");
            systemSummaryPanel.BackgroundImageLayout = ImageLayout.Stretch;
            systemSummaryPanel.Controls.Add(sysInfo);
        }

        /// <summary>
        /// Only the container's WebBrowser is placed in the panel. Adding "Offers" makes the button
        /// requirement wait for DisplayOffers to complete it.
        /// </summary>
        private void InitializeAdvertisementPanel()
        {
            advertisementPanel.ImageSet = "container";
            adPanel_ = new ScriptletContainer("Offers", "OfferDisplay", DisplayStyle.ExpandedOffer, true);
            adPanel_.WebBrowser.Dock = DockStyle.Fill;
            advertisementPanel.Controls.Add(adPanel_.WebBrowser);
            buttonEnabler_.Add("Offers");
        }

        /// <summary>
        /// The callback turns on all five buttons and tells the controller to enable navigation.
        /// "AllScriptlets" is added only when the health or security category has not finished
        /// loading.
        /// </summary>
        private void InitButtonEnabler()
        {
            buttonEnabler_ = new RequirementHandler(() =>
            {
                systemHealthButton.Enabled = true;
                systemSecurityButton.Enabled = true;
                diagAndToolsButton.Enabled = true;
                toolsButton.Enabled = true;
                optionalButton.Enabled = true;
                MainController.Instance.EnableNavigation(true);
            });
            var loader = MainController.Instance.ScriptletLoader;
            if (!loader.IsCategoryComplete(Category.HealthActionItem) || !loader.IsCategoryComplete(Category.SecurityActionItem))
            {
                buttonEnabler_.Add("AllScriptlets");
            }
        }

        private void InitButtons()
        {
            // Keeps the buttons in step with the controller's navigation state. Dispose removes
            // this subscription.
            MainController.Instance.OnEnableNavigation += OnEnableButtonNavigation;

            #region systeHealthButton properties
            systemHealthButton.CenterLabel.Text = MeldanixLocalization.GetString("Homebutton.systemhealth.title");
            // Both large buttons start gray until a color callback reports a category color.
            systemHealthButton.LeftImage = "systemtools\\health_left_gray";
            systemHealthButton.BackgroundImage = AppSetting.PAGE_THEME.EnumValue<Theme>() != Theme.icebank
                                           ? ImageManagerFactory.GetImage("systemtools\\button_left_large")
                                           : ImageManagerFactory.GetImage("systemtools\\button_left_large_ice");
            #endregion

            #region systemSecurityButton properties
            systemSecurityButton.CenterLabel.Text = MeldanixLocalization.GetString("Homebutton.systemsecurity.title");
            systemSecurityButton.LeftImage = "systemtools\\security_left_gray";
            systemSecurityButton.BackgroundImage = AppSetting.PAGE_THEME.EnumValue<Theme>() != Theme.icebank
                                           ? ImageManagerFactory.GetImage("systemtools\\button_left_large")
                                           : ImageManagerFactory.GetImage("systemtools\\button_left_large_ice");
            #endregion

            #region diagAndToolsButton properties
            diagAndToolsButton.CenterLabel.Text = MeldanixLocalization.GetString("Homebutton.diagntools.title");
            diagAndToolsButton.LeftImage = @"systemtools\diagnostics_left_gray";
            diagAndToolsButton.BackgroundImage = AppSetting.PAGE_THEME.EnumValue<Theme>() != Theme.icebank
                                           ? ImageManagerFactory.GetImage(@"systemtools\button_left_large")
                                           : ImageManagerFactory.GetImage(@"systemtools\button_left_large_ice");
            #endregion

            #region toolsButton properties
            toolsButton.BackgroundImage = AppSetting.PAGE_THEME.EnumValue<Theme>() != Theme.icebank
                                        ? ImageManagerFactory.GetImage(@"systemtools\button_left_small")
                                        : ImageManagerFactory.GetImage(@"systemtools\button_left_small_ice");
            #endregion
            toolsButton.Text = MeldanixLocalization.GetString("Systemtoolsheader.label.utilities");

            #region optionalButton properties
            optionalButton.BackgroundImage = AppSetting.PAGE_THEME.EnumValue<Theme>() != Theme.icebank
                                           ? ImageManagerFactory.GetImage(@"systemtools\button_left_small")
                                           : ImageManagerFactory.GetImage(@"systemtools\button_left_small_ice");
            #endregion
            optionalButton.Text = MeldanixLocalization.GetString("support");
            // The icebank theme gets black text; every other theme gets white.
            toolsButton.ForeColor = optionalButton.ForeColor = AppSetting.PAGE_THEME.EnumValue<Theme>() != Theme.icebank
                                                                ? Color.White : Color.Black;
        }

        /// <summary>
        /// Applies the controller's navigation flag to all five buttons at once.
        /// </summary>
        private void OnEnableButtonNavigation(bool enabled)
        {
            systemHealthButton.Enabled = enabled;
            systemSecurityButton.Enabled = enabled;
            diagAndToolsButton.Enabled = enabled;
            toolsButton.Enabled = enabled;
            optionalButton.Enabled = enabled;
        }

        /// <summary>
        /// Each click handler hands one page-navigation action to the ActionManager; this one opens
        /// the diagnostics page.
        /// </summary>
        void diagAndToolsButton_MouseClick_Common(object sender, MouseEventArgs e)
        {
            MainController.Instance.ActionManager.Execute(new ShowDiagnosticPage());
        }

        void systemSecurityButton_MouseClick_Common(object sender, MouseEventArgs e)
        {
            MainController.Instance.ActionManager.Execute(new ShowSystemSecurityPage());
        }

        /// <summary>
        /// Logs the click before executing, unlike the other handlers.
        /// </summary>
        void systemHealthButton_MouseClick_Common(object sender, MouseEventArgs e)
        {
            LOG.Debug("Pushing system health button.");
            MainController.Instance.ActionManager.Execute(new ShowSystemHealthPage());
        }

        /// <summary>
        /// Opens the utilities page; the label shows the localized utilities text.
        /// </summary>
        void toolsButton_MouseClick(object sender, MouseEventArgs e)
        {
            MainController.Instance.ActionManager.Execute(new ShowUtilitiesPage());
        }

        /// <summary>
        /// Opens the support page; the label's text comes from the "support" string.
        /// </summary>
        void optionalButton_MouseClick(object sender, MouseEventArgs e)
        {
            MainController.Instance.ActionManager.Execute(new ShowSupportPage());
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Unsubscribing happens only on the managed path and only when components exist.
            if (disposing && (components != null))
            {
                components.Dispose();
                // An exception while unsubscribing is caught and only its message read, so
                // base.Dispose still runs.
                try
                {
                    MainController.Instance.OnEnableNavigation -= OnEnableButtonNavigation;
                }
                catch (Exception err)
                {
                    string s = err.Message;
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The three large buttons use HomeTwoImageTextButton, which has a center label, a left
        /// image and a right count label.
        /// </summary>
        private HomeTwoImageTextButton systemSecurityButton;
        private BorderedImagePanel systemInformationPanel;
        private BorderedImagePanel advertisementPanel;
        private HomeTwoImageTextButton systemHealthButton;
        private HomeTwoImageTextButton diagAndToolsButton;
        private BorderedImagePanel systemSummaryPanel;

        /// <summary>
        /// Plain labels that act as the small buttons; they receive MouseClick handlers once
        /// loading completes.
        /// </summary>
        private SmartLabel toolsButton;
        private SmartLabel optionalButton;
        /// <summary>
        /// Starts empty; every page is added at runtime through InsertTab.
        /// </summary>
        private PrettyTabControl infoTab;
        private DoubleBufferedPanel newsPanel;
        private DoubleBufferedPanel troublePanel;
        private DoubleBufferedPanel messagePanel;
        /// <summary>
        /// Filled by InitLogo according to the page style.
        /// </summary>
        private PictureBox logoPictureBox;
        private DoubleBufferedPanel mainPanel;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel2;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainPanel = new meldanix.views.custom.controls.DoubleBufferedPanel(this.components);
            this.doubleBufferedTableLayoutPanel1 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.systemSummaryPanel = new meldanix.views.custom.controls.BorderedImagePanel();
            this.advertisementPanel = new meldanix.views.custom.controls.BorderedImagePanel();
            this.systemInformationPanel = new meldanix.views.custom.controls.BorderedImagePanel();
            this.infoTab = new meldanix.views.custom.controls.PrettyTabControl();
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.doubleBufferedTableLayoutPanel2 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.systemHealthButton = new meldanix.views.custom.controls.systemtools.HomeTwoImageTextButton();
            this.optionalButton = new meldanix.views.custom.controls.SmartLabel();
            this.diagAndToolsButton = new meldanix.views.custom.controls.systemtools.HomeTwoImageTextButton();
            this.toolsButton = new meldanix.views.custom.controls.SmartLabel();
            this.systemSecurityButton = new meldanix.views.custom.controls.systemtools.HomeTwoImageTextButton();
            this.newsPanel = new meldanix.views.custom.controls.DoubleBufferedPanel(this.components);
            this.troublePanel = new meldanix.views.custom.controls.DoubleBufferedPanel(this.components);
            this.messagePanel = new meldanix.views.custom.controls.DoubleBufferedPanel(this.components);
            this.mainPanel.SuspendLayout();
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            this.systemInformationPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.doubleBufferedTableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.doubleBufferedTableLayoutPanel1);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(880, 531);
            this.mainPanel.TabIndex = 15;
            this.mainPanel.ThisThumbScroll = true;
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 2;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 223F));
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.systemSummaryPanel, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.advertisementPanel, 1, 2);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.systemInformationPanel, 1, 1);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.logoPictureBox, 0, 2);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.doubleBufferedTableLayoutPanel2, 0, 1);
            this.doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 3;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 96F));
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(880, 531);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 15;
            // 
            // systemSummaryPanel
            // 
            this.systemSummaryPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.systemSummaryPanel.BackColor = System.Drawing.Color.Transparent;
            this.doubleBufferedTableLayoutPanel1.SetColumnSpan(this.systemSummaryPanel, 2);
            this.systemSummaryPanel.ImageSet = "foobar";
            this.systemSummaryPanel.Location = new System.Drawing.Point(3, 3);
            this.systemSummaryPanel.Name = "systemSummaryPanel";
            this.systemSummaryPanel.Size = new System.Drawing.Size(874, 35);
            this.systemSummaryPanel.TabIndex = 11;
            // 
            // advertisementPanel
            // 
            this.advertisementPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advertisementPanel.BackColor = System.Drawing.Color.Transparent;
            this.advertisementPanel.ImageSet = "foobar";
            this.advertisementPanel.Location = new System.Drawing.Point(226, 438);
            this.advertisementPanel.Name = "advertisementPanel";
            this.advertisementPanel.Size = new System.Drawing.Size(651, 90);
            this.advertisementPanel.TabIndex = 7;
            // 
            // systemInformationPanel
            // 
            this.systemInformationPanel.AutoScroll = true;
            this.systemInformationPanel.BackColor = System.Drawing.Color.Transparent;
            this.systemInformationPanel.Controls.Add(this.infoTab);
            this.systemInformationPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.systemInformationPanel.ImageSet = "foobar";
            this.systemInformationPanel.Location = new System.Drawing.Point(226, 44);
            this.systemInformationPanel.Name = "systemInformationPanel";
            this.systemInformationPanel.Size = new System.Drawing.Size(651, 388);
            this.systemInformationPanel.TabIndex = 6;
            // 
            // infoTab
            // 
            this.infoTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoTab.Location = new System.Drawing.Point(0, 0);
            this.infoTab.myBackColor = System.Drawing.Color.Transparent;
            this.infoTab.Name = "infoTab";
            this.infoTab.SelectedIndex = 0;
            this.infoTab.Size = new System.Drawing.Size(651, 388);
            this.infoTab.TabIndex = 14;
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Location = new System.Drawing.Point(3, 438);
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new System.Drawing.Size(208, 90);
            this.logoPictureBox.TabIndex = 14;
            this.logoPictureBox.TabStop = false;
            // 
            // doubleBufferedTableLayoutPanel2
            // 
            this.doubleBufferedTableLayoutPanel2.ColumnCount = 1;
            this.doubleBufferedTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel2.Controls.Add(this.systemHealthButton, 0, 0);
            this.doubleBufferedTableLayoutPanel2.Controls.Add(this.optionalButton, 0, 4);
            this.doubleBufferedTableLayoutPanel2.Controls.Add(this.diagAndToolsButton, 0, 2);
            this.doubleBufferedTableLayoutPanel2.Controls.Add(this.toolsButton, 0, 3);
            this.doubleBufferedTableLayoutPanel2.Controls.Add(this.systemSecurityButton, 0, 1);
            this.doubleBufferedTableLayoutPanel2.Location = new System.Drawing.Point(3, 44);
            this.doubleBufferedTableLayoutPanel2.Name = "doubleBufferedTableLayoutPanel2";
            this.doubleBufferedTableLayoutPanel2.RowCount = 6;
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel2.Size = new System.Drawing.Size(217, 388);
            this.doubleBufferedTableLayoutPanel2.TabIndex = 15;
            // 
            // systemHealthButton
            // 
            this.systemHealthButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.systemHealthButton.BackColor = System.Drawing.Color.Transparent;
            this.systemHealthButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.systemHealthButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.systemHealthButton.Location = new System.Drawing.Point(0, 0);
            this.systemHealthButton.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.systemHealthButton.Name = "systemHealthButton";
            this.systemHealthButton.Size = new System.Drawing.Size(215, 73);
            this.systemHealthButton.TabIndex = 9;
            // 
            // optionalButton
            // 
            this.optionalButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.optionalButton.ApplyDialogStyle = true;
            this.optionalButton.Location = new System.Drawing.Point(0, 249);
            this.optionalButton.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.optionalButton.Name = "optionalButton";
            this.optionalButton.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.optionalButton.Size = new System.Drawing.Size(215, 21);
            this.optionalButton.TabIndex = 13;
            this.optionalButton.Text = "smartLabel2";
            this.optionalButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.optionalButton.UseMnemonic = false;
            // 
            // diagAndToolsButton
            // 
            this.diagAndToolsButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.diagAndToolsButton.BackColor = System.Drawing.Color.Transparent;
            this.diagAndToolsButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.diagAndToolsButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.diagAndToolsButton.Location = new System.Drawing.Point(0, 152);
            this.diagAndToolsButton.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.diagAndToolsButton.Name = "diagAndToolsButton";
            this.diagAndToolsButton.Size = new System.Drawing.Size(215, 71);
            this.diagAndToolsButton.TabIndex = 10;
            // 
            // toolsButton
            // 
            this.toolsButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.toolsButton.ApplyDialogStyle = true;
            this.toolsButton.Location = new System.Drawing.Point(0, 226);
            this.toolsButton.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.toolsButton.Name = "toolsButton";
            this.toolsButton.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.toolsButton.Size = new System.Drawing.Size(215, 20);
            this.toolsButton.TabIndex = 12;
            this.toolsButton.Text = "smartLabel1";
            this.toolsButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolsButton.UseMnemonic = false;
            // 
            // systemSecurityButton
            // 
            this.systemSecurityButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.systemSecurityButton.BackColor = System.Drawing.Color.Transparent;
            this.systemSecurityButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.systemSecurityButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.systemSecurityButton.Location = new System.Drawing.Point(0, 76);
            this.systemSecurityButton.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.systemSecurityButton.Name = "systemSecurityButton";
            this.systemSecurityButton.Size = new System.Drawing.Size(215, 73);
            this.systemSecurityButton.TabIndex = 2;
            // 
            // newsPanel
            // 
            this.newsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.newsPanel.Location = new System.Drawing.Point(3, 3);
            this.newsPanel.Name = "newsPanel";
            this.newsPanel.Size = new System.Drawing.Size(620, 318);
            this.newsPanel.TabIndex = 0;
            this.newsPanel.ThisThumbScroll = true;
            // 
            // troublePanel
            // 
            this.troublePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.troublePanel.Location = new System.Drawing.Point(3, 3);
            this.troublePanel.Name = "troublePanel";
            this.troublePanel.Size = new System.Drawing.Size(620, 318);
            this.troublePanel.TabIndex = 1;
            this.troublePanel.ThisThumbScroll = true;
            // 
            // messagePanel
            // 
            this.messagePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messagePanel.Location = new System.Drawing.Point(3, 3);
            this.messagePanel.Name = "messagePanel";
            this.messagePanel.Size = new System.Drawing.Size(620, 318);
            this.messagePanel.TabIndex = 0;
            this.messagePanel.ThisThumbScroll = true;
            // 
            // SystemToolsHomePage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainPanel);
            this.Name = "SystemToolsHomePage";
            this.Size = new System.Drawing.Size(880, 531);
            this.mainPanel.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.systemInformationPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.doubleBufferedTableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
