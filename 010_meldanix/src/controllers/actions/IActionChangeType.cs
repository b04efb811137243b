using PelviMex;

namespace meldanix.controllers.actions
{
	/// <summary>
	/// Tells the controller how far an action's effect reaches, from a whole new page down to
	/// refreshing existing elements.
	/// </summary>
	public enum ActionChangeTypes
	{
		/// <summary>
		/// Default when the change type is not set.
		/// </summary>
		Unknown,
		// This action should create a whole new page.
		PageChange,
		// Do not create a new page but update this one.
		SubpageUpdate,
		// Go through and update all elements that need to be updated.
		InternalStateChange,
		// Create a new subprocess so we can show stuff and if we finish and return to this
		// page, the subprocess will still be running
		SpawnSubprocessAndPageChange,
		// Neither the page nor a subpage changed.
		NoChange,
	}

	public interface IActionChangeType : IAction
	{
		ActionChangeTypes ActionChangeType
		{
			get;
		}
	}
}
