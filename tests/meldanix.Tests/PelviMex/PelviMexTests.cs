using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using asapi;
using meldanix.controllers;
using meldanix.models.engine;
using PelviMex;
using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using PelviMex.Loader;
using PelviMex.Utilities;
using Xunit;

namespace meldanix.Tests.AddOns
{
    /// <summary>
    /// The add-ons of parts 004 and 007 as the program's start builds them (CoreInitializer's core,
    /// MainController's AssemblyAndAddonLoader), shown in a container of the add-ons' expander type.
    /// </summary>
    [Collection("Program")]
    public class PelviMexTests
    {
        private sealed class ExpanderType : IViewContainerType, IProcessUniqueIdentification
        {
            public string Id
            {
                get { return "wpfview.views.CustomControls.Expander.AddOnExpanderContainerType"; }
            }
        }

        private sealed class Expander : IViewContainer
        {
            public IViewTemplateData Template;

            public IViewContainerType ViewContainerType
            {
                get { return new ExpanderType(); }
            }

            public void SetActionItem(IActionItem actionItem)
            {
            }

            public void SetView(IView view)
            {
            }

            public RedrawTemplateDelegate SetTemplate(IViewTemplateData templateData)
            {
                Template = templateData;
                return delegate { };
            }
        }

        /// <summary>
        /// Starts the program behind its licence check, enumerates once (completing the
        /// SystemInformationGathered goal) and loads the machine description given.
        /// </summary>
        private static MainController Start(string devices)
        {
            MainController c = Engine.EngineStart.BehindLicenceCheck();
            MainController.PreEnumerate();
            ((EnumerationManager)c.EnumerationManager).ConnectAndEnumerate(DeviceCapability.ALL(), false);
            // A battery unless one is given: the battery add-on refuses its host for good when none is there as it loads.
            if (!devices.Contains("type='Battery'"))
            {
                devices += "<device guid='{F0000000-0000-4000-8000-000000000005}' name='Battery' type='Battery'><property key='Charge' type='uint32'>80</property></device>";
            }
            string file = Path.Combine(Path.GetTempPath(), "pelvimex-tests-machine.xml");
            File.WriteAllText(file, "<machine><device guid='{F0000000-0000-4000-8000-000000000001}' name='Test PC' type='System'>" + devices + "</device></machine>");
            asapicsharp.openConnectionAndLoadCache(file, false);
            return c;
        }

        private static List<ITypeProvider> AddOnsIn(string viewCategory)
        {
            var addOns = new List<ITypeProvider>();
            ViewCategoryLoader.LoadAddOnsInCategory(viewCategory, addOns.Add, true);
            return addOns;
        }

        private static ITypeProvider Find(IEnumerable<ITypeProvider> addOns, string id)
        {
            return addOns.Single(a => a.ProvideType<IProcessUniqueIdentification>().Id == id);
        }

        private static string WindowsUpdate(int daysSinceSync)
        {
            return "<device guid='{F0000000-0000-4000-8000-000000000002}' name='Windows Update' type='WindowsUpdate'>" +
                "<property key='AutoUpdateOptionNumeric' type='string'>4</property>" +
                "<property key='LastSync' type='string'>" + System.DateTime.Now.AddDays(-daysSinceSync).ToString("yyyy-MM-dd") + "</property></device>";
        }

        [Fact]
        public void SoftwareUpdateAddOnLoadsIntoHealthWithTheStatusOfTheMachinesUpdates()
        {
            MainController c = Start(WindowsUpdate(2));
            Assert.True(AddOnMetaDataLoaded.Instance.IsComplete);
            Assert.Contains(c.Core.ViewCategories.Get(), v => v.Key == "PelviMex.AddOns.Jaldalix.Security");

            ITypeProvider update = Find(AddOnsIn("PelviMex.AddOns.Jaldalix.Health"), "PelviMex.AddOns.Jaldalix.Categories.Health.SoftwareUpdateAddOn");
            var expander = new Expander();
            c.Core.AddOnLoader.AddAddOnToContainer(update, expander);
            Assert.Equal(ActionItemStatus.Pass, update.ProvideType<IActionItem>().Status);
            Assert.NotEmpty(expander.Template.NavigationLinks.First());

            Start(WindowsUpdate(45));
            c.Core.AddOnLoader.AddAddOnToContainer(update, expander);
            Assert.Equal(ActionItemStatus.Warning, update.ProvideType<IActionItem>().Status);
        }

        private const string Health = "PelviMex.AddOns.Jaldalix.Health";
        private const string BatteryId = "PelviMex.AddOns.Categories.Health.BatteryStatusAddOn";

        /// <summary>A battery of the health the engine reports (0 good, 1 worn, 2 to replace).</summary>
        private static string Battery(string health)
        {
            return "<device guid='{F0000000-0000-4000-8000-000000000003}' name='Battery' type='Battery'>" +
                "<property key='BatteryCurrentChargePercentage' type='string'>50</property><property key='BatteryHealthInternal' type='string'>" + health + "</property></device>";
        }

        /// <summary>Started on the machine given, with the main window displayed (as some add-ons wait for it).</summary>
        private static MainController Displayed(string devices)
        {
            MainController c = Start(devices);
            c.InitializationManager.GUIDisplayed();
            return c;
        }

        private static ActionItemStatus Shown(MainController c, ITypeProvider addOn)
        {
            c.Core.AddOnLoader.AddAddOnToContainer(addOn, new Expander());
            return addOn.ProvideType<IActionItem>().Status;
        }

        [Fact]
        public void BatteryStatusAddOnIsGoodForAGoodBatteryAndNotForAWornOne()
        {
            MainController c = Displayed(Battery("0"));
            ITypeProvider battery = Find(AddOnsIn(Health), BatteryId);
            Assert.Equal(ActionItemStatus.OK, Shown(c, battery));

            Start(Battery("1"));
            Assert.Equal(ActionItemStatus.Warning, Shown(c, battery));
        }

        [Fact]
        public void BatteryStatusAddOnFindsAWornSecondBatteryWhenNoneHasALocation()
        {
            MainController c = Displayed(Battery("0") + Battery("1").Replace("000000000003", "000000000006"));
            Assert.Equal(ActionItemStatus.Warning, Shown(c, Find(AddOnsIn(Health), BatteryId)));
        }

        private static IEnumerable<string> Texts(IEnumerable<IParagraph> paragraphs)
        {
            return paragraphs.SelectMany(p => p.Spans).Select(s => s.Text);
        }

        [Fact]
        public void AddOnsShowTheirOwnStringsWithNoneMissing()
        {
            MainController c = Displayed("<device guid='{F0000000-0000-4000-8000-000000000004}' name='Antivirus' type='VirusScanner'>" +
                "<property key='DisplayName' type='string'>Guard Antivirus</property><property key='OnAccessScanningEnabled' type='string'>true</property>" +
                "<property key='ProgramUpToDate' type='string'>true</property></device>");
            var texts = new List<string>();
            foreach (string[] addOn in new[] {
                new[] { "PelviMex.AddOns.Jaldalix.Diagnostics", "PelviMex.AddOns.Categories.Diagnostics.SystemInformationAddOn" },
                new[] { Health, "PelviMex.AddOns.Categories.Health.PerformanceAddOn" },
                new[] { "PelviMex.AddOns.Jaldalix.NewsAndInformation", "PelviMex.AddOns.Categories.Information.DriveSpaceManagerAddOn" },
                new[] { "PelviMex.AddOns.Jaldalix.NewsAndInformation", "PelviMex.AddOns.Categories.Information.PerfAndConfigurationAddOn" },
                new[] { "PelviMex.AddOns.Jaldalix.Security", "PelviMex.AddOns.Categories.Security.AntiVirusAddOn" } })
            {
                ITypeProvider found = Find(AddOnsIn(addOn[0]), addOn[1]);
                var expander = new Expander();
                c.Core.AddOnLoader.AddAddOnToContainer(found, expander);
                texts.Add(found.ProvideType<PelviMex.ILabeled>().Label);
                texts.AddRange(expander.Template.NavigationLinks.SelectMany(row => row).Select(link => link.Label));
                texts.AddRange(Texts((expander.Template.TextBlocks ?? new IBlock[0]).SelectMany(b => b.Paragraphs)));
                texts.AddRange(Texts((expander.Template.Tables ?? new IParagraph[0][][]).SelectMany(t => t).SelectMany(row => row)));
                texts.AddRange(Texts((expander.Template.Lists ?? new IParagraph[0][]).SelectMany(l => l)));
            }
            Assert.Contains("Guard Antivirus", texts);
            Assert.DoesNotContain(texts, t => t.StartsWith("Missing string"));
        }

        [Fact]
        public void NetworkAddOnShowsItsTableWithNoDefaultBrowserSet()
        {
            MainController c = Displayed("");
            ITypeProvider network = Find(AddOnsIn("PelviMex.AddOns.Jaldalix.Security"), "PelviMex.AddOns.Categories.Security.NetworkAddOn");
            var expander = new Expander();
            c.Core.AddOnLoader.AddAddOnToContainer(network, expander);
            Assert.NotEmpty(expander.Template.Tables.Single());
        }

        [Fact]
        public void StartCreatesTheResultsWriterThatFollowsTheStatuses()
        {
            Engine.EngineStart.BehindLicenceCheck();
            // Nothing reads RegistryWriter.Instance: the writer exists only when the start made it.
            FieldInfo instance = typeof(meldanix.helpers.Utilities.RegistryWriter).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.NotNull(instance.GetValue(null));
        }

        [Fact]
        public void SystemInformationAddOnsButtonOpensTheSystemInformationPageThroughTheActionManager()
        {
            MainController c = Start("");
            if (c.ViewController.MainWindow == null)
            {
                c.CreateUI();
            }
            ITypeProvider sysinfo = Find(AddOnsIn("PelviMex.AddOns.Jaldalix.Diagnostics"), "PelviMex.AddOns.Categories.Diagnostics.SystemInformationAddOn");
            var expander = new Expander();
            c.Core.AddOnLoader.AddAddOnToContainer(sysinfo, expander);

            IViewNavigationLink button = expander.Template.NavigationLinks.First().Single();
            c.Core.ActionManager.Execute(button.Action);
            Application.DoEvents();
            Assert.Contains("SystemInformation", c.ViewController.CurrentPage.GetType().Name);
        }

        /// <summary>An add-on of a downloaded assembly (this one, copied to Downloads).</summary>
        [Singleton]
        [LogicalCategories(typeof(LogicalCategory<PelviMex.AddOns.Categories.HealthCategoryType>))]
        public class DownloadedAddOn
        {
        }

        [Fact]
        public void DownloadedAddOnAssemblyLoadsIntoTheViewCategoryAlreadyShown()
        {
            MainController c = Start("");
            var health = new List<ITypeProvider>();
            ViewCategoryLoader.LoadAddOnsInCategory("PelviMex.AddOns.Jaldalix.Health", health.Add, true);
            string dll = Path.Combine(Application.StartupPath, "Downloads", "pelvimex-tests-addon.dll");
            Directory.CreateDirectory(Path.GetDirectoryName(dll));
            File.Copy(typeof(DownloadedAddOn).Assembly.Location, dll, true);

            c.AssemblyAndAddonLoader.BeginLoadingAddonsFromNewAssemblies(AssemblyLocation.Downloaded, new[] { Path.GetFileName(dll) });
            File.Delete(dll);
            Find(health, typeof(DownloadedAddOn).FullName);
        }

        [Fact]
        public void DriveSpaceCategoryNamedWithAnAmpersandIsReadBackAsSaved()
        {
            Engine.EngineStart.BehindLicenceCheck();
            string dir = Path.Combine(Path.GetTempPath(), "pelvimex-tests-drivespace");
            try
            {
                new PelviMex.DataStore.DriveSpaceManagerInfo(dir).Categories = new List<PelviMex.DataStore.ICategoryInfo>
                {
                    new PelviMex.DataStore.CategoryInfo("Photos & scans", 0x336699, "jpg|tif", true, true)
                };
                Assert.Contains(new PelviMex.DataStore.DriveSpaceManagerInfo(dir).Categories, ci => ci.Name == "Photos & scans");
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
