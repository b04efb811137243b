/*
 * Shows a security action item for a mobile broadband (WWAN) card. It combines global
 * system-information flags with properties of the first MobileBroadbandInterface device. SetHost
 * drops the item when no card is reported, unless ForceShow is set. The proposed status is Passed
 * only for a present, activated card, otherwise Failed. The template adds connection and radio
 * rows only when the interface reports an InterfaceID, and adds a launch button only when the
 * connect software is installed. The global lookups and the device-property registration both name
 * UpdateTemplateAndCallRedrawDelegates as their callback.
 */
using System;
using System.Collections.Generic;

using PelviMex.AddOn;
using PelviMex.Utilities;
using PelviMex.Utilities.AddOn;
using PelviMex.Utilities.AddOn.Text;
using PelviMex.Utilities.AddOn.Navigation;
using PelviMex.AddOns.Templates.ActionItem;
using PelviMex.AddOns.Jaldalix.Goal;
using PelviMex.AddOns.Categories;
using System.Windows.Forms;
using PelviMex.SystemInformation;
using PelviMex.AddOn.Text;
using PelviMex.View;
using Button = PelviMex.Utilities.AddOn.Navigation.Button;

namespace PelviMex.AddOns.Jaldalix.Categories.Security
{
	[AddOn.Dependencies(typeof(MobileBroadbandInfoReady))]
	[AddOn.ProxyRequirements(false)]
	[AddOn.LogicalCategories(typeof(LogicalCategory<SecurityCategoryType>))]
	[AddOn.Singleton]
	public class MobileBroadbandAddOn : SingletonActionItemBaseWithTemplate
	{

		#region Initialization

		public MobileBroadbandAddOn()
		{
			Priority = 9.99149085454628;
			Label = this.GetLocalizedString("MobileBroadband.title");
			OmitFromLayout = false;
		}

		#endregion


		#region Display logic code

		/// <summary>
		/// Without a WWAN card and without ForceShow, false is returned and base.SetHost never
		/// runs.
		/// </summary>
		public override bool SetHost(AddOn.IHost host)
		{
			if (!HasWWANCard() && Utilities.Configuration.ForceShow == false)
			{
				return false;
			}

			return base.SetHost(host);
		}


		/// <summary>
		/// Only the expander container type gets a template. Other containers return with nothing
		/// built or registered.
		/// </summary>
		public override void AddBodyToContainer(AddOn.IViewContainer viewContainer)
		{
			if (PelviMex.MissingInterfaceHandler.GetProcessUniqueId(viewContainer.ViewContainerType) ==
			           "wpfview.views.CustomControls.Expander.AddOnExpanderContainerType")
			{
				SetTemplateData(GetProposedStatus());
			}
			else
			{
				return;
			}

			templateData.AddRedrawTemplateDelegate(viewContainer, viewContainer.SetTemplate(templateData));
		}

        /// <summary>
        /// IsWWANCardActivated already returns false when no card is present, so a missing card and
        /// an inactive card both map to Failed.
        /// </summary>
        protected override AddOn.ActionItemStatus GetProposedStatus()
		{
			if (IsWWANCardActivated())
				return PelviMex.AddOn.ActionItemStatus.Passed;

			return PelviMex.AddOn.ActionItemStatus.Failed;
		}

        protected override void SetTemplateData(AddOn.ActionItemStatus proposedStatus)
		{
			// Runs on each call to SetTemplateData, before any template part is built.
			RegisterForUpdates();

			templateData.TemplateType = typeof(ActionItemTemplate);

			templateData.ImagePaths = new List<string>()
			                          	{
			                          		Application.StartupPath + "\\" + @"Images\scriptlets\backgrounds\MobileBroadband.png"
			                          	};

			templateData.TextBlocks = new List<IBlock>()
			                          	{
			                          		new TextBlock()
			                          			{
			                          				Paragraphs = new List<IParagraph>()
			                          				             	{
			                          				             		Paragraph.GetSimpleParagraph(GetLocalizedString("MobileBroadband.description")),
			                          				             	}
			                          			}
			                          	};

			// Always exactly one paragraph: the activated text, or the not-activated text in red.
			List<IParagraph> lists = new List<IParagraph>();

			if (IsWWANCardActivated())
			{
				lists.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("MobileBroadband.activation.activated")));
			}
			else
			{	
				lists.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("MobileBroadband.activation.notactivated"), new Color(255, 0, 0)));
			}

			templateData.Lists = new List<IParagraph[]>()
			{
				lists.ToArray()
			};


			// Rows are added only for a card that reports an InterfaceID. Otherwise Tables holds
			// one empty table.
			List<IParagraph[]> tables = new List<IParagraph[]>();

			if (HasWin7MobileBroadbandCard())
			{
				tables.Add(new []
				{			                          	
					Paragraph.GetSimpleBoldParagraph(GetLocalizedString("MobileBroadband.text.connection")),			                          	
					Paragraph.GetSimpleParagraph(GetConnectionState())
				});
				
				// Hardware is checked first, so a hardware-disabled radio reports that state even
				// when software is also off. Only when hardware is on does the software flag
				// choose between disabled and enabled.
				string radioState;

				if (!GetRadioState(false))
				{
					radioState = GetLocalizedString("Network.text.radio.hardwareDisabled");
				}
				else if (!GetRadioState(true))
				{
					radioState = GetLocalizedString("Network.text.radio.softwareDisabled");
				}
				else
				{
					radioState = GetLocalizedString("Network.text.radio.enabled");
				}

				tables.Add(new[]
				           	{
								Paragraph.GetSimpleBoldParagraph(GetLocalizedString("Network.text.wirelessRadio")),
								Paragraph.GetSimpleParagraph(radioState)
				           	});
			}
			
			templateData.Tables = new List<IParagraph[][]>()
			{
				tables.ToArray()
			};
			

			// The launch button needs both a WWAN card and the connect software. Without either,
			// the link array is empty.
			List<IViewNavigationLink> navigationLinks = new List<IViewNavigationLink>();

			if (this.HasWWANCard() && this.IsMBCInstalled())
			{
				navigationLinks.Add(new Button(GetFormatedEnglishString("MobileBroadband.button.launchapp"))
				                  	{
				                  		Label = GetLocalizedString("MobileBroadband.button.launchapp"),
				                  		Action =
				                  			Core.Instance.ActionFactory.CreateLaunchMobileBroadbandConnect()
				                  	});
			}

			// This base call is the only place proposedStatus is used here, because this method
			// never assigns Status itself.
			templateData.NavigationLinks = GetModifiedNavigationLinksAndUpdateStatus(new List<IViewNavigationLink[]>()
			                                                                         {
			                                                                         	navigationLinks.ToArray()
			                                                                         }, proposedStatus);
		}
		#endregion

		#region System Information Checks

		/// <summary>
		/// true reads InternalSoftwareRadioState and false reads InternalHardwareRadioState. The
		/// value must equal "true" after lowercasing.
		/// </summary>
		private bool GetRadioState(bool software)
		{
			string state = Core.Instance.SystemInformation.Devices.GetFirstProperty("MobileBroadbandInterface", software ? "InternalSoftwareRadioState" : "InternalHardwareRadioState", false);
			return state.ToLower() == "true";
		}

		private void RegisterForUpdates()
		{
			// Subscribes the redraw callback to the three device properties that the table
			// displays.
			Core.Instance.SystemInformation.Devices.RegisterForUpdatesToProperties("MobileBroadbandInterface", new List<string>()	
			                                                                       {
			                                                                       	"ConnectionState",
			                                                                       	"InternalSoftwareRadioState",
			                                                                       	"InternalHardwareRadioState"
			                                                                       }, UpdateTemplateAndCallRedrawDelegates);
		}

		private string GetConnectionState()
		{
			// Shown in the table exactly as returned, without localization.
			return Core.Instance.SystemInformation.Devices.GetFirstProperty("MobileBroadbandInterface", "ConnectionState", false);
		}

		private bool HasWin7MobileBroadbandCard()
		{
			// Any non-empty InterfaceID counts as a card. Null or empty hides the connection and
			// radio rows.
			string interfaceId = Core.Instance.SystemInformation.Devices.GetFirstProperty("MobileBroadbandInterface", "InterfaceID", false);
			if (String.IsNullOrEmpty(interfaceId))
				return false;
			else
				return true;

		}

		private bool HasWWANCard()
		{
			string wwanPresent = Core.Instance.SystemInformation.GetProperty("WWANPresent", UpdateTemplateAndCallRedrawDelegates, false);
			return (wwanPresent.ToLower() == "true");
		}

		private bool IsMBCInstalled()
		{
			string mbcInstalled = Core.Instance.SystemInformation.GetProperty("MobileBroadbandConnectInstalled", UpdateTemplateAndCallRedrawDelegates, false);
			return (mbcInstalled.ToLower() == "true");
		}


		private bool IsWWANCardActivated()
		{
			// Presence is checked first, so WWANActivated is read only when WWANPresent is "true".
			if (HasWWANCard() == false)
			{
				return false;
			}

			string wwanActivated = Core.Instance.SystemInformation.GetProperty("WWANActivated", UpdateTemplateAndCallRedrawDelegates, false);
			return (wwanActivated.ToLower() == "true");
		}

		#endregion
	}
}
