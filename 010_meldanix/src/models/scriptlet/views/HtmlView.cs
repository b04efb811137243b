using System.Windows.Forms;
using meldanix.views.custom.controls;

namespace meldanix.models.scriptlet.views
{
    /// <summary>
    /// A control showing one scriptlet in the given style through the given template.
    /// </summary>
    public class HtmlView : UserControl, ScriptletDisplayer
    {
        private readonly DisplayStyle style_;
        private readonly string pageName_;
        private readonly string templateName_;
        private readonly IWebBrowser browser_;
        private string html_ = "";
        protected string arguments_ = "";

        public HtmlView(DisplayStyle style, string pageName, string templateName)
        {
            style_ = style;
            pageName_ = pageName;
            templateName_ = templateName;
            browser_ = WebBrowserAdapaterFactory.CreateInstance();
            browser_.Dock = DockStyle.Fill;
            browser_.ObjectForScripting = new ComBridge(this);
            Controls.Add(browser_.GetControl());
        }

        public void DisplayScriptlet(ViewableScriptlet scriptlet)
        {
            scriptlet.SetView(this);
            html_ = HtmlGenerator.Render(pageName_, templateName_, scriptlet.Scriptlet.Value("title"), scriptlet.Scriptlet.BodyHtml(style_), arguments_, "");
            browser_.DocumentText = html_;
        }

        /// <summary>
        /// The view keeps showing the scriptlet its page chose.
        /// </summary>
        public void ScriptletTriggerValueChanged(object scriptlet, bool newValue)
        {
        }

        public string GetWebPageContentsForDebugging()
        {
            return html_;
        }
    }
}
