using meldanix.controllers;

namespace meldanix.models.scriptlet.actions
{
    /// <summary>
    /// Runs the urls scriptlets and messages launch: "scriptlet://&lt;category&gt;|&lt;name&gt;" shows
    /// that scriptlet on its category's page; any other url is launched as a web page.
    /// </summary>
    public static class UrlExecutor
    {
        private const string ScriptletPrefix = "scriptlet://";

        public static void Execute(string url)
        {
            IAction action;
            if (url.StartsWith(ScriptletPrefix))
            {
                string[] parts = url.Substring(ScriptletPrefix.Length).Split('|');
                action = ActionFactoryManager.Get.CreateShowScriptlet(Category.Lookup(parts[0]), parts.Length > 1 ? parts[1] : null);
            }
            else
            {
                action = ActionFactoryManager.Get.CreateLaunchWebPage(url);
            }
            MainController.Instance.ActionManager.Execute(action);
        }
    }
}
