/*
 * Describes one patch by version and download URL, plus a download-success flag and remote
 * executable path marked NonSerialized.
 */
using System;
using LOG = meldanix.interfaces.MeldanixLog;

namespace meldanix.helpers.Utilities
{
    public class Binary_Patch
    {

        [NonSerialized]
        public bool downloadSuccessful = false;

        public string patch_version = "";
        public string patch_url = "";

        [NonSerialized]
        public String remote_exe_path = "";
    }
}
