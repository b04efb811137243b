/*
 * Shows a troubleshooter page for the name given at construction, directly and without a care
 * center wrapper. The footer is always hidden and the link panel always kept. The action is
 * cacheable and always executable, and its header is the localized troubleshooter link text.
 */
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.testing;
using meldanix.helpers.externalinterfaces;
using System.Windows.Forms;
using System;
using meldanix.views.pages.actionitemview;
using meldanix.models.properties;
using meldanix.views.pages.testing.scriptconfirmation.veldarex;
using meldanix.models.scriptlet;
using meldanix.views.pages.devicepage;
using meldanix.views.pages.solutions;
using meldanix.views.pages.diagnosticsandtools;
using meldanix.views.pages.support;


namespace meldanix.controllers.actions.pagenav
{
    class ShowTroubleshooterPage : IPageWithSolutionsAction
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used.
        /// </summary>
        private String troubleshooterName_;

        public ShowTroubleshooterPage(string troubleshooterName)
        {
            troubleshooterName_ = troubleshooterName;
        }

        /// <summary>
        /// With this constructor, Execute passes a null name on to TroubleshooterPage.
        /// </summary>
        public ShowTroubleshooterPage() { }

        public bool RequiresDisablingToRunTests()
        {
            return false;
        }

        public bool NeedsFooterHidden()
        {
            return true;
        }

        public bool NeedsLinkPanelHidden()
        {
            return false;
        }

        public void Execute()
        {
            // A new TroubleshooterPage is built on each Execute from the stored name.
            MainController.Instance.SetPage(
                new TroubleshooterPage(troubleshooterName_));
        }

        public bool CacheAction()
        {
            return true;
        }

        public string HeaderString
        {
            get
            {
                return MeldanixLocalization.GetString("Troubleshooter.Link");
            }
        }

        public bool CanExecute()
        {
            return true;
        }
    }
}
