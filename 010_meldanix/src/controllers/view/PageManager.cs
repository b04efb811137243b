using System.Collections.Generic;
using meldanix.interfaces;
using meldanix.models.properties;
using meldanix.views.pages.sysinfo;

namespace meldanix.controllers.view
{
    /// <summary>
    /// Hands out pages built by their factories, keeping each page under its factory's hash so
    /// a page is built once.
    /// </summary>
    public class PageManager : IPageManager
    {
        private readonly Dictionary<string, object> pages = new Dictionary<string, object>();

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
        /// Builds the cached pages ahead of their first use when the precache setting is on.
        /// </summary>
        public void preCachePages()
        {
            if (AppSetting.PRECACHE_PAGES.BoolValue)
            {
                getPage(SystemInformationPage.getPageFactory());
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
