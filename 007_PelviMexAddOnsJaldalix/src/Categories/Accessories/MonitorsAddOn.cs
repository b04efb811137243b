/*
 * Defines a singleton Accessories panel configured entirely in its constructor. The base class
 * renders the title, body, background and single button for panel containers.
 */
using PelviMex.AddOn;
using Core = PelviMex.Core;

namespace PelviMex.AddOns.Jaldalix.Categories.Accessories
{
	/// <summary>
	/// Background name has no ".png", so it resolves under \jaldalix\home\.
	/// </summary>
	[Singleton]
	[LogicalCategories (typeof (Utilities.LogicalCategory<AddOns.Categories.AccessoriesCategoryType>))]
	public class MonitorsAddOn : Common.SingletonPanelBase{
		public MonitorsAddOn ()
		{
			Priority = 10;
		OmitFromLayout = false;
		Label = GetLocalizedString("homepage.panel.Monitors.title");
		Body = GetLocalizedString("homepage.panel.Monitors.body");
		BackgroundImage = "monitor";
		// The button is tracked by its formatted English text but labelled with the localized one,
		// and its action opens a proxy web page.
		AddButton(GetFormatedEnglishString("homepage.panel.Monitors.button.text"),GetLocalizedString("homepage.panel.Monitors.button.text"),Core.Instance.ActionFactory.CreateLaunchWebPage("proxy://d9d88360-2a3d-012d-b978-12313d01e201"));
		}
	}
}
