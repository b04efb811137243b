/*
 * Defines the visitor for walking a sysinfo page: each ISysinfoPageItem calls back into an
 * ISysinfoPageHandler. Sections, devices and properties pair a Handle call with an End call, while
 * tools have only HandleTool.
 */
using asapi;

namespace meldanix.models.sysinfo.page {
    public interface ISysinfoPageHandler {
        void IterationCompleted();

        /// <summary>
        /// This overload adds a tracking name, which the shorter one omits.
        /// </summary>
        void HandleSection(string title, string description, string imageName, string trackName);
        void HandleSection(string title, string description, string imageName);
        void EndSection();

        void HandleDevice(string title, Device device);
        void EndDevice();

        void HandleProperty(string key, string title, string value, string guid, bool isDetailedInfo);
        /// <summary>
        /// Overload for properties whose value is a Table rather than a string.
        /// </summary>
        void HandleProperty(string key, string title, Table value, string guid, bool isDetailedInfo);
        void EndProperty();

        void HandleTool(string title, string description, string trackingId, PelviMex.Actions.IAction action);

        bool CanHandleNonUISection { get; }
    }


    interface ISysinfoPageItem {
        void CallHandler(ISysinfoPageHandler sysinfoPageHandler);
    }
}
