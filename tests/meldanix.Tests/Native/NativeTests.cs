using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using meldanix.controllers;
using meldanix.models.properties;
using PelviMex;
using PelviMex.DataStore;
using tonopahclient;
using Xunit;

namespace meldanix.Tests.Native
{
    [Collection("Program")]
    public class NativeTests
    {
        private class StopAfterFirst : IDownloadObserver
        {
            public readonly List<double> Totals = new List<double>();
            public bool Stop;

            public override int handleProgress(double totalBytes, double downloadedBytes)
            {
                Totals.Add(totalBytes);
                return Stop ? 1 : 0;
            }
        }

        private static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "native-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void SettingsAndStringsComeFromTheInstalledFiles()
        {
            Assert.Equal(PageStyle.classic, AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>());
            AppSetting missing;
            Assert.False(AppSetting.TryGetAppSetting("no.such.setting", out missing));
            Assert.Equal("Meldanix", MeldanixLocalization.GetString("title"));
            Assert.Equal("Test run 3", MeldanixLocalization.GetString("TestRunning.testRunNumber", new Dictionary<string, string> { { "number", "3" } }));
            Assert.Equal("The scheduled maintenance found problems. Contact PelviMex support for help.",
                MeldanixLocalization.GetString("HelpAndSupprt.ScheduledMaintenanceFailed.Message"));
            Assert.Equal("Missing string: cui : no.such.string", MeldanixLocalization.GetString("no.such.string"));
        }

        [Fact]
        public void ShippedStringsAreTextNotTheirKeysWords()
        {
            // A value made of the words of a run of its key's segments is the key shown as it is; the last
            // segment alone is the text, unless it names the element's role or ends in a number.
            string[] roles = { "title", "description", "text", "label", "button", "header", "heading", "message", "msg", "tooltip", "tip",
                "caption", "link", "url", "prompt", "paragraph", "graph", "table", "tab", "tablink", "homebutton", "body" };
            var repeats = new List<string>();
            foreach (string file in new[] { "cui.en.strings", "scriptlets.en.strings" })
            {
                foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", file)))
                {
                    int eq = line.IndexOf('=');
                    string[] value = Words(line.Substring(eq + 1));
                    if (line.StartsWith("#") || eq <= 0 || value.Length == 0)
                    {
                        continue;
                    }
                    string[][] segments = line.Substring(0, eq).Split('.').Select(Words).ToArray();
                    int n = segments.Length;
                    for (int i = 0; i < n; i++)
                    {
                        for (int j = i; j < n; j++)
                        {
                            if (segments.Skip(i).Take(j - i + 1).SelectMany(w => w).SequenceEqual(value)
                                && (i < n - 1 || value.Any(w => roles.Contains(w) || char.IsDigit(w[w.Length - 1]))))
                            {
                                repeats.Add(line);
                            }
                        }
                    }
                }
            }
            Assert.Empty(repeats);
        }

        private static string[] Words(string text)
        {
            text = Regex.Replace(Regex.Replace(text, "([a-z0-9])([A-Z])", "$1 $2"), "([A-Z]+)([A-Z][a-z])", "$1 $2");
            return Regex.Split(text, "[^A-Za-z0-9]+").Where(w => w.Length > 0).Select(w => w.ToLowerInvariant()).ToArray();
        }

        [Fact]
        public void PayloadStoreKeepsOnePayloadPerGuid()
        {
            string dir = TempDir();
            try
            {
                Payload payload = new Payload("{payload-1}", PayloadStatus.READY_TO_BE_DOWNLOADED());
                payload.setTitle("Update");
                Assert.True(new TonopahClient(dir).addPayload(payload));
                Assert.False(new TonopahClient(dir).addPayload(new Payload("{payload-1}", PayloadStatus.DOWNLOAD_FAILED())));

                TonopahClient client = new TonopahClient(dir);
                Payload stored = client.getPayloadByGuid("{payload-1}").get(0);
                Assert.Equal("Update", stored.title());
                stored.setStatus(PayloadStatus.DOWNLOAD_SUCCEEDED());
                Assert.True(client.updatePayload(stored));
                Assert.False(client.updatePayload(new Payload("{unknown}", PayloadStatus.DOWNLOAD_FAILED())));

                PayloadList all = new TonopahClient(dir).getAllPayloads();
                Assert.Equal(1u, all.size());
                Assert.True(all.get(0).status().operatorEquals(PayloadStatus.DOWNLOAD_SUCCEEDED()));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void DownloadFileReportsProgressAndStopsWhenTheObserverAsks()
        {
            string dir = TempDir();
            int port = new Random().Next(20000, 60000);
            HttpListener server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            new Thread(() =>
            {
                for (int i = 0; i < 2; i++)
                {
                    HttpListenerContext context = server.GetContext();
                    byte[] body = new byte[100000];
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            try
            {
                string file = Path.Combine(dir, "payload.bin");
                StopAfterFirst observer = new StopAfterFirst();
                Assert.True(new TonopahClient(dir).downloadFile(observer, "http://127.0.0.1:" + port + "/payload", file));
                Assert.Equal(100000, new FileInfo(file).Length);
                Assert.All(observer.Totals, total => Assert.Equal(100000, total));

                observer.Stop = true;
                Assert.False(new TonopahClient(dir).downloadFile(observer, "http://127.0.0.1:" + port + "/payload", file));
                Assert.False(File.Exists(file));
            }
            finally
            {
                server.Stop();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void AddOnDataValueIsReadBackFromTheDataStore()
        {
            Engine.EngineStart.BehindLicenceCheck();
            IAddOnData data = Core.Instance.DataStore.GetAddOnData(new StringToIProcessUniqueIdentification("native.tests.addon"));
            data.WriteValue("ReceivedDate", "2026-12-14");
            Assert.Equal("2026-12-14", Core.Instance.DataStore.GetAddOnData(new StringToIProcessUniqueIdentification("native.tests.addon")).GetValue("ReceivedDate"));
            data.RemoveKey("ReceivedDate");
            Assert.Equal("", data.GetValue("ReceivedDate"));
        }

        [Fact]
        public void DiskScannerReportsTheFoldersOfADrive()
        {
            string dir = TempDir();
            Directory.CreateDirectory(Path.Combine(dir, "docs", "old"));
            File.WriteAllBytes(Path.Combine(dir, "root.txt"), new byte[10]);
            File.WriteAllBytes(Path.Combine(dir, "docs", "a.doc"), new byte[200]);
            File.WriteAllBytes(Path.Combine(dir, "docs", "old", "b.doc"), new byte[300]);
            DiskScannerManager manager = new DiskScannerManager();
            List<libDiskScanner.DiskScannerObserverData> received = new List<libDiskScanner.DiskScannerObserverData>();
            ManualResetEvent done = new ManualResetEvent(false);
            manager.OnScanDataReceived += () =>
            {
                libDiskScanner.DiskScannerObserverData data = manager.ObserverData;
                received.Add(data);
                if (data.m_key == -1)
                {
                    done.Set();
                }
            };
            try
            {
                manager.Start(dir, DiskScannerManager.ScanType.ObserverScanning);
                Assert.True(done.WaitOne(10000));
                Assert.Equal(3, received.Count);
                Assert.Equal(10, received[0].m_FileSize);
                Assert.Equal("root.txt", received[0].m_DriveFileArray.GetAt(0).GetFileName());
                libDiskScanner.FolderData docs = received[1].m_Directory;
                Assert.Equal("docs", docs.GetDirectoryName());
                Assert.Equal(500, docs.m_totalFileSizeUnderMe);
                Assert.Equal(2, docs.m_totalFileCountUnderMe);
                Assert.Equal(1, (docs.m_totalDirectoriesUnderMe - 1) / 2);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
