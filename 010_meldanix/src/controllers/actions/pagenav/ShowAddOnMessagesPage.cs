/*
 * Page action that shows the messages page add-on and, if one was given, hands it the id of the
 * message to display.
 */
using PelviMex;
using PelviMex.AddOn;
using PelviMex.Actions;

namespace meldanix.controllers.actions.pagenav
{
	public class ShowAddOnMessagesPage : BasicPageAction
	{
		private readonly IProcessUniqueIdentification messageToShow;
		/// <summary>
		/// Fixed id of the add-on that provides the messages page; both Execute and HeaderString
		/// look it up by this id.
		/// </summary>
		private readonly IProcessUniqueIdentification pageId = new StringToIProcessUniqueIdentification("PelviMex.AddOns.Pages.Messages.MessagesPageAddOn");

		public ShowAddOnMessagesPage(IProcessUniqueIdentification messageToShow)
		{
			this.messageToShow = messageToShow;
		}

		public override void Execute()
		{
			ITypeProvider provider = Core.Instance.AddOnLoader.GetLoadedAddOnById(pageId);
			// When that add-on is not loaded, nothing is shown.
			if (provider == null)
				return;

			IViewElement ve = provider.ProvideType<IViewElement>();
			MainController.Instance.SetPage(ve.UIElement);

			IContainer<IProcessUniqueIdentification> container = provider.ProvideType<IContainer<IProcessUniqueIdentification>>();
			// The page is already set at this point, so a missing container or message only skips
			// choosing a message.
			if (container == null || messageToShow == null)
				return;
			container.Content = messageToShow;
		}

		public override ILayoutRequirement ActionLayoutRequirement
		{
			get
			{
				return LayoutRequirement.HiddenLinkPanelRequirement;
			}
		}

		/// <summary>
		/// The header is read live from the add-on's label on each get, and is empty when the
		/// add-on or its label provider is absent.
		/// </summary>
		public override string HeaderString
		{
			get
			{
				ITypeProvider provider = Core.Instance.AddOnLoader.GetLoadedAddOnById(pageId);
				if (provider == null)
					return "";
				
				ILabeled addOnWithTitle = provider.ProvideType<ILabeled>();
				if (addOnWithTitle == null)
					return "";

				return addOnWithTitle.Label;
			}
			protected set { base.HeaderString = value; }
		}
	}
}
