using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using meldanix.helpers.Utilities;
using meldanix.models.scriptlet.controller;
using meldanix.models.scriptlet.customproperties;
using meldanix.models.scriptlet.loader;
using meldanix.models.scriptlet.views;
using PelviMex.AddOn;

namespace meldanix.models.scriptlet
{
    public delegate void RedisplayDelegate(Scriptlet scriptlet);

    /// <summary>
    /// One &lt;scriptlet name="..."&gt; element, from a file of its category or from a downloaded
    /// manifest. Its &lt;trigger&gt; decides whether it is shown; while it is, its status is its
    /// &lt;status&gt; element. Its values are its &lt;attribute name="..."&gt; elements and its other
    /// child elements (title, priority, url ...); its HTML is its &lt;body&gt; element.
    /// </summary>
    public class Scriptlet
    {
        private XmlElement element_;
        private readonly Dictionary<string, string> values_ = new Dictionary<string, string>();

        public Scriptlet(XmlElement element, Category category)
        {
            element_ = element;
            Category = category;
            Name = element.GetAttribute("name");
            Style = DisplayStyle.SmallActionItem;
            ScriptletController = new ScriptletController(this);
        }

        public string Name { get; private set; }

        public Category Category { get; private set; }

        public ActionItemStatus Status { get; private set; }

        public bool IsTriggered { get; private set; }

        public DisplayStyle Style { get; set; }

        public ScriptletController ScriptletController { get; private set; }

        /// <summary>
        /// Called when the view showing the scriptlet has to show it again.
        /// </summary>
        public RedisplayDelegate OnRequireRedisplay { get; set; }

        public double Priority
        {
            get
            {
                double priority;
                return double.TryParse(Value("priority"), NumberStyles.Float, CultureInfo.InvariantCulture, out priority) ? priority : 0;
            }
        }

        /// <summary>
        /// The value of the given name: one set by setValue, else an &lt;attribute name="..."&gt;
        /// element, else the child element of that name; "" when there is none.
        /// </summary>
        public string Value(string name)
        {
            lock (values_)
            {
                if (values_.ContainsKey(name))
                {
                    return values_[name];
                }
            }
            foreach (XmlNode node in element_.ChildNodes)
            {
                XmlElement attribute = node as XmlElement;
                if (attribute != null && attribute.Name == "attribute" && attribute.GetAttribute("name") == name)
                {
                    return attribute.InnerText;
                }
            }
            XmlElement child = element_[name];
            return child == null ? "" : child.InnerText;
        }

        /// <summary>
        /// Sets the value of the given name for the views showing the scriptlet.
        /// </summary>
        public void setValue(string name, string value)
        {
            lock (values_)
            {
                values_[name] = value;
            }
        }

        /// <summary>
        /// The HTML of the scriptlet in the given style: its &lt;body style="..."&gt; element for
        /// that style, else its plain &lt;body&gt; element.
        /// </summary>
        public string BodyHtml(DisplayStyle style)
        {
            XmlElement body = GetBody(style) ?? GetBody(null);
            return body == null ? "" : body.InnerText;
        }

        public bool IsStyleAvailable(DisplayStyle style)
        {
            return GetBody(style) != null;
        }

        /// <summary>
        /// The loaded scriptlet named by the "redirect" value, else this one.
        /// </summary>
        public Scriptlet GetRedirectedScriptlet()
        {
            string redirect = Value("redirect");
            Scriptlet target = redirect.Length == 0 ? null : ScriptletLoader.Instance.GetLoadedScriptlet(redirect);
            return target ?? this;
        }

        /// <summary>
        /// Shows the status and title in the view when the view is an expandable one.
        /// </summary>
        public void RegisterStateWithExpandableView()
        {
            ExpandableScriptletView view = ScriptletController.View as ExpandableScriptletView;
            if (view != null)
            {
                view.SetStatus(Status);
                view.SetTitleText(Value("title"));
            }
        }

        /// <summary>
        /// Replaces the scriptlet's content with the given element (a downloaded message).
        /// </summary>
        internal void Load(XmlElement element)
        {
            element_ = element;
        }

        /// <summary>
        /// Evaluates the trigger and sets IsTriggered and Status. onReload is run when a custom
        /// property the trigger reads changes. Returns whether IsTriggered or Status changed.
        /// </summary>
        internal bool Analyze(PelviMex.ExecuteOperationDelegate onReload)
        {
            bool triggered = EvaluateTrigger(onReload);
            ActionItemStatus status = triggered && Value("status").Length > 0
                ? (ActionItemStatus)Enum.Parse(typeof(ActionItemStatus), Value("status"), true)
                : default(ActionItemStatus);
            bool changed = triggered != IsTriggered || status != Status;
            IsTriggered = triggered;
            Status = status;
            return changed;
        }

        /// <summary>
        /// A trigger is "return true" or "return false", or compares a value with its "value"
        /// attribute by its "operator" (equals, notequals, less, greater): the value is the custom
        /// property named by its "custom" attribute, or the "property" of the first device with
        /// its "capability". A scriptlet without a trigger is always shown.
        /// </summary>
        private bool EvaluateTrigger(PelviMex.ExecuteOperationDelegate onReload)
        {
            XmlElement trigger = element_["trigger"];
            if (trigger == null)
            {
                return true;
            }
            string actual;
            if (trigger.HasAttribute("custom"))
            {
                actual = CustomPropertyHandler.HandleCustomProperty(trigger.GetAttribute("custom"), onReload);
            }
            else if (trigger.HasAttribute("property"))
            {
                actual = UtilSysinfoProperty.GetProperty(new asapi.DeviceCapability(trigger.GetAttribute("capability")), trigger.GetAttribute("property"));
            }
            else
            {
                return trigger.InnerText.Trim().TrimEnd(';').Trim() == "return true";
            }
            string expected = trigger.GetAttribute("value");
            double a = 0, b = 0;
            bool numbers = double.TryParse(actual, NumberStyles.Float, CultureInfo.InvariantCulture, out a)
                && double.TryParse(expected, NumberStyles.Float, CultureInfo.InvariantCulture, out b);
            switch (trigger.GetAttribute("operator"))
            {
                case "notequals":
                    return !String.Equals(actual, expected, StringComparison.OrdinalIgnoreCase);
                case "less":
                    return numbers && a < b;
                case "greater":
                    return numbers && a > b;
                default:
                    return String.Equals(actual, expected, StringComparison.OrdinalIgnoreCase);
            }
        }

        private XmlElement GetBody(DisplayStyle style)
        {
            foreach (XmlNode node in element_.ChildNodes)
            {
                XmlElement body = node as XmlElement;
                if (body != null && body.Name == "body" && body.GetAttribute("style") == (style == null ? "" : style.Name))
                {
                    return body;
                }
            }
            return null;
        }
    }
}
