/*
 * Marker style for button links, shared as one instance because the constructor is private.
 */
namespace PelviMex.AddOn
{
    public class ButtonNavigationLinkStyle : IViewNavigationLinkStyleType
    {
        private ButtonNavigationLinkStyle() { }
        public static readonly IViewNavigationLinkStyleType Instance = new ButtonNavigationLinkStyle();
    }
}
