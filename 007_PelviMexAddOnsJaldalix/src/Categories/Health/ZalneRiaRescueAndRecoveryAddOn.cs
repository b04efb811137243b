/*
 * Works out a backup health status for this machine and builds the template the view shows for it.
 * The backup source is ZalneRiaRescueAndRecovery when its "InstallPath" device property is
 * non-empty; otherwise it is the operating system's Windows Backup information. GetProposedStatus
 * ranks the case as Optimize, Investigate or NoIssuesFound. SetTemplateData turns the same checks
 * into messages, a table of schedule, dates and location, and buttons. RegisterForUpdates makes
 * changes to the watched device properties rebuild the template, and AddBodyToContainer binds each
 * container and keeps its redraw delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using PelviMex.AddOns;
using PelviMex.AddOns.Categories;
using PelviMex.AddOns.Templates.ActionItem;
using PelviMex.Utilities;
using PelviMex.Utilities.AddOn;
using PelviMex.Utilities.AddOn.Navigation;
using PelviMex.Utilities.AddOn.Text;
using PelviMex.View;

namespace PelviMex.AddOns.Jaldalix.Categories.Health
{
    using SystemInformation = PelviMex.Utilities.SystemInformation;

    [Singleton]
	[ProxyRequirements(false)]
	[LogicalCategories(typeof(LogicalCategory<HealthCategoryType>))]
    public class ZalneRiaRescueAndRecoveryAddOn : SingletonActionItemBaseWithTemplate<ZalneRiaRescueAndRecoveryAddOn>, IPriority
    {
        public ZalneRiaRescueAndRecoveryAddOn()
        {
            Priority = 9.009476497443758;
			Label = GetLocalizedString("ZalneRiaRescueRecovery.title");
			OmitFromLayout = false;
        }

        protected override ActionItemStatus GetProposedStatus()
        {
			// && binds tighter than ||, so this reads as (no RnR and no Windows Backup) or no last
			// backup or FailCondition. For example, a Windows Backup last run 75 days ago gives
			// Optimize through FailCondition.
			if(!IsRnRInstalled() && !SystemInformation.OperatingSystem.BackupAndRecovery.IsWindowsBackupConfigured() ||
			   !HasLastBackup() || FailCondition())
				return ActionItemStatus.Optimize;

			// Reached only when nothing above matched, and parsed as (no automatic backup and
			// either RnR or not XP) or WarningCondition. A last backup 45 days ago fails the
			// 60-day test but passes the 30-day one, giving Investigate.
			if(!AutoBackupConfigured() && (IsRnRInstalled() || !Core.Instance.SystemInformation.OS.IsWindowsXP)
			    || WarningCondition())
				return ActionItemStatus.Investigate;
			
			return ActionItemStatus.NoIssuesFound;
        }

        protected override void SetTemplateData(ActionItemStatus proposedStatus)
        {
			// Runs on each rebuild, so changes to properties of either device lead back to
			// UpdateTemplateAndCallRedrawDelegates.
			RegisterForUpdates();

			templateData.TemplateType = typeof(ActionItemTemplate);
			templateData.ImagePaths = new List<string> { System.Windows.Forms.Application.StartupPath + @"\Images\scriptlets\backgrounds\ZalneRiaRescueRecovery.png" };
			templateData.TextBlocks = new List<IBlock> {
				new TextBlock{ 
					Paragraphs = new List<IParagraph> { Paragraph.GetSimpleParagraph(GetLocalizedString("ZalneRiaRescueRecovery.graph1")) }
				}
			};
			// tb1 collects the messages shown as one list. Red marks the problems that also feed a
			// non-clean status, while the install recommendation and the local-drive note keep the
			// default colour.
			var tb1 = new List<IParagraph>();
			// The else belongs to the inner if. Under IsRussia no install advice appears;
			// otherwise it is a plain recommendation when Windows Backup is configured, and a red
			// error when there is no backup source at all.
			if(!IsRnRInstalled() && !IsRussia())
				if(SystemInformation.OperatingSystem.BackupAndRecovery.IsWindowsBackupConfigured())
					tb1.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("ZalneRiaRescueRecovery.recommend.install")));
				else
					tb1.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("ZalneRiaRescueRecovery.error.install"), new Color(255, 0, 0)));	
			// One days-since message covers both thresholds, so at 30 days or more it appears
			// whether the status is Investigate or Optimize.
			if(FailCondition() || WarningCondition())
				tb1.Add(Paragraph.GetSimpleParagraph(DaysSinceLastBackupText(), new Color(255, 0, 0)));
			// Uses the same XP rule as GetProposedStatus: on XP without RnR, a missing schedule is
			// not reported.
			if(!AutoBackupConfigured())
				if(IsRnRInstalled() || !Core.Instance.SystemInformation.OS.IsWindowsXP)
					tb1.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("ZalneRiaRescueRecovery.error.disabled"), new Color(255, 0, 0)));	
			if(!HasLastBackup())
				tb1.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("ZalneRiaRescueRecovery.error.neverbackup"), new Color(255, 0, 0)));	
			if(IsBackupToLocalDrive())
				tb1.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("ZalneRiaRescueRecovery.error.localbackup")));
			
			templateData.Lists = new List<IParagraph[]> { tb1.ToArray() };

			// tb2 holds the label/value rows of one table. It stays empty when there is neither
			// RnR nor a configured Windows Backup.
			var tb2 = new List<IParagraph[]>();
			if(IsRnRInstalled() || SystemInformation.OperatingSystem.BackupAndRecovery.IsWindowsBackupConfigured())
			{
				// The schedule and next-backup rows follow the XP rule, while the last-backup and
				// location rows appear whenever this block runs.
				if(IsRnRInstalled() || !Core.Instance.SystemInformation.OS.IsWindowsXP)
					tb2.Add(new[] { 
						Paragraph.GetSimpleBoldParagraph(GetLocalizedString("ZalneRiaRescueRecovery.label.autobackup")), 
						Paragraph.GetSimpleParagraph(BackupSchedule())
					});
				tb2.Add(new[] { 
					Paragraph.GetSimpleBoldParagraph(GetLocalizedString("ZalneRiaRescueRecovery.label.lastbackup")), 
					Paragraph.GetSimpleParagraph(DateString(LastBackupDate()))
				});
				if(IsRnRInstalled() || !Core.Instance.SystemInformation.OS.IsWindowsXP)
					tb2.Add(new[] { 
						Paragraph.GetSimpleBoldParagraph(GetLocalizedString("ZalneRiaRescueRecovery.label.nextbackup")), 
						Paragraph.GetSimpleParagraph(DateString(NextBackupDate()))
					});
				tb2.Add(new[] { 
					Paragraph.GetSimpleBoldParagraph(GetLocalizedString("ZalneRiaRescueRecovery.label.backuploc")), 
					Paragraph.GetSimpleParagraph(BackupLocation())
				});
				// The cancelled count is read only from RnR device properties, so this row exists
				// only with RnR.
				if(IsRnRInstalled())
					tb2.Add(new[] { 
						Paragraph.GetSimpleBoldParagraph(GetLocalizedString("ZalneRiaRescueRecovery.label.cancelcount")), 
						Paragraph.GetSimpleParagraph(NumberCancelledBackups())
					});
			}
			
			templateData.Tables = new List<IParagraph[][]> { tb2.ToArray() };
			
			var navigationLinks = new List<IViewNavigationLink>();
			if(!IsRnRInstalled() && !IsRussia())
				navigationLinks.Add(new Button(GetFormatedEnglishString("ZalneRiaRescueRecovery.button.install")) { 
					Label = GetLocalizedString("ZalneRiaRescueRecovery.button.install"), 
					Action = Core.Instance.ActionFactory.CreateLaunchWebPage("proxy://d53145e0-2a3d-012d-b978-12313d01e201")
				});
			if(IsRnRInstalled())
			{
				// The same property that marks RnR as installed is passed to the launch action.
				var rnrInstallPath = Core.Instance.SystemInformation.Devices.GetFirstProperty("RescueAndRecovery", "InstallPath");
				navigationLinks.Add(new Button(GetFormatedEnglishString("ZalneRiaRescueRecovery.button.tvrrlaunch")) { 
					Label = GetLocalizedString("ZalneRiaRescueRecovery.button.tvrrlaunch"), 
					Action = Core.Instance.ActionFactory.CreateZalneRiaRescueAndRecovery(rnrInstallPath)
				});
			}
			// Because the install button is withheld under IsRussia, this still gives those users
			// a Windows Backup button even when Windows Backup is not configured.
			if(!IsRnRInstalled() && (SystemInformation.OperatingSystem.BackupAndRecovery.IsWindowsBackupConfigured() || IsRussia()))
				navigationLinks.Add(new Button(GetFormatedEnglishString("ZalneRiaRescueRecovery.button.windows.backup")) { 
					Label = GetLocalizedString("ZalneRiaRescueRecovery.button.windows.backup"), 
					Action = Core.Instance.ActionFactory.CreateLaunchWindowsBackup()
				});
			if(HasHDDOffer())
				navigationLinks.Add(new Button(GetFormatedEnglishString("ZalneRiaRescueRecovery.button.purchasebackupdrive")) { 
					Label = GetLocalizedString("ZalneRiaRescueRecovery.button.purchasebackupdrive"), 
					Action = Core.Instance.ActionFactory.CreateLaunchWebPage("proxy://20efd440-2afb-012d-b978-12313d01e201")
				});

			// The template stores whatever GetModifiedNavigationLinksAndUpdateStatus returns for
			// these links together with the proposed status.
			templateData.NavigationLinks = GetModifiedNavigationLinksAndUpdateStatus(new List<IViewNavigationLink[]> { navigationLinks.ToArray() }, proposedStatus); 
        }
		
		/// <summary>
		/// The RnR list covers every property the RnR helpers below read. Together with the Windows
		/// Backup fields, a change to any of them triggers UpdateTemplateAndCallRedrawDelegates.
		/// </summary>
		private void RegisterForUpdates()
		{
			Core.Instance.SystemInformation.Devices.RegisterForUpdatesToProperties(
				"RescueAndRecovery",
				new List<string>{
					"InstallPath",
					"LastBackupTime",
					"NextRunTime",
					"NextRunTimeMs",
					"BackupScheduled",
					"BackupsCancelled",
					"BackupToLocal",
					"BackupToNetwork",
					"BackupToSecond",
					"BackupToUSB"
				},
				UpdateTemplateAndCallRedrawDelegates
			);
			Core.Instance.SystemInformation.Devices.RegisterForUpdatesToProperties(
				"WindowsBackup",
				new List<string>{
					"WindowsBackupLocation",
					"LastWindowsBackupTime",
					"NextWindowsBackupTime"
				},
				UpdateTemplateAndCallRedrawDelegates
			);
		}
		
		[Dependencies(typeof(Goal.BackupInfoReady))]
		public override void AddBodyToContainer(IViewContainer viewContainer)
		{
			// Only the expander container type forces a fresh SetTemplateData before binding;
			// other containers get whatever templateData already holds.
			if(viewContainer.ViewContainerType.GetProcessUniqueId() == "wpfview.views.CustomControls.Expander.AddOnExpanderContainerType")
				SetTemplateData(GetProposedStatus());

			// One entry is added per call, pairing the container with the delegate SetTemplate
			// returned, so a container bound twice appears twice.
			templateData.RedrawTemplateDelegates.Add(new KeyValuePair<IViewContainer,RedrawTemplateDelegate>(
				viewContainer,
				viewContainer.SetTemplate(templateData)
			));
		}
		
		/// <summary>
		/// The Windows date is logged even when RnR supplies the result.
		/// </summary>
		DateTime LastBackupDate()
		{
			Log.Debug("Windows last backup date: " + SystemInformation.OperatingSystem.BackupAndRecovery.LastBackupDate());
			if(IsRnRInstalled())
				return LastRnRBackupDate();
			return SystemInformation.OperatingSystem.BackupAndRecovery.LastBackupDate();
		}
		
		DateTime NextBackupDate()
		{
			Log.Debug("Windows next backup date: " + SystemInformation.OperatingSystem.BackupAndRecovery.NextBackupDate());
			if(IsRnRInstalled())
				return NextRnRBackupDate();
			return SystemInformation.OperatingSystem.BackupAndRecovery.NextBackupDate();
		}
		
		/// <summary>
		/// null means no known last backup, which callers treat as never backed up rather than as
		/// zero days.
		/// </summary>
		int? DaysSinceLastBackup()
		{
			if(IsRnRInstalled())
				return DaysSinceLastRnRBackup();
			return SystemInformation.OperatingSystem.BackupAndRecovery.DaysSinceLastBackup();
		}
		
		string BackupLocation()
		{
			if(IsRnRInstalled())
				return RnRBackupLocation();
			Log.Debug("Windows backup location: " + SystemInformation.OperatingSystem.BackupAndRecovery.BackupLocation());
			// The Windows location value is used as a localization key, which is why
			// IsBackupToLocalDrive compares it with a key name.
			return GetLocalizedString(SystemInformation.OperatingSystem.BackupAndRecovery.BackupLocation());
		}
		
		string BackupSchedule()
		{
			if(IsBackupScheduled())
				return GetLocalizedString("ZalneRiaRescueRecovery.Text.IsScheduled.true");
			return GetLocalizedString("ZalneRiaRescueRecovery.Text.IsScheduled.false");
		}
		
		bool IsBackupScheduled()
		{
			if(IsRnRInstalled())
				return IsRnRBackupScheduled();
			return SystemInformation.OperatingSystem.BackupAndRecovery.IsBackupScheduled();
		}
		
		string DaysSinceLastBackupText()
		{
			var daysSinceLastBackup = DaysSinceLastBackup();
			// For example, 12 days replaces {daycount} with "12" in the recent-backup text, while
			// null falls back to the never-backed-up text.
			if(daysSinceLastBackup == null)
				return GetLocalizedString("ZalneRiaRescueRecovery.error.neverbackup");
			else
				return GetLocalizedString("ZalneRiaRescueRecovery.error.recentbackup").Replace("{daycount}", daysSinceLastBackup.ToString());					
		}
		
		DateTime LastRnRBackupDate()
		{
			var rnr2LastBackup = Core.Instance.SystemInformation.Devices.GetFirstProperty("RescueAndRecovery", "LastBackupTime");
			// An empty value and "0" both map to DateTime.MinValue, the value DateString and
			// DaysSinceLastRnRBackup test for. A remaining value is read first as milliseconds,
			// then as a date string.
			if(string.IsNullOrEmpty(rnr2LastBackup) || rnr2LastBackup == "0")
				return DateTime.MinValue;			
			DateTime result;
			if(SystemInformation.OperatingSystem.BackupAndRecovery.DateFromMS(rnr2LastBackup, out result))
				return result;			
			if(DateTime.TryParse(rnr2LastBackup, out result))
				return result;
			return DateTime.MinValue;
		}
		
		DateTime NextRnRBackupDate()
		{
			var rnr2NextBackup = Core.Instance.SystemInformation.Devices.GetFirstProperty("RescueAndRecovery", "NextRunTime");
			DateTime result;
			// An empty NextRunTime or "00:00:00" switches to NextRunTimeMs, which gets the same
			// "0" and parse-failure handling as the last-backup date.
			if(string.IsNullOrEmpty(rnr2NextBackup) || rnr2NextBackup == "00:00:00")
			{
				rnr2NextBackup = Core.Instance.SystemInformation.Devices.GetFirstProperty("RescueAndRecovery", "NextRunTimeMs");
				if(string.IsNullOrEmpty(rnr2NextBackup) || rnr2NextBackup == "0")
					return DateTime.MinValue;
				if(SystemInformation.OperatingSystem.BackupAndRecovery.DateFromMS(rnr2NextBackup, out result))
					return result;				
				return DateTime.MinValue;
			}
			if(DateTime.TryParse(rnr2NextBackup, out result))
				return result;
			return DateTime.MinValue;
		}
		
		string RnRBackupLocation()
		{
			// The flags are checked in a fixed order, so when several are true the local drive
			// wins, then network, second drive and USB.
			if(Core.Instance.SystemInformation.Devices.GetFirstProperty("RescueAndRecovery", "BackupToLocal").ToLower() == "true")
				return GetLocalizedString("ZalneRiaRescueRecovery.BackupLocation.localhdd");
			if(Core.Instance.SystemInformation.Devices.GetFirstProperty("RescueAndRecovery", "BackupToNetwork").ToLower() == "true")
				return GetLocalizedString("ZalneRiaRescueRecovery.BackupLocation.network");
			if(Core.Instance.SystemInformation.Devices.GetFirstProperty("RescueAndRecovery", "BackupToSecond").ToLower() == "true")
				return GetLocalizedString("ZalneRiaRescueRecovery.BackupLocation.2ndhdd");
			if(Core.Instance.SystemInformation.Devices.GetFirstProperty("RescueAndRecovery", "BackupToUSB").ToLower() == "true")
				return GetLocalizedString("ZalneRiaRescueRecovery.BackupLocation.usbhdd");
			
			return GetLocalizedString("ZalneRiaRescueRecovery.Error.Unavailable");			
		}
		
		bool IsRnRBackupScheduled()
		{
			return Core.Instance.SystemInformation.Devices.GetFirstProperty("RescueAndRecovery", "BackupScheduled").ToLower() == "true";
		}
		
		string NumberCancelledBackups()
		{
			var cancelCount = Core.Instance.SystemInformation.Devices.GetFirstProperty("RescueAndRecovery", "BackupsCancelled");
			int count;
			// An unparseable count becomes 0, which takes the plural text with {count} replaced by
			// 0; only exactly 1 uses the singular.
			if(!int.TryParse(cancelCount, out count))
				count = 0;
			if(count == 1)
				return GetLocalizedString("ZalneRiaRescueRecovery.Text.CancelCount.singular");
			return GetLocalizedString("ZalneRiaRescueRecovery.Text.CancelCount.plural").Replace("{count}", count.ToString());
		}
		
		int? DaysSinceLastRnRBackup()
		{
			// With RnR installed, LastBackupDate returns LastRnRBackupDate. TimeSpan.Days
			// truncates, so 29 days and 23 hours counts as 29.
			var lastBackupDate = LastBackupDate();
			if(lastBackupDate == DateTime.MinValue)
				return null;
			return DateTime.Now.Subtract(lastBackupDate).Days;
		}
		
		string DateString(DateTime date)
		{
			if(date == DateTime.MinValue)
				return GetLocalizedString("ZalneRiaRescueRecovery.Error.Unavailable");
			// "F" is the current culture's full date and time pattern.
			return date.ToString("F");
		}
		
		bool HasHDDOffer()
		{
			// This is an exact, case-sensitive match on the settings country.
			var country = Core.Instance.SystemInformation.GetProperty("SettingsCountry");
			return country == "United States" ||  country == "Canada" ||  country == "United Kingdom";
		}
		
		bool IsRnRInstalled()
		{
			var rnr2InstallationPath = Core.Instance.SystemInformation.Devices.GetFirstProperty("RescueAndRecovery", "InstallPath");
			// Whether RnR counts as installed rests on this one property alone.
			if(string.IsNullOrEmpty(rnr2InstallationPath))
				return false;			
			return true;
		}
		
		bool FailCondition()
		{
			// Returns false when there is no source or no known backup, leaving those cases to the
			// install and HasLastBackup checks.
			if(!IsRnRInstalled() && !SystemInformation.OperatingSystem.BackupAndRecovery.IsWindowsBackupConfigured())
				return false;			
			var daysSinceLastBackup = DaysSinceLastBackup();
			if(daysSinceLastBackup == null)
				return false;			
			return daysSinceLastBackup >= 60 && daysSinceLastBackup != null;
		}
		
		bool WarningCondition()
		{
			if(!IsRnRInstalled() && !SystemInformation.OperatingSystem.BackupAndRecovery.IsWindowsBackupConfigured())
				return false;			
			var daysSinceLastBackup = DaysSinceLastBackup();
			if(daysSinceLastBackup == null)
				return false;			
			// Any age of 60 days or more also meets this, so Fail and Warning overlap from 60 days
			// on.
			return daysSinceLastBackup >= 30 && daysSinceLastBackup != null;
		}
		
		bool AutoBackupConfigured()
		{
			// With no backup source, auto backup counts as configured, so a missing schedule is
			// not reported on top of the missing source.
			if(!IsRnRInstalled() && !SystemInformation.OperatingSystem.BackupAndRecovery.IsWindowsBackupConfigured())
				return true;
			if(IsRnRInstalled())
				return IsBackupScheduled();
			return  SystemInformation.OperatingSystem.BackupAndRecovery.IsBackupScheduled();
		}
		
		bool HasLastBackup()
		{
			// Returns true without a source, for the same reason as AutoBackupConfigured.
			if(!IsRnRInstalled() && !SystemInformation.OperatingSystem.BackupAndRecovery.IsWindowsBackupConfigured())
				return true;			
			var daysSinceLastBackup = DaysSinceLastBackup();
			if(daysSinceLastBackup != null)
				return true;			
			// With no known backup, a new machine still passes: OOBE 3 days ago gives true, 5 days
			// ago gives false, and an unparseable date gives false.
			var oobeDate = Core.Instance.SystemInformation.GetProperty("OOBEDate");			
			DateTime oobe;
			if(DateTime.TryParse(oobeDate, out oobe))
			{
				var daysSinceOobe = DateTime.Now.Subtract(oobe).Days;
				return daysSinceOobe <= 4;			
			}
			return false;
		}
		
		bool IsRussia()
		{
			// Either the UI language code "ru" or the settings country "Russia" is enough.
			return Core.Instance.Localization.Language == "ru" || Core.Instance.SystemInformation.GetProperty("SettingsCountry") == "Russia";
		}
		
		bool IsBackupToLocalDrive()
		{
			var isWindowsBackup = SystemInformation.OperatingSystem.BackupAndRecovery.IsWindowsBackupConfigured();
			Log.Debug("Windows backup configuration: " + isWindowsBackup);
			if(!IsRnRInstalled())
				return isWindowsBackup && SystemInformation.OperatingSystem.BackupAndRecovery.BackupLocation() == "ZalneRiaRescueRecovery.BackupLocation.localhdd";
			return Core.Instance.SystemInformation.Devices.GetFirstProperty("RescueAndRecovery", "BackupToLocal").ToLower() == "true";
		}

    }
}
