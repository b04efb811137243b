namespace PelviMex.Actions
{
    /// <summary>
    /// Runs actions for the add-ons (010's ActionManager).
    /// </summary>
    public interface IActionManager
    {
        void Execute(IAction action);
    }

    /// <summary>
    /// An action run from a UI element; it carries the element's information for tracking.
    /// </summary>
    public interface IActionForUIElement : IAction
    {
        ITypeProvider UIElementInfo { get; set; }
    }

    /// <summary>
    /// What a page needs hidden of the main window's frame while it shows.
    /// </summary>
    public interface ILayoutRequirement
    {
        bool NeedsHeaderHidden { get; set; }
        bool NeedsSubHeaderHidden { get; set; }
        bool NeedsLinkPanelHidden { get; set; }
        bool NeedsSubLinkPanelHidden { get; set; }
        bool NeedsFooterHidden { get; set; }
        IProcessUniqueIdentification SubLinkPanelId { get; set; }
    }
}
