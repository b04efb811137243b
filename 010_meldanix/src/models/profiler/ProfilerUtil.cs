/*
 * Two interfaces supply the profiler's outside effects. One wraps snapshot work: set-up,
 * generating, saving and fetching snapshots, compatibility and locale checks, the diff and both
 * languages. The other supplies the current language, a locale-error flag, exit state, directory
 * checks, message boxes and a factory for fresh snapshot providers.
 */
using System;

using meldanix.models;
using meldanix.models.device;
using asapi;

using PelviMex.Utilities;
using meldanix.models.properties;
using log4net;
using PelviMex;
using meldanix.controllers;
using meldanix.controllers.simplerequest;
using meldanix.interfaces;
using appupdatercommon.CoreLanguage;
using appupdatercommon.CoreLanguage.Collections.Generic;

namespace meldanix.models.profiler
{
    /// <summary>
    /// It extends IDisposable, so whoever receives a provider from GetNewAsapiDependencyProvider
    /// must dispose it.
    /// </summary>
    public interface IProfilerAsapiDependencyProvider
        : IDisposable
    {
        void SetUpProfiler(string category, string snapshotPath);
        bool DoesOriginalProfileExist();
        bool DoesLatestSnapshotMismatchLocale(string locale);
        bool GenerateNewSnapshot();
        void SaveNewSnapshot();
        bool GetPreviousSnapshot();
        bool AreLatestSnapshotsCompatible();
        /// <summary>
        /// The changes from the previous snapshot to the new one.
        /// </summary>
        ProfilerDiff GetDiff();
        string CurrentSnapshotLanguage();
        string PreviousSnapshotLanguage();
    }

    public interface IProfilerDependencyProvider
    {
        string CurrentLanguage { get; }
        bool LocaleErrorAlreadyShown { get; set; }
        bool ProcessHasBegunExiting();
        bool DirectoryExists(string path);
        void ShowMessageBox(string message);
        bool AppIsRunningInBackground();
        IProfilerAsapiDependencyProvider GetNewAsapiDependencyProvider();
    }
}
