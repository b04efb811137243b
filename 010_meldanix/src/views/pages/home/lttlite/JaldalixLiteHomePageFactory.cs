/*
 * Creates a new JaldalixLiteHomePage on every getNewPage call and uses the factory's ToString
 * result as its hash.
 */
using meldanix.interfaces;

namespace meldanix.views.pages.home.lttlite
{
    public class JaldalixLiteHomePageFactory : IPageFactory
    {
        #region IPageFactory Members

        public string getHash()
        {
            return this.ToString();
        }

        public object getNewPage()
        {
            return new JaldalixLiteHomePage();
        }

        #endregion
    }
}
