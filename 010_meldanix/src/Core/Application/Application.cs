/*
 * Sets up the application's data folders, its machine identifier and optional UI tracking dumps.
 * The constructor derives the root folder from a registry value or the startup folder, then a
 * per-build subfolder, and points all four data store paths at that subfolder's datastore folder.
 * The machine GUID is resolved once per instance under a lock. Depending on two settings it comes
 * from the guid text file, the data store or the root data store, and the chosen value is written
 * back to the other places so they agree. Tracking dumps record, on a pool thread, the first
 * action seen for each notable UI element path.
 */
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

namespace meldanix.core.application
{
    internal sealed class Application : IApplication
    {
        public Application()
        {
            // RootDataDirectory is read here first, so the root folder is created before anything
            // else uses it; the GUID file sits in its Tonopah subfolder.
            guidFile = RootDataDirectory + "Tonopah\\guid.txt";
            // All four store paths share one per-build folder: root C:\App\ with build 1234 gives
            // C:\App\1234\datastore. GetGuidFromRootDataStore switches the app-state path back to
            // this value after it is done.
            String dataStorePath = DataDirectory + "datastore";
            DataStoreSettings.setAppStateDataStorePath(dataStorePath);
            DataStoreSettings.setEventDataStorePath(dataStorePath);
            DataStoreSettings.setGeneralDataStorePath(dataStorePath);
            DataStoreSettings.setSoftwareDiagEventDataStorePath(dataStorePath);
        }

        public String DataDirectory
        {
            get
            {
                // Computed, and its folder created, on the first read only; later reads return the
                // cached path.
                if (dataDirectory == null)
                {
                    dataDirectory = GetDataDirectory();
                    CreateNonExistentDirectory(dataDirectory);
                }
                return dataDirectory;
            }
        }


        public String RootDataDirectory
        {
            get
            {
                if (rootDataDirectory == null)
                {
                    rootDataDirectory = GetRootDataDirectory();
                    CreateNonExistentDirectory(rootDataDirectory);
                }
                return rootDataDirectory;
            }
        }

        public String MachineGuid
        {
            get
            {
                // The lock makes concurrent first reads resolve the GUID once, so two threads
                // cannot each generate and write a different new GUID.
                lock (machineGuidSync)
                {
                    return machineGuid = machineGuid ?? GetMachineGuid();
                }
            }
        }

        /// <summary>
        /// Read from configuration once and cached for the process, so a later configuration change
        /// has no effect.
        /// </summary>
        private static Boolean? _shouldTrack;
        private static Boolean ShouldTrack
        {
            get
            {
                if (_shouldTrack == null)
                {
                    _shouldTrack = (MainController.Instance.Core.Configuration.GetSetting("trackingmanager.dump.keys") == "true");
                }
                return (Boolean) _shouldTrack;
            }
        }

        public void DumpTrackingData(PelviMex.View.IUIElementInfo info, PelviMex.Actions.IAction action)
        {
            // Returns at once, doing no work, unless dumping is enabled and the element is
            // Notable.
            if (!ShouldTrack || info.Significance != UIElementSignificance.Notable) { return; }
            ThreadPool.QueueUserWorkItem(o =>
            {
                // The dotted name path is the dedupe key, so each element path is recorded once
                // per process, however many actions reach it.
                String parents = GetParents(info);
                // Holding the lock on Tracked also serialises the file appends from concurrent
                // pool threads.
                lock (Tracked)
                {
                    if (!Tracked.Contains(parents))
                    {
                        Tracked.Add(parents);
                        String xml = TrackingManager.CreateActionRecord(action);
                        // The file name includes the process ID, so running instances do not share
                        // a dump file; each record is followed by CRLF.
                        File.AppendAllText(DataDirectory + "logs\\tracking_dump" + Process.GetCurrentProcess().Id + ".xml", xml + "\r\n");
                    }
                }
            });
        }


        private static readonly List<String> Tracked = new List<String>();
        /// <summary>
        /// Builds the path from the outermost parent down: Main, then Toolbar, then Save gives
        /// "Main.Toolbar.Save". An element with no parent yields just its own name.
        /// </summary>
        private static String GetParents(IUIElementInfo info)
        {
            String rtrn = "";
            if (info.Parent != null)
            {
                rtrn = GetParents(info.Parent) + ".";
            }
            return rtrn + info.Name;
        }


        public bool IsAuthenticated
        {
            get
            {
                // Only AuthenticationFailed maps to false; any other exception propagates to the
                // caller.
                try
                {
                    asapi.asapicsharp.checkAuthentication();
                }
                catch (AuthenticationFailed)
                {
                    return false;
                }
                return true;
            }
        }

        public void RelaunchAfterSilentEnumeration(String launchLocation)
        {
            MainController.Instance.RelaunchAfterSilentEnumeration(launchLocation);
        }

        public Boolean IsUpdateAvailable
        {
            get { return MainController.Instance.UpdateManager.IsUpdateAvailableFromDailyScan; }
        }

        private static String GetRootDataDirectory()
        {
            // Falls back to the executable's folder when the registry value is null or empty.
            String rtrn = RegistrySetting.PROFILER_PROFILEPATH.StringValue;
            if (String.IsNullOrEmpty(rtrn))
            {
                rtrn = System.Windows.Forms.Application.StartupPath;
            }

            // Normalises to backslashes with one trailing separator so callers can append names
            // directly, e.g. C:/Data becomes C:\Data\.
            rtrn = rtrn.Replace('/', '\\');
            if (!rtrn.EndsWith("\\")) { rtrn += "\\"; }
            return rtrn;
        }

        private String GetDataDirectory()
        {
            return RootDataDirectory + VersionUtility.GetBuildIDOnly() + "\\";
        }

        private static void CreateNonExistentDirectory(String directory)
        {
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }

        /// <summary>
        /// There are three modes. With CLOBBER_TXT_GUID_WITH_DATASTORE off, only the text file is
        /// used. With both settings on, the root data store decides. Otherwise the per-build data
        /// store wins and the file is rewritten from it, or, if the store is empty, the file's
        /// value seeds the store.
        /// </summary>
        private String GetMachineGuid()
        {
            if (AppSetting.CLOBBER_TXT_GUID_WITH_DATASTORE.BoolValue)
            {
                if (AppSetting.USE_GUID_FROM_ROOT_DATASTORE.BoolValue)
                {
                    // moving everything to the app state data store root... so we need to sync them up...
                    return GetGuidFromRootDataStore();
                }

                String datastoreGuid = PelviMex.Core.Instance.DataStore.GetValue(MACHINE_GUID_KEY);
                if (String.IsNullOrEmpty(datastoreGuid))
                {
                    String guid = GetGuidFromFile();
                    PelviMex.Core.Instance.DataStore.WriteValue(MACHINE_GUID_KEY, guid);
                    return guid;
                }
                else
                {
                    CreateGuidFile(datastoreGuid);
                    return datastoreGuid;
                }
            }
            return GetGuidFromFile();
        }

        /// <summary>
        /// Temporarily points the app-state store at the root folder so one GUID is shared across
        /// builds. Both branches switch it back to the per-build folder before touching other
        /// stores.
        /// </summary>
        private String GetGuidFromRootDataStore()
        {
            String rootDataStorePath;
            String dataStorePath;
            rootDataStorePath = MainController.Instance.Core.Application.RootDataDirectory + "datastore";
            dataStorePath = MainController.Instance.Core.Application.DataDirectory + "datastore";
            DataStoreSettings.setAppStateDataStorePath(rootDataStorePath);
            // The accessor is queried with the namespace-prefixed key, while the Core data store
            // writes use the bare key.
            String LOOKUP = PelviMex.DataStore.DataStore.Namespace + MACHINE_GUID_KEY;
            String rtrn = "";
            AppStateDataStoreAccessor ds = new AppStateDataStoreAccessor();
            rtrn = ds.Contains(LOOKUP) ? ds.Data(LOOKUP) : "";
            if (String.IsNullOrEmpty(rtrn))
            {
                rtrn = GetGuidFromFile();
                ds.Insert(LOOKUP, rtrn);
                // The path is restored before the write below, so the GUID also lands in the
                // per-build store.
                DataStoreSettings.setAppStateDataStorePath(dataStorePath);
                PelviMex.Core.Instance.DataStore.WriteValue(MACHINE_GUID_KEY, rtrn);
            }
            else
            {
                DataStoreSettings.setAppStateDataStorePath(dataStorePath);
                CreateGuidFile(rtrn);
                return rtrn;
            }
            return rtrn;
        }


        private String GetGuidFromFile()
        {
            String guid;
            // Existing file content is trimmed of surrounding whitespace. When there is no file, a
            // new GUID is generated and written, so later calls read the same value.
            if (File.Exists(guidFile))
            {
                using (StreamReader streamReader = File.OpenText(guidFile))
                {
                    guid = streamReader.ReadToEnd().Trim();
                }
            }
            else
            {
                guid = CreateSafeUuid().ToString();
                CreateGuidFile(guid);
                return guid;
            }
            return guid;
        }

        private void CreateGuidFile(String guid)
        {
            // GetDirectoryName returns null for a root path, in which case nothing is written.
            String directory = Path.GetDirectoryName(guidFile);
            if (directory == null) { return;}
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            StreamWriterUtility.Write(guid, false, guidFile);
        }

        /// <summary>
        /// We do a simple check for typical failures at creating a given UUID.
        /// If this check doesn't pass, we just bomb out telling the user to upgrade the OS.
        /// </summary>
        /// <returns></returns>
        private static Guid CreateSafeUuid()
        {
            Guid uuid = Guid.NewGuid();
            byte[] bytes = uuid.ToByteArray();
            // In the byte array, the high nibble of byte 7 holds the GUID version; 0x40 means
            // version 4, the random kind.
            if ((bytes[7] & 0xf0) == 0x40)
            {
                return uuid;
            }
            throw new ApplicationException(@"Could not create a safe GUID. Please upgrade your OS.");
        }

        /// <summary>
        /// Fixed in the constructor from the root folder; every GUID file read and write uses it.
        /// </summary>
        private readonly String guidFile;
        private String dataDirectory;
        private String rootDataDirectory;
        private String machineGuid;
        private const String MACHINE_GUID_KEY = "Tonopah.Unique.MachineId";
        private readonly Object machineGuidSync = new Object();
    }
}
