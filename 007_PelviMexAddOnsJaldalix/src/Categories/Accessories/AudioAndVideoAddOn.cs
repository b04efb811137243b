/*
 * Defines a singleton Accessories panel. Its constructor sets everything the base class later
 * renders: localized title and body, a background image name, and one button that opens a proxy
 * web page.
 */
using PelviMex.AddOn;
using Core = PelviMex.Core;

namespace PelviMex.AddOns.Jaldalix.Categories.Accessories
{
	[LogicalCategories (typeof (Utilities.LogicalCategory<AddOns.Categories.AccessoriesCategoryType>))]
	[Singleton]
	[ProxyRequirements(true)]
	public class AudioAndVideoAddOn : Common.SingletonPanelBase{
		public AudioAndVideoAddOn ()
		{
			Priority = 10;
		OmitFromLayout = false;
		Label = GetLocalizedString("homepage.panel.AudioandVideo.title");
		Body = GetLocalizedString("homepage.panel.AudioandVideo.body");
		BackgroundImage = "audio and video";
		// The English formatted text serves as the button's tracking name, while users see the
		// localized label.
		AddButton(GetFormatedEnglishString("homepage.panel.AudioandVideo.button.text"),GetLocalizedString("homepage.panel.AudioandVideo.button.text"),Core.Instance.ActionFactory.CreateLaunchWebPage("proxy://c8e6c2d0-2a3d-012d-b978-12313d01e201"));
		}
	}
}
