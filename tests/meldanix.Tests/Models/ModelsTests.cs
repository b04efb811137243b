using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using asapi;
using meldanix.controllers;
using meldanix.helpers.Utilities;
using meldanix.interfaces;
using meldanix.models.alerts;
using meldanix.models.engine;
using meldanix.models.initialization;
using meldanix.models.script;
using meldanix.models.taskscheduler;
using meldanix.Tests.Engine;
using meldanix.views.pages.advancedtools;
using PelviMex;
using Xunit;
using DateTime = System.DateTime;

namespace meldanix.Tests.Models
{
    [Collection("Program")]
    public class ModelsTests
    {
        private const string PrinterGuid = "{6A0F1C2E-0008-4000-8000-000000000008}";

        // Behind the licence check, the engine reports the installed machine description.
        private static void EnumerateInstalledMachine()
        {
            EngineStart.BehindLicenceCheck();
            MainController.PreEnumerate();
            asapicsharp.closeConnection(true);
            asapicsharp.openConnection();
            asapicsharp.enumerateDevices(DeviceCapability.ALL(), true, false, false);
        }

        private static string TempFile(string name)
        {
            return Path.Combine(Path.GetTempPath(), "models-tests-" + Guid.NewGuid().ToString("N") + "-" + name);
        }

        [Fact]
        public void SysinfoIsSavedToTheFileSaveSysinfoNames()
        {
            EnumerateInstalledMachine();
            string file = TempFile("sysinfo.xml");
            try
            {
                Assert.True(EnumerationManager.SaveFilteredSysinfo(file));

                string saved = File.ReadAllText(file);
                Assert.Contains("Sample SSD 256 GB", saved);
                Assert.Contains("SAMPLE-PC", saved);
                Assert.Equal(saved, PelviMex.Core.Instance.DataStore.GetValue("sysinfo.lasttestrun.staged"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void HardwareScanRunsAndItsResultIsSavedAndReadBack()
        {
            EnumerateInstalledMachine();
            MainController.Instance.InitXmlAppenders(true);
            Script script = new Script();
            Assert.True(script.loadFromFile(@"scripts\backgroundmon.xml"));
            var completed = new ManualResetEvent(false);
            var observer = new ScriptObserverWrapper();
            observer.OnScriptStateChange += (s, a) =>
            {
                if (a.Type == ScriptEventType.SCRIPT_COMPLETED)
                {
                    completed.Set();
                }
            };
            asapicsharp.registerScriptObserver(observer);
            try
            {
                Assert.True(new ScriptManager().RunScript(script));
                Assert.True(completed.WaitOne(20000));
            }
            finally
            {
                asapicsharp.unregisterScriptObserver(observer);
            }

            var saved = new ManualResetEvent(false);
            UtilSaveScriptResult.SaveScriptResultFile(script, null, MainController.Instance.ScriptLogAppender.GlobalScriptRunXmlAppender, () => saved.Set());
            Assert.True(saved.WaitOne(20000));
            string file = Directory.GetFiles(PelviMex.Core.Instance.Application.DataDirectory, "*" + script.description() + " - *.xml", SearchOption.AllDirectories)
                .OrderBy(File.GetLastWriteTimeUtc).Last();
            string content = File.ReadAllText(file);
            File.Delete(file);
            Assert.Contains("SMART status check", content);

            // The scan history: the newest run of the hardware scan script named by the settings.
            ScriptLog scan = MainController.Instance.EventDataStoreUtility.GetMostRecentHardwareScan();
            Assert.Equal("backgroundmon", scan.name());
            Assert.True(scan.result().operatorEquals(TestResult.FAIL()));
            Assert.Equal(3u, scan.testRunLogCount());
        }

        [Fact]
        public void AlertOfTheMachineIsReadBackThroughTheCache()
        {
            EnumerateInstalledMachine();
            AlertsCache.Instance.Reset();

            var alert = AlertsCache.Instance.Alerts.Single(a => a.Alert.key() == "printer.disabled");

            Assert.Equal(PrinterGuid, alert.Alert.device().guid());
            Assert.Equal("The office printer is disabled.", alert.Alert.message());
            // Its tip is a text tip: only launcher tips reach the alerts page.
            Assert.Empty(alert.Tips);
            Assert.True(MainController.Instance.EventDataStoreUtility.GetAlerts(TimeSpan.FromDays(1), AlertType.HARDWARE_ISSUE(), 0).size() > 0);
        }

        [Fact]
        public void ScheduledScanSavedFromTheSettingsPaneStaysOnAtEachTime()
        {
            EngineStart.BehindLicenceCheck();
            // The settings page's pane keeps the scan task through the Task Scheduler 1.0 library and
            // raises its run level with schtasks, which the stand-in answers.
            var pane = new BackgroundScanSettingPane();
            try
            {
                Find<CheckBox>(pane, "enableTaskCbx").Checked = true;
                Find<ComboBox>(pane, "frequencyCombo").SelectedIndex = 0;
                Find<ComboBox>(pane, "runonCombo").SelectedIndex = (int)DayOfWeek.Monday;
                DateTime monday = DateTime.Today.AddDays(1);
                while (monday.DayOfWeek != DayOfWeek.Monday)
                {
                    monday = monday.AddDays(1);
                }
                foreach (int hour in new[] { 9, 21 })
                {
                    Find<ComboBox>(pane, "runatCombo").SelectedIndex = hour;
                    pane.Save();

                    Assert.False(pane.Savable);
                    Assert.True(Find<CheckBox>(pane, "enableTaskCbx").Checked);
                    DateTime next = monday.AddHours(hour);
                    Assert.Equal(next.ToLongDateString() + " " + next.ToLongTimeString(), Find<Control>(pane, "nextScanValue").Text);
                }
            }
            finally
            {
                pane.Dispose();
                new TaskScheduler.ScheduledTasks().DeleteTask("PelviMexBackgroundMonitorTask");
            }
        }

        [Fact]
        public void BackgroundMonitorSetupKeepsTheWeeklyTaskInSchtasksAndTeardownDeletesIt()
        {
            MainController c = EngineStart.BehindLicenceCheck();
            IMeldanixTask task = c.Core.DataStore.Settings.ScheduledTask;
            Assert.IsType<VistaTask>(task);
            try
            {
                c.ConfigureScheduledTasks(false, true);

                IMeldanixTask kept = MeldanixTask.GetTaskFromName("PelviMexBackgroundMonitorTask");
                Assert.Equal(System.Windows.Forms.Application.ExecutablePath, kept.Command);
                Assert.Equal("-backgroundmon", kept.Arguments);
                Assert.Equal(MeldanixTask.TaskFrequency.Weekly, kept.Frequency);
                Assert.Equal(DateTime.Today.AddDays(7), kept.NextRun.Date);
                Assert.True(kept.Enabled);
            }
            finally
            {
                Assert.True(MeldanixTask.DeleteIfExists(task));
            }
            Assert.Null(MeldanixTask.GetTaskFromName("PelviMexBackgroundMonitorTask"));
            Assert.False(task.Exists());
        }

        private static T Find<T>(Control pane, string name) where T : Control
        {
            return (T)pane.Controls.Find(name, true).Single();
        }

        [Fact]
        public void AnswersFileConfiguresTheApp()
        {
            EngineStart.BehindLicenceCheck();
            string file = TempFile("answers.xml");
            try
            {
                File.WriteAllText(file,
                    "<installConfig><user_optin type='uploads' value='true'/><proxy type='direct'/>" +
                    "<scheduled_tasks type='installer'/>" +
                    "<scheduled_scan type='quarterly'><quarterly_scan day='5' hour_of_day='3'/></scheduled_scan></installConfig>");

                Assert.Equal(bool.TrueString, MainController.ConfigureAppFromConfigXml(file));

                Assert.True(PersistentInstallConfigSettings.ConfiguredUsingAnswersFile);
                Assert.Equal(InstallConfigScheduledTaskType.Installer, PersistentInstallConfigSettings.ScheduledTaskType);
                string kept = MainController.ExtractInstallConfigXml();
                Assert.Contains("<scheduled_tasks type=\"installer\" />", kept);
                Assert.Contains("<quarterly_scan day=\"5\" hour_of_day=\"3\" />", kept);
            }
            finally
            {
                PersistentInstallConfigSettings.ClearOneToManyConfiguration();
                File.Delete(file);
            }
        }

        [Fact]
        public void QuarterlyTaskNextRunKeepsToTheStartMonthsCycle()
        {
            EngineStart.BehindLicenceCheck();
            IMeldanixTask task = MeldanixTask.Create("tasks-quarterly-" + Guid.NewGuid().ToString("N"), "meldanix.exe", "-backgroundmon", Path.GetTempPath());
            try
            {
                // A start four months back: every three months from it, the next run is still to come.
                DateTime start = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, 3, 0, 0).AddMonths(-4);
                DateTime expected = start;
                while (expected < DateTime.Now)
                {
                    expected = expected.AddMonths(3);
                }
                Assert.True(task.CreateNew(start, MeldanixTask.TaskFrequency.EveryNMonths, MeldanixTask.TaskFeatures.None));

                Assert.Equal(expected, task.NextRun);
            }
            finally
            {
                task.Delete();
            }
        }
    }
}
