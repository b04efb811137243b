/*
 * Builds a one-row footer strip with a settings link, a help link, a caption and a small logo,
 * then wires both links to actions run through the shared ActionManager. It listens for each
 * executed page action and greys out both links when that action reports that it requires
 * disabling to run tests, turning them back on otherwise. All visible text comes from
 * MeldanixLocalization, and the colors set here replace the designer's values.
 */
using meldanix.controllers;
using meldanix.controllers.actions.utility;
using meldanix.models.properties;
using meldanix.views.contextmenu;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using meldanix.controllers.actions.pagenav;

namespace meldanix.views.footers.systemtools
{
    public partial class SystemToolsFooter : UserControl
    {
        #region Private Members

        private HelpContextMenu helpMenu = new HelpContextMenu();

        #endregion

        #region Constructors

        public SystemToolsFooter()
        {
            InitializeComponent();
            helpLink.Text = MeldanixLocalization.GetString("HelpWindow.title");
            helpLink.LinkClicked += new LinkLabelLinkClickedEventHandler(helpLink_LinkClicked);

            logoImage.Image = ImageManager.GetImage(@"logos\powered_by");
            // Replaces the designer's 80 with 100, so the initial percentage equals
            // PercentageFinal.
            logoImage.PercentageInitial = 100.0d;
            this.BackColor = System.Drawing.Color.Black;
            // The chained assignment gives both links and the caption the same white text against
            // the footer background.
            helpLink.LinkColor = settingsLink.LinkColor = logoLabel.ForeColor = System.Drawing.Color.White;

            // From here on, each page action executed by the shared ActionManager reaches
            // ActionManager_OnPageActionExecuted below.
            MainController.Instance.ActionManager.OnPageActionExecuted += ActionManager_OnPageActionExecuted;
            settingsLink.Text = MeldanixLocalization.GetString("CUIWindow.tablink.settings");
            settingsLink.LinkClicked += new LinkLabelLinkClickedEventHandler(settingsLink_LinkClicked);
            // SetSmartFontSize returns a font, and assigning it back is what shrinks the caption
            // to Small_1.
            logoLabel.SmartFont = logoLabel.SmartFont.SetSmartFontSize(SmartFontSize.Small_1);
            logoLabel.Text = MeldanixLocalization.GetString("footer.logo");
            // This later assignment is the one that stays, replacing the black set a few lines
            // above.
            this.BackColor = System.Drawing.Color.FromArgb(25, 83, 120);
        }

        #endregion

        #region Non-static methods

        private void helpLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MainController.Instance.ActionManager.Execute(new ShowHelpWindow());
        }

        private void settingsLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MainController.Instance.ActionManager.Execute(new ShowApplicationSettingsPage());
        }

        private void ActionManager_OnPageActionExecuted(object source, PageActionExecutedEvtArgs args)
        {
            // The check runs again on each executed page action, so the links follow whichever
            // action ran last. For example, an action that needs disabling for tests turns both
            // links off, and the next ordinary action turns both back on.
            if (args.PageAction.RequiresDisablingToRunTests())
            {
                helpLink.PrettyEnabled = false;
                settingsLink.PrettyEnabled = false;
            }
            else
            {
                helpLink.PrettyEnabled = true;
                settingsLink.PrettyEnabled = true;
            }
        }
        #endregion
    }
}
