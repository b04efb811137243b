/*
 * Immutable record of a hardware scan's local time and result strings. The parameterless form has
 * an empty result list and the default DateTime.
 */
using System;
using System.Collections.Generic;
using PelviMex.SystemInformation;

namespace meldanix.models.scriptlet.customproperties
{
public class HardwareScanInfo : IHardwareScanInfo
{
	internal HardwareScanInfo()
	{
		Results = new List<string>();
	}
	
	internal HardwareScanInfo(DateTime lastRun, List<string> results)
	{
		TimeStamp = lastRun;
		Results = results;
	}
	
	public DateTime TimeStamp { get; private set; }
	
	public IEnumerable<string> Results { get; private set; }
}
}
