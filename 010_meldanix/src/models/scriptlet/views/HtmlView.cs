using System.Windows.Forms;
using meldanix.views.custom.controls;

namespace meldanix.models.scriptlet.views
{
    /// <summary>
    /// A control showing the scriptlets handed to it in the given style through the given template.
    /// </summary>
    public class HtmlView : UserControl, ScriptletDisplayer
    {
        private readonly ScriptletContainer container_;

        public HtmlView(DisplayStyle style, string pageName, string templateName)
        {
            IWebBrowser browser = WebBrowserAdapaterFactory.CreateInstance();
            browser.Dock = DockStyle.Fill;
            container_ = new ScriptletContainer(pageName, templateName, style, true, browser);
            Controls.Add(container_.WebBrowser);
        }

        /// <summary>
        /// The arguments handed to the template with the scriptlets.
        /// </summary>
        protected string Arguments
        {
            set { container_.Arguments = value; }
        }

        public void DisplayScriptlet(ViewableScriptlet scriptlet)
        {
            container_.DisplayScriptlet(scriptlet);
            scriptlet.SetView(this);
        }

        public void RemoveScriptlet(string name)
        {
            container_.RemoveScriptlet(name);
        }

        /// <summary>
        /// The view keeps showing the scriptlets its page chose.
        /// </summary>
        public void ScriptletTriggerValueChanged(object scriptlet, bool newValue)
        {
        }

        public string GetWebPageContentsForDebugging()
        {
            return container_.GetWebPageContentsForDebugging();
        }
    }
}
