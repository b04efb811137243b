using meldanix.controllers;
using meldanix.controllers.actions;

namespace meldanix.models.scriptlet.actions
{
    /// <summary>
    /// The action factory scriptlets and messages create their actions with: the main window's.
    /// </summary>
    public static class ActionFactoryManager
    {
        public static ActionFactory Get
        {
            get { return (ActionFactory)MainController.Instance.ViewController.ActionFactory; }
        }
    }
}
