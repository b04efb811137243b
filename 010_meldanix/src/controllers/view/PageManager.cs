using System.Collections.Generic;
using meldanix.interfaces;
using meldanix.models.properties;

namespace meldanix.controllers.view
{
    /// <summary>
    /// Hands out pages built by their factories, keeping each page under its factory's hash so
    /// a page is built once.
    /// </summary>
    public class PageManager : IPageManager
    {
        private readonly Dictionary<string, object> pages = new Dictionary<string, object>();
        private readonly List<IPageFactory> preCacheFactories;

        public PageManager(List<IPageFactory> preCacheFactories)
        {
            this.preCacheFactories = preCacheFactories;
        }

        public object getPage(IPageFactory factory)
        {
            lock (pages)
            {
                object page;
                if (!pages.TryGetValue(factory.getHash(), out page))
                {
                    page = factory.getNewPage();
                    pages[factory.getHash()] = page;
                }
                return page;
            }
        }

        /// <summary>
        /// Builds the pages named for precaching when the precache setting is on.
        /// </summary>
        public void preCachePages()
        {
            if (!AppSetting.PRECACHE_PAGES.BoolValue)
            {
                return;
            }
            foreach (IPageFactory factory in preCacheFactories)
            {
                getPage(factory);
            }
        }

        public void ClearCache()
        {
            lock (pages)
            {
                pages.Clear();
            }
        }
    }
}
