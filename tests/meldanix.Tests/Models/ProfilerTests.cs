using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using asapi;
using meldanix.helpers.Utilities;
using meldanix.models.eventdatastore;
using meldanix.models.profiler;
using meldanix.Tests.Engine;
using Xunit;

namespace meldanix.Tests.Models
{
    [Collection("Program")]
    public class ProfilerTests
    {
        [Fact]
        public void HistoryProfileShowsTheDeviceAddedSinceTheLatestSnapshot()
        {
            EngineStart.BehindLicenceCheck();
            string snapshot = ProfilerPath.Get + "profile_hardware.xml";
            string bigger = Path.Combine(Path.GetTempPath(), "profiler-tests-machine.xml");
            try
            {
                File.Delete(snapshot);
                asapicsharp.openConnectionAndLoadCache(EngineStart.Description, false);
                Profiler first = new Profiler("hardware");
                first.ProfileSystemAgainstLatestSnapshot();
                Assert.True(first.OriginalProfile);

                File.WriteAllText(bigger, File.ReadAllText(EngineStart.Description).Replace("</device></machine>",
                    "<device guid='{E0000000-0000-4000-8000-000000000003}' name='Test monitor' type='Monitor'/></device></machine>"));
                asapicsharp.openConnectionAndLoadCache(bigger, false);
                Profiler second = new Profiler("hardware");
                second.ProfileSystemAgainstLatestSnapshot();

                Assert.False(second.OriginalProfile);
                var added = new List<string>();
                DiffVisitor visitor = new DiffVisitor();
                visitor.OnDeviceAdded += change => added.Add(change.device().name());
                second.Diff.visit(visitor);
                Assert.Equal(new[] { "Test monitor" }, added);
                Assert.False(Profiler.ProfileInProgress);
            }
            finally
            {
                File.Delete(snapshot);
                File.Delete(bigger);
                asapicsharp.closeConnection(true);
            }
        }

        [Fact]
        public void PerformanceHistoryListsTheServiceAndStartupProgramAddedThatDay()
        {
            EngineStart.BehindLicenceCheck();
            System.DateTime since = System.DateTime.Now;
            // Performance changes as the engine records them: the operating system's service table gained a service,
            // and an operating system with a startup program was added.
            string os = "<device guid='{E0000000-0000-4000-8000-000000000004}' name='Test OS' description='Operating system' type='OperatingSystem'>";
            string services = "<property key='ServicesTable' name='Services' type='table'><row header='true'><cell>Name</cell></row><row><cell>Spooler</cell></row>";
            EventDataStore.Record(XElement.Parse("<profilerdiff filter='performance' time='" + asapi.DateTime.getCurrentDateTime().getUnixTimeStamp() + "'>" +
                "<propertyChanged>" + os + "</device><old>" + services + "</property></old><new>" + services + "<row><cell>wuauserv</cell></row></property></new></propertyChanged>" +
                "<deviceAdded>" + os + "<property key='StartupProcessInfo' name='Startup programs'>backup: C:\\backup.exe</property></device></deviceAdded></profilerdiff>"));

            PerformanceHistoryLog log = new PerformanceHistoryLog("Performance");
            log.UpdateLogs(new EventDataStore(), since, System.DateTime.Now);
            var changes = log.GetLogs(since);
            Assert.Equal(new[] { "wuauserv" }, changes[PerformanceHistoryLog.PerformanceCategory.Services][ChangeType.Added].Select(c => c.DeviceName));
            Assert.Equal(new[] { "backup" }, changes[PerformanceHistoryLog.PerformanceCategory.StartupPrograms][ChangeType.Added].Select(c => c.DeviceName));
        }
    }
}
