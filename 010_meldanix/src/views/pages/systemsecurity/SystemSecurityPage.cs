using meldanix.models.scriptlet;
using meldanix.views.custom.controls.carecenter;

namespace meldanix.views.pages.systemsecurity
{
    /// <summary>
    /// System security page of the care-center styles: the security action items, expanded.
    /// </summary>
    public class SystemSecurityPage : ActionItemDisplayPage
    {
        public SystemSecurityPage()
            : base(Category.SecurityActionItem, DisplayStyle.ExpandedActionItem)
        {
        }
    }
}
