/*
 * Adds a value-category panel, fully set up in its constructor: localized label and body, the
 * background key "fp reader", and one button that opens a proxy web page through the action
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
	public class FingerPrintReaderAddOn : SingletonPanelBase
	{
		public FingerPrintReaderAddOn()
		{
			this.Priority = 9.996361226836582;
			this.OmitFromLayout = false;
			this.Label = GetLocalizedString("homepage.panel.FingerprintReader.title");
			this.Body = GetLocalizedString("homepage.panel.FingerprintReader.body");
			this.BackgroundImage = "fp reader";
			// The first button argument is the English formatted text, and the second is the
			// localized label.
			this.AddButton(GetFormatedEnglishString("homepage.panel.FingerprintReader.button.text"), this.GetLocalizedString("homepage.panel.FingerprintReader.button.text"), Core.Instance.ActionFactory.CreateLaunchWebPage("proxy://e8a033e0-2a3d-012d-b978-12313d01e201"));
		}
	}
}
