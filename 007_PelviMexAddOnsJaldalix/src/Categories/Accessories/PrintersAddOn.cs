/*
 * Defines a singleton Accessories panel that opens a proxy web page. The panel is limited to hosts
 * whose language is English, unless configuration forces it to show.
 */
using PelviMex.AddOn;
using PelviMex.Utilities;
using Core = PelviMex.Core;

namespace PelviMex.AddOns.Jaldalix.Categories.Accessories
{
	[Singleton]
	[LogicalCategories (typeof (Utilities.LogicalCategory<AddOns.Categories.AccessoriesCategoryType>))]
	public class PrintersAddOn : Common.SingletonPanelBase{
		public PrintersAddOn ()
		{
			Priority = 10;
		OmitFromLayout = false;
		Label = GetLocalizedString("homepage.panel.Printers.title");
		Body = GetLocalizedString("homepage.panel.Printers.body");
		BackgroundImage = "printer";
		AddButton(GetFormatedEnglishString("homepage.panel.Printers.button.text"),GetLocalizedString("homepage.panel.Printers.button.text"),Core.Instance.ActionFactory.CreateLaunchWebPage("proxy://9b2b3d80-2a3d-012d-b978-12313d01e201"));
		}

		/// <summary>
		/// This check runs before base.SetHost. For a non-English host without ForceShow, the base
		/// host is never set and false is returned. In any other case the base result decides.
		/// </summary>
		public override bool SetHost (IHost host)
		{
			// Only English is supported unless the panel is forced to show.
			if (host.Core.Localization.Language != "en" && !Utilities.Configuration.ForceShow)
			{
				return false;
			}

			return base.SetHost (host);
		}
	}
}
