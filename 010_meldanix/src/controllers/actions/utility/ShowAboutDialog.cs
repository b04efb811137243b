/*
 * Shows an about dialog modally, using the lttlite variant for the lttlite style and the standard
 * dialog for every other style. The action reports itself as not cached and always executable.
 */
using meldanix.helpers.externalinterfaces;
using meldanix.views.windows.about;
using System.Windows.Forms;
using meldanix.models.properties;
using meldanix.views.windows.about.lttlite;

namespace meldanix.controllers.actions.utility
{
    class ShowAboutDialog : IAction
    {
        public void Execute()
        {
          if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.lttlite)
          {
            JaldalixLiteAboutDialog jaldalix = new JaldalixLiteAboutDialog();
            // ShowDialog blocks Execute until the dialog closes.
            jaldalix.ShowDialog();
          }
          else
          {
            AboutDialog aboutDialog = new AboutDialog();
            aboutDialog.ShowDialog();
          }
        }

        public bool CacheAction()
        {
            return false;
        }

        public string HeaderString
        {
            get
            {
                // A fixed, unlocalized identifier rather than a localization key.
                return "ShowAboutDialog";
            }
        }

        public bool CanExecute()
        {
            return true;
        }
    }
}
