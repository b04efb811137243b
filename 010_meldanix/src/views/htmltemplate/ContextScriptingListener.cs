/*
 * Keeps context actions by GUID and is exposed to COM, so page script can call ExecuteAction with
 * the GUID that ContextAction.ToString embeds.
 */
using System.Collections.Generic;

namespace meldanix.views.htmltemplate {
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name="FullTrust")]
    public class ContextScriptingListener {
        private Dictionary<string, ContextAction> contextActions =
            new Dictionary<string, ContextAction>();

        public void AddContextAction(ContextAction action) {
            // Adding an action whose GUID is already present replaces the stored entry instead of
            // throwing.
            if(contextActions.ContainsKey(action.GUID)) {
               contextActions[action.GUID] = action;
            } else {
                contextActions.Add(action.GUID, action);
            }
        }

        public void ExecuteAction(string guid) {
            // An unregistered GUID throws KeyNotFoundException.
            ContextAction action = contextActions[guid];
            action.Execute();
        }
    }
}
