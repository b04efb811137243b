using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using asapi;
using meldanix.controllers;
using meldanix.helpers.externalinterfaces;
using meldanix.models.engine;
using meldanix.models.messages;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.loader;
using meldanix.models.scriptlet.views;
using meldanix.views.pages.scriptletsolutionpage;
using PelviMex.AddOn;
using Xunit;

namespace meldanix.Tests.Scriptlets
{
    /// <summary>
    /// The scriptlets shipped in the install folder, evaluated against the install's machine
    /// description behind the licence check.
    /// </summary>
    [Collection("Program")]
    public class ScriptletTests
    {
        private static ScriptletLoader Start()
        {
            Engine.EngineStart.BehindLicenceCheck();
            // An earlier test's start may still be enumerating in the background; properties are read live once it is done.
            for (int i = 0; i < 500 && MainController.Instance.EnumerationManager.MachineEnumeratedState == meldanix.interfaces.EnumerationState.ENUMERATING_STATE; i++)
            {
                Thread.Sleep(20);
            }
            asapicsharp.openConnectionAndLoadCache(@"Configuration\machine.xml", false);
            return MainController.Instance.ScriptletLoader;
        }

        private static List<string> Names(List<ViewableScriptlet> scriptlets)
        {
            return scriptlets.Select(s => s.Name).ToList();
        }

        [Fact]
        public void CategoryIsLoadedFromTheShippedFilesAndTriggeredByTheMachine()
        {
            ScriptletLoader loader = Start();
            List<ViewableScriptlet> loaded = null;
            loader.ReloadCategory(Category.HealthActionItem, list => { loaded = list; return null; });

            // The battery is charged to 87 %: more than 50, not less than 20.
            Assert.Equal(new[] { "BatteryCharged" }, Names(loaded));
            Assert.Equal(ActionItemStatus.Pass, loaded[0].Scriptlet.Status);
            Assert.False(loader.GetLoadedScriptlet("BatteryLow").IsTriggered);
            Assert.True(loader.IsCategoryComplete(Category.HealthActionItem));
        }

        [Fact]
        public void TriggeredScriptletReachesTheMessageCollection()
        {
            Start();
            // As MainController.StartEnumeration does before the enumeration: the panels load at its start.
            MainController.PreEnumerate();
            MessageCollection.Instance.LoadCategory(Category.Value, null);
            ((EnumerationManager)MainController.Instance.EnumerationManager).ConnectAndEnumerate(DeviceCapability.ALL(), false);
            Assert.Contains(MessageCollection.Instance.GetPanelMessages(Category.Value.Name, null), m => m.Name == "MemoryUpgrade");
        }

        [Fact]
        public void SolutionPageShowsTheTriggeredSolution()
        {
            Start();
            MainController.Instance.ScriptletLoader.ReloadCategory(Category.Solution, null);
            ScriptletSolutionPage page = new ScriptletSolutionPage("ImprovePerformance");
            // The loader calls the page back from the main window's message loop once it is built.
            System.Windows.Forms.Application.DoEvents();

            HtmlView view = page.Controls.OfType<HtmlView>().Single();
            Assert.Contains("add memory to the computer", view.GetWebPageContentsForDebugging());
        }

        [Fact]
        public void TriggersCompareTheValueByTheirOperator()
        {
            ScriptletLoader loader = Start();
            string file = Path.Combine(Path.GetTempPath(), "scriptlettriggers.xml");
            File.WriteAllText(file, "<manifest>" +
                "<scriptlet name='NoTrigger'/>" +
                "<scriptlet name='False'><trigger>return false;</trigger></scriptlet>" +
                "<scriptlet name='Greater'><trigger capability='Battery' property='Charge' operator='greater' value='86'/></scriptlet>" +
                "<scriptlet name='NotGreater'><trigger capability='Battery' property='Charge' operator='greater' value='87'/></scriptlet>" +
                "<scriptlet name='TextIsNoNumber'><trigger capability='Chassis' property='ChassisType' operator='less' value='9'/></scriptlet>" +
                "<scriptlet name='NotEquals'><trigger capability='Chassis' property='ChassisType' operator='notequals' value='Desktop'/></scriptlet>" +
                "<scriptlet name='UnknownCustom'><trigger custom='NoSuchProperty' value=''/><status>Warning</status></scriptlet>" +
                "<scriptlet name='AddOnName'><trigger custom='FingerprintReaderAvailable' value='False'/></scriptlet>" +
                "</manifest>");
            List<ViewableScriptlet> loaded = null;
            loader.LoadCategoryFromDownloadedContent(Category.Message, file, list => { loaded = list; return null; });

            Assert.Equal(new[] { "NoTrigger", "Greater", "NotEquals", "AddOnName" }, Names(loaded));
            Assert.Equal(default(ActionItemStatus), loader.GetLoadedScriptlet("UnknownCustom").Status);
            File.Delete(file);
        }

        [Fact]
        public void DownloadedContentPassesNoSignatureCheckWithoutKey()
        {
            Start();
            string message = "<scriptlet name='m'><title>t</title><Signature xmlns='http://www.w3.org/2000/09/xmldsig#'/></scriptlet>";
            Assert.False(CodeSigningHelper.Get.ValidateSignatureFromMessage("m", message));
            Assert.False(CodeSigningHelper.Get.ValidateSignatureFromManifest("u", "<manifest/>"));

            byte[] payload = System.Text.Encoding.ASCII.GetBytes("abc");
            Assert.True(CodeSigningHelper.Get.ValidateFileHash(payload, "A9993E364706816ABA3E25717850C26C9CD0D89D"));
            Assert.False(CodeSigningHelper.Get.ValidateFileHash(payload, "A9993E364706816ABA3E25717850C26C9CD0D89E"));
            Assert.False(CodeSigningHelper.Get.ValidateFileHash(payload, null));
        }

        [Fact]
        public void MessageBodyKeepsTheTextBetweenItsScriptBlocks()
        {
            string body = "<script>track();</script><p>Your backup is due.</p><SCRIPT>show();</SCRIPT>";
            Assert.Equal("<p>Your backup is due.</p>", HomePageMessageContent.StripScript(body));
        }
    }
}
