/*
 * Counts the status of child action items under the views of one view category, and writes a fixed
 * toolbar menu with an overall badge in the MeldanixToolbar registry style. Once add-on metadata
 * has loaded, each add-on in the category that provides IView and IParent is scanned, and scanned
 * again whenever its children change. Each child action item with a process identifier is kept in
 * _childAddOns by Id. NumberWithStatus counts those entries for the badge that Write computes, and
 * a new entry or a changed status raises DataUpdated.
 */
namespace meldanix.helpers.Utilities
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using Microsoft.Win32;
	using PelviMex;
	using PelviMex.AddOn;
	using PelviMex.Jaldalix;
	using PelviMex.Loader;
	using PelviMex.Utilities;
	using meldanix.models.properties;

	internal class MeldanixToolbarScriptletResultsWriter : ScriptletResultsWriter
	{
		public string ViewCategory { get; private set; }

		/// <summary>
		/// Keyed by the process identifier string, so a second child with the same Id updates the
		/// existing entry's status and keeps its Parent; entries are only added or updated here.
		/// </summary>
		private SortedList<string, ChildAddOnInfo> _childAddOns = new SortedList<string, ChildAddOnInfo>();

		public MeldanixToolbarScriptletResultsWriter(string viewCategory) : base(RegistryStyle.MeldanixToolbar)
		{
			ViewCategory = viewCategory;
		}

		protected override void OnAddOnMetaDataLoaded(IGoal goal)
		{
			// The goal argument is not used; the handler is passed to AddOnMetaDataLoaded again
			// and, when that call returns true, run at once with null.
			GoalEventHandler addOnMetaDataLoadedHandler = delegate(IGoal g)
			{
				ViewCategoryLoader.LoadAddOnsInCategory(ViewCategory, delegate(ITypeProvider addOn)
				{
					IView view = addOn.ProvideType<IView>();
					if (view != null)
					{

						IParent<ITypeProvider> parentAddOn = addOn.ProvideType<IParent<ITypeProvider>>();
						if (parentAddOn != null)
						{
							// Every ChildrenChanged event rescans all children of that parent; the
							// direct call below picks up the children already present.
							parentAddOn.ChildrenChanged += delegate { AddParentAddOn(addOn, parentAddOn);};
							AddParentAddOn(addOn, parentAddOn);
						}
					}
				}, true);
			};
			if (AddOnMetaDataLoaded.Instance.IfNotCompleteSubscribe(addOnMetaDataLoadedHandler))
			{
				addOnMetaDataLoadedHandler(null);
			}
		}


		protected override string[] GetDebugString()
		{
			StringBuilder returnValue = new StringBuilder();
			lock (_childAddOns)
			{
				foreach (ChildAddOnInfo info in _childAddOns.Values)
				{
					returnValue.Append(info.Id.Id + " = " + info.Status + "\n");
				}
			}
			// Every line ends in a newline, so the split leaves a trailing empty element: two
			// entries give three strings, and none give one empty string.
			return returnValue.ToString().Split("\n".ToCharArray());
		}

		void AddParentAddOn(ITypeProvider addOn, IParent<ITypeProvider> parentAddOn)
		{
			bool dataChanged = false;
			foreach (ITypeProvider childAddOn in parentAddOn.Children)
			{
				IActionItem actionItem = childAddOn.ProvideType<IActionItem>();
				if (actionItem != null)
				{
					IProcessUniqueIdentification processId = childAddOn.ProvideType<IProcessUniqueIdentification>();
					if (processId != null)
					{
						lock (_childAddOns)
						{
							// A known Id is touched only when its status differs, so DataUpdated
							// is raised only for real changes.
							if (!_childAddOns.ContainsKey(processId.Id))
							{
								ChildAddOnInfo info = new ChildAddOnInfo {Id = processId, Parent = parentAddOn, Status = actionItem.Status};
								_childAddOns.Add(processId.Id, info);
								dataChanged = true;
							}
							else if (_childAddOns[processId.Id].Status != actionItem.Status)
							{
								_childAddOns[processId.Id].Status = actionItem.Status;
								dataChanged = true;
							}
						}
					}
				}
			}
			// Raised at most once per scan, after the lock is released, however many entries
			// changed.
			if (dataChanged)
			{
				OnDataUpdated();
			}
		}

		public override int NumberWithStatus(ActionItemStatus status)
		{
			int count = 0;
			lock (_childAddOns)
			{
				foreach (ChildAddOnInfo child in _childAddOns.Values)
				{
					if (child.Status == status)
					{
						count++;
					}

				}
			}
			return count;
		}

		private class ChildAddOnInfo
		{
			public IParent<ITypeProvider> Parent { get; set; }

			public IProcessUniqueIdentification Id { get; set; }

			public ActionItemStatus Status { get; set; }
		}

		protected override void WriteCategories(RegistryKey resultsKey)
		{
			// Write clears the category list before calling this, so the separator written after
			// one command gets the subkey name Separator1; menu order follows these calls.
			WriteMenuLaunchCommand(resultsKey, "settings", MeldanixLocalization.GetString("toolbar.manage-program-setings"), Badges.NONE);
			WriteMenuLaunchSeparator(resultsKey);
			WriteMenuLaunchCommand(resultsKey, "support", MeldanixLocalization.GetString("toolbar.show-support-options"), Badges.NONE);
			WriteMenuLaunchCommand(resultsKey, "detailedsysinfo", MeldanixLocalization.GetString("toolbar.show-system-information"), Badges.NONE);
			WriteMenuLaunchCommand(resultsKey, "diagntools", MeldanixLocalization.GetString("toolbar.run-diagnostics"), Badges.NONE);
			WriteMenuLaunchCommand(resultsKey, "mymessages", MeldanixLocalization.GetString("toolbar.show-message-inbox"), Badges.NONE);
		}
	}
}
