/*
 * Contract for the component that connects to devices, enumerates hardware and system information,
 * loads cached results, and reports its phases through events, Has flags and registered observers.
 * It also exposes lists of hardware, sysinfo and non-functional devices.
 */
using System.Collections.Generic;
using asapi;

namespace meldanix.interfaces
{
    public delegate void EnumerationFinishedHandler(object source, EnumerationFinishedEventArgs args);
    public delegate void PreStartEnumerationHandler(object source, System.EventArgs args);

    /// <summary>
    /// ENUMERATED_STATE is listed first, so it is the value 0 that an unset field holds.
    /// </summary>
    public enum EnumerationState { ENUMERATED_STATE, NOT_ENUMERATED_STATE, ENUMERATING_STATE };

    public interface IEnumerationManager
    {
        // Enumeration related methods
        void ConnectAndEnumerate(DeviceCapability devCap, bool forceEnum);

        void OpenConnectionAndLoadCache(string CachedSysinfoPath);

        List<Device> GetNonFunctionalHardwareDevices();

        List<Device> GetSysInfoDevices();

        List<Device> GetHardwareDevices();

        event PreStartEnumerationHandler OnPreStartEnumeration;

        event EnumerationFinishedHandler OnEnumerationFinished;

        event System.EventHandler OnRealTimeStarted;

        event System.EventHandler OnPreEnumerationFinished;

        bool HasFirstEnumerationHappened { get; }

        bool FoundErrorDuringEnumeration { get; }

        void PauseBackgroundSystemInformation();

        void ResumeSystemInformation();

        void PreStartEnumeration();

        void RealTimeStarted();

        /// <summary>
        /// Each phase appears three ways, as a notify method, an event and a Has flag; for example,
        /// RealTimeStarted, OnRealTimeStarted and HasRealTimeStarted.
        /// </summary>
        bool HasRealTimeStarted { get; }

        void PreEnumerationFinished();

        bool HasPreEnumerationFinished { get; }

        void RegisterEnumerationObserver(EnumerationObserver observer);

        void UnregisterEnumerationObservers();

        EnumerationState MachineEnumeratedState { get; }
    }
}
