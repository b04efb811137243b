/*
 * Receives a history block and the timestamped system events inside it, each opened by a Handle
 * call and closed by its End call.
 */
using System;
using meldanix.models.sysinfo.custom;

namespace meldanix.models.sysinfo.page {
    public interface ISystemEventsPageHanlder {
        void HandleHistory(string title, string imageName, string trackName);
        void EndHistory();

        void HandleSystemEvent(DateTime time, string type, string message);
        void EndSystemEvent();
    }

}
