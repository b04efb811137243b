/*
 * Contract that gets pages through factories, pre-caches pages and clears its cache.
 */
namespace meldanix.interfaces
{
    public interface IPageManager
    {
        object getPage(IPageFactory factory);
        void preCachePages();
        void ClearCache();
    }
}
