/*
 * Hands out new SystemInformationPage objects; getHash returns ToString, which gives the type
 * name, so all instances share it.
 */
using meldanix.interfaces;

namespace meldanix.views.pages.sysinfo
{
    public class SystemInformationPageFactory : IPageFactory
    {
        public string getHash()
        {
            return this.ToString();
        }

        public object getNewPage()
        {
            return new SystemInformationPage();
        }
    }
}
