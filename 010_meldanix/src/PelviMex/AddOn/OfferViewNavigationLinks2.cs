namespace PelviMex.AddOn
{
    /// <summary>
    /// The place of an add-on's offer view links; one instance, compared by reference in the registry.
    /// </summary>
    public sealed class OfferViewNavigationLinks2 : IViewNavigationLinksLocationType
    {
        public static readonly OfferViewNavigationLinks2 Instance = new OfferViewNavigationLinks2();

        private OfferViewNavigationLinks2()
        {
        }
    }
}
