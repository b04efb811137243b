/*
 * Opens the action item page for a given category and can jump to a named scriptlet on it. Execute
 * gets the page from the page manager through the category's factory, shows it, and selects the
 * link panel button for that category. It then navigates to the scriptlet, but only if the page is
 * an ActionItemView and a name was given. The footer is always hidden and the link panel always
 * kept. The header is a page identifier that is not localized.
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

namespace meldanix.controllers.actions.pagenav
{
    public class ShowScriptletOnPage : IPageAction
    {
        /// <summary>
        /// Set once in the constructor. It selects the page factory, the link panel button name and
        /// the header.
        /// </summary>
        private Category category_;
        /// <summary>
        /// Null or empty means the category page is shown without navigating to a scriptlet.
        /// </summary>
        private String scriptletName_;

        public ShowScriptletOnPage(Category category, String scriptletName)
        {
            category_ = category;
            scriptletName_ = scriptletName;
        }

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
            Object page = MainController.Instance.ViewController.PageManager.getPage(ActionItemView.getPageFactory(category_));
            MainController.Instance.SetPage(page);
            MainController.Instance.ViewController.NavigationManager.SetCurrentLinkPanelButton(GetButtonName());
            // If the returned page is not an ActionItemView, the scriptlet name is ignored and
            // only the page switch and button selection take effect.
            if (page is ActionItemView && !string.IsNullOrEmpty(scriptletName_))
            {
                (page as ActionItemView).NavigateToScriptlet(scriptletName_);
            }
        }

        public bool CacheAction()
        {
            return true;
        }

        /// <summary>
        /// Maps the category to its link panel button name. For example, Diagnostics gives
        /// "diagntools". Any category not listed gives an empty string.
        /// </summary>
        private string GetButtonName()
        {
            if (category_ == Category.NewsAndInformation)
            {
                return "newsandinformation";
            }
            else if (category_ == Category.SecurityActionItem)
            {
                return "security";
            }
            else if (category_ == Category.HealthActionItem)
            {
                return "health";
            }
            else if (category_ == Category.Diagnostics)
            {
                return "diagntools";
            }
            return "";
        }

        public string HeaderString
        {
            get
            {
                // The same four categories as in GetButtonName give fixed page identifiers, such
                // as "DevicePage" for Diagnostics. Any other category gives an empty string.
                if (category_ == Category.NewsAndInformation)
                {
                    return "NewsInformationPage";
                }
                else if (category_ == Category.SecurityActionItem)
                {
                    return "SystemSecurityPage";
                }
                else if (category_ == Category.HealthActionItem)
                {
                    return "SystemHealthPage";
                }
                else if (category_ == Category.Diagnostics)
                {
                    return "DevicePage";
                }
                return "";
            }
        }

        public bool CanExecute()
        {
            return true;
        }
    }
}
