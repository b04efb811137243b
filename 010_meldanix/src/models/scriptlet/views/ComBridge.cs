using System.Runtime.InteropServices;
using meldanix.models.scriptlet.actions;

namespace meldanix.models.scriptlet.views
{
    /// <summary>
    /// The window.external object of a browser showing scriptlets: their HTML launches urls and
    /// raises view events through it.
    /// </summary>
    [ComVisible(true)]
    public class ComBridge
    {
        private readonly ScriptletDisplayer displayer_;

        public ComBridge(ScriptletDisplayer displayer)
        {
            displayer_ = displayer;
        }

        public void ExecuteAction(string url)
        {
            UrlExecutor.Execute(url);
        }

        public void RaiseViewEvent(string uid, string eventType)
        {
            ScriptletContainer container = displayer_ as ScriptletContainer;
            if (container != null)
            {
                container.OnViewEvent(uid, eventType);
            }
        }
    }
}
