/*
 * Static helpers that read asapi Device objects for display and testing. They decide whether a
 * device can run tests or should be shown, build its status text, icon and identifier string, and
 * wrap devices and properties as IDevice and IProperty. MeldanixDevice keeps only the guid and
 * name and looks the device up again by guid on every member call, so its results follow the
 * engine's current state. If the device is no longer found, those calls return an empty list,
 * null, "" or false. MeldanixProperty instead copies its values and its whole child tree when it
 * is constructed.
 */
using System;
using System.Collections.Generic;
using PelviMex;
using PelviMex.SystemInformation;
using asapi;
using meldanix.controllers;
using meldanix.models.engine;
using meldanix.models.properties;
using meldanix.models.sysinfo;

namespace meldanix.models.device
{
    using System.Drawing;

    public class DeviceUtility
    {
        [Obsolete("This includes a virtual printer check that should be done in the engine when tests are associated")]
        public static bool CanRunTests_old(Device device)
        {
            // Virtual printers are rejected before the state is checked. After that only
            // FUNCTIONAL returns true, and any state other than the three tested also falls
            // through to false.
            if (device.deviceType().operatorEquals(DeviceCapability.Printer()))
            {
                DeviceProperty isVirtPrint = device.property("IsVirtualPrinter");
                if (isVirtPrint != null && isVirtPrint.value().toBool())
                {
                    return false;
                }
            }

            if (device.deviceState().operatorEquals(DeviceState.MISCONFIGURED()))
            {
                return false;
            }
            if (device.deviceState().operatorEquals(DeviceState.DISABLED()))
            {
                return false;
            }
            if (device.deviceState().operatorEquals(DeviceState.FUNCTIONAL()))
            {
                return true;
            }

            return false;
        }

        public static string DeviceStatus(Device device)
        {
            // A device with no tests reports the DISABLED text whatever its actual state;
            // otherwise the state's string is used as the localization key.
            if (device.firstTest() == null)
            {
                return MeldanixLocalization.GetString("DISABLED");
            }

            return MeldanixLocalization.GetString(device.deviceState().toString());
        }

        public static bool DisplayDevice(Device device)
        {
            Test firstTest = device.firstTest();
            DeviceState state = device.deviceState();
            // A device is hidden only when it is FUNCTIONAL and has no tests; for example, a
            // misconfigured device with no tests is still shown.
            return firstTest != null || state.operatorNotEquals(DeviceState.FUNCTIONAL());
        }

        public static bool CanRunTests(Device device)
        {
            Test firstTest = device.firstTest();
            // Decided by the first test alone, whereas MeldanixDevice.CanRunTests counts tests()
            // instead.
            return firstTest != null;
        }

        public static Image GetDeviceImage(Device device, string icon)
        {
            if (device.deviceType().operatorEquals(DeviceCapability.Printer()))
            {
                DeviceProperty isDefaultPrint = device.property("IsDefaultPrinter");
                // The default printer returns the shared default-printer icon directly: it is not
                // cloned and gets no disabled overlay, even when the device has no tests.
                if (isDefaultPrint != null && isDefaultPrint.value().toBool())
                {
                    return ImageManagerBase<Image, ImageManagerFactory>.GetImage48(DeviceCapability.DefaultPrinter().iconName());
                }
            }
            // The copy is what gets drawn on, so the image returned by GetImage48 itself is left
            // unchanged.
            Image img = (Image)ImageManagerBase<Image, ImageManagerFactory>.GetImage48(icon).Clone();
            if (!CanRunTests(device))
            {
                using (Graphics graph = Graphics.FromImage(img))
                {
                    Image disabled = ImageManagerBase<Image, ImageManagerFactory>.GetImage24("disabled");
                    // Draws the disabled badge at offset (24,24) with size 24 by 24, which is the
                    // bottom-right quarter when the icon is 48 by 48.
                    graph.DrawImage(disabled, 24, 24, 24, 24);

                }
            }
            return img;
        }

        public static string GetUniqueGAPIDeviceIdentifier(Device device)
        {
            // Example: type string "Disk", name "Drive0" and guid "1234" give
            // "Disk_Drive0_guid_1234".
            return device.deviceType().toString() + "_" + device.name() + "_guid_" + device.guid();
        }

        public static IEnumerable<IDevice> GetDevicesByCapability(string capability)
        {
            // Surrounding whitespace is trimmed from the capability text before the lookup.
            return GetDevices(asapicsharp.getDevices(DeviceCapability.getConstantByString(capability.Trim(), false)));
        }

        public static IEnumerable<IDevice> GetAllDevices()
        {
            return GetDevices(asapicsharp.getDevices());
        }

        public static IEnumerable<IDevice> GetTestableDevices()
        {
            return GetTestableDevices(asapicsharp.getDevices());
        }

        /// <summary>
        /// Keeps only non-null devices that have a first test, the same rule CanRunTests uses.
        /// </summary>
        private static IEnumerable<IDevice> GetTestableDevices(Device_Vector asapiDevices)
        {
            var ret = new List<IDevice>();
            foreach (Device d in asapiDevices)
            {
                if (d != null && d.firstTest() != null)
                {
                    ret.Add(new MeldanixDevice(d));
                }
            }

            return ret;
        }

        /// <summary>
        /// Wraps every non-null device in the vector, keeping vector order.
        /// </summary>
        private static IEnumerable<IDevice> GetDevices(Device_Vector asapiDevices)
        {
            var ret = new List<IDevice>();
            foreach (Device d in asapiDevices)
            {
                if (d != null)
                {
                    ret.Add(new MeldanixDevice(d));
                }
            }

            return ret;
        }

        public static IDevice GetDeviceByGuid(string guid)
        {
            // Returns null rather than a wrapper when the engine knows no device with this guid.
            var asapiDevice = asapicsharp.deviceByGuid(guid);
            if (asapiDevice == null)
            {
                return null;
            }

            return new MeldanixDevice(asapiDevice);
        }

        public static IDevice GetDeviceFromAsapiDevice(Device d)
        {
            // There is no null check here, so a null device fails in the MeldanixDevice
            // constructor when it reads guid().
            return new MeldanixDevice(d);
        }

        public static List<DeviceCapability> ConvertDeviceCapabilityStrings(IEnumerable<string> capabilities)
        {
            var ret = new List<DeviceCapability>();
            foreach (string c in capabilities)
            {
                // Each string is trimmed, and order and duplicates are kept, giving one capability
                // per input string.
                ret.Add(DeviceCapability.getConstantByString(c.Trim(), false));
            }
            return ret;
        }

        private class MeldanixDevice : IDevice
        {
            public MeldanixDevice(Device device)
            {
                // Only the guid and name are copied; the guid is the key GetDevice uses on every
                // later call.
                Id = device.guid();
                Label = device.name();
            }

            #region IDevice members

            public string Id { get; private set; }

            public string Label { get; private set; }

            public IEnumerable<IDevice> GetChildDevices()
            {
                var devices = new List<IDevice>();
                Device d = GetDevice();
                if (d != null)
                {
                    // Only direct children are wrapped, and each child wrapper later looks itself
                    // up by its own guid.
                    Device_Vector children = d.children();
                    foreach (Device child in children)
                    {
                        if (child != null)
                        {
                            devices.Add(new MeldanixDevice(child));
                        }
                    }
                }

                return devices;
            }

            public IEnumerable<IProperty> GetProperties()
            {
                var devProps = new List<IProperty>();
                Device d = GetDevice();
                if (d != null)
                {
                    // Only top-level properties are listed here; their children come from each
                    // MeldanixProperty's ChildProperties.
                    DeviceProperty_Vector props = d.topProperties();
                    foreach (DeviceProperty p in props)
                    {
                        if (p != null)
                        {
                            devProps.Add(new MeldanixProperty(p, d));
                        }
                    }
                }

                return devProps;
            }

            public IProperty GetProperty(string id)
            {
                Device d = GetDevice();
                if (d == null)
                {
                    return null;
                }

                // Looks the key up on the freshly fetched device; an unknown key gives null.
                DeviceProperty found = d.property(id);
                if (found != null)
                {
                    return new MeldanixProperty(found, d);
                }
                return null;
            }

            public string GetDeviceCapabilities()
            {
                Device d = GetDevice();
                if (d != null)
                {
                    return d.capabilities().toString();
                }

                return "";
            }

            public bool CanRunTests()
            {
                Device d = GetDevice();
                if (d == null)
                {
                    return false;
                }

                // True when the engine lists at least one test for the device.
                return d.tests().Count > 0;
            }

            #endregion

            private Device GetDevice()
            {
                // Called on each member access, so the device is looked up every time instead of
                // being held.
                return asapicsharp.deviceByGuid(Id);
            }
        }

        private class MeldanixProperty : IProperty
        {
            public MeldanixProperty(DeviceProperty deviceProperty, Device parent)
            {
                Label = deviceProperty.localizedName();
                Id = deviceProperty.key();
                asapi.Value val = deviceProperty.value();
                // Value stays null when the property has no value.
                Value = val == null ? null : new MeldanixValue(val);
                Description = deviceProperty.localizedDescription();
                // Children are fetched relative to the parent device and wrapped recursively, so
                // building a top-level property copies its entire subtree at once.
                DeviceProperty_Vector children = deviceProperty.children(parent);
                foreach (DeviceProperty prop in children)
                {
                    if (prop != null)
                    {
                        childProperties.Add(new MeldanixProperty(prop, parent));
                    }
                }
            }

            public IValue Value { get; private set; }
            private readonly List<IProperty> childProperties = new List<IProperty>();
            public IEnumerable<IProperty> ChildProperties { get { return childProperties; } }
            public string Description { get; private set; }
            public string Id { get; private set; }
            public string Label { get; private set; }
        }
    }
}
