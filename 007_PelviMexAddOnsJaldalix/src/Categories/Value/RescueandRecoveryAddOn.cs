/*
 * Adds a value-category panel with localized text, the background key "rescue" and one button that
 * opens a proxy web page. Unlike its sibling panels, it also overrides SetHost to skip one
 * localization language.
 */
using PelviMex.AddOn;
using PelviMex.Utilities;
using PelviMex.AddOns.Templates.Panel;
using PelviMex.AddOns.Jaldalix.Common;
using PelviMex.AddOns.Jaldalix.Goal;
using PelviMex.AddOns.Categories;


namespace PelviMex.AddOns.Jaldalix.Categories.Value
{
	[AddOn.LogicalCategories(typeof(LogicalCategory<ValueCategoryType>))]
	[AddOn.Singleton]
	public class RescueandRecoveryAddOn : SingletonPanelBase
	{
		public RescueandRecoveryAddOn()
		{
			this.Priority = 9.996361226836582;
			this.OmitFromLayout = false;
			this.Label = GetLocalizedString("homepage.panel.RescueandRecovery.title");
			this.Body = GetLocalizedString("homepage.panel.RescueandRecovery.body");
			this.BackgroundImage = "rescue";
			this.AddButton(GetFormatedEnglishString("homepage.panel.RescueandRecovery.button.text"), this.GetLocalizedString("homepage.panel.RescueandRecovery.button.text"), Core.Instance.ActionFactory.CreateLaunchWebPage("proxy://ad7f00f0-2a3d-012d-b978-12313d01e201"));
		}

		public override bool SetHost(PelviMex.AddOn.IHost host)
		{
			// When the host language is "ru" and ForceShow is off, false is returned without
			// calling the base, so the panel is left out. Every other language goes to
			// base.SetHost.
			if (host.Core.Localization.Language == "ru" && Utilities.Configuration.ForceShow == false)
			{
				return false;
			}

			return base.SetHost(host);
		}
	}
}
