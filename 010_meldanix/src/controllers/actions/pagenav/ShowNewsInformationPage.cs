/*
 * Shows the news and information page, obtained from the page manager through the factory for that
 * category, and then marks the matching link panel button as current. Unlike the care center
 * actions, it hides neither the footer nor the link panel under any style. It is cacheable and
 * always executable.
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
using meldanix.views.pages.diagnosticsandtools;


namespace meldanix.controllers.actions.pagenav
{
    public class ShowNewsInformationPage : IPageAction
    {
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

        public void Execute()
        {
            // The page manager decides which page object is returned for the category factory.
            // This action only passes that object on to SetPage.
            MainController.Instance.SetPage(
                MainController.Instance.ViewController.PageManager.getPage(ActionItemView.getPageFactory(Category.NewsAndInformation)));
            // The button name is the same string that ShowScriptletOnPage uses for this category.
            // The button is selected after the page is set.
            MainController.Instance.ViewController.NavigationManager.SetCurrentLinkPanelButton("newsandinformation");
        }

        public bool CacheAction()
        {
            return true;
        }

        public bool CanExecute()
        {
            return true;
        }

        public string HeaderString
        {
            get
            {
                return MeldanixLocalization.GetString("NewsInformationPage.title");
            }
        }
    }
}
