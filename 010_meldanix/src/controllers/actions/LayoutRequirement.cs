/*
 * Describes which header, link panel and footer areas a page needs hidden, with named presets for
 * common combinations that page actions return as their layout requirement.
 */
using PelviMex;
using PelviMex.Actions;

namespace meldanix.controllers.actions
{
	public class LayoutRequirement : ILayoutRequirement
	{
		public bool NeedsHeaderHidden
		{
			get;
			set;
		}
		
		public bool NeedsSubHeaderHidden
		{
			get;
			set;
		}

		public bool NeedsLinkPanelHidden
		{
			get;
			set;
		}

		public bool NeedsSubLinkPanelHidden
		{
			get;
			set;
		}

		public bool NeedsFooterHidden
		{
			get;
			set;
		}

		public IProcessUniqueIdentification SubLinkPanelId
		{
			get;
			set;
		}
		
		/// <summary>
		/// The presets are public static mutable fields. Any code that changes a property on one
		/// changes it for every page that returns that preset. None of them sets SubLinkPanelId,
		/// which stays null.
		/// </summary>
		public static LayoutRequirement BasicLayoutRequirement = new LayoutRequirement
		{
			NeedsHeaderHidden = false,
			NeedsSubHeaderHidden = true,
			NeedsLinkPanelHidden = false,
			NeedsSubLinkPanelHidden = true,
			NeedsFooterHidden = false
		};

		public static LayoutRequirement LinkPanelLayoutRequirement = new LayoutRequirement
		{
			NeedsHeaderHidden = false,
			NeedsSubHeaderHidden = true,
			NeedsLinkPanelHidden = false,
			NeedsSubLinkPanelHidden = false,
			NeedsFooterHidden = true
		};

		public static LayoutRequirement HiddenLinkAndFooterRequirement = new LayoutRequirement
		{
			NeedsHeaderHidden = false,
			NeedsSubHeaderHidden = true,
			NeedsLinkPanelHidden = true,
			NeedsSubLinkPanelHidden = true,
			NeedsFooterHidden = true
		};

		public static LayoutRequirement HiddenLinkPanelRequirement = new LayoutRequirement
		{
			NeedsHeaderHidden = false,
			NeedsSubHeaderHidden = true,
			NeedsLinkPanelHidden = true,
			NeedsSubLinkPanelHidden = true,
			NeedsFooterHidden = false
		};

		/// <summary>
		/// These flags match BasicLayoutRequirement: the link panel and footer are shown, and the
		/// sub header and sub link panel are hidden.
		/// </summary>
		public static LayoutRequirement HiddenLinkAndFooterInSystemToolsOTSRequirement = new LayoutRequirement
		{
			NeedsHeaderHidden = false,
			NeedsSubHeaderHidden = true,
			NeedsLinkPanelHidden = false,
			NeedsSubLinkPanelHidden = true,
			NeedsFooterHidden = false
		};
	}
}
