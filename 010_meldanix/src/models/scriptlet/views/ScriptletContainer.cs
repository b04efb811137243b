using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using meldanix.helpers.externalinterfaces;
using meldanix.views.custom.controls;

namespace meldanix.models.scriptlet.views
{
    public delegate void ViewEventDelegate(string uid, string eventType);

    /// <summary>
    /// A browser showing the scriptlets handed to it, one after the other, through a template.
    /// A scriptlet handed to it again replaces its earlier display.
    /// </summary>
    public class ScriptletContainer : ScriptletDisplayer
    {
        private readonly string name_;
        private readonly string templateName_;
        private readonly DisplayStyle style_;
        private readonly IWebBrowser browser_;
        private readonly JavaScriptQueue queue_ = new JavaScriptQueue();
        private readonly List<KeyValuePair<ViewableScriptlet, DisplayStyle>> shown_ = new List<KeyValuePair<ViewableScriptlet, DisplayStyle>>();
        private readonly Dictionary<string, ViewEventDelegate> viewEvents_ = new Dictionary<string, ViewEventDelegate>();
        private string html_ = "";

        public ScriptletContainer(string name, string templateName, DisplayStyle style, bool scrollBarsEnabled)
            : this(name, templateName, style, scrollBarsEnabled, WebBrowserAdapaterFactory.CreateInstance())
        {
        }

        /// <summary>
        /// style is the style every scriptlet handed to DisplayScriptlet is shown in; with null
        /// each is shown in its own style.
        /// </summary>
        public ScriptletContainer(string name, string templateName, DisplayStyle style, bool scrollBarsEnabled, IWebBrowser browser)
        {
            name_ = name;
            templateName_ = templateName;
            style_ = style;
            browser_ = browser;
            browser_.ScrollBarsEnabled = scrollBarsEnabled;
            browser_.ObjectForScripting = new ComBridge(this);
        }

        public Control WebBrowser
        {
            get { return browser_.GetControl(); }
        }

        /// <summary>
        /// JavaScript added here runs with the next display.
        /// </summary>
        public JavaScriptQueueInterface JavaScriptQueue
        {
            get { return queue_; }
        }

        public void DisplayScriptlet(ViewableScriptlet scriptlet)
        {
            Show(scriptlet, style_ ?? scriptlet.Scriptlet.Style);
        }

        public void DisplayMessageContainer(ViewableScriptlet scriptlet)
        {
            Show(scriptlet, scriptlet.Scriptlet.Style);
        }

        public void DisplayOfferPreview(ViewableScriptlet scriptlet)
        {
            Show(scriptlet, DisplayStyle.OfferPreview);
        }

        public void DisplayActionItem(ViewableScriptlet scriptlet)
        {
            Show(scriptlet, DisplayStyle.SmallActionItem);
        }

        /// <summary>
        /// The delegate runs when the displayed HTML raises the event (window.external.RaiseViewEvent).
        /// </summary>
        public void RegisterViewEventDelegate(string eventType, ViewEventDelegate onEvent)
        {
            lock (viewEvents_)
            {
                viewEvents_[eventType] = onEvent;
            }
        }

        internal void OnViewEvent(string uid, string eventType)
        {
            ViewEventDelegate onEvent;
            lock (viewEvents_)
            {
                viewEvents_.TryGetValue(eventType, out onEvent);
            }
            if (onEvent != null)
            {
                onEvent(uid, eventType);
            }
        }

        /// <summary>
        /// Shown scriptlets stay; their trigger changes are left to the page.
        /// </summary>
        public void ScriptletTriggerValueChanged(object scriptlet, bool newValue)
        {
        }

        public string GetWebPageContentsForDebugging()
        {
            return html_;
        }

        internal string Arguments { get; set; }

        internal void RemoveScriptlet(string name)
        {
            lock (shown_)
            {
                shown_.RemoveAll(s => s.Key.Name == name);
            }
            Render();
        }

        private void Show(ViewableScriptlet scriptlet, DisplayStyle style)
        {
            scriptlet.SetView(this);
            lock (shown_)
            {
                shown_.RemoveAll(s => s.Key.Name == scriptlet.Name);
                shown_.Add(new KeyValuePair<ViewableScriptlet, DisplayStyle>(scriptlet, style));
            }
            Render();
        }

        private void Render()
        {
            StringBuilder body = new StringBuilder();
            string title = "";
            lock (shown_)
            {
                foreach (KeyValuePair<ViewableScriptlet, DisplayStyle> shown in shown_)
                {
                    body.Append("<div class=\"scriptlet\" id=\"" + shown.Key.Name + "\">" + shown.Key.Scriptlet.BodyHtml(shown.Value) + "</div>");
                    title = shown.Key.Scriptlet.Value("title");
                }
            }
            html_ = HtmlGenerator.Render(name_, templateName_, title, body.ToString(), Arguments ?? "", queue_.GetJavaScriptToExecute());
            browser_.DocumentText = html_;
        }
    }
}
