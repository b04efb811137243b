
/*
 * Carries one speed-test job: target url, iteration count as a string, test flags, and results
 * that AveDownloadSpeed and AveLatency fill from NetworkSpeetTest calls.
 */
namespace meldanix.apps.networkapp
{
	/// <summary>
	/// Summary description for MyThreadPoolSpeedData.
	/// </summary>
	internal class MyThreadPoolSpeedData
	{
		public NetworkSpeedTestView		view;
		public bool						runDownloadTest = true;
		public bool						runLatencyTest = true;
		public bool						IsUrlControl;
		public string					url;
		public string					iteration;
		public DownloadSpeedStatistics  downloadStats = new DownloadSpeedStatistics();
		public LatencySpeedStatistics   latencyStats = null;


		
		public MyThreadPoolSpeedData()
		{
		}

		public void AveDownloadSpeed()
		{

			// Convert.ToInt32 returns 0 for a null string and throws on non-numeric text; a count
			// of 0 skips both the loop and the averaging.
			int iteration_count = System.Convert.ToInt32(iteration);
			for (int i=0; i<iteration_count; i++)
			{
				DownloadSpeedStatistics tempStats = NetworkSpeetTest.SpeedOfURL(url);
				downloadStats.timeItTook			+= tempStats.timeItTook;
				downloadStats.totalBytesDownloaded	+= tempStats.totalBytesDownloaded;
				downloadStats.AveBytesPerHour		+= tempStats.AveBytesPerHour;
			}
			// Time and rate are averaged, but totalBytesDownloaded stays a sum; for iteration "2"
			// with times 3 and 5, starting from zero, timeItTook ends at 4.
			if (iteration_count >0)
			{
				downloadStats.timeItTook			/= iteration_count;
				downloadStats.AveBytesPerHour		/= iteration_count;
			}
		}

		public void AveLatency()
		{
			int iteration_count = System.Convert.ToInt32(iteration);
			latencyStats = NetworkSpeetTest.GetLatencySpeed(url, iteration_count);
		}
	}
}
