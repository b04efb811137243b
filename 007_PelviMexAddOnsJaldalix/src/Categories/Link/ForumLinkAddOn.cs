namespace PelviMex.AddOns.Jaldalix.Categories.Link
{
    using PelviMex.AddOn;
    using PelviMex.Utilities;
    using PelviMex.Utilities.AddOn;

    /// <summary>
    /// A support-category link with no body; its label comes from the alternate "scriptlets" string
    /// table.
    /// </summary>
    [LogicalCategories(typeof(LogicalCategory<PelviMex.AddOns.Categories.SupportCategoryType>))]
    [Singleton]
    public class ForumLinkAddOn : SingletonNavigationLinkBase
    {
        public ForumLinkAddOn() : base(LinkNavigationLinkStyle.Instance)
        {
            this.Priority = 1.0;
            // Uses the alternate "scriptlets" string table rather than GetLocalizedString.
            this.Label = Core.Instance.Localization.GetAlternateString("scriptlets", "SupportMessages.custommessage.text.forums");
            this.Action = Core.Instance.ActionFactory.CreateLaunchWebPage("proxy://e3f40610-2a3d-012d-b978-12313d01e201");
        }
    }
}
