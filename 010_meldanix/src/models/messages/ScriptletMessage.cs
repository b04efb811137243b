/*
 * Builds scriptlet-based messages for the summary list in one of two ways. InitializeFromScriptlet
 * fills a message straight from a scriptlet. Download fetches XML from the scriptlet's url, checks
 * its signature, loads it into the scriptlet's controller, fills the message and then raises
 * DownloadCompleted. Both paths share CommonInitialize and end in SetOverlayImage, which picks the
 * overlay icon from the first location. ScriptletMessageClick marks a new message viewed and opens
 * the scriptlet under its first location.
 */
using System;
using System.Collections.Generic;

using log4net;

using meldanix.controllers.tonopah;
using meldanix.helpers.externalinterfaces;
using meldanix.interfaces;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.actions;
using meldanix.models.scriptlet.controller;
using meldanix.tonopah;

using PelviMex;
using PelviMex.AddOn;

namespace meldanix.models.messages
{
	public class ScriptletMessage : ISummarizableMessage
	{
		private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ScriptletMessage));

		private Scriptlet scriptlet_;
		public string Title { get; private set; }
		public string Name { get; private set; }
		public string Group { get; private set; }
		public double Priority { get; private set; }
		public DateTime ReceivedDate { get; private set; }
		/// <summary>
		/// The first entry picks the overlay icon and the page opened on click;
		/// InitializeFromScriptlet adds the scriptlet's category, and a download adds the
		/// comma-separated locations value.
		/// </summary>
		public List<string> Locations { get; private set; }
		/// <summary>
		/// The setter is public so ScriptletMessageClick can clear the flag after writing the
		/// viewed state.
		/// </summary>
		public bool IsNew { get; set; }
		public MessageAlertType AlertType { get; private set; }
		public double Marketing { get; private set; }
		public ActionItemStatus Status { get; private set; }
		/// <summary>
		/// True only when the first location is HealthActionItem; the overlay then follows the
		/// static SystemHealthImage.
		/// </summary>
		public bool IsInSystemHealth { get; private set; }

		private event EventHandler downloadCompletedHandler_;
		public event EventHandler DownloadCompleted
		{
			add
			{
				downloadCompletedHandler_ += value;
			}

			remove
			{
				downloadCompletedHandler_ -= value;
			}
		}

		private event EventHandler newMessageViewedHandler_;
		public event EventHandler NewMessageViewed
		{
			add
			{
				newMessageViewedHandler_ += value;
			}

			remove
			{
				newMessageViewedHandler_ -= value;
			}
		}

		/// <summary>
		/// Filled by SetOverlayImage; stays empty until one of the initialize paths runs.
		/// </summary>
		private string summaryOverlayImage="";

		public ScriptletMessage()
		{
			AlertType = MessageAlertType.None;
			IsNew = false;
			Marketing = 0;
			IsInSystemHealth = false;
			Locations = new List<string>();
		}

		/// <summary>
		/// Does nothing without a url value. Otherwise the message is filled only in the success
		/// callback; no failure callback is given, so a failed request never raises
		/// DownloadCompleted.
		/// </summary>
		public void Download(Scriptlet scriptlet)
		{
			this.scriptlet_ = scriptlet;

			string url = scriptlet_.Value("url");
			if (!String.IsNullOrEmpty(url))
			{
				// start download, it will get the message in the OnMessageDownloadedCompleted
				AjaxRequest request = new meldanix.models.scriptlet.actions.AjaxRequest(
					url,
					(string response, System.Net.HttpStatusCode status) => { this.OnMessageDownloadedCompleted(url, response); },
					null,
					true
				);
				request.Run();
			}
		}

		/// <summary>
		/// Group gets a _summary suffix, so a scriptlet named disk gets the group disk_summary, and
		/// Status is copied straight from the scriptlet.
		/// </summary>
		public void InitializeFromScriptlet(Scriptlet scriptlet)
		{
			this.scriptlet_ = scriptlet;

			CommonInitialize();

			Locations.Add(scriptlet_.Category.Name);
			Group = Name + "_summary";
			Status = scriptlet_.Status;

			SetOverlayImage();
		}

		/// <summary>
		/// Empty responses and responses that fail the signature check are dropped without notice;
		/// an exception while loading is logged, and DownloadCompleted is not raised.
		/// </summary>
		private void OnMessageDownloadedCompleted(string url, string response)
		{
			if (!String.IsNullOrEmpty(response))
			{
				if (!CodeSigningHelper.Get.ValidateSignatureFromMessage(scriptlet_.Name, response))
					return;

				try
				{
					this.InitializeFromDownload(response);
					OnDownloadCompleted();	// trigger the event to notify
				}
				catch (Exception ex)
				{
					LOG.Error("Failed to create a new message from xml: " + ex.Message);
				}
			}
		}

		private void InitializeFromDownload(string xml)
		{
			// The controller loads the XML before CommonInitialize and the Value reads below.
			this.scriptlet_.ScriptletController.LoadDownloadedMessage(xml);

			CommonInitialize();
			// IsNew stays true until Storage records this name as viewed.
			IsNew = !Storage.GetMessageViewed(Name);
			AlertType = TonopahSettings.GetAlertType(scriptlet_);

			Group = scriptlet_.Value("view-group");
			if (String.IsNullOrEmpty(Group))
				Group = Name;

			string s = scriptlet_.Value("marketing");
			if (!String.IsNullOrEmpty(s))
			{
				double m;
				if (Double.TryParse(s, out m))
					Marketing = m;
			}

			string locationString = scriptlet_.Value("locations");
			if (!String.IsNullOrEmpty(locationString))
			{
				// Empty entries are dropped but spaces are kept, so "a, b" gives "a" and " b".
				string[] locationArr = locationString.Split(new char[]{ ',' }, StringSplitOptions.RemoveEmptyEntries);
				Locations.AddRange(locationArr);
			}

			// Meeting the ImportantMessage threshold for Priority and Marketing gives
			// ImmediateAttention and a red background; anything else gives Healthy and gray.
			if (TonopahSettings.Get.MeetsQualifications(TonopahThresholdType.ImportantMessage, Priority, Marketing))
				Status = ActionItemStatus.ImmediateAttention;
			else
				Status = ActionItemStatus.Healthy;

            SetOverlayImage();
		}

		private void CommonInitialize()
		{
			if (scriptlet_ != null)
			{
				Priority = scriptlet_.Priority;
				Title = scriptlet_.Value("title");
				Name = scriptlet_.Name;
				ReceivedDate = Storage.GetMessageReceivedDate(Name);
			}
		}

		/// <summary>
		/// The first location is compared exactly and with case against four names, and any other
		/// value gets the default overlay.
		/// </summary>
		private void SetOverlayImage()
		{
			// With no locations value the default image is used.
			string location = Locations.Count > 0 ? Locations[0] : "";
			if (location == "HealthActionItem")
			{
				IsInSystemHealth = true;
				summaryOverlayImage = SystemHealthImage;
			}
			else if (location == "SecurityActionItem")
			{
				summaryOverlayImage = "jaldalix\\security_networking_small_msgs";
			}
			else if (location == "Diagnostics")
			{
				summaryOverlayImage = "jaldalix\\diagnostics_small_msgs";
			}
			else if (location == "NewsAndInformation")
			{
				summaryOverlayImage = "jaldalix\\news_information_small_msgs";
			}
			else
			{
				summaryOverlayImage = "jaldalix\\evritra_value_small_msgs";
			}
		}

		private void OnDownloadCompleted()
		{
			if (downloadCompletedHandler_ != null)
				downloadCompletedHandler_(this, new EventArgs());
		}

		#region ISummarizableMessage

		public string SummaryBackgroundImage
		{
			get
			{
				// ImmediateAttention and HelpRequired give red, HelpAvailable gives yellow, and
				// any other status gives gray.
				if (Status == ActionItemStatus.ImmediateAttention || Status == ActionItemStatus.HelpRequired)
					return "jaldalix\\msg_icon_bg_red";
				if (Status == ActionItemStatus.HelpAvailable)
					return "jaldalix\\msg_icon_bg_yellow";

				return "jaldalix\\msg_icon_bg_gray";
			}
		}


		public string SummaryOverlayImage
		{
			get
			{
				if (IsInSystemHealth)
					return SystemHealthImage;

				return summaryOverlayImage;
			}
		}

		/// <summary>
		/// Static and shared by all messages; a null or empty value falls back to the built-in
		/// icon, so assigning "" restores the default.
		/// </summary>
		public static string SystemHealthImage
		{
			get
			{
				if (String.IsNullOrEmpty(systemHealthImage))
					return "jaldalix\\system_health_desktop_small_msgs";

				return systemHealthImage;
			}
			set
			{
				systemHealthImage = value;
			}
		}

		/// <summary>
		/// True only while a non-empty value is stored.
		/// </summary>
		public static bool IsSystemHealthImageSet
		{
			get
			{
				return !String.IsNullOrEmpty(systemHealthImage);
			}
		}

		public IAction ClickAction
		{
			get
			{
				return new ScriptletMessageClick(this);
			}
		}

		/// <summary>
		/// Internal so that ScriptletMessageClick can raise the event after marking the message
		/// viewed.
		/// </summary>
		internal void OnNewMessageViewed()
		{
			if (newMessageViewedHandler_ != null)
				newMessageViewedHandler_(this, new EventArgs());
		}

		private static string systemHealthImage = null;
		#endregion
	}

	/// <summary>
	/// Marks a new message viewed first, then opens the scriptlet page in the category looked up
	/// from the first location; with no locations, only the viewed state changes.
	/// </summary>
	public class ScriptletMessageClick : meldanix.controllers.actions.IPageAction, IAction
	{
		ScriptletMessage message_;

		public ScriptletMessageClick(ScriptletMessage message)
		{
			message_ = message;
		}

		public void Execute()
		{
			if (message_.IsNew)
			{
				Storage.WriteMessageViewed(message_.Name, true);
				message_.IsNew = false;

				message_.OnNewMessageViewed();
			}

			if (message_.Locations.Count > 0)
			{
				ActionFactoryManager.Get.
					CreateShowScriptlet(Category.Lookup(message_.Locations[0]), message_.Name).
					Execute();
			}
		}

		public bool CacheAction()
		{
			return true;
		}

		public string HeaderString
		{
			get
			{
				return "ScriptletMessageClick";
			}
		}

		public bool CanExecute()
		{
			return true;
		}


		public bool RequiresDisablingToRunTests()
		{
			return false;
		}

		public bool NeedsFooterHidden()
		{
			return true;
		}

		public bool NeedsLinkPanelHidden()
		{
			return false;
		}
	}
}
