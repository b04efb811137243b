/*
 * Defines a singleton Accessories panel whose constructor sets the title, body, background and one
 * button. The base class turns these into a panel template when a panel container asks for the
 * view.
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
	public class MemoryAddOn : Common.SingletonPanelBase{
		public MemoryAddOn ()
		{
			Priority = 10;
		OmitFromLayout = false;
		Label = GetLocalizedString("homepage.panel.Memory.title");
		Body = GetLocalizedString("homepage.panel.Memory.body");
		BackgroundImage = "memory-n";
		// The button is tracked by its formatted English text but labelled with the localized one,
		// and its action opens a proxy web page.
		AddButton(GetFormatedEnglishString("homepage.panel.Memory.button.text"),GetLocalizedString("homepage.panel.Memory.button.text"),Core.Instance.ActionFactory.CreateLaunchWebPage("proxy://685d16d0-2a4d-012d-b978-12313d01e201"));
		}
	}
}
