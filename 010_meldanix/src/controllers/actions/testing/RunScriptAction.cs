/*
 * Runs a hardware test script and then any chosen software diagnostics on a background thread, one
 * run at a time across all instances. The script-running state machine is set true when a run
 * starts and set back to false on each exit path, including errors. In service mode, tests that
 * are interactive or need a GUI, video card or camera are removed first, and their keys are
 * published through the static list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using asapi;
using PelviMex;
using PelviMex.AddOn;
using PelviMex.Actions;
using meldanix.helpers.exceptions;
using meldanix.interfaces;
using meldanix.models.script;
using PelviMex.Utilities.AddOn.SoftwareDiagnostics;

namespace meldanix.controllers.actions.testing
{
	public class RunScriptAction : IAction
	{
		private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof (RunScriptAction));
		/// <summary>
		/// Static, so runs started from different instances wait for one another.
		/// </summary>
		private static readonly object ScriptRunningLock = new object();
		
		private readonly Script _script;
		private readonly IEnumerable<ISoftwareDiag> _swDiags;
		
		/// <summary>
		/// Replaced by a new list on each run, so an earlier run's skipped keys are not reused.
		/// </summary>
		private static List<string> _testKeysSkippedByLastScriptRun = new List<string>();

		public static List<string> TestKeysSkippedByLastScriptRun
		{
			get { return _testKeysSkippedByLastScriptRun; }
			private set { _testKeysSkippedByLastScriptRun = value; }
		}

		private static bool _initializedDiagloggerOnce;
		/// <summary>
		/// Only used to give each background thread a distinct name.
		/// </summary>
		private static int _increasingStaticNumber;

		/// <summary>
		/// Public fields, so callers can replace what happens on start and finish.
		/// </summary>
		public ExecuteOperationDelegate OnScriptFinishedRunning = delegate
		{
			MainController.Instance.Core.StateManager.ScriptRunningStateMachine.State = false;
		};
		
		public ExecuteOperationDelegate OnScriptStartedRunning = delegate
		{
			MainController.Instance.Core.StateManager.ScriptRunningStateMachine.State = true;
		};

        public RunScriptAction(UIScriptContainer uiScriptContainer, IEnumerable<ISoftwareDiag> swDiagUuids = null)
		{
			_script = uiScriptContainer.Script;
			_swDiags = swDiagUuids;
		}

		public void Execute()
		{
			if (!CanExecute())
            {
                // Unlike RunFixesAction, a blocked start is reported by throwing.
                throw new ScriptAlreadyRunningException("There is a script already running");
			}

            LOG.Debug("Launching RunScriptInBackgroundDelegate thread");
            Thread runScriptThread = new Thread(RunScriptInBackgroundDelegate);
            runScriptThread.Start(_script);
            LOG.Debug("Launched RunScriptInBackgroundDelegate thread");
		}

		public string HeaderString
		{
			get { return "RunScriptAction"; }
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
			return !ScriptRunner.instance().areTestsRunning() &&
			       SoftwareDiagnosticEnumerator.Instance.State != SoftwareDiagnosticEnumerationState.Running;
		}

		private void RunScriptInBackgroundDelegate(object o)
		{
			LOG.Debug("Entering: RunScriptInBackgroundDelegate");
			lock (ScriptRunningLock)
			{
				try
				{
					// Yields names such as RunScriptThread0, then RunScriptThread1.
					Thread.CurrentThread.Name = "RunScriptThread" + _increasingStaticNumber++ ;
                    LOG.Debug("CurrentThread name in RunScriptInBackgroundDelegate: " + Thread.CurrentThread.Name);
					// Checked again inside the lock; start and finish are still raised so the
					// state machine ends at false.
					if (asapicsharp.areTestsRunning())
					{
                        string scriptName = _script != null ? _script.name() : "NOT_HW_SCRIPT";
                        LOG.Error(string.Format("Attempting to run script {0} while tests are already running; not allowed", scriptName));
                        OnScriptStartedRunning.Invoke();
                        OnScriptFinishedRunning.Invoke();
                        LOG.Debug("Tests are running");
						return;
					}

					bool newlyInitialized = !_initializedDiagloggerOnce;					
					MainController.Instance.InitXmlAppenders(true);
                    
					if (newlyInitialized)
					{
						_initializedDiagloggerOnce = true;
					}

					LOG.Debug("Running Script");

					// Cleared before service-mode setup, which may fill it again.
					TestKeysSkippedByLastScriptRun = new List<string>();
					
					Core.Instance.TestFailureNotifier.Clear();

					if (_script != null)
					{
						ConfigureScriptForServiceMode(_script);
                        // The observer is registered only while the script itself runs.
                        var managedMessageBoxObserver = new ManagedMessageBox2Observer();
                        OnScriptStartedRunning.Invoke();
						_script.run();
                        managedMessageBoxObserver.UnregisterObserver();
					}
					LOG.Debug("Ran Script");

					if (_swDiags != null && _swDiags.Any())
					{
						LOG.Debug("Running SWDiags");
						SoftwareDiagnosticEnumerator.Instance.Enqueue(_swDiags.ToList());

						// The filter restricts enumeration to the diagnostics passed in.
						SoftwareDiagnosticEnumerator.Instance.Enumerate(
							null,
							true,
							x => _swDiags.Contains(x));

						LOG.Debug("Ran SWDiags");
					}

					// State drops to false before the finished-script observers run.
					OnScriptFinishedRunning.Invoke();

					if (_script != null)
					{
						ScriptFinishedObserver.RunObservers(_script);
					}
				}
				catch (Exception exception)
				{
					LOG.Error(exception.ToString());
					// An error still resets the running state.
					OnScriptFinishedRunning.Invoke();
				}
			}
			LOG.Debug("Exiting: RunScriptInBackgroundDelegate");
		}

		private static void ConfigureScriptForServiceMode(Script script)
		{
			if (!MainController.Instance.CommandLineManager.HasGivenOption("service"))
			{
				return;
			}

			LOG.Debug("Configuring Script to run in service mode");
			script.setPrompting(Prompting.DISABLED());

			List<uint> indexes = new List<uint>();
			List<string> testKeysSkipped = new List<string>();

			uint numberOfTestsBeforeRemoving = script.testRunSpecCount();
			// The count is re-read on each pass; removal is deferred until the loop ends, so
			// indexes stay stable during the scan.
			for (uint i = 0; i < script.testRunSpecCount(); i++)
			{
				TestRunSpec trs = script.testRunSpecAtIndex(i);
				DeviceCapability caps = trs.test().deviceCapabilitiesSupported();
				if (trs.test().createsOwnGUI() ||
				    trs.test().isInteractive() ||
				    caps.isCapable(DeviceCapability.VideoCard()) ||
				    caps.isCapable(DeviceCapability.Camera()))
				{
					string key = trs.test().guid();
					LOG.Debug("Removing interactive test from script: " + key);

					indexes.Add(i);
					testKeysSkipped.Add(key);
				}
			}
			// Removing from the highest index first keeps lower indexes valid: with indexes 1 and
			// 3, removing 1 first would shift the old 3 to 2.
			indexes.Reverse();
			indexes.ForEach(script.remove);

			LOG.Debug("Removed " + indexes.Count + " tests from the Script, out of " + numberOfTestsBeforeRemoving);
			TestKeysSkippedByLastScriptRun = testKeysSkipped;
		}

	}
}
