/*
 * Adds a value-category panel, fully set up in its constructor: localized label and body, the
 * background key "password manager", and one button that opens a proxy web page through the action
 * factory.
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
	public class PasswordManagerAddOn : SingletonPanelBase
	{
		public PasswordManagerAddOn()
		{
			// Every panel shown in this Value folder uses this same priority value.
			this.Priority = 9.996361226836582;
			this.OmitFromLayout = false;
			this.Label = GetLocalizedString("homepage.panel.PasswordManager.title");
			this.Body = GetLocalizedString("homepage.panel.PasswordManager.body");
			this.BackgroundImage = "password manager";
			this.AddButton(GetFormatedEnglishString("homepage.panel.PasswordManager.button.text"), this.GetLocalizedString("homepage.panel.PasswordManager.button.text"), Core.Instance.ActionFactory.CreateLaunchWebPage("proxy://4430f950-2a3d-012d-b978-12313d01e201"));
		}
	}
}
