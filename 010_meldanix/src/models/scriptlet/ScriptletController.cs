using System.Collections.Generic;
using System.Xml;
using meldanix.controllers;
using meldanix.interfaces;
using meldanix.models.scriptlet.actions;

namespace meldanix.models.scriptlet
{
    /// <summary>
    /// What a view showing a scriptlet works through: the scriptlet's values, its view, the urls
    /// it launches and the message content downloaded for it.
    /// </summary>
    public class ScriptletController
    {
        private readonly Scriptlet scriptlet_;

        public ScriptletController(Scriptlet scriptlet)
        {
            scriptlet_ = scriptlet;
        }

        /// <summary>
        /// The view showing the scriptlet, null while none does.
        /// </summary>
        public ScriptletDisplayer View { get; set; }

        /// <summary>
        /// The automation data the scriptlet's page registers for its elements; plain scriptlet
        /// HTML registers none.
        /// </summary>
        public List<IGapiData> GapiInfo
        {
            get { return new List<IGapiData>(); }
        }

        public event GapiDataUpdateDelegate GapiInfoChanged;

        public string getAttribute(string name)
        {
            return scriptlet_.Value(name);
        }

        /// <summary>
        /// The scriptlet's HTML flows to the width of the browser showing it, so nothing is laid
        /// out again here.
        /// </summary>
        public void SetNewBrowserWidth(int width)
        {
        }

        /// <summary>
        /// Makes the downloaded message (a &lt;scriptlet&gt; element, or a document whose root holds
        /// the values) the content of the scriptlet.
        /// </summary>
        public void LoadDownloadedMessage(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(xml);
            XmlNodeList scriptlets = document.GetElementsByTagName("scriptlet");
            scriptlet_.Load(scriptlets.Count > 0 ? (XmlElement)scriptlets[0] : document.DocumentElement);
        }

        public void ExecuteScriptletUrl(string url)
        {
            UrlExecutor.Execute(url);
        }

        /// <summary>
        /// Scriptlets are evaluated until the program begins to exit.
        /// </summary>
        public static bool AreScriptletEvaluationsEnabled()
        {
            return !MainController.Instance.ExitInitiated;
        }
    }
}
