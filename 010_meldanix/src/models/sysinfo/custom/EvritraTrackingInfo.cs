/*
 * Exposes machine details as static properties, each worked out again on every read. Operating
 * system, locale and product come from the first capable sysinfo device, version and customer come
 * from other helpers, and scan options come from the command line. Guid keeps one generated
 * identifier in the app-state data store, so later reads return the same value.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Meldanix.DataStore;
using meldanix.helpers;
using meldanix.controllers;
using meldanix.models.version;
using meldanix.interfaces;
using meldanix.helpers.Utilities;

namespace meldanix.models.sysinfo.custom
{
    class EvritraTrackingInfo
    {
        private const String guidKey = "AnonymousMachineGuid";
        
        public static string OperatingSystem
        {
            get
            {
                return GetDeviceProperty.First(asapi.DeviceCapability.OperatingSystem(), "OSName");
            }
        }

        public static string Language
        {
            get
            {
                return GetDeviceProperty.First(asapi.DeviceCapability.OperatingSystem(), "UserDefaultLocaleID");;
            }
        }

        public static string MachineVariety
        {
            get
            {
                return GetDeviceProperty.First(asapi.DeviceCapability.System(), "t1_product");
            }
        }

        public static string Guid
        {
            get
            {
                // Get Guid 
                Meldanix.DataStore.DataStoreSettings.setAppStateDataStorePath(MainController.Instance.Core.Application.DataDirectory + "datastore");
												AppStateDataStore ds = new AppStateDataStore();
                // A stored value wins, so the identifier is created only on the first read against
                // a given store, and later reads return it unchanged.
                if (ds.contains(guidKey))
                {
	                return ds.data(guidKey);
		            }

                // Otherwise the native call creates a new UUID, which is rebuilt as a managed Guid
                // from its four parts and saved before it is returned.
                Win32Interop.UUID uuId = new Win32Interop.UUID();
                Win32Interop.UuidCreate(ref uuId);
                var managedGuid = new Guid(uuId.Data1, uuId.Data2, uuId.Data3, uuId.Data4);
                var sRet = managedGuid.ToString();
                ds.insert(guidKey, sRet);
                return sRet;
            }
        }

        public static string ProductVersion
        {
            get
            {
                return VersionUtility.GetVersion();
            }
        }

        protected static VersionUtility GetVersionUtility()
        {
            return new VersionUtility();
        }

        public static string Customer
        {
            get
            {
                return asapi.asapicsharp.locale().customer();
            }
        }

        public static string BackgroundScanOptions
        {
            get
            {
                var commandLineManager = MainController.Instance.CommandLineManager;
                var sRet = "";
                if (commandLineManager.HasGivenOption("backgroundmon"))
                {
                    sRet += "backgroundmon";
                }
                // Returns "backgroundmon" when that option was given and an empty string
                // otherwise.
                return sRet.Trim();
            }
        }
    }
}
