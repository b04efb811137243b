/*
 * Action that starts a set of fix actions on a background thread, but only while no fixes are
 * running and software diagnostic enumeration is not in progress.
 */
using System.Collections.Generic;
using System.Threading;
using PelviMex.AddOn;
using PelviMex.Actions;
using meldanix.interfaces;
using PelviMex.Utilities.AddOn.SoftwareDiagnostics;

namespace meldanix.controllers.actions.testing
{
	public class RunFixesAction :  IAction
	{
		private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(RunFixesAction));

		private readonly IEnumerable<IFixAction> _fixes;
		private readonly ISoftwareDiagnosticManager _manager;
		
		public RunFixesAction(IEnumerable<IFixAction> fixes)
		{
			_fixes = fixes;
			_manager = SoftwareDiagnosticManager.Get;
		}

		public void Execute()
		{
			// Execute checks the same guard as CanExecute and logs instead of throwing.
			if (!CanExecute())
			{
				LOG.Error("There are fixes already running");
				return;
			}
			Thread runFixesThread = new Thread(StartFixesInNewThread);
			runFixesThread.Start();
		}

		private void StartFixesInNewThread()
		{
			// A null set of fixes lets the thread end without doing anything.
			if (_fixes != null)
			{
				_manager.RunFixActions(_fixes);
			}
		}

		public string HeaderString
		{
			get { return "RunFixesAction"; }

		}

		/// <summary>
		/// Not kept for later replay.
		/// </summary>
		public bool CacheAction()
		{
			return false;
		}

		public bool CanExecute()
		{
			return !_manager.AreFixesRunning && SoftwareDiagnosticEnumerator.Instance.State != SoftwareDiagnosticEnumerationState.Running;
		}
	}
}
