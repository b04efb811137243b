/*
 * Lists the devices that the asapi engine reports as driver issues, along with the tips that
 * launch their device property page, and notifies registered callbacks when alerts change.
 * DisabledDevices reads the engine's alert list on each call, filters and deduplicates it through
 * EngineAlert, and numbers the results. A single DisabledDeviceObserver is created lazily on the
 * first registration and forwards alert additions and removals to every registered delegate.
 */
using asapi;
using TipType = asapi.TipType;
using AlertType = asapi.AlertType;
using IAlert = meldanix.interfaces.IAlert;
using meldanix.helpers.externalinterfaces;
using meldanix.models.alerts;
using PelviMex.SystemInformation;
using PelviMex.SystemInformation.OperatingSystem;
using System.Collections.Generic;
using System;

namespace meldanix.models.sysinfo
{
    /// <summary>
    /// Registers itself with asapi in its constructor and unregisters only through the explicit
    /// IDisposable.Dispose.
    /// </summary>
    internal class DisabledDeviceObserver : EnumerationObserver, IDisposable
    {
        List<PropertyUpdateDelegate> OnAlertsChanged = new List<PropertyUpdateDelegate>();

        public DisabledDeviceObserver()
        {
            asapicsharp.registerEnumerationObserver(this);
        }

        public void AddObserver(PropertyUpdateDelegate onUpdate)
        {
            OnAlertsChanged.Add(onUpdate);
        }

        /// <summary>
        /// Calls each registered delegate in registration order; a delegate that throws stops the
        /// ones after it from running.
        /// </summary>
        public void AlertsChanged()
        {
            OnAlertsChanged.ForEach( 
                delegate(PropertyUpdateDelegate del)
                {
                    del();
                });
        }

        /// <summary>
        /// Only alert additions and removals trigger callbacks; every other enumeration event is
        /// ignored.
        /// </summary>
        public override void handleAlert(Alert alert) { AlertsChanged(); }
        public override void handleAlertRemoved(Alert alert) { AlertsChanged(); }
        public override void handleAlertAboutToBeRemoved(Alert alert) { }
        public override void handleDeviceAboutToBeRemoved(Device device) { }
        public override void handleDeviceEnumerationCompleted(string module, uint devicesEnumerated, double seconds) { }
        public override void handleDeviceEnumerationFailed(string module, string details, double seconds) { }
        public override void handleDeviceRemoved(Device device) { }
        public override void handleEnumerationComplete(bool enumerationDataAvailable) { }
        public override void handleNewDevice(Device device) { }
        public override void handleNewProperty(Device device, DeviceProperty property) { }
        public override void handlePropertyAboutToBeChanged(Device device, DeviceProperty oldProperty, DeviceProperty newProperty) { }
        public override void handlePropertyAboutToBeRemoved(Device device, DeviceProperty property) { }
        public override void handlePropertyChanged(Device device, DeviceProperty newProperty) { }
        public override void handleTestEnumerationCompleted(string module, uint testsEnumerated, double seconds) { }
        public override void handleTestEnumerationFailed(string module, string details, double seconds) { }

        #region IDisposable Members

        void IDisposable.Dispose()
        {
            asapicsharp.unregisterEnumerationObserver(this);
        }

        #endregion
    }

    /// <summary>
    /// Allows the user to enable disabled devices from the UI.
    /// </summary>
    public class DisabledDevicesUtility
    {
        /// <summary>
        /// A read-only holder; Tips starts empty and is filled by DisabledDevices.
        /// </summary>
        private class DisabledDevice : IDisabledDevice, PelviMex.ILabeled
        {
            internal DisabledDevice(int index, string title)
            {
                this.Index = index;
                this.Label = title;
                this.Tips = new List<IAlertTip>();
            }

            public int Index { get; private set; }
            public string Label { get; private set; }
            public List<IAlertTip> Tips { get; private set; }
        }

        private class AlertTip : IAlertTip
        {
            internal AlertTip(string actionName, string actionText)
            {
                this.ActionName = actionName;
                this.ActionText = actionText;
            }

            public string ActionName { get; private set; }
            public string ActionText { get; private set; }
        }



        static private object locker = new object();
        static private DisabledDeviceObserver observer_ = null;
    
        /// <summary>
        /// Creates the observer at most once; the lock keeps concurrent first calls from
        /// constructing and registering two observers.
        /// </summary>
        static private DisabledDeviceObserver Observer
        {
            get
            {
                lock (locker)
                {
                    if (observer_ == null)
                        observer_ = new DisabledDeviceObserver();
                }
                return observer_;
            }
        }

        /// <summary>
        /// Returns list of disabled devices.
        /// </summary>
        public static List<IDisabledDevice> DisabledDevices()
        {
            // The alert list is read fresh on every call, and nothing is cached between calls.
            AlertList alerts = asapicsharp.alerts();
            List<IAlert> engineAlerts = new List<IAlert>();
            for(uint i = 0; i < alerts.size(); i++ )
            {
                Alert alert = alerts.get(i);
                // Only driver-issue alerts are considered, and of their tips only property page
                // launchers are kept.
                if (alert.type().operatorEquals(AlertType.DRIVER_ISSUE()))
                {
                    List<Tip> tips = new List<Tip>();
                    for (uint j = 0; j < alert.tipCount(); j++)
                    {
                        if (alert.tip(j).type().operatorEquals(TipType.DEV_PROP_PAGE_LAUNCHER_TIP()))
                        {
                            tips.Add(alert.tip(j));
                        }
                    }
                    IAlert engineAlert = new EngineAlert(alert, tips);
                    // Alerts hidden by EngineAlert.Show are dropped, and duplicates are removed
                    // with List.Contains, which relies on EngineAlert's equality.
                    if (engineAlert.Show && !engineAlerts.Contains(engineAlert))
                        engineAlerts.Add(engineAlert);
                }
            }

            List<IDisabledDevice> alertList = new List<IDisabledDevice>();
            // Index is the position in the filtered list, not in the engine's list. With alerts
            // [driver A, other B, driver C], both driver alerts shown, A gets 0 and C gets 1.
            for(int i = 0; i < engineAlerts.Count; i++)
            {
                DisabledDevice device = new DisabledDevice(i, engineAlerts[i].Title);
                // Tips are filtered by type again, and each one becomes a name from text() and a
                // text from extended_text().
                foreach (Tip tip in engineAlerts[i].Tips)
                {
                    if (tip.type().operatorEquals(TipType.DEV_PROP_PAGE_LAUNCHER_TIP()))
                    {
                        device.Tips.Add(new AlertTip(tip.text(), tip.extended_text()));
                    }
                }
                alertList.Add(device);
            }
            return alertList;
        }

        /// <summary>
        /// The first registration creates the observer, which starts the asapi subscription.
        /// </summary>
        public static void RegisterForDisabledDeviceUpdates(PropertyUpdateDelegate onUpdate)
        {
            Observer.AddObserver(onUpdate);
        }
    }
}
