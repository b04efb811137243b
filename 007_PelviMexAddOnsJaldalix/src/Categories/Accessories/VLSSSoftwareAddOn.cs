/*
 * Defines a singleton Accessories panel that opens a proxy web page. It is offered only to hosts
 * whose localization language is "en", unless configuration forces it to show.
 */
using PelviMex.AddOn;
using PelviMex.Utilities;
using Core = PelviMex.Core;

namespace PelviMex.AddOns.Jaldalix.Categories.Accessories
{
	[LogicalCategories (typeof (Utilities.LogicalCategory<AddOns.Categories.AccessoriesCategoryType>))]
	[Singleton]
	public class VLSSSoftwareAddOn : Common.SingletonPanelBase{
		public VLSSSoftwareAddOn ()
		{
			Priority = 10;
		OmitFromLayout = false;
		Label = GetLocalizedString("homepage.panel.VLSSoftware.title");
		Body = GetLocalizedString("homepage.panel.VLSSoftware.body");
		BackgroundImage = "software solution";
		AddButton(GetFormatedEnglishString("homepage.panel.VLSSoftware.button.text"),GetLocalizedString("homepage.panel.VLSSoftware.button.text"),Core.Instance.ActionFactory.CreateLaunchWebPage("proxy://ce2cbe70-2a3d-012d-b978-12313d01e201"));
		}

		/// <summary>
		/// The language test comes before base.SetHost. A rejected host therefore never reaches the
		/// base class, and for an accepted host the method returns whatever the base returns.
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
