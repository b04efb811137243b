/*
 * Answers an add-on installer's questions about a payload. It checks whether the payload's DLL is
 * already in the code folder, whether its API version suits this core, and whether its download
 * host shares the master URL's domain. It also unpacks the downloaded archive.
 */
using System;
using System.IO;
using meldanix.controllers;
using meldanix.models.version;
using meldanix.utility;
using tonopahclient;

namespace meldanix.tonopah {
    internal class AddOnAssistant : IAddOnAssistant {
        private readonly string _codeDirectory;

        public AddOnAssistant(string codeDirectory) {
            _codeDirectory = codeDirectory;
        }

        public override bool isAlreadyDownloaded(AddOnPayload payload) {
            bool exists = File.Exists(_codeDirectory + "\\" + payload.uuid() + ".dll");
            Log.Debug("AddOn(" + payload.uuid() + ") " + (exists ? "EXISTS" : "does NOT exist"));
            return exists;
        }

        public override bool isApiCompatible(AddOnPayload payload) {
            // Only the first two numbers count: "3.1.7" checks major 3 and minor 1, while "3" or
            // "x.1" is rejected.
            string[] split = payload.api().Split(".".ToCharArray());
            if (split.Length < 2) {
                return false;
            }

            int major;
            if (!int.TryParse(split[0], out major)) {
                return false;
            }

            int minor;
            if (!int.TryParse(split[1], out minor)) {
                return false;
            }


            return MainController.Instance.Core.IsCompatiableWithVersion(major, minor);
        }

        public override bool unzip(string filename, string destinationDirectory) {
            try {
                return FileSystemHelper.Unzip(filename, destinationDirectory, true);
            } catch (Exception exception) {
                Log.Debug("Failed to unzip addon from(" + filename + ") to (" + destinationDirectory + "): " + exception);
            }
            // Reached only if the direct unzip threw. A uniquely named copy such as
            // addon.zip.<guid>.zip is tried once; a plain false from the first attempt returns
            // without this retry.
            string tempfile = filename + "." + Guid.NewGuid() + ".zip";
            try {
                File.Copy(filename, tempfile);
                return FileSystemHelper.Unzip(tempfile, destinationDirectory, true);
            } catch (Exception exception) {
                Log.Error("STILL Failed to unzip addon from(" + tempfile + ") to(" + destinationDirectory + "): " + exception);
                return false;
            }
        }

        public override bool isUrlAcceptable(string masterUrl, AddOnPayload payload) {
            // The Uri constructor throws on a malformed URL; hosts are lower-cased so the
            // comparison ignores case.
            string[] masterHostSplit = GetHostSplitAndReversed(new Uri(masterUrl).Host.ToLower());
            string[] payloadHostSplit = GetHostSplitAndReversed(new Uri(payload.url()).Host.ToLower());
            // Only the last two labels must match: updates.example.com and cdn.example.com pass,
            // example.org fails, and a single-label host such as localhost fails here.
            if (masterHostSplit.Length < 2 || payloadHostSplit.Length < 2) {
                return false;
            }
            if (masterHostSplit[0] != payloadHostSplit[0]) { //.com
                return false;
            }
            if (masterHostSplit[1] != payloadHostSplit[1]) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reverses the dot-separated labels, e.g. a.b.com gives com, b, a, so index 0 is the
        /// top-level label.
        /// </summary>
        private static string[] GetHostSplitAndReversed(string host) {
            string[] split = host.Split(".".ToCharArray());
            string[] hostSplit = new string[split.Length];

            for (int i = 0; i < split.Length; i++) {
                hostSplit[split.Length - 1 - i] = split[i];
            }

            return hostSplit;
        }

        private static readonly interfaces.MeldanixLog Log = interfaces.MeldanixLog.GetLogger(typeof (AddOnAssistant));
    }
}
