/*
 * Builds two date-bounded report sections from the event data store. The history section holds
 * crash and shutdown alerts plus software and hardware change records. The results section holds
 * script runs and their individual tests. Each section queries the last 30 days once, in its
 * constructor, and keeps plain value objects, so later CallHandler calls replay that snapshot.
 * Each item calls a Handle and a matching End method on the handler, but only when the handler
 * implements the history or test-result interface; any other handler receives nothing from these
 * types.
 */
using System;
using System.Collections.Generic;
using asapi;
using DateTime = System.DateTime;
using meldanix.models.datetime;
using meldanix.models.eventdatastore;
using meldanix.models.properties;
using meldanix.models.script;
using System.Xml;

namespace meldanix.models.sysinfo.page
{
	/// <summary>
	/// History section; construction throws when the section node has no title attribute.
	/// </summary>
	class SysinfoPageHistory : SysinfoPageSection
	{
		/// <summary>
		/// Caller's request to show empty sections; it only takes effect through IncludeEmptyItems,
		/// together with a non-empty title.
		/// </summary>
		private readonly bool m_bIncludeEmptyItems;
		private readonly string title;
		private readonly string _trackingTitle;
		private readonly string imageName;

		/// <summary>
		/// Length of the query window in days, also substituted for "{numdays}" in the title, so
		/// "Last {numdays} days" becomes "Last 30 days".
		/// </summary>
		private const int numDays = 30;

		/// <summary>
		/// Static, so one store is shared by all history sections; SysinfoPageResult keeps its own.
		/// </summary>
		private static readonly EventDataStore eventDataStore = new EventDataStore();

		readonly List<SysinfoPageSystemEvent> systemEvents = new List<SysinfoPageSystemEvent>();
		readonly List<SysinfoPageSystemChange> systemChanges = new List<SysinfoPageSystemChange>();

		public SysinfoPageHistory(XmlNode sectionNode, bool includeEmptyItems)
		{
			m_bIncludeEmptyItems = includeEmptyItems;
			if (sectionNode.Attributes != null && sectionNode.Attributes["title"] != null)
			{
				// The localized text is displayed, while the raw attribute value is kept as the
				// tracking title.
				title = MeldanixLocalization.GetString(sectionNode.Attributes["title"].Value).Replace("{numdays}", numDays.ToString());
				_trackingTitle = sectionNode.Attributes["title"].Value;
			}
			else
			{
				throw new ApplicationException("title is a required attribute of a section node");
			}
			// Image is optional; imageName stays null without it.
			if (sectionNode.Attributes["image"] != null)
			{
				imageName = sectionNode.Attributes["image"].Value;
			}
			// Events are collected first, then software changes, then hardware changes; the lists
			// keep this order and CallHandler emits all events before any change.
			InitSystemEvents();
			InitChanges("software"); 
			InitChanges("hardware");
		}

		private void InitChanges(string changeId)
		{
			// The window starts at midnight 30 days back and ends now, so a call at 15:00 covers
			// 30 days and 15 hours.
			ProfilerDiffLogList diffsLog = eventDataStore.profilerDiffs(AsapiDateTimeUtility.ToAsapiDateTime(DateTime.Today.AddDays(-numDays)),
									AsapiDateTimeUtility.ToAsapiDateTime(DateTime.Now), changeId);
			for (uint i = 0; i < diffsLog.size(); i++)
			{
				ProfilerDiffLog diffLog = diffsLog.get(i);
				// Null entries and diff logs with no changes produce nothing.
				if (diffLog == null || diffLog.numberOfChanges() < 1)
					continue;

				DateTime date = AsapiDateTimeUtility.ToSystemDateTime(diffLog.timeStamp());

				// Each diff log runs alone through a fresh handler, so Changes holds only that
				// log's changes, grouped by ChangeType.
				ProfilerDiffLogHandler handler = new ProfilerDiffLogHandler(true, 
					new List<string>(), null);
				ProfilerDiffLogIterator iterator = new ProfilerDiffLogIterator(new List<ProfilerDiffLog> { diffLog }, handler, true);  
				iterator.Iterate();
				Dictionary<ChangeType, List<Change>> changes = handler.Changes;

				// One entry per non-empty change type, all stamped with the log's time; a log with
				// two added and one removed program yields two entries.
				foreach (ChangeType type in changes.Keys)
				{
					List<Change> changeList = changes[type];
					if (changeList.Count > 0)
					{
						// Any changeId other than "software" is labelled as hardware.
						var systemChange = new SysinfoPageSystemChange(date, type, changes[type], changeId == "software");
						systemChanges.Add(systemChange);
					}
				}
			}
		}

		private void InitSystemEvents()
		{
			AlertLogList alerts = eventDataStore.alerts(AsapiDateTimeUtility.ToAsapiDateTime(DateTime.Today.AddDays(-numDays)),
			                                                AsapiDateTimeUtility.ToAsapiDateTime(DateTime.Now), AlertType.ALL());
  
			for (uint i = 0; i < alerts.size(); i++)
			{
				AlertLog alertLog = alerts.get(i);
				if (alertLog == null)
					continue;

				// The query asks for all alert types, but only application crashes, OS crashes and
				// unexpected shutdowns are kept.
				if (alertLog.type().operatorEquals(AlertType.APPLICATION_CRASH()) ||
					alertLog.type().operatorEquals(AlertType.OS_CRASH()) ||
					alertLog.type().operatorEquals(AlertType.OS_UNEXPECTED_SHUTDOWN()))
				{
					var sysinfoPageSystemEvent = new SysinfoPageSystemEvent(alertLog);
					systemEvents.Add(sysinfoPageSystemEvent);
				}
			}
		}

        public override bool HasContent()
        {
            // A section with no records is still shown when empty items are allowed and its title
            // is non-empty.
            return systemEvents.Count > 0 || systemChanges.Count > 0 || IncludeEmptyItems;
        }

		public override bool IncludeEmptyItems
		{
			// Also guards against a localization that yields an empty title, since such a section
			// would have no heading.
			get { return m_bIncludeEmptyItems && !String.IsNullOrEmpty(title); }
		}

		public override void CallHandler(ISysinfoPageHandler sysinfoPageHandler)
		{
			// Handlers without the history interface get nothing, not even the header.
			if (sysinfoPageHandler is ISystemEventsPageHanlder)
			{
				(sysinfoPageHandler as ISystemEventsPageHanlder).HandleHistory(title, imageName, _trackingTitle);
				foreach (var systemEvent in systemEvents)
				{
					systemEvent.CallHandler(sysinfoPageHandler);
				}
				foreach (SysinfoPageSystemChange systemChange in systemChanges)
				{
					systemChange.CallHandler(sysinfoPageHandler);
				}
				(sysinfoPageHandler as ISystemEventsPageHanlder).EndHistory();
			}
		}
	}

	/// <summary>
	/// The results section of the Sysinfo
	/// </summary>
	class SysinfoPageResult : SysinfoPageSection
	{
		/// <summary>
		/// Same meaning as in the history section; effective only with a non-empty title.
		/// </summary>
		private readonly bool m_bIncludeEmptyItems;
		private readonly string title;
		private readonly string _trackingTitle;
		private readonly string imageName;

		private const int numDays = 30;

		/// <summary>
		/// A separate static store shared by all result sections.
		/// </summary>
		private static readonly EventDataStore eventDataStore = new EventDataStore();

		readonly List<SysinfoPageScript> testResults = new List<SysinfoPageScript>();

		public SysinfoPageResult(XmlNode sectionNode, bool includeEmptyItems)
		{
			m_bIncludeEmptyItems = includeEmptyItems;
			if (sectionNode.Attributes != null && sectionNode.Attributes["title"] != null)
			{
			   
				title = MeldanixLocalization.GetString(sectionNode.Attributes["title"].Value).Replace("{numdays}", numDays.ToString());
				_trackingTitle = sectionNode.Attributes["title"].Value;
			}
			else
			{
				throw new ApplicationException("title is a required attribute of a section node");
			}
			if (sectionNode.Attributes != null && sectionNode.Attributes["image"] != null)
			{
				imageName = sectionNode.Attributes["image"].Value;
			}
			// Every non-null script log in the window becomes one entry; unlike the alerts in the
			// history section, there is no type filter.
			ScriptLogList scripts = eventDataStore.scriptResults(AsapiDateTimeUtility.ToAsapiDateTime(DateTime.Today.AddDays(-numDays)),
															AsapiDateTimeUtility.ToAsapiDateTime(DateTime.Now), ApplicationRunType.All());

			for (uint i = 0; i < scripts.size(); i++)
			{
				ScriptLog scriptLog = scripts.get(i);
				if (scriptLog == null)
					continue;

				var pageResult = new SysinfoPageScript(scriptLog);
				testResults.Add(pageResult);

			}
		}

        public override bool HasContent()
        {
			// Shown when there is any script result or when empty sections are allowed.
			return testResults.Count > 0 || IncludeEmptyItems;
        }

		public override bool IncludeEmptyItems
		{
			get { return m_bIncludeEmptyItems && !String.IsNullOrEmpty(title); }
		}

		public override void CallHandler(ISysinfoPageHandler sysinfoPageHandler)
		{
			// Handlers without the test-result interface get nothing from this section.
			if (sysinfoPageHandler is ITestResultPageHandler)
			{
				(sysinfoPageHandler as ITestResultPageHandler).HandleResults(title, imageName, _trackingTitle);
				foreach (var testResult in testResults)
				{
					testResult.CallHandler(sysinfoPageHandler);
				}
				(sysinfoPageHandler as ITestResultPageHandler).EndResults();
			}
		}
	}

	/// <summary>
	/// A script section of the Results section of the Sysinfo
	/// </summary>
	public class SysinfoPageScript : ISysinfoPageItem
	{
		/// <summary>
		/// Timestamp, title and overall result are read once from the log; title holds what
		/// ScriptUtility.GetDeviceFromScriptLog returns.
		/// </summary>
		private readonly DateTime testTime;
		private readonly string title;
		private readonly TestResult result;

		readonly List<SysinfoPageTest> tests = new List<SysinfoPageTest>();

		public SysinfoPageScript(ScriptLog diagLog)
		{
		  
			   testTime = AsapiDateTimeUtility.ToSystemDateTime(diagLog.timeStamp());
			   title = ScriptUtility.GetDeviceFromScriptLog(diagLog);
			   result = diagLog.result();
		  

			// One child per test run, kept in log order and replayed in that order between
			// HandleScript and EndScript.
			for (int i = 0; i < diagLog.testRunLogCount(); i++)
			{
				var sysinfoPageTestRun = new SysinfoPageTest(diagLog.testRunLogAtIndex((uint)i));
				tests.Add(sysinfoPageTestRun);
			}
		  
		}

		public void CallHandler(ISysinfoPageHandler sysinfoPageHandler)
		{
			if (sysinfoPageHandler is ITestResultPageHandler)
			{
				(sysinfoPageHandler as ITestResultPageHandler).HandleScript(testTime, title, result);
				foreach (var test in tests)
				{
					test.CallHandler(sysinfoPageHandler);
				}
				(sysinfoPageHandler as ITestResultPageHandler).EndScript();
			}
		}
	}

	/// <summary>
	/// A single system change instance of hardware or software on the SystemHistory section
	/// </summary>
	class SysinfoPageSystemChange : ISysinfoPageItem
	{
		private readonly DateTime time;
		private readonly string type;
		/// <summary>
		/// Built by the constructor into one line listing the device names.
		/// </summary>
		private string change = "";

		public SysinfoPageSystemChange(DateTime time, ChangeType type, List<Change> changes, bool isSoftware)
		{
			this.time = time;
			this.type = GetLocalizedChangeType(type, isSoftware);

			// Names "A" and "B" give "A; B; ", Trim makes "A; B;", and Remove drops the last
			// semicolon, leaving "A; B"; an empty list leaves "".
			foreach (Change change1 in changes)
			{
				change += change1.DeviceName + "; ";
			}
			change = change.Trim();
			
			if (change.Length > 0)
			{
				change = change.Remove(change.Length - 1);
			}
		}

		/// <summary>
		/// Picks the software or hardware wording per change type; any other type falls back to the
		/// generic "other" text.
		/// </summary>
		private static string GetLocalizedChangeType(ChangeType changeType, bool isSoftware)
		{
			switch (changeType)
			{
				case ChangeType.Added:
					return isSoftware ? MeldanixLocalization.GetString("profilerlog.programsAdded") : MeldanixLocalization.GetString("profilerlog.hardwareAdded");
					
				case ChangeType.Removed:
					return isSoftware ? MeldanixLocalization.GetString("profilerlog.programsRemoved") : MeldanixLocalization.GetString("profilerlog.hardwareRemoved");
					
				case ChangeType.Changed:
					return isSoftware ? MeldanixLocalization.GetString("profilerlog.programsChanged") 
									: MeldanixLocalization.GetString("profilerlog.hardwareChanges");
			}
			return MeldanixLocalization.GetString("drivespace.pie.category.other");
		}

		/// <summary>
		/// Changes go through HandleSystemEvent like alerts, so handlers receive both kinds through
		/// the same pair of calls.
		/// </summary>
		public void CallHandler(ISysinfoPageHandler sysinfoPageHandler)
		{
			if (sysinfoPageHandler is ISystemEventsPageHanlder)
			{
				(sysinfoPageHandler as ISystemEventsPageHanlder).HandleSystemEvent(time, type, change);
				(sysinfoPageHandler as ISystemEventsPageHanlder).EndSystemEvent();

			}
		}
	}
	/// <summary>
	/// A single system event of the systemevents section
	/// </summary>
	class SysinfoPageSystemEvent : ISysinfoPageItem
	{
		private readonly DateTime date;
		private readonly string type;
		private readonly string message;

		public SysinfoPageSystemEvent(AlertLog log)
		{
			date = AsapiDateTimeUtility.ToSystemDateTime(log.timeStamp());
			type = GetAlertType(log.type());
			message = log.message();
		}

		/// <summary>
		/// The fallback toString() is not reached from the history section, which only builds
		/// events for the three types tested here.
		/// </summary>
		private static string GetAlertType(AlertType type)
		{
			if (type.operatorEquals(AlertType.APPLICATION_CRASH()))
			{
				return MeldanixLocalization.GetString("alertlog.apperror");
			}
			if (type.operatorEquals(AlertType.OS_CRASH()))
			{
				return MeldanixLocalization.GetString("alertlog.oscrash");
			}
			if (type.operatorEquals(AlertType.OS_UNEXPECTED_SHUTDOWN()))
			{
				return MeldanixLocalization.GetString("alertlog.osunexpectedshutdown");
			}
			return type.toString();
		}

		public void CallHandler(ISysinfoPageHandler sysinfoPageHandler)
		{
			if (sysinfoPageHandler is ISystemEventsPageHanlder)
			{
				(sysinfoPageHandler as ISystemEventsPageHanlder).HandleSystemEvent(date, type, message);
				(sysinfoPageHandler as ISystemEventsPageHanlder).EndSystemEvent();
			}
		}
	}

	/// <summary>
	/// A single test of the results section
	/// </summary>
	public class SysinfoPageTest : ISysinfoPageItem
  {
	  private readonly string test;
	  private readonly TestResult result;
	  /// <summary>
	  /// Empty unless the run failed; then the error code is converted to its decimal string.
	  /// </summary>
	  private readonly string errorCode = "";


	  public SysinfoPageTest(TestRunLog log)
	  {
		  test = log.testName();
		  result = log.result();

		  if (log.result().operatorEquals(TestResult.FAIL()))
		  {
			  errorCode = Convert.ToString(log.errorCode());
		  }
	  }


	  /// <summary>
	  /// Each test emits exactly one HandleTestRun and EndTestRun pair, and only for test-result
	  /// handlers.
	  /// </summary>
	  public void CallHandler(ISysinfoPageHandler sysinfoPageHandler)
	  {
			if (sysinfoPageHandler is ITestResultPageHandler)
			{
				(sysinfoPageHandler as ITestResultPageHandler).HandleTestRun(test, result, errorCode);
				(sysinfoPageHandler as ITestResultPageHandler).EndTestRun();
			}
	  }
  }
}
