using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using asapi;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.helpers.Utilities;
using meldanix.models.profiler;
using meldanix.models.properties;
using meldanix.models.script.conditionalscripts;
using meldanix.views.pages.profiler;
using meldanix.views.pages.sysinfo.webbrowsercontent;
using Xunit;
using DateTime = System.DateTime;
using IAction = PelviMex.Actions.IAction;

namespace meldanix.Tests.Pages
{
    /// <summary>
    /// The pages opened through their actions behind the licence check, with the machine of the install's
    /// machine description.
    /// </summary>
    [Collection("Program")]
    public class PageTests
    {
        private static bool Open()
        {
            Engine.EngineStart.BehindLicenceCheck();
            if (MainController.Instance.ViewController.MainWindow == null)
            {
                MainController.Instance.CreateUI();
            }
            // Shown, so that its buttons click and its pages load as on the screen.
            ((Form)MainController.Instance.ViewController.MainWindow).Show();
            asapicsharp.openConnectionAndLoadCache(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "machine.xml"), false);
            // Loaded under a window already built (whose link panel read the alerts): they are read again.
            meldanix.models.alerts.AlertsCache.Instance.Reset();
            // The machine's alerts would open the modal alerts prompt (alerts.show.modal.message) from the message loop.
            bool before = RegistrySetting.ALERTS_MODAL_MESSAGE_DO_NOT_SHOW_AGAIN.BoolValue;
            RegistrySetting.ALERTS_MODAL_MESSAGE_DO_NOT_SHOW_AGAIN.BoolValue = true;
            return before;
        }

        private static void Close(bool before)
        {
            RegistrySetting.ALERTS_MODAL_MESSAGE_DO_NOT_SHOW_AGAIN.BoolValue = before;
            ((Form)MainController.Instance.ViewController.MainWindow).Hide();
        }

        private static Control Show(IAction action)
        {
            MainController.Instance.ActionManager.Execute(action);
            Application.DoEvents();
            return (Control)MainController.Instance.ViewController.CurrentPage;
        }

        private static string Texts(Control control)
        {
            return control.Text + "\n" + string.Join("\n", control.Controls.Cast<Control>().Select(Texts));
        }

        private static string PageName()
        {
            return MainController.Instance.ViewController.CurrentPage.GetType().Name;
        }

        [Fact]
        public void DefaultStylePagesShowTheMachine()
        {
            bool before = Open();
            try
            {
                Control home = Show(new ShowHomePage());
                Assert.Equal("HomePage", home.GetType().Name);
                Assert.Contains("Windows 10 Pro", Texts(home));
                // Mono's WebBrowser renders nothing: the summary's HTML is read from its control.
                Control sysinfo = Show(new ShowSystemInformationPage());
                Assert.Contains("Sample SSD 256 GB", Find<WebBrowserSysinfoControl>(sysinfo, c => true).GetHTML(false));

                // The machine's one hard drive gets the diagnostics page's drive test link, to the confirmation of its tests.
                Control diagnostics = Show(new ShowDiagnosticsAndToolsPage());
                LinkLabel driveTest = Find<LinkLabel>(diagnostics, l => l.Text == MeldanixLocalization.GetString("Diagntools.category.hd.test"));
                Control confirm = Show((IAction)driveTest.Tag);
                Assert.Contains("SMART status check", Texts(confirm));
                Find<Button>(confirm, b => b.Text == MeldanixLocalization.GetString("AbstractTestConfirmationPage.test")).PerformClick();
                Assert.Equal("ScriptRunningPage", PageName());
                Assert.Contains("SMART status check", Texts((Control)MainController.Instance.ViewController.CurrentPage));
                DateTime end = DateTime.Now.AddSeconds(20);
                while (PageName() != "ScriptResultPage" && DateTime.Now < end)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                Control results = (Control)MainController.Instance.ViewController.CurrentPage;
                Assert.Contains("SMART status check", Texts(results));
                Assert.Contains(TestResult.FAIL().localizedName(), Texts(results));

                Assert.Contains("Printer disabled", Texts(Show(new ShowAlertsPage())));
                Assert.NotNull(Find<Control>(Show(new ShowScanHistoryReportPage()), c => c.GetType().Name == "ScanHistoryReportPage"));
                Assert.NotNull(Find<Control>(Show(new ShowApplicationSettingsPage()), c => c.GetType().Name == "DiskCacheSettingPane"));
            }
            finally
            {
                Close(before);
            }
        }

        [Fact]
        public void CategoryRunTestConfirmsAndRunsTheCategorysScript()
        {
            bool before = Open();
            try
            {
                // The conditional tests' scripts are read against the machine enumerated when the cache is filled.
                ScriptSpecificationCache.Instance.Dirty = true;
                CategoryNode root = new Categorizer("diagnosticcategories", "sharpuicategorizer", asapicsharp.locale(), "Configuration").root();
                CategoryNode hardware = Enumerable.Range(0, (int)root.childrenCount()).Select(i => root.childAt((uint)i)).OfType<CategoryNode>().First();
                LinkLabel runTest = Find<LinkLabel>(Show(new ShowDevicePage(hardware)), l => l.Text == MeldanixLocalization.GetString("AbstractDevicePage.runTest"));
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(runTest, new object[] { new LinkLabelLinkClickedEventArgs(runTest.Links[0]) });
                Assert.Equal("ScriptConfirmationPage", PageName());
                // The category's script (scripts\backgroundmon.xml): the drive and memory tests, not the processor's.
                Control confirm = (Control)MainController.Instance.ViewController.CurrentPage;
                Assert.Contains("Memory quick test", Texts(confirm));
                Assert.DoesNotContain("Processor test", Texts(confirm));
                Find<Button>(confirm, b => b.Text == MeldanixLocalization.GetString("AbstractTestConfirmationPage.test")).PerformClick();
                DateTime end = DateTime.Now.AddSeconds(20);
                while (PageName() != "ScriptResultPage" && DateTime.Now < end)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                Assert.Contains("Memory quick test", Texts((Control)MainController.Instance.ViewController.CurrentPage));
            }
            finally
            {
                Close(before);
            }
        }

        [Fact]
        public void SystemProfilePageShowsTheMachinesHardware()
        {
            bool before = Open();
            string snapshot = (ProfilerPath.GetRoot + "profile_hardware.xml").Replace('\\', Path.DirectorySeparatorChar);
            bool hadSnapshot = File.Exists(snapshot);
            try
            {
                Control profile = Show(new ShowSystemProfilePage());
                Assert.Equal("SystemProfilePage", PageName());
                // The sysinfo-profiler layout's section names the table; its devices and properties fill it.
                Assert.NotNull(Find<Control>(profile, c => c.Text == MeldanixLocalization.GetString("RunScriptPage.hardware.title")));
                Assert.Contains("Sample SSD 256 GB", Texts(profile));
                Assert.Contains("SN0000001", Texts(profile));
                Profiler saved = new Profiler();
                saved.ProfileSystemAgainstLeastRecent();
                Assert.Contains("SN0000001", new ProfilerResultText(saved).ToString());
            }
            finally
            {
                if (!hadSnapshot)
                {
                    File.Delete(snapshot);
                }
                Close(before);
            }
        }

        [Fact]
        public void NewsAndInformationPageShowsItsScriptletsOnceBuilt()
        {
            bool before = Open();
            try
            {
                // Loaded before the page asks for it, as the start loads all categories after the enumeration.
                MainController.Instance.ScriptletLoader.LoadCategory(meldanix.models.scriptlet.Category.NewsAndInformation, null);
                Control news = Show(new ShowNewsInformationPage());
                Assert.Equal("ActionItemView", news.GetType().Name);
                Assert.NotNull(Find<Control>(news, e => e.GetType().Name == "headerbutton" && e.Name == "SystemInformation"));
            }
            finally
            {
                Close(before);
            }
        }

        [Fact]
        public void HomePageOfEachPageStyleTheSettingSelects()
        {
            bool before = Open();
            string database = meldanix.Resource.getDefaultDatabaseDirectory();
            string settings = Path.Combine(Path.GetTempPath(), "pages-style");
            Directory.CreateDirectory(settings);
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources")))
            {
                File.Copy(file, Path.Combine(settings, Path.GetFileName(file)), true);
            }
            string cui = File.ReadAllText(Path.Combine(settings, "cui.settings"));
            try
            {
                // touch and lttlite are left out: their home pages read the screen's DPI through user32 GetDC, which Mono lacks.
                foreach (string[] style in new[] { new[] { "system_tools", "CareCenterHomePage" },
                    new[] { "system_tools_ots", "SystemToolsHomePage" }, new[] { "system_tools_pelvitia", "SystemToolsHomePage" },
                    new[] { "system_tools_ots_tonopah", "SystemToolsTonopahHomePage" }, new[] { "veldarex", "VeldarexHomePage" },
                    new[] { "gaming", "GamingHomePage" } })
                {
                    File.WriteAllText(Path.Combine(settings, "cui.settings"), cui.Replace("main.page.style=classic", "main.page.style=" + style[0]));
                    meldanix.Resource.changeDefaultDatabaseDirectory(settings);
                    Assert.True(Find<Control>(Show(new ShowHomePage()), c => c.GetType().Name == style[1]) != null, style[0]);
                }
            }
            finally
            {
                meldanix.Resource.changeDefaultDatabaseDirectory(database);
                Close(before);
            }
        }

        [Fact]
        public void DevicePagesLinkTheInformationOfTheirDevice()
        {
            bool before = Open();
            try
            {
                // A hard drive and a processor: the device page's link opens the dialog with the device's properties.
                foreach (string[] device in new[] { new[] { "HardDrive", "Sample SSD 256 GB", "NTFS" }, new[] { "CPU", "Sample CPU 2.4 GHz", "2400" } })
                {
                    Control page = Show(new ShowDevicePage(DeviceCapability.getConstantByString(device[0])));
                    LinkLabel information = Find<LinkLabel>(page, l => l.Text == MeldanixLocalization.GetString("deviceInformation") && l.Visible);
                    Assert.NotNull(information);
                    string shown = null;
                    Timer read = new Timer { Interval = 100 };
                    read.Tick += delegate
                    {
                        Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "DeviceInfoDialog");
                        if (dialog != null)
                        {
                            read.Stop();
                            shown = dialog.Text + "\n" + Texts(dialog);
                            dialog.Close();
                        }
                    };
                    read.Start();
                    typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(information, new object[] { new LinkLabelLinkClickedEventArgs(information.Links[0]) });
                    read.Dispose();
                    Assert.Contains(device[1], shown);
                    Assert.Contains(device[2], shown);
                }
            }
            finally
            {
                Close(before);
            }
        }

        [Fact]
        public void ContactPageOpensWithTheShippedContactInformation()
        {
            bool before = Open();
            try
            {
                // As the link panel's contactUs link runs it: the page reads the shipped file (Mono's
                // WebBrowser keeps no HTML to read back).
                Show(new ShowContactPage());
                Assert.Equal("ContactUsPage", PageName());
            }
            finally
            {
                Close(before);
            }
        }

        [Fact]
        public void ReportTemplateResolvesAScriptInALoopOnce()
        {
            string file = Path.Combine(Path.GetTempPath(), "page-tests-report.html");
            string dir = Path.GetDirectoryName(Path.GetFullPath(file));
            File.WriteAllText(file, "{% for item in items %}\n<script type=\"text/javascript\" src=\"report.js\"></script>\n{% endfor %}");
            var context = new meldanix.views.htmltemplate.Context();
            context["items"] = new meldanix.views.htmltemplate.ContextList { "one" };
            string html = new meldanix.views.htmltemplate.Template(file).Render(context);
            File.Delete(file);
            Assert.Contains("src=\"file:///" + dir.Replace('\\', '/') + "/report.js\"", html);
        }

        [Fact]
        public void PerformanceReportListsAStartupProgramListedTwiceOnce()
        {
            Engine.EngineStart.BehindLicenceCheck();
            var report = new meldanix.views.pages.historyreports.PerformanceLogHTMLHandler("Performance");
            report.HandlePropertyChange("StartupProcessInfo", "Startup programs", Strings("updater", "updater"), Strings("updater", "backup", "backup"));
            report.Finished();
            var startup = (meldanix.views.htmltemplate.ContextList)report.GetContextDictionary(false)["startup"];
            Assert.Equal("backup", (string)((meldanix.views.htmltemplate.ContextDictionary)startup.Single())["deviceName"]);
        }

        private static Value Strings(params string[] strings)
        {
            return new Value(meldanix.SwigHandles.New(new ValueImp(DataType.DataType_ENUM.DataType_ENUM_ARRAY_STRING, strings)), true);
        }

        [Fact]
        public void SysinfoTablePropertyIsRenderedAsATable()
        {
            bool before = Open();
            try
            {
                Device drive = Enumerable.Range(0, (int)asapicsharp.rootDevice().childrenCount())
                    .Select(i => asapicsharp.rootDevice().childAt((uint)i)).First(d => d.name() == "Sample SSD 256 GB");
                // As the sysinfo page's iterator hands the drive's Partitions property over.
                TemplatedHTMLViewSysinfoPageHandler handler = new TemplatedHTMLViewSysinfoPageHandler();
                handler.HandleSection("Hardware", "", "harddrive");
                handler.HandleDevice(drive.name(), drive);
                handler.HandleProperty("Partitions", "Partitions", drive.property("Partitions").value().toTable(), drive.guid(), false);
                handler.EndProperty();
                handler.EndDevice();
                handler.EndSection();
                Assert.Contains(">NTFS</td>", handler.GetHTML(true));
            }
            finally
            {
                Close(before);
            }
        }

        [Fact]
        public void CareCenterResultsPageOpensForAPassCountTheComboDoesNotOffer()
        {
            bool before = Open();
            try
            {
                Script script = new Script();
                script.setPasses(3);
                using (var page = new meldanix.views.pages.testing.scriptresult.carecenter.CareCenterScriptResultsPage(new meldanix.models.script.UIScriptContainer(script)))
                {
                    Assert.Equal(3u, Convert.ToUInt32(Find<ComboBox>(page, c => true).SelectedItem));
                }
            }
            finally
            {
                Close(before);
            }
        }

        [Fact]
        public void TabbedLinkPanelStepsOnFromTheHomeTabOnceItIsClicked()
        {
            bool before = Open();
            try
            {
                using (var tabs = new meldanix.views.panels.carecenter.TabbedLinkPanel())
                {
                    Show(new ShowSystemSecurityPage());
                    Show(new ShowHomePage());
                    meldanix.controllers.actions.IPageAction shown = null;
                    EventHandler<PageActionExecutedEvtArgs> record = (s, e) => shown = e.PageAction;
                    MainController.Instance.ActionManager.OnPageActionExecuted += record;
                    tabs.SequenceTabSpec(1);
                    MainController.Instance.ActionManager.OnPageActionExecuted -= record;
                    // The tab after home is the system health tab.
                    Assert.IsType<ShowSystemHealthPage>(shown);
                }
            }
            finally
            {
                Close(before);
            }
        }

        [Fact]
        public void RadioScriptSpecificationKeepsAGlobalListedAfterThePresetButton()
        {
            bool before = Open();
            try
            {
                ScriptGroup radio = new ScriptGroup { Name = "radio", Type = ScriptGroup.ScriptGroupType.RADIOBUTTON };
                radio.Children.Add(new ScriptContainer { Name = "Memory", Checked = true, LockToDevice = false, ScriptXml = "<script name=\"memory\"><testrun test=\"MemoryQuickTest\"/></script>" });
                radio.Children.Add(new ScriptContainer { Global = true, LockToDevice = false, ScriptXml = "<script name=\"smart\"><testrun test=\"HardDriveSmartCheck\"/></script>" });
                radio.Children.Add(new ScriptContainer { Name = "Drive", LockToDevice = false, ScriptXml = "<script name=\"drive\"><testrun test=\"HardDriveQuickTest\"/></script>" });
                ScriptSpecification spec = new ScriptSpecification { Key = "radio" };
                spec.Children.Add(radio);
                using (var control = new meldanix.views.pages.testing.scriptconfirmation.ScriptSpecificationControl(spec, null))
                {
                    // The global's SMART check, then the preset button's memory test.
                    Assert.Equal(2u, control.Script.testRunSpecCount());
                }
            }
            finally
            {
                Close(before);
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

        [Fact]
        public void TonopahHomePageEnablesNavigationOnceAllScriptletsHaveLoaded()
        {
            bool before = Open();
            FieldInfo loader = typeof(meldanix.models.scriptlet.loader.ScriptletLoader).GetField("instance_", BindingFlags.NonPublic | BindingFlags.Static);
            object given = loader.GetValue(null);
            bool enabled = false;
            Action<bool> navigation = e => enabled = e;
            MainController.Instance.OnEnableNavigation += navigation;
            try
            {
                // As at the start: the home page is built before the scriptlets are loaded.
                loader.SetValue(null, null);
                using (new meldanix.views.pages.home.systemtools.SystemToolsTonopahHomePage())
                {
                    MainController.Instance.LoadAllScriptlets();
                    Application.DoEvents();
                    Assert.True(enabled);
                }
            }
            finally
            {
                MainController.Instance.OnEnableNavigation -= navigation;
                loader.SetValue(null, given);
                Close(before);
            }
        }
    }
}
