using System;
using meldanix.models.externalhelp;
using System.Collections.Generic;
using PelviMex.Actions;
using asapi;
using meldanix.views;
using PelviMex.AddOn;
using meldanix.controllers.simplerequest;
using meldanix.interfaces;
using PelviMex;
using PelviMex.View;
using PelviMex.Utilities;

namespace meldanix.models.eventdatastore
{
    /// <summary>
    /// Built-in profiler diff logger. ShouldHandleChange gates HandleChange for each device type
    /// name.
    /// </summary>
    public interface IProfilerDiffLogHandler
    {
        // Return true if this built-in handler should take responsibility for logging this device.
        bool ShouldHandleChange(string deviceTypeName);
        // Do the work of logging this device, including all of its properties.
        void HandleChange(string changeType, string deviceTypeName, string deviceName,
            Dictionary<string, PropertyNameValuePair> properties);
        // For each changed (non-added, non-removed) device, this will be called once after the change.
        // Properties KeyName are like GUID+Name+Version, which is the current handling in gatekeeper upload code.
        // Properties for the devices are old to new properties.
        void HandlePropertyChange(string propertyKey, string propertyName, Value oldProperty, Value newProperty);
        /// <summary>
        /// Ends a diff pass after the change callbacks above.
        /// </summary>
        void Finished();
    }
}
