/*
 * Lists the kinds of subpage update and defines an action that reports which kind it performs and
 * the subpage's name.
 */
using PelviMex;
using meldanix.controllers;

namespace meldanix.controllers.actions
{
	public enum SubpageUpdates
	{
		AddOne,
		AddAll,
		RemoveOne,
		RemoveAll,
		ChangeToOne,
		Alerts,
		None,
		GoTo,
		GoBackTo,
		SubpageGeneral,
		CTRL_BUTTONS,
		INVALIDATE_PAGE_CONTENT,
		RESET_UPDATES_TO_ELEMENT,
	}
	
	public interface ISubpageAction : IAction
	{
		SubpageUpdates SubpageUpdate
		{
			get;
		}

		string SubpageName
		{
			get;
		}
	}
}
