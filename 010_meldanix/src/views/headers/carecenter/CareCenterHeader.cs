/*
 * Draws a black title bar with a title, a home icon and return link, a refresh icon and a help
 * icon. The constructor loads images, tooltips and fonts and subscribes to the action manager's
 * page-action event, which the designer's Dispose unsubscribes. After every page action the
 * handler toggles the home controls and title by whether the home page is shown, moves focus to
 * the help icon, and enables refresh unless the action requires disabling to run tests. The home
 * controls execute ShowHomePage, refresh executes a hardware enumeration, and help opens a context
 * menu below its icon.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.controllers.actions.utility;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;

namespace meldanix.views.headers.carecenter
{
    public partial class CareCenterHeader : UserControl
    {
        public CareCenterHeader()
        {
            InitializeComponent();

            titleLabel.Text = MeldanixLocalization.GetString("welcome.header");
            titleLabel.ForeColor = Color.White;

            // The home icon grows on mouse enter and shrinks on leave; the interval of 40 replaces
            // the designer's 25.
            homePictureBox.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage32("home");
            homePictureBox.PictureAlignment = PictureAlignments.MIDDLE_CENTER;
            homePictureBox.AnimationInterval = 40;
            homePictureBox.Cursor = Cursors.Hand;

            // The black backdrop sets off the white title text and the white link color set in the
            // designer.
            this.BackColor = Color.Black;

            MainController.Instance.ActionManager.OnPageActionExecuted +=
                new EventHandler<PageActionExecutedEvtArgs>(ActionManager_OnPageActionExecuted);

            helpPictureBox.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage("CareCenter\\Help\\HelpAct");
            helpPictureBox.Cursor = Cursors.Hand;
            helpPictureBox.ToolTipText = MeldanixLocalization.GetString("Help.tooltip");

            refreshPictureBox.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage("CareCenter\\refresh");
            refreshPictureBox.Cursor = Cursors.Hand;
            refreshPictureBox.ToolTipText = MeldanixLocalization.GetString("CUIWindow.refreshToolTip");
            // The refresh icon is shown only when the app setting allows it; it is still enabled
            // or disabled per page action.
            refreshPictureBox.Visible = AppSetting.REFRESH_BUTTON_VISIBLE.BoolValue;

            titleLabel.SmartFont = new SmartFont(SmartFontSize.Header_2, SmartFontStyle.Bold);
        }

        /// <summary>
        /// Runs after every page action. The home page hides the home icon and link. Other pages
        /// show them again and change the title.
        /// </summary>
        private void ActionManager_OnPageActionExecuted(object source, PageActionExecutedEvtArgs args)
        {
            // Only ShowHomePage hides the home icon and link and shows the welcome header; any
            // other page action shows them and the generic title.
            if (args.PageAction is ShowHomePage)
            {
                homePictureBox.Visible = false;
                returnToWelcomeLink.Visible = false;
                titleLabel.Text = MeldanixLocalization.GetString("welcome.header");
            }
            else
            {
                homePictureBox.Visible = true;
                returnToWelcomeLink.Visible = true;
                titleLabel.Text = MeldanixLocalization.GetString("title");
            }

            // Focus moves to the help icon after every page action, which also switches it to its
            // focus image through the Enter handler.
            helpPictureBox.Focus();

            if (args.PageAction.RequiresDisablingToRunTests())
            {
                refreshPictureBox.Enabled = false;
                return;
            }
            refreshPictureBox.Enabled = true;
        }

        private void returnToWelcomeLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Both this link and the home icon execute the same ShowHomePage action that the
            // page-action handler checks for.
            MainController.Instance.ActionManager.Execute(new ShowHomePage());
        }

        private void homePictureBox_Click(object sender, EventArgs e)
        {
            MainController.Instance.ActionManager.Execute(new ShowHomePage());
        }

        private void homePictureBox_MouseEnter(object sender, EventArgs e)
        {
            homePictureBox.StartGrow();
        }

        private void homePictureBox_MouseLeave(object sender, EventArgs e)
        {
            homePictureBox.StartShrink();
        }

        private void helpPictureBox_MouseEnter(object sender, EventArgs e)
        {
            // The help icon uses HelpAct at rest, HelpRollo on hover, HelpClick while pressed and
            // HelpFocus while focused; leaving and releasing restore HelpAct.
            helpPictureBox.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage("CareCenter\\Help\\HelpRollo");
        }

        private void helpPictureBox_MouseLeave(object sender, EventArgs e)
        {
            helpPictureBox.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage("CareCenter\\Help\\HelpAct");
        }

        private void helpPictureBox_MouseClick(object sender, MouseEventArgs e)
        {
            Control control = (Control)sender;
            // The menu opens at the icon's bottom-left corner.
            helpMenu.GetHelpContextMenuStrip().Show(control, 0, control.Height);
        }

        private void helpPictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            helpPictureBox.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage("CareCenter\\Help\\HelpClick");
        }

        private void helpPictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            helpPictureBox.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage("CareCenter\\Help\\HelpAct");
        }

        private void helpPictureBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Return opens the same menu as a click; Handled stops further processing of the
                // key.
                e.Handled = true;
                Control control = (Control)sender;
                helpMenu.GetHelpContextMenuStrip().Show(control, 0, control.Height);
            }
        }

        private void helpPictureBox_FocusEnter(object sender, EventArgs e)
        {
            helpPictureBox.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage("CareCenter\\Help\\HelpFocus");
        }

        private void helpPictureBox_FocusLeave(object sender, EventArgs e)
        {
            helpPictureBox.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage("CareCenter\\Help\\HelpAct");
        }

        private void refreshPictureBox_MouseClick(object sender, MouseEventArgs e)
        {
            bool refreshAll = true;
            // Both the click and the Return key execute the same EnumerateHardwareAction with both
            // flags true.
            MainController.Instance.ActionManager.Execute(new EnumerateHardwareAction(true, refreshAll));
        }

        private void refreshPictureBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                bool refreshAll = true;
                MainController.Instance.ActionManager.Execute(new EnumerateHardwareAction(true, refreshAll));
            }
        }
    }
}
