using meldanix.controllers;
using meldanix.interfaces;

namespace meldanix.models.scriptlet.actions
{
    /// <summary>
    /// The action factory scriptlets and messages create their actions with: the main window's.
    /// </summary>
    public static class ActionFactoryManager
    {
        public static IActionFactory Get
        {
            get { return MainController.Instance.ViewController.ActionFactory; }
        }
    }
}
