/*
 * Declares delegates for enumeration progress and test state changes. It also declares an internal
 * interface that routes the enumeration manager's file checks, file writes and copies, install
 * mode lookup, script appender content and page style through one provider that can be swapped.
 */
using System.Runtime.InteropServices.ComTypes;
using asapi;
using Microsoft.Win32;
using PelviMex;
using PelviMex.AddOn;
using PelviMex.Utilities;
using meldanix.controllers;
using meldanix.helpers.Utilities;
using meldanix.interfaces;
using meldanix.models;
using meldanix.models.device;
using meldanix.models.eventdatastore;
using meldanix.models.externalhelp;
using meldanix.models.initialization;
using System.Runtime.InteropServices.ComTypes;
using PelviMex.AddOn;
using PelviMex.Utilities;
using appupdatercommon.CoreLanguage.Collections.Generic;
using appupdatercommon.CoreLanguage;
using meldanix.controllers;
using meldanix.helpers.Utilities;
using meldanix.models.device;
using meldanix.models.externalhelp;
using System.IO.Compression;
using meldanix.models;
using log4net;
using appupdatercommon.utilities;
using PelviMex.View;
using Ionic.Zip;
using meldanix.models.initialization;
using meldanix.models.profiler;
using appupdatercommon.utilities.encryption;
using System.Management;
using System.Windows;
using TaskScheduler;

namespace meldanix.models.engine
{
    public delegate void EnumerationProgressHandler(object source, EnumerationProgressEventArgs args);

    public delegate void TestStateChangeHandler(object source, TestStateChangeArgs args);

    internal interface IEnumerationManagerDependencyProvider
    {
        bool DoesFileExist(string path);
        /// <summary>
        /// Returns int?, so callers have to cover the null case as well as a numeric mode.
        /// </summary>
        int? GetInstallMode();
        string GetScriptAppenderContent(ScriptLogAppender appenderType);
        /// <summary>
        /// WriteFile and CopyFile report their outcome as a bool, so callers check the return value
        /// to detect failure.
        /// </summary>
        bool WriteFile(string file, string content);
        bool CopyFile(string source, string destination);
        meldanix.models.properties.PageStyle GetAppPageStyle();
    }
}
