using PelviMex.AddOn;

namespace meldanix.models.scriptlet.views
{
    /// <summary>
    /// A view that shows one scriptlet as an expandable item with its title and status.
    /// </summary>
    public interface ExpandableScriptletView
    {
        void SetTitleText(string title);

        void SetStatus(ActionItemStatus newStatus);
    }
}
