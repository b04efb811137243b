using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml;
using Ionic.Zip;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.controllers.actions.tonopah;
using meldanix.models.properties;
using meldanix.models.scriptlet.views;
using meldanix.models.version;
using meldanix.tonopah.server;
using Microsoft.Win32;
using meldanix.Tests.Engine;
using Xunit;
using IAction = PelviMex.Actions.IAction;

namespace meldanix.Tests.Cloud
{
    /// <summary>
    /// The cloud jobs behind the licence check, against the loopback stand-in of the service on the
    /// settings' port, serving files written here.
    /// </summary>
    public class CloudTests : IDisposable
    {
        private const string Url = "http://127.0.0.1:8080/tonopah/";
        private static readonly RSACryptoServiceProvider Key = new RSACryptoServiceProvider(2048);
        private readonly string folder = Path.Combine(Path.GetTempPath(), "cloud-tests-" + Guid.NewGuid().ToString("N"));
        private readonly MainController controller = EngineStart.BehindLicenceCheck();
        private readonly CloudServer server;
        private readonly bool allowed;
        private readonly CultureInfo culture;

        public CloudTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "tonopah"));
            // The service's signing key, whose public half it serves at the settings' key URL. The
            // master manifest names an offer, a critical update and an add-on manifest, whose
            // payload is a zip of one assembly, of the hash the manifest gives.
            Serve("tonopah/key.pub", Key.ToXmlString(false));
            Serve("tonopah/manifest.xml", Signed("<master uuid='m1' version='1' hash=''>" +
                "<manifest uuid='o1' type='offer' version='1' url='" + Url + "offer.xml'/>" +
                "<manifest uuid='c1' type='critical' version='1' url='" + Url + "critical.xml'/>" +
                "<manifest uuid='a1' type='addon' version='1' url='" + Url + "addons.xml'/></master>"));
            Serve("tonopah/offer.xml", Signed("<manifest><scriptlet name='CloudOffer'><trigger>return true</trigger><title>Cloud offer</title></scriptlet></manifest>"));
            Serve("tonopah/critical.xml", Signed("<manifest><scriptlet name='CloudCritical'><trigger>return true</trigger><title>Cloud critical update</title></scriptlet></manifest>"));
            string zip = Path.Combine(folder, "tonopah", "p1.zip");
            using (ZipFile z = new ZipFile())
            {
                z.AddEntry("p1.dll", File.ReadAllBytes(typeof(CloudTests).Assembly.Location));
                z.Save(zip);
            }
            Version api = typeof(MainController).Assembly.GetName().Version;
            Serve("tonopah/addons.xml", Signed("<manifest uuid='a1'><payload uuid='p1' api='" + api.Major + "." + api.Minor + "' url='" + Url + "p1.zip' hash='" +
                BitConverter.ToString(SHA256.Create().ComputeHash(File.ReadAllBytes(zip))).Replace("-", "") + "'/></manifest>"));
            // The profile folder the installer names in the registry holds the Tonopah folders;
            // the profiler keeps the folder it reads first, so it reads it before.
            _ = meldanix.helpers.Utilities.ProfilerPath.Get;
            SetMachineValue(AppSetting.REGISTRY_BASEDIRECTORY.StringValue, AppSetting.PROFILER_PROFILEPATH.StringValue, folder + Path.DirectorySeparatorChar);
            TonopahConstants.Initialize();
            MainController.PreEnumerate();
            // The URLs carry the country of the user's culture, which the test host leaves invariant.
            culture = CultureInfo.CurrentCulture;
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("en-US");
            allowed = InternetAccess.IsAllowed;
            InternetAccess.IsAllowed = true;
            server = new CloudServer(folder, 8080);
        }

        public void Dispose()
        {
            InternetAccess.IsAllowed = allowed;
            CultureInfo.DefaultThreadCurrentCulture = null;
            CultureInfo.CurrentCulture = culture;
            SetMachineValue(AppSetting.REGISTRY_BASEDIRECTORY.StringValue, AppSetting.PROFILER_PROFILEPATH.StringValue, null);
            server.Dispose();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Sets, or with null removes, a value of the program's machine keys, as its installer and
        /// updater do.
        /// </summary>
        private static void SetMachineValue(string key, string name, string value)
        {
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
            {
                if (value == null)
                {
                    k.DeleteValue(name, false);
                }
                else
                {
                    k.SetValue(name, value);
                }
            }
        }

        private void Serve(string path, string content)
        {
            File.WriteAllText(Path.Combine(folder, path), content);
        }

        /// <summary>
        /// The document with an enveloped XML signature made with the service's key (through
        /// reflection: the test project does not reference System.Security).
        /// </summary>
        private static string Signed(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            Assembly security = Assembly.Load("System.Security, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");
            Func<string, object[], object> create = (type, args) => Activator.CreateInstance(security.GetType("System.Security.Cryptography.Xml." + type), args);
            object signed = create("SignedXml", new object[] { document });
            object reference = create("Reference", new object[] { "" });
            reference.GetType().GetMethod("AddTransform").Invoke(reference, new[] { create("XmlDsigEnvelopedSignatureTransform", null) });
            signed.GetType().GetProperty("SigningKey").SetValue(signed, Key);
            signed.GetType().GetMethod("AddReference").Invoke(signed, new[] { reference });
            signed.GetType().GetMethod("ComputeSignature", Type.EmptyTypes).Invoke(signed, null);
            document.DocumentElement.AppendChild(document.ImportNode((XmlElement)signed.GetType().GetMethod("GetXml").Invoke(signed, null), true));
            return document.OuterXml;
        }

        private string Shown(IAction show)
        {
            controller.ActionManager.Execute(show);
            Application.DoEvents();
            return ((HtmlView)((Control)controller.ViewController.CurrentPage).Controls[0]).GetWebPageContentsForDebugging();
        }

        private bool Asked(string request)
        {
            return server.Requests.Contains(request);
        }

        [Fact]
        public void MasterManifestWhoseSignatureFailsIsRejected()
        {
            Serve("tonopah/manifest.xml", File.ReadAllText(Path.Combine(folder, "tonopah", "manifest.xml")).Replace("version=\"1\"", "version=\"2\""));
            Assert.Null(new MasterManifest().Download());
            Assert.True(Asked("GET /tonopah/manifest.xml"));
            Assert.False(Asked("GET /tonopah/offer.xml"));
        }

        [Fact]
        public void OfferAndCriticalUpdateOfTheSignedManifestAreShownOnTheirPages()
        {
            // The pages other tests built listen to the controller's manifest events: a fresh one, as
            // the start builds it.
            PropertyInfo tonopah = typeof(MainController).GetProperty("TonopahController");
            object before = tonopah.GetValue(controller);
            tonopah.SetValue(controller, new meldanix.controllers.tonopah.TonopahController());
            try
            {
                Assert.NotNull(new MasterManifest().Download());
            }
            finally
            {
                tonopah.SetValue(controller, before);
            }
            if (controller.ViewController.MainWindow == null)
            {
                controller.CreateUI();
            }
            Assert.Contains("Cloud offer", Shown(new ShowOfferDisplayPage()));
            Assert.Contains("Cloud critical update", Shown(new ShowCriticalUpdatePage()));
        }

        [Fact]
        public void AddOnPayloadIsDownloadedAndStoppedByItsCertificateCheck()
        {
            controller.AddOnDownloadManager.Download(false, true);
            Assert.True(Asked("GET /tonopah/addons.xml"));
            Assert.True(Asked("GET /tonopah/p1.zip"));
            // The assembly carries no code-signing certificate of a trusted root: its folder (in the
            // program's Downloads folder) is removed and it is neither kept nor loaded.
            Assert.Empty(Directory.GetFiles(Application.StartupPath, "*p1*", SearchOption.AllDirectories));
        }

        [Fact]
        public void TrackingPacketIsUploadedByTheExitStep()
        {
            // The upload manager checks records against the schema beside the program, which under
            // the test host is not this folder.
            string schema = Path.Combine(System.Windows.Forms.Application.StartupPath, "Resources", "schemas", "tm.xsd");
            bool copied = !File.Exists(schema);
            if (copied)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(schema));
                File.Copy(Path.Combine("Resources", "schemas", "tm.xsd"), schema);
            }
            try
            {
                // The exit sequence pushes the manager the cloud start created.
                var tracking = new meldanix.tonopah.tracking.TrackingManager(false, false);
                tracking.RecordGlobalException(new InvalidOperationException("cloud test"));
                tracking.PushNow();
                Assert.Contains(server.Posts, p => p.Item1 == "/tonopah/upload" && p.Item2.Contains("cloud test"));
            }
            finally
            {
                if (copied)
                {
                    File.Delete(schema);
                }
            }
        }

        [Fact]
        public void UpdateCheckReportsTheVersionOfTheSummary()
        {
            string version = VersionUtility.GetMajorMinorBuildIDRevisionNumberOnly();
            Serve("upgrade", "<Application_Update><Applications><Application_Data><cur_version>" + version +
                "</cur_version><update_to>99.0.0.0</update_to></Application_Data></Applications></Application_Update>");
            // The updater notes that it has run.
            SetMachineValue(AppSetting.REGISTRY_UPDATES.StringValue, "application_update_run_at_least_once", "true");
            try
            {
                Assert.True(controller.UpdateManager.CanPromptUserForUpdate());
                Assert.True(Asked("GET /upgrade"));
            }
            finally
            {
                SetMachineValue(AppSetting.REGISTRY_UPDATES.StringValue, "application_update_run_at_least_once", null);
            }
        }

        [Fact]
        public void RmaRequestCarriesTheDeviceDataAndTheSettingsCountry()
        {
            asapi.asapicsharp.openConnectionAndLoadCache(EngineStart.Description, false);
            var rma = new ShowRMAAction(EngineStart.DiskGuid, "BatteryRma");
            // Mono's WebBrowser has no engine to post it: the request is read as the action builds it.
            string post = System.Text.Encoding.ASCII.GetString((byte[])typeof(ShowRMAAction).GetMethod("XmlAsPostData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(rma, null));
            Assert.StartsWith("rma%5brma_system_data%5d=", post);
            Assert.Contains("Test+disk", post);
            Assert.EndsWith("&country_code=US", post);
        }
    }
}
