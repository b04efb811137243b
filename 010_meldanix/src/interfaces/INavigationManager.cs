/*
 * Tracks the current link-panel button per navigation context, with overloads that leave the
 * context out, and stores an untyped state object that callers get and set.
 */
namespace meldanix.interfaces
{
    public enum NavigationContext
    {
        Default,
        SubNavigation
    }

    public interface INavigationManager
    {
        void SetCurrentLinkPanelButton(string buttonName);
        void SetCurrentLinkPanelButton(string buttonName, NavigationContext context);
        string GetCurrentLinkPanelButton();
        string GetCurrentLinkPanelButton(NavigationContext context);
        object GetCurrentState();
        void SetCurrentState(object state);
    }
}
