using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using meldanix.models.properties;
using PelviMex;
using PelviMex.Utilities.IO;
using PelviMex.View;
using Meldanix.DataStore;
using meldanix.controllers;
using meldanix.tonopah.tracking;
using meldanix.models.version;

namespace PelviMex
{
    /// <summary>
    /// The running program: its data folders, identity and state.
    /// </summary>
    public interface IApplication
    {
        String DataDirectory { get; }
        String RootDataDirectory { get; }
        String MachineGuid { get; }
        void DumpTrackingData(PelviMex.View.IUIElementInfo info, PelviMex.Actions.IAction action);
        bool IsAuthenticated { get; }
        void RelaunchAfterSilentEnumeration(String launchLocation);
        Boolean IsUpdateAvailable { get; }
    }
}
