/*
 * Declares the connection states used by the toolbox remote helpers, keeping a failed connection
 * apart from no internet, an unknown result and an opted-out state.
 */
using System.Security.Cryptography;
using log4net;
using Ionic.Zip;
using meldanix.models;
using meldanix.models.json;
using PelviMex;
using PelviMex.AddOn;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using meldanix.helpers.Utilities;
using meldanix.apps.MELDANIXClient.Models;
using PelviMex.AddOn.DetectionRule;
using meldanix.models.initialization;
using asapi;
using meldanix.WebHelper;
using PelviMex.Utilities;
using PelviMex.DiagDevice;
using meldanix.models.engine;
using meldanix.models.launchpoint;
using meldanix.models.downloadfile;
using PelviMex.Actions;
using meldanix.controllers;
using meldanix.models.device;
using meldanix.models.properties;
using resx = meldanix.models.properties.PropertyResources;
using meldanix.models.nessus;
using meldanix.models.tonopah;
using meldanix.views;
using meldanix.models.simplerequest;
using meldanix.models.eventdatastore;
using meldanix.controllers.commandline;
using PelviMex.Models;
using meldanix.models.profiler;
using appupdatercommon.sytanix.messages;
using meldanix.controllers.actions.utility;
using meldanix.helpers.backup;
using appupdatercommon.utilities.encryption;
using System.Security.Principal;
using Microsoft.Win32;
using libAsapiCSharp;
using PelviMex.View;

namespace meldanix.helpers.toolboxremote
{
    /// <summary>
    /// No explicit values are given, so the members number 0 to 4 in order; Connected is 0, which
    /// is what an unassigned field reads as, and reordering changes every number.
    /// </summary>
    public enum TbrConnectionStatus
    {
        Connected,
        NotConnected,
        NoInternet,
        Unknown,
        InternetOptOut // no attempt, not optin
    }
}
