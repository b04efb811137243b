namespace PelviMex.AddOns.Jaldalix.Categories.Link
{
    using PelviMex.AddOn;
    using PelviMex.Utilities;
    using PelviMex.Utilities.AddOn;

    [Singleton]
    [LogicalCategories(typeof(LogicalCategory<PelviMex.AddOns.Categories.SupportCategoryType>))]
    public class JaldalixFaqAddOn : SingletonNavigationLinkBase
    {
        /// <summary>
        /// Same shape as the forum link: equal priority, a label from the alternate string table,
        /// and a proxy page.
        /// </summary>
        public JaldalixFaqAddOn()
            : base(LinkNavigationLinkStyle.Instance)
        {
            this.Priority = 1.0;
            // Uses the alternate "scriptlets" string table rather than GetLocalizedString.
            this.Label = Core.Instance.Localization.GetAlternateString("scriptlets", "SupportMessages.custommessage.text.faq");
            this.Action = Core.Instance.ActionFactory.CreateLaunchWebPage("proxy://9579fba0-2a3d-012d-b978-12313d01e201");
        }
    }
}
