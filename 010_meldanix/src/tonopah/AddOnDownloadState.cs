/*
 * Enumerates the four states that an add-on download can report.
 */
using asapi;
using Ionic.Zip;
using log4net;
using meldanix.views;
using System.Timers;
using System.Windows.Forms;

namespace meldanix.tonopah {
    public enum AddOnDownloadState
    {
        Initializing, Downloading, Failure, Ready
    }
}
