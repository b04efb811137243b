/*
 * Runs the in-app update dialog: it fetches an update description from the configured URL, finds
 * the entry for the running version, and downloads either one full installer or a set of patch
 * executables into an upgrades folder under the data directory. Downloads run asynchronously
 * through WebClient. Their completion handlers check the downloaded files with
 * PassesCertificateCheck, start the installer or the first patch, and then end the process. A
 * 30-second timer watches the single installer's file size and treats a stall as lost
 * connectivity. CloseMe and Dispose both clear the update manager's IsBackgroundUpdateInProgress
 * flag.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using appupdatercommon.utilities;
using meldanix.controllers;
using meldanix.helpers.Utilities;
using meldanix.interfaces;
using meldanix.models.properties;
using meldanix.models.version;
using meldanix.views.custom.controls;
using VersionUtility = meldanix.models.version.VersionUtility;

#endregion

namespace meldanix.views.windows.dialogs
{
    public class ApplicationUpdate : Form
    {
        /// <summary>
        /// One logger shared by all instances of the dialog.
        /// </summary>
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ApplicationUpdate));
        /// <summary>
        /// Version entry whose patches are being downloaded. The multi-file completion handler
        /// marks and reads its Patches list, so it must be set before any patch download starts.
        /// </summary>
        private Application_Data m_curApplicationData;
        /// <summary>
        /// Client for the single full-installer download. CancelUpdate uses it only when
        /// multiWebClients is empty.
        /// </summary>
        private WebClient m_request;
        /// <summary>
        /// Label text saved before the download view replaces it; EnableDownloadButtons puts it
        /// back.
        /// </summary>
        string m_SaveDisplayMessage;
        /// <summary>
        /// When true, the skip button asks for confirmation before closing.
        /// </summary>
        private bool m_bShowAreYouSureMessage = false;
        /// <summary>
        /// Arms the stall check in m_timer_Tick, so the lost-connectivity box and the cancel prompt
        /// happen at most once per download.
        /// </summary>
        private bool displayTimeoutMessageOneTime = false;
        private String m_message = "";
        /// <summary>
        /// These captions are localized at construction. The constructor may replace m_upgrade and
        /// m_skip with its own non-empty button texts.
        /// </summary>
        private string m_noUpdateFound = MeldanixLocalization.GetString("no.update.found");
        private string m_upgrade = MeldanixLocalization.GetString("check.update");
        private string m_skip = MeldanixLocalization.GetString("skip");
        private string m_cancelMessage = MeldanixLocalization.GetString("cancel.update");
        private string m_checkForUpdates = MeldanixLocalization.GetString("check.update");
        private string m_updateFound = MeldanixLocalization.GetString("update.found");
        private string m_downloadFailure = MeldanixLocalization.GetString("failed.to.download");
        private string kb = MeldanixLocalization.GetString("kb");
        private string mb = MeldanixLocalization.GetString("mb");
        /// <summary>
        /// Byte counts of the installer file at the current and previous timer ticks.
        /// DownloadSingleFile seeds them with 1 and 0 before it starts the download.
        /// </summary>
        private long m_curFileSize = 0;
        private long m_prevFileSize = 0;
        /// <summary>
        /// DownloadSingleFile enables it. The stall check, a confirmed CancelUpdate and a failed
        /// certificate check switch it off.
        /// </summary>
        private System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Local path of the installer being downloaded. It is empty when the download could not be
        /// started, and then the completion handler launches nothing.
        /// </summary>
        private string m_launchFileName = "";

        private IContainer components;
        private SmartLabel displayMessage;
        private SmartButton btnCancel;
        private SmartButton btnUpdate;
        private ProgressBar downloadBar;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private DoubleBufferedFlowLayoutPanel doubleBufferedFlowLayoutPanel1;
        private Button btnCancelDownload;

        /// <summary>
        /// Clears the background-update flag even when the form is closed by some route other than
        /// CloseMe, then releases the designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            MainController.Instance.UpdateManager.IsBackgroundUpdateInProgress = false;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// okButton and cancelButton replace the localized captions only when non-empty. When
        /// bHideDefaultDialogText is true, the update check starts from the constructor, so its
        /// message boxes appear before this form is shown.
        /// </summary>
        public ApplicationUpdate(string messageToDisplay, string okButton, string cancelButton, bool areYouSureMessage, bool bHideDefaultDialogText)
        {
            InitializeComponent();

            StartPosition = FormStartPosition.CenterParent;

            // The handler is attached here, but the timer stays off until DownloadSingleFile
            // enables it.
            m_timer.Tick += new EventHandler(m_timer_Tick);
            m_timer.Interval = 30000;
            downloadBar.Visible = false;
            btnCancelDownload.Visible = false;
            m_bShowAreYouSureMessage = areYouSureMessage;
            m_message = messageToDisplay;
            if (!String.IsNullOrEmpty(okButton))
            {
                m_upgrade = okButton;
            }
            if (!String.IsNullOrEmpty(cancelButton))
            {
                m_skip = cancelButton;
            }
            // Icon extraction and localization are skipped while the form is open in the designer.
            if (!DesignMode)
            {
                Icon = System.Drawing.Icon.ExtractAssociatedIcon(System.Windows.Forms.Application.ExecutablePath);
                LocalizeText();
            }

            if (bHideDefaultDialogText)
            {
                InitiateUpgrade();
            }
        }

        /// <summary>
        /// Detects a stalled installer download by comparing the file's length with the length seen
        /// one tick, 30 seconds, earlier. For example, if the file is still 0 bytes at the first
        /// tick, that equals the seeded previous size of 0, so the lost-connectivity error is
        /// shown. The timer is switched off before CancelUpdate asks for confirmation, so answering
        /// No leaves the download running with no further stall checks.
        /// </summary>
        void m_timer_Tick(object sender, EventArgs e)
        {
            FileInfo fInfo = new FileInfo(m_launchFileName);
            m_curFileSize = fInfo.Length;
            if (m_curFileSize == m_prevFileSize && displayTimeoutMessageOneTime)
            {
                displayTimeoutMessageOneTime = false;
                var mbf = new meldanix.views.windows.messagebox.MessageBoxForm(MeldanixLocalization.GetString("check.update"), MeldanixLocalization.GetString("Lost.Connectivity"),
                    PelviMex.View.MELDANIXMessageBoxLook.ERROR, PelviMex.View.MELDANIXMessageBoxOption.OK, PelviMex.View.MELDANIXMessageBoxType.CONFIRM);
                mbf.StartPosition = FormStartPosition.CenterParent;
                mbf.ShowDialog();

                m_timer.Enabled = false;
                CancelUpdate(true);
            }

            // Saved on every tick so the next comparison uses this tick's size.
            m_prevFileSize = m_curFileSize;
        }

        /// <summary>
        /// Copies the message and captions chosen in the constructor onto the controls. It must run
        /// after InitializeComponent, which sets placeholder texts.
        /// </summary>
        private void LocalizeText()
        {
            displayMessage.Text = m_message;
            btnCancel.Text = m_skip;
            btnUpdate.Text = m_upgrade;
            Text = m_checkForUpdates;
            btnCancelDownload.Text = MeldanixLocalization.GetString("Cancel.Download");
            Icon = System.Drawing.Icon.ExtractAssociatedIcon(System.Windows.Forms.Application.ExecutablePath);
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            InitiateUpgrade();
        }

        protected virtual VersionUtility GetVersionUtility()
        {
            return new VersionUtility();
        }

        /// <summary>
        /// Set by InitiateUpgrade and cleared by the first failed completion, so only one
        /// download-failure box appears even when several patch downloads fail.
        /// </summary>
        private bool m_bDisplayMessageOneTime = false;
        ApplicationUpdateManager auManager = new ApplicationUpdateManager();
        /// <summary>
        /// Holds one client per patch. A non-empty list tells CancelUpdate to cancel these clients
        /// instead of m_request.
        /// </summary>
        private List<WebClient> multiWebClients = new List<WebClient>();

        /// <summary>
        /// Chooses what to do from the fetched XML. Null closes the dialog with no message. An
        /// empty string, unparsable XML, or no entry for the running version shows the no-update
        /// box and closes. A matched entry with a full_update_url takes the single-installer path;
        /// any other matched entry has its patches downloaded.
        /// </summary>
        private void InitiateUpgrade()
        {
            string xmlString = GetUpdateXml();
            m_bDisplayMessageOneTime = true;
            if (null == xmlString)
            {
                CloseMe();
                return;
            }
            if (0 == xmlString.Length)
            {
                var mbf = new meldanix.views.windows.messagebox.MessageBoxForm(MeldanixLocalization.GetString("check.update"), m_noUpdateFound,
                    PelviMex.View.MELDANIXMessageBoxLook.INFO, PelviMex.View.MELDANIXMessageBoxOption.OK, PelviMex.View.MELDANIXMessageBoxType.CONFIRM);
                mbf.StartPosition = FormStartPosition.CenterParent;
                mbf.ShowDialog();

                CloseMe();
                return;
            }
            if (auManager.LoadDataFromString(xmlString))
            {
                // The running version string is the key that auManager.Find matches against.
                string strVersion = VersionUtility.GetMajorMinorBuildIDRevisionNumberOnly();
                Application_Data ad = auManager.Find(strVersion);
                if (null != ad)
                {
                    // A full installer URL takes priority over the entry's patch list.
                    if (!String.IsNullOrEmpty(ad.full_update_url))
                    {
                        DownloadSingleFile(ad.full_update_url);
                        return;
                    }
                    DownloadMultiplePatches(ad);
                    return;
                }

                var mbf = new meldanix.views.windows.messagebox.MessageBoxForm(MeldanixLocalization.GetString("check.update"), m_noUpdateFound,
                    PelviMex.View.MELDANIXMessageBoxLook.INFO, PelviMex.View.MELDANIXMessageBoxOption.OK, PelviMex.View.MELDANIXMessageBoxType.CONFIRM);
                mbf.StartPosition = FormStartPosition.CenterParent;
                mbf.ShowDialog();

                CloseMe();
                return;
            }

            var mbf1 = new meldanix.views.windows.messagebox.MessageBoxForm(MeldanixLocalization.GetString("check.update"), m_noUpdateFound,
                PelviMex.View.MELDANIXMessageBoxLook.INFO, PelviMex.View.MELDANIXMessageBoxOption.OK, PelviMex.View.MELDANIXMessageBoxType.CONFIRM);
            mbf1.StartPosition = FormStartPosition.CenterParent;
            mbf1.ShowDialog();

            CloseMe();
        }
        
        /// <summary>
        /// Asks the user to confirm, switches the form to its download view with a marquee bar, and
        /// starts one asynchronous download per patch, saved as s0.exe, s1.exe and so on. Each
        /// download's index is passed as its user state, so DownloadMultipleFileCompleted can mark
        /// the right patch.
        /// </summary>
        private void DownloadMultiplePatches(Application_Data ad)
        {
            if (0 == ad.Patches.Count)
            {
                var mbf = new meldanix.views.windows.messagebox.MessageBoxForm(MeldanixLocalization.GetString("check.update"), m_noUpdateFound,
                    PelviMex.View.MELDANIXMessageBoxLook.INFO, PelviMex.View.MELDANIXMessageBoxOption.OK, PelviMex.View.MELDANIXMessageBoxType.CONFIRM);
                mbf.StartPosition = FormStartPosition.CenterParent;
                mbf.ShowDialog();

                CloseMe();
                LOG.Error("We matched a download version number, but no patches were found");
                return;
            }

            var msg = new meldanix.views.windows.messagebox.MessageBoxForm(MeldanixLocalization.GetString("check.update"), m_updateFound,
                PelviMex.View.MELDANIXMessageBoxLook.INFO, PelviMex.View.MELDANIXMessageBoxOption.OK_CANCEL, PelviMex.View.MELDANIXMessageBoxType.CONFIRM);
            msg.StartPosition = FormStartPosition.CenterParent;
            msg.ShowDialog();

            if (msg.ReturnValue == PelviMex.View.MELDANIXMessageBoxReturn.OK)
            {
                m_SaveDisplayMessage = displayMessage.Text;
                displayMessage.Text = MeldanixLocalization.GetString("Download.Now");
                downloadBar.Visible = true;
                btnCancelDownload.Visible = true;
                btnCancel.Visible = false;
                btnUpdate.Visible = false;
                downloadBar.Style = ProgressBarStyle.Marquee;

                m_curApplicationData = ad;
                // Drops clients from any earlier run so that CancelUpdate only sees this run's
                // downloads.
                multiWebClients.Clear();
                for (int i = 0; i < m_curApplicationData.Patches.Count; ++i)
                {
                    Binary_Patch patch = m_curApplicationData.Patches[i];

                    WebClient w = new WebClient();
                    w.Credentials = new NetworkCredential("anonymous", "");
                    w.DownloadFileCompleted += DownloadMultipleFileCompleted;
                    multiWebClients.Add(w);
                    // Index 0 gives s0.exe and index 2 gives s2.exe.
                    string exeName = 's' + i.ToString() + ".exe";
                    string remote_exe_path = DownloadFile(w, patch.patch_url, exeName, i);

                    // The completion handler later reads this path to build the launch arguments
                    // and to run the certificate check.
                    patch.remote_exe_path = remote_exe_path.Trim();

                    // DownloadFile returns an empty path when it could not start the download. The
                    // remaining patches are then not started, while patches already started keep
                    // running.
                    if (String.IsNullOrEmpty(patch.remote_exe_path))
                    {
                        // An error occurred somewhere.
                        return;
                    }
                }
            }
            else {
                CloseMe();
            }
        }

        /// <summary>
        /// Runs once per patch download. On a failure it offers to cancel and shows the failure box
        /// only once. On a success it marks that patch; once every patch is marked, it builds the
        /// arguments, checks all files, starts patch 0 and ends this process with exit code -1.
        /// </summary>
        void DownloadMultipleFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The file download did not complete successfully.
            if (e.Error != null && !e.Cancelled)
            {
                CancelUpdate(true);
                if (m_bDisplayMessageOneTime)
                {
                    m_bDisplayMessageOneTime = false;
                    var mbf = new meldanix.views.windows.messagebox.MessageBoxForm(MeldanixLocalization.GetString("check.update"), m_downloadFailure,
                        PelviMex.View.MELDANIXMessageBoxLook.ERROR, PelviMex.View.MELDANIXMessageBoxOption.OK, PelviMex.View.MELDANIXMessageBoxType.CONFIRM);
                    mbf.StartPosition = FormStartPosition.CenterParent;
                    mbf.ShowDialog();
                }
            }

            if (e.Error == null && !e.Cancelled)
            {
                bool bLaunch = true;
                m_curApplicationData.Patches[(int)e.UserState].downloadSuccessful = true;
                foreach (Binary_Patch patch in m_curApplicationData.Patches)
                {
                    if (!patch.downloadSuccessful)
                    {
                        bLaunch = false;
                        break;
                    }
                }
                if (bLaunch)
                {
                    // Patches after the first are passed to patch 0 as a comma-terminated list.
                    // With three patches the argument is /np= followed by the paths of s1.exe and
                    // s2.exe, each followed by a comma.
                    string args = "/np=";
                    for (int i = 1; i < m_curApplicationData.Patches.Count; ++i)
                    {
                        args += m_curApplicationData.Patches[i].remote_exe_path + ",";
                    }

                    // If any file fails, PassesCertificateCheck has already shown the error and
                    // closed the dialog, so nothing is launched.
                    if (!PassesCertificateCheck(m_curApplicationData.Patches.ConvertAll(patch => patch.remote_exe_path)))
                    {
                        return;
                    }
                    Process.Start(m_curApplicationData.Patches[0].remote_exe_path, args);
                    Thread.Sleep(200);
                    Environment.Exit(-1);
                }
            }
        }

        /// <summary>
        /// Shows the update-found box with an extra privacy-policy link. On OK it switches to the
        /// download view, seeds the stall check and starts downloading the installer to setup.exe;
        /// otherwise it closes the dialog.
        /// </summary>
        private void DownloadSingleFile(string fileURL)
        {
            var msg = new meldanix.views.windows.messagebox.MessageBoxForm(
                MeldanixLocalization.GetString("check.update"),
                m_updateFound,
                PelviMex.View.MELDANIXMessageBoxLook.INFO,
                PelviMex.View.MELDANIXMessageBoxOption.OK_CANCEL, PelviMex.View.MELDANIXMessageBoxType.CONFIRM);
            msg.StartPosition = FormStartPosition.CenterParent;

            var label = new SmartLinkLabel();
            label.Text = MeldanixLocalization.GetString("Application.Update.Privacy.Policy");
            label.AutoSize = true;
            label.Dock = DockStyle.Left;
            label.Click += privacy_Click;
            // Using RowCount as the row index places the link below the box's existing rows.
            msg.Table.Controls.Add(label, 0, msg.Table.RowCount);
            msg.ShowDialog();

            if (msg.ReturnValue == PelviMex.View.MELDANIXMessageBoxReturn.OK)
            {
                m_SaveDisplayMessage = displayMessage.Text;
                displayMessage.Text = MeldanixLocalization.GetString("Download.Now");
                downloadBar.Visible = true;
                btnCancelDownload.Visible = true;
                btnCancel.Visible = false;
                btnUpdate.Visible = false;
                m_launchFileName = "";
                m_request = new WebClient();
                m_request.Credentials = new NetworkCredential("anonymous", "");
                m_request.DownloadFileCompleted += DownloadSingleFileCompleted;
                m_request.DownloadProgressChanged += m_request_DownloadProgressChanged;
                // Seeding 1 and 0 makes the two values differ, so the first tick compares the real
                // file size with 0.
                m_curFileSize = 1;
                m_prevFileSize = 0;
                m_timer.Enabled = true;
                displayTimeoutMessageOneTime = true;
                // m_request must be created before this call, because this DownloadFile overload
                // starts the transfer on it.
                m_launchFileName = DownloadFile(fileURL, "");
            }
            else
            {
                CloseMe();
            }
        }

        /// <summary>
        /// Opens the configured privacy-policy URL by running a launch-web-page action through the
        /// action manager.
        /// </summary>
        private void privacy_Click(Object sender, EventArgs e)
        {
            var action = MainController.Instance.ViewController.ActionFactory.CreateLaunchWebPage(AppSetting.CUI_PRIVACY_POLICY_URL.StringValue);
            MainController.Instance.ActionManager.Execute(action);
        }

        /// <summary>
        /// Only the single-installer download is wired to this handler; the patch path uses a
        /// marquee bar instead. ProgressPercentage runs from 0 to 100, which matches the bar's
        /// default range.
        /// </summary>
        private void m_request_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            string bytesReceived = FormatStringWithSize(e.BytesReceived);
            string TotalBytesToReceive = FormatStringWithSize(e.TotalBytesToReceive);
            displayMessage.Text = MeldanixLocalization.GetString("Download.Now") + "    " + bytesReceived + " / " + TotalBytesToReceive;
            downloadBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Converts a byte count to megabytes by dividing by 1,000,000 and formats it with one
        /// decimal, then a space and the unit. For example, 2,500,000 bytes gives 2.5 followed by
        /// the mb text. Only a count of zero or less takes the kb unit, and it still shows the
        /// megabyte figure.
        /// </summary>
        private String FormatStringWithSize(long p)
        {
            String bytes_1 = "0";
            double l = Convert.ToDouble(p) / 1000000;
            bytes_1 = String.Format("{0:F1} ", l);
            if (l > 0)
            {
                bytes_1 += mb;
            }
            else
            {
                bytes_1 += kb;
            }
            return bytes_1;
        }

        #region Helper methods

        /// <summary>
        /// Error callback for fetching the update XML. It logs the exception at info level and
        /// shows the connection-error box, but does not close the dialog itself.
        /// </summary>
        private void OnDownloadException(Exception e)
        {
            LOG.Info("Swallowed exception: " + e); 
            var mbf = new meldanix.views.windows.messagebox.MessageBoxForm(MeldanixLocalization.GetString("check.update"), MeldanixLocalization.GetString("display.connection.error"),
                                                                      PelviMex.View.MELDANIXMessageBoxLook.ERROR, PelviMex.View.MELDANIXMessageBoxOption.OK, PelviMex.View.MELDANIXMessageBoxType.CONFIRM);
            mbf.StartPosition = FormStartPosition.CenterParent;
            mbf.ShowDialog();
        }

        /// <summary>
        /// Response callback passed to DownloadUtility.Download. It reads the whole body with the
        /// system default encoding and trims it. A read error shows the connection-error box and
        /// returns an empty string, which InitiateUpgrade treats as no update found.
        /// </summary>
        private string GetUpdateXml(HttpWebResponse response)
        {
            Stream responseStream = null;
            try
            {
                responseStream = response.GetResponseStream();

                using (StreamReader sr = new StreamReader(responseStream, Encoding.Default))
                {
                    return sr.ReadToEnd().Trim();
                }
            }
            catch (Exception e)
            {
                OnDownloadException(e);
            }
            finally
            {
                // Closing in finally releases the stream on both the return path and the error
                // path.
                if (null != responseStream)
                {
                    responseStream.Close(); 
                }
            }
            return "";
        }

        /// <summary>
        /// Returns an empty string when no upgrade URL is configured, which leads to the no-update
        /// box. Otherwise it shows the wait cursor while the download utility fetches the URL,
        /// passing the overload above as the response callback and OnDownloadException as the error
        /// callback.
        /// </summary>
        private string GetUpdateXml()
        {
            string updateUrl = AppSetting.APPLICATION_UPGRADE_URL.StringValue;
            if (String.IsNullOrEmpty(updateUrl))
            {
                return ""; 
            }

            Cursor.Current = Cursors.WaitCursor;
            string strXml = MainController.Instance.DownloadUtility.Download(updateUrl, GetUpdateXml, OnDownloadException, false);
            Cursor.Current = Cursors.Default;

            return strXml; 
        }

        private void LaunchFile(string path)
        {
            Process.Start(path);
        }


        private string DownloadFile(WebClient req, string fileURL, string exeName, int token)
        {
            String exePath = MainController.Instance.Core.Application.DataDirectory;
            exePath += "upgrades";
            if (!Directory.Exists(exePath))
            {
                Directory.CreateDirectory(exePath);
            }

            if (String.IsNullOrEmpty(exeName))
            {
                exePath += "\\setup.exe";
            }
            else
            {
                exePath += "\\" + exeName;
            }

            try
            {
                Uri fileUri = new Uri(fileURL);
                // Returns at once; completion is reported through the client's
                // DownloadFileCompleted handler.
                req.DownloadFileAsync(fileUri, exePath, token);
            }
            catch (Exception ex)
            {
                LOG.Info("Swallowed exception: " + ex);
                exePath = "";
                var mbf = new meldanix.views.windows.messagebox.MessageBoxForm(MeldanixLocalization.GetString("check.update"), m_downloadFailure,
                    PelviMex.View.MELDANIXMessageBoxLook.ERROR, PelviMex.View.MELDANIXMessageBoxOption.OK, PelviMex.View.MELDANIXMessageBoxType.CONFIRM);
                mbf.StartPosition = FormStartPosition.CenterParent;
                mbf.ShowDialog();
            }

            return exePath;
        }

        /// <summary>
        /// Uses the same path rules as the overload above, but downloads on m_request with no user
        /// state. A start failure is only logged and yields an empty path; no box is shown here.
        /// </summary>
        private string DownloadFile(string fileURL, string exeName)
        {
            String exePath = MainController.Instance.Core.Application.DataDirectory;
            exePath += "upgrades";
            if (!Directory.Exists(exePath))
            {
                Directory.CreateDirectory(exePath);
            }

            if (String.IsNullOrEmpty(exeName))
            {
                exePath += "\\setup.exe";
            }
            else
            {
                exePath += "\\" + exeName;
            }

            try
            {
                Uri fileUri = new Uri(fileURL);
                m_request.DownloadFileAsync(fileUri, exePath);
            }
            catch (Exception ex)
            {
                LOG.Info("Swallowed exception: " + ex);
                exePath = "";
            }

            return exePath;
        }

        /// <summary>
        /// Launches the installer only when a path was recorded, the download was neither cancelled
        /// nor failed, and the certificate check passes. It then sets DialogResult to OK and ends
        /// the process with exit code -1.
        /// </summary>
        private void DownloadSingleFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The file download did not complete successfully.
            if (e.Error != null && !e.Cancelled)
            {
                CancelUpdate(true);
                if (m_bDisplayMessageOneTime)
                {
                    m_bDisplayMessageOneTime = false;
                    var mbf = new meldanix.views.windows.messagebox.MessageBoxForm(MeldanixLocalization.GetString("check.update"), m_downloadFailure,
                        PelviMex.View.MELDANIXMessageBoxLook.ERROR, PelviMex.View.MELDANIXMessageBoxOption.OK, PelviMex.View.MELDANIXMessageBoxType.CONFIRM);
                    mbf.StartPosition = FormStartPosition.CenterParent;
                    mbf.ShowDialog();
                }
            }

            // A cancelled download arrives here with Cancelled set, so it neither reports a
            // failure nor launches anything.
            if ((!String.IsNullOrEmpty(m_launchFileName)) && (!e.Cancelled) && (e.Error == null))
            {
                if (!PassesCertificateCheck(new List<string> { m_launchFileName }))
                {
                    return;
                }
                LaunchFile(m_launchFileName);
                Thread.Sleep(200);
                DialogResult = DialogResult.OK;
                Environment.Exit(-1);
            }
        }

        #endregion

        #region Button event handling

        /// <summary>
        /// When the constructor asked for confirmation, the Yes/No box must be answered Yes before
        /// the dialog closes; any other answer keeps it open.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (m_bShowAreYouSureMessage)
            {
                var msg = new meldanix.views.windows.messagebox.MessageBoxForm(m_checkForUpdates, m_cancelMessage, 
                    PelviMex.View.MELDANIXMessageBoxLook.QUESTION, PelviMex.View.MELDANIXMessageBoxOption.YES_NO, PelviMex.View.MELDANIXMessageBoxType.CONFIRM);
                msg.StartPosition = FormStartPosition.CenterParent;
                msg.ShowDialog();

                if (msg.ReturnValue == PelviMex.View.MELDANIXMessageBoxReturn.YES)
                {
                    CloseMe();
                }
            }
            else
            {
                CloseMe();
            }
        }

        /// <summary>
        /// A downloaded update is run only when each of its files carries a code-signing certificate
        /// that chains to a trusted root; else the download failure is shown and the dialog closes.
        /// </summary>
        private bool PassesCertificateCheck(List<string> paths)
        {
            // The client is built on the database path from TonopahConstants. TrueForAll checks
            // each path with client.check and stops at the first false.
            tonopahclient.TonopahClient client = new tonopahclient.TonopahClient(meldanix.controllers.actions.tonopah.TonopahConstants.Get.dbPath);
            if (paths.TrueForAll(path => client.check(path)))
            {
                return true;
            }
            // On failure the stall timer is switched off, the failure box is shown and the dialog
            // closes. Returning false tells the caller to launch nothing.
            LOG.Error("The update failed the certificate check: " + String.Join(", ", paths));
            m_timer.Enabled = false;
            var mbf = new meldanix.views.windows.messagebox.MessageBoxForm(MeldanixLocalization.GetString("check.update"), m_downloadFailure,
                PelviMex.View.MELDANIXMessageBoxLook.ERROR, PelviMex.View.MELDANIXMessageBoxOption.OK, PelviMex.View.MELDANIXMessageBoxType.CONFIRM);
            mbf.StartPosition = FormStartPosition.CenterParent;
            mbf.ShowDialog();
            CloseMe();
            return false;
        }

        /// <summary>
        /// Clears the background-update flag and closes the form with DialogResult.Cancel.
        /// </summary>
        private void CloseMe()
        {
            MainController.Instance.UpdateManager.IsBackgroundUpdateInProgress = false;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnCancelDownload_Click(object sender, EventArgs e)
        {
            CancelUpdate(true);
        }
        /// <summary>
        /// Asks for confirmation, and only Yes stops the timer, cancels whichever downloads are
        /// still busy and closes the dialog. An empty multiWebClients list means the
        /// single-installer path, so m_request is cancelled; any exception there, such as m_request
        /// not yet created, is logged and ignored.
        /// </summary>
        private void CancelUpdate(bool showUIElements)
        {
            var msg = new meldanix.views.windows.messagebox.MessageBoxForm(MeldanixLocalization.GetString("check.update"), MeldanixLocalization.GetString("are.you.sure"),
                PelviMex.View.MELDANIXMessageBoxLook.QUESTION, PelviMex.View.MELDANIXMessageBoxOption.YES_NO, PelviMex.View.MELDANIXMessageBoxType.CONFIRM);
            msg.StartPosition = FormStartPosition.CenterParent;
            msg.ShowDialog();

            if ( msg.ReturnValue == PelviMex.View.MELDANIXMessageBoxReturn.YES )
            {
                m_timer.Enabled = false;
                if (multiWebClients.Count == 0)
                {
                    try
                    {
                        if (m_request.IsBusy)
                        {
                            // A cancelled transfer still raises its completion event, with
                            // Cancelled set, and both completion handlers then do nothing.
                            m_request.CancelAsync();
                        }
                    }
                    catch (Exception e)
                    {
                        LOG.Info("Swallowed exception: " + e);
                    }
                }
                else
                {
                    foreach (WebClient w in multiWebClients)
                    {
                        if (w.IsBusy)
                        {
                            w.CancelAsync();
                        }
                    }
                }
                
                CloseMe();
            }
        }

        /// <summary>
        /// Restores the pre-download view: the skip and update buttons come back, the bar and
        /// cancel-download button are hidden, and the saved message is put back.
        /// </summary>
        private void EnableDownloadButtons()
        {
            btnCancel.Visible = true;
            btnUpdate.Visible = true;
            downloadBar.Visible = false;
            btnCancelDownload.Visible = false;
            displayMessage.Text = m_SaveDisplayMessage;
        }

        #endregion

        /// <summary>
        /// Designer layout: a one-column table with the message in row 0, the progress bar in a
        /// fixed 30-pixel row 1 and the button panel in row 2. The button panel flows right to
        /// left, so btnCancel sits rightmost, then btnUpdate, then btnCancelDownload.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            doubleBufferedTableLayoutPanel1 = new DoubleBufferedTableLayoutPanel(components);
            displayMessage = new SmartLabel();
            downloadBar = new ProgressBar();
            doubleBufferedFlowLayoutPanel1 = new DoubleBufferedFlowLayoutPanel(components);
            btnCancel = new SmartButton();
            btnUpdate = new SmartButton();
            btnCancelDownload = new Button();
            doubleBufferedTableLayoutPanel1.SuspendLayout();
            doubleBufferedFlowLayoutPanel1.SuspendLayout();
            SuspendLayout();

            // doubleBufferedTableLayoutPanel1
            doubleBufferedTableLayoutPanel1.AutoSize = true;
            doubleBufferedTableLayoutPanel1.ColumnCount = 1;
            doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            doubleBufferedTableLayoutPanel1.Controls.Add(displayMessage, 0, 0);
            doubleBufferedTableLayoutPanel1.Controls.Add(downloadBar, 0, 1);
            doubleBufferedTableLayoutPanel1.Controls.Add(doubleBufferedFlowLayoutPanel1, 0, 2);
            doubleBufferedTableLayoutPanel1.Dock = DockStyle.Fill;
            doubleBufferedTableLayoutPanel1.Location = new Point(0, 0);
            doubleBufferedTableLayoutPanel1.Margin = new Padding(5);
            doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            doubleBufferedTableLayoutPanel1.Padding = new Padding(10);
            doubleBufferedTableLayoutPanel1.RowCount = 5;
            doubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle());
            doubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            doubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle());
            doubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle());
            doubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle());
            doubleBufferedTableLayoutPanel1.Size = new Size(455, 147);
            doubleBufferedTableLayoutPanel1.TabIndex = 4;

            // displayMessage
            displayMessage.ApplyDialogStyle = true;
            displayMessage.AutoSize = true;
            displayMessage.Dock = DockStyle.Fill;
            displayMessage.Location = new Point(13, 10);
            displayMessage.Name = "displayMessage";
            displayMessage.Padding = new Padding(5, 10, 0, 10);
            displayMessage.Size = new Size(429, 33);
            displayMessage.TabIndex = 0;
            displayMessage.Text = "smartLabel1";
            displayMessage.UseMnemonic = false;

            // downloadBar
            downloadBar.Dock = DockStyle.Fill;
            downloadBar.Location = new Point(13, 46);
            downloadBar.Name = "downloadBar";
            downloadBar.Size = new Size(429, 24);
            downloadBar.TabIndex = 3;

            // doubleBufferedFlowLayoutPanel1
            doubleBufferedFlowLayoutPanel1.AutoSize = true;
            doubleBufferedFlowLayoutPanel1.Controls.Add(btnCancel);
            doubleBufferedFlowLayoutPanel1.Controls.Add(btnUpdate);
            doubleBufferedFlowLayoutPanel1.Controls.Add(btnCancelDownload);
            doubleBufferedFlowLayoutPanel1.Dock = DockStyle.Fill;
            doubleBufferedFlowLayoutPanel1.FlowDirection = FlowDirection.RightToLeft;
            doubleBufferedFlowLayoutPanel1.Location = new Point(13, 76);
            doubleBufferedFlowLayoutPanel1.Name = "doubleBufferedFlowLayoutPanel1";
            doubleBufferedFlowLayoutPanel1.Padding = new Padding(0, 7, 0, 7);
            doubleBufferedFlowLayoutPanel1.Size = new Size(429, 43);
            doubleBufferedFlowLayoutPanel1.TabIndex = 4;

            // btnCancel
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.ApplyDialogStyle = true;
            btnCancel.AutoSize = true;
            btnCancel.Location = new Point(351, 10);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "cancel";
            btnCancel.ToolTipText = "";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);

            // btnUpdate
            btnUpdate.ApplyDialogStyle = true;
            btnUpdate.AutoSize = true;
            btnUpdate.Location = new Point(270, 10);
            btnUpdate.Name = "btnUpdate";
            btnUpdate.Size = new Size(75, 23);
            btnUpdate.TabIndex = 2;
            btnUpdate.Text = "update";
            btnUpdate.ToolTipText = "";
            btnUpdate.UseVisualStyleBackColor = true;
            btnUpdate.Click += new EventHandler(btnUpdate_Click);

            // btnCancelDownload
            btnCancelDownload.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            btnCancelDownload.AutoSize = true;
            btnCancelDownload.Location = new Point(96, 10);
            btnCancelDownload.Name = "btnCancelDownload";
            btnCancelDownload.Size = new Size(168, 23);
            btnCancelDownload.TabIndex = 5;
            btnCancelDownload.Text = "button1";
            btnCancelDownload.UseVisualStyleBackColor = true;
            btnCancelDownload.Click += new EventHandler(btnCancelDownload_Click);

            // ApplicationUpdate
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(455, 147);
            Controls.Add(doubleBufferedTableLayoutPanel1);
            Name = "ApplicationUpdate";
            StartPosition = FormStartPosition.CenterParent;
            Text = "ApplicationUpdate";
            doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            doubleBufferedTableLayoutPanel1.PerformLayout();
            doubleBufferedFlowLayoutPanel1.ResumeLayout(false);
            doubleBufferedFlowLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
