/*
 * Action that finds a loaded add-on by its id and sets the current index on the add-on's IIndexed
 * view to a fixed value.
 */
using PelviMex;
using PelviMex.AddOn;

namespace meldanix.controllers.actions.addon
{
	public class SetCurrentIndex<TIndexType> : ActionForUIElementBase
	{
		/// <summary>
		/// Fixed at construction and applied again on every Execute.
		/// </summary>
		private readonly TIndexType currentIndex;
		private readonly IProcessUniqueIdentification id;

		public SetCurrentIndex(IProcessUniqueIdentification id, TIndexType currentIndex)
		{
			this.id = id;
			this.currentIndex = currentIndex;
		}

		public override void Execute()
		{
			ITypeProvider addOnToChangTo = MainController.Instance.Core.AddOnLoader.GetLoadedAddOnById(id);
			IIndexed<TIndexType> ui = addOnToChangTo.ProvideType<IIndexed<TIndexType>>();
			ui.CurrentIndex = currentIndex;
		}

		public override bool CanExecute()
		{
			return true;
		}
	}
}
