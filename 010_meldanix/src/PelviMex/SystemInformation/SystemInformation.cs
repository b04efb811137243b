namespace PelviMex.SystemInformation
{
    using System.Collections.Generic;
    using meldanix.controllers;
    using meldanix.models.alerts;
    using meldanix.models.bsod;
    using meldanix.models.datetime;
    using meldanix.models.device;
    using meldanix.models.script;
    using meldanix.models.sysinfo;
    using meldanix.models.sysinfo.custom;
    using meldanix.models.test;
    using asapi;
    using System;
    using DateTime = System.DateTime;

    /// <summary>
    /// A system information providing class. See <see cref="ISystemInformation"/> for further reference-
    /// </summary>
    internal sealed class SystemInformation : ISystemInformation
    {
        /// <summary>
        /// The operating system information.
        /// </summary>
        private OperatingSystem.IOperatingSystem os;

        /// <summary>
        /// Protects the operating system.
        /// </summary>
        private readonly object osLock = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemInformation" /> class.
        /// </summary>
        public SystemInformation()
        {
            // All sub-accessors except OS are built eagerly here; OS is created on first access.
            Devices = new Devices();
            Hardware = new Hardware();
            Alerts = new Alerts();

            Bsod = new Bsods();
        }

        /// <summary>
        /// Gets the interface for handling devices.
        /// </summary>
        public IDevices Devices { get; private set; }

        /// <summary>
        /// Gets the interface for hardware testing information.
        /// </summary>
        public IHardware Hardware { get; private set; }

        /// <summary>
        /// Gets the interface for reading from the PelviMex alerts system.
        /// </summary>
        public IAlerts Alerts { get; private set; }

        /// <summary>
        /// Gets the interface for fetching Blue Screen of Demise information.
        /// </summary>
        public IBlueScreens Bsod { get; private set; }

        /// <summary>
        /// Gets the interface for access to the <see cref="OperatingSystem.IOperatingSystem" />.
        /// </summary>
        public OperatingSystem.IOperatingSystem OS
        {
            get
            {
                // The lock makes sure only one operating system object is created, because its
                // constructor registers an alerts observer every time it runs.
                lock (this.osLock)
                {
                    if (this.os == null)
                    {
                        this.os = new OperatingSystem.OperatingSystem();
                    }
                }

                // Read outside the lock; this is fine because once set, the field is never
                // cleared.
                return this.os;
            }
        }

        /// <summary>
        /// Gets the specified property. The property might also be a custom property. By specifying <paramref name="onValueRetrieved" /> you get notified when
        /// this property is updated.
        /// </summary>
        /// <param name="property">The name of the property to retrieve; might also be a custom property.</param>
        /// <param name="onValueRetrieved">The delegate used to inform you about updates of the requested information;
        /// if this is null no notifications will be dispatched.</param>
        /// <param name="throwOnNotAvailable">True to throw on not available.</param>
        /// <returns>
        /// The value of the requested property.
        /// </returns>
        public string GetProperty(string property, PropertyUpdateDelegate onValueRetrieved = null, bool throwOnNotAvailable = false)
        {
            // The wrapper lets a null callback be passed safely as a non-null delegate;
            // throwOnNotAvailable is passed along but the next method does not use it.
            return this.GetCustomProperty(property, () => { if (onValueRetrieved != null) { onValueRetrieved(); } }, throwOnNotAvailable);
        }

        /// <summary>
        /// Gets the specified property. The property might also be a custom property. By specifying <paramref name="onValueRetrieved"/> you get notified when
        /// this property is updated.
        /// </summary>
        /// <param name="property">The name of the property to retrieve; might also be a custom property.</param>
        /// <param name="onValueRetrieved">The delegate used to inform you about updates of the requested information;
        /// if this is null no notifications will be dispatched.</param>
        /// <param name="throwOnNotAvailable">True to throw on not available.</param>
        /// <returns>
        /// The value of the requested property.
        /// </returns>
        public string GetCustomProperty(string property, ExecuteOperationDelegate onValueRetrieved = null, bool throwOnNotAvailable = false)
        {
            // throwOnNotAvailable is not used here; the handler decides itself what to return when
            // a value is missing.
            return meldanix.models.scriptlet.customproperties.CustomPropertyHandler.HandleCustomProperty(property, onValueRetrieved);
        }

        /// <summary>
        /// Registers for notifications about updates for the specified properties.
        /// </summary>
        /// <param name="properties">The properties to register for updates for.</param>
        /// <param name="onUpdate">The delegate to be called if one of the specified properties is updated;
        /// if null this method does nothing.</param>
        public void RegisterForUpdatesToProperties(ICollection<string> properties, PropertyUpdateDelegate onUpdate)
        {
            // Because of the null check inside the wrapper, a null onUpdate still registers the
            // properties, but the updates just do nothing.
            this.RegisterForUpdatesToCustomProperties(
                properties,
                () =>
                {
                    if (onUpdate != null)
                    {
                        onUpdate();
                    }
                });
        }

        /// <summary>
        /// Register for notifications about updates for the specified custom properties.
        /// </summary>
        /// <param name="properties">The properties to register for updates for.</param>
        /// <param name="onUpdate">The delegate to call if one of the specified properties is updated.</param>
        public void RegisterForUpdatesToCustomProperties(ICollection<string> properties, ExecuteOperationDelegate onUpdate)
        {
            // A null collection throws here; an empty one registers nothing.
            foreach (var property in properties)
            {
                meldanix.models.scriptlet.customproperties.CustomPropertyHandler.HandleCustomProperty(property, onUpdate);
            }
        }

        /// <summary>
        /// Requests the refresh of devices.
        /// </summary>
        /// <param name="deviceCapabilities">The device capabilities.</param>
        public void RequestRefreshOfDevices(string deviceCapabilities)
        {
            // The capability string is turned into a device query, and every matching device is
            // asked to refresh its system information.
            var capability = new DeviceCapability(deviceCapabilities);
            var devices = asapicsharp.getDevices(capability);

            foreach (var device in devices)
            {
                asapicsharp.requestSystemInformationRefresh(device);
            }
        }
    }

    /// <summary>
    /// Hardware implementation of <see cref="IHardware" />.
    /// </summary>
    internal sealed class Hardware : IHardware
    {
        /// <summary>
        /// An interface for a simple object that will lock the storage when used with a lock statement.
        /// </summary>
        private static readonly object DataStoreCreationLock = new object();

        /// <summary>
        /// The singleton data store object.
        /// </summary>
        private static EventDataStore _store;

        /// <summary>
        /// Gets the hardware scan information.
        /// </summary>
        /// <param name="onReload">The on reload callback.</param>
        /// <returns>Hardware scan information.</returns>
        public IHardwareScanInfo HardwareScan(PropertyUpdateDelegate onReload)
        {
            // The callback is passed to the last-scan helper, which decides when it is called.
            return LastHardwareCheckInfo.GetLastScanObject(onReload == null ? null : new ExecuteOperationDelegate(onReload));
        }

        /// <summary>
        /// Gets the hardware scan information.
        /// </summary>
        /// <param name="deviceGuid">The GUID of the device to get data from.</param>
        /// <param name="onReload">The on reload callback.</param>
        /// <returns>
        /// Hardware scan information.
        /// </returns>
        public IHardwareScanInfo LastResultForDevice(string deviceGuid, ExecuteOperationDelegate onReload)
        {
            if (onReload != null)
            {
                // A new observer is added on every call and never removed, so repeated calls pile
                // up callbacks that each run when any script finishes.
                ScriptFinishedObserver.AddObserver((Script s) => onReload());
            }

            var log = MainController.Instance.EventDataStoreUtility.GetMostRecentDiagResultLog(deviceGuid);

            // Null when the device has no diagnostic log yet.
            return log != null ? new HardwareScanInfo(log) : null;
        }

        /// <summary>
        /// Gets the last fail from each device ID.
        /// </summary>
        /// <param name="deviceGuid">The GUID of the device to get data from.</param>
        /// <param name="onReload">The on reload callback.</param>
        /// <returns>The last fail from each device ID.</returns>
        public IEnumerable<ITestRunInfo> LastFailingResultsForDevice(string deviceGuid, ExecuteOperationDelegate onReload)
        {
            if (onReload != null)
            {
                // Like above, each call adds another observer that fires when any script finishes.
                ScriptFinishedObserver.AddObserver((Script s) => onReload());
            }

            return MainController.Instance.EventDataStoreUtility.GetMostRecentFail(deviceGuid);
        }

        /// <summary>
        /// Gets the last diagnostic result.
        /// </summary>
        /// <returns>
        /// Last diagnostic result object.
        /// </returns>
        public IHardwareScanInfo LastDiagnosticResult()
        {
            return LastHardwareCheckInfo.GetMostRecentScan();
        }

        /// <summary>
        /// Gets the information about the most recent scan.
        /// </summary>
        /// <param name="fromTime">From time.</param>
        /// <param name="toTime">To time.</param>
        /// <param name="scriptName">The name of the script to search for.</param>
        /// <returns>
        /// Return the most recent hardware scan object.
        /// </returns>
        public IHardwareScanInfo GetMostRecentScan(DateTime fromTime, DateTime toTime, string scriptName)
        {
            // If no scan is found, the returned object keeps the DateTime.MinValue timestamp
            // instead of being null, so callers should check the timestamp.
            var lastResult = new HardwareScanInfo(DateTime.MinValue);

            // Config Hardware Scan Result
            ScriptLogList scriptResults = Store.scriptResults(
                fromTime.ToAsapiDateTime(),
                toTime.ToAsapiDateTime(),
                ApplicationRunType.All(),
                scriptName);

            ScriptLog mostRecentScan = null;

            // search for the most recent scan
            for (uint i = 0; i < scriptResults.size(); i++)
            {
                ScriptLog iterScript = scriptResults.get(i);

                if (iterScript != null)
                {
                    // The scan with the highest Unix timestamp wins; on a tie the earlier entry in
                    // the list is kept.
                    if (mostRecentScan == null || iterScript.timeStamp().getUnixTimeStamp() > mostRecentScan.timeStamp().getUnixTimeStamp())
                    {
                        mostRecentScan = iterScript;
                    }
                }
            }

            if (mostRecentScan != null)
            {
                // The stored time is turned into local time for display, while UnixTimeStamp keeps
                // the raw value for comparisons.
                lastResult.TimeStamp = AsapiDateTimeUtility.ToSystemDateTime(mostRecentScan.timeStamp()).ToLocalTime();
                lastResult.OverallResult = mostRecentScan.result().enumValue().ToString();
                lastResult.UnixTimeStamp = mostRecentScan.timeStamp().getUnixTimeStamp();
            }

            return lastResult;
        }

        /// <summary>
        /// Gets the data store singleton object.
        /// </summary>
        private static EventDataStore Store
        {
            get
            {
                // Double-checked lock: the quick read skips locking once the store exists, and the
                // second check inside the lock stops a second store from being made.
                if (_store != null)
                {
                    return _store;
                }

                lock (DataStoreCreationLock)
                {
                    if (_store != null)
                    {
                        return _store;
                    }

                    return _store = new EventDataStore();
                }
            }
        }
    }

    /// <summary>
    /// Concrete implementation of the <see cref="IDevices"/> interface.
    /// </summary>
    internal sealed class Devices : IDevices
    {
        /// <summary>
        /// Accumulates the devices matching the specified capability and invokes the callback for each device.
        /// This method combines all properties which might be determined this way instead of individually.
        /// </summary>
        /// <param name="capability">The capability to search for.</param>
        /// <param name="requiredProperties">The properties required to be returned for a match.</param>
        /// <param name="callback">The callback to call for each such device.</param>
        /// <param name="optionalProperties">The optional properties that will be checked to see if they are available.</param>
        public void Accumulate(string capability, ICollection<string> requiredProperties, DeviceAccumulatorCallback callback,
                               ICollection<string> optionalProperties)
        {
            // With no callback, the device properties are not even looked up.
            if (callback != null)
            {
                var devices = PropertyUtility.GetDeviceProperties(capability, requiredProperties, optionalProperties);

                foreach (var device in devices)
                {
                    callback(device);
                }
            }
        }

        /// <summary>
        /// Gets the first property.
        /// </summary>
        /// <param name="capability">The capability.</param>
        /// <param name="property">The property.</param>
        /// <param name="throwOnNotAvailable">if set to <c>true</c> [throw on not available].</param>
        /// <returns>
        /// Gets the first property found with a specified capability and property name.
        /// </returns>
        public string GetFirstProperty(string capability, string property, bool throwOnNotAvailable = false)
        {
            IValue value = GetFirstPropertyValue(capability, property);
            if (value != null)
            {
                // Surrounding whitespace is trimmed from the value; a missing value always becomes
                // an empty string and never throws, whatever throwOnNotAvailable says.
                return value.ToString().Trim();
            }

            // Return an empty string
            return "";
        }

        /// <summary>
        /// Gets the first property value.
        /// </summary>
        /// <param name="capability">The capability.</param>
        /// <param name="property">The property.</param>
        /// <returns>
        /// Gets the first value found with a specified capability and property name.
        /// Capability and property name can be specified seperated by a / or in the capability parameter.
        /// </returns>
        public IValue GetFirstPropertyValue(string capability, string property)
        {
            return PropertyUtility.GetFirstDeviceProperty(capability, property);
        }

        /// <summary>
        /// Registers for updates to properties.
        /// </summary>
        /// <param name="capability">The capability to get informed about updates for.</param>
        /// <param name="properties">The properties to get informed about updates for.</param>
        /// <param name="onUpdate">The delegate to call if the values changed due to a update.</param>
        /// <param name="addOn">The add on.</param>
        public void RegisterForUpdatesToProperties(string capability, ICollection<string> properties, ExecuteOperationDelegate onUpdate, string addOn)
        {
            PropertyUtility.RegisterPropertyUpdates(capability, properties, onUpdate, addOn);
        }

        /// <summary>
        /// Registers for updates to properties, as the add-ons call it: keyed by the listener, so a
        /// listener that registers again replaces its earlier registration.
        /// </summary>
        public void RegisterForUpdatesToProperties(string capability, ICollection<string> properties, PropertyUpdateDelegate onUpdate)
        {
            RegisterForUpdatesToProperties(capability, properties, new ExecuteOperationDelegate(onUpdate),
                onUpdate.Target == null ? null : onUpdate.Target.GetType().FullName + "." + onUpdate.Method.Name);
        }

        /// <summary>
        /// Unregister for updates for the specified add on.
        /// </summary>
        /// <param name="capability">The capability to get informed about updates for.</param>
        /// <param name="addOn">The addOn to unregister.</param>
        public void UnregisterForUpdates(string capability, string addOn)
        {
            PropertyUtility.UnregisterObserver(capability, addOn);
        }

        /// <summary>
        /// Gets all devices matching the capability.
        /// </summary>
        /// <returns>A list of the matching devices.</returns>
        public IEnumerable<IDevice> GetAllDevices()
        {
            return DeviceUtility.GetAllDevices();
        }

        /// <summary>
        /// Gets all testable devices.
        /// </summary>
        /// <returns>All testable devices.</returns>
        public IEnumerable<IDevice> GetTestableDevices()
        {
            return DeviceUtility.GetTestableDevices();
        }

        /// <summary>
        /// Gets all devices matching the capability.
        /// </summary>
        /// <param name="capability">The capability.</param>
        /// <returns>
        /// A list of the matching devices.
        /// </returns>
        public IEnumerable<IDevice> GetDevicesByCapability(string capability)
        {
            return DeviceUtility.GetDevicesByCapability(capability);
        }

        /// <summary>
        /// Gets the device by the specified GUID.
        /// </summary>
        /// <param name="guid">The GUID.</param>
        /// <returns>The corresponding device or null of no device with associated GUID is registered/existing.</returns>
        public IDevice GetDeviceByGuid(string guid)
        {
            return DeviceUtility.GetDeviceByGuid(guid);
        }
    }

    /// <summary>
    /// Implementation of the <see cref="IAlerts"/> interface.
    /// </summary>
    internal sealed class Alerts : IAlerts
    {
        /// <summary>
        /// Gets the cached alerts.
        /// </summary>
        /// <value>The cached alerts.</value>
        public IEnumerable<IAlert> CachedAlerts()
        {
            // Returns the utility's cache as it is; its contents change only when the utility
            // refreshes them.
            return AlertUtility.Instance.Cache;
        }

        /// <summary>
        /// Registers for updates.
        /// </summary>
        /// <param name="addOn">The add on.</param>
        /// <param name="onUpdate">The on update delegate.</param>
        public void RegisterForUpdates(string addOn, ExecuteOperationDelegate onUpdate)
        {
            // Observers are keyed by addOn, which is the same key UnregisterForUpdates uses to
            // remove them.
            AlertUtility.Instance.AddObserver(addOn, onUpdate);
        }

        /// <summary>
        /// Unregisters for updates.
        /// </summary>
        /// <param name="addOn">The add on.</param>
        public void UnregisterForUpdates(string addOn)
        {
            AlertUtility.Instance.RemoveObserver(addOn);
        }
    }

    /// <summary>
    /// Reads blue-screen history and builds task objects for it, reusing tasks that were already
    /// created.
    /// </summary>
    internal sealed class Bsods : IBlueScreens
    {
        /// <summary>
        /// This is a hash of all tasks we have already created so they don't have to be recreated
        /// every time.
        /// </summary>
        private readonly Dictionary<TaskProperties, ITask> createdTasks = new Dictionary<TaskProperties, ITask>();

        /// <summary>
        /// Used as a dictionary key; the default struct equality compares all four strings, so two
        /// calls with the same arguments share one task.
        /// </summary>
        private struct TaskProperties
        {
            public string type;
            public string key;
            public string label;
            public string content;
        }

        /// <summary>
        /// Gets the cached bsods.
        /// </summary>
        /// <value>The cached bsods.</value>
        public IEnumerable<IBsod> CachedBSODs()
        {
            return BsodUtility.Instance.GetBsods();
        }

        public ITask CreateTaskFromParameters(
            string type,
            string key,
            string label,
            string content)
        {
            try
            {
                Type t = null;
                // The result of the lookup is ignored; if the type is not found, t stays null and
                // CreateInstance throws, which is caught below and leads to a null return.
                Utilities.Ui.TypeUtility.TryFindType(type, out t);

                var props = new TaskProperties()
                {
                    type = type,
                    key = key,
                    label = label,
                    content = content
                };

                // The lock covers both the lookup and the insert, so two threads with the same
                // parameters cannot both create a task.
                lock (this.createdTasks)
                {
                    if (this.createdTasks.ContainsKey(props))
                    {
                        return this.createdTasks[props];
                    }

                    // The type must have a public constructor that takes key, label and content in
                    // that order, and must implement ITask, or the cast fails.
                    var ret = (ITask)Activator.CreateInstance(
                        t,
                        key,
                        label,
                        content);

                    this.createdTasks.Add(props, ret);

                    return ret;
                }
            }
            catch (Exception ex)
            {
                // Any failure is only logged, and the caller gets null.
                Core.Instance.GetLogger(typeof(Bsods)).Error("Exception: " + ex);
            }

            return null;
        }

        public string GetBsodId(IBsod bsod)
        {
            return BsodUtility.GetBsodId(bsod);
        }
		
        public void Update()
        {
            BsodUtility.Instance.UpdateBsods();
        }
    }
}
