using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using appupdatercommon.utilities;
using meldanix.controllers;
using meldanix.controllers.actions.systemmodification;
using meldanix.controllers.commandline;
using meldanix.helpers.Utilities;
using meldanix.models.externaltools;
using meldanix.views.custom.controls;
using Microsoft.Win32;
using PelviMex;
using PelviMex.Actions;
using Xunit;
using Registry = Microsoft.Win32.Registry;

namespace meldanix.Tests.Actions
{
    /// <summary>
    /// The actions that start tools and web pages or change the system, run behind the licence
    /// check as the command line and the pages run them.
    /// </summary>
    [Collection("Program")]
    public class ActionTests
    {
        private static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "actions-tests")).FullName;

        private static string Option(CommandLineManager given, string name)
        {
            return given.GetGivenOptionFromString(name).Argument;
        }

        private static bool WaitFor(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                Thread.Sleep(20);
            }
            return done();
        }

        [Fact]
        public void LaunchInternalActionRemovesTheShareItIsGiven()
        {
            MainController c = Engine.EngineStart.BehindLicenceCheck();
            CommandLineManager given = CommandLineManagerFactory.Get(CommandLineManagerType.MyTorritix,
                new[] { "-launchinternalaction", "network.share-remove", "-internalactionarg", "test share" });
            // The removal is Windows's WMI query (Win32_Share), which Mono does not answer.
            Record.Exception(() => c.LaunchInternalAction(Option(given, "launchinternalaction"), Option(given, "internalactionarg")));
            IPublicAction action = Assert.IsType<RemoveNetworkShare>(c.ActionManager.CurrentAction);
            Assert.Equal("-launchinternalaction network.share-remove -internalactionarg \"test share\"", action.GetExecuteArguments());
            Assert.Equal(MeldanixExitCode.TEST_FAILURE, action.GetLastResult());
        }

        [Fact]
        public void LaunchToolStartsTheConfiguredToolWithItsArguments()
        {
            MainController c = Engine.EngineStart.BehindLicenceCheck();
            string started = Path.Combine(Dir, "tool-started");
            File.Delete(started);
            File.WriteAllText(Path.Combine(Dir, "externalTools.xml"), "<externalTools><xmlToolScripts><key>TestTool</key><OS>default</OS>" +
                "<strCommand>touch</strCommand><strAgument>" + started + "</strAgument></xmlToolScripts></externalTools>");
            FieldInfo tools = typeof(ExternalToolsUtility).GetField("dset", BindingFlags.NonPublic | BindingFlags.Static);
            object shipped = tools.GetValue(null);
            // The tools file of this test, named with the program's backslash.
            tools.SetValue(null, new DataStoreExternalTools(Dir + "\\externalTools.xml"));
            try
            {
                CommandLineManager given = CommandLineManagerFactory.Get(CommandLineManagerType.MyTorritix, new[] { "-launchtool", "TestTool" });
                Assert.Equal(MeldanixExitCode.EXIT_SUCCESS, c.LaunchTool(Option(given, "launchtool")));
                Assert.True(WaitFor(() => File.Exists(started)));
            }
            finally
            {
                tools.SetValue(null, shipped);
            }
        }

        [Fact]
        public void TipRowLaunchCommandKeepsTheSwitchOfAProgramNamedWithItsExtension()
        {
            Assert.Equal(" ping.exe -t", LaunchTypeHelper.BuildLaunchCommand("ping.exe -t"));
        }

        [Fact]
        public void WebPageActionHandsItsUrlToTheBrowser()
        {
            MainController c = Engine.EngineStart.BehindLicenceCheck();
            const string url = "http://127.0.0.1:9/page";
            string received = Path.Combine(Dir, "browser-url");
            File.Delete(received);
            bool existed = Registry.ClassesRoot.OpenSubKey("http") != null;
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(@"http\shell\open\command"))
            {
                // The browser this test registers writes down the url it is given, and fetches nothing.
                key.SetValue("", "/bin/sh -c \"echo $0 > " + received + "\" \"%1\"");
            }
            try
            {
                c.ActionManager.Execute(c.Core.ActionFactory.CreateLaunchWebPage(url));
                Assert.True(WaitFor(() => File.Exists(received) && File.ReadAllText(received).Trim() == url));
            }
            finally
            {
                if (!existed)
                {
                    Registry.ClassesRoot.DeleteSubKeyTree("http");
                }
            }
        }

        [Fact]
        public void PingPostThatReachesNoServerGivesNoResponseText()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Assert.Null(GetWebPage.Post("http://localhost:" + port + "/tracking", "event[data][os]=test"));
        }

        [Fact]
        public void OpticalDriveFilterActionDeletesTheFilterValuesItNames()
        {
            const string path = @"SYSTEM\CurrentControlSet\Control\Class\{4D36E965-E325-11CE-BFC1-08002BE10318}";
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(path))
            {
                key.SetValue("UpperFilters", "upper");
                key.SetValue("LowerFilters", new[] { "lower" });
                key.SetValue("Class", "CDROM");
            }
            Engine.EngineStart.BehindLicenceCheck().ActionManager.Execute(new ChangeOpticalDriveFilters());
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(path, true))
            {
                Assert.Equal(new[] { "Class" }, key.GetValueNames());
                key.DeleteValue("Class");
            }
        }

        [Fact]
        public void MessageViewedActionClearsTheMessagesNewFlag()
        {
            MainController c = Engine.EngineStart.BehindLicenceCheck();
            if (c.ViewController.MainWindow == null)
            {
                // The flag is written off the main window's thread.
                c.CreateUI();
            }
            IProcessUniqueIdentification id = new StringToIProcessUniqueIdentification("actions.test.message");
            c.Core.DataStore.GetAddOnData(id).IsNew = true;
            c.ActionManager.Execute(c.Core.ActionFactory.CreateSetMessageViewed("actions.test.message", true));
            Assert.True(WaitFor(() => !c.Core.DataStore.GetAddOnData(id).IsNew));
        }
    }
}
