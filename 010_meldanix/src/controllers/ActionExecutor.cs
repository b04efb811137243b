using meldanix.interfaces;
using meldanix.models.scriptlet.actions;

namespace meldanix.controllers
{
    /// <summary>
    /// Runs the action of a scriptlet element that a GUI automation client asks for: the action
    /// of a scriptlet element is the url it launches.
    /// </summary>
    public static class ActionExecutor
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ActionExecutor));

        public static void ExecuteAction(string scriptletName, string action)
        {
            LOG.Debug("Executing the action of scriptlet " + scriptletName + ": " + action);
            ExecuteAction(action);
        }

        public static void ExecuteAction(string action)
        {
            UrlExecutor.Execute(action);
        }
    }
}
