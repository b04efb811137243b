using meldanix.interfaces;
using System;
using System.Diagnostics;
using System.Threading;

using PelviMex;

using meldanix.helpers.externalinterfaces;

using meldanix.models;
using meldanix.models.alerts;
using meldanix.models.datetime;
using meldanix.models.properties;
using meldanix.models.scriptlet;

using meldanix.models.scriptlet.customproperties;
using meldanix.models.scriptlet.loader;

using meldanix.controllers;
using meldanix.controllers.actions.utility;
using meldanix.controllers.actions.tonopah;

using meldanix.views.pages;


using tonopahclient;

namespace meldanix.controllers.actions.tonopah
{
    class DownloadObserver : IDownloadObserver
    {
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(DownloadObserver));

        public DownloadObserver()
            : base()
        {
        }
        public override int handleProgress(double totalBytes, double downloadedBytes)
        {
            LOG.Debug("Manifest handleProgress: Total Bytes: " + totalBytes + ", Downloaded Bytes: " + downloadedBytes);
            return 0;
        }
    }

    class DownloadPayloadObserver : IDownloadObserver
    {
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(DownloadPayloadObserver));

        public DownloadPayloadObserver()
            : base()
        {
        }
        public override int handleProgress(double totalBytes, double downloadedBytes)
        {
            LOG.Debug("Payload handleProgress: Total Bytes: " + totalBytes + ", Downloaded Bytes: " + downloadedBytes);
            return 0;
        }
    }

    class DownloadPayload : IAction
    {
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(DownloadPayload));

        private WaitCallback wc;
        DownloadPayloadObserver m_downloadProgressObserver = new DownloadPayloadObserver();
        String m_url = "";
        String m_guid = "";
        String m_destinationFilePath = "";
        String m_remoteFileName = "";

        public DownloadPayload(String urlPayload, String appNameAsGuid, String remoteFileName)
        {
            this.m_url = urlPayload;
            this.m_guid = appNameAsGuid;
            m_remoteFileName = remoteFileName;
            BuildPayloadFilePath();

            wc = new WaitCallback(ThreadPool_DownloadPayload);
        }

        void ThreadPool_DownloadPayload(Object state)
        {
            DownloadPayload obj = (DownloadPayload)state;
            TonopahClient tc = new TonopahClient(TonopahConstants.Get.dbPath);
            LOG.Debug("Start Payload Download ");

            LOG.Debug("   Data to download: " + m_url + ", " + m_destinationFilePath + ", " + m_guid);
            Payload p = TonopahConstants.Get.FindPayload(obj.m_guid);

            asapi.DateTime nowDateTime = DateTimeUtility.ToAsapiDateTime(DateTime.Now);
            uint dlAttempts = p.downloadAttempts();
            dlAttempts++;
            p.setDownloadAttempts(dlAttempts);
            p.setLastDownloadTimestamp((uint)(nowDateTime.getUnixTimeStamp()));
            p.setStatus(PayloadStatus.DOWNLOAD_FAILED());

            if (tc.downloadFile(m_downloadProgressObserver, m_url, m_destinationFilePath))
            {
                p.setStatus(PayloadStatus.DOWNLOAD_SUCCEEDED());
                p.setLocalFilePath(m_destinationFilePath);
            }

            tc.updatePayload(p);

            if (p.status().operatorEquals(PayloadStatus.DOWNLOAD_SUCCEEDED()))
            {
                MainController.Instance.TonopahController.CriticalUpdateEvent.CallPayloadDownloadStatusUpdate(p);
            }
            LOG.Debug("Finish Payload Download ");

        }

        void IAction.Execute()
        {
            LOG.Debug("QUEUE Payload Download ");
            ThreadPool.QueueUserWorkItem(this.wc, this);
        }

        private void BuildPayloadFilePath()
        {
            String payloadPath = TonopahConstants.Get.payloadsPath;

            if (!System.IO.Directory.Exists(payloadPath))
            {
                System.IO.Directory.CreateDirectory(payloadPath);
            }

            String fileName = System.IO.Path.GetFileName(m_remoteFileName);
            String fullBase = System.IO.Path.GetFullPath(payloadPath).TrimEnd('\\');
            String fullTarget = System.IO.Path.GetFullPath(payloadPath + "\\" + fileName);
            String targetDir = System.IO.Path.GetDirectoryName(fullTarget);
            if (targetDir == null || !String.Equals(targetDir.TrimEnd('\\'), fullBase, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Payload file name does not resolve to a file in the payloads folder: " + m_remoteFileName);
            }

            payloadPath = payloadPath + "\\" + fileName;
            m_destinationFilePath = payloadPath;
        }
        #region IAction Members

        bool IAction.CacheAction()
        {
            return false;
        }

        string IAction.HeaderString
        {
            get { return "Payload Downloads"; }
        }

        bool IAction.CanExecute()
        {
            return true;
        }
        #endregion

    }

    class InstallPayload : IAction
    {
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(InstallPayload));

        bool m_bWaitForExit;
        TonopahClient m_tc;
        Payload m_payload = null;

        public InstallPayload(Payload p, bool waitforexit)
        {
            m_tc = new TonopahClient(TonopahConstants.Get.dbPath);
            this.m_bWaitForExit = waitforexit;
            this.m_payload = p;
        }

        public InstallPayload(String guid, bool waitforexit)
        {
            m_tc = new TonopahClient(TonopahConstants.Get.dbPath);
            this.m_bWaitForExit = waitforexit;
            PayloadList pl = m_tc.getPayloadByGuid(guid);
            this.m_payload = pl.get(0);
        }

        void IAction.Execute()
        {
            try
            {
                LOG.Debug("Start Payload Installation");
                Process process = new Process();
                LOG.Debug("Payload install path: " + m_payload.localFilePath());
                ProcessStartInfo startInfo = new ProcessStartInfo(m_payload.localFilePath());

                startInfo.CreateNoWindow = false;
                startInfo.UseShellExecute = true;

                process.StartInfo = startInfo;
                process.EnableRaisingEvents = true;
                process.Exited += new EventHandler(proc_Exited);
                process.Start();

                if (m_bWaitForExit)
                {
                    process.WaitForExit();
                    MainController.Instance.TonopahController.CriticalUpdateEvent.CallPayloadDownloadStatusUpdate(m_payload);
                }
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                LOG.Error("Could not start installation of downloaded product because of an error. \"" + e.Message + "\", HRESULT=" + e.ErrorCode + ", rc=" + e.NativeErrorCode);
                m_payload.setStatus(PayloadStatus.INSTALLATION_FAILED());
                m_tc.updatePayload(m_payload);
                MainController.Instance.TonopahController.CriticalUpdateEvent.CallPayloadDownloadStatusUpdate(m_payload);
            }
        }



        void proc_Exited(object sender, EventArgs e)
        {
            uint installAttempts = m_payload.installAttempts();
            installAttempts++;
            m_payload.setInstallAttempts(installAttempts);
            asapi.DateTime nowDateTime = DateTimeUtility.ToAsapiDateTime(DateTime.Now);
            m_payload.setLastInstallTimestamp((uint)(nowDateTime.getUnixTimeStamp()));
            Process proc = sender as Process;
            if (proc != null && proc.ExitCode != 0)
            {
                m_payload.setStatus(PayloadStatus.INSTALLATION_FAILED());
            }
            else
            {
                m_payload.setStatus(PayloadStatus.INSTALLATION_SUCCEEDED());
            }
            m_tc.updatePayload(m_payload);
        }

        #region IAction Members

        bool IAction.CacheAction()
        {
            return false;
        }

        string IAction.HeaderString
        {
            get { return "InstallPayload"; }
        }

        bool IAction.CanExecute()
        {
            return true;
        }
        #endregion

    }

    public class ManifestData
    {
        public bool isDirty = false;
        public string name = "";
        public string uuid = "";
        public string type = "";
        public string version = "";
        public string url = "";
        public string raw = "";
        public string theDownloadedManifest = "";
    }
}
