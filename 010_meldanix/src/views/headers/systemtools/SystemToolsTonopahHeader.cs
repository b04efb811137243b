/*
 * Builds the header strip across the top of the main window. It fills a cyclic icon slider with
 * five navigation tiles (home, utilities, health, security, diagnostics), sets up theme-dependent
 * settings and help buttons, and passes close, minimize and drag gestures on to the hosting
 * BorderlessWindow. Every tile starts gray. The health and security tiles are recolored through
 * alert cache callbacks that find them by their fixed slider position. Click handlers are attached
 * only when all scriptlets have finished loading, and each executed page action decides whether
 * the slider and the settings button are enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using meldanix.helpers.externalinterfaces;
using meldanix.models.alerts;
using meldanix.models.properties;
using meldanix.models.scriptlet;
using meldanix.controllers;
using meldanix.controllers.actions;
using meldanix.controllers.actions.pagenav;
using meldanix.views.custom.controls;
using System.Drawing.Drawing2D;

using meldanix.views.custom.controls.iconslider;
using meldanix.views.windows.main;
using meldanix.views.contextmenu;

namespace meldanix.views.headers.systemtools
{
    public partial class SystemToolsTonopahHeader : UserControl
    {
        /// <summary>
        /// One menu instance is kept for the control's lifetime and reused on every help click.
        /// </summary>
        private HelpContextMenu helpMenu = new HelpContextMenu();

        public SystemToolsTonopahHeader()
        {
            InitializeComponent();

            // An exception anywhere in this block stops the remaining setup steps but is not
            // rethrown. The control is still constructed, with only the steps before the failure
            // applied.
            try
            {
                minimizeImage = ImageManager.GetImage("minimize_button");
                maximizeImage = ImageManager.GetImage("maximize_button");
                closeImage = ImageManager.GetImage("close_button");
                restoreImage = ImageManager.GetImage("restore_button");

                // With AllPaintingInWmPaint, background erasing is folded into the paint message,
                // which cuts flicker behind the transparent child controls.
                SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);

                // Must run after the image loads above, because it copies the minimize and close
                // images into the picture boxes. The maximize and restore images are loaded but
                // are not assigned to anything here.
                AssignImages();

                // Register to Alert Cache Events
                AlertsCache.Instance.mgrScriptCategoryResults.RegisterScriptletChangeForCategory(
                    Category.HealthActionItem,
                    UpdateHealthButtonImage);
                // Both callbacks write to fixed slider positions, 2 for health and 3 for security.
                // They therefore depend on the tiles being added below in exactly the home,
                // utilities, health, security, diagnostics order.
                AlertsCache.Instance.mgrScriptCategoryResults.RegisterScriptletChangeForCategory(
                    Category.SecurityActionItem,
                    UpdateSecurityButtonImage);

                this.BackColor = Color.Transparent;

                // Both buttons share one background image: the plain variant under the dark theme,
                // the "ice" variant under any other theme.
                settings.Image = help.Image = (AppSetting.PAGE_THEME.EnumValue<Theme>() == Theme.DARK)
                    ? ImageManager.GetImage("systemtools\\button_top")
                    : ImageManager.GetImage("systemtools\\button_top_ice");

                settings.Cursor = help.Cursor = Cursors.Hand;
                // The text colour follows the same theme test as the image: white on dark, black
                // otherwise.
                settings.ForeColor = help.ForeColor = (AppSetting.PAGE_THEME.EnumValue<Theme>() == Theme.DARK) ? Color.White : Color.Black;
                settings.Text = MeldanixLocalization.GetString("Systemtoolsheader.label.settings");
                help.Text = MeldanixLocalization.GetString("Systemtoolsheader.label.help");

                // The settings button is also toggled in ActionManager_OnPageActionExecuted.
                // Whichever of the two events fires last decides its state.
                MainController.Instance.OnEnableNavigation += (enabled =>
                {
                    settings.Enabled = enabled;
                });

                // Home Tile
                CyclicSlidingIcon csi = new CyclicSlidingIcon();
                // Tiles are added in order, and that order is the index used by the color
                // callbacks: home is 0, utilities 1, health 2, security 3, diagnostics 4.
                csi.GreenImage = ImageManager.GetImage("systemtools\\nav_icon_home");
                csi.GrayImage = ImageManager.GetImage("systemtools\\nav_icon_home_gray");
                csi.GreenHoverImage = ImageManager.GetImage("systemtools\\nav_icon_home_hover");
                // Every tile starts gray. Only the health and security tiles are ever recolored by
                // this control.
                csi.Color = ScriptletCategoryResultManager.ScriptletCategoryColor.gray;
                csi.Title = MeldanixLocalization.GetString("Systemtoolsheader.label.home");
                // The Tag holds the action a click executes. Wrapping it in LaunchButtonAction
                // disables the whole slider before the home page action runs. The utilities and
                // diagnostics tiles get bare page actions, so the slider is not disabled when they
                // launch.
                csi.Tag = new LaunchButtonAction(new ShowHomePage(),
                    () => { this.iconSliderControl1.Enabled = false; });
                this.iconSliderControl1.AddSlidingIcon(csi);

                // Utility Tile
                csi = new CyclicSlidingIcon();
                csi.GreenImage = ImageManager.GetImage("systemtools\\nav_icon_tools");
                csi.GrayImage = ImageManager.GetImage("systemtools\\nav_icon_tools_gray");
                csi.GreenHoverImage = ImageManager.GetImage("systemtools\\nav_icon_tools_hover");
                csi.Color = ScriptletCategoryResultManager.ScriptletCategoryColor.gray;
                csi.Title = MeldanixLocalization.GetString("Systemtoolsheader.label.utilities");
                csi.Tag = new ShowUtilitiesPage();
                this.iconSliderControl1.AddSlidingIcon(csi);

                // Health Tile
                csi = new CyclicSlidingIcon();
                // Only the health and security tiles supply red and yellow images and hover
                // images, because only their color changes after construction.
                csi.GreenImage = ImageManager.GetImage("systemtools\\nav_icon_health_green");
                csi.RedImage = ImageManager.GetImage("systemtools\\nav_icon_health_red");
                csi.YellowImage = ImageManager.GetImage("systemtools\\nav_icon_health_yellow");
                csi.GrayImage = ImageManager.GetImage("systemtools\\nav_icon_health_gray");
                csi.GreenHoverImage = ImageManager.GetImage("systemtools\\nav_icon_health_green_hover");
                csi.RedHoverImage = ImageManager.GetImage("systemtools\\nav_icon_health_red_hover");
                csi.YellowHoverImage = ImageManager.GetImage("systemtools\\nav_icon_health_yellow_hover");
                csi.Color = ScriptletCategoryResultManager.ScriptletCategoryColor.gray;
                csi.Title = MeldanixLocalization.GetString("Homebutton.systemhealth.title");
                csi.Tag = new LaunchButtonAction(new ShowSystemHealthPage(),
                    () => { this.iconSliderControl1.Enabled = false; });
                this.iconSliderControl1.AddSlidingIcon(csi);

                // Security Tile
                csi = new CyclicSlidingIcon();
                csi.GreenImage = ImageManager.GetImage("systemtools\\nav_icon_security_green");
                csi.RedImage = ImageManager.GetImage("systemtools\\nav_icon_security_red");
                csi.YellowImage = ImageManager.GetImage("systemtools\\nav_icon_security_yellow");
                csi.GrayImage = ImageManager.GetImage("systemtools\\nav_icon_security_gray");
                csi.GreenHoverImage = ImageManager.GetImage("systemtools\\nav_icon_security_green_hover");
                csi.RedHoverImage = ImageManager.GetImage("systemtools\\nav_icon_security_red_hover");
                csi.YellowHoverImage = ImageManager.GetImage("systemtools\\nav_icon_security_yellow_hover");
                csi.Color = ScriptletCategoryResultManager.ScriptletCategoryColor.gray;
                csi.Title = MeldanixLocalization.GetString("Homebutton.systemsecurity.title");
                csi.Tag = new LaunchButtonAction(new ShowSystemSecurityPage(),
                    () => { this.iconSliderControl1.Enabled = false; });
                this.iconSliderControl1.AddSlidingIcon(csi);

                // Diagnostic Tile
                csi = new CyclicSlidingIcon();
                csi.GreenImage = ImageManager.GetImage("systemtools\\nav_icon_diagnostics2");
                csi.GrayImage = ImageManager.GetImage("systemtools\\nav_icon_diagnostics2_gray");
                csi.GreenHoverImage = ImageManager.GetImage("systemtools\\nav_icon_diagnostics2_hover");
                csi.Color = ScriptletCategoryResultManager.ScriptletCategoryColor.gray;
                csi.Title = MeldanixLocalization.GetString("Homebutton.diagntools.title");
                csi.Tag = new ShowDiagnosticPage();
                this.iconSliderControl1.AddSlidingIcon(csi);

                // Set after all five tiles are added, and it matches their count.
                this.iconSliderControl1.DisplaySize = 5;

                // Click handlers are attached in this completion callback, so tiles do nothing
                // when clicked until scriptlet loading completes.
                MainController.Instance.RegisterAllScriptletLoadingComplete("SystemToolsHeader", OnAllScriptletLoadingComplete);

                MainController.Instance.ActionManager.OnPageActionExecuted += ActionManager_OnPageActionExecuted;
            }
            catch (Exception exc)
            {
                string msg = exc.Message;
            }
        }

        /// <summary>
        /// Event handler for page action execution
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">event arguments</param>
        private void ActionManager_OnPageActionExecuted(object sender, PageActionExecutedEvtArgs e)
        {
            // Runs after every page action. Actions that need disabling while tests run turn off
            // both the slider and settings. Any other action turns them back on, which also
            // re-enables a slider that a LaunchButtonAction disabled.
            if (e.PageAction.RequiresDisablingToRunTests())
            {
                this.iconSliderControl1.Enabled = false;
                this.settings.Enabled = false;
            }
            else
            {
                this.iconSliderControl1.Enabled = true;
                this.settings.Enabled = true;
            }
        }

        private void AssignImages()
        {
            minimizeButton.Image = minimizeImage;
            closeButton.Image = closeImage;
        }

        /// <summary>
        /// Close and minimize Main Window
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            // If the top-level form is not a BorderlessWindow, the click is ignored. The minimize
            // handler and the mouse handlers follow the same rule.
            BorderlessWindow bw = this.TopLevelControl as BorderlessWindow;
            if (bw != null)
            {
                bw.closeButton_Click(sender, e);
            }
        }

        private void minimizeButton_Click(object sender, EventArgs e)
        {
            BorderlessWindow bw = this.TopLevelControl as BorderlessWindow;
            if (bw != null)
            {
                bw.minimizeButton_Click(sender, e);
            }
        }

        private void PictureBox_Enter(object sender, EventArgs e)
        {
            DynamicPictureBox pb = sender as DynamicPictureBox;
            if (pb != null)
            {
                // The picture box grows on mouse enter and shrinks again on mouse leave, using the
                // animation settings given to each box.
                pb.StartGrow();
            }
        }

        private void PictureBox_Leave(object sender, EventArgs e)
        {
            DynamicPictureBox pb = sender as DynamicPictureBox;
            if (pb != null)
            {
                pb.StartShrink();
            }
        }

        /// <summary>
        /// Mouse Events to handle window moving
        /// </summary>
        private void SystemToolsHeader_MouseDown(object sender, MouseEventArgs e)
        {
            // These three handlers are attached to the header itself, the outer and right-hand
            // layout panels, and the title. Pressing and dragging on any of them reaches the
            // window's own header drag logic, with the original sender and event arguments passed
            // through.
            BorderlessWindow bw = this.TopLevelControl as BorderlessWindow;
            if (bw != null)
            {
                bw.headerTablePanel_MouseDown(sender, e);
            }
        }

        private void SystemToolsHeader_MouseMove(object sender, MouseEventArgs e)
        {
            BorderlessWindow bw = this.TopLevelControl as BorderlessWindow;
            if (bw != null)
            {
                bw.headerTablePanel_MouseMove(sender, e);
            }
        }

        private void SystemToolsHeader_MouseUp(object sender, MouseEventArgs e)
        {
            BorderlessWindow bw = this.TopLevelControl as BorderlessWindow;
            if (bw != null)
            {
                bw.headerTablePanel_MouseUp(sender, e);
            }
        }

        private void settings_Click(object sender, EventArgs e)
        {
            // The settings page action is executed directly, without a LaunchButtonAction wrapper,
            // so this click does not itself disable the slider.
            MainController.Instance.ActionManager.Execute(new ShowApplicationSettingsPage());
        }

        private void help_Click(object sender, EventArgs e)
        {
            // The menu opens at (0, Height) relative to the button, which places it just below the
            // button's bottom-left corner.
            helpMenu.GetHelpContextMenuStrip().Show((Control)sender, 0, ((Control)sender).Height);
        }

        private void OnHeaderIconClicked(object sender, CyclicSlidingIconEventArgs e)
        {
            // The clicked tile's Tag, set in the constructor, is handed to the action manager as
            // the action to execute.
            CyclicSlidingIcon cyclicIcon = (CyclicSlidingIcon)sender;
            MainController.Instance.ActionManager.Execute(cyclicIcon.Tag as IAction);
        }

        /// <summary>
        /// Only load the images when all the scriptlets are completed
        /// </summary>
        private void OnAllScriptletLoadingComplete()
        {
            // reload the images
            foreach (var item in this.iconSliderControl1.SlidingIcons)
            {
                // Removing the handler before adding it keeps exactly one subscription per tile
                // even if this callback runs more than once. For a field-like event, removing a
                // handler that was never attached does nothing.
                item.LoadNormalImage();
                item.OnSlidingIconClicked -= new CyclicSlidingIconClicked(OnHeaderIconClicked);
                item.OnSlidingIconClicked += new CyclicSlidingIconClicked(OnHeaderIconClicked);
            }
        }

        private void UpdateHealthButtonImage(ScriptletCategoryResultManager.ScriptletCategoryColor color)
        {
            // Index 2 is the health tile. Invalidate repaints the slider so the new color's image
            // is shown.
            this.iconSliderControl1.SlidingIcons[2].Color = color;
            this.iconSliderControl1.Invalidate();
        }
    
        private void UpdateSecurityButtonImage(ScriptletCategoryResultManager.ScriptletCategoryColor color)
        {
            // Index 3 is the security tile. Like the health update, it depends on the tile order
            // set in the constructor.
            this.iconSliderControl1.SlidingIcons[3].Color = color;
            this.iconSliderControl1.Invalidate();
        }
    }

    /// <summary>
    /// Wraps another action. Execute first runs a caller-supplied callback, then sends the wrapped
    /// action to the action manager. Every other member delegates to the wrapped action.
    /// </summary>
    class LaunchButtonAction : IAction
    {
        private AdditionalAction additional_;
        private IAction subAction_;

        public delegate void AdditionalAction();

        public LaunchButtonAction(IAction subAction, AdditionalAction additional)
        {
            subAction_ = subAction;
            additional_ = additional;
        }

        public void Execute()
        {
            // The callback runs before the wrapped action is submitted and regardless of what the
            // action manager then does with it. For the tiles built here, that means the slider is
            // disabled even before the page action starts.
            additional_();
            MainController.Instance.ActionManager.Execute(subAction_);
        }

        /// <summary>
        /// Caching, header text and executability all come from the wrapped action, so the action
        /// manager treats this wrapper like the page it launches.
        /// </summary>
        public bool CacheAction()
        {
            return subAction_.CacheAction();
        }

        public string HeaderString
        {
            get { return subAction_.HeaderString; }
        }

        public bool CanExecute()
        {
            return subAction_.CanExecute();
        }
    }
}
