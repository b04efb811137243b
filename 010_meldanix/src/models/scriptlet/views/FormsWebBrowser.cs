using meldanix.views.custom.controls;

namespace meldanix.models.scriptlet.views
{
    /// <summary>
    /// The browser control a scriptlet is rendered in, as ViewAttributes reads it.
    /// </summary>
    public class FormsWebBrowser
    {
        public FormsWebBrowser(IWebBrowser browser)
        {
            Browser = browser;
        }

        public IWebBrowser Browser { get; private set; }
    }
}
