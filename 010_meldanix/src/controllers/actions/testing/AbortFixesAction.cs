/*
 * Asks the shared software diagnostic enumerator to abort its fixes, but only when the diagnostic
 * manager reports fixes are running. The abort call runs on its own thread, so the caller never
 * waits for it.
 */
using System;
using System.Threading;
using meldanix.controllers;
using meldanix.interfaces;
using PelviMex;
using PelviMex.Utilities.AddOn.SoftwareDiagnostics;
using PelviMex.AddOn;

namespace meldanix.controllers.actions.testing
{
	public class AbortFixesAction : ActionForUIElementBase
	{
		private readonly static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(AbortFixesAction));
		readonly ISoftwareDiagnosticManager manager;
		public AbortFixesAction()
		{
			// The manager is captured once here, so Execute checks the running state through this
			// captured instance.
			this.manager = SoftwareDiagnosticManager.Get;
			this.HeaderString = "AbortFixesAction";
		}

		public override void Execute()
		{
			Thread commitToExecuteThread;
			if (this.manager.AreFixesRunning)
			{
				// A new Thread is a foreground thread by default, so the process stays alive until
				// Abort returns.
				commitToExecuteThread = new Thread(AbortFixesInNewThread);
				commitToExecuteThread.Start();
			}
		}

		private static void AbortFixesInNewThread()
		{
			try
			{
				LOG.Debug("Aborting");
				SoftwareDiagnosticEnumerator.Instance.Abort();
				LOG.Debug("Aborted");

			}
			catch (Exception e)
			{
				// Any exception from the abort is logged and dropped, so a failed abort does not
				// reach the starting thread.
				LOG.Error("AbortScriptAction::AbortScriptInNewThread threw an unexpected exception: " + e);
			}
		}

		public override bool CanExecute()
		{
			return true;
		}
	}
}
