/*
 * Shows a page add-on and adjusts the surrounding shell around it. Execute first looks up the page
 * add-on by pageId, pushes AddOnId into its index if it has one, and makes its view element the
 * current page. It then applies optional header content, header overlay image and link panel
 * button highlighting. Which of these run depends on which constructor was used. HeaderString and
 * ActionLayoutRequirement are also derived from pageId, and Partial and Full turn it into strings.
 */
using System;
using PelviMex;
using PelviMex.Actions;
using PelviMex.AddOn;
using meldanix.interfaces;

namespace meldanix.controllers.actions.pagenav
{
	public class ShowPageAddOn : BasicPageAction, IActionConstructorParametersAsStrings, IAction
	{
		private readonly IProcessUniqueIdentification pageId;

		private readonly IProcessUniqueIdentification headerContentId;

		/// <summary>
		/// Applied only when setOverlayImage is true, which only the four- and five-argument
		/// constructors set, so a null image passed there is still applied.
		/// </summary>
		private readonly object headerOverlayImage;

		private readonly bool setOverlayImage;

		private readonly bool hideHeaderButtons;

		private readonly string linkPanelButton;

		private readonly string subLinkPanelButton;

		/// <summary>
		/// Pushed into the page's IIndexed provider by SetPage, so it must be assigned before
		/// Execute; a null value is written as well.
		/// </summary>
		public IProcessUniqueIdentification AddOnId;

		public ShowPageAddOn(IProcessUniqueIdentification pageId) : this(pageId, null)
		{
		}

		public ShowPageAddOn(IProcessUniqueIdentification pageId, IProcessUniqueIdentification headerContentId)
		{
			this.pageId = pageId;
			this.headerContentId = headerContentId;
		}

		public ShowPageAddOn(IProcessUniqueIdentification pageId, IProcessUniqueIdentification headerContentId, object headerOverlayImage, bool hideHeaderButtons) : this(pageId, headerContentId)
		{
			this.setOverlayImage = true;
			this.headerOverlayImage = headerOverlayImage;
			this.hideHeaderButtons = hideHeaderButtons;
		}

		public ShowPageAddOn(IProcessUniqueIdentification pageId, IProcessUniqueIdentification headerContentId, object headerOverlayImage, bool hideHeaderButtons, string linkPanelButton) : this(pageId, headerContentId, headerOverlayImage, hideHeaderButtons)
		{
			this.linkPanelButton = linkPanelButton;
		}

		/// <summary>
		/// Leaves headerContentId null, so Execute skips header content and HeaderString can fall
		/// back to the page label.
		/// </summary>
		public ShowPageAddOn(IProcessUniqueIdentification pageId, string linkPanelButton, string subLinkPanelButton)
		{
			this.pageId = pageId;
			this.linkPanelButton = linkPanelButton;
			this.subLinkPanelButton = subLinkPanelButton;
		}

		public override void Execute()
		{
			this.SetPage();
			if (this.headerContentId != null)
			{
				// The loader runs SetHeaderContent now if that add-on is loaded, otherwise when it
				// is added.
				MainController.Instance.Core.AddOnLoader.ExecuteOrSubscribeToAddition(this.headerContentId, new Action<ITypeProvider>(this.SetHeaderContent));
			}
			if (this.setOverlayImage)
			{
				MainController.Instance.ViewController.SetHeaderOverlayImage(this.headerOverlayImage);
			}
			if (!string.IsNullOrEmpty(this.linkPanelButton))
			{
				MainController.Instance.ViewController.NavigationManager.SetCurrentLinkPanelButton(this.linkPanelButton);
			}
			if (!string.IsNullOrEmpty(this.subLinkPanelButton))
			{
				MainController.Instance.ViewController.NavigationManager.SetCurrentLinkPanelButton(this.subLinkPanelButton, NavigationContext.SubNavigation);
			}
		}

		private void SetPage()
		{
			ITypeProvider loadedAddOnById = Core.Instance.AddOnLoader.GetLoadedAddOnById(this.pageId);
			// If the page add-on is not loaded, no page is set, but Execute still applies the
			// header, overlay and link panel steps.
			if (loadedAddOnById != null)
			{
				IViewElement iViewElement = loadedAddOnById.ProvideType<IViewElement>();
				object uIElement = iViewElement.UIElement;
				IIndexed<IProcessUniqueIdentification> iIndexed = loadedAddOnById.ProvideType<IIndexed<IProcessUniqueIdentification>>();
				if (iIndexed != null)
				{
					iIndexed.CurrentIndex = this.AddOnId;
				}
				MainController.Instance.SetPage(uIElement);
			}
		}

		private void SetHeaderContent(ITypeProvider typeProvider)
		{
			// The loader may call back off the UI thread, so the method re-enters itself through
			// the UI thread before touching the view.
			if (MainController.Instance.InvokeRequired)
			{
				MainController.Instance.Invoke(new ExecuteOperationDelegate(delegate()
				{
					this.SetHeaderContent(typeProvider);
				}));
				return;
			}
			if (typeProvider != null)
			{
				MainController.Instance.ViewController.SetHeaderContent(typeProvider.ProvideType<IViewElement>().UIElement, this.hideHeaderButtons);
			}
		}

		public override string HeaderString
		{
			get
			{
				// With a header content id the header shows that add-on's content, so the text
				// stays empty; otherwise the page's label is used, or empty if it has none.
				if (this.headerContentId == null)
				{
					ITypeProvider loadedAddOnById = Core.Instance.AddOnLoader.GetLoadedAddOnById(this.pageId);
					if (loadedAddOnById != null)
					{
						ILabeled iLabeled = loadedAddOnById.ProvideType<ILabeled>();
						if (iLabeled != null)
						{
							return iLabeled.Label;
						}
					}
				}
				return "";
			}
		}

		public override ILayoutRequirement ActionLayoutRequirement
		{
			get
			{
				// These two page ids get a layout with the link panel and footer hidden; every
				// other page uses the basic layout.
				if (this.pageId.Id == "PelviMex.AddOns.Pages.Messages.MessagesPageAddOn" || this.pageId.Id == "PelviMex.AddOns.Dsc.Pages.Notifications.NotificationsPageAddOn")
				{
					return LayoutRequirement.HiddenLinkAndFooterRequirement;
				}
				return LayoutRequirement.BasicLayoutRequirement;
			}
		}

		public string Partial
		{
			get
			{
				// Example: an id of "A.B" gives "A.B,...", and Full then gives
				// "PartialFromFull:A.B,...".
				return this.pageId.Id + ",...";
			}
		}

		public string Full
		{
			get
			{
				return "PartialFromFull:" + this.Partial;
			}
		}
	}
}
