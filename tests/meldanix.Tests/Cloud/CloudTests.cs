using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Ionic.Zip;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.controllers.actions.tonopah;
using meldanix.models.messages;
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
    [Collection("Program")]
    public class CloudTests : IDisposable
    {
        private const string Url = "http://127.0.0.1:8080/tonopah/";
        private static readonly RSACryptoServiceProvider Key = new RSACryptoServiceProvider(2048);
        private readonly string folder = Path.Combine(Path.GetTempPath(), "cloud-tests-" + Guid.NewGuid().ToString("N"));
        private readonly MainController controller = EngineStart.BehindLicenceCheck();
        private readonly CloudServer server;
        private readonly bool allowed;
        private readonly CultureInfo culture;
        private readonly string id = Guid.NewGuid().ToString("N");
        private string message => "CloudMessage" + id;

        public CloudTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "tonopah"));
            // The service's signing key, whose public half it serves at the settings' key URL. The
            // master manifest names two offers, a critical update, an add-on manifest (its payloads
            // are served by the tests that need them) and a link carrying a message.
            Serve("tonopah/key.pub", Key.ToXmlString(false));
            Serve("tonopah/manifest.xml", Signed("<master uuid='m1' version='1' hash=''>" +
                "<manifest uuid='o1' type='offer' version='1' url='" + Url + "offer.xml'/>" +
                "<manifest uuid='c1' type='critical' version='1' url='" + Url + "critical.xml'/>" +
                "<manifest uuid='a1' type='addon' version='1' url='" + Url + "addons.xml'/>" +
                "<manifest uuid='l1' type='link' version='1' url='" + Url + "links.xml'/></master>"));
            Serve("tonopah/offer.xml", Signed("<manifest><scriptlet name='CloudOffer'><trigger>return true</trigger><title>First cloud offer</title><body>First cloud offer</body></scriptlet>" +
                "<scriptlet name='CloudOfferTwo'><trigger>return true</trigger><title>Second cloud offer</title><body>Second cloud offer</body></scriptlet></manifest>"));
            Serve("tonopah/critical.xml", Signed("<manifest><scriptlet name='CloudCritical'><trigger>return true</trigger><title>Cloud critical update</title></scriptlet></manifest>"));
            Serve("tonopah/links.xml", Signed("<manifest><scriptlet name='" + message + "'><trigger>return true</trigger><priority>0.5</priority><url>" + Url + "message.xml</url></scriptlet></manifest>"));
            Serve("tonopah/message.xml", Signed("<scriptlet name='" + message + "'><title>Cloud message</title><alert-type>Optional</alert-type></scriptlet>"));
            // As at the program's start, no profile folder is named in the registry: the Tonopah
            // folders are made under the current folder, fresh for each test.
            if (Directory.Exists("Tonopah"))
            {
                Directory.Delete("Tonopah", true);
            }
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
            server.Dispose();
            Directory.Delete(folder, true);
            string downloads = Path.Combine(Application.StartupPath, "Downloads");
            foreach (string payload in Directory.Exists(downloads) ? Directory.GetFiles(downloads, "p" + id + "*") : new string[0])
            {
                File.Delete(payload);
            }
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

        /// <summary>
        /// Serves the add-on manifest with a zipped assembly per uuid, signed with a certificate
        /// issued under a root of its own, which it answers (no store trusts it yet).
        /// </summary>
        private X509Certificate2 ServePayloads(params string[] uuids)
        {
            RSA rootKey = RSA.Create(), signerKey = RSA.Create();
            byte[] root = Issue("Cloud tests root " + id, "Cloud tests root " + id, rootKey, rootKey);
            byte[] signer = Issue("Cloud tests signer", "Cloud tests root " + id, signerKey, rootKey);
            Version api = typeof(MainController).Assembly.GetName().Version;
            string payloads = "";
            foreach (string uuid in uuids)
            {
                // An assembly of its own, signed as a code signing tool signs it (Mono's Authenticode
                // formatter: the test host runs under Mono).
                AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(uuid), AssemblyBuilderAccess.Save, folder);
                assembly.DefineDynamicModule(uuid, uuid + ".dll").DefineType("CloudPayload" + uuid, TypeAttributes.Public).CreateType();
                assembly.Save(uuid + ".dll");
                dynamic formatter = MonoSecurity("Authenticode.AuthenticodeFormatter");
                formatter.Certificates.Add(MonoSecurity("X509.X509Certificate", signer));
                formatter.Certificates.Add(MonoSecurity("X509.X509Certificate", root));
                formatter.RSA = signerKey;
                formatter.Hash = "SHA256";
                Assert.True(formatter.Sign(Path.Combine(folder, uuid + ".dll")));
                string zip = Path.Combine(folder, "tonopah", uuid + ".zip");
                using (ZipFile z = new ZipFile())
                {
                    z.AddFile(Path.Combine(folder, uuid + ".dll"), "");
                    z.Save(zip);
                }
                payloads += "<payload uuid='" + uuid + "' api='" + api.Major + "." + api.Minor + "' url='" + Url + uuid + ".zip' hash='" +
                    BitConverter.ToString(SHA256.Create().ComputeHash(File.ReadAllBytes(zip))).Replace("-", "") + "'/>";
            }
            Serve("tonopah/addons.xml", Signed("<manifest uuid='a1'>" + payloads + "</manifest>"));
            return new X509Certificate2(root);
        }

        private static dynamic MonoSecurity(string type, params object[] args)
        {
            return Activator.CreateInstance(Assembly.Load("Mono.Security, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756").GetType("Mono.Security." + type), args);
        }

        private static byte[] Issue(string subject, string issuer, RSA key, RSA issuerKey)
        {
            dynamic builder = MonoSecurity("X509.X509CertificateBuilder", (byte)3);
            builder.SerialNumber = Guid.NewGuid().ToByteArray();
            builder.SubjectName = "CN=" + subject;
            builder.IssuerName = "CN=" + issuer;
            builder.NotBefore = DateTime.Now.AddDays(-1);
            builder.NotAfter = DateTime.Now.AddDays(1);
            builder.SubjectPublicKey = key;
            builder.Hash = "SHA256";
            if (subject == issuer)
            {
                dynamic authority = MonoSecurity("X509.Extensions.BasicConstraintsExtension");
                authority.CertificateAuthority = true;
                builder.Extensions.Add(authority);
            }
            return builder.Sign(issuerKey);
        }

        private static void Wait(Func<bool> condition)
        {
            for (int i = 0; i < 600 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
        }

        private string Shown(IAction show)
        {
            controller.ActionManager.Execute(show);
            Application.DoEvents();
            return string.Concat(((Control)controller.ViewController.CurrentPage).Controls.OfType<HtmlView>().Select(v => v.GetWebPageContentsForDebugging()));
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
        public void ManifestWithAnAccentedTitleIsStoredSoItsSignatureStillHolds()
        {
            Serve("tonopah/offer.xml", Signed("<manifest><scriptlet name='CloudOffer'><title>Premi\u00e8re offre</title></scriptlet></manifest>"));
            var manifest = new Manifest("o1", "offer", "1", Url + "offer.xml");
            Assert.True(manifest.Download());
            Assert.True(meldanix.helpers.externalinterfaces.CodeSigningHelper.Get.ValidateSignatureFromManifest("o1", File.ReadAllText(manifest.ManifestFileName())));
        }

        [Fact]
        public void CloudContentArrivesFromTheProgramsStart()
        {
            X509Store store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            X509Certificate2 root = ServePayloads("p" + id + "a", "p" + id + "b");
            store.Add(root);
            // The pages other tests built listen to the controller's manifest events: a fresh one, as
            // the start builds it.
            PropertyInfo tonopah = typeof(MainController).GetProperty("TonopahController");
            object before = tonopah.GetValue(controller);
            tonopah.SetValue(controller, new meldanix.controllers.tonopah.TonopahController());
            try
            {
                controller.StartDeferred();
                // After each poll the poller sleeps for the interval, which it reads in seconds.
                Assert.InRange(new TimeSpan(0, 0, AppSetting.TONOPAH_SERVER_POLL_INTERVAL.IntValue).TotalMilliseconds, 1, int.MaxValue);
                Func<meldanix.helpers.externalinterfaces.ISummarizableMessage> listed = () => MessageCollection.Instance.GetAllNewMessages(null).FirstOrDefault(m => m.Name == message);
                Func<string, bool> loaded = uuid => AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == uuid && !a.IsDynamic);
                Wait(() => listed() != null && loaded("p" + id + "a") && loaded("p" + id + "b"));
                Assert.True(loaded("p" + id + "a") && loaded("p" + id + "b"));
                Assert.Equal("Cloud message", listed().Title);
                Assert.Contains(MessageCollection.Instance.GetAllSupportMessages(null), m => m.Name == message);
                Assert.Contains("Cloud message", meldanix.models.scriptlet.customproperties.MessageSummary.SupportMessageSummary(null));
                if (controller.ViewController.MainWindow == null)
                {
                    controller.CreateUI();
                }
                string offers = Shown(new ShowOfferDisplayPage());
                Assert.Contains("First cloud offer", offers);
                Assert.Contains("Second cloud offer", offers);
                Assert.Contains("Cloud critical update", Shown(new ShowCriticalUpdatePage()));
                // Viewed once, the message is no longer new when the next run loads the link manifest
                // it kept and downloads the message again.
                listed().ClickAction.Execute();
                controller.ScriptletLoader.LoadCategoryFromDownloadedContent(meldanix.models.scriptlet.Category.Link, TonopahConstants.Get.MakeManifestFilePath("manifest-l1"), null);
                LinkMessage again = new LinkMessage(controller.ScriptletLoader.GetLoadedScriptlet(message));
                bool downloaded = false;
                again.DownloadCompleted += delegate { downloaded = true; };
                again.Download();
                Wait(() => downloaded);
                Assert.True(downloaded);
                Assert.False(again.IsNew);
            }
            finally
            {
                tonopah.SetValue(controller, before);
                store.Remove(root);
                store.Close();
            }
        }

        [Fact]
        public void GeolocationGivesTheCountryTheServiceAnswers()
        {
            // The service's answer (stubs/server/geolocation) names the country CA.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "geolocation"), Path.Combine(folder, "geolocation"));
            ManualResetEvent reloaded = new ManualResetEvent(false);
            // A scriptlet asks for the property; it has no value until the answer has come.
            Assert.Null(meldanix.models.scriptlet.customproperties.CustomPropertyHandler.HandleCustomProperty("CountryFromIP", () => reloaded.Set()));
            Assert.True(reloaded.WaitOne(20000));
            Assert.Equal("CA", meldanix.models.scriptlet.customproperties.CustomPropertyHandler.HandleCustomProperty("CountryFromIP", null));
        }

        [Fact]
        public void AddOnPayloadSignedUnderNoTrustedRootIsRefused()
        {
            ServePayloads("p" + id + "c");
            controller.AddOnDownloadManager.Download(false, true);
            Assert.True(Asked("GET /tonopah/p" + id + "c.zip"));
            // Its certificate chains to a root no store trusts: its folder (in the program's
            // Downloads folder) is removed and it is neither kept nor loaded.
            Assert.Empty(Directory.GetFiles(Application.StartupPath, "*p" + id + "*", SearchOption.AllDirectories));
            Assert.DoesNotContain(AppDomain.CurrentDomain.GetAssemblies(), a => !a.IsDynamic && a.GetName().Name == "p" + id + "c");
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
