/*
 * Base for page actions. It gives default layout, footer, link panel, history and status answers
 * that subclasses override, and it blocks execution while scripted tests run.
 */
using PelviMex;
using PelviMex.Actions;
using PelviMex.AddOn;
using asapi;
using meldanix.models.properties;

namespace meldanix.controllers.actions
{
	public abstract class BasicPageAction : ActionForUIElementBase, IPageAction
	{
		public virtual ILayoutRequirement ActionLayoutRequirement
		{
			get
			{
				// The page style setting is read on each access, so a change takes effect without
				// rebuilding the action. support_center gets the preset that shows the sub link
				// panel and hides the footer.
				if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.support_center)
				{
					return LayoutRequirement.LinkPanelLayoutRequirement;
				}
				return LayoutRequirement.BasicLayoutRequirement;
			} 
		}

		public virtual bool NeedsFooterHidden()
		{
			return false;
		}

		public virtual bool NeedsLinkPanelHidden()
		{
			return false; 
		}

		/// <summary>
		/// A page that runs diagnostic tests is the one that needs the rest disabled.
		/// </summary>
		public virtual bool RequiresDisablingToRunTests()
		{
			return DiagnosticsTestRun;
		}

		/// <summary>
		/// Pages are recorded in history unless a subclass clears this through the protected
		/// setter.
		/// </summary>
		private bool _recordInHistory = true;
		public virtual bool RecordInHistory
		{
			get 
			{
				return _recordInHistory; 
			}
			protected set 
			{
				_recordInHistory = value; 
			}
		}

		public virtual bool DiagnosticsTestRun 
		{ 
			get
			{
				return false; 
			}
		}

		public virtual ActionItemStatus PageStatus
		{
			get
			{
				return ActionItemStatus.Succeeded;
			} 
		}

		public override bool CanExecute()
		{
			// Returns false for as long as the script runner reports that tests are running.
			return !ScriptRunner.instance().areTestsRunning();
		}
	}
}
