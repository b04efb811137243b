/*
 * Reads sysinfo data for a device capability through the asapi library. One overload returns a
 * named property of the first device as text; the other returns every device that passes a
 * predicate.
 */
using System;
using System.Collections.Generic;
using asapi;
using meldanix.interfaces;

namespace meldanix.helpers.Utilities {
    public class UtilSysinfoProperty {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(UtilSysinfoProperty));

        /// <summary>
        /// Lookup a sysinfo devicecapability (i.e. SecurityCenter) and propety key, and return the value as a string
        /// </summary>
        public static string GetProperty(DeviceCapability dc, string propKey) {
            // An empty string is returned both when no device exists and when the property is
            // missing; only the missing device is logged.
            var propValue = "";
            var dvc = asapi.asapicsharp.firstDevice(dc);
            if (dvc != null) {
                var prop = dvc.property(propKey);
                if (prop != null)
                    propValue = prop.value().toString();
            } else {
                LOG.Error("UtilSysinfoProperty.GetProperty - failed to get device from asapi, devcap = " + dc.toString() +
                          ", prop = " + propKey);
            }
            return propValue;
        }

        /// <summary>
        /// Keeps the order in which getDevices yields the devices and returns an empty list when
        /// none match. A null predicate throws on the first device.
        /// </summary>
        public static List<Device> GetProperty(DeviceCapability dc, Predicate<Device> dp) {
            var dvcs = asapi.asapicsharp.getDevices(dc);
            var result = new List<Device>();
            foreach (var dvc in dvcs) {
                if (dp(dvc)) {
                    result.Add(dvc);
                }
            }

            return result;
        }
    }
}
