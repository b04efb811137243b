/*
 * Drives Windows BITS through COM interop to run background downloads. The start, cancel,
 * complete, progress and callback operations each open their own BackgroundCopyManager, find the
 * job by the GUID string that StartDownload returned, act on it, and release the job and manager
 * references with Marshal.ReleaseComObject. GetProgress is the shared lookup: when it returns true
 * it hands the caller live job and manager references, which the caller must release.
 * StartDownload, Cancel, Complete and GetDownloadProgress first check IsEnabled, whose answer
 * comes from the start type of the BITS service in the registry and is cached after the first
 * read.
 */
using System;
using System.Runtime.InteropServices;

using BitsInterop;
using meldanix;
using meldanix.interfaces;

namespace PelviMex.Internet
{
    class BitsDownloader : IBackgroundDownloader
    {
        private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(BitsDownloader));
        
        /// <summary>
        /// Null until IsEnabled first reads the registry; after that the cached answer is reused
        /// for the life of this instance.
        /// </summary>
        private bool? isEnabled;

        public bool IsEnabled
        {
            get
            {
                if (!isEnabled.HasValue)
                {
                    // A result of 0 from GetValue<int> is taken to mean the entry is missing, and
                    // BITS is then treated as disabled; any other value enables BITS unless it is
                    // 4, the Windows service start type for a disabled service.
                    var startValue = Core.Instance.SystemInformation.OS.Registry.GetValue<int>(@"SYSTEM\CurrentControlSet\Services\BITS", "Start", "HKEY_LOCAL_MACHINE");
                    if (startValue == 0)
                    {
                        Log.Debug("Unable to find registry entry for BITS service. Assuming it's disabled.");
                        isEnabled = false;
                    }
                    else
                    {
                        Log.Debug("Value of BITS registry entry: " + startValue);
                        isEnabled = startValue != 0x04;
                    }
                }
                // isEnabled always has a value by this point, so the default of true is not used.
                return isEnabled.GetValueOrDefault(true);
            }
        }

        public string StartDownload(string url, string outFile, IBackgroundDownloaderCallback callback)
        {
            return StartDownload(url, outFile, callback, false);
        }

        public string StartDownload(string url, string outFile, IBackgroundDownloaderCallback callback, bool highPriority)
        {
            if (!IsEnabled)
            {
                Log.Debug("BITS is not enabled");
                // An empty string tells the caller the download failed, while a job GUID string
                // tells it the download started.
                return "";
            }

            IBackgroundCopyManager manager = null;
            IBackgroundCopyJob job = null;
            var guID  = Guid.Empty;
            try
            {
                manager = CreateManager();
                if (manager == null)
                {
                    return "";
                }
                Log.Debug("Attempting to create job to download " + url + " to " + outFile);
                // The job's display name is the localized "title" string followed by " File
                // Download"; CreateJob returns the new job's id through guID, which becomes the
                // return value.
                manager.CreateJob(Core.Instance.Localization.GetString("title") + " File Download", BitsJobType.Download, out guID, out job);
                if (job == null)
                {
                    return "";
                }
                Log.Debug("Successfully created job " + guID);
                // highPriority selects BITS Foreground priority and otherwise Normal; the overload
                // without that parameter always passes false.
                var priority = highPriority ? BitsJobPriority.Foreground : BitsJobPriority.Normal;
                job.SetPriority(priority);
                job.SetNotifyInterface(new BitsJobCallback(callback));
                job.AddFile(url, outFile);
                // BITS creates jobs suspended, so the transfer starts only here, after the
                // priority, the notification wrapper and the single file are in place.
                job.Resume();
            }
            catch (Exception e)
            {
                Log.Error("Failed to start the download: "+ e);
                guID = Guid.Empty;
                if (job != null)
                {
                    try
                    {
                        job.Cancel();
                    }
                    catch (Exception cancelError)
                    {
                        Log.Error("Failed to cancel the unstarted job: " + cancelError);
                    }
                }
            }
            finally
            {
                // The local COM references are released on every path, success included; BITS
                // keeps the job itself, which later calls reach through its GUID.
                if (job != null)
                {
                    Marshal.ReleaseComObject(job);
                }
                if (manager != null)
                {
                    Marshal.ReleaseComObject(manager);
                }
            }

            // If creation or setup threw, the job is cancelled and an empty string is returned.
            return guID != Guid.Empty ? guID.ToString() : "";
        }

        /// <summary>
        /// Returns true only when the job was found and its Cancel call did not throw; BITS being
        /// disabled, an unknown GUID or a COM error all give false.
        /// </summary>
        public bool Cancel(string guid)
        {
            if (!IsEnabled)
            {
                Log.Debug("BITS is not enabled");
                return false;
            }
            Log.Debug("Attempting to cancel the job " + guid);

            IBackgroundCopyManager manager = null;
            IBackgroundCopyJob job = null;

            var success = false;
            try
            {
                BackgroundDownloaderJobProgress progress;
                // When GetProgress returns false it has already released the manager and set it to
                // null and left job null, so the finally block has nothing to release.
                if (GetProgress(guid, out job, out manager, out progress))
                {
                    if (job != null)
                    {
                        job.Cancel();
                        Log.Debug("Successfully cancelled job " + guid);
                        success = true;

                        // Only release manager and job COM references if GetProgress returned true, meaning progress monitor job references to manager and job still persists
                        Marshal.ReleaseComObject(job);
                        Marshal.ReleaseComObject(manager);
                        // Setting both to null after the explicit release stops the finally block
                        // from releasing the same references a second time.
                        job = null;
                        manager = null;
                    }
                    else
                    {
                        Log.Debug("Cannot find the job " + guid);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error("Failed to cancel the job: "+ e);
            }
            finally
            {
                // Live references reach this point only when an exception interrupted the method
                // after GetProgress had assigned them.
                if (job != null)
                {
                    Marshal.ReleaseComObject(job);
                }
                if (manager != null)
                {
                    Marshal.ReleaseComObject(manager);
                }
            }
            return success;
        }

        /// <summary>
        /// Completes only a fully transferred job: 1000 of 1000 bytes returns true, while 500 of
        /// 1000 leaves the job untouched and returns false. The references are released either way.
        /// In BITS the downloaded file appears at its destination only after Complete.
        /// </summary>
        public bool Complete(string guid)
        {
            if (!IsEnabled)
            {
                Log.Debug("BITS is not enabled");
                return false;
            }
            Log.Debug("Attempting to complete the job " + guid);

            IBackgroundCopyManager manager = null;
            IBackgroundCopyJob job = null;

            var success = false;
            try
            {
                BackgroundDownloaderJobProgress progress;
                if (GetProgress(guid, out job, out manager, out progress))
                {
                    if (progress.BytesTransferred == progress.BytesTotal)
                    {
                        job.Complete();
                        Log.Debug("Successfully completed job " + guid);
                        success = true;
                    }

                    // Only release manager and job COM references if GetProgress returned true, meaning progress monitor job references to manager and job still persists
                    Marshal.ReleaseComObject(job);
                    Marshal.ReleaseComObject(manager);
                    job = null;
                    manager = null;
                }
            }
            catch (Exception e)
            {
                Log.Error("Failed to complete the job: "+ e);
            }
            finally
            {
                if (job != null)
                {
                    Marshal.ReleaseComObject(job);
                }
                if (manager != null)
                {
                    Marshal.ReleaseComObject(manager);
                }
            }
            
            return success;
        }

        /// <summary>
        /// Returns the snapshot from GetProgress, or null when BITS is disabled, the job is missing
        /// or the lookup throws; the finally block releases the references even when the progress
        /// value is returned.
        /// </summary>
        public BackgroundDownloaderJobProgress? GetDownloadProgress(string guid)
        {
            if (!IsEnabled)
            {
                Log.Debug("BITS is not enabled");
                return null;
            }
            IBackgroundCopyManager manager = null;
            IBackgroundCopyJob job = null;

            try
            {
                BackgroundDownloaderJobProgress progress;
                if (GetProgress(guid, out job, out manager, out progress))
                {
                    return progress;
                }
            }
            catch (Exception e)
            {
                Log.Error("Failed to get the progress: "+ e);
            }
            finally
            {
                if (job != null)
                {
                    Marshal.ReleaseComObject(job);
                }
                if (manager != null)
                {
                    Marshal.ReleaseComObject(manager);
                }
            }
            return null;
        }

        /// <summary>
        /// Attaches a new BitsJobCallback wrapper around callback as the job's notify interface.
        /// The GUID is parsed before the try, so a malformed id throws to the caller, while COM
        /// errors inside the try are only logged.
        /// </summary>
        public void AddCallback(string guid, IBackgroundDownloaderCallback callback)
        {
            Log.Debug("Attempting to add a callback for job " + guid);

            IBackgroundCopyManager manager = null;
            IBackgroundCopyJob job = null;
            var id = new Guid(guid);
            try
            {
                manager = CreateManager();
                if (manager == null)
                {
                    return;
                }
                manager.GetJob(ref id, out job);
                if (job == null)
                {
                    Log.Error("Failed to get find the job with id: "+ id);
                    return;
                }
                job.SetNotifyInterface(new BitsJobCallback(callback));
                Log.Debug("Successfully added a callback to job " + guid);
            }
            catch (Exception e)
            {
                Log.Error("An error occured while attempting to add the callback: "+ e);
            }
            finally
            {
                if (job != null)
                {
                    Marshal.ReleaseComObject(job);
                }
                if (manager != null)
                {
                    Marshal.ReleaseComObject(manager);
                }
            }
        }

        /// <summary>
        /// Looks up the job by id and applies the given priority, returning false when no manager
        /// can be created or the job is not found. Nothing here catches exceptions, so a malformed
        /// id or a COM error reaches the caller.
        /// </summary>
        public bool SetJobPriority(string jobGuid, BitsJobPriority priority)
        {
            Log.Debug(string.Format("Attempting to set priority of job {0} to {1}", jobGuid, priority));

            var id = new Guid(jobGuid);
            IBackgroundCopyJob job = null;
            var manager = CreateManager();
            if (manager == null)
            {
                return false;
            }
            Log.Debug("Attempting to find job " + id);
            manager.GetJob(ref id, out job);
            if (job == null)
            {
                Log.Error("Failed to get the job with id: " + id);
                Marshal.ReleaseComObject(manager);
                return false;
            }
            manager.GetJob(ref id, out job);
            job.SetPriority(priority);
            return true;
        }

        /// <summary>
        /// Returns the job's current priority, or null when no manager or job is available;
        /// Foreground is only the starting value, which GetPriority overwrites.
        /// </summary>
        public BitsJobPriority? GetJobPriority(string jobGuid)
        {
            Log.Debug(string.Format("Attempting to get priority of job {0}", jobGuid));

            var id = new Guid(jobGuid);
            IBackgroundCopyJob job = null;
            var manager = CreateManager();
            if (manager == null)
            {
                return null;
            }
            Log.Debug("Attempting to find job " + id);
            manager.GetJob(ref id, out job);
            if (job == null)
            {
                Log.Error("Failed to get the job with id: " + id);
                Marshal.ReleaseComObject(manager);
                return null;
            }
            var priority = BitsJobPriority.Foreground;
            job.GetPriority(out priority);
            return priority;
        }

        /// <summary>
        /// Only COMException is caught and turned into null, which every caller checks; other
        /// exceptions propagate.
        /// </summary>
        private static IBackgroundCopyManager CreateManager()
        {
            try
            {
                return new BackgroundCopyManager();
            }
            catch (COMException e)
            {
                Log.Error("Failed to construct BITS manager: " + e);
            }
            return null;
        }

        /// <summary>
        /// On true, job and manager are live references that the caller must release; on false, the
        /// manager has already been released and both outputs are null. progress holds a default
        /// value unless the job was found. A malformed guid string throws from the Guid constructor
        /// before any COM object is created.
        /// </summary>
        private static bool GetProgress(string guid, out IBackgroundCopyJob job, out IBackgroundCopyManager manager, out BackgroundDownloaderJobProgress progress)
        {
            Log.Debug("Attempting to get progess for job " + guid);

            var id = new Guid(guid);
            progress = new BackgroundDownloaderJobProgress();
            job = null;
            manager = CreateManager();
            if (manager == null)
            {
                return false;
            }
            Log.Debug("Attempting to find job " + guid);
            manager.GetJob(ref id, out job);
            if (job == null)
            {
                Log.Error("Failed to get find the job with id: " + id);
                Marshal.ReleaseComObject(manager);
                manager = null;
                return false;
            }
            job.GetProgress(out progress);
            Log.Debug(String.Format("Successfully got the progress for job {0}. {1} out of {2} bytes transferred.", guid, progress.BytesTransferred, progress.BytesTotal));
            return true;
        }
    }
}
