/*
 * Builds the window header: a cyclic slider of navigation icons, settings and help buttons, and
 * minimize and close buttons. The icons are created in a fixed order in the constructor, and later
 * code depends on that order: the health and security color callbacks update the icons by their
 * index in the slider. Each icon's Tag holds the action to run when it is clicked, but click
 * handlers are attached only once the main controller reports that all scriptlets have loaded.
 * Window commands and mouse drags are passed on to the enclosing BorderlessWindow, and each
 * executed page action decides whether the slider and settings button stay enabled and which icon
 * is selected.
 */
using log4net;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.models.alerts;
using meldanix.models.properties;
using meldanix.models.scriptlet;
using meldanix.views.contextmenu;
using meldanix.views.custom.controls;
using meldanix.views.custom.controls.iconslider;
using meldanix.views.custom.controls.systemtools;
using meldanix.views.windows.main;
using System;
using System.Drawing;
using System.Windows.Forms;
namespace meldanix.views.headers.systemtools {
    public partial class SystemToolsHeader : UserControl {
        /// <summary>
        /// The logger is created on first access and the same instance is returned afterwards.
        /// </summary>
        private static log4net.ILog LOG {
            get {
                if (__log == null) {
                    __log = log4net.LogManager.GetLogger (typeof (SystemToolsHeader));
                }
                return __log;
            }
        }
        private static ILog __log;
        /// <summary>
        /// One help menu is created per header and reused every time the help button is clicked.
        /// </summary>
        HelpContextMenu helpMenu = new HelpContextMenu ();

        /// <summary>
        /// Loaded once in the constructor; AssignImages puts the minimize and close images on their
        /// buttons.
        /// </summary>
        private Image minimizeImage;
        private Image maximizeImage;
        private Image closeImage;
        private Image restoreImage;

        /// <summary>
        /// InitializeComponent must run first because every later step uses the designer-created
        /// controls. The rest runs inside one try block, so a failure at any step is logged and all
        /// later steps are skipped, which can leave the header without icons or event
        /// subscriptions.
        /// </summary>
        public SystemToolsHeader () {
            InitializeComponent ();

            try {
                minimizeImage = ImageManagerFactory.GetImage ("minimize_button");
                maximizeImage = ImageManagerFactory.GetImage ("maximize_button");
                closeImage = ImageManagerFactory.GetImage ("close_button");
                restoreImage = ImageManagerFactory.GetImage ("restore_button");

                // UserPaint with AllPaintingInWmPaint makes the control do all of its drawing
                // during WM_PAINT and skip the separate background erase, which reduces flicker.
                this.SetStyle (ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);

                AssignImages ();

                // Health results recolor the icon at index 2 and security results the icon at
                // index 3; both indices depend on the order of the AddSlidingIcon calls below.
                AlertsCache.Instance.mgrScriptCategoryResults.RegisterScriptletChangeForCategory (Category.HealthActionItem, UpdateHealthButtonImage);
                AlertsCache.Instance.mgrScriptCategoryResults.RegisterScriptletChangeForCategory (Category.SecurityActionItem, UpdateSecurityButtonImage);
                this.BackColor = Color.Transparent;


                // Under the GREEN_YELLOW theme both buttons get the plain top image with white
                // text. Every other theme gets the ice image with black text. Both buttons share
                // the same image object.
                settings.Image = help.Image = AppSetting.PAGE_THEME.EnumValue<Theme> () == Theme.GREEN_YELLOW ? ImageManagerFactory.GetImage ("systemtools\\button_top") : ImageManagerFactory.GetImage ("systemtools\\button_top_ice");
                settings.Cursor = help.Cursor = Cursors.Hand;
                settings.ForeColor = help.ForeColor = AppSetting.PAGE_THEME.EnumValue<Theme> () == Theme.GREEN_YELLOW ? Color.White : Color.Black;
                settings.Text = MeldanixLocalization.GetString ("Systemtoolsheader.label.settings");
                help.Text = MeldanixLocalization.GetString ("Systemtoolsheader.label.help");

                // Only the settings button follows this navigation toggle; the help button is not
                // affected, and the slider is controlled by page actions instead.
                MainController.Instance.OnEnableNavigation += delegate (bool enabled) {
                    settings.Enabled = enabled;
                };

                // Icons are added in this order: home (0), utilities (1), health (2), security
                // (3), diagnostics (4), support (5). HeaderString is the key that SetSelectedIcon
                // matches against an executed page action's HeaderString. Every icon starts gray.
                CyclicSlidingIcon homeIcon = new CyclicSlidingIcon ();
                homeIcon.HeaderString = "Home";
                homeIcon.GreenImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_home");
                homeIcon.GrayImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_home_gray");
                homeIcon.GreenHoverImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_home_hover");
                homeIcon.Color = ScriptletCategoryResultManager.ScriptletCategoryColor.gray;
                homeIcon.Title = MeldanixLocalization.GetString ("Systemtoolsheader.label.home");
                // The home, health and security actions are wrapped with a delegate that disables
                // the slider. ActionManager_OnPageActionExecuted later sets the enabled state
                // again.
                homeIcon.Tag = new LaunchButtonAction (new ShowHomePage (), delegate () {
                    iconSliderControl1.Enabled = false;
                });
                iconSliderControl1.AddSlidingIcon (homeIcon);

                CyclicSlidingIcon utilityIcon = new CyclicSlidingIcon ();
                utilityIcon.HeaderString = "Utilities";
                utilityIcon.GreenImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_tools");
                utilityIcon.GrayImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_tools_gray");
                utilityIcon.GreenHoverImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_tools_hover");
                utilityIcon.Color = ScriptletCategoryResultManager.ScriptletCategoryColor.gray;
                utilityIcon.Title = MeldanixLocalization.GetString ("Systemtoolsheader.label.utilities");
                // Utilities, diagnostics and support use the bare page action as the Tag, with no
                // slider-disabling delegate.
                utilityIcon.Tag = new ShowUtilitiesPage ();
                iconSliderControl1.AddSlidingIcon (utilityIcon);

                // Health and security have red and yellow images, plus their hover versions,
                // because their color is changed at run time by the category callbacks. The other
                // icons only have green and gray images.
                CyclicSlidingIcon healthIcon = new CyclicSlidingIcon ();
                healthIcon.HeaderString = "System Health";
                healthIcon.GreenImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_health_green");
                healthIcon.RedImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_health_red");
                healthIcon.YellowImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_health_yellow");
                healthIcon.GrayImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_health_gray");
                healthIcon.GreenHoverImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_health_green_hover");
                healthIcon.RedHoverImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_health_red_hover");
                healthIcon.YellowHoverImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_health_yellow_hover");
                healthIcon.Color = ScriptletCategoryResultManager.ScriptletCategoryColor.gray;
                healthIcon.Title = MeldanixLocalization.GetString ("Homebutton.systemhealth.title");
                healthIcon.Tag = new LaunchButtonAction (new ShowSystemHealthPage (), delegate () {
                    iconSliderControl1.Enabled = false;
                });
                iconSliderControl1.AddSlidingIcon (healthIcon);

                CyclicSlidingIcon securityIcon = new CyclicSlidingIcon ();
                securityIcon.HeaderString = "System Security";
                securityIcon.GreenImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_security_green");
                securityIcon.RedImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_security_red");
                securityIcon.YellowImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_security_yellow");
                securityIcon.GrayImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_security_gray");
                securityIcon.GreenHoverImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_security_green_hover");
                securityIcon.RedHoverImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_security_red_hover");
                securityIcon.YellowHoverImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_security_yellow_hover");
                securityIcon.Color = ScriptletCategoryResultManager.ScriptletCategoryColor.gray;
                securityIcon.Title = MeldanixLocalization.GetString ("Homebutton.systemsecurity.title");
                securityIcon.Tag = new LaunchButtonAction (new ShowSystemSecurityPage (), delegate () {
                    iconSliderControl1.Enabled = false;
                });
                iconSliderControl1.AddSlidingIcon (securityIcon);

                CyclicSlidingIcon diagnosticsIcon = new CyclicSlidingIcon ();
                diagnosticsIcon.HeaderString = "Diagnostics";
                diagnosticsIcon.GreenImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_diagnostics");
                diagnosticsIcon.GrayImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_diagnostics_gray");
                diagnosticsIcon.GreenHoverImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_diagnostics_hover");
                diagnosticsIcon.Color = ScriptletCategoryResultManager.ScriptletCategoryColor.gray;
                diagnosticsIcon.Title = MeldanixLocalization.GetString ("Homebutton.diagntools.title");
                diagnosticsIcon.Tag = new ShowDiagnosticPage ();
                iconSliderControl1.AddSlidingIcon (diagnosticsIcon);

                CyclicSlidingIcon supportIcon = new CyclicSlidingIcon ();
                supportIcon.HeaderString = "Support";
                supportIcon.GreenImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_support");
                supportIcon.GrayImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_support_gray");
                supportIcon.GreenHoverImage = ImageManagerFactory.GetImage ("systemtools\\nav_icon_support_hover");
                supportIcon.Color = ScriptletCategoryResultManager.ScriptletCategoryColor.gray;
                supportIcon.Title = MeldanixLocalization.GetString ("support");
                supportIcon.Tag = new ShowSupportPage ();
                iconSliderControl1.AddSlidingIcon (supportIcon);
                iconSliderControl1.DisplaySize = 5;

                // Click handlers are attached in OnAllScriptletLoadingComplete, so the icons do
                // not react to clicks until this notification arrives.
                MainController.Instance.RegisterAllScriptletLoadingComplete ("SystemToolsHeader", OnAllScriptletLoadingComplete);
                LOG.Debug ("RegisterAllScriptletLoadingComplete(OnAllScriptletLoadingComplete)");

                // Every page action run through the action manager reaches this header, including
                // actions started by other parts of the application.
                MainController.Instance.ActionManager.OnPageActionExecuted += ActionManager_OnPageActionExecuted;
            } catch (Exception ex) {
                String value = ex.Message;
                LOG.Error ("SystemToolsHeader construction failed: " + value, ex);
            }
        }

        /// <summary>
        /// Actions that require disabling to run tests turn off both the slider and the settings
        /// button, and any other action turns both back on. In either case, the icon whose
        /// HeaderString equals the action's HeaderString is then selected.
        /// </summary>
        private void ActionManager_OnPageActionExecuted (object sender, PageActionExecutedEvtArgs e) {
            if (e.PageAction.RequiresDisablingToRunTests ()) {
                iconSliderControl1.Enabled = false;
                settings.Enabled = false;
            } else {
                iconSliderControl1.Enabled = true;
                settings.Enabled = true;
               
            }

            iconSliderControl1.SetSelectedIcon (e.PageAction.HeaderString);
        }

        private void AssignImages () {
            minimizeButton.Image = minimizeImage;
            closeButton.Image = closeImage;
        }

        /// <summary>
        /// Close, minimize and the mouse handlers below only work when the top-level control is a
        /// BorderlessWindow. Hosted in any other form, they do nothing.
        /// </summary>
        private void closeButton_Click (object sender, EventArgs e) {
            BorderlessWindow window = TopLevelControl as BorderlessWindow;
            if (window != null) {
                window.closeButton_Click (sender, e);
            }
        }

        private void minimizeButton_Click (object sender, EventArgs e) {
            BorderlessWindow window = TopLevelControl as BorderlessWindow;
            if (window != null) {
                window.minimizeButton_Click (sender, e);
            }
        }

        /// <summary>
        /// Hover starts a grow animation on the picture box, and leaving it starts a shrink
        /// animation, using the animation settings from the designer.
        /// </summary>
        private void PictureBox_Enter (object sender, EventArgs e) {
            DynamicPictureBox control = sender as DynamicPictureBox;
            if (control != null) {
                control.StartGrow ();
            }
        }

        private void PictureBox_Leave (object sender, EventArgs e) {
            DynamicPictureBox control = sender as DynamicPictureBox;
            if (control != null) {
                control.StartShrink ();
            }
        }

        /// <summary>
        /// The designer wires these three mouse handlers to the header itself, to the outer and
        /// right-hand layout panels, and to the title. A press, move and release on any of them is
        /// handed to the window's header handlers, which turn them into a window drag.
        /// </summary>
        private void SystemToolsHeader_MouseDown (object sender, MouseEventArgs e) {
            BorderlessWindow window = TopLevelControl as BorderlessWindow;
            if (window != null) {
                window.headerTablePanel_MouseDown (sender, e);
            }
        }

        private void SystemToolsHeader_MouseMove (object sender, MouseEventArgs e) {
            BorderlessWindow window = TopLevelControl as BorderlessWindow;
            if (window != null) {
                window.headerTablePanel_MouseMove (sender, e);
            }
        }

        private void SystemToolsHeader_MouseUp (object sender, MouseEventArgs e) {
            BorderlessWindow window = TopLevelControl as BorderlessWindow;
            if (window != null) {
                window.headerTablePanel_MouseUp (sender, e);
            }
        }

        /// <summary>
        /// Settings is opened through the action manager, so it also triggers
        /// ActionManager_OnPageActionExecuted like the slider icons do.
        /// </summary>
        private void settings_Click (object sender, EventArgs e) {
            MainController.Instance.ActionManager.Execute (new ShowApplicationSettingsPage ());
        }

        private void help_Click (object sender, EventArgs e) {
            // The menu opens at x 0 and y equal to the button's height, which places its top-left
            // corner at the button's bottom-left corner.
            helpMenu.GetHelpContextMenuStrip ().Show ((Control)sender, 0, ((Control)sender).Height);
        }

        /// <summary>
        /// The Tag is cast with as, so an icon whose Tag is not an IAction passes null to Execute.
        /// </summary>
        private void OnHeaderIconClicked (object sender, CyclicSlidingIconEventArgs e) {
            var icon = (CyclicSlidingIcon)sender;
            MainController.Instance.ActionManager.Execute (icon.Tag as IAction);
        }
        private void OnAllScriptletLoadingComplete () {
            LOG.Debug ("Called(OnAllScriptletLoadingComplete)");

            // Removing the handler before adding it keeps exactly one subscription per icon, even
            // if this completion callback runs more than once.
            foreach (var icon in iconSliderControl1.SlidingIcons) {
                icon.LoadNormalImage ();
                icon.OnSlidingIconClicked -= OnHeaderIconClicked;
                icon.OnSlidingIconClicked += OnHeaderIconClicked;
            }
        }
        /// <summary>
        /// Index 2 is the health icon and index 3 is the security icon, because of the order in
        /// which the constructor adds them. Invalidate repaints the slider so the new color
        /// appears.
        /// </summary>
        private void UpdateHealthButtonImage (ScriptletCategoryResultManager.ScriptletCategoryColor color) {
            iconSliderControl1.SlidingIcons[2].Color = color;
            iconSliderControl1.Invalidate ();

        }
        private void UpdateSecurityButtonImage (ScriptletCategoryResultManager.ScriptletCategoryColor color) {
            iconSliderControl1.SlidingIcons[3].Color = color;
            iconSliderControl1.Invalidate ();

        }
    }
}
