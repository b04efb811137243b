using System;
using System.IO;
using System.Threading;
using asapi;
using log4net;
using meldanix.controllers;
using meldanix.helpers.Utilities;
using meldanix.models.properties;
using meldanix.tonopah.tracking;
using meldanix.views.custom.utilities;

namespace meldanix.models.profiler
{
    /// <summary>
    /// Profiles one category of the system and compares it with a stored snapshot: the least recent
    /// one (the original profile, kept in the profiler root folder for every build) or the latest one
    /// (kept in the build's folder and replaced by each profile, its changes recorded in the history).
    /// </summary>
    public class Profiler
    {
        private static readonly ILog LOG = LogManager.GetLogger(typeof(Profiler));

        /// <summary>
        /// Internal and writable so the environment-dependent parts can be replaced, for example in
        /// tests.
        /// </summary>
        internal static IProfilerDependencyProvider DependencyProvider = new DefaultProfilerDependencyProvider();

        private static int profilesInProgress;

        private readonly string category;

        public Profiler()
            : this("hardware")
        {
        }

        public Profiler(string category)
        {
            this.category = category;
        }

        /// <summary>
        /// True while any profile is being taken; exit waits for it.
        /// </summary>
        public static bool ProfileInProgress
        {
            get { return profilesInProgress > 0; }
        }

        /// <summary>
        /// True when there was no snapshot to compare with, so the current profile became the
        /// snapshot; Diff is then null.
        /// </summary>
        public bool OriginalProfile { get; private set; }

        public ProfilerDiff Diff { get; private set; }

        public void ProfileSystemAgainstLeastRecent()
        {
            Profile(ProfilerPath.GetRoot, false);
        }

        public void ProfileSystemAgainstLatestSnapshot()
        {
            Profile(ProfilerPath.Get, true);
        }

        private void Profile(string snapshotPath, bool replaceSnapshot)
        {
            Interlocked.Increment(ref profilesInProgress);
            try
            {
                OriginalProfile = true;
                Diff = null;
                if (DependencyProvider.ProcessHasBegunExiting())
                {
                    return;
                }
                using (IProfilerAsapiDependencyProvider asapi = DependencyProvider.GetNewAsapiDependencyProvider())
                {
                    asapi.SetUpProfiler(category, snapshotPath);
                    if (!asapi.GenerateNewSnapshot())
                    {
                        LOG.Warn("No " + category + " snapshot of the system could be generated");
                        return;
                    }
                    if (!DependencyProvider.DirectoryExists(snapshotPath) || !asapi.DoesOriginalProfileExist())
                    {
                        asapi.SaveNewSnapshot();
                        return;
                    }
                    // Names and values are localized, so a snapshot of another language can't be compared.
                    if (asapi.DoesLatestSnapshotMismatchLocale(DependencyProvider.CurrentLanguage))
                    {
                        if (!DependencyProvider.LocaleErrorAlreadyShown && !DependencyProvider.AppIsRunningInBackground())
                        {
                            DependencyProvider.LocaleErrorAlreadyShown = true;
                            DependencyProvider.ShowMessageBox(MeldanixLocalization.GetString("SysInfoProfiler.localeMismatch"));
                        }
                        if (replaceSnapshot)
                        {
                            asapi.SaveNewSnapshot();
                        }
                        return;
                    }
                    // A snapshot that can't be read or compared is replaced by the new one.
                    if (!asapi.GetPreviousSnapshot() || !asapi.AreLatestSnapshotsCompatible())
                    {
                        LOG.Warn("The previous " + category + " snapshot can't be compared; it is replaced");
                        asapi.SaveNewSnapshot();
                        return;
                    }
                    LOG.Debug("Comparing " + category + " snapshots: " + asapi.CurrentSnapshotLanguage() + " against " + asapi.PreviousSnapshotLanguage());
                    Diff = asapi.GetDiff();
                    OriginalProfile = false;
                    if (replaceSnapshot)
                    {
                        asapi.SaveNewSnapshot();
                    }
                }
            }
            finally
            {
                Interlocked.Decrement(ref profilesInProgress);
            }
        }

        private class DefaultProfilerDependencyProvider : IProfilerDependencyProvider
        {
            public string CurrentLanguage
            {
                get { return asapicsharp.locale().language(); }
            }

            public bool LocaleErrorAlreadyShown { get; set; }

            public bool ProcessHasBegunExiting()
            {
                return TrackingManager.EventApplicationExiting.WaitOne(0);
            }

            public bool DirectoryExists(string path)
            {
                return Directory.Exists(path);
            }

            public void ShowMessageBox(string message)
            {
                MeldanixMessageBox.Show(message, MeldanixLocalization.GetString("SysInfoProfiler.title"));
            }

            public bool AppIsRunningInBackground()
            {
                return MainController.Instance.IsAppRunningInBackground();
            }

            public IProfilerAsapiDependencyProvider GetNewAsapiDependencyProvider()
            {
                return new DefaultProfilerAsapiDependencyProvider();
            }
        }

        /// <summary>
        /// Keeps one snapshot per category in the snapshot folder; saving a snapshot records its
        /// changes since the one it replaces in the event data store.
        /// </summary>
        private class DefaultProfilerAsapiDependencyProvider : IProfilerAsapiDependencyProvider
        {
            private string category;
            private string snapshotFile;
            private ProfilerSnapshot current;
            private ProfilerSnapshot previous;

            public void SetUpProfiler(string category, string snapshotPath)
            {
                this.category = category;
                snapshotFile = snapshotPath + "profile_" + category + ".xml";
            }

            public bool DoesOriginalProfileExist()
            {
                return File.Exists(snapshotFile);
            }

            public bool DoesLatestSnapshotMismatchLocale(string locale)
            {
                ProfilerSnapshot latest = ProfilerSnapshot.load(snapshotFile);
                return latest != null && latest.locale().language() != locale;
            }

            public bool GenerateNewSnapshot()
            {
                current = ProfilerSnapshot.takeSnapshot(category);
                return current != null;
            }

            public void SaveNewSnapshot()
            {
                if (current.isCompatibleWith(previous))
                {
                    current.recordChangesSince(previous);
                }
                if (!current.save(snapshotFile))
                {
                    LOG.Warn("The " + category + " snapshot could not be saved to " + snapshotFile);
                }
            }

            public bool GetPreviousSnapshot()
            {
                previous = ProfilerSnapshot.load(snapshotFile);
                return previous != null;
            }

            public bool AreLatestSnapshotsCompatible()
            {
                return current.isCompatibleWith(previous);
            }

            public string CurrentSnapshotLanguage()
            {
                return current.locale().language();
            }

            public string PreviousSnapshotLanguage()
            {
                return previous.locale().language();
            }

            public ProfilerDiff GetDiff()
            {
                return current.diffAgainst(previous);
            }

            public void Dispose()
            {
                current = previous = null;
            }
        }
    }
}
