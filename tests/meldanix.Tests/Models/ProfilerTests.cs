using System.Collections.Generic;
using System.IO;
using asapi;
using meldanix.helpers.Utilities;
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
    }
}
