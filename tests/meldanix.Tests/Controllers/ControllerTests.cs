using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using appupdatercommon.utilities;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.views.pages.home;
using Xunit;

namespace meldanix.Tests.Controllers
{
    /// <summary>
    /// The start up to its licence check and the exit run in a child process (both end the
    /// process); the rest runs behind the check on the objects the start builds.
    /// </summary>
    public class ControllerTests
    {
        private const string LauncherSource = @"
using System;
using System.Reflection;
using System.Threading;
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
        typeof(MainController).GetProperty(""StopWatchLogger"").SetValue(c, new StopWatchLogger(), null);
        c.InitializeCommandLine(new[] { ""-nochrome"" });
        c.InitializeActionsAndViews();
        c.InitializeCore();
        c.InitializeManagers();
        c.ActionManager.Execute(new ExitAction(false, MeldanixExitCode.TEST_FAILURE));
        Thread.Sleep(60000);
    }
}";

        /// <summary>
        /// Runs the program's code in a child process started from the test's output folder (the
        /// install folder), and returns its exit code.
        /// </summary>
        private static int RunChild(string mode)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string program = File.Exists(Path.Combine(dir, "meldanix.exe")) ? "meldanix.exe" : "meldanix.dll";
            string launcher = Path.Combine(dir, "controllers-launcher.exe");
            if (!File.Exists(launcher))
            {
                string source = Path.Combine(Path.GetTempPath(), "controllers-launcher.cs");
                File.WriteAllText(source, LauncherSource);
                Process mcs = Process.Start(new ProcessStartInfo("mcs", "-out:\"" + launcher + "\" -r:\"" + Path.Combine(dir, program) + "\" -r:System.Windows.Forms.dll \"" + source + "\"") { UseShellExecute = false });
                mcs.WaitForExit();
                Assert.Equal(0, mcs.ExitCode);
            }
            Process child = Process.Start(new ProcessStartInfo("mono", "\"" + launcher + "\" " + mode) { UseShellExecute = false, WorkingDirectory = dir });
            Assert.True(child.WaitForExit(90000), "the child process did not end");
            return child.ExitCode;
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
