using meldanix.models.scriptlet;
using meldanix.views.custom.controls.carecenter;

namespace meldanix.views.pages.systemhealth
{
    /// <summary>
    /// System health page of the care-center styles: the health action items, expanded.
    /// </summary>
    public class SystemHealthPage : ActionItemDisplayPage
    {
        public SystemHealthPage()
            : base(Category.HealthActionItem, DisplayStyle.ExpandedActionItem)
        {
        }
    }
}
