/*
 * Launches an operation only after privacy consent for a given transfer direction. It runs a
 * consent callback on success and a cancel callback on refusal, then widens internet access when
 * the opt-in was temporary.
 */
using PelviMex;
using PelviMex.Internet;

namespace meldanix.controllers.actions.utility
{
	public class CreateBRDAndLaunchAction : ActionForUIElementBase
	{
		private readonly ILaunchWebpagePrivacyConsentHandler consentHandler;
		private readonly ExecuteOperationDelegate onUpdateCancelled;
		private readonly ExecuteOperationDelegate onConsentGranted;

		private readonly string accessDirection;


		public CreateBRDAndLaunchAction(ILaunchWebpagePrivacyConsentHandler _consentHandler,
		                                     ExecuteOperationDelegate _onUpdateCancelled,
		                                     ExecuteOperationDelegate _onConsentGranted,
		                                     string _accessDirection)
		{
			consentHandler = _consentHandler;
			onUpdateCancelled = _onUpdateCancelled;
			onConsentGranted = _onConsentGranted;
			accessDirection = _accessDirection;
		}

		public override void Execute()
		{
			// The handler also receives the consent callback. When it answers false, the optional
			// cancel callback runs and nothing else happens.
			if (!consentHandler.ShouldLaunchAction(accessDirection, onConsentGranted))
			{
				if (onUpdateCancelled != null)
				{
					onUpdateCancelled();
				}
				return;
			}

            // Called without a null check, so this delegate must be supplied whenever consent can
            // be granted.
            onConsentGranted();

			if (consentHandler.IsTemporaryOptIn())
			{
				// The comparison is exact and case-sensitive; any direction other than download or
				// upload changes no opt-in.
				if (accessDirection == "download")
				{
					MainController.Instance.Core.Internet.Access.SetOptInToDownloads(InternetAccessDownloadLevel.All,
					                                                                 AccessChangeSource.PrivateResource);
				}
				else if (accessDirection == "upload")
				{
					MainController.Instance.Core.Internet.Access.SetOptInToUploads(InternetAccessUploadLevel.All,
					                                                               AccessChangeSource.PrivateResource);
				}
			}
		}

		public override bool CanExecute()
		{
			return true;
		}
	}
}
