using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Xml.Serialization;

using meldanix.interfaces;
using meldanix.models.sysinfo;
using meldanix.models.properties;
using meldanix.controllers.actions.utility;

using asapi;

using appupdatercommon.utilities;
using tonopahclient;

namespace meldanix.controllers.actions.pagenav
{
    /// <summary>
    /// When this is executed, it will determine the device based on asapi.Device.Guid.
    /// It will then attempt to find an RMA Page providing that exists.  It will then attempt to display that page
    /// to a user as a content rendered HtmlPage.
    /// </summary>
    public class ShowRMAAction : BasicPageAction
    {
        #region Static Constructors
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ShowRMAAction));
        private string xmlData_;

        #endregion

        #region Constructors
        /// <summary>
        /// Builds the RMA XML for a device that failed a test. The XML is later URL-encoded into
        /// the POST body.
        /// </summary>
        public ShowRMAAction(Device device, Test test, TestResult result)
        {
            LOG.Debug("RMA Tip running RMA Action.");
            RMAUtility utility = new RMAUtility();
            String myXml = utility.getRMATipXml(test, result, device, FilterDirectory);
            this.XmlData = myXml;
        }

        /// <summary>
        /// A null device is logged and leaves XmlData empty instead of throwing. The action can
        /// then still execute, but it posts an empty system-data field.
        /// </summary>
        public ShowRMAAction(Device deviceToRma, string scriptletName)
        {
            if (deviceToRma != null)
            {
                LOG.Debug("Scriptlet running RMA Action: " + scriptletName + ", " + deviceToRma.name());
                RMAUtility utility = new RMAUtility();
                // Scriptlet-triggered requests are always reported as a failed result.
                String myXml = utility.getRMATipXml(scriptletName, TestResult.FAIL(), deviceToRma, FilterDirectory);
                this.XmlData = myXml;
            }
            else
            {
                LOG.Error("ShowRMAAction failed because of a null battery device.");
                XmlData = "";
            }
        }

        /// <summary>
        /// Resolves the device by GUID. An unknown GUID reaches the null branch of the constructor
        /// above.
        /// </summary>
        public ShowRMAAction(string hardwareGuid, string scriptletName)
            : this(asapicsharp.deviceByGuid(hardwareGuid), scriptletName)
        {
        }

        #endregion

        #region Private Properties

        private string XmlData {
            get
            {
                return xmlData_;
            }
            set
            {
                // Logs the full XML payload at debug level every time it is assigned.
                LOG.Debug("Setting the sysinfo XML to: \n" + value);
                xmlData_ = value;
            }
        }
        private string RmaUrl
        {
            get
            {
                return AppSetting.RMA_UPLOAD_URL.StringValue;
            }
        }

        private string FilterDirectory
        {

            get
            {
                return "Configuration";
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Converts the current xml req document into binary
        /// </summary>
        /// <returns>Binary form of the current xml doc</returns>
        private byte[] XmlAsPostData()
        {
            string urlEncodedFieldName = System.Web.HttpUtility.UrlEncode("rma[rma_system_data]");
            string urlEncodedValue = System.Web.HttpUtility.UrlEncode(XmlData);

            string urlEncodedFieldNameCC = System.Web.HttpUtility.UrlEncode("country_code");
            //use the ISO country code format since this is the supported one by the RMA backend
            string settingsCC = MainController.Instance.Core.SystemInformation.GetCustomProperty("SettingsCountryCode", null, false);
            // The setting is parsed as a numeric region ID. A missing, non-numeric or unknown value
            // leaves the country code empty so the form is still posted.
            string twoLetterISOCode = "";
            int settingsCCId;
            if (int.TryParse(settingsCC, out settingsCCId))
            {
                try
                {
                    System.Globalization.RegionInfo settingsCCRegionInfo = new System.Globalization.RegionInfo(settingsCCId);
                    twoLetterISOCode = settingsCCRegionInfo.TwoLetterISORegionName;
                }
                catch (ArgumentException e)
                {
                    LOG.Info("Unknown country code setting: " + e);
                }
            }
            System.Text.ASCIIEncoding pe = new System.Text.ASCIIEncoding();

            // The country code is appended without URL encoding. Two-letter ISO codes are plain
            // ASCII letters, so encoding is not needed.
            string postData = urlEncodedFieldName + "=" + urlEncodedValue + "&" + urlEncodedFieldNameCC + "=" + twoLetterISOCode;
            return pe.GetBytes(postData);
        }

        /// <summary>
        /// Method for creating the HTTP-POST header string
        /// </summary>
        /// <returns>N/A</returns>
        private string AdditionalHeaders()
        {
            return "Content-Type: application/x-www-form-urlencoded";
        }

        /// <summary>
        /// Checks run in order: connectivity, then the user's privacy choice, then the UUID lookup.
        /// Each failed check returns silently except the first, which shows a message box.
        /// </summary>
        public override void Execute()
        {
            LOG.Debug("Running the CollectCustomerDataForRMARequest dialog box.");
            
            //first check the internet connection
            if (!IsConnectedToInternet())
            {
                //this points to the standard internet connection required message
                MainController.Instance.ViewController.ShowMessageBox(MeldanixLocalization.GetString("rma.internet.connection.required"), MeldanixLocalization.GetString("Network.title"));
                return;
            }
            //take into consideration the user might not want to launch the webpage
            if (!(new DefaultLaunchWebpagePrivacyHandler()).ShouldLaunchWebpage()){
                return;
            }

            //check the UUID to URL hastable and launch the url if a UUID is matched
            var urlFromUuid = AppSetting.BATTERY_UPDATE_URL.StringValue;
            // With no UUID mapping, the RMA form is posted inside a modal embedded browser.
            // Otherwise the configured URL is opened through the proxy scheme.
            if (String.IsNullOrEmpty( MainController.Instance.Tonopah.UuidToUrl (urlFromUuid).url))
            {
                var ccPage = new meldanix.views.windows.dialogs.CollectCustomerDataForRMARequest();

                ccPage.RMABrowser.Navigated += new WebBrowserNavigatedEventHandler(RMABrowser_Navigated);
                ccPage.RMABrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(RMABrowser_DocumentCompleted);
                ccPage.RMABrowser.ProgressChanged += new WebBrowserProgressChangedEventHandler(RMABrowser_ProgressChanged);

                ((meldanix.views.custom.controls.IWebBrowserCore)ccPage.RMABrowser).Navigate(new Uri(RmaUrl), "", XmlAsPostData(), AdditionalHeaders());

                // Blocks until the user closes the RMA dialog.
                ccPage.ShowDialog();
            }
            else
            {
                //launch the RMA page using the proxy mechanism
                MainController.Instance.ActionManager
                                        .Execute(MainController.Instance.ViewController.ActionFactory.CreateLaunchWebPage("proxy://" + urlFromUuid));
            }
        }

        //Helper function: checks if the pc has an active internet connection
        private bool IsConnectedToInternet()
        {             
            var urlIsConnected = AppSetting.URL_CHECK_INTERNET_IS_CONNECTED.StringValue;
            // Download errors are logged and swallowed, so any failure reads as an empty result
            // and therefore as offline.
            var resultContents = MainController.Instance.DownloadUtility.DownloadText(urlIsConnected, delegate(Exception e)
            {
                LOG.Info("Swallowed exception: " + e);
                return;
            });

            if (String.IsNullOrEmpty(resultContents))
            {
                return false;
            }
            return true;
        }

        void RMABrowser_ProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
        {
            long current = e.CurrentProgress;

            long max = e.MaximumProgress;
        }

        void RMABrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
        }

        void RMABrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {            
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets whether this action will be recorded in history.
        /// </summary>
        public override bool RecordInHistory
        {
            get { return false; }
        }

        /// <summary>
        /// The url to show
        /// </summary>
        public override String HeaderString
        {
            get { return "RMA"; }
        }
        #endregion

    }
}
