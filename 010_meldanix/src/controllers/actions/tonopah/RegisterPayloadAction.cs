/*
 * Registers one payload with the Tonopah client when executed. The status text is mapped to a
 * PayloadStatus. A Payload is then filled from the constructor values and added through a new
 * TonopahClient opened on the configured database path.
 */
using meldanix.helpers.externalinterfaces;
using meldanix.tonopah;
using tonopahclient;

namespace meldanix.controllers.actions.tonopah
{
    class RegisterPayloadAction : IAction
    {
        private string name_;
        private string url_;
        private string hash_;
        private string title_;
        private string version_;
        private string status_;
        private bool operationIsDisplayed_;

        public RegisterPayloadAction(string name, string url, string hash, string title, string version, string status,
                                     bool operationIsDisplayed)
        {
            name_ = name;
            url_ = url;
            hash_ = hash;
            title_ = title;
            version_ = version;
            status_ = status;
            operationIsDisplayed_ = operationIsDisplayed;
        }

        #region IAction Members

        /// <summary>
        /// ConvertStatus runs first, so an unknown status throws before any client is opened or any
        /// payload is added. A null or empty hash is left unset instead of being passed on.
        /// </summary>
        public void Execute()
        {
            PayloadStatus theStatus = ConvertStatus(status_);
            Payload thePayload = new Payload(name_, theStatus);
            thePayload.setUrl(url_);
            if (!string.IsNullOrEmpty(hash_))
            {
                thePayload.setHash(hash_);
            }
            thePayload.setTitle(title_);
            thePayload.setVersion(version_);
            thePayload.setDisplayedToUser(operationIsDisplayed_);
            TonopahClient m_tonopah = new TonopahClient(TonopahConstants.Get.dbPath);

            m_tonopah.addPayload(thePayload);
        }

        /// <summary>
        /// This action is never cached.
        /// </summary>
        public bool CacheAction()
        {
            return false;
        }

        public string HeaderString
        {
            get { return "RegisterPayloadAction"; }
        }

        /// <summary>
        /// Always reports that it can execute.
        /// </summary>
        public bool CanExecute()
        {
            return true;
        }

        #endregion

        /// <summary>
        /// Exact, case-sensitive mapping. "install" maps to DOWNLOAD_SUCCEEDED and "complete" maps
        /// to INSTALLATION_SUCCEEDED. Any other value, null included, throws ApplicationException.
        /// </summary>
        private static PayloadStatus ConvertStatus(string status)
        {
            if (status == "download")
            {
                return PayloadStatus.READY_TO_BE_DOWNLOADED();
            }
            if (status == "downloading")
            {
                return PayloadStatus.DOWNLOAD_IN_PROGRESS();
            }
            if (status == "install")
            {
                return PayloadStatus.DOWNLOAD_SUCCEEDED();
            }
            if (status == "installing")
            {
                return PayloadStatus.INSTALLATION_IN_PROGRESS();
            }
            if (status == "complete")
            {
                return PayloadStatus.INSTALLATION_SUCCEEDED();
            }
            throw new System.ApplicationException("Unknown status in RegisterPayloadAction: " + status);
        }
    }
}
