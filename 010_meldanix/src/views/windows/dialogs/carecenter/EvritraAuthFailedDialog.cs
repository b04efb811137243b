/*
 * Shows a license-failure dialog that, during construction, reads a file of pipe-separated
 * key/value links. Its link downloads the newest license file and compares the download's MD5 hex
 * digest with the local copy. If the two differ, the download replaces the local file,
 * ShouldReAuthenticate is set and the dialog closes so the caller can retry. If they match, the
 * download link is swapped for the supported-systems link and the message changes. A WebException
 * during the download shows a message box, is logged, and leaves the dialog unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.controllers.actions.utility;
using meldanix.interfaces;
using meldanix.models.properties;

namespace meldanix.views.windows.dialogs.carecenter
{
    public partial class EvritraAuthFailedDialog : Form
    {
        #region Properties and Variables
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(EvritraAuthFailedDialog));
        private bool shouldReAuthenticate = false;
        /// <summary>
        /// Set to true only after a differing license file has been installed; callers read it once
        /// the dialog has closed.
        /// </summary>
        public bool ShouldReAuthenticate
        {
            get { return shouldReAuthenticate; }
            set { shouldReAuthenticate = value; }
        }

        /// <summary>
        /// Filled in the constructor; the click handlers look up the keys viewsystemslink and
        /// getlatestlicenselink.
        /// </summary>
        Dictionary<string, string> linksDictionary = new Dictionary<string, string>();

        #endregion
        public EvritraAuthFailedDialog()
        {
            InitializeComponent();

            string[] lines;
            string[] bits;
            // The path is relative to the current working directory. Each line is split at '|'
            // into a key and a value: "k|v" stores k → v, any later parts are ignored, and a
            // duplicate key keeps its last value. A line without '|' throws
            // IndexOutOfRangeException here.
            lines = System.IO.File.ReadAllLines(@"Configuration\evritra-latest-license.txt");
            foreach (string line in lines)
            {
                bits = line.Split('|');
                linksDictionary[bits[0]] = bits[1];
            }

            this.Text = MeldanixLocalization.GetStringPreAuth("title");
            // Stays hidden until a download turns out identical to the local license.
            viewLicensedSystemsListLink.Visible = false;

            messageLabel.Text = MeldanixLocalization.GetStringPreAuth("preauth.isunlicensed");
            connectAndGetLatestLicenseLink.Text = MeldanixLocalization.GetStringPreAuth("preauth.connectAndGetLatestLicenseLink");
            viewLicensedSystemsListLink.Text = MeldanixLocalization.GetStringPreAuth("preauth.viewLicensedSystemsListLink");
            closeButton.Text = MeldanixLocalization.GetStringPreAuth("close");

            Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            // Verify RTL
            this.RightToLeft = MeldanixLocalization.IsRTLLanguage ? RightToLeft.Yes : this.RightToLeft;
            this.RightToLeftLayout = MeldanixLocalization.IsRTLLanguage;
        }

        private void viewLicensedSystemsListLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MainController.Instance.ActionManager.Execute(new LaunchWebPage(linksDictionary["viewsystemslink"]));
        }

        private void connectAndGetLatestLicenseLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            WebClient client = new WebClient();
            try
            {
                // The download is written to a temporary name, so the existing license file stays
                // untouched until the two files have been compared.
                client.DownloadFile(linksDictionary["getlatestlicenselink"], "licenseClient-tmp.pcl2");
            }
            catch (WebException we)
            {
                MainController.Instance.ViewController.ShowMessageBox(MeldanixLocalization.GetStringPreAuth("preauth.unabletocontactserver"));
                LOG.Info("Swallowed exception: " + we);
                return;
            }

            String md5NewString = GetMD5StringFromFile("licenseClient.pcl2");
            String md5OldString = GetMD5StringFromFile("licenseClient-tmp.pcl2");

            if (!md5NewString.Equals(md5OldString))
            {
                // The old file is deleted first because File.Move throws if the destination
                // already exists.
                File.Delete("licenseClient.pcl2");
                File.Move("licenseClient-tmp.pcl2", "licenseClient.pcl2");

                this.ShouldReAuthenticate = true;
                Close();
            }
            else
            {
                viewLicensedSystemsListLink.Visible = true;
                connectAndGetLatestLicenseLink.Visible = false;
                // Reached when both digests are equal, meaning the server has nothing newer, so
                // the supported-systems route is offered instead.
                messageLabel.Text = MeldanixLocalization.GetStringPreAuth("preauth.unsupportedsystem");
            }
        }

        /// <summary>
        /// Hashes the whole file and returns 32 lowercase hex characters, two per byte (byte 0x0A
        /// becomes "0a"). FileMode.Open throws if the file does not exist.
        /// </summary>
        public string GetMD5StringFromFile(string file_name)
        {
            var fileStream = new FileStream(file_name, FileMode.Open);
            var md5 = new MD5CryptoServiceProvider();

            byte[] md5Bytes = md5.ComputeHash(fileStream);
            fileStream.Close();

            var sb = new StringBuilder();

            foreach (byte b in md5Bytes)
            {
                sb.Append(b.ToString("x2").ToLowerInvariant());
            }
            return sb.ToString();
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
