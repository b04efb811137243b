/*
 * Provides the system drive's letter, capacity and free space as a cached JavaScript object
 * literal. The first observer starts a repeating timer whose period comes from a localized
 * setting. Each tick clears the cache and fires and removes every queued callback, so the next
 * request recomputes the value. mutex_ guards the cache, the timer and observers_.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Timers;
using PelviMex;
using asapi;
using meldanix.helpers.externalinterfaces;
using meldanix.interfaces;
using meldanix.models.properties;
using meldanix.models.scriptlet.external;

namespace meldanix.models.scriptlet.customproperties
{
	internal class PartitionInfo
	{
		private static Timer rerunTimer_ = null;
		private static List<ExecuteOperationDelegate> observers_ = new List<ExecuteOperationDelegate>();
		
		public static string SystemDrive(ExecuteOperationDelegate onReload)
		{
			lock (mutex_)
				if (systemDriveInfoCache_ == null)
					systemDriveInfoCache_ = GetSystemDriveInfo();
							
			ObserveSystemDrive(onReload);
			return systemDriveInfoCache_;
		}
		
		
		//---- Helpers -------
		
		private static object mutex_ = new object();
		private static string systemDriveInfoCache_ = null;
		private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(PartitionInfo));
		
		private static string GetSystemDriveInfo()
		{
			LOG.Debug("Starting to gather system drive info.");
			
			string sysDriveName = SystemDriveName();
			
			System.IO.DriveInfo[] drives = System.IO.DriveInfo.GetDrives();
			foreach (DriveInfo di in drives)
				if (di.Name == sysDriveName)
				{
					LOG.Debug("Done gathering system drive info.");
					return GetJavaScriptDriveInfo(di);
				}
			LOG.Debug("Could not gather system drive info.");
			throw new PropertyNotAvailableException();
		}
		
		private static string SystemDriveName()
		{
			// Takes the system directory's drive letter, so C:\Windows\system32 gives C:\, to
			// compare with DriveInfo.Name.
			return System.Environment.SystemDirectory.Substring(0,1) + @":\";
		}
		
		private static string GetJavaScriptDriveInfo(DriveInfo di)
		{
			// Produces text such as {driveLetter:'C', capacity:500000000000,
			// freeSpace:120000000000}, with sizes in bytes.
			StringBuilder code = new StringBuilder();
			code.Append("{");
			code.Append("driveLetter:'");
			code.Append(di.Name.Substring(0,1));		
			code.Append("', capacity:");
			code.Append(di.TotalSize.ToString());
			code.Append(", freeSpace:");
			code.Append(di.TotalFreeSpace.ToString());
			code.Append("}");
			return code.ToString();
		}
		
		private static void ObserveSystemDrive(ExecuteOperationDelegate onReload)
		{
			lock (mutex_)
			{
				if (rerunTimer_ == null)
				{
					string key = "Scriptlets.Sysinfo.PartitionInfo.recheck.delay";
					try
					{
						string rawTimeInterval = MeldanixLocalization.GetAlternateString("cui", key);
						double timeInterval = Convert.ToDouble(rawTimeInterval);
						
						// The setting is in seconds, so 30 gives a 30000 ms period.
						rerunTimer_ = new Timer(timeInterval * 1000);
						rerunTimer_.Elapsed += new ElapsedEventHandler(rerunTimer__Elapsed);
						rerunTimer_.Start();
					}
					catch (FormatException)
					{
						// A badly formatted setting is logged and no timer is made; the callback
						// is still recorded below.
						LOG.Error("Could not monitor partition info because " + key + " was not a double.");
					}
				}
				observers_.Add(onReload);
			}
		}
		
		private static void rerunTimer__Elapsed(object sender, ElapsedEventArgs e)
		{
			RunObservers();
		}
		
		private static void RunObservers()
		{
			List<ExecuteOperationDelegate> cbCopy = null;
			lock (mutex_)
			{
				systemDriveInfoCache_ = null;
				// Callbacks are copied and cleared under the lock and run outside it, so each
				// fires once per tick.
				cbCopy = new List<ExecuteOperationDelegate>(observers_);
				observers_.Clear();
			}
			
			foreach (ExecuteOperationDelegate itr in cbCopy)
				itr();
		}
	}
}
