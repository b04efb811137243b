/*
 * Builds a scrolling page listing report and tool entries, each a RowNavigationControl whose link
 * runs an action through the main controller's action manager. The constructor fills the
 * one-column itemTable from top to bottom. It adds a reports header, then rows chosen by the main
 * page style setting and the screen resolution, then a tools header and six fixed tool rows.
 * Titles come from MeldanixLocalization, and icons are given as image names.
 */
using System;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.helpers.externalinterfaces;
using meldanix.models.externaltools;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.controls.systemtools;
using System.Windows.Forms;
using meldanix.controllers.actions.utility;
using meldanix.views.pages.advancedtools;

using meldanix.views.custom.utilities;
using System.Drawing;

namespace meldanix.views.pages.diagnosticsandtools {
	public partial class UtilitiesPage: UserControl {

		public UtilitiesPage() {
			// Creates biPanel and itemTable, so it has to come before any line that touches them.
			InitializeComponent();
			biPanel.BackColor = AppSetting.THEME_COLOR_BACKGROUND.ColorValue;
			// Inner padding of 10 on all sides; the designer supplies only the table's location
			// and margin.
			this.itemTable.Padding = new Padding( 10, 10, 10, 10 );

			// reports
			AddTitle(MeldanixLocalization.GetString("Diagntools.category.reports"));
			// System information is the first row under the reports header in every page style.
			AddImageRowsAsIAction(""
				, MeldanixLocalization.GetString("systemInformation")
				, AppSetting.IMAGES_SUPPORT_AND_UTILITIES_ICON.StringValue
				, new ShowSystemInformationPage());
			// For the pelvitia and ots page styles at netbook resolution, history gets two rows
			// with the same icon. Each opens the history page at a different EntryPoint. Every
			// other case gets one row that uses the default constructor.
			if ( AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia  ||  AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ) {
				// Consulted only for the pelvitia and ots styles; other styles never reach this
				// check.
				if ( MainController.Instance.CustomizationManager.IsRunningAtNetbookResolution ) {
					AddImageRowsAsIAction("", MeldanixLocalization.GetString("Title.Test.Performance.History"), "systemtools\\reports",
						new ShowPerformanceAndConfigurationHistoryPage(ScanHistoryReportPage.EntryPoint.PerformanceAndConfiguration));
					// Example: ots at netbook resolution gives, in order, System information, the
					// performance row, this history row and then the download history row.
					AddImageRowsAsIAction("", MeldanixLocalization.GetString("HistoryPage.title"), "systemtools\\reports",
						new ShowPerformanceAndConfigurationHistoryPage(ScanHistoryReportPage.EntryPoint.TestHistory));
				} else {
					AddImageRowsAsIAction("", MeldanixLocalization.GetString("Title.Test.Performance.History"), "systemtools\\reports",
						new ShowPerformanceAndConfigurationHistoryPage());
				}
			} else {
				AddImageRowsAsIAction("", MeldanixLocalization.GetString("Title.Test.Performance.History"), "systemtools\\reports",
					new ShowPerformanceAndConfigurationHistoryPage());
			}
			// Download history depends only on the ots style, not on resolution, so ots at any
			// resolution shows it as the last reports row.
			if(AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots) {
				AddImageRowsAsIAction("", 
					MeldanixLocalization.GetString("Download.History")
					, "systemtools\\download_history"
					, new ShowCriticalMessageUpdateHistoryPage());
			}			


			// Tools
			AddTitle(MeldanixLocalization.GetString("Diagntools.category.tools"));
			// Tools section: the drive space row gets an action object created here, while the
			// next five pass ExternalToolsUtility members as their actions.
			AddImageRowsAsIAction(""
				, MeldanixLocalization.GetString("DriveSpaceTool.title")
				, "systemtools\\drive_space_manager"
				, new ShowDiskUtilityAppPage());
			AddImageRowsAsIAction(""
				, MeldanixLocalization.GetString("DeviceMangerToolName")
				, "systemtools\\windows_device_manager"
				, ExternalToolsUtility.DEVICE_MANAGER);
			AddImageRowsAsIAction(""
				, MeldanixLocalization.GetString("ControlPanelToolName")
				, "systemtools\\win_control_panel"
				, ExternalToolsUtility.CONTROL_PANEL);
			AddImageRowsAsIAction(""
				, MeldanixLocalization.GetString("installedProgramsToolName")
				, "systemtools\\win_installed_programs"
				, ExternalToolsUtility.INSTALLED_PROGRAMS);
			AddImageRowsAsIAction(""
				, MeldanixLocalization.GetString("powerToolName")
				, "systemtools\\power"
				, ExternalToolsUtility.POWER_OPTIONS);
			AddImageRowsAsIAction(""
				, MeldanixLocalization.GetString("securityCenterToolName")
				, "systemtools\\windows_security_center"
				, ExternalToolsUtility.WINDOWS_SECURITY_CENTER);
		}

		/// <summary>
		/// Each header is one row of the table, stretched across its single column by Dock Fill and
		/// set in the Header_2 font size.
		/// </summary>
		private void AddTitle( string p ) {
			SmartLabel label = new SmartLabel();
			label.Text = p;
			label.AutoSize = true;
			label.Dock = DockStyle.Fill;
			label.SmartFont = new SmartFont( SmartFontSize.Header_2 );
			this.itemTable.Controls.Add( label );
		}
		// create a row with user control page navigation
		private void AddImageRowsAsUserControl( string descript, string link, string image, object tag ) {
			RowNavigationControl rowControl = new RowNavigationControl();
			rowControl.Description = descript;
			rowControl.LeftImage = image;
			rowControl.LinkText = link;
			rowControl.SetTag(tag);
			rowControl.LinkAction += new EventHandler( this.Link_Click_UC );
			rowControl.Margin = new Padding( 10, 10, 0, 10 );
			this.itemTable.Controls.Add( rowControl );
		}

		// create a row that executes an action
		private void AddImageRowsAsIAction( string descript, string link, string image, object tag ) {
			// Builds one row from the description text, an icon name, the link caption and the
			// action stored through SetTag.
			RowNavigationControl rowControl = new RowNavigationControl();
			rowControl.Description = descript;
			rowControl.LeftImage = image;
			rowControl.LinkText = link;
			rowControl.SetTag(tag);
			// The handler casts the sender's Tag to IAction, so whatever reaches that Tag must be
			// an IAction or null.
			rowControl.LinkAction += new EventHandler( this.Link_Click_IAction );
			rowControl.Margin = new Padding( 10, 10, 0, 10 );
			this.itemTable.Controls.Add( rowControl );
		}

		private void Link_Click_UC( object sender, EventArgs e ) {
			Control label = (Control)sender;
			if ( label != null ) {
				UserControl userControl = (UserControl)label.Tag;
				if ( userControl != null ) {
					MainController.Instance.SetPage( userControl );
				}
			}
			return;
		}

		private void Link_Click_IAction( object sender, EventArgs e ) {
			// A null sender passes the cast and then fails the check, so the click does nothing.
			Control label = (Control)sender;
			if ( label != null ) {
				IAction action = (IAction)label.Tag;
				if ( action != null ) {
					// Execution is delegated to the action manager on the shared
					// MainController.Instance.
					MainController.Instance.ActionManager.Execute( action );
				}
			}
			return;
		}
	}
}
