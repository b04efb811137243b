/*
 * Reports update health as an action item with a pass, warning or fail status, built from
 * SoftwareUpdate queries and device properties. GetProposedStatus picks the status;
 * SetTemplateData turns the same facts into red report lines, a label/value table and buttons, and
 * subscribes to property changes. AddBodyToContainer recomputes this data only for the expander
 * container before handing the template to the view. A second updater, named TVSU here, is found
 * through the registry and adds its own table row and button.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using PelviMex.SystemInformation;
using PelviMex.Utilities.AddOn;
using PelviMex.Utilities.AddOn.Navigation;
using PelviMex.Utilities.AddOn.Text;
using Core = PelviMex.Core;
using Color = PelviMex.View.Color;
using Button = PelviMex.Utilities.AddOn.Navigation.Button;
using SoftwareUpdate = PelviMex.Utilities.SystemInformation.OperatingSystem.MicrosoftUpdate;

namespace PelviMex.AddOns.Jaldalix.Categories.Health
{
	[Singleton]
	[LogicalCategories (typeof (Utilities.LogicalCategory<AddOns.Categories.HealthCategoryType>))]
	[ProxyRequirements(false)]
	public class SoftwareUpdateAddOn : SingletonActionItemBaseWithTemplate, IPriority{
		
		public SoftwareUpdateAddOn ()
		{
			Priority = 6.008305309008476;
			Label = GetLocalizedString("MicrosoftUpdate.title");
			OmitFromLayout = false;
		}
		
		/// <summary>
		/// Fail is tested first, so a case that meets both conditions reports Fail. An unknown day
		/// count makes FailCondition true. Examples: configured, run 45 days ago → Warning; 60 days
		/// → Fail; 10 days → Pass; not configured but run 10 days ago → Warning.
		/// </summary>
		protected override ActionItemStatus GetProposedStatus()
		{
			if (!SoftwareUpdate.HasBeenRun() || FailCondition()) { return ActionItemStatus.Fail;}
			if (!SoftwareUpdate.IsConfigured() || WarningCondition()) { return ActionItemStatus.Warning;}
			return ActionItemStatus.Pass;
		}

		/// <summary>
		/// Assigns new lists to every part of templateData, so nothing from an earlier call carries
		/// over. proposedStatus is used only at the end, together with the navigation links.
		/// </summary>
		protected override void SetTemplateData(ActionItemStatus proposedStatus)
		{
			// Subscribes UpdateTemplateAndCallRedrawDelegates to the update properties read below,
			// so that changes to them can refresh the template.
			RegisterForUpdates();
			templateData.TemplateType = typeof (Templates.ActionItem.ActionItemTemplate);
			templateData.ImagePaths = new List<string> { Application.StartupPath + @"\Images\scriptlets\backgrounds\SoftwareUpdate.png"};
			templateData.TextBlocks = new List<IBlock>
			{
				new TextBlock {Paragraphs = new List<IParagraph> {Paragraph.GetSimpleParagraph(GetLocalizedString("MicrosoftUpdate.graph1"))}},
			};
			// The report lines are red. At most one of the branches below adds a line, because
			// they split on whether updates are configured and whether they have run.
			List<IParagraph> reports = new List<IParagraph>();
			if (SoftwareUpdate.IsConfigured() && !SoftwareUpdate.HasBeenRun())
			{
				reports.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("MicrosoftUpdate.error.neverrun"),new Color(255,0,0)));
			}
			if (SoftwareUpdate.IsConfigured() && SoftwareUpdate.HasBeenRun())
			{
				if (WarningCondition() || FailCondition())
				{
					// The placeholder stays empty when the day count is unknown. For example, with
					// 42 days, "{daysSinceUpdate}" is replaced by "42".
					string daysSinceUpdateString = "";
					if (SoftwareUpdate.DaysSinceLastUpdate() != null)
					{
						daysSinceUpdateString = SoftwareUpdate.DaysSinceLastUpdate().ToString();
					}
					reports.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("MicrosoftUpdate.error.recentrun").Replace("{daysSinceUpdate}",daysSinceUpdateString),new Color(255,0,0)));
				}
			}
			if (!SoftwareUpdate.IsConfigured())
			{
				reports.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("MicrosoftUpdate.error.not.configured"),new Color(255,0,0)));
			}
			templateData.Lists = new List<IParagraph[]> { reports.ToArray() };
			// Each row pairs a bold label with a value. A row appears only when its fact exists:
			// the auto-update option when configured, the last check time in the full date/time
			// "F" format when run, and the TVSU time when installed.
			List<IParagraph[]> properties = new List<IParagraph[]>();
			if (SoftwareUpdate.IsConfigured())
			{
				properties.Add(new IParagraph[]
				{
					Paragraph.GetSimpleBoldParagraph(GetLocalizedString("MicrosoftUpdate.label.autoupdates")),
					Paragraph.GetSimpleParagraph(Core.Instance.SystemInformation.Devices.GetFirstProperty("WindowsUpdate", "AutoUpdateOption", false))
				});
			}
			if ( SoftwareUpdate.HasBeenRun())
			{
				properties.Add(new IParagraph[]
				{
					Paragraph.GetSimpleBoldParagraph(GetLocalizedString("MicrosoftUpdate.label.lastcheck")),
					Paragraph.GetSimpleParagraph(SoftwareUpdate.LastUpdateTime().ToString("F"))
				});
			}
			if (TVSUInstalled())
			{
				properties.Add(new IParagraph[]
				{
					Paragraph.GetSimpleBoldParagraph(GetLocalizedString("MicrosoftUpdate.label.lasttvsucheck")),
					Paragraph.GetSimpleParagraph(LastTVSUUpdateTime())
				});
			}
			templateData.Tables = new List<IParagraph[][]> {properties.ToArray()};
			List<IViewNavigationLink> navigationLinks = new List<IViewNavigationLink>();
			// On Windows XP there are two buttons: one opens a System Properties control panel tab
			// and one uses the factory's Windows Update action. On later systems a single button
			// opens the Windows Update control panel item.
			if (Core.Instance.SystemInformation.OS.IsWindowsXP)
			{
				navigationLinks.Add(new Button(GetFormatedEnglishString("MicrosoftUpdate.button.settings"))
				{
					Label = GetLocalizedString("MicrosoftUpdate.button.settings"),
					Action = Core.Instance.ActionFactory.CreateRunExternalToolAction(@"%WINDIR%\System32\control.exe","sysdm.cpl,@0,5"),
				});
				navigationLinks.Add(new Button(GetFormatedEnglishString("MicrosoftUpdate.button.update"))
				{
					Label = GetLocalizedString("MicrosoftUpdate.button.update"),
					Action = Core.Instance.ActionFactory.CreateWindowsUpdate()
				});
			}
			else
			{
				navigationLinks.Add(new Button(GetFormatedEnglishString("MicrosoftUpdate.button.update"))
				{
					Label = GetLocalizedString("MicrosoftUpdate.button.update"),
					Action = Core.Instance.ActionFactory.CreateRunExternalToolAction(@"%WINDIR%\System32\control.exe","/name Microsoft.WindowsUpdate")
				});
			}
			// If TVSU is installed the button launches it; otherwise the button opens a proxy web
			// page instead.
			if (TVSUInstalled())
			{
				navigationLinks.Add(new Button(GetFormatedEnglishString("ZalneRiaSystemUpdate.button.tvsu"))
				{
					Label = GetLocalizedString("ZalneRiaSystemUpdate.button.tvsu"),
					Action = Core.Instance.ActionFactory.CreateLaunchZalneRiaSystemUpdate()
				});
			}
			else
			{
				navigationLinks.Add(new Button(GetFormatedEnglishString("ZalneRiaSystemUpdate.button.installTVSU"))
				{
					Label = GetLocalizedString("ZalneRiaSystemUpdate.button.installTVSU"),
					Action = Core.Instance.ActionFactory.CreateLaunchWebPage("proxy://75889c50-2a3d-012d-b978-12313d01e201"),
				});
			}
			templateData.NavigationLinks = GetModifiedNavigationLinksAndUpdateStatus(new List<IViewNavigationLink[]> { navigationLinks.ToArray () }, proposedStatus);
		}
		
		private void RegisterForUpdates()
		{
			Core.Instance.SystemInformation.Devices.RegisterForUpdatesToProperties(
				"SystemUpdate",
				new List<string> { "LastCheckDateTime" },
				UpdateTemplateAndCallRedrawDelegates);
			Core.Instance.SystemInformation.Devices.RegisterForUpdatesToProperties(
				"WindowsUpdate",
				new List<string> { "AutoUpdateOption", "AutoUpdateOptionNumeric", "LastSync" },
				UpdateTemplateAndCallRedrawDelegates);
		}
		
		/// <summary>
		/// Only the expander container gets freshly computed template data; any other container
		/// receives templateData as it currently stands. In both cases the template is set on the
		/// container, and SetTemplate's result is registered with that container on templateData.
		/// </summary>
		[Dependencies(typeof(SystemInformationGathered))]
		public override void AddBodyToContainer (IViewContainer viewContainer)
		{
			string uniqueId = MissingInterfaceHandler.GetProcessUniqueId(viewContainer.ViewContainerType);
			
			if (uniqueId == "wpfview.views.CustomControls.Expander.AddOnExpanderContainerType")
			{
				SetTemplateData(
					GetProposedStatus());
			}

			templateData.AddRedrawTemplateDelegate (viewContainer, viewContainer.SetTemplate (templateData));
		}
		
		/// <summary>
		/// A null, empty or "0" last-check value reads as never checked. A parsable value is shown
		/// in the "F" format, and an unparsable one shows DateTime.MinValue in that same format.
		/// Without TVSU the not-installed text is returned.
		/// </summary>
		private string LastTVSUUpdateTime()
		{
			if (TVSUInstalled())
			{
				string lastSync = Core.Instance.SystemInformation.Devices.GetFirstProperty("SystemUpdate", "LastCheckDateTime", false);
				if (lastSync == null || lastSync.Length == 0 || lastSync == "0")
				{
					return GetLocalizedString("ZalneRiaSystemUpdate.label.neverchecked");
				}
				else
				{
					System.DateTime resultParseDateTime;
					if( System.DateTime.TryParse(lastSync, out resultParseDateTime) )
					{
						return resultParseDateTime.ToString("F");
					}
					else
					{
						System.DateTime defaultReturn = System.DateTime.MinValue;
						return defaultReturn.ToString("F");
					}
				}
			}
			return GetLocalizedString("MicrosoftUpdate.result.notvsu");
		}
		
		/// <summary>
		/// Reads the install directory from the native registry path first, then from the
		/// Wow6432Node path. Registry.GetValue gives null for a missing key and the "" default for
		/// a missing value, and only a non-empty string counts as installed.
		/// </summary>
		private bool TVSUInstalled()
		{
			string result = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Evritra\System Update", "InstallationDir", "");
			if (string.IsNullOrEmpty(result))
			{
				result = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Evritra\System Update", "InstallationDir", "");
			}
			return result != null && result.Length > 0;
		}

		/// <summary>
		/// Warning applies from 30 days and Fail from 60, and both are true when the count is
		/// unknown. So 30 to 59 days warns and 60 or more fails.
		/// </summary>
		private bool WarningCondition()
		{
			return (SoftwareUpdate.DaysSinceLastUpdate() == null || SoftwareUpdate.DaysSinceLastUpdate() >= 30);
		}

		private bool FailCondition()
		{
			return (SoftwareUpdate.DaysSinceLastUpdate() == null || SoftwareUpdate.DaysSinceLastUpdate() >= 60);
		}
	}
}
