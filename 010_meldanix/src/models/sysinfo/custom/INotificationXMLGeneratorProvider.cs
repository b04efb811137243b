/*
 * Groups the services a notification XML generator uses: the startup path, file existence checks,
 * exception tracking and polling with exponential backoff.
 */
using System;
using PelviMex.Utilities;

namespace meldanix.models.sysinfo.custom {
    public interface INotificationXMLGeneratorProvider {
        String ApplicationStartupPath();
        Boolean DoesFileExist(String path);
        void TrackException(Exception e);
        T PerformPollingBackoff<T>(ExponentialBackoffConfig<T> config);
    }
}
