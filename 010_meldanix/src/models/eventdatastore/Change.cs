/*
 * Models one reported device change (its ChangeType, device type and device name, plus an optional
 * property snapshot) and its per-property differences, each kept as a PropertyChange holding the
 * old and new values.
 */
using System.Collections.Generic;
using asapi;

namespace meldanix.models.eventdatastore
{
    public class Change
    {
        public readonly ChangeType ChangeType;
        public readonly string DeviceType;
        public readonly string DeviceName;
        /// <summary>
        /// Public and reassignable; it starts empty and is replaced by a copied snapshot when
        /// ProfilerDiffLogHandler saves properties.
        /// </summary>
        public Dictionary<string, PropertyNameValuePair> Properties;
        /// <summary>
        /// The setter is private, but callers add PropertyChange entries to the list directly.
        /// </summary>
        public List<PropertyChange> PropertyChanges { get; private set; }
        public Change(ChangeType changeType, string deviceType, string deviceName)
        {
            PropertyChanges = new List<PropertyChange>();

            this.ChangeType = changeType;
            this.DeviceType = deviceType;
            this.DeviceName = deviceName;
            
            this.Properties = new Dictionary<string, PropertyNameValuePair>();
        }

        
        
    }

    public class PropertyChange
    {
        public readonly string Key;
        public readonly string Name;
        public readonly Value OldValue;
        public readonly Value NewValue;

        public PropertyChange(string key, string name, Value oldValue, Value newValue)
        {
            this.Key = key;
            this.Name = name;
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }
    }

}
