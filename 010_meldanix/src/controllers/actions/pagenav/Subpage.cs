/*
 * Base for subpage actions whose Execute does nothing; subclasses supply the update kind, name and
 * description strings, which the explicit ISubpageAction members pass through.
 */
using PelviMex.Actions;

namespace meldanix.controllers.actions.pagenav
{
	public abstract class Subpage : ActionForUIElementBase, ISubpageAction
	{
		public override void Execute()
		{
		}

		public bool CacheAction()
		{
			return false;
		}

		public override bool CanExecute()
		{
			return true;
		}

		public abstract SubpageUpdates Update { get; }

		public abstract string Name { get; }

		public abstract string Partial { get; }

		public abstract string Full { get; }

		/// <summary>
		/// Maps the interface's SubpageUpdate and SubpageName onto the abstract Update and Name.
		/// </summary>
		SubpageUpdates ISubpageAction.SubpageUpdate
		{
			get { return Update; }
		}

		string ISubpageAction.SubpageName
		{
			get { return Name; }
		}
	}
}
