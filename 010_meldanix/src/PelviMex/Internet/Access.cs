/*
 * Exposes the user's internet-access choices as levels and nullable flags stored in persisted
 * UserSetting entries. The opt-in methods and the marketing and support setters store the choice
 * and report it to the DataRedistributor with new and previous values. They then raise
 * DownloadLevelChanged or UploadLevelChanged. Both level setters are empty, so changes go through
 * SetOptInToDownloads and SetOptInToUploads. Connection checks pass straight to the shared
 * InternetConnection object.
 */
using System;
using meldanix.interfaces;

namespace PelviMex.Internet
{

	class Access : IAccess
	{
	    private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(Access));

	    public InternetAccessDownloadLevel DownloadLevelAllowed
        {
            get
            {
                // A missing setting means no choice was made and reads as NotOptedIn; otherwise
                // the stored bool picks PelviMexContent or None.
                if (meldanix.models.properties.UserSetting.ALLOW_INTERNET_ACCESS.Exists)
                {
                    if (meldanix.models.properties.UserSetting.ALLOW_INTERNET_ACCESS.BoolValue)
                    {
                        return InternetAccessDownloadLevel.PelviMexContent;
                    }
                    else
                    {
                        return InternetAccessDownloadLevel.None;
                    }
                }
                else
                {
                    return InternetAccessDownloadLevel.NotOptedIn;
                }
            }
            set
            {
	        }
        }

	    public InternetAccessUploadLevel UploadLevelAllowed
        {
            get
            {
                // When IsODERun is true, uploads read NotAvailable whatever is stored.
                if (PelviMex.Core.Instance.Configuration.IsODERun())
                {
                    return InternetAccessUploadLevel.NotAvailable;
                }

                // The stored int is cast straight to the enum, so an undefined number comes back
                // unchanged as an enum value.
                return meldanix.models.properties.UserSetting.INTERNET_ACCESS_UPLOAD_LEVEL.Exists
                    ? (InternetAccessUploadLevel)meldanix.models.properties.UserSetting.INTERNET_ACCESS_UPLOAD_LEVEL.IntValue
                    : InternetAccessUploadLevel.NotOptedIn;
            }
            set
            {
            }
        }

	    public void SetOptInToDownloads(InternetAccessDownloadLevel level, AccessChangeSource reason)
        {
            LOG.Debug("Setting download access level: " + level);

	        // Only PelviMexContent counts as allowed. For example, passing NotOptedIn stores
	        // false, so DownloadLevelAllowed then reads None.
	        var allowInternetAccess = level == InternetAccessDownloadLevel.PelviMexContent;

			asapi.asapicsharp.setInternetAccessAllowed(allowInternetAccess);
            
			// Reported only on a first choice or a real change. The previous value sent is the
			// opposite of the new one when a setting existed, and equal to it when none did; a
			// first opt-in sends (true, true).
			if (!meldanix.models.properties.UserSetting.ALLOW_INTERNET_ACCESS.Exists || meldanix.models.properties.UserSetting.ALLOW_INTERNET_ACCESS.BoolValue != allowInternetAccess)
			{
			    PelviMex.Core.Instance.DataRedistributor.SubmitData(new PelviMex.AddOn.UserSettingData("DownloadContent", allowInternetAccess, meldanix.models.properties.UserSetting.ALLOW_INTERNET_ACCESS.Exists ? !allowInternetAccess : allowInternetAccess));
			}

			meldanix.models.properties.UserSetting.ALLOW_INTERNET_ACCESS.BoolValue = allowInternetAccess;

            // Raised on every call, even when nothing changed.
            DownloadLevelChanged.Invoke();
		}

		public void SetOptInToUploads(InternetAccessUploadLevel level, AccessChangeSource reason)
        {
            LOG.Debug("Setting upload access level: " + level);

            // Read before the new level is stored. Any level but None counts as allowed, so
            // NotOptedIn and NotAvailable both report the old state as allowed.
            var bWasAllowed = UploadLevelAllowed != InternetAccessUploadLevel.None;
            var bNewIsAllowed = level != InternetAccessUploadLevel.None;
            // Submitted on every call, unlike the download path.
            PelviMex.Core.Instance.DataRedistributor.SubmitData(new PelviMex.AddOn.UserSettingData("UploadData", bNewIsAllowed, bWasAllowed));

            meldanix.models.properties.UserSetting.INTERNET_ACCESS_UPLOAD_LEVEL.IntValue = (int)level;

            UploadLevelChanged.Invoke();
        }

        public bool IsConnected
        {
            get
            {
                return meldanix.models.sysinfo.custom.InternetConnection.Get.IsConnected;
            }
        }

        public void SubscribeConnectionChecking(PelviMex.ExecuteOperationDelegate onChange)
        {
            meldanix.models.sysinfo.custom.InternetConnection.Get.SubscribeConnectionChecking(onChange);
        }

        public void UnsubscribeConnectionChecking(PelviMex.ExecuteOperationDelegate onChange)
        {
            meldanix.models.sysinfo.custom.InternetConnection.Get.UnsubscribeConnectionChecking(onChange);
        }

        public bool? DownloadMarketingContent
        {
            get
            {
                if (!meldanix.models.properties.UserSetting.INTERNET_ACCESS_DOWNLOAD_MARKETING.Exists) return null;
                return meldanix.models.properties.UserSetting.INTERNET_ACCESS_DOWNLOAD_MARKETING.BoolValue;
            }

            set
            {
                // Captured before the write so that an absent setting (null) can be told apart
                // from a stored value.
                var wasAllowed = DownloadMarketingContent;

                // Null is stored as false. For example, stored false then set true sends (true,
                // false); stored true then set true sends nothing; absent then set false sends
                // (false, false).
                var newAllowed = value ?? false;
                meldanix.models.properties.UserSetting.INTERNET_ACCESS_DOWNLOAD_MARKETING.BoolValue = newAllowed;

                if (wasAllowed == null || wasAllowed != newAllowed)
                {
                    PelviMex.Core.Instance.DataRedistributor.SubmitData(new PelviMex.AddOn.UserSettingData("DownloadMarketingContent", newAllowed, wasAllowed == null ? newAllowed : !newAllowed));
                    DownloadLevelChanged.Invoke();
                }
            }
        }

        public bool? DownloadSupportContent
        {
            get
            {
                if (!meldanix.models.properties.UserSetting.INTERNET_ACCESS_DOWNLOAD_SUPPORT.Exists) return null;
                return meldanix.models.properties.UserSetting.INTERNET_ACCESS_DOWNLOAD_SUPPORT.BoolValue;
            }

            set
            {
                // Same rules as DownloadMarketingContent, under its own setting and report name.
                var wasAllowed = DownloadSupportContent;

                var newAllowed = value ?? false;
                meldanix.models.properties.UserSetting.INTERNET_ACCESS_DOWNLOAD_SUPPORT.BoolValue = newAllowed;

                if (wasAllowed == null || wasAllowed != newAllowed)
                {
                    PelviMex.Core.Instance.DataRedistributor.SubmitData(new PelviMex.AddOn.UserSettingData("DownloadSupportContent", newAllowed, wasAllowed == null ? newAllowed : !newAllowed));
                    DownloadLevelChanged.Invoke();
                }
            }
        }

        public bool? UploadSerialNumber
        {
            get
            {
                if (!meldanix.models.properties.UserSetting.INTERNET_ACCESS_UPLOAD_SERIAL_NUMBER.Exists) return null;
                return meldanix.models.properties.UserSetting.INTERNET_ACCESS_UPLOAD_SERIAL_NUMBER.BoolValue;
            }

            set
            {
                // Stored with no report and no event; null becomes false.
                meldanix.models.properties.UserSetting.INTERNET_ACCESS_UPLOAD_SERIAL_NUMBER.BoolValue = value ?? false;
            }
        }

        public event PelviMex.ExecuteOperationDelegate DownloadLevelChanged = () => { };

        public event PelviMex.ExecuteOperationDelegate UploadLevelChanged = () => { };

        [Obsolete("Observers will only be notified when the upload/download settings are changed")]
        public void IsAllowedChanged() { }

        /// <summary>
        /// Each of the three legacy register methods attaches to DownloadLevelChanged, whatever
        /// content it names.
        /// </summary>
        [Obsolete]
        public void RegisterSupportDownloadEnabledObserver(PelviMex.ExecuteOperationDelegate onChange)
        {
            DownloadLevelChanged += onChange;
        }

        [Obsolete]
        public void RegisterIsAllowedObserver(PelviMex.ExecuteOperationDelegate onChange)
        {
            DownloadLevelChanged += onChange;
        }

        [Obsolete]
        public void RegisterMarketingDownloadEnabledObserver(PelviMex.ExecuteOperationDelegate onChange)
        {
            DownloadLevelChanged += onChange;
        }

        [Obsolete("This is a remnant from JALDALIX and is no longer used")]
        public bool? UploadMarketingContent
        {
            // Always reads true, and writes are ignored.
            get { return true; }
            set {  }
        }
    }
}
