/*
 * Defines a singleton Accessories panel that only its constructor configures. The base class later
 * renders the title, body, background and single button once a matching panel container requests
 * the view.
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
	public class IntegratedSoftwareAddOn : Common.SingletonPanelBase{
		public IntegratedSoftwareAddOn ()
		{
			Priority = 10;
		OmitFromLayout = false;
		Label = GetLocalizedString("homepage.panel.IntegratedSoftware.title");
		Body = GetLocalizedString("homepage.panel.IntegratedSoftware.body");
		BackgroundImage = "integrated5";
		// The button is tracked by its formatted English text but labelled with the localized one,
		// and its action opens a proxy web page.
		AddButton(GetFormatedEnglishString("homepage.panel.IntegratedSoftware.button.text"),GetLocalizedString("homepage.panel.IntegratedSoftware.button.text"),Core.Instance.ActionFactory.CreateLaunchWebPage("proxy://7f59c9f0-2a3d-012d-b978-12313d01e201"));
		}
	}
}
