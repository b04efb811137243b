/*
 * Runs a full refresh once privacy consent is given: it connects and enumerates the machine if
 * needed, checks for updates, downloads add-ons, refreshes warranty data and enumerates software
 * diagnostics. Execute asks the consent handler first, then either runs the refresh or calls the
 * optional cancel callback. The refresh advances AppRefreshManager.State after each step, so
 * observers can follow its progress. The warranty add-on is resolved once and cached in a static
 * field that all instances share.
 */
using asapi;
using meldanix.interfaces;
using PelviMex;
using PelviMex.Actions;
using PelviMex.AddOn;
using PelviMex.Internet;
using PelviMex.Utilities.AddOn.SoftwareDiagnostics;
using PelviMex.Utilities.SystemInformation;

namespace meldanix.controllers.actions.utility
{
    public class CheckForUpdates : ActionForUIElementBase, IThreadAwareAction
    {
	    private readonly ILaunchWebpagePrivacyConsentHandler consentHandler;
	    /// <summary>
	    /// Null when the one-argument constructor is used; a refusal then does nothing.
	    /// </summary>
	    private readonly ExecuteOperationDelegate onUpdateCancelled;

        private static IWarrantyInfo _warrantyInfo;
        
        public CheckForUpdates(ILaunchWebpagePrivacyConsentHandler privacyConsentHandler)
        {
            HeaderString = "CheckForUpdates";
            consentHandler = privacyConsentHandler;
        }

	    public CheckForUpdates(ILaunchWebpagePrivacyConsentHandler privacyConsentHandler, ExecuteOperationDelegate onUpdateCancelled)
	    {
		    HeaderString = "CheckForUpdates";
		    consentHandler = privacyConsentHandler;
		    this.onUpdateCancelled = onUpdateCancelled;
	    }

	    public override void Execute()
        {
		    if (consentHandler.ShouldLaunchWebpage())
		    {
			    ExecuteImp();
			    // When ExecuteImp queues itself to the thread pool, this download opt-in can be
			    // set before the background steps have run.
			    if (consentHandler.IsTemporaryOptIn())
			    {
				    MainController.Instance.Core.Internet.Access.SetOptInToDownloads(InternetAccessDownloadLevel.All, AccessChangeSource.PrivateResource);
			    }
		    }
		    else if (onUpdateCancelled != null)
		    {
			    onUpdateCancelled();
		    }
        }

        private static void ExecuteImp()
        {
			// Runs the steps in place only when MainController reports InvokeRequired. Otherwise
			// it requeues itself on a thread-pool worker, where the check is made again.
			if (MainController.Instance.InvokeRequired)
			{
				AppRefreshManager.State = AppRefreshManager.UpdateState.NotStarted;
				// Connecting is skipped when the machine is already enumerated, but the state
				// still moves to EnumerationEnqueued.
				if (MainController.Instance.EnumerationManager.MachineEnumeratedState == EnumerationState.NOT_ENUMERATED_STATE)
				{
					MainController.Instance.EnumerationManager.ConnectAndEnumerate(DeviceCapability.ALL(), true);
				}
				AppRefreshManager.State = AppRefreshManager.UpdateState.EnumerationEnqueued;

				MainController.Instance.UpdateManager.CheckForUpdatesAsBackgroundProcess(false);
				AppRefreshManager.State = AppRefreshManager.UpdateState.UpdatesChecked;
				MainController.Instance.AddOnDownloadManager.Download(true, false);
				AppRefreshManager.State = AppRefreshManager.UpdateState.AddOnDownloaded;
				if (WarrantyInfo != null)
					WarrantyInfo.Update(null);

				AppRefreshManager.State = AppRefreshManager.UpdateState.WarrantyInformationUpdated;

				SoftwareDiagnosticEnumerator.Instance.Enqueue(null, null);
				SoftwareDiagnosticEnumerator.Instance.Enumerate(null, true, null);

				AppRefreshManager.State = AppRefreshManager.UpdateState.EnumerationCompleted;
				return;
			}

			System.Threading.ThreadPool.QueueUserWorkItem(o => ExecuteImp());
        }

        private static IWarrantyInfo WarrantyInfo
        {
            get
            {
                // A failed lookup leaves the field null, so the add-on is searched for again on
                // the next access. The warranty update is skipped while the add-on is missing.
                if (_warrantyInfo == null)
                {
                    var warrantyInfoAddOn = MainController.Instance.Core.AddOnLoader.GetLoadedAddOnById(
                        new StringToIProcessUniqueIdentification("PelviMex.AddOns.Dsc.Utilities.WarrantyInfoAddOn"));

                    if (warrantyInfoAddOn != null)
                    {
                        _warrantyInfo = warrantyInfoAddOn.ProvideType<IWarrantyInfo>();
                    }
                }
                return _warrantyInfo;
            }
        }

        public override bool CanExecute()
        {
            return true;
        }
        
        public bool CanExecuteOnBackgroundThread
        {
            get { return true; }
        }
    }
}
