using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;

namespace meldanix.apps.networkapp
{
	internal class DownloadSpeedStatistics
	{
		/// <summary>Milliseconds the download took.</summary>
		public long timeItTook = 0;
		public long totalBytesDownloaded = 0;
		public long AveBytesPerHour = 0;
	}

	internal class LatencySpeedStatistics
	{
		/// <summary>Average round trip of the replies, in milliseconds.</summary>
		public double RoundTripAverage = 0;
		/// <summary>Share of the pings that got no reply, in percent.</summary>
		public int PacketLossStatistics = 0;
	}

	/// <summary>
	/// The speed test of the network app: downloads a page and pings its host.
	/// </summary>
	internal class NetworkSpeetTest
	{
		private const int PING_TIMEOUT = 2000;

		private static Uri ToUri(string url)
		{
			return new Uri(url.Contains("://") ? url : "http://" + url);
		}

		public static DownloadSpeedStatistics SpeedOfURL(string url)
		{
			DownloadSpeedStatistics stats = new DownloadSpeedStatistics();
			Stopwatch watch = Stopwatch.StartNew();
			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(ToUri(url));
				using (WebResponse response = request.GetResponse())
				using (Stream stream = response.GetResponseStream())
				{
					byte[] buffer = new byte[8192];
					int read;
					while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
					{
						stats.totalBytesDownloaded += read;
					}
				}
			}
			catch (WebException)
			{
				return stats;
			}
			watch.Stop();
			stats.timeItTook = watch.ElapsedMilliseconds;
			stats.AveBytesPerHour = (long)(stats.totalBytesDownloaded * 3600000.0 / Math.Max(1, watch.Elapsed.TotalMilliseconds));
			return stats;
		}

		public static LatencySpeedStatistics GetLatencySpeed(string url, int count)
		{
			LatencySpeedStatistics stats = new LatencySpeedStatistics();
			if (count <= 0)
			{
				return stats;
			}
			string host = ToUri(url).Host;
			int replies = 0;
			long roundTrips = 0;
			using (Ping ping = new Ping())
			{
				for (int i = 0; i < count; i++)
				{
					try
					{
						PingReply reply = ping.Send(host, PING_TIMEOUT);
						if (reply.Status == IPStatus.Success)
						{
							replies++;
							roundTrips += reply.RoundtripTime;
						}
					}
					catch (PingException)
					{
					}
				}
			}
			stats.RoundTripAverage = replies == 0 ? 0 : (double)roundTrips / replies;
			stats.PacketLossStatistics = (count - replies) * 100 / count;
			return stats;
		}
	}
}
