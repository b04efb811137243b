using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using asapi;

using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.models.properties;
using meldanix.models.datetime;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.windows.messagebox;
using PelviMex.View;

namespace meldanix.models.eventdatastore
{
	/// <summary>
	/// A hardware test category history log that keeps track of user initiated scripts.
	/// </summary>
	public class HardwareTestsHistoryLog : CategoryHistoryLog
	{
		/// <summary>
		/// Script activity logs that should be included and their order.
		/// </summary>
		private List<List<ScriptLog>> scriptLogs;

		/// <summary>
		/// The scripts that we should exclude from the Hardware Test History Detail form
		/// </summary>
        private string scriptNameToExclude;

		/// <summary>
		/// The scripts that we should include in the Hardware Test History Detail form
		/// </summary>
        private string scriptNameToInclude;

		/// <summary>
		/// Constructor
		/// </summary>
		public HardwareTestsHistoryLog(string localizedName, string nameToExclude, string nameToInclude)
			: base(localizedName)
		{
			// Holds one list per day of the range, in the same order as the day states, so a day's
			// offset from StartDate indexes it directly.
			this.scriptLogs = new List<List<ScriptLog>>();
			this.scriptNameToExclude = nameToExclude;
			this.scriptNameToInclude = nameToInclude;
		}

		/// <summary>
		/// Clears all the logs in this listener
		/// </summary>
		override protected void ClearLogs()
		{
			this.scriptLogs.Clear();
		}

		/// <summary>
		/// Prepares for a new day of activity logs so that recognition of new activity logs for the new day
		/// is possible.
		/// </summary>
		override protected void AddEmptyLogsForDay()
		{
			// Called once per calendar day; every day index used by UpdateLogsImp and GetLogs
			// relies on an entry having been added here first.
			this.scriptLogs.Add(new List<ScriptLog>());
		}

		/// <summary>
		/// Updates logs matching specified dates using a given data store.
		/// </summary>
		override protected bool UpdateLogsImp(EventDataStore eventDataStore, asapi.DateTime startDate, asapi.DateTime endDate)
		{
			// All run types are requested, so filtering by script name happens below rather than
			// in the store.
			ScriptLogList list = eventDataStore.scriptResults(startDate, endDate, ApplicationRunType.All());
			bool changesOccurred = false;

			// Iterate the data store list of script logs
			for (uint i = 0; i < list.size(); i++)
			{
				ScriptLog log = list.get(i);

				// Don't bother considering scripts with no tests run
				if (log.testRunLogCount() == 0)
				{
					continue;
				}				

				// Don't bother with QSRT scriptlet calls if we're using this as a generic scriptlet log
				if (!string.IsNullOrEmpty(this.scriptNameToExclude) && log.name() == this.scriptNameToExclude)
				{
					continue;
				}

				// Don't bother with a scriptlet if we weren't given its name
				if (!string.IsNullOrEmpty(this.scriptNameToInclude) && log.name() != this.scriptNameToInclude)
				{
					continue;
				}

				// Determine where this log fits
				System.DateTime logTime = meldanix.models.datetime.DateTimeUtility.ToSystemDateTime(log.timeStamp());
				// Whole days since StartDate, e.g. a log at 14:00 two days after a midnight
				// StartDate gives index 2; a log outside the range would index past the day lists.
				int index = (logTime - this.StartDate).Days;
				TestResult result = log.result();

				// Ensure that passed and completed scripts are at the end of the list
				if (result.operatorEquals(TestResult.PASS()) ||
					result.operatorEquals(TestResult.COMPLETED()))
				{
					// Passed and completed runs are appended while all other results go to the
					// front, so within a day non-passing runs come first, newest non-passing
					// first.
					this.scriptLogs[index].Add(log);
				}
				else
				{
					// Insert failed equipments first
					this.scriptLogs[index].Insert(0, log);
				}


				// Results not listed below, such as other TestResult values, keep the Medium
				// state.
				DayState logState = DayState.Medium;
				if (result.operatorEquals(TestResult.INDETERMINATE()))
				{
					logState = DayState.ScriptletIgnored;
				}
				else if (result.operatorEquals(TestResult.PASS()) ||
						 result.operatorEquals(TestResult.COMPLETED()))
				{
					logState = DayState.Healthy;
				}
				else if (result.operatorEquals(TestResult.FAIL()))
				{
					logState = DayState.Critical;
				}
				else if (result.operatorEquals(TestResult.TESTNOTSTARTED()))
				{
					logState = DayState.TestInterrupted;
				}
				else if (result.operatorEquals(TestResult.USERABORTED()))
				{
					logState = DayState.TestIgnored;
				}

				DayState currentState = dayStates[index];
				// Keeps the highest-ranked state seen for the day, so a later healthy run never
				// lowers a day already marked by a failure.
				dayStates[index] = logState > currentState ? logState : currentState;

				changesOccurred = true;
			}

			return changesOccurred;
		}

		/// <summary>
		/// Gets the logs from a given day.
		/// </summary>
		public List<ScriptLog> GetLogs(System.DateTime day)
		{
			// Outside the range an empty list is returned instead of throwing on a bad index.
			if (day >= this.StartDate && day <= this.EndDate)
			{
				return this.scriptLogs[(day - this.StartDate).Days];
			}

			return new List<ScriptLog>();
		}

		/// <summary>
		/// Precache a day's data.
		/// </summary>
		override public void PreCacheDay(System.DateTime day, System.ComponentModel.BackgroundWorker bgw)
		{
			// There is no pre caching to do at this time.
		}

		/// <summary>
		/// Gets a tool tip for a given day index.
		/// </summary>
		override protected JALDALIXHistoryToolTipForm GetHistoryToolTip(int dayIndex)
		{
			// Passes the day's own list, so the tooltip sees the same ordering built in
			// UpdateLogsImp.
			return new JALDALIXHistoryToolTipForm(HistoryCategory.HardwareTests, scriptLogs[dayIndex]);
		}

		/// <summary>
		/// Gets the localized name of a script log
		/// </summary>
		public static string GetLocalizedScriptName(ScriptLog log)
		{
			// Starts empty so the fallback below runs when neither the device name nor a script
			// description supplies a name.
			string scriptName = "";
			
			// Unnamed scripts are named after the last device they tested
			if (string.IsNullOrEmpty(log.name()) && (log.testRunLogCount() > 0))
			{
				// The last test run's device is used, e.g. three runs give index 2.
				scriptName = log.testRunLogAtIndex(log.testRunLogCount() - 1).deviceName();
			}
			else if (File.Exists("scripts\\" + log.name() + ".xml"))
			{
				Script fullScript = new Script();
				fullScript.loadFromFile("scripts\\" + log.name() + ".xml");

				if (!string.IsNullOrEmpty(fullScript.description()))
				{
					scriptName = MeldanixLocalization.GetString(fullScript.description());
				}
			}

			if (string.IsNullOrEmpty(scriptName))
			{
				// Names containing a space are shown as they are, other names are looked up as
				// localization keys.
				if (!string.IsNullOrEmpty(log.name()) && !log.name().Contains(" "))
				{
					scriptName = MeldanixLocalization.GetString(log.name());
				}
				else
				{
					scriptName = log.name();
				}
			}

			return scriptName;
		}

		/// <summary>
		/// Runs a script from a script log
		/// </summary>
		public static void RunScript(ScriptLog log)
		{
			// Named scripts are rerun from a script file; unnamed ones are rebuilt from their
			// recorded test runs.
			if (!string.IsNullOrEmpty(log.name()))
			{
				string scriptPath = "scripts";

				// Easy case: The script is local to this PC
				if (File.Exists(scriptPath + "\\" + log.name() + ".xml"))
				{
					MainController.Instance.ActionManager.Execute(new ShowScriptRunningPage(scriptPath + "\\" + log.name() + ".xml"));
					return;
				}

				// We need to search for the script on this PC.
				foreach (string script in Directory.GetFiles(scriptPath, "*.xml"))
				{
					// Search for a script whose name matches the hist log's script name
					Script fullScript = new Script();
					// Files that fail with NotADiagnosticScript are skipped so one non-diagnostic
					// XML does not stop the search.
					try
					{
						fullScript.loadFromFile(script);

						if (fullScript.name() == log.name())
						{
							// NOTE: we pass the script instance here instead of the path because there are
							// additional hw level scripts that have #@@ found in the action.  This will cause
							// the script controller to try to get a script level param value.
							MainController.Instance.ActionManager.Execute(new ShowScriptRunningPage(fullScript));
							return;
						}
					}
					catch (NotADiagnosticScript)
					{
						// This was not a diagnostic script.  Just ignore it
					}
				}

				// We cannot find the script
				MainController.Instance.ActionManager.Execute(new ShowScriptConfirmationPage());
			}
			else
			{
				// We need to rerun this script on this PC from scratch
				if ((log.testRunLogCount() > 0) && !string.IsNullOrEmpty(log.testRunLogAtIndex(0).deviceGuid()))
				{
					// Counts only runs whose device and test were both found, and doubles as the
					// next insert position.
					uint runCount = 0;
					Script testScript = new Script();
					// Walks the runs from last to first, so the rebuilt script holds them in
					// reverse of the logged order.
					for (int i = (int)log.testRunLogCount() - 1; i >= 0; i--)
					{
						Device device = asapicsharp.deviceByGuid(log.testRunLogAtIndex((uint)i).deviceGuid());
						Test test = asapicsharp.testByGuid(log.testRunLogAtIndex((uint)i).testGuid());

						// Add it to the script if we can find the device and the test
						if ((device != null) && (test != null))
						{
							testScript.insert(runCount, new TestRunSpec(device, test));
							runCount++;
						}
					}

					// As long as we could find at least some of the devices and tests, run it
					if (runCount > 0)
					{
						MainController.Instance.ActionManager.Execute(new ShowScriptRunningPage(testScript));
					}
					else
					{
						// Nothing could be resolved, so the first run's device is named in the
						// warning.
						TestRunLog runLog = log.testRunLogAtIndex(0);
						string message = MeldanixLocalization.GetString("profilerlog.cantFindDevice");
						message = message.Replace("{DeviceType}", runLog.deviceType().localizedDescription());
						message = message.Replace("{DeviceName}", runLog.deviceName());
						MessageBoxForm mbox = new MessageBoxForm("", message,
							MELDANIXMessageBoxLook.WARNING, MELDANIXMessageBoxOption.OK, MELDANIXMessageBoxType.CONFIRM);
						mbox.ShowDialog();
					}
				}
				else
				{
					MainController.Instance.ActionManager.Execute(new ShowScriptConfirmationPage());
				}
			}
		}
	}
}
