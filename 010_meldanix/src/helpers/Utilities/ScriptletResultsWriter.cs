/*
 * Base for writers that publish action-item results for a toolbar under the local-machine registry
 * key named by REGISTRY_BASEDIRECTORY. A subclass gathers statuses in OnAddOnMetaDataLoaded,
 * reports counts through NumberWithStatus and writes its menu entries in WriteCategories. It calls
 * OnDataUpdated when counts change, so a DataUpdated listener can call Write again. Write opens
 * the results subkey for the style, rebuilds the category list and stores it with labels and a
 * timestamp, and for one style also a badge.
 */
namespace meldanix.helpers.Utilities
{
	using System;
	using System.Collections.Generic;
	using Microsoft.Win32;
	using PelviMex;
	using PelviMex.AddOn;
	using PelviMex.Loader;
	using PelviMex.Utilities.IO;
	using meldanix.models.properties;

	internal abstract class ScriptletResultsWriter
	{
		/// <summary>
		/// Chooses the results subkey name and the set of value names that Write uses.
		/// </summary>
		protected enum RegistryStyle
		{
			ATLMeldanixToolbar,
			MeldanixToolbar
		}
		/// <summary>
		/// Declaration order matters: Write casts the numbers 1, 2 and 3 to RED, YELLOW and GREEN.
		/// </summary>
		protected enum Badges
		{
			NONE,
			RED,
			YELLOW,
			GREEN,
			BLUE
		}

		protected RegistryStyle Style { get; private set; }
		/// <summary>
		/// Subkey names written during one Write, in menu order.
		/// </summary>
		private List<string> _launchCategories = new List<string>();

		protected ScriptletResultsWriter(RegistryStyle style)
		{
			Style = style;
		}

		public void Subscribe()
		{
			// When this returns true, the handler is called directly, with the singleton itself as
			// the goal.
			if (AddOnMetaDataLoaded.Instance.IfNotCompleteSubscribe(OnAddOnMetaDataLoaded))
			{
				OnAddOnMetaDataLoaded(AddOnMetaDataLoaded.Instance);
			}
		}

		protected abstract void OnAddOnMetaDataLoaded(IGoal goal);

		public event ExecuteOperationDelegate DataUpdated;
		protected void OnDataUpdated()
		{
			// Copied to a local first so that an unsubscribe between the null check and the call
			// cannot lead to invoking null.
			ExecuteOperationDelegate dataUpdated = DataUpdated;
			if (dataUpdated != null) dataUpdated();
		}

		public abstract int NumberWithStatus(ActionItemStatus status);

		protected void AddLaunchCategory(string launchCategory)
		{
			_launchCategories.Add(launchCategory);
		}

		public void Write()
		{
			RegistryKey baseKey = null;
			RegistryKey resultsKey = null;
			try
			{
				// Opened writable; if the base key is missing, Write returns without writing
				// anything.
				baseKey = Registry.LocalMachine.OpenSubKey(AppSetting.REGISTRY_BASEDIRECTORY.StringValue, true);
				if (baseKey == null)
				{
					return;
				}
				resultsKey = RegistryWriter.OpenSubKey(baseKey, Style == RegistryStyle.ATLMeldanixToolbar ? "scriptletresults" : "Toolbar");
				if (resultsKey == null)
				{
					return;
				}

				_launchCategories.Clear();
				WriteCategories(resultsKey);

				// Any critical or ordinary failure gives 1 (RED), otherwise any warning gives 2
				// (YELLOW), otherwise 3 (GREEN); for example, no fails and one warning give
				// YELLOW.
				Badges badge = (Badges)(NumberWithStatus(ActionItemStatus.FAIL_CRITICAL) + NumberWithStatus(ActionItemStatus.FAIL) > 0 ? 1 : (NumberWithStatus(ActionItemStatus.WARNING) > 0 ? 2 : 3));
				switch (Style)
				{
					// The two toolbar styles read different value names, and only the MeldanixToolbar
					// style gets the overall badge.
					case RegistryStyle.ATLMeldanixToolbar:
						resultsKey.SetValue("categories", _launchCategories.ToArray());
						resultsKey.SetValue("launchString", MeldanixLocalization.GetString("launch.product"));
						resultsKey.SetValue("hideString", MeldanixLocalization.GetString("hide.toolbar"));
						resultsKey.SetValue("lastCheck", DateTime.Now);
						break;
					case RegistryStyle.MeldanixToolbar:
						resultsKey.SetValue("Categories", _launchCategories.ToArray());
						resultsKey.SetValue("LaunchLabel", MeldanixLocalization.GetString("launch.product"));
						resultsKey.SetValue("HideLabel", MeldanixLocalization.GetString("hide.toolbar"));
						resultsKey.SetValue("Modified", DateTime.Now);
						resultsKey.SetValue("Badge", badge.ToString());
						break;
				}
			}
			finally
			{
				if (resultsKey != null) resultsKey.Close();
				if (baseKey != null) baseKey.Close();
			}
		}

		protected void WriteMenuLaunchSeparator(RegistryKey resultsKey)
		{
			RegistryKey launchKey = null;
			try
			{
				// Named by position, so separators at different places get distinct subkeys.
				string launchCategory = "Separator" + _launchCategories.Count;
				launchKey = RegistryWriter.OpenSubKey(resultsKey, launchCategory);
				if (launchKey == null)
				{
					return;
				}
				launchKey.SetValue("Type", "Separator");
				_launchCategories.Add(launchCategory);
			}
			finally
			{
				if (launchKey != null) launchKey.Close();
			}
		}

		protected void WriteMenuLaunchCommand(RegistryKey resultsKey, string launchCategory, string title, Badges badge)
		{
			RegistryKey launchKey = null;
			try
			{
				launchKey = RegistryWriter.OpenSubKey(resultsKey, launchCategory);
				if (launchKey == null)
				{
					// If the subkey can't be opened, this command is left out of the category
					// list.
					return;
				}
				launchKey.SetValue("Type", "LaunchCommand");
				// Each ampersand is doubled, so "Tips & Tricks" becomes "Tips && Tricks".
				launchKey.SetValue("Title", title.Replace("&", "&&"));
				launchKey.SetValue("LaunchArgument", launchCategory);
				launchKey.SetValue("Badge", badge.ToString());
				_launchCategories.Add(launchCategory);
			}
			finally
			{
				if (launchKey != null) launchKey.Close();
			}
		}

		protected abstract void WriteCategories(RegistryKey resultsKey);

		protected abstract string[] GetDebugString();
	}
}
