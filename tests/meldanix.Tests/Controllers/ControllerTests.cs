using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using appupdatercommon.utilities;
using meldanix.controllers;
using meldanix.models.properties;
using PelviMex.Actions;
using meldanix.controllers.actions.pagenav;
using meldanix.views.pages.home;
using Xunit;

namespace meldanix.Tests.Controllers
{
    /// <summary>
    /// The start up to its licence check and the exit run in a child process (both end the
    /// process); the rest runs behind the check on the objects the start builds.
    /// </summary>
    [Collection("Program")]
    public class ControllerTests
    {
        private const string LauncherSource = @"
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.controllers.actions.utility;
using PelviMex.Actions;
static class Launcher
{
    [STAThread]
    static void Main(string[] args)
    {
        if (args[0] == ""start"")
        {
            typeof(MainController).Assembly.GetType(""meldanix.Program"").GetMethod(""Main"", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new[] { ""-nochrome"" } });
            return;
        }
        MainController c = MainController.Instance;
        if (args[0] == ""launch"")
        {
            // Program.Main and the start's steps behind ConnectToEngine; without a mode, once the window is up,
            // what the home page, the header and the alerts show.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            typeof(MainController).GetField(""mainUIThread"", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, Thread.CurrentThread);
            typeof(MainController).GetProperty(""StopWatchLogger"").SetValue(c, new StopWatchLogger(), null);
            CrashManager.AttachExceptionHandlers();
            c.InitializeCommandLine(args.Skip(1).ToArray());
            c.InitializeActionsAndViews();
            c.InitializeCore();
            c.InitializeManagers();
            c.RunUILessModes();
            System.Windows.Forms.Timer shown = new System.Windows.Forms.Timer { Interval = 300 };
            int step = 0;
            shown.Tick += delegate
            {
                if (c.ViewController.MainWindow == null || !c.ViewController.MainWindow.AsForm().Visible)
                {
                    return;
                }
                // The alerts prompt, opened from the message loop: its view button opens the alerts page.
                Form prompt = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == ""AlertsDialog"");
                if (step < 10)
                {
                    if (prompt == null && ++step < 10)
                    {
                        return;
                    }
                    step = 10;
                    Console.WriteLine(""PAGE "" + Texts((Control)c.ViewController.CurrentPage));
                    Console.WriteLine(""ALERTS "" + meldanix.models.alerts.AlertsCache.Instance.Alerts.Count);
                    if (prompt != null)
                    {
                        Console.WriteLine(""PROMPT "" + Texts(prompt));
                        All(prompt).OfType<Button>().First(b => b.DialogResult == DialogResult.None).PerformClick();
                    }
                    return;
                }
                shown.Stop();
                Console.WriteLine(""NEXT "" + c.ViewController.CurrentPage.GetType().Name + "" "" + Texts((Control)c.ViewController.CurrentPage));
                Control header = c.ViewController.Layout.HeaderPanelControl;
                ComboBox find = All(header).OfType<ComboBox>().First(b => b.Items.Count > 0 && b.Items[0].GetType().Name == ""DeviceCapabilityItem"");
                Console.WriteLine(""FIND "" + find.Items.Count);
                find.SelectedIndex = 0;
                All(header).OfType<Button>().First(b => b.Text == meldanix.models.properties.MeldanixLocalization.GetString(""find"")).PerformClick();
                Console.WriteLine(""FOUND "" + c.ViewController.CurrentPage.GetType().Name);
                Environment.Exit(0);
            };
            if (args.Length == 1)
            {
                shown.Start();
            }
            c.LaunchUI();
            return;
        }
        typeof(MainController).GetProperty(""StopWatchLogger"").SetValue(c, new StopWatchLogger(), null);
        c.InitializeCommandLine(new[] { ""-nochrome"" });
        c.InitializeActionsAndViews();
        c.InitializeCore();
        c.InitializeManagers();
        c.ActionManager.Execute(new ExitAction(false, MeldanixExitCode.TEST_FAILURE));
        Thread.Sleep(60000);
    }

    static Control[] All(Control root)
    {
        return new[] { root }.Concat(root.Controls.Cast<Control>().SelectMany(All)).ToArray();
    }

    static string Texts(Control root)
    {
        return string.Join(""|"", All(root).Select(x => x.Text).Where(t => t.Length > 0).ToArray());
    }
}";

        static ControllerTests()
        {
            // The program's key under HKEY_LOCAL_MACHINE, as its installer makes it: the start's
            // results writer writes under it.
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(AppSetting.REGISTRY_BASEDIRECTORY.StringValue).Close();
        }

        /// <summary>
        /// Runs the program's code in a child process started from the test's output folder (the
        /// install folder), and returns its exit code.
        /// </summary>
        private static int RunChild(string mode)
        {
            string output;
            return RunChild(mode, out output);
        }

        private static int RunChild(string mode, out string output)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string program = File.Exists(Path.Combine(dir, "meldanix.exe")) ? "meldanix.exe" : "meldanix.dll";
            string launcher = Path.Combine(dir, "controllers-launcher.exe");
            if (!File.Exists(launcher) || File.GetLastWriteTimeUtc(launcher) < File.GetLastWriteTimeUtc(typeof(ControllerTests).Assembly.Location))
            {
                string source = Path.Combine(Path.GetTempPath(), "controllers-launcher.cs");
                File.WriteAllText(source, LauncherSource);
                Process mcs = Process.Start(new ProcessStartInfo("mcs", "-out:\"" + launcher + "\" -r:\"" + Path.Combine(dir, program) + "\" -r:System.Windows.Forms.dll \"" + source + "\"") { UseShellExecute = false });
                mcs.WaitForExit();
                Assert.Equal(0, mcs.ExitCode);
            }
            for (int attempt = 1; ; attempt++)
            {
                Process child = Process.Start(new ProcessStartInfo("mono", "\"" + launcher + "\" " + mode) { UseShellExecute = false, WorkingDirectory = dir, RedirectStandardOutput = true, RedirectStandardError = true });
                System.Threading.Tasks.Task<string> read = child.StandardOutput.ReadToEndAsync();
                System.Threading.Tasks.Task<string> errors = child.StandardError.ReadToEndAsync();
                Assert.True(child.WaitForExit(90000), "the child process did not end");
                output = read.Result;
                string crash = output + errors.Result;
                // Mono finalizes the live Windows Forms and GDI+ objects when Environment.Exit ends a
                // process with a window, and now and then crashes in one of them; its registry emulation
                // now and then fails a key's handle while the exit deletes a sibling key: run again.
                if (attempt < 5 && child.ExitCode != 0 && (crash.Contains("Finalize") || crash.Contains("GDI+") || crash.Contains("Native Crash") || crash.Contains("marked for deletion")))
                {
                    continue;
                }
                return child.ExitCode;
            }
        }

        [Fact]
        public void StartEndsInTheLicenceFailureWithItsExitCode()
        {
            // -nochrome: the licence observer ends the process with -9 without its message box.
            Assert.Equal(-9 & 0xFF, RunChild("start") & 0xFF);
        }

        [Fact]
        public void ExitRunsTheShutdownSequenceWithItsExitCode()
        {
            Assert.Equal((int)PelviMex.Actions.MeldanixExitCode.TEST_FAILURE, RunChild("exit"));
        }

        [Fact]
        public void ExitSkipsItsPromptOnlyWhileTheQuitKeyIsThere()
        {
            // The installed program's key alone is no kill command; the key the closing of all
            // instances writes is, once.
            Func<bool> kill = () => (bool)typeof(meldanix.controllers.actions.utility.ExitAction).GetMethod("killCommandPresent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
            Assert.False(kill());
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(AppSetting.REGISTRY_BASEDIRECTORY.StringValue + @"\quitnoquestions").Close();
            Assert.True(kill());
            Assert.False(kill());
        }

        [Fact]
        public void StartListsTheDevicesBeforeItBuildsTheWindow()
        {
            bool before = RegistrySetting.ALERTS_MODAL_MESSAGE_DO_NOT_SHOW_AGAIN.BoolValue;
            RegistrySetting.ALERTS_MODAL_MESSAGE_DO_NOT_SHOW_AGAIN.BoolValue = false;
            string output;
            try
            {
                Assert.Equal(0, RunChild("launch", out output));
            }
            finally
            {
                RegistrySetting.ALERTS_MODAL_MESSAGE_DO_NOT_SHOW_AGAIN.BoolValue = before;
            }
            // The shipped machine description: model, product and serial of its OEMInfo device, the
            // operating system, processor, drive and memory; its one alert; its five device types with tests.
            string home = output.Split('\n').First(l => l.StartsWith("PAGE "));
            foreach (string shown in new[] { "Notebook 14", "PN-14-0001", "SN0000001", "Windows 10 Pro", "Sample CPU 2.4 GHz", "256", "8192" })
            {
                Assert.Contains(shown, home);
            }
            Assert.Contains("ALERTS 1", output);
            Assert.Contains("PROMPT ", output);
            Assert.Contains("Printer disabled", output.Split('\n').First(l => l.StartsWith("NEXT ")));
            Assert.Contains("FIND 5", output);
            Assert.Contains("FOUND DevicePage", output);
        }

        [Theory]
        [InlineData("-runscript scripts\\backgroundmon.xml", (int)MeldanixExitCode.TEST_FAILURE)]
        [InlineData("-runscript {pass}", (int)MeldanixExitCode.SUCCESS)]
        // A missing file is logged and its empty script runs: nothing passed.
        [InlineData("-runscript scripts\\nosuchscript.xml", (int)MeldanixExitCode.TEST_FAILURE)]
        [InlineData("-rundiags hardware", (int)MeldanixExitCode.TEST_FAILURE)]
        [InlineData("-rundiags nosuchcategory", (int)MeldanixExitCode.MOD_SCRIPT_EVAL_STAGE)]
        [InlineData("-specificdiags {7B000000-0001-4000-8000-000000000001}", (int)MeldanixExitCode.SUCCESS)]
        // The processor module by its guid, an unknown token skipped; the memory's test by its capability.
        [InlineData("-specificdiags nosuchtoken,Cpu", (int)MeldanixExitCode.SUCCESS)]
        [InlineData("-specificdiags Memory", (int)MeldanixExitCode.SUCCESS)]
        public void StartScriptRunsOnTheListedDevicesAndExitsWithItsResult(string options, int code)
        {
            string pass = Path.Combine(Path.GetTempPath(), "controllers-pass.xml");
            File.WriteAllText(pass, "<script name='pass' description='Processor only'><testrun test='CpuTest'/></script>");
            Assert.Equal(code, RunChild("launch " + options.Replace("{pass}", pass) + " -exitoncomplete"));
        }

        [Fact]
        public void SaveQuickSysinfoWritesTheListedDevices()
        {
            string file = Path.Combine(Path.GetTempPath(), "controllers-quick.xml");
            File.Delete(file);
            Assert.Equal(0, RunChild("launch -savequicksysinfo " + file));
            Assert.Contains("Sample SSD 256 GB", File.ReadAllText(file));
        }

        [Fact]
        public void SaveNotificationsWritesTheChecksAndAlertsOnceListed()
        {
            string file = Path.Combine(Path.GetTempPath(), "controllers-notifications.xml");
            File.Delete(file);
            Assert.Equal(0, RunChild("launch -savenotifications " + file));
            string saved = File.ReadAllText(file);
            Assert.Contains("Printer disabled", saved);
            Assert.Contains("category=\"HealthActionItem\"", saved);
        }

        private static MainController BehindLicenceCheck()
        {
            MainController c = Engine.EngineStart.BehindLicenceCheck();
            if (c.ViewController.MainWindow == null)
            {
                c.CreateUI();
            }
            return c;
        }

        [Fact]
        public void MainWindowShowsTheHomePageAndGoesBackThroughTheHistory()
        {
            MainController c = BehindLicenceCheck();
            Form window = (Form)c.ViewController.MainWindow;
            window.Show();
            c.ShowStartPage();
            Application.DoEvents();
            Assert.True(window.Visible);
            object home = c.ViewController.CurrentPage;
            Assert.IsType<HomePage>(home);
            Assert.Same(home, c.ViewController.Layout.PagePanelControl);

            c.ActionManager.Execute(new ShowApplicationSettingsPage());
            Application.DoEvents();
            Assert.NotNull(c.ViewController.CurrentPage);
            Assert.IsNotType<HomePage>(c.ViewController.CurrentPage);

            c.ActionManager.Execute(new GoBackInHistoryAction());
            Application.DoEvents();
            Assert.IsType<HomePage>(c.ViewController.CurrentPage);
            window.Hide();
        }

        [Fact]
        public void GetAndConfigureSettingReadAndChangeASetting()
        {
            MainController c = BehindLicenceCheck();
            CommandLineManager given = c.CommandLineManager;
            try
            {
                c.InitializeCommandLine(new[] { "-get", "app.optin.uploads" });
                string before = c.HandleSimpleRequest();
                string changed = before == "true" ? "false" : "true";
                c.InitializeCommandLine(new[] { "-configuresetting", "app.optin.uploads", "-value", changed });
                Assert.Null(c.HandleSimpleRequest());
                c.InitializeCommandLine(new[] { "-get", "app.optin.uploads" });
                Assert.Equal(changed, c.HandleSimpleRequest());
                c.InitializeCommandLine(new[] { "-configuresetting", "app.optin.uploads", "-value", before });
                Assert.Null(c.HandleSimpleRequest());
                c.InitializeCommandLine(new[] { "-configuresetting", "app.optin.uploads", "-value", "maybe" });
                Assert.NotNull(c.HandleSimpleRequest());
            }
            finally
            {
                typeof(MainController).GetProperty("CommandLineManager").SetValue(c, given);
            }
        }

        [Fact]
        public void BackgroundMonitorRequestReadsAnAnswerLongerThanThePipeHolds()
        {
            // The agent's answer is longer than the redirected output's buffer.
            ProcessStartInfo agent = new ProcessStartInfo("seq", "100000") { UseShellExecute = false, RedirectStandardOutput = true };
            System.Threading.Tasks.Task<string> request = System.Threading.Tasks.Task.Run(() => meldanix.controllers.simplerequest.SimpleConfigureSettingRequest.DependencyProvider.RunProcess(agent));
            Assert.True(request.Wait(20000), "the request did not end");
            Assert.EndsWith("\n100000\n", request.Result);
        }

        [Fact]
        public void CommandLineRejectsWhatItsSpecificationsForbid()
        {
            CommandLineManager m = new CommandLineManager();
            m.AddOptionToSpecifications(new CommandLineOption("f", "runscript", "") { ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required });
            m.AddOptionToSpecifications(new CommandLineOption("sd", "softwarediags", "") { ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required });
            m.AddOptionToSpecifications(new CommandLineOption("fi", "fixissues", "") { ArgumentRequirement = CommandLineOption.ArgumentRequirements.Optional, IncompatibleOptions = { "runscript" } });
            m.AddOptionToSpecifications(new CommandLineOption("sf", "sysinfofilter", "") { ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required, RequiredSubOptions = { "softwarediags" } });

            m.InitializeArguments(new[] { "/F", "a b" });
            Assert.Equal("a b", m.GetGivenOptionFromString("runscript").Argument);
            m.InitializeArguments(new[] { "-fi" });
            Assert.Null(m.GetGivenOptionFromString("fi").Argument);
            Assert.Throws<CommandLineException>(() => m.InitializeArguments(new[] { "-runscript" }));
            Assert.Throws<CommandLineException>(() => m.InitializeArguments(new[] { "-unknown" }));
            Assert.Throws<CommandLineException>(() => m.InitializeArguments(new[] { "stray" }));
            Assert.Throws<CommandLineException>(() => m.InitializeArguments(new[] { "-fi", "x", "-f", "y" }));
            Assert.Throws<CommandLineException>(() => m.InitializeArguments(new[] { "-sf", "filter.xml" }));
        }
    }
}
