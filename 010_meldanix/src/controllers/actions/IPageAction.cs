using PelviMex;

namespace meldanix.controllers.actions
{
	/// <summary>
	/// <para>
	/// The interface provides more information about the actions that result in the page
	/// being changed so that queues can be cancelled properly and pages deleted (to cancel
	/// all of their processes) appropriately.
	/// </para>
	/// <para>
	/// Since this interface and ISubpageAction perform an unwritten factory construct, this 
	/// interface also may be used by action factories to determine the behavior of actions
	/// associated to them.
	/// </para>
	/// </summary>
	public interface IPageAction : IAction
	{
		/// <summary>
		/// Page actions are asked these before they run, so the page can be disabled and the footer
		/// or link panel hidden as each one needs.
		/// </summary>
		bool RequiresDisablingToRunTests();
		bool NeedsFooterHidden();
		bool NeedsLinkPanelHidden();
	}
}
