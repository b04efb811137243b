/*
 * Tracks the status of every action item in each view category, grouped by category key, and
 * writes per-category counts in the ATLMeldanixToolbar registry style. Once add-on metadata has
 * loaded, each category's loaded add-ons are recorded at once, and later ones through a load
 * subscription. Each recorded action item gets a StatusChanged handler that updates its entry and
 * raises DataUpdated. WriteCategories emits one entry for each button enabled in
 * LINKPANEL_ENABLED_BUTTONS, with counts from the matching category or, for home, from new
 * critical messages.
 */
namespace meldanix.helpers.Utilities
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using PelviMex;
	using PelviMex.AddOn;
	using PelviMex.Loader;
	using meldanix.controllers;
	using meldanix.models.properties;

	internal class ViewCategoryScriptletResultsWriter : ScriptletResultsWriter
	{
		/// <summary>
		/// Maps a category key to a map from process identifier to last stored status; the inner
		/// maps are created on demand by GetLogicalCategory.
		/// </summary>
		private readonly Dictionary<string, Dictionary<IProcessUniqueIdentification, ActionItemStatus>> _items =
		    new Dictionary<string, Dictionary<IProcessUniqueIdentification, ActionItemStatus>>();

		public ViewCategoryScriptletResultsWriter() : base(RegistryStyle.ATLMeldanixToolbar) { }

		protected Dictionary<IProcessUniqueIdentification, ActionItemStatus> GetLogicalCategory(string logicalCategoryKey)
		{
			lock (_items)
			{
				if (!_items.ContainsKey(logicalCategoryKey))
				{
					_items.Add(logicalCategoryKey, new Dictionary<IProcessUniqueIdentification, ActionItemStatus>());
				}
			}
			// This lookup runs after the lock is released; it finds the key because the key was
			// added above and this class never removes keys.
			return _items[logicalCategoryKey];
		}

		public override int NumberWithStatus(ActionItemStatus status)
		{
			int count = 0;
			lock (_items)
			{

				foreach (string category in _items.Keys)
				{
					// Sums the per-category counts; for example, two fails in one category and one
					// in another give 3.
					count += NumberWithStatus(status, category);
				}
			}
			return count;
		}

		protected int NumberWithStatus(ActionItemStatus status, string logicalCategory)
		{
			// An unknown category counts as 0 and, unlike in GetLogicalCategory, is not created.
			if (!_items.ContainsKey(logicalCategory))
			{
				return 0;
			}
			int count = 0;

			lock (_items[logicalCategory])
			{
				foreach (ActionItemStatus testStatus in _items[logicalCategory].Values)
				{
					if (status == testStatus)
					{
						count++;
					}
				}
			}

			return count;
		}

		protected override string[] GetDebugString()
		{
			return new string[0];
		}

		protected override void OnAddOnMetaDataLoaded(IGoal goal)
		{
			foreach (KeyValuePair<string, IViewCategory> viewCategory in MainController.Instance.Core.ViewCategories.Get())
			{
				// A local declared inside the loop, so each category's handlers capture their own
				// key.
				string viewCategoryKey = viewCategory.Key;

				ActionItemStatusChangedEventHandler actionItemStatusChangedHandler =
					delegate(ITypeProvider typeProvider, ActionItemStatus status)
					{
						IProcessUniqueIdentification processId = typeProvider.ProvideType<IProcessUniqueIdentification>();
						IActionItem actionItem = typeProvider.ProvideType<IActionItem>();

						bool dataChanged = false;
						Dictionary<IProcessUniqueIdentification, ActionItemStatus> category = GetLogicalCategory(viewCategoryKey);
						lock (category)
						{
							// processId may have no entry yet if the status changed before the
							// add-on loaded handler stored the initial status.
							ActionItemStatus currentStatus;
							// The entry is set from actionItem.Status, and DataUpdated is raised
							// only when the entry is new or its status differs.
							if (!category.TryGetValue(processId, out currentStatus) || currentStatus != actionItem.Status)
							{
								category[processId] = actionItem.Status;
								dataChanged = true;
							}
						}
						if (dataChanged)
						{
							OnDataUpdated();
						}
					};

				AddOnLoadedEventHandler addOnLoadedEventHandler = delegate(ITypeProvider addOn)
					{
						IActionItem actionItem = addOn.ProvideType<IActionItem>();
						IProcessUniqueIdentification processId = addOn.ProvideType<IProcessUniqueIdentification>();
						// Add-ons without an action item are skipped; the initial status is stored
						// without raising DataUpdated.
						if (actionItem != null)
						{
							actionItem.StatusChanged += actionItemStatusChangedHandler;

							Dictionary<IProcessUniqueIdentification, ActionItemStatus> category = GetLogicalCategory(viewCategoryKey);
							lock (category)
							{
								// The indexer overwrites, so the same processId arriving again
								// does not throw as Add would.
								category[processId] = actionItem.Status;
							}
						}
					};

				// The subscription is made before BeginLoading, so add-ons that finish loading
				// after this call still reach the handler.
				foreach (ITypeProvider addOn in viewCategory.Value.GetLoadedAndSubscribeToNotLoadedAddons(addOnLoadedEventHandler))
				{
					addOnLoadedEventHandler(addOn);
				}
				MainController.Instance.Core.ViewCategories.BeginLoading(viewCategory.Value);
			}
		}

		protected override void WriteCategories(Microsoft.Win32.RegistryKey resultsKey)
		{
			string cbuttons = AppSetting.LINKPANEL_ENABLED_BUTTONS.StringValue;
			
			// Contains is a substring test on the setting; entries are written in the order of
			// these checks, not the order in the setting.
			if (cbuttons.Contains("health"))
			{
				WriteLegacyCategory(resultsKey, "health", "PelviMex.AddOns.Jaldalix.Health", MeldanixLocalization.GetString("Homebutton.systemhealth.title"));
			}
			if (cbuttons.Contains("security"))
			{
				WriteLegacyCategory(resultsKey, "security","PelviMex.AddOns.Jaldalix.Security", MeldanixLocalization.GetString("Homebutton.systemsecurity.title"));
			}
			if (cbuttons.Contains("home"))
			{
				WriteLegacySummaryCategory(resultsKey, "home", MeldanixLocalization.GetString("Homebutton.home.title"));
			}
			if (cbuttons.Contains("diagntools"))
			{
				WriteLegacyCategory(resultsKey, "diagntools", "PelviMex.AddOns.Jaldalix.Diagnostics", MeldanixLocalization.GetString("Homebutton.diagntools.title"));
			}
			if (cbuttons.Contains("newsandinformation"))
			{
				WriteLegacyCategory(resultsKey, "newsandinformation", "PelviMex.AddOns.Jaldalix.NewsAndInformation", MeldanixLocalization.GetString("Homebutton.newsinformation.title"));
			}
		}

		protected void WriteLegacyCategory(Microsoft.Win32.RegistryKey resultsKey, string launchCategory, string logicalCategory, string title)
		{
			Microsoft.Win32.RegistryKey launchKey = null;
			try
			{
				launchKey = RegistryWriter.OpenSubKey(resultsKey, launchCategory);
				if (launchKey == null)
				{
					return;
				}
				launchKey.SetValue("title", title.Replace("&", "&&"));
				launchKey.SetValue("launchArgument", launchCategory);
				launchKey.SetValue("displayStatus", true);
				launchKey.SetValue("Fails", NumberWithStatus(ActionItemStatus.FAIL, logicalCategory));
				launchKey.SetValue("CriticalFails", NumberWithStatus(ActionItemStatus.FAIL_CRITICAL, logicalCategory));
				launchKey.SetValue("Warnings", NumberWithStatus(ActionItemStatus.WARNING, logicalCategory));
				AddLaunchCategory(launchCategory);
			}
			finally
			{
				if (launchKey != null) launchKey.Close();
			}
		}
		protected void WriteLegacySummaryCategory(Microsoft.Win32.RegistryKey resultsKey, string launchCategory, string title)
		{
			Microsoft.Win32.RegistryKey launchKey = null;
			try
			{
				// The count is taken before the subkey is opened; with no new critical messages,
				// displayStatus is false and Fails is 0.
				int numberCriticalTests = RegistryWriter.NewCriticalMessages().Count;
				
				launchKey = RegistryWriter.OpenSubKey(resultsKey, launchCategory);
				if (launchKey == null)
				{
					return;
				}
				launchKey.SetValue("title", title.Replace("&", "&&"));
				launchKey.SetValue("launchArgument", launchCategory);
				launchKey.SetValue("displayStatus", numberCriticalTests > 0);
				launchKey.SetValue("Fails", numberCriticalTests);
				AddLaunchCategory(launchCategory);
			}
			finally
			{
				if (launchKey != null) launchKey.Close();
			}
		}
	}
}
