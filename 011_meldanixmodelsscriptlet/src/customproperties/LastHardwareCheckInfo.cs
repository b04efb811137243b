/*
 * Reports on the most recent hardware scan in the event data store in one of three forms: a
 * JavaScript object literal string, an IHardwareScanInfo, or a bare timestamp. Each entry point
 * that is given a callback registers a script-finished observer matching "hardwarescan", so the
 * property reloads after a new scan. The scan's outcome is reduced to the highest-priority group
 * of results. CalculateScriptTestResultList collects the per-test results, and AddTestResult keeps
 * only those at the best priority seen so far.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PelviMex;
using PelviMex.Actions;
using PelviMex.DataStore;
using PelviMex.SystemInformation;
using meldanix.helpers.externalinterfaces;
using meldanix.interfaces.splat;
using meldanix.models.scriptlet.controller;
using meldanix.models.scriptlet.external;
using meldanix.models.scriptlet.loader;
using meldanix.models.scriptlet.observers;
using meldanix.models.scriptlet.rules;
using meldanix.models.scriptlet.supportobjects;

namespace meldanix.models.scriptlet.customproperties
{
public class LastHardwareCheckInfo
{
	public static string GetInfo(ExecuteOperationDelegate onReload)
	{
		if (onReload != null)
			ScriptFinishedObserver.AddFixedObserver(
			                                        "getLastHardwareCheckInfo", 
			                                        new System.Text.RegularExpressions.Regex("hardwarescan"), 
			                                        s => onReload());
		
		// Builds text such as new Object({ lastRun: '<date>', hasLastRun: true, result:
		// eval("<list>")}), or new Object({ hasLastRun: false}) when no scan exists. The result
		// list is embedded as an evaluable string inside eval.
		StringBuilder ret = new StringBuilder();
		ret.Append("new Object({ ");
		
		asapi.ScriptLog script = EventDataStoreStorage.Get.GetMostRecentHardwareScan();
		
		if (script != null)
		{			
			// The stored timestamp is GMT and is converted to local time before formatting.
			DateTime scriptRun = DateTimeUtilities.ConvertGmtToLocalTime(script.timeStamp());
			
			string dateTime = DateTimeUtilities.ToUnlocalizedDateTime(scriptRun);
			ret.Append("lastRun: '" + dateTime + "', ");
			ret.Append("hasLastRun: true, ");
			ret.Append("result: eval(\"" + CalculateScriptTestResult(script) + "\")");
		}
		else
		{
			ret.Append("hasLastRun: false");
		}
		
		ret.Append("})");
		LOG.Debug("LastHardwareCheck property failed: " + ret.ToString());
		return ret.ToString();
	}
	
	/// <summary>
	/// Returns null, not an empty object, when no scan is stored.
	/// </summary>
	public static IHardwareScanInfo GetLastScanObject(ExecuteOperationDelegate onReload)
	{
		if (onReload != null)
			ScriptFinishedObserver.AddFixedObserver(
			                                        "GetLastScanObject", 
			                                        new System.Text.RegularExpressions.Regex("hardwarescan"), 
			                                        s => onReload());

		asapi.ScriptLog script = EventDataStoreStorage.Get.GetMostRecentHardwareScan();
		
		if (script != null)
		{			
			DateTime scriptRun = DateTimeUtilities.ConvertGmtToLocalTime(script.timeStamp());
			return new HardwareScanInfo(scriptRun, CalculateScriptTestResultList(script));
		}
			
		return null;
	}
	
	
	
	public static DateTime GetTimeOfLastScan(ExecuteOperationDelegate onReload)
	{
		if (onReload != null)
			ScriptFinishedObserver.AddFixedObserver(
			                                        "getTimeOfLastScan", 
			                                        new System.Text.RegularExpressions.Regex("hardwarescan"), 
			                                        s => onReload());
		
		// Unlike the other entry points, this one checks that the store exists. It returns
		// DateTime.MinValue when the store is missing or holds no scan.
		if (EventDataStoreStorage.Get != null)
		{
			asapi.ScriptLog script = EventDataStoreStorage.Get.GetMostRecentHardwareScan();
			if (script != null)
			{			
				DateTime scriptRun = DateTimeUtilities.ConvertGmtToLocalTime(script.timeStamp());
				return scriptRun;
			}
		}
		
		return DateTime.MinValue;
	}
	


	private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(LastHardwareCheckInfo));	
	/// <summary>
	/// Folds one result into resultList. If the result belongs to resultListToCheck and its
	/// priority is higher than the current one, it replaces the list; at equal priority it is added
	/// once. At lower priority, or outside the group, nothing changes. The return value is the new
	/// current priority.
	/// </summary>
	private static int AddTestResult(int currentPriority, List<string> resultListToCheck, int newPriority, 
	                                 string newTestResult, List<string> resultList)
	{
		if (resultListToCheck.Contains(newTestResult))
		{
			if (currentPriority < newPriority)
			{
				resultList.Clear();
				resultList.Add(newTestResult);
				return newPriority;
			}
			else if (currentPriority == newPriority)
			{
				if (!resultList.Contains(newTestResult))
					resultList.Add(newTestResult);
				return currentPriority;
			}
		}
		return currentPriority;
	}
	private static List<string> CalculateScriptTestResultList(asapi.ScriptLog script)
	{
		//- Looping through all test results
		List<string> failResults = new List<string>(new string[] {"FAIL", "LICENSEEXPIRED", "LICENSEAUTHENTICATIONFAILED" , "UNKNOWN ERROR" , "TIMED OUT", 
	                                                               "DEVICE ABORTED" , "DEVICE TESTING BLOCKED", "WARNING", "COMPLETED" });
		
		List<string> resultCheckHardware = new List<string>(new string[] {"NO MEDIA", "INCORRECT MEDIA", "NO CABLE", "NO CONNECTION", "NO INDICATOR", "DEVICE NOT TESTABLE" , "NODIALTONE", "NO SIGNAL" , "LOW SIGNAL STRENGTH",
	                                                                       "MISCONFIGURED", "DEVICE DISABLED", "INSUFFICIENT PRIVILEGE", "DONGLECHECKFAILED"});
		
		List<string> resultUnknowns = new List<string>(new string[] {"CANNOT RUN", "NOT SUPPORTED" , "BAD PARAMS" , "DUPLICATE GUID" , "NO DEVICE" , "NO TEST" , "NO MODULE", "EXEC FAILED", "MODULE FAILED TO START",
	                                                                  "EXITED ABNORMALLY", "MAX TIME EXCEEDED", "NOTAPPLICABLE", "INDETERMINATE", "SKIPPED", "TEST NOT AVAILABLE IN DEMO",
	                                                                  "UNKNOWN_PARTS_FOUND", "AMBIGUOUS_PARTS_FOUND", "PARTS_MATCH_COMPLETED", "TESTING IN PROGRESS", "TEST NOT STARTED",
	                                                                  "DEVICE BUSY", "INTERNAL ERROR"});
		
		List<string> customerAbortions = new List<string>(new string[] {"USER ABORTED", "TESTINGHALTED"});
		
		List<string> passResult = new List<string>(new string[] {"PASS"});
		
		List<string> resultList = new List<string>();
		int currentPriority = 0;
		List<string> fromLogs = new List<string>();
		// Results come from every test run log. Only a scan with no logs falls back to the scan's
		// overall result.
		for (uint i = 0; i < script.testRunLogCount(); i++)
		{
			fromLogs.Add(script.testRunLogAtIndex(i).result().toString());
		}
		if (fromLogs.Count == 0)
			fromLogs.Add(script.result().toString());

		
		// Each value is tried against every group, from priority 5 down to 1. Example: PASS, NO
		// CABLE, PASS gives [PASS] at priority 1, then [NO CABLE] at 4, and the last PASS is
		// ignored because 1 < 4. Values in no group are dropped, so the list can end up empty.
		foreach (string val in fromLogs)
		{
			currentPriority = AddTestResult(currentPriority, failResults, 5, val, resultList); 
			currentPriority = AddTestResult(currentPriority, resultCheckHardware, 4, val, resultList); 
			currentPriority = AddTestResult(currentPriority, customerAbortions, 3, val, resultList); 
			currentPriority = AddTestResult(currentPriority, resultUnknowns, 2, val, resultList); 
			currentPriority = AddTestResult(currentPriority, passResult, 1, val, resultList); 
		}
		return resultList;
	}
	
	private static string CalculateScriptTestResult(asapi.ScriptLog script)
	{
		return UtilityFunctions.EvalableJavaScriptString(CalculateScriptTestResultList(script));
	}
}
}
