/*
 * Passes each scriptlet log entry to a handler in list order, then tells the handler the iteration
 * is over. Each entry is labelled with the loaded scriptlet's title when one exists, and otherwise
 * with the log key. Its timestamp is converted to a system date-time string.
 */
using meldanix.models.datetime;
using meldanix.models.scriptlet;
using meldanix.controllers;
using asapi;
using meldanix.models.scriptlet.loader;

namespace meldanix.models.eventdatastore
{
    class ScriptletLogIterator
    {
        private IScriptletLogHandler handler;
        private System.Collections.Generic.List<ScriptletLog> scriptletLogs;

        public ScriptletLogIterator(System.Collections.Generic.List<ScriptletLog> scriptletLogs, IScriptletLogHandler handler)
        {
            this.scriptletLogs = scriptletLogs;
            this.handler = handler;

        }
        public void iterate()
        {
            foreach (ScriptletLog log in this.scriptletLogs)
            {
                // The log key is the fallback label when no scriptlet with that key is loaded.
                string name = log.key();
                Scriptlet script = MainController.Instance.ScriptletLoader.GetLoadedScriptlet(log.key());
                
                if (script != null)
                {
                    name = script.Value("title");
                }
                
                this.handler.HandleScriptletLog(name, DateTimeUtility.ToSystemDateTime(log.timeStamp()).ToString(), log.result());
            }
            // Runs after the loop even for an empty list, so the handler always gets exactly one
            // Finished call.
            this.handler.Finished();
        }
    }
}
