using System;
using System.IO;
using appupdatercommon.CoreLanguage.Data;
using appupdatercommon.utilities;
using asapi;
using meldanix.models.initialization;
using meldanix.models.script;
using Xunit;

namespace meldanix.Tests.Models
{
    public class ModelsRuleTests
    {
        [Fact]
        public void ScriptsAreRestrictedToADeviceAndJoined()
        {
            // The engine reports the installed machine description.
            asapicsharp.openConnection();
            asapicsharp.enumerateDevices(DeviceCapability.ALL(), true, false, false);
            Script script = new Script();
            script.loadFromFile(@"scripts\backgroundmon.xml");
            Device disk = asapicsharp.deviceByGuid("{6A0F1C2E-0005-4000-8000-000000000005}");

            Script diskOnly = ScriptUtility.RestrictToDevice(script, disk);
            Script joined = ScriptUtility.Append(diskOnly, diskOnly);

            Assert.Equal(2u, diskOnly.testRunSpecCount());
            Assert.True(ScriptUtility.HasSingleDevice(diskOnly));
            Assert.False(ScriptUtility.HasSingleDevice(script));
            Assert.Equal(4u, joined.testRunSpecCount());
            Assert.Equal(3u, script.testRunSpecCount());
            Assert.Same(script, ScriptUtility.RestrictToDevice(script, null));
            Assert.Equal("Sample SSD 256 GB", ScriptUtility.GetDeviceFromScript(diskOnly));
            Assert.Equal("scheduledTestKey", ScriptUtility.GetDeviceFromScript(script));
        }

        [Fact]
        public void AnswersFileIsReadAndWrittenBack()
        {
            string file = Path.Combine(Path.GetTempPath(), "models-rules-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                File.WriteAllText(file,
                    "<installConfig><user_optin type='uploads' value='false'/><proxy type='manual'>ZW5jb2RlZA==</proxy>" +
                    "<scheduled_tasks type='SYSTEM'/><scheduled_scan type='monthly' disabled='true'><monthly_scan day='12' hour_of_day='22'/></scheduled_scan></installConfig>");

                InstallConfig config = InstallConfigFactory.Build(file);

                Assert.Equal(InstallConfigProxyType.Manual, config.Proxy.Type);
                Assert.Equal("ZW5jb2RlZA==", config.Proxy.EncodedProxyUri);
                Assert.Equal(InstallConfigScheduledTaskType.System, config.ScheduledTasks.Type);
                Assert.True(config.ScheduledScan.Disabled);
                Assert.Equal(InstallConfigScheduledScanType.Monthly, config.ScheduledScan.Type);
                Assert.Equal(12, config.ScheduledScan.PeriodScan.Day);
                // What the program keeps of the file reads back the same.
                File.WriteAllText(file, config.ToXml("installConfig").ToString());
                Assert.Equal(22, InstallConfigFactory.Build(file).ScheduledScan.PeriodScan.HourOfDay);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Theory]
        // A missing section, a credentialed task without its credentials, and text that is no XML
        // are all rejected.
        [InlineData("<installConfig><user_optin type='uploads' value='true'/><proxy type='direct'/><scheduled_tasks type='system'/></installConfig>")]
        [InlineData("<installConfig><user_optin type='uploads' value='true'/><proxy type='direct'/><scheduled_tasks type='credentialed'/><scheduled_scan type='weekly'/></installConfig>")]
        [InlineData("<installConfig>")]
        public void InvalidAnswersFileIsRejected(string xml)
        {
            string file = Path.Combine(Path.GetTempPath(), "models-rules-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                File.WriteAllText(file, xml);
                Assert.Null(InstallConfigFactory.Build(file));
                Assert.Null(InstallConfigFactory.Build(file + ".missing"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ConcurrentLockRefusesNestingAndWorkAfterFreezing()
        {
            var concurrentLock = new ConcurrentLock();
            Assert.Equal(2, concurrentLock.DoConcurrently(() => 1 + 1));
            // The tracking push relies on a nested call throwing.
            Assert.ThrowsAny<Exception>(() => concurrentLock.DoConcurrently(() => concurrentLock.DoSynchronously(() => { })));

            concurrentLock.FreezeConcurrentAccess(true);

            Assert.Throws<InvalidOperationException>(() => concurrentLock.DoConcurrently(() => 1));
        }

        [Fact]
        public void RegistryValuesAreWrittenReadAndDeleted()
        {
            string key = @"Software\MeldanixModelsTests\" + Guid.NewGuid().ToString("N");
            RegistryWriter writer = RegistryWriter.Open(Registry.Hive.CurrentUser, key + @"\quitnoquestions");
            try
            {
                Assert.True(writer.KeyCreated);
                Assert.True(writer.Write("InstallModePrime", 3, Microsoft.Win32.RegistryValueKind.DWord));
                RegistryReader reader = RegistryReader.Open(Registry.GetHive("HKEY_CURRENT_USER").Value, key + @"\quitnoquestions");
                Assert.Equal(3, reader.Read("InstallModePrime", 0));
                Assert.Equal(0, reader.Read("Missing", 0));
                Assert.Equal("3", reader.Read<string>("InstallModePrime"));
                Assert.Contains("InstallModePrime", reader.Values);

                Assert.True(writer.DeleteValue("InstallModePrime"));
                Assert.DoesNotContain("InstallModePrime", reader.Values);

                // A key is deleted by its whole path (as the single-instance check does) or by its
                // name under the writer's key (as the exit does).
                Assert.True(writer.DeleteKey(key + @"\quitnoquestions"));
                Assert.False(RegistryReader.Exists(Registry.Hive.CurrentUser, key + @"\quitnoquestions"));
                RegistryWriter.Open(Registry.Hive.CurrentUser, key + @"\quitnoquestions");
                Assert.True(RegistryWriter.Open(Registry.Hive.CurrentUser, key).DeleteKey("quitnoquestions"));
                Assert.False(RegistryReader.Exists(Registry.Hive.CurrentUser, key + @"\quitnoquestions"));
                Assert.Null(RegistryReader.Open(Registry.Hive.CurrentUser, key + @"\quitnoquestions"));
                Assert.Null(Registry.GetHive("HKEY_NOWHERE"));
            }
            finally
            {
                RegistryWriter.Open(Registry.Hive.CurrentUser, key).DeleteSelf();
            }
        }
    }
}
