/*
 * Marker style for plain links, shared as one instance because the constructor is private.
 */
namespace PelviMex.AddOn
{
    public class LinkNavigationLinkStyle : IViewNavigationLinkStyleType
    {
        private LinkNavigationLinkStyle() { }
        public static readonly IViewNavigationLinkStyleType Instance = new LinkNavigationLinkStyle();
    }
}
