/*
 * Opens a new ErrorReportForm modally each time it runs, with no style checks. It is not cached,
 * is always executable, and its header is a fixed English string.
 */
using meldanix.controllers.actions.pagenav;
using meldanix.helpers.externalinterfaces;
using meldanix.models.datetime;
using meldanix.models.eventdatastore;
using meldanix.models.properties;
using meldanix.models.scriptlet;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.systemhealth;
using meldanix.views.windows.errorreportform;

namespace meldanix.controllers.actions.utility
{
    public class ShowErrorReportForm : IAction
    {
        public void Execute()
        {
            ErrorReportForm form = new ErrorReportForm();
            // ShowDialog returns only when the form is closed, so Execute does not return until
            // then.
            form.ShowDialog();
        }

        public bool CacheAction()
        {
            return false;
        }

        public string HeaderString
        {
            get
            {
                return "Error Report Form";
            }
        }

        public bool CanExecute()
        {
            return true;
        }
    }
}
