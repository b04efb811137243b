/*
 * Builds panel messages from either a scriptlet or a standalone XML file and carries each one
 * through setup, display and click. The scriptlet constructor copies the title, the body with
 * script blocks removed, the buttons and the background image. InitializeFromDownload then reads
 * viewed state, alert type and marketing, raises priority for alerts and fires ContentReady once
 * any background image fetch finishes. Viewed records the first view in Storage. PanelMessageClick
 * shows the home page and passes the message to every delegate registered through
 * RegisterForNavigation.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;

using log4net;

using meldanix.controllers.tonopah;
using meldanix.helpers.externalinterfaces;
using meldanix.interfaces;
using meldanix.models.messages;
using meldanix.models.properties;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.actions;
using meldanix.models.scriptlet.controller;
using meldanix.tonopah;

using PelviMex;

namespace meldanix.models.messages
{
	/// <summary>
	/// Auto-properties have private setters, so they change only through the constructors,
	/// InitializeFromDownload and Viewed.
	/// </summary>
	public class PanelMessage : ISummarizableMessage
	{
		private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(PanelMessage));
		/// <summary>
		/// Set by the scriptlet constructor or SetScriptlet; InitializeFromDownload reads it, and
		/// the instance Launch passes it on so prefixed commands run through its controller.
		/// </summary>
		private Scriptlet scriptlet_;
		public string Body { get; private set; }
		public string BackgroundImage { get; private set; }
		/// <summary>
		/// Each pair is button text and target URL, kept in order: the unnumbered button-text entry
		/// first, then numbered entries from 1 upward.
		/// </summary>
		public List<Pair<string, string>> Buttons { get; private set; }
		/// <summary>
		/// Starts from the scriptlet's priority or the file's priority element;
		/// InitializeFromDownload adds 1000 for Critical and 500 for Important, so a Critical
		/// message with priority 3 ends at 1003.
		/// </summary>
		public double Priority { get; private set; }
		public double Marketing { get; private set; }
		public string Name { get; private set; }
		public string Group { get; private set; }
		public string Title { get; private set; }
		public bool IsNew { get; private set; }
		public MessageAlertType AlertType { get; private set; }
		public DateTime ReceivedDate { get; private set; }

		public static string DefaultCategoryId = "evritra_value";
		public string CategoryId;

		private event EventHandler contentReadyHandler_;
		/// <summary>
		/// Raised by InitializeFromDownload once the message can be shown: at once when there is no
		/// background-image-url or the alert is Critical, otherwise after the image request
		/// succeeds or fails.
		/// </summary>
		public event EventHandler ContentReady
		{
			add
			{
				contentReadyHandler_ += value;
			}

			remove
			{
				contentReadyHandler_ -= value;
			}
		}

		private event EventHandler replacedHandler_;
		/// <summary>
		/// Raised only from OnReplaced.
		/// </summary>
		public event EventHandler Replaced
		{
			add
			{
				replacedHandler_ += value;
			}

			remove
			{
				replacedHandler_ -= value;
			}
		}

		/// <summary>
		/// Backs the NewMessageViewed event in the ISummarizableMessage region; Viewed raises it
		/// the first time a new message is seen.
		/// </summary>
		private event EventHandler newMessageViewedHandler_;

		public object BackgroundImageObject = null;

		/// <summary>
		/// Shared defaults for both other constructors: an empty button list, not new, no alert,
		/// and zero priority and marketing.
		/// </summary>
		private PanelMessage(string categoryId)
		{
			Buttons = new List<Pair<string, string>>();
			CategoryId = categoryId;
			IsNew = false;
			AlertType = MessageAlertType.None;
			Marketing = 0;
			Priority = 0;
		}

		/// <summary>
		/// The scriptlet is read at once for name and values, so it must not be null.
		/// </summary>
		internal PanelMessage(Scriptlet scriptlet, string categoryId)
			: this(categoryId)
		{
			scriptlet_ = scriptlet;
			Name = scriptlet_.Name;
			Group = scriptlet_.Value("view-group");
			Title = scriptlet_.Value("title");
			Priority = scriptlet.Priority;

			// A message with no view-group uses its own name as its group, so every message has a
			// group.
			if (String.IsNullOrEmpty(Group))
				Group = Name;

			Body = StripScript(scriptlet.BodyHtml(DisplayStyle.Information));
			string button_text = scriptlet_.Value("button-text");
			if (!string.IsNullOrEmpty(button_text))
			{
				// Turning &amp; back into & keeps the separators between query parameters in the
				// launched URL.
				Buttons.Add(new Pair<string, string>(button_text, scriptlet_.Value("destination-url").Replace("&amp;", "&")));
			}
			// Numbered buttons are read from 1 upward and stop at the first missing or empty
			// button-text-N, so with button-text-1 and button-text-3 only the first is added.
			for (int i = 1; !string.IsNullOrEmpty(scriptlet_.Value("button-text-" + i)); i++)
			{
				Buttons.Add(new Pair<string, string>(scriptlet_.Value("button-text-" + i), scriptlet_.Value("button-url-" + i).Replace("&amp;", "&")));
			}
			button_text = scriptlet_.Value("background-image");
			if (!string.IsNullOrEmpty(button_text))
			{
				// The value is a file name appended to the images folder under the
				// jaldalix\\home\\ subpath.
				BackgroundImage = ImageManagerFactory.ImagesFolder + "jaldalix\\home\\" + button_text;
			}
		}

		/// <summary>
		/// Reads only the first scriptlet element. It throws if there is none, and throws
		/// PropertyNotYetAvailableException unless the trigger is "return true" or "return true;"
		/// in any case.
		/// </summary>
		internal PanelMessage(string file, string categoryId)
			: this(categoryId)
		{
			XmlDocument doc = new XmlDocument();
			// A null resolver keeps the load from fetching external DTDs or entities.
			doc.XmlResolver = null;
			doc.Load(file);

			XmlNodeList node = doc.GetElementsByTagName("scriptlet");			// check to see if trigger is always true
			if (node.Count == 0)
				throw new Exception("The \"scriptlet\" element is missing in the xml file.");

			// GetValue returns an empty string for a missing element, so a file with no trigger
			// also throws below.
			string trigger = GetValue(node[0], "trigger");
			if (trigger.ToLower() != "return true" && trigger.ToLower() != "return true;")
				throw new PropertyNotYetAvailableException();

			if (node[0].Attributes["name"] != null)
				Name = node[0].Attributes["name"].Value;

			// Both values pass through GetLocalizedString, so a {{key}} value becomes the matching
			// localized string.
			Title = GetLocalizedString(GetValue(node[0], "title"));
			Body = GetLocalizedString(GetValue(node[0], "body"));

			double priority;
			// A missing or non-numeric priority leaves the default of 0.
			if (double.TryParse(GetValue(node[0], "priority"), out priority))
				Priority = priority;

			Dictionary<string, string> attributes = GetAttributes(node[0]);

			if (attributes.ContainsKey("background-image"))
				BackgroundImage = ImageManagerFactory.ImagesFolder + "jaldalix\\home\\" + attributes["background-image"];
			if (attributes.ContainsKey("view-group"))
				Group = attributes["view-group"];

			// Unlike the scriptlet path, a button needs both its text and URL attributes, and its
			// text is localized.
			if (attributes.ContainsKey("button-text") && attributes.ContainsKey("destination-url"))
			{
				Buttons.Add(new Pair<string, string>(
					GetLocalizedString(attributes["button-text"]), attributes["destination-url"].Replace("&amp;", "&")));
			}
			// Numbering stops at the first N that lacks either its text or its URL attribute.
			for (int i = 1; attributes.ContainsKey("button-text-" + i) && attributes.ContainsKey("button-url-" + i); i++)
			{
				Buttons.Add(new Pair<string, string>(
					GetLocalizedString(attributes["button-text-" + i]), attributes["button-url-" + i].Replace("&amp;", "&")));
			}

			if (String.IsNullOrEmpty(Group))
				Group = Name;
		}

		/// <summary>
		/// A key wrapped in {{ }} has every brace pair removed and is looked up in the scriptlets
		/// table, so "{{welcome}}" looks up welcome; any other string is returned unchanged.
		/// </summary>
		private string GetLocalizedString(string key)
		{
			if (key.StartsWith("{{") && key.EndsWith("}}"))
			{
				key = key.Replace("{{", "").Replace("}}", "");
				return MeldanixLocalization.GetAlternateString("scriptlets", key);
			}

			return key;
		}

		/// <summary>
		/// Returns the inner XML of the first child element with that name, so nested markup stays
		/// as text; returns an empty string when there is no such element.
		/// </summary>
		private string GetValue(XmlNode node, string name)
		{
			if (node[name] == null)
				return String.Empty;

			return node[name].InnerXml;
		}

		/// <summary>
		/// Gathers child elements named attribute, matched without regard to case, keyed by their
		/// name attribute; the indexer assignment lets a later duplicate name overwrite an earlier
		/// one.
		/// </summary>
		private Dictionary<string, string> GetAttributes(XmlNode node)
		{
			Dictionary<string, string> attributes = new Dictionary<string, string>();
			foreach (XmlNode a in node.ChildNodes)
			{
				if (a.Name.Equals("attribute", StringComparison.InvariantCultureIgnoreCase) && a.Attributes["name"] != null)
				{
					string name = a.Attributes["name"].Value;
					string value = a.InnerXml;
					attributes[name] = value;
				}
			}
			return attributes;
		}

		/// <summary>
		/// Reads marketing and alert type from scriptlet_, so that field must already be set. Sets
		/// shouldTrack, so only messages initialized here report their views to ClickTracker.
		/// </summary>
		public void InitializeFromDownload()
		{
			// IsNew stays true until Storage records this name as viewed.
			IsNew = !Storage.GetMessageViewed(Name);
			ReceivedDate = Storage.GetMessageReceivedDate(Name);

			string s = scriptlet_.Value("marketing");
			if (!String.IsNullOrEmpty(s))
			{
				double m;
				// A non-numeric marketing value leaves Marketing at 0.
				if (Double.TryParse(s, out m))
					Marketing = m;
			}

			AlertType = TonopahSettings.GetAlertType(scriptlet_);

			shouldTrack = true;
			if (AlertType == MessageAlertType.Critical)
			{
				Priority += 1000;
			}
			else if (AlertType == MessageAlertType.Important)
			{
				Priority += 500;
			}

			string url = scriptlet_.Value("background-image-url");
			// Critical messages skip the image fetch and become ready at once.
			if (string.IsNullOrEmpty(url) || AlertType == MessageAlertType.Critical)
			{
				OnContentReady();
			}
			else
			{
				// request is declared first so the success callback can read its
				// ResponseCacheLocation. Both callbacks raise ContentReady, so a failed fetch
				// still leaves the message ready, only without a background image.
				AjaxRequest request = null;
				request = new AjaxRequest(url, (string response, System.Net.HttpStatusCode status) => {
					this.BackgroundImage = request.ResponseCacheLocation;
					OnContentReady();
				},
				(string response, System.Net.HttpStatusCode status) => {
					OnContentReady();
				}, true);
				request.Run();
			}
		}

		/// <summary>
		/// For example, "a&lt;script&gt;x&lt;/script&gt;b" becomes "ab".
		/// </summary>
		private string StripScript(string s)
		{
			// Singleline lets the match cross line breaks; the lazy .+? removes each script block
			// on its own, whatever the case of its tags.
			Regex r = new Regex("\\<script.+?\\</script\\>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			s = r.Replace(s, "");
			return s.Trim();
		}

		private void OnContentReady()
		{
			if (contentReadyHandler_ != null)
				contentReadyHandler_(this, new EventArgs());
		}

		/// <summary>
		/// Set only in InitializeFromDownload and read only in Viewed.
		/// </summary>
		private bool shouldTrack;

		/// <summary>
		/// Reports the view when tracking is on. The first view of a new message also writes it to
		/// Storage, clears IsNew and raises NewMessageViewed; later calls only report.
		/// </summary>
		public void Viewed()
		{
			if (shouldTrack)
				ClickTracker.SendViewInfo(Name);

			if (IsNew)
			{
				Storage.WriteMessageViewed(Name, true);
				IsNew = false;

				if (newMessageViewedHandler_ != null)
					newMessageViewedHandler_(this, new EventArgs());
			}
		}

		/// <summary>
		/// The scriptlet is replaced only when its name matches, so a scriptlet for another message
		/// is ignored.
		/// </summary>
		internal void SetScriptlet(Scriptlet s)
		{
			if (s.Name == Name)
				scriptlet_ = s;
		}

		public void Launch(string command)
		{
			string[] commandList = command.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string c in commandList)
			{
				if (Launch(scriptlet_, c))
					break;
			}
		}

		/// <summary>
		/// Prefixed commands go to LaunchCommand; anything else is passed to Process.Start, and a
		/// start failure is logged and returned as false so the caller tries its next command.
		/// </summary>
		public static bool Launch(Scriptlet scriptlet, string command)
		{
			if (!LaunchCommand(scriptlet, command))
			{
				try
				{
					System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(command));
				}
				catch (Exception e)
				{
					LOG.Info("Swallowed exception: " + e);
					// This catch handles launching links that don't start with a prefix like http:// etc.
					// Ignore the error.
					return false;
				}
			}
			return true;
		}

		static Regex prefixRegex_ = new Regex(@"^[a-z]+://.+");
		private static bool LaunchCommand(Scriptlet scriptlet, string command)
		{
			// if command starts with "prefix://" then launch it as a scriptlet action
			if (prefixRegex_.IsMatch(command))
			{
				// Without a scriptlet the URL goes to UrlExecutor; with one it runs through that
				// scriptlet's controller.
				if (scriptlet == null)
					UrlExecutor.Execute(command);
				else
				    scriptlet.ScriptletController.ExecuteScriptletUrl(command);
				return true;
			}
			return false;
		}

		#region Navigation
		/// <summary>
		/// Shared by every message; access is guarded by locking the list itself.
		/// </summary>
		private static List<ExecuteMessageOperationDelegate> navigationOperations = new List<ExecuteMessageOperationDelegate>();

		/// <summary>
		/// Null delegates are ignored, and a delegate added twice is called twice.
		/// </summary>
		public static void RegisterForNavigation(ExecuteMessageOperationDelegate onNavigate)
		{
			if (null != onNavigate)
			{
				lock (navigationOperations)
				{
					navigationOperations.Add(onNavigate);
				}
			}
		}

		private static void NavigateToMessage(PanelMessage message)
		{
			// Delegates are copied under the lock and called outside it, so a delegate that
			// registers another does not change the list being walked, and the lock is not held
			// while delegates run.
			List<ExecuteMessageOperationDelegate> copy = new List<ExecuteMessageOperationDelegate>();
			lock (navigationOperations)
			{
				navigationOperations.ForEach(f => copy.Add(f));
			}

			copy.ForEach(f => f(message));
		}

		public void OnNavigateToMessage()
		{
			NavigateToMessage(this);
		}
		#endregion

		#region ISummarizableMessage
		/// <summary>
		/// Red for Critical, yellow for Important, gray otherwise.
		/// </summary>
		public string SummaryBackgroundImage
		{
			get
			{
				if (this.AlertType == MessageAlertType.Critical)
					return "jaldalix\\msg_icon_bg_red";
				if (this.AlertType == MessageAlertType.Important)
					return "jaldalix\\msg_icon_bg_yellow";

				return "jaldalix\\msg_icon_bg_gray";
			}
		}

		public string SummaryOverlayImage
		{
			get
			{
				return "jaldalix\\evritra_value_small_msgs";
			}
		}

		public IAction ClickAction
		{
			get
			{
				// Each read builds a new click action.
				return new PanelMessageClick(this);
			}
		}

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

		public void OnReplaced()
		{
			if (replacedHandler_ != null)
				replacedHandler_(this, new EventArgs());
		}
		#endregion
	}

	/// <summary>
	/// Runs the show-home-page action first, then the navigation delegates for its message.
	/// </summary>
	public class PanelMessageClick : IAction
	{
		PanelMessage message_;

		public PanelMessageClick(PanelMessage message)
		{
			message_ = message;
		}

		public void Execute()
		{
			ActionFactoryManager.Get.CreateShowHomePage().Execute();

			message_.OnNavigateToMessage();
		}
		public bool CacheAction()
		{
			return true;
		}

		public string HeaderString
		{
			get
			{
				return "PanelMessageClick";
			}
		}

		public bool CanExecute()
		{
			return true;
		}
	}

	public class NavigateToNewPanelMessage : IAction
	{
		/// <summary>
		/// Navigates to the first message flagged new, in the order MessageCollection returns them,
		/// and returns true; returns false if none is new.
		/// </summary>
		private bool NavigateToCategory(Category category)
		{
			IEnumerable<PanelMessage> messages = MessageCollection.Instance.GetPanelMessages(category.Name, null);

			foreach (PanelMessage m in messages)
			{
				if (m.IsNew)
				{
					m.OnNavigateToMessage();
					return true;
				}
			}

			return false;
		}

		public void Execute()
		{
			// Accessories is tried first; Value is tried only when Accessories has no new message.
			if (NavigateToCategory(Category.Accessories))
				return;

			NavigateToCategory(Category.Value);
		}

		public bool CacheAction()
		{
			return true;
		}

		public string HeaderString
		{
			get
			{
				return "NavigateToNewPanelMessage";
			}
		}

		public bool CanExecute()
		{
			return true;
		}
	}
}
