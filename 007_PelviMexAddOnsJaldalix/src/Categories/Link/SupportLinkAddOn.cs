namespace PelviMex.AddOns.Jaldalix.Categories.Link
{
    using PelviMex.AddOn;
    using PelviMex.Utilities;
    using PelviMex.Utilities.AddOn;

    [Singleton]
    [LogicalCategories(typeof(LogicalCategory<PelviMex.AddOns.Categories.SupportCategoryType>))]
    public class SupportLinkAddOn : SingletonNavigationLinkBase
    {
        /// <summary>
        /// Unlike the other support links, the label comes from GetLocalizedString.
        /// </summary>
        public SupportLinkAddOn() : base(LinkNavigationLinkStyle.Instance)
        {
            this.Priority = 1.0;
            this.Label = GetLocalizedString("SupportMessages.custommessage.text.support");
            this.Action = Core.Instance.ActionFactory.CreateLaunchWebPage("proxy://ee78c320-2ed0-012d-b979-12313d01e201");
        }
    }
}
