/*
 * Shows the script editor confirmation page directly, without a care center wrapper. The action
 * can execute only while the script runner reports that no tests are running. It never hides the
 * footer or link panel, is cacheable, and uses the localized test confirmation title as its
 * header.
 */
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.testing;
using meldanix.helpers.externalinterfaces;
using System.Windows.Forms;
using meldanix.views.pages.actionitemview;
using meldanix.models.properties;
using meldanix.views.pages.testing.scriptconfirmation.veldarex;
using meldanix.models.scriptlet;
using meldanix.views.pages.devicepage;
using meldanix.views.pages.solutions;
using log4net;
using asapi;
using meldanix.views.pages.diagnosticsandtools;


namespace meldanix.controllers.actions.pagenav
{
    class ShowScriptEditorPage : IPageAction
    {
        /// <summary>
        /// Backing field for LOG. It stays null until the property is first read.
        /// </summary>
        private static ILog __log;

        private static ILog LOG
        {
            get
            {
                // The logger is created on first access and then kept in the static field for
                // later reads.
                if (__log == null)
                {
                    __log = LogManager.GetLogger(typeof(ShowScriptEditorPage));
                }
                return __log;
            }
        }


        public void Execute()
        {
            MainController.Instance.SetPage(
                new ScriptEditorConfirmationPage());
        }

        public bool CacheAction()
        {
            return true;
        }

        public bool CanExecute()
        {
            // While tests are running, this returns false, so the editor confirmation is not
            // offered during a run.
            if (ScriptRunner.instance().areTestsRunning())
                return false;
            return true;
        }

        public string HeaderString
        {
            get
            {
                return MeldanixLocalization.GetString("generic_TEST_CONFIRMATION_TITLE");
            }
        }

        public bool RequiresDisablingToRunTests()
        {
            return false;
        }

        public bool NeedsFooterHidden()
        {
            return false;
        }

        public bool NeedsLinkPanelHidden()
        {
            return false;
        }
    }
}
