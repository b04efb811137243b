/*
 * Action that stops the given hardware test script and the software diagnostics manager on a
 * background thread, but only while either one is running.
 */
using System;
using System.Threading;
using asapi;
using PelviMex.AddOn;
using meldanix.interfaces;
using PelviMex.Utilities.AddOn.SoftwareDiagnostics;

namespace meldanix.controllers.actions.testing
{
	public class AbortScriptAction : ActionForUIElementBase
	{
		private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof (AbortScriptAction));

		private readonly Script script;
		private readonly ISoftwareDiagnosticManager manager;

		public AbortScriptAction(Script scriptToCancel)
		{
			manager = SoftwareDiagnosticManager.Get;
			HeaderString = "AbortScriptAction";
			script = scriptToCancel;
		}

		public override void Execute()
		{
			// Nothing to stop when neither scripts nor diagnostics are active.
			if (!ScriptRunner.instance().areTestsRunning() && !manager.AreDiagsRunning)
			{
				return;
			}


			// A script that is currently running is aborted only if it is this exact object.
			if (ScriptRunner.instance().currentScript() != null && !ScriptRunner.instance().currentScript().referenceEquals(script))
			{
				return;
			}

			// The abort runs off the calling thread; any exception it throws is logged rather than
			// passed back to the caller.
			Thread actionThread = new Thread(AbortScriptInNewThread);
			actionThread.Start();
		}

		private void AbortScriptInNewThread(object o)
		{
			try
			{
				LOG.Debug("Aborting");
				if (script != null)
				{
					script.abort();
				}
				manager.Abort();
				LOG.Debug("Aborted");
			}
			catch (Exception e)
			{
				LOG.Error(e.ToString());
			}
		}

		public bool CacheAction()
		{
			return false;
		}

		public override bool CanExecute()
		{
			return true;
		}
	}
}
