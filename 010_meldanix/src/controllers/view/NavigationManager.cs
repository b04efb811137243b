using System.Collections.Generic;
using meldanix.interfaces;

namespace meldanix.controllers.view
{
    /// <summary>
    /// Keeps the selected link-panel button per navigation context and hands the default
    /// context's selection to the link panel.
    /// </summary>
    public class NavigationManager : INavigationManager
    {
        private readonly Dictionary<NavigationContext, string> currentButtons = new Dictionary<NavigationContext, string>();
        private readonly ViewController viewController;

        public NavigationManager(ViewController viewController)
        {
            this.viewController = viewController;
        }

        public void SetCurrentLinkPanelButton(string buttonName)
        {
            SetCurrentLinkPanelButton(buttonName, NavigationContext.Default);
        }

        public void SetCurrentLinkPanelButton(string buttonName, NavigationContext context)
        {
            currentButtons[context] = buttonName;
            if (context == NavigationContext.Default)
            {
                viewController.ShowCurrentLinkPanelButton(buttonName);
            }
        }

        public string GetCurrentLinkPanelButton()
        {
            return GetCurrentLinkPanelButton(NavigationContext.Default);
        }

        public string GetCurrentLinkPanelButton(NavigationContext context)
        {
            string buttonName;
            return currentButtons.TryGetValue(context, out buttonName) ? buttonName : null;
        }

        /// <summary>
        /// The selections of every context, as one object a caller can restore later.
        /// </summary>
        public object GetCurrentState()
        {
            return new Dictionary<NavigationContext, string>(currentButtons);
        }

        public void SetCurrentState(object state)
        {
            Dictionary<NavigationContext, string> saved = state as Dictionary<NavigationContext, string>;
            if (saved == null)
            {
                return;
            }
            currentButtons.Clear();
            foreach (KeyValuePair<NavigationContext, string> pair in saved)
            {
                SetCurrentLinkPanelButton(pair.Value, pair.Key);
            }
        }
    }
}
