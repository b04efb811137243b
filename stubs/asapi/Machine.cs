// Stand-in for the device enumeration of the native diagnostic engine (not this program's code):
// the machine it reports is read from an XML machine description named by the setting
// "asapi.machine.description" of module "cui" (see install/Configuration/machine.xml).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using meldanix;

namespace asapi
{
    internal static class Machine
    {
        public const string DescriptionSetting = "asapi.machine.description";
        public static readonly object Sync = new object();
        public static readonly List<Device> Devices = new List<Device>();
        public static readonly List<Alert> Alerts = new List<Alert>();
        public static readonly List<EnumerationObserver> EnumerationObservers = new List<EnumerationObserver>();
        public static XElement Description;
        public static string LoadedXml;

        public static Device Root
        {
            get
            {
                lock (Sync)
                {
                    return Devices.FirstOrDefault(d => d.Parent == null);
                }
            }
        }

        public static string DescriptionPath()
        {
            meldanix.MeldanixStringReference value = new meldanix.MeldanixStringReference();
            return SwigHandles.LocalPath(meldanix.Resource.getSetting("cui", DescriptionSetting, value) && value.toString().Length > 0 ? value.toString() : @"Configuration\machine.xml");
        }

        public static void Close()
        {
            List<Device> gone;
            List<Alert> goneAlerts;
            lock (Sync)
            {
                gone = Devices.ToList();
                goneAlerts = Alerts.ToList();
                Devices.Clear();
                Alerts.Clear();
                Description = null;
                LoadedXml = null;
            }
            foreach (Alert a in goneAlerts)
            {
                Notify(o => o.handleAlertRemoved(a));
            }
            foreach (Device d in Enumerable.Reverse(gone))
            {
                Notify(o => o.handleDeviceRemoved(d));
            }
        }

        /// <summary>Reads a machine description (or a cache written from one) and reports it to the observers.</summary>
        public static void Load(string path, DeviceCapability only)
        {
            System.DateTime start = System.DateTime.Now;
            string module = Path.GetFileName(path), xml;
            XElement root;
            var devices = new List<Device>();
            try
            {
                xml = File.ReadAllText(SwigHandles.LocalPath(path));
                root = XElement.Parse(xml);
                foreach (XElement d in root.Elements("device"))
                {
                    Device.Read(d, null, devices);
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is System.Xml.XmlException || e is FormatException || e is ArgumentException)
            {
                Close();
                Notify(o => o.handleDeviceEnumerationFailed(module, e.Message, (System.DateTime.Now - start).TotalSeconds));
                Notify(o => o.handleEnumerationComplete(false));
                return;
            }
            if (only != null && !only.isCapable(DeviceCapability.ALL()))
            {
                devices = devices.Where(d => d.Parent == null || d.capabilities().isCapable(only)).ToList();
            }
            var alerts = root.Elements("alert").Select(a => Alert.Read(a, devices)).ToList();
            Close();
            lock (Sync)
            {
                Devices.AddRange(devices);
                Alerts.AddRange(alerts);
                Description = root;
                LoadedXml = xml;
            }
            double seconds = (System.DateTime.Now - start).TotalSeconds;
            foreach (Device d in devices)
            {
                Notify(o => o.handleNewDevice(d));
                foreach (DeviceProperty p in d.Properties)
                {
                    Notify(o => o.handleNewProperty(d, p));
                }
            }
            Notify(o => o.handleDeviceEnumerationCompleted(module, (uint)devices.Count, seconds));
            Notify(o => o.handleTestEnumerationCompleted(module, (uint)devices.Sum(d => d.Tests.Count), seconds));
            foreach (Alert a in alerts)
            {
                Notify(o => o.handleAlert(a));
                EventDataStore.RecordAlert(new AlertLog(a));
            }
            Notify(o => o.handleEnumerationComplete(true));
        }

        public static void Notify(Action<EnumerationObserver> call)
        {
            EnumerationObserver[] observers;
            lock (EnumerationObservers)
            {
                observers = EnumerationObservers.ToArray();
            }
            foreach (EnumerationObserver o in observers)
            {
                call(o);
            }
        }

        public static Device ByGuid(string guid)
        {
            lock (Sync)
            {
                return Devices.FirstOrDefault(d => d.guid() == guid);
            }
        }
    }
}
