using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using meldanix.apps.networkapp;
using Xunit;

namespace meldanix.Tests.Apps
{
    /// <summary>
    /// The network app's speed test, as its view runs it on a worker thread, aimed only at this
    /// machine: a ping of 127.0.0.1 and a download from a small HTTP server on loopback.
    /// </summary>
    public class NetworkAppTests
    {
        [Fact]
        public void SpeedTestPingsLoopbackAndDownloadsFromALoopbackServer()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:47811/");
            listener.Start();
            byte[] page = Encoding.ASCII.GetBytes(new string('x', 5000));
            var server = new Thread(() =>
            {
                for (int i = 0; i < 2; i++)
                {
                    HttpListenerContext context = listener.GetContext();
                    context.Response.OutputStream.Write(page, 0, page.Length);
                    context.Response.Close();
                }
            });
            server.Start();
            try
            {
                var data = new MyThreadPoolSpeedData { url = "http://127.0.0.1:47811/", iteration = "2" };
                data.AveDownloadSpeed();
                data.AveLatency();

                Assert.Equal(2 * page.Length, data.downloadStats.totalBytesDownloaded);
                Assert.True(data.downloadStats.AveBytesPerHour > 0);
                Assert.Equal(0, data.latencyStats.PacketLossStatistics);
            }
            finally
            {
                server.Join(5000);
                listener.Stop();
            }
        }
    }
}
