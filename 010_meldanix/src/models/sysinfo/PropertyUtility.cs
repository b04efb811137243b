/*
 * Serves device properties to callers, either live from the asapi layer once the machine reports
 * ENUMERATED_STATE, or otherwise from a snapshot cache that BuildPropertyCache fills and
 * ClearPropertyCache empties. Values are wrapped as IValue objects, and multi-property lookups
 * return one IProperties bag per matching device. A static counter, turned on by an app setting,
 * tracks live asapi lookups so shutdown code can ask whether any are still running and subscribe
 * to a one-shot completion event. Callers can also register delegates per capability.
 * Registrations made while not enumerated wait in CachedObservers until ClearPropertyCache moves
 * them into the live PropertyObserver, which receives asapi device and property events and runs
 * the matching delegates.
 */
using System;
using System.Collections.Generic;
using asapi;
using meldanix.interfaces;
using meldanix.controllers;
using meldanix.models.properties;
using ValueDataType =  PelviMex.SystemInformation.ValueDataType;
using Device = asapi.Device;
using EnumerationObserver = asapi.EnumerationObserver;
using Value = asapi.Value;

namespace meldanix.models.sysinfo
{
    /// <summary>
    /// Adapter that exposes an asapi Value through the IValue interface; every call forwards to the
    /// wrapped value.
    /// </summary>
    class MeldanixValue : PelviMex.SystemInformation.IValue
    {
        private readonly Value imp;
        public MeldanixValue(Value value)
        {
            imp = value;
        }

        public override string ToString()
        {
            // Booleans are lowercased so a BOOL prints as "true"/"false" rather than the .NET
            // "True"/"False"; every other type uses asapi's own text form.
            return this.Type == ValueDataType.BOOL ? this.ToBool().ToString().ToLowerInvariant() : imp.toString();
        }

        public ValueDataType Type
        {
            get
            {
                // Maps each listed asapi data type onto the ValueDataType of the same name; any
                // asapi type not listed falls through to NULL.
                switch (imp.getType().enumValue())
                {
                    case DataType.DataType_ENUM.DataType_ENUM_INT32: return ValueDataType.INT32;
                    case DataType.DataType_ENUM.DataType_ENUM_UINT32: return ValueDataType.UINT32;
                    case DataType.DataType_ENUM.DataType_ENUM_DOUBLE: return ValueDataType.DOUBLE;
                    case DataType.DataType_ENUM.DataType_ENUM_STRING: return ValueDataType.STRING;
                    case DataType.DataType_ENUM.DataType_ENUM_BOOL: return ValueDataType.BOOL;
                    case DataType.DataType_ENUM.DataType_ENUM_ARRAY_INT32: return ValueDataType.ARRAY_INT32;
                    case DataType.DataType_ENUM.DataType_ENUM_ARRAY_UINT32: return ValueDataType.ARRAY_UINT32;
                    case DataType.DataType_ENUM.DataType_ENUM_ARRAY_DOUBLE: return ValueDataType.ARRAY_DOUBLE;
                    case DataType.DataType_ENUM.DataType_ENUM_ARRAY_STRING: return ValueDataType.ARRAY_STRING;
                    case DataType.DataType_ENUM.DataType_ENUM_VECTOR_INT32: return ValueDataType.VECTOR_INT32;
                    case DataType.DataType_ENUM.DataType_ENUM_VECTOR_UINT32: return ValueDataType.VECTOR_UINT32;
                    case DataType.DataType_ENUM.DataType_ENUM_VECTOR_DOUBLE: return ValueDataType.VECTOR_DOUBLE;
                    case DataType.DataType_ENUM.DataType_ENUM_VECTOR_STRING: return ValueDataType.VECTOR_STRING;
                    case DataType.DataType_ENUM.DataType_ENUM_VECTOR_VALUE: return ValueDataType.VECTOR_VALUE;
                }
                return ValueDataType.NULL;
            }
        }

        public int ToInt32()
        {
            return imp.toInt32();
        }

        public uint ToUint32()
        {
            return imp.toUint32();
        }

        public double ToDouble()
        {
            return imp.toDouble();
        }

        public bool ToBool()
        {
            return imp.toBool();
        }

        public string[] ToStringArray()
        {
            // Sizes the array from the string count, then reads each element by index; a count of
            // zero yields an empty array.
            var count = imp.stringCount();
            var array = new string[count];
            for (uint i = 0; i < count; i++) array[i] = imp.stringAtIndex(i);
            return array;
        }

        public uint[] ToUintArray()
        {
            // Same pattern as ToStringArray, applied to the uint32 elements.
            var count = imp.uint32Count();
            var array = new uint[count];
            for (uint i = 0; i < count; i++) array[i] = imp.uint32AtIndex(i);
            return array;
        }
    }

    /// <summary>
    /// IValue used for the {DeviceName} and {GUID} pseudo-properties and for the empty result
    /// returned during exit; it always reports STRING, and only ToString returns data.
    /// </summary>
    class StringValue : PelviMex.SystemInformation.IValue
    {
        private readonly string imp;

        public StringValue(string value)
        {
            imp = value;
        }

        public override string ToString() { return imp; }

        public ValueDataType Type { get { return ValueDataType.STRING; } }

        public int ToInt32() { throw new NotImplementedException(); }

        public uint ToUint32() { throw new NotImplementedException(); }

        public double ToDouble() { throw new NotImplementedException(); }

        public bool ToBool() { throw new NotImplementedException(); }

        public string[] ToStringArray() { throw new NotImplementedException(); }

        public uint[] ToUintArray() { throw new NotImplementedException(); }
    }

    public class PropertyUtility
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(PropertyUtility));
        /// <summary>
        /// Number of live asapi lookups started by the public getters and not yet finished; it is
        /// only read and written under counterLock.
        /// </summary>
        private static int counter = 0;
        private static readonly object counterLock = new object();
        /// <summary>
        /// One-shot completion event: IfNotCompleteSubscibe adds handlers, and the whole list is
        /// dropped after the event fires once.
        /// </summary>
        private static EventHandler OnProppertyRetrievalCompleted;
        /// <summary>
        /// Null until CountRetrievals is first read, then holds the setting's value for the life of
        /// the process.
        /// </summary>
        private static bool? countRetrievals = null;

        private static bool CountRetrievals 
        {
            get
            {
                // The setting is read only once, so later changes to it are not seen. When it is
                // false, start/end signals and subscriptions are all skipped.
                if (countRetrievals == null)
                {
                    countRetrievals = AppSetting.WAIT_FOR_PROPERTY_RETRIEVAL_ON_EXIT.BoolValue;
                }
                return (bool)countRetrievals;
            }
        }

        /// <summary>
        /// Kind of awkward, but this logic mostly should only be used during window close.  where we're waiting in pcdsplash
        /// to close and pcdrunner to close. in some exceptional cases, closing the app kills the asapi layer before the handle is wrapped up.
        /// This answers the question have any handles been created that haven't yet been wrapped up and should the pcdsplash/runner app wait for those to complete.
        /// </summary>
        /// <returns>true/false - yes/no it does not</returns>
        public static bool IsAsapiAccessInProgress()
        {
            lock (counterLock)
            {
                // The counter stays zero when counting is disabled, because both signal methods
                // return early.
                return counter != 0;
            }
        }

        /// <summary>
        /// Returns true when the caller need not wait, meaning counting is disabled or nothing is
        /// in flight. Otherwise it adds the handler and returns false, and the handler is called
        /// once when the counter next drops to zero. Checking and subscribing under one lock stops
        /// the last SignalEndPropertyRetrieval from running between them and leaving the handler
        /// unfired.
        /// </summary>
        public static bool IfNotCompleteSubscibe(EventHandler onRetrievalsDone)
        {
            if (!CountRetrievals)
            {
                return true;
            }

            lock (counterLock)
            {
                if (counter == 0) 
                {
                    return true;
                }

                LOG.Debug("Property retrieval is in progress, sign up for completion event.");
                
                OnProppertyRetrievalCompleted += onRetrievalsDone;
            }
            return false;
        }

        private static void SignalStartPropertyRetrieval()
        {
            if (!CountRetrievals)
            {
                return;
            }

            lock (counterLock)
            {
                // Each increment here is paired with a SignalEndPropertyRetrieval on every return
                // path of the asapi lookup that follows it.
                counter = counter + 1;
            }
        }

        private static void SignalEndPropertyRetrieval()
        {
            if (!CountRetrievals)
            {
                return;
            }

            lock (counterLock)
            {
                counter = counter - 1;

                // Handlers run while counterLock is held, and the event is then cleared, so each
                // subscriber is called at most once.
                if (counter == 0 && OnProppertyRetrievalCompleted != null) 
                {                    
                    LOG.Debug("Property retrieval complete! Firing event...");
                    OnProppertyRetrievalCompleted(null, EventArgs.Empty);
                    OnProppertyRetrievalCompleted = null;
                }
            }
        }

        /// <summary>
        /// During shutdown it returns an empty StringValue without touching asapi. When enumerated
        /// it queries asapi live, counted as an in-flight retrieval; otherwise it falls back to the
        /// snapshot cache, which returns null when no cached device matches.
        /// </summary>
        public static PelviMex.SystemInformation.IValue GetFirstDeviceProperty(string capability, string propertyName)
        {
            if (MainController.Instance.ExitInitiated) 
            {
                return new StringValue("");
            }

            if (MainController.Instance.EnumerationManager.MachineEnumeratedState == meldanix.interfaces.EnumerationState.ENUMERATED_STATE)
            {
                SignalStartPropertyRetrieval();
                // The capability string is trimmed before being converted to an asapi capability
                // constant; the cache path uses it untrimmed as a substring match.
                return GetFirstDevicePropertyFromAsapiForCaps(asapi.DeviceCapability.getConstantByString(capability.Trim(), false), propertyName);
            }
            return GetFirstDevicePropertyFromCache(capability, propertyName);
        }

        /// <summary>
        /// Walks the devices with this capability in the order asapi returns them and answers from
        /// the first one that can supply the property. {DeviceName} and {GUID} come from the device
        /// itself, so the first non-null device always answers those. Each exit calls
        /// SignalEndPropertyRetrieval to balance the start made by the caller.
        /// </summary>
        private static PelviMex.SystemInformation.IValue GetFirstDevicePropertyFromAsapiForCaps(asapi.DeviceCapability capability, string propertyName)
        {
            if (LOG.IsDebugEnabled) {
                LOG.Debug("Attempting to get first property: " + propertyName + " from capabilities: " + capability.toString());
            }
            var devices = asapicsharp.getDevices(capability);
            foreach (var device in devices)
            {
                if (device == null) 
                {
                    LOG.Debug("Null device found during iteration");
                    continue;
                }
                if (LOG.IsDebugEnabled) 
                {
                    LOG.Debug("Found a device that meets the capabilities: " + device.name());
                }

                if (propertyName == "{DeviceName}")
                {
                    var devicename = device.name();
                    SignalEndPropertyRetrieval();
                    return new StringValue(devicename);
                }
                else if (propertyName == "{GUID}")
                {
                    if (LOG.IsDebugEnabled)
                    {
                        LOG.Debug("Returning value: " + device.guid());
                    }
                    var deviceguid = device.guid();
                    SignalEndPropertyRetrieval();
                    return new StringValue(deviceguid);
                }
                // When the device lacks the property, this returns null and the search moves on to
                // the next device.
                var prop = device.property(propertyName);
                if (prop != null)
                {
                    if (LOG.IsDebugEnabled) 
                    {
                        LOG.Debug("Returning value: " + prop.value().toString());
                    }
                    var propvalue = prop.value();
                    SignalEndPropertyRetrieval();
                    return new MeldanixValue(propvalue);
                }
            }
            LOG.Debug("Failed to find the property!");
            SignalEndPropertyRetrieval();
            // Null means no device with this capability has the property.
            return null;
        }

        /// <summary>
        /// Same routing as GetFirstDeviceProperty, except that during shutdown it returns an empty
        /// list.
        /// </summary>
        public static List<PelviMex.SystemInformation.IProperties> GetDeviceProperties(
            string capability, ICollection<string> requiredProperties, ICollection<string> optionalProperties)
        {
            if (MainController.Instance.ExitInitiated)
            {
                return new List<PelviMex.SystemInformation.IProperties>(0);
            }

            if (MainController.Instance.EnumerationManager.MachineEnumeratedState == meldanix.interfaces.EnumerationState.ENUMERATED_STATE)
            {
                SignalStartPropertyRetrieval();
                return GetDevicePropertiesFromAsapi(capability, requiredProperties, optionalProperties);
            }
            return GetDevicePropertiesFromCache(capability, requiredProperties, optionalProperties);
        }

        /// <summary>
        /// Builds one Properties bag per device with the capability and keeps only devices that
        /// supply every required property; optional properties are added when present. A null
        /// required list yields an empty list, while a null optional list is logged and treated as
        /// empty.
        /// </summary>
        private static List<PelviMex.SystemInformation.IProperties> GetDevicePropertiesFromAsapi(string capability, ICollection<string> requiredProperties, IEnumerable<string> optionalProperties)
        {
            LOG.Debug("Entering GetDevicePropertiesFromAsapi");
            LOG.Debug("Getting properties from asapi for capability: " + capability);

            if (requiredProperties == null)
            {
                LOG.Error("requiredProperties is null");
                return new List<PelviMex.SystemInformation.IProperties>(0);
            }

            if (optionalProperties == null)
            {
                LOG.Error("optionalProperties is null");
            }

            var caps = DeviceCapability.getConstantByString(capability.Trim(), false);
            var result = new List<PelviMex.SystemInformation.IProperties>();
            var devices = asapicsharp.getDevices(caps);
            if (LOG.IsDebugEnabled)
            {
                LOG.Debug("Found " + devices.Count + " devices");
            }
            foreach (var device in devices)
            {
            	if (device == null) 
            	{
            		LOG.Debug("Null device found during iteration");
            		continue;
            	}
            	
                if (LOG.IsDebugEnabled) 
                {
                    LOG.Debug("Found a device that meets the capabilities: " + device.name());
                }
                // A fresh bag is made for each device, so values never carry over between devices.
                var properties = new Properties();
                //Retrieving required properties
                foreach (string reqProperty in requiredProperties)
                {
                    if (reqProperty == "{DeviceName}")
                    {
                        properties.Add(reqProperty, new StringValue(device.name()));
                        continue;
                    }
                    else if (reqProperty == "{GUID}")
                    {
                        if (LOG.IsDebugEnabled) 
                        {
                            LOG.Debug("Adding required {GUID}: " + device.guid());
                        }
                        properties.Add(reqProperty, new StringValue(device.guid()));
                        continue;
                    }
                    // A property that exists but has a null value is still recorded, as null, and
                    // counts toward the required total; only an absent property rejects the
                    // device.
                    var prop = device.property(reqProperty);
                    LOG.Debug("Got the thevide property and is : " + (prop == null ? " null " : " not null"));
                    if (prop != null)
                    {
                        if (prop.value() != null)
                        {
                            LOG.Debug("device property value not null");
                            if (LOG.IsDebugEnabled) {
                                LOG.Debug("Adding required property: " + reqProperty + ", value: " + prop.value().toString());
                            }
                            properties.Add(reqProperty, new MeldanixValue(prop.value()));
                        }
                        else
                        {
                            properties.Add(reqProperty, null);
                        }
                    }
                    else
                    {
                        LOG.Debug("Failed to find required property: " + reqProperty);
                        // Stops at the first missing required property, which leaves the bag short
                        // so the count check below drops this device.
                        break;
                    }
                }
                LOG.Debug("Done with first foreach");

                //Adding the rest
                if (properties.Count >= requiredProperties.Count)
                {
                    foreach (string property in optionalProperties ?? new string[0])
                    {
                        if (property == "{DeviceName}")
                        {
                            properties.Add(property, new StringValue(device.name()));
                            continue;
                        }
                        else if (property == "{GUID}")
                        {
                            if (LOG.IsDebugEnabled) 
                            {
                                LOG.Debug("Adding optional {GUID}: " + device.guid());
                            }
                            properties.Add(property, new StringValue(device.guid()));
                            continue;
                        }
                        var pro = device.property(property);
                        // Optional properties that are absent or have a null value are left out
                        // here, whereas the cache path stores null for them.
                        if (pro != null)
                        {
                            if (pro.value() != null) 
                            {
                                if (LOG.IsDebugEnabled) {
                                    LOG.Debug("Adding optional property: " + property + ", value: " + pro.value().toString());
                                }
                                properties.Add(property, new MeldanixValue(pro.value()));
                            }
                        }
                    }

                    result.Add(properties);
                    if (LOG.IsDebugEnabled) 
                    {
                        LOG.Debug("Done adding properties for device: " + device.name() + " " + device.guid());
                    }
                }
            }
            // One end signal covers the whole call, balancing the single start made in
            // GetDeviceProperties.
            SignalEndPropertyRetrieval();
            return result;
        }

        /// <summary>
        /// Name-to-value bag returned to callers; names are unique because Dictionary.Add throws on
        /// a repeated key.
        /// </summary>
        private class Properties : PelviMex.SystemInformation.IProperties
        {
            readonly Dictionary<string, PelviMex.SystemInformation.IValue> data = new Dictionary<string,PelviMex.SystemInformation.IValue>();
            public int Count { get { return data.Count; } }
            public void Add(string name, PelviMex.SystemInformation.IValue value) { data.Add(name, value); }
            public bool ContainsProperty(string propertyName) { return data.ContainsKey(propertyName); }
			/// <summary>
			/// Returns null when the name is missing, when its stored value is null, or when its
			/// type is neither STRING nor BOOL.
			/// </summary>
			public bool? GetBoolValue(string propertyName)
			{
				var prop = GetValue(propertyName);
				if (prop != null) 
				{
					switch (prop.Type)
    				{
						case ValueDataType.STRING:
						case ValueDataType.BOOL: return prop.ToBool();
    				}
    			}
				return null;
			}
            /// <summary>
            /// Accepts UINT32 as well as INT32 and reads both through ToInt32; other types and
            /// missing names give null.
            /// </summary>
            public int? GetIntValue(string propertyName)
            {
                var prop = GetValue(propertyName);
                if(prop != null) 
                {
                    switch (prop.Type) 
                    {
						case ValueDataType.UINT32:
						case ValueDataType.INT32: return prop.ToInt32();
                    }
                }
                return null;
            }
            public string GetStringValue(string propertyName) 
			{
				var prop = GetValue(propertyName);
				// Missing names and null-valued entries both read as an empty string.
				return prop != null ? prop.ToString() : "";
			}
            /// <summary>
            /// Returns null both for a missing name and for one stored with a null value;
            /// ContainsProperty tells the two apart.
            /// </summary>
            public PelviMex.SystemInformation.IValue GetValue(string propertyName) { return data.ContainsKey(propertyName) ? data[propertyName] : null; }
		}

        /// <summary>
        /// Immutable record of one registration: the capability as given and its asapi constant,
        /// the property names to watch, the delegate to run, and the owner name used for
        /// replacement and removal.
        /// </summary>
        private class ObserverStorage {
            public asapi.DeviceCapability DeviceCapability { get; private set; }
            public string Capability { get; private set;}
            public ICollection<string> ObservedProperties { get; private set;}
            public ExecuteOperationDelegate OnUpdate { get; private set;}
            public string AddOn { get; private set;}
            public ObserverStorage(string capability, ICollection<string> properties, ExecuteOperationDelegate onUpdate, string addOn) {
                DeviceCapability = asapi.DeviceCapability.getConstantByString(capability.Trim(), false);
                Capability = capability;
                ObservedProperties = properties;
                OnUpdate = onUpdate;
                AddOn = addOn;
            }
        }

        /// <summary>
        /// When enumerated, the registration goes straight to the live observer; otherwise it waits
        /// in CachedObservers until ClearPropertyCache moves it across. ObserverLock stops this
        /// choice from interleaving with that move.
        /// </summary>
        public static void RegisterPropertyUpdates(string capability, ICollection<string> properties, ExecuteOperationDelegate onUpdate, string addOn)
        {
        	lock (ObserverLock) 
        	{
	        	if (MainController.Instance.EnumerationManager.MachineEnumeratedState == meldanix.interfaces.EnumerationState.ENUMERATED_STATE) 
				{	//Not currently enumerating, add into regular cache
					Observer.AddObserver(new ObserverStorage(capability, properties, onUpdate, addOn));
				}
				else
				{	//Currently enumerating, just cache the observer until information is sent out
					CachedObservers.Add(new ObserverStorage(capability, properties, onUpdate, addOn));
				}
			}
		}

        /// <summary>
        /// Live removal matches both capability and owner name, whereas removal from
        /// CachedObservers matches the owner name alone, across all capabilities.
        /// </summary>
        public static void UnregisterObserver(string capabilities, string addOn)
        {
        	lock (ObserverLock) 
        	{			
				if (MainController.Instance.EnumerationManager.MachineEnumeratedState == meldanix.interfaces.EnumerationState.ENUMERATED_STATE) 
				{	//Not currently enumerating, remove from regular cache
					Observer.RemoveObserver(capabilities, addOn);
				}
				else
				{	//Currently enumerating, remove from cache observer
					// The index advances only when nothing was removed, so after RemoveAt the
					// element that shifted into slot i is still checked.
					for (int i = 0; i < CachedObservers.Count;) 
					{
        				var st = CachedObservers[i];
        				if (st.AddOn == addOn) 
        				{
        					CachedObservers.RemoveAt(i);
						}
						else 
						{
							i++;
						}
					}
				}
			}
		}

        /// <summary>
        /// asapi enumeration listener that holds registrations grouped by capability string; it
        /// registers itself with the enumeration manager when constructed.
        /// </summary>
        private class PropertyObserver : EnumerationObserver {
            readonly Dictionary<string, List<ObserverStorage>> observers = new Dictionary<string, List<ObserverStorage>>();

            internal PropertyObserver() 
            {
                MainController.Instance.EnumerationManager.RegisterEnumerationObserver(this);
            }
            
            public void AddObserver(ObserverStorage observer)
            {
            	lock (observers)
            	{
	            	if (!observers.ContainsKey(observer.Capability)) 
	            	{
	            		observers.Add(observer.Capability, new List<ObserverStorage>());
	            	}
	            	// For a non-empty owner name, earlier registrations by the same owner under
	            	// this capability are removed first, so each owner keeps only its newest one
	            	// per capability. Registrations with an empty or null owner name accumulate.
	            	if (!String.IsNullOrEmpty(observer.AddOn)) 
	            	{
	            		//Gets rid of multiple observers and leaves the newest in place
	            		RemoveObserver(observers[observer.Capability], observer.AddOn);
	            	}
	            	observers[observer.Capability].Add(observer);
            	}
            }
            
            /// <summary>
            /// Removes every entry with the given owner name in place, advancing the index only
            /// when nothing was removed.
            /// </summary>
            static void RemoveObserver(IList<ObserverStorage> list, string addOnName) 
            {
            	for (int i = 0; i < list.Count;) 
            	{
    				var st = list[i];
    				if (st.AddOn == addOnName) 
    				{
    					list.RemoveAt(i);
					}
					else 
					{
						i++;
					}
				}
            }
            
            public void RemoveObserver(string capability, string addOnName)
            {
            	lock (observers)
            	{
	            	if (observers.ContainsKey(capability)) 
            		{
	            		RemoveObserver(observers[capability], addOnName);
            		}
            	}
            }

            /// <summary>
            /// When a device is added or removed, collects the delegates of every capability group
            /// the device satisfies and runs them together on a thread-pool thread, so the asapi
            /// callback is not blocked.
            /// </summary>
            void RunDeviceObservers(Device device) 
            {
                if (MainController.Instance.ExitInitiated) 
                {
                    return;
                }

                var executors = new List<ExecuteOperationDelegate>();
                lock (observers)
                {
                	foreach (var kvp in observers)
                	{
                		// Only the first entry's asapi capability is tested; all entries in a
                		// group were keyed by the same capability string.
                		if (kvp.Value.Count > 0 && device.capabilities().isCapable(kvp.Value[0].DeviceCapability))
                		{
                			kvp.Value.ForEach(o => executors.Add(o.OnUpdate));
                			if (LOG.IsDebugEnabled) 
                			{
                				LOG.Debug("Running observer delegates for capability " + kvp.Value[0].Capability + ". ");
                			}
                		}
                	}
                }
               	if (executors.Count > 0)
               	{
               		// Delegates are copied out under the lock and run after it is released, so a
               		// delegate can register or unregister without blocking on observers.
               		System.Threading.ThreadPool.QueueUserWorkItem(o => executors.ForEach(f => f()));
               	}
            }

            /// <summary>
            /// When a property is added, changed or about to be removed, runs on the calling thread
            /// each delegate whose group matches the device and whose watched names include the
            /// property's key.
            /// </summary>
            void RunPropertyObservers(Device device, DeviceProperty property) 
            {
                if (MainController.Instance.ExitInitiated) 
                {
                    return;
                }

                if (device == null) 
                {
                	LOG.Error("PropertyUtility.RunPropertyObservers' device is null");
                	return;
                }
                if (property == null)
                {
                	LOG.Error("PropertyUtility.RunPropertyObservers' property is null");
                	return;
                }
                if (property.key() == null)
                {
                	LOG.Error("PropertyUtility.RunPropertyObservers' property.key() is null");
                	return;
                }
                if (observers == null)
                {
                	LOG.Error("PropertyUtility.RunPropertyObservers' observers is null");
                	return;
                }
                
                var executors = new List<ExecuteOperationDelegate>();
                lock (observers) 
                {
                	foreach (var kvp in observers)
                	{
                		if (kvp.Key == null) 
                		{
                			LOG.Error("PropertyUtility.RunPropertyObservers' kvp.Key is null");
                		}
                		if (kvp.Value == null)
                		{
                			LOG.Error("PropertyUtility.RunPropertyObservers' kvp.Value is null");
                			continue;
                		}
                		if (kvp.Value.Count > 0 && device.capabilities().isCapable(kvp.Value[0].DeviceCapability))
                		{
                			for (int i=0; i < kvp.Value.Count; i++) {
                				if (kvp.Value[i].ObservedProperties == null)
		                		{
		                			LOG.Error("PropertyUtility.RunPropertyObservers' kvp.Value["+i+"].Properties is null");
		                			continue;
		                		}
	                			if (kvp.Value[i].ObservedProperties.Contains(property.key())) 
	                			{
	                				if (kvp.Value[i] == null)
			                		{
			                			LOG.Error("PropertyUtility.RunPropertyObservers' kvp.Value["+i+"] is null");
			                			continue;
			                		}
			                		if (kvp.Value[i].OnUpdate == null)
			                		{
			                			LOG.Error("PropertyUtility.RunPropertyObservers' kvp.Value["+i+"].OnUpdate is null");
			                			continue;
			                		}
	                				executors.Add(kvp.Value[i].OnUpdate);
	                				LOG.Debug("Running observer delegates for property " + property.key() + ". ");
	                			}
	                		}
                		}
                	}
                }
                // Runs outside the lock, synchronously and in collection order; an exception from
                // one delegate propagates and the remaining ones are not run.
                executors.ForEach(f => f());
            }
            
        	public override void handleAlert(asapi.Alert alert) { }
            public override void handleDeviceAboutToBeRemoved(asapi.Device device) { }
        	/// <summary>
        	/// Both removal and addition of a device trigger device-level observers; the
        	/// about-to-be-removed notice and the enumeration summaries are ignored.
        	/// </summary>
        	public override void handleDeviceRemoved(asapi.Device device) { RunDeviceObservers(device); }
        	public override void handleNewDevice(asapi.Device device) { RunDeviceObservers(device); }
        	public override void handleNewProperty(asapi.Device device, asapi.DeviceProperty property) { RunPropertyObservers(device, property); }
        	/// <summary>
        	/// Only the post-change notice triggers observers; the about-to-change notice is
        	/// ignored.
        	/// </summary>
        	public override void handlePropertyAboutToBeChanged(asapi.Device device, asapi.DeviceProperty oldProperty, asapi.DeviceProperty newProperty) { }
        	public override void handlePropertyAboutToBeRemoved(asapi.Device device, asapi.DeviceProperty property) { RunPropertyObservers(device, property); }
        	public override void handlePropertyChanged(asapi.Device device, asapi.DeviceProperty newProperty) { RunPropertyObservers(device, newProperty); }
        	public override void handleTestEnumerationCompleted(string module, uint testsEnumerated, double seconds) { }
        	public override void handleTestEnumerationFailed(string module, string details, double seconds) { }
        	public override void handleDeviceEnumerationCompleted(string module, uint devicesEnumerated, double seconds) { }
        	public override void handleDeviceEnumerationFailed(string module, string details, double seconds) { }
        }

        /// <summary>
        /// Created on first use of Observer, which also registers it with the enumeration manager.
        /// </summary>
        private static PropertyObserver _observer;
        /// <summary>
        /// Registrations made while the machine was not enumerated, waiting for ClearPropertyCache;
        /// guarded by ObserverLock.
        /// </summary>
        static readonly List<ObserverStorage> CachedObservers = new List<ObserverStorage>();
        static PropertyObserver Observer
        {
        	get
	        {
        		lock(Locker)
        		{
		            // Creation happens under Locker, so two first callers cannot each create and
		            // register an observer.
		            if (_observer == null) _observer = new PropertyObserver();
        		}
	            return _observer;
	        }
	    }
	    static readonly object ObserverLock = new object();
        static readonly object Locker = new object();
        static readonly object CacheLock = new object();

        /// <summary>
        /// Snapshot of every device, in which each entry pairs the device's capabilities text with
        /// a map of property name to value. A list is used because several devices can share the
        /// same capabilities text.
        /// </summary>
        static List<KeyValuePair<string, Dictionary<string, PelviMex.SystemInformation.IValue>>> _propertyCache;

        static List<KeyValuePair<string, Dictionary<string, PelviMex.SystemInformation.IValue>>> PropertyCache
        {
            get
            {
            	lock (CacheLock) 
            	{
            		if(_propertyCache == null) {
            			_propertyCache = new List<KeyValuePair<string, Dictionary<string, PelviMex.SystemInformation.IValue>>>();
            		}
            	}
                return _propertyCache;
            }
        }

        /// <summary>
        /// Appends one entry per non-null device from asapi, holding its top-level properties that
        /// have a value plus {DeviceName} and {GUID}; it does not empty the list first. The
        /// PropertyCache getter takes CacheLock again, which works because a C# lock is reentrant
        /// on the same thread.
        /// </summary>
        public static void BuildPropertyCache()
        {
        	lock (CacheLock) 
        	{
	            var devices = asapicsharp.getDevices(); // get all the devices on the system
	            foreach (var device in devices) // add each device to the cache
	            {
	            	if (device == null) continue;
	                var devicePropertyBag = new KeyValuePair<string, Dictionary<string, PelviMex.SystemInformation.IValue>> (device.capabilities().toString(), new Dictionary<string, PelviMex.SystemInformation.IValue>());
	                LOG.Debug("Adding device: " + device.capabilities().toString());
	                var count = device.topPropertyCount(); // get the amount of properties this device has
	                LOG.Debug("Device property count: " + count);
	                var properties = device.topProperties(); // get all the properties
	                foreach (var prop in properties) // add each property to the cache
	                {
	                    if (prop != null && prop.value() != null) 
	                    {
	                        // Assigning through the indexer lets a later property with the same
	                        // key overwrite an earlier one instead of throwing.
	                        devicePropertyBag.Value[prop.key()] = new MeldanixValue(prop.value());
	                        LOG.Debug ("Adding property " + prop.key () + ". Value: " + prop.value().toString());
	                    }
	                }
	                // These are written after the device's own properties, so the
	                // pseudo-properties replace any property with the same key.
	                devicePropertyBag.Value["{DeviceName}"] = new StringValue(device.name());
	                LOG.Debug("Adding property DeviceName. Value: " + device.name());
	                devicePropertyBag.Value["{GUID}"] = new StringValue(device.guid());
	                LOG.Debug("Adding property GUID. Value: " + device.guid());
	                PropertyCache.Add(devicePropertyBag); // add the device and property bag to the cache
	            }
            }
        }

        /// <summary>
        /// Empties the snapshot, then promotes every waiting registration into the live observer
        /// and calls each one's delegate once. The delegates run after both locks are released.
        /// </summary>
        public static void ClearPropertyCache()
        {
            lock(CacheLock)
            {
                PropertyCache.Clear();
            }
            //Start alerting observers about changes
            var changes = new List<ExecuteOperationDelegate>();
            lock(ObserverLock) 
            {
            	foreach (var o in CachedObservers) 
            	{
    				if (o.OnUpdate != null) {
    					changes.Add(o.OnUpdate);
					}
					Observer.AddObserver(o);
				}
				CachedObservers.Clear();
			}
			changes.ForEach(f => f());
        }

        static PelviMex.SystemInformation.IValue GetFirstDevicePropertyFromCache(string capability, string property) 
        {
			lock (CacheLock) 
			{
				// Substring match on the capabilities text, so a capability name matches any
				// capabilities string that contains it. Devices are tried in cache order, and the
				// first one with the property wins.
				var retrievedPairList = PropertyCache.FindAll(pair => pair.Key.Contains(capability));
				foreach (KeyValuePair<string, Dictionary<string, PelviMex.SystemInformation.IValue>> kvp in retrievedPairList)
				{
                    PelviMex.SystemInformation.IValue valueToReturn;
                    if (kvp.Value.TryGetValue(property, out valueToReturn))
					{
						return valueToReturn;
					}
				}
			}
			return null;
		}

        /// <summary>
        /// Cache counterpart of GetDevicePropertiesFromAsapi: a device qualifies only if it has
        /// every required property, and optional properties missing from the cache are stored as
        /// null.
        /// </summary>
        static List<PelviMex.SystemInformation.IProperties> GetDevicePropertiesFromCache(string capabilities, ICollection<string> requiredProperties, ICollection<string> optionalProperties)
        {
            var propertyList = new List<PelviMex.SystemInformation.IProperties>();
            lock (CacheLock) 
            {
	            var retrievedPairList = PropertyCache.FindAll(pair => pair.Key.Contains(capabilities));
	            if (retrievedPairList.Count > 0)
	            {
	                foreach (var kvp in retrievedPairList)
	                {
	                    var properties = new Properties();
	
	                    //Retrieving required properties
	                    foreach (string requiredProperty in requiredProperties)
	                    {
                            PelviMex.SystemInformation.IValue retVal;
                            if (!kvp.Value.TryGetValue(requiredProperty, out retVal))
	                        {
	                            // A missing required property stops filling, which leaves the bag
	                            // short of the count expected below.
	                            break;
	                        }
	                        properties.Add(requiredProperty, retVal);
	                    }
	                    if(optionalProperties != null)
	                    {
	                        foreach (string property in optionalProperties)
                            {
                                PelviMex.SystemInformation.IValue retVal;
                                if (kvp.Value.TryGetValue(property, out retVal))
                                {
                                    properties.Add(property, retVal);
                                }
                                else
                                {
                                    properties.Add(property, null);
                                }
	                        }
	                    }
	                    // Worked example: 2 required and 3 optional names need 5 entries. A device
	                    // missing one required name holds at most 1 required entry plus 3 optional
	                    // ones, totals at most 4, and is left out.
	                    if(properties.Count == requiredProperties.Count + (optionalProperties != null ? optionalProperties.Count : 0))
	                    {
	                        propertyList.Add(properties);
	                    }
	                }
	            }
            }
            return propertyList;
        }
    }
}
