/*
 * Decides whether the cached warranty data is fresh enough and, if it is not, refreshes it before
 * the goal completes. Subscribe waits for the warranty add-on through the add-on loader. Once the
 * add-on is there, the goal completes at once if the cache is still fresh. Otherwise the code
 * waits for a non-empty BIOS service tag, then waits on a dedicated thread for Tonopah to finish
 * initializing, sets the machine GUID and calls Update, which gets onCompleteHandler as its
 * callback. The IWarrantyInfo instance is looked up lazily and then cached.
 */
namespace PelviMex.Goal
{
    using System;
    using System.Threading;

    using PelviMex.Utilities;
    using PelviMex.Utilities.SystemInformation;

    using meldanix.controllers;
    using meldanix.interfaces;

    using Core = PelviMex.Core;

    public class WarrantyInfoReadyInitializer : IGoalInitializer
    {
        private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(WarrantyInfoReadyInitializer));

        /// <summary>
        /// Stored by Subscribe and called from every path that completes the goal, including the
        /// thread that OnBiosInfoReady starts.
        /// </summary>
        private OnCompleteEventHandler onCompleteHandler;

        /// <summary>
        /// Set by the first OnBiosInfoReady call, so later calls skip starting another refresh
        /// thread.
        /// </summary>
        private bool biosAlreadyComplete;

        private IWarrantyInfo warrantyInfo;

        private const string WarrantyAddOnId = "PelviMex.AddOns.Dsc.Utilities.WarrantyInfoAddOn";

        public void Subscribe(OnCompleteEventHandler onComplete)
        {
            // Stored before the loader call, because the loader may call
            // OnWarrantyInfoAddOnAvailable, which uses this handler.
            onCompleteHandler = onComplete;

            Log.Debug("Waiting for warranty info addon to be available.");
            Core.Instance.AddOnLoader.ExecuteOrSubscribeToAddition(new StringToIProcessUniqueIdentification(WarrantyAddOnId), OnWarrantyInfoAddOnAvailable);
        }

        private void OnWarrantyInfoAddOnAvailable(ITypeProvider addOn)
        {
            Log.Debug("The warranty info addon is available.");

            // onComplete is not called on this path, so the goal stays incomplete here.
            if (MainController.KoalaRun)
            {
                Log.Debug("Running through Koala, do not refresh warranty info.");
                return;
            }

            if (IsAlreadyCompleted)
            {
                Log.Debug("The goal is already completed, so executing onComplete now.");
                onCompleteHandler();
                return;
            }
            
            // The refresh needs a service tag; if the BIOS data has none yet, OnBiosInfoReady is
            // registered with the cache under this type's name instead of being called now.
            if (string.IsNullOrEmpty(BiosInfoCache.Instance.ServiceTag()))
            {
                Log.Debug("Waiting on service tag to not be empty.");
                BiosInfoCache.Instance.RegisterForUpdate(OnBiosInfoReady, typeof(WarrantyInfoReadyInitializer).ToString());
            }
            else
            {
                OnBiosInfoReady();
            }
        }

        private IWarrantyInfo WarrantyInfo
        {
            get
            {
                // Locks on this instance; while the result is null the add-on lookup is retried on
                // each read, and the first non-null IWarrantyInfo is kept for later reads.
                lock (this)
                {
                    if (warrantyInfo == null)
                    {
                        var addonType = Core.Instance.AddOnLoader.GetLoadedAddOnById(new StringToIProcessUniqueIdentification(WarrantyAddOnId));

                        if (addonType != null)
                        {
                            warrantyInfo = addonType.ProvideType<IWarrantyInfo>();
                        }
                    }

                    return warrantyInfo;
                }
            }
        }

        public bool IsAlreadyCompleted
        {
            get
            {
                // Without a cached warranty the goal is incomplete, which forces a fetch.
                // Otherwise the checks below compare the days left in the warranty with the days
                // since the last check, in bands: more than 365 days left needs a check every 60
                // days, over 90 up to 365 every 30, over 45 up to 90 every 15, over 30 up to 45
                // every 7, from 30 days left to 10 days past expiry every day, and from 10 to 60
                // days past expiry every 30.
                if (WarrantyInfo == null || !WarrantyInfo.HasCachedWarranty)
                {
                    return false;
                }
                
                // Truncated to whole days: 59.9 days since the check gives 59, which does not
                // reach the 60-day threshold.
                var daysSinceLastCheck = (int)(DateTime.UtcNow - WarrantyInfo.LastCheckDate).TotalDays;

                // This value stays fractional and turns negative once the end date has passed. For
                // example, an end date 200 days ahead with a last check 35 days ago falls in the
                // over-90-to-365 band, and since 35 ≥ 30 the getter returns false to trigger a
                // refresh.
                var daysInWarranty = (WarrantyInfo.EndDate - DateTime.Today.ToUniversalTime()).TotalDays;
                if (daysInWarranty > 365 && daysSinceLastCheck >= 60)
                {
                    Log.Debug("Obtaining warranty info since it has been more than 60 days since last check.");
                    return false;
                }

                if (daysInWarranty <= 365 && daysInWarranty > 90 && daysSinceLastCheck >= 30)
                {
                    Log.Debug("Obtaining warranty info since it has been more than 30 days since last check and the warranty will expire within a year");
                    return false;
                }

                if (daysInWarranty <= 90 && daysInWarranty > 45 && daysSinceLastCheck >= 15)
                {
                    Log.Debug("Obtaining warranty info since it has been more than 15 days since last check and the warranty will expire within 90 days");
                    return false;
                }

                if (daysInWarranty <= 45 && daysInWarranty > 30 && daysSinceLastCheck >= 7)
                {
                    Log.Debug("Obtaining warranty info since it has been more than 7 days since last check and the warranty will expire within 45 days");
                    return false;
                }

                if (daysInWarranty <= 30 && daysInWarranty > -10 && daysSinceLastCheck >= 1)
                {
                    Log.Debug("Obtaining warranty info since it has been more than 1 days since last check and the warranty will expire within 30 days or has expired less than 10 days ago");
                    return false;
                }

                if (daysInWarranty <= -10 && daysInWarranty > -60 && daysSinceLastCheck >= 30)
                {
                    Log.Debug("Obtaining warranty info since it has been more than 30 days since last check and the warranty has expired at least 10 days ago");
                    return false;
                }

                // Reached when no band's interval has elapsed, and also for every warranty that
                // ended 60 or more days ago, for which this getter always reports completion.
                Log.Debug(string.Format("Not querying AWR for warranty information since none of the check conditions holds. Days in warranty: {0}, days since last check: {1}", daysInWarranty, daysSinceLastCheck));
                return true;
            }
        }

        private void OnBiosInfoReady()
        {
            // Only the first call starts the refresh; later calls do nothing.
            if (!biosAlreadyComplete)
            {
                Log.Debug("We are allowed to get the warranty info, so attempting now.");
                biosAlreadyComplete = true;
                // A separate thread is used because OnTonopahBackgroundInitializeComplete blocks
                // on a wait handle until Tonopah finishes initializing, and blocking here would
                // hold up the caller.
                new Thread(OnTonopahBackgroundInitializeComplete)
                {
                    Name = "WarrantyInfoReadyInitializer.Complete"
                }.Start();
            }
        }

        private void OnTonopahBackgroundInitializeComplete()
        {
            // Blocks until the handle is signalled, so nothing below runs before Tonopah
            // initialization is complete.
            MainController.Instance.Tonopah.InitializingComplete.WaitOne();
            
            Log.Debug("TonopahConstants has finished intialization.");
            WarrantyInfo.SetGuid(Core.Instance.Application.MachineGuid);
            
            // The machine GUID is set first; Update then receives a lambda that calls
            // onCompleteHandler, so the goal completes through that callback.
            WarrantyInfo.Update(() => onCompleteHandler());
        }
    }
}
