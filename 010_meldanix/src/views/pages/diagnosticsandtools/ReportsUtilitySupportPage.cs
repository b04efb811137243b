/*
 * Builds a scrolling page of clickable rows in two sections, reports first and then support, each
 * opened by a header label. Each row is a RowNavigationControl that carries an action object, and
 * clicking its link hands that object to the main controller's action manager. All rows go into
 * the one-column itemTable from the designer, so the order of the add calls is the order shown on
 * screen. The designer fields exist only after InitializeComponent has run.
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
	public partial class ReportsUtilitySupportPage: UserControl {

		public ReportsUtilitySupportPage() {
			// Must run first, because it creates biPanel and itemTable, which the next lines and
			// every Add helper use.
			InitializeComponent();
			biPanel.BackColor = AppSetting.THEME_COLOR_BACKGROUND.ColorValue;
			// Inner padding keeps the rows off the table's edges; the designer set only an outer
			// margin.
			this.itemTable.Padding = new Padding(10, 10, 10, 10);
			// Reports rows are added before support rows, so they appear above them.
			AddUitlities();
			AddSupport();
		}

		private void AddSupport() {
			AddTitle("Support");			
			// Support and forum rows appear only when their URL setting is non-empty; with both
			// empty, the section holds just its title and the two help rows.
			if (!string.IsNullOrEmpty(AppSetting.URL_SUPPORT.StringValue)) {
				AddImageRowsAsIAction(MeldanixLocalization.GetString("Helppage.support.desc")
					, MeldanixLocalization.GetString("Helppage.support.title")
                    , "systemtools\\support_site"
					, new LaunchWebPage(AppSetting.URL_SUPPORT.StringValue));
			}
			if (!string.IsNullOrEmpty(AppSetting.URL_FORUMS.StringValue)) {			
				AddImageRowsAsIAction(MeldanixLocalization.GetString("Helppage.forum.desc")
					, MeldanixLocalization.GetString("Helppage.forum.title")
                    , "systemtools\\user_forums"
					, new LaunchWebPage(AppSetting.URL_FORUMS.StringValue));
			}			
			// The two help rows are added whatever the URL settings hold.
			AddImageRowsAsIAction(MeldanixLocalization.GetString("Helppage.winhelp.desc")
				, MeldanixLocalization.GetString("Helppage.winhelp.title")
                , "systemtools\\win_help"
				, new ShowWindowsOSHelp(""));
			AddImageRowsAsIAction(MeldanixLocalization.GetString("Helppage.apphelp.desc")
				, MeldanixLocalization.GetString("Helppage.apphelp.title")
				, AppSetting.IMAGES_SUPPORT_AND_UTILITIES_ICON.StringValue
				, new ShowHelpWindow());
		}

		private void AddUitlities() {
			// Reports section: a header, then a system information row and a performance and
			// configuration history row, both with an empty description.
			AddTitle(MeldanixLocalization.GetString("Diagntools.category.reports"));
			AddImageRowsAsIAction(""
				, MeldanixLocalization.GetString("systemInformation")
				, AppSetting.IMAGES_SUPPORT_AND_UTILITIES_ICON.StringValue
				, new ShowSystemInformationPage());
			AddImageRowsAsIAction(""
				, MeldanixLocalization.GetString("Title.Test.Performance.History")
				, "systemtools\\reports"
				, new ShowPerformanceAndConfigurationHistoryPage());
		}

		private void AddTools() {
			AddTitle(MeldanixLocalization.GetString("Diagntools.category.tools"));
			AddImageRowsAsIAction(""
				, MeldanixLocalization.GetString("DriveSpaceTool.title")
				,"systemtools\\drive_space_manager"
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
		/// Adds a section header as its own row; Dock Fill lets the label span the table's one
		/// column.
		/// </summary>
		private void AddTitle(string p) {
			SmartLabel label = new SmartLabel();
			label.Text = p;
			label.AutoSize = true;
			label.Dock = DockStyle.Fill;
			label.SmartFont = new SmartFont(SmartFontSize.Header_2);
			this.itemTable.Controls.Add(label);
		}

		private void Link_Click_UC(object sender, EventArgs e) {
			Control label = (Control)sender;
			if (label != null) {
				UserControl userControl = (UserControl)label.Tag;
				if (userControl != null) {
					MainController.Instance.SetPage(userControl);
				}
			}
			return;
		}

		private void Link_Click_IAction(object sender, EventArgs e) {
			// A null sender casts to null, and the check below then skips the rest without error.
			Control label = (Control)sender;
			if (label != null) {
				// The Tag must be null or an IAction; any other type throws InvalidCastException
				// here.
				IAction action = (IAction)label.Tag;
				if (action != null) {
					// The page runs nothing itself; the action manager executes whatever action
					// the row was given.
					MainController.Instance.ActionManager.Execute(action);				
				}
			}
			return;
		}

		// create a row with user control page navigation
		private void AddImageRowsAsUserControl(string descript, string link, string image, object tag) {
			RowNavigationControl rowControl = new RowNavigationControl();
			rowControl.Description = descript;
			rowControl.LeftImage = image;
			rowControl.LinkText = link;
			rowControl.SetTag(tag);
			rowControl.LinkAction += new EventHandler(this.Link_Click_UC);
			rowControl.Margin = new Padding(10, 10, 0, 10);
			this.itemTable.Controls.Add(rowControl);
		}

		// create a row that executes an action
		private void AddImageRowsAsIAction(string descript, string link, string image, object tag) {
			RowNavigationControl rowControl = new RowNavigationControl();
			rowControl.Description = descript;
			rowControl.LeftImage = image;
			rowControl.LinkText = link;
			rowControl.SetTag(tag);
			// Each call creates a new row control, so this handler is attached exactly once per
			// row.
			rowControl.LinkAction += new EventHandler(this.Link_Click_IAction);
			rowControl.Margin = new Padding(10, 10, 0, 10);
			// Appending to the one-column table places the row below everything added before it.
			this.itemTable.Controls.Add(rowControl);
		}
	}
}
