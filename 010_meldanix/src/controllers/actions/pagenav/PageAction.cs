using meldanix.helpers.externalinterfaces.tonopah;
using System;

using PelviMex;

using meldanix.helpers.externalinterfaces;

using meldanix.models;
using meldanix.models.alerts;
using meldanix.models.datetime;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.views;


using meldanix.views.pages;
using meldanix.views.pages.tonopah;

namespace meldanix.controllers.actions.pagenav
{
    /// <summary>
    /// An action to close the hover popup
    /// </summary>
    class CloseHoverPopup : IAction
    {
        string name_;
        public CloseHoverPopup(string scriptletName)
        {
            name_ = scriptletName;
        }
        #region IAction Members

        public void Execute()
        {
            meldanix.models.alerts.HoverPopupManager.CloseHoverPopup(name_);
        }

        public bool CacheAction()
        {
            return false;
        }

        public string HeaderString
        {
            get
            {
                return "CloseHoverPopup";
            }
        }

        public bool CanExecute()
        {
            return true;
        }

        #endregion
    }

    /// <summary>
    /// An action to display the hover popup
    /// </summary>
    class DisplayHoverPopup : IAction
    {
        string name_;
        System.Drawing.Rectangle parentLocation_;
        meldanix.helpers.externalinterfaces.tonopah.HoverPopupBehavior behavior_;

        public DisplayHoverPopup(String scriptletName, System.Drawing.Rectangle parentLocation, HoverPopupBehavior behavior)
        {
            name_ = scriptletName;
            parentLocation_ = parentLocation;
            behavior_ = behavior;
        }

        #region IAction Members

        public void Execute()
        {
            HoverPopup hp = new HoverPopup(parentLocation_, behavior_);

            HoverPopupManager.DisplayHoverPopup(hp, name_);
        }

        public bool CacheAction()
        {
            return false;
        }

        public string HeaderString
        {
            get
            {
                return "DisplayHoverPopup";
            }
        }

        public bool CanExecute()
        {
            return true;
        }

        #endregion
    }

    /// <summary>
    /// An action to display the popup offer dialog
    /// </summary>
    class DisplayPopupOffer : IAction
    {
        ViewableScriptlet scriptletToDisplay_;
        System.Drawing.Point mouseLocation_;

        public DisplayPopupOffer(ViewableScriptlet scriptletToDisplay, System.Drawing.Point mousePosition)
        {
            scriptletToDisplay_ = scriptletToDisplay;
            mouseLocation_ = mousePosition;
        }

        #region IAction Members

        public void Execute()
        {
            if (PopupOfferDialog.CanRunDialog())
            {
                PopupOfferDialog dia = new PopupOfferDialog(scriptletToDisplay_, mouseLocation_);

                dia.Show();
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
                return "DisplayPopupOffer";
            }
        }

        public bool CanExecute()
        {
            return true;
        }

        #endregion
    }

    /// <summary>
    /// An action to display the critical update page
    /// </summary>
    class ShowCriticalUpdatePage : IPageAction, IAction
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
            return true;
        }
        public void Execute()
        {
            MainController.Instance.SetPage(new CriticalUpdatePage());
        }

        public bool CacheAction()
        {
            return true;
        }

        public string HeaderString
        {
            get
            {
                return "";
            }
        }

        public bool CanExecute()
        {
            return true;
        }
    }

    /// <summary>
    /// An action to show the offer display page
    /// </summary>
    class ShowOfferDisplayPage : IPageAction, IAction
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
            return true;
        }
        public void Execute()
        {
            MainController.Instance.SetPage(new OfferDisplayPage());
        }

        public bool CacheAction()
        {
            return true;
        }

        public string HeaderString
        {
            get
            {
                return "";
            }
        }

        public bool CanExecute()
        {
            return true;
        }
    }

    class ExpandAllVisibleScriptlets : IAction
    {
        ScriptletView view_;

        public ExpandAllVisibleScriptlets(ScriptletView view)
        {
            view_ = view;
        }

        #region IAction Members

        void IAction.Execute()
        {
            if (view_ != null)
            {
                view_.ResizeAllScriptlets(DisplayStyle.ExpandedActionItem);
            }
        }

        bool IAction.CacheAction()
        {
            return true;
        }

        string IAction.HeaderString
        {
            get
            {
                return "ExpandAllVisibleScriptlets";
            }
        }

        bool IAction.CanExecute()
        {
            return view_ != null;
        }

        #endregion
    }


}
