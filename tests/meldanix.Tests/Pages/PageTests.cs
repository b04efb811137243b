using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using asapi;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.models.categorizer;
using meldanix.models.properties;
using Xunit;
using DateTime = System.DateTime;
using IAction = PelviMex.Actions.IAction;

namespace meldanix.Tests.Pages
{
    /// <summary>
    /// The pages of the default page style, opened through their actions behind the licence check,
    /// with the machine of the install's machine description.
    /// </summary>
    public class PageTests
    {
        private static void Open()
        {
            Engine.EngineStart.BehindLicenceCheck();
            if (MainController.Instance.ViewController.MainWindow == null)
            {
                MainController.Instance.CreateUI();
            }
            asapicsharp.openConnectionAndLoadCache(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "machine.xml"), false);
        }

        private static Control Show(IAction action)
        {
            MainController.Instance.ActionManager.Execute(action);
            Application.DoEvents();
            return (Control)MainController.Instance.ViewController.CurrentPage;
        }

        private static string Texts(Control control)
        {
            string own = control is TreeView ? string.Join("\n", ((TreeView)control).Nodes.Cast<TreeNode>().Select(NodeTexts)) : control.Text;
            return own + "\n" + string.Join("\n", control.Controls.Cast<Control>().Select(Texts));
        }

        private static string NodeTexts(TreeNode node)
        {
            return node.Text + "\n" + string.Join("\n", node.Nodes.Cast<TreeNode>().Select(NodeTexts));
        }

        private static bool WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return condition();
        }

        [Fact]
        public void HomeAndSystemInformationShowTheMachine()
        {
            Open();
            Control home = Show(new ShowHomePage());
            Assert.Equal("HomePage", home.GetType().Name);
            Assert.Contains("Windows 10 Pro", Texts(home));
            Assert.Contains("Sample SSD 256 GB", Texts(Show(new ShowSystemInformationPage())));
            CategoryNode hardware = CategorizerUtility.GetListOfTopLevelNodes().OfType<CategoryNode>().First();
            Assert.Contains("Sample SSD 256 GB", Texts(Show(new ShowDevicePage(hardware))));
            Assert.NotNull(Show(new ShowDiagnosticsAndToolsPage()));
        }

        [Fact]
        public void ScriptIsConfirmedRunAndItsResultsShown()
        {
            Open();
            Device disk = asapicsharp.firstDevice(DeviceCapability.HardDrive());
            Control confirm = Show(new ShowScriptConfirmationPage(disk));
            Assert.Contains("SMART status check", Texts(confirm));

            Button test = Find<Button>(confirm, b => b.Text == MeldanixLocalization.GetString("AbstractTestConfirmationPage.test"));
            test.PerformClick();
            Assert.Contains("ScriptRunningPage", MainController.Instance.ViewController.CurrentPage.GetType().Name);
            Assert.True(WaitFor(() => MainController.Instance.ViewController.CurrentPage.GetType().Name == "ScriptResultPage"));
            Control results = (Control)MainController.Instance.ViewController.CurrentPage;
            Assert.Contains("SMART status check", Texts(results));
            Assert.Contains(TestResult.FAIL().localizedName(), Texts(results));
        }

        [Fact]
        public void AlertsHistoryAndSettingsOpen()
        {
            Open();
            Assert.Contains("Printer disabled", Texts(Show(new ShowAlertsPage())));
            Assert.Equal("ScanHistoryReportPage", Find<Control>(Show(new ShowScanHistoryReportPage()), c => c.GetType().Name == "ScanHistoryReportPage").GetType().Name);
            // settings.enabled.panes names the background scan, internet access, drive scanner and update panes.
            Control settings = Show(new ShowApplicationSettingsPage());
            foreach (string pane in new[] { "BackgroundScanSettingPane", "DiskCacheSettingPane", "ApplicationUpdatesSettingPane" })
            {
                Assert.NotNull(Find<Control>(settings, c => c.GetType().Name == pane));
            }
        }

        [Theory]
        [InlineData("touch", "TouchHomePage")]
        [InlineData("system_tools", "CareCenterHomePage")]
        [InlineData("system_tools_ots", "SystemToolsHomePage")]
        [InlineData("system_tools_pelvitia", "SystemToolsHomePage")]
        [InlineData("system_tools_ots_tonopah", "SystemToolsTonopahHomePage")]
        [InlineData("lttlite", "JaldalixLiteHomePage")]
        [InlineData("veldarex", "VeldarexHomePage")]
        [InlineData("gaming", "GamingHomePage")]
        public void HomePageOfThePageStyleTheSettingSelects(string style, string page)
        {
            Open();
            string before = meldanix.Resource.getDefaultDatabaseDirectory();
            string settings = Path.Combine(Path.GetTempPath(), "pages-style-" + style);
            Directory.CreateDirectory(settings);
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources")))
            {
                File.Copy(file, Path.Combine(settings, Path.GetFileName(file)), true);
            }
            string cui = Path.Combine(settings, "cui.settings");
            File.WriteAllText(cui, File.ReadAllText(cui).Replace("main.page.style=classic", "main.page.style=" + style));
            meldanix.Resource.changeDefaultDatabaseDirectory(settings);
            try
            {
                Assert.NotNull(Find<Control>(Show(new ShowHomePage()), c => c.GetType().Name == page));
            }
            finally
            {
                meldanix.Resource.changeDefaultDatabaseDirectory(before);
            }
        }

        private static T Find<T>(Control root, Func<T, bool> match) where T : Control
        {
            if (root is T && match((T)root))
            {
                return (T)root;
            }
            return root.Controls.Cast<Control>().Select(c => Find(c, match)).FirstOrDefault(c => c != null);
        }
    }
}
