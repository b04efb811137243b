using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using meldanix.apps.diskutilityapp;
using meldanix.apps.diskutilityapp.TreeMap;
using meldanix.apps.networkapp;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.models.properties;
using Microsoft.Win32;
using Xunit;

namespace meldanix.Tests.Apps
{
    /// <summary>
    /// The network and disk utility apps opened through their page actions, and the network app's speed
    /// test as its view runs it on a worker thread, aimed only at this
    /// machine: a ping of 127.0.0.1 and a download from a small HTTP server on loopback.
    /// </summary>
    [Collection("Program")]
    public class AppTests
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

        internal static Control Find(Control root, Func<Control, bool> match)
        {
            return match(root) ? root : root.Controls.Cast<Control>().Select(c => Find(c, match)).FirstOrDefault(c => c != null);
        }

        /// <summary>Runs the page action behind the licence check and finds the app on the page it shows.</summary>
        private static Control Open(PelviMex.Actions.IAction action, Func<Control, bool> match)
        {
            Engine.EngineStart.BehindLicenceCheck();
            if (MainController.Instance.ViewController.MainWindow == null)
            {
                MainController.Instance.CreateUI();
            }
            MainController.Instance.ActionManager.Execute(action);
            Application.DoEvents();
            return Find((Control)MainController.Instance.ViewController.CurrentPage, match);
        }

        [Fact]
        public void NetworkAppOpensFromItsPageActionWithThisMachinesAdapters()
        {
            Control app = Open(new ShowNetworkAppPage(), c => c is NetworkApp);
            Control adapters = Find(app, c => c is TopographyMultiDeviceControl);
            int expected = NetworkInterface.GetAllNetworkInterfaces().Count(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
            Assert.True(expected > 0);
            Assert.Equal(expected, adapters.Controls.Count);
        }

        [Fact]
        public void NetworkAppCaptionsTheGatewayAndListsThePickedAdaptersDetails()
        {
            Control app = Open(new ShowNetworkAppPage(), c => c is NetworkApp);
            try
            {
                string gateway = MeldanixLocalization.GetString("NetworkConnections.DefaultGateway");
                var topography = (TableLayoutPanel)Find(app, c => c.Text == gateway && c.Parent is TableLayoutPanel).Parent;
                Assert.Equal(topography.Controls.Cast<Control>().Where(c => topography.GetRow(c) == 0 && !(c is TrafficControl)).Select(c => topography.GetColumn(c)),
                    topography.Controls.Cast<Control>().Where(c => topography.GetRow(c) == 1).Select(c => topography.GetColumn(c)));
                Control adapters = Find(app, c => c is TopographyMultiDeviceControl);
                Control picked = adapters.Controls[adapters.Controls.Count - 1];
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(picked, new object[] { EventArgs.Empty });
                Assert.NotNull(Find(app, c => c.Text == ((NetworkAdapterInfo)picked.Tag).nic.Description));
                Assert.NotNull(Find(app, c => c.Text == MeldanixLocalization.GetString("NetworkConnections.SubnetMask")));
                // Each details row leaves the row shading subscribed once.
                object cellPaint = typeof(TableLayoutPanel).GetFields(BindingFlags.NonPublic | BindingFlags.Static).First(f => f.Name.Contains("CellPaint")).GetValue(null);
                var events = (System.ComponentModel.EventHandlerList)typeof(System.ComponentModel.Component).GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Find(app, c => c.Name == "tlpNetworkDetails"));
                Assert.Single(events[cellPaint].GetInvocationList());
            }
            finally
            {
                // Disposing stops the picked adapter's traffic sampling.
                app.Dispose();
            }
        }

        [Fact]
        public void DiskUtilityAppOpensFromItsPageActionWithThisMachinesDrives()
        {
            var drives = (ComboBox)Find(Open(new ShowDiskUtilityAppPage(), c => c is meldanix.apps.diskutilityapp.DiskUtilityApp), c => c is ComboBox);
            Assert.Equal(System.IO.DriveInfo.GetDrives().Where(d => d.DriveType == System.IO.DriveType.Fixed && d.IsReady).Select(d => d.Name),
                drives.Items.Cast<object>().Select(i => ((meldanix.apps.diskutilityapp.DriveInfoWrapper)i).Drive.Name));
        }

        [Fact]
        public void TreemapEntryOfAFolderMissingFromTheScanIsColoured()
        {
            Engine.EngineStart.BehindLicenceCheck();
            var entry = new DiskTreemapEntry(new Dictionary<string, DirectoryDetail>(), Path.GetTempPath());
            Assert.Equal(Color.White, entry.Filling);
        }

        [Fact]
        public void NetworkAppStoresTheShownSpeedTestValuesWhenTheTestIsClosedUnrun()
        {
            Control app = Open(new ShowNetworkAppPage(), c => c is NetworkApp);
            string[] names = { "latency_value", "download_speed", "last_test_date" };
            object[] before;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(AppSetting.REGISTRY_BASEDIRECTORY.StringValue))
            {
                before = names.Select(n => key.GetValue(n)).ToArray();
            }
            var timer = new System.Windows.Forms.Timer { Interval = 500 };
            timer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.OfType<NetworkSpeedTestView>().ToList()) f.Close(); };
            try
            {
                timer.Start();
                typeof(NetworkApp).GetMethod("btnTestConnectionSpeed_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app, new object[] { null, EventArgs.Empty });

                Assert.Equal(Find(app, c => c.Name == "latencyValue").Text, RegistrySetting.LATENCY_VALUE.StringValue);
                Assert.Equal(Find(app, c => c.Name == "downloadSpeedValue").Text, RegistrySetting.DOWNLOAD_SPEED.StringValue);
            }
            finally
            {
                timer.Dispose();
                app.Dispose();
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(AppSetting.REGISTRY_BASEDIRECTORY.StringValue, true))
                {
                    for (int i = 0; i < names.Length; i++)
                    {
                        if (before[i] == null) key.DeleteValue(names[i], false);
                        else key.SetValue(names[i], before[i]);
                    }
                }
            }
        }
    }
}
