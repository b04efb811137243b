namespace meldanix.helpers.externalinterfaces.tonopah
{
    /// <summary>
    /// Where a hover popup lives: over the application's window, or on its own on the desktop,
    /// where it takes the focus and closes when it loses it.
    /// </summary>
    public enum HoverPopupBehavior
    {
        Application,
        Desktop
    }
}
