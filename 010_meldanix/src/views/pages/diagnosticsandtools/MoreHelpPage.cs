/*
 * Builds the scrollable help page: four MoreItemControl rows linking to web support, forums,
 * operating system help and the application's help window.
 */
using System.Windows.Forms;

using meldanix.controllers.actions.utility;
using meldanix.models.properties;

namespace meldanix.views.pages.diagnosticsandtools
{
    /// <summary>
    /// class that lays out the more help page
    /// </summary>
    public partial class MoreHelpPage : UserControl
    {
        /// <summary>
        /// The default constructor.
        /// </summary>
        public MoreHelpPage()
        {
            InitializeComponent();
            // Rows must exist before PreferredSize is read below, or the scroll area would not fit
            // them.
            AddHelpItems();
            AutoScrollMinSize = helpItemTable.PreferredSize;
        }

        private void AddHelpItems()
        {
            // The two web rows open addresses taken from application settings; both web rows share
            // one icon, and both help rows share another.
            MoreItemControl.AddItem(ImageManager.GetImage("carecenter\\tools\\web_help"), "Helppage.support.title", new LaunchWebPage(AppSetting.URL_SUPPORT.StringValue), "Helppage.support.desc", helpItemTable);
            MoreItemControl.AddItem(ImageManager.GetImage("carecenter\\tools\\web_help"), "Helppage.forum.title", new LaunchWebPage(AppSetting.URL_FORUMS.StringValue), "Helppage.forum.desc", helpItemTable);
            MoreItemControl.AddItem(ImageManager.GetImage("carecenter\\tools\\help"), "Helppage.winhelp.title", new ShowWindowsOSHelp(""), "Helppage.winhelp.desc", helpItemTable);
            MoreItemControl.AddItem(ImageManager.GetImage("carecenter\\tools\\help"), "Helppage.apphelp.title", new ShowHelpWindow(), "Helppage.apphelp.desc", helpItemTable);
        }

    }
}
