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
	[LogicalCategories (typeof (Utilities.LogicalCategory<AddOns.Categories.AccessoriesCategoryType>))]
	[Singleton]
	public class KeyboardsandMiceAddOn : Common.SingletonPanelBase{
		public KeyboardsandMiceAddOn ()
		{
			Priority = 10;
		OmitFromLayout = false;
		Label = GetLocalizedString("homepage.panel.KeyboardsandMice.title");
		Body = GetLocalizedString("homepage.panel.KeyboardsandMice.body");
		BackgroundImage = "keyboard-n";
		// The button is tracked by its formatted English text but labelled with the localized one,
		// and its action opens a proxy web page.
		AddButton(GetFormatedEnglishString("homepage.panel.KeyboardsandMice.button.text"),GetLocalizedString("homepage.panel.KeyboardsandMice.button.text"),Core.Instance.ActionFactory.CreateLaunchWebPage("proxy://dea1f1a0-2a3d-012d-b978-12313d01e201"));
		}
	}
}
