/*
 * Observer that is notified once a script has finished running.
 */
using asapi;
using System.Windows.Forms;

namespace meldanix.views.pages.testing.scriptrunning {
    public interface IRunScriptActionObserver {
        void OnScriptFinishedRunning();
    }
}
