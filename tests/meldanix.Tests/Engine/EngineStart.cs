using System;
using System.Globalization;
using System.IO;
using System.Threading;
using meldanix.controllers;
using meldanix.models.properties;
using Xunit;

namespace meldanix.Tests.Engine
{
    /// <summary>
    /// Builds the program's objects as MainController.Start does after its licence check (which always
    /// fails), and writes a two-device machine description to be loaded as cached sysinfo.
    /// </summary>
    internal static class EngineStart
    {
        public const string DiskGuid = "{E0000000-0000-4000-8000-000000000002}";

        public static readonly string Description = Path.Combine(Path.GetTempPath(), "engine-tests-machine.xml");

        private static bool started;

        private static string promptBefore;

        public static MainController BehindLicenceCheck()
        {
            MainController c = MainController.Instance;
            // A Windows user's culture is always a specific one; Mono's default here is the invariant one.
            // The test runner may run each test on a thread of its own.
            CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            if (started)
            {
                return c;
            }
            started = true;
            // The installer makes the program's key (registry.baseDirectory); its registry settings live there.
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(AppSetting.REGISTRY_BASEDIRECTORY.StringValue).Close();
            // Alerts read by one test arm the modal alerts prompt (alerts.show.modal.message), which a later
            // test's message loop would open and wait on: none is pending while the tests run.
            // ProgramFixture puts the value back when the tests end.
            promptBefore = RegistrySetting.ALERTS_MODAL_MESSAGE_DO_NOT_SHOW_AGAIN.StringValue;
            RegistrySetting.ALERTS_MODAL_MESSAGE_DO_NOT_SHOW_AGAIN.BoolValue = true;
            File.WriteAllText(Description,
                "<machine><device guid='{E0000000-0000-4000-8000-000000000001}' name='Test PC' type='System'>" +
                "<property key='SystemName' name='System name'>TESTPC</property>" +
                "<device guid='" + DiskGuid + "' name='Test disk' type='HardDrive'>" +
                "<property key='Partitions' name='Partitions' type='table'><row header='true'><cell>Drive</cell></row><row><cell>C:</cell></row></property>" +
                "<test key='DiskQuick' name='Disk quick test' result='PASS' steps='1'/>" +
                "<test key='DiskSmart' name='Disk SMART check' result='FAIL' errorCode='17' steps='1'/>" +
                "</device></device></machine>");
            typeof(MainController).GetProperty("StopWatchLogger").SetValue(c, new StopWatchLogger());
            c.InitializeCommandLine(new string[0]);
            c.InitializeActionsAndViews();
            c.InitializeCore();
            c.InitializeManagers();
            return c;
        }

        /// <summary>
        /// The alerts flag as it was before the tests started the program (absent, or its value).
        /// </summary>
        public static void RestoreRegistry()
        {
            if (!started)
            {
                return;
            }
            if (promptBefore != null)
            {
                RegistrySetting.ALERTS_MODAL_MESSAGE_DO_NOT_SHOW_AGAIN.StringValue = promptBefore;
                return;
            }
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(AppSetting.REGISTRY_BASEDIRECTORY.StringValue, true))
            {
                key.DeleteValue("alerts_modal_message_do_not_show_again", false);
            }
        }
    }

    /// <summary>
    /// The tests that start the program share it; the test host ends without running the process's
    /// exit handlers, so the registry is put back when the collection's tests end.
    /// </summary>
    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }

    public sealed class ProgramFixture : IDisposable
    {
        public void Dispose()
        {
            EngineStart.RestoreRegistry();
        }
    }
}
