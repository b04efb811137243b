namespace meldanix.helpers.Utilities
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;

	using PelviMex.Utilities;

	using meldanix.interfaces;

	/// <summary>
	/// Uses a Stopwatch to measure timing between construction and the Dispose() call
	/// </summary>
	public class ProfileRegion : IDisposable
	{
		private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ProfileRegion));

		private Stopwatch stopwatch;
		private string regionName;

		/// <summary>
		/// Record elapsed, release resources
		/// </summary>
		public void Dispose()
		{
			// The regionName and stopwatch fields are set only when debug logging was on at
			// construction, so this check also requires that the stopwatch exists.
			if (stopwatch != null && LOG.IsDebugEnabled)
			{
				LOG.Debug("END_PROFILING_REGION " + regionName + " " + stopwatch.Elapsed.ToString());
			}
		}

		/// <summary>
		/// Initialize the variables to determine time between construction and Dispose
		/// </summary>
		public ProfileRegion(string regionName)
		{
			// When debug is off nothing is allocated, which keeps a disabled profile region close
			// to free in hot code.
			if (LOG.IsDebugEnabled)
			{
				this.regionName = regionName;
				stopwatch = new Stopwatch();
				stopwatch.Start();
				LOG.Debug("START_PROFILING_REGION " + regionName);
			}
		}
	}

}
