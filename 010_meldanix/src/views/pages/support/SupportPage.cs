/*
 * Builds a help page as a single-column table of link rows. Each row holds an image, title,
 * description and a tag that its click handler uses. Support-site and forum rows appear only when
 * their URL settings are non-empty. Windows help and application help rows are always added.
 * Clicking a row added through AddImageRowsAsIAction runs its action through the main controller's
 * action manager. The user-control variant instead navigates to a page, but the constructor adds
 * no rows that way.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.controllers.actions;
using meldanix.controllers.actions.utility;
using meldanix.controllers.actions.pagenav;
using meldanix.models.properties;
using meldanix.helpers.externalinterfaces;
using meldanix.views.custom.controls;
using meldanix.views.custom.controls.systemtools;

namespace meldanix.views.pages.support
{
	public class SupportPage : UserControl
	{
		private System.ComponentModel.IContainer components;
		private DoubleBufferedPanel biPanel;
		private DoubleBufferedTableLayoutPanel itemTable;
		
		public SupportPage()
		{
			InitializeComponent();
			
			// Panel background follows the theme colour setting.
			biPanel.BackColor = AppSetting.THEME_COLOR_BACKGROUND.ColorValue;
			
			itemTable.Padding = new Padding(10, 10, 10, 10);
			
			// An empty or missing support URL leaves this row out entirely.
			if (!string.IsNullOrEmpty(AppSetting.URL_SUPPORT.StringValue))
			{
				this.AddImageRowsAsIAction(MeldanixLocalization.GetString(@"Helppage.support.desc"),
                                            MeldanixLocalization.GetString(@"Helppage.support.title"),
				                           @"systemtools\support_site", 
				                           new LaunchWebPage(AppSetting.URL_SUPPORT.StringValue));
            }
			
			// Same rule for the forums URL.
			if (!string.IsNullOrEmpty(AppSetting.URL_FORUMS.StringValue))
			{
				this.AddImageRowsAsIAction(MeldanixLocalization.GetString(@"Helppage.forum.desc"),
                                            MeldanixLocalization.GetString(@"Helppage.forum.title"),
				                           @"systemtools\user_forums", 
				                           new LaunchWebPage(AppSetting.URL_FORUMS.StringValue));	
			}
			
			this.AddImageRowsAsIAction(MeldanixLocalization.GetString(@"Helppage.winhelp.desc"),
		                               MeldanixLocalization.GetString(@"Helppage.winhelp.title"),
			                           @"systemtools\win_help", 
			                           new ShowWindowsOSHelp(""));	
			
			// Unlike the other rows, its image name comes from a setting.
			this.AddImageRowsAsIAction(MeldanixLocalization.GetString(@"Helppage.apphelp.desc"),
                                       MeldanixLocalization.GetString(@"Helppage.apphelp.title"),
			                           AppSetting.IMAGES_SUPPORT_AND_UTILITIES_ICON.StringValue, 
			                           new ShowHelpWindow());
		}
		
		/// <summary>
		/// The tag must be a UserControl because Link_Click_UC casts it to one and passes it to
		/// SetPage.
		/// </summary>
		private void AddImageRowsAsUserControl(string descript, string link, string image, object tag)
		{
			RowNavigationControl row = new RowNavigationControl();
			row.Description = descript;
			row.LeftImage = image;
			row.LinkText = link;
			row.SetTag(tag);
			row.LinkAction += new EventHandler(this.Link_Click_UC);
			// Vertical margin of 20 on each side spaces the stacked rows 40 apart.
			row.Margin = new Padding(0, 20, 0, 20);
			itemTable.Controls.Add(row);
		}
		
		/// <summary>
		/// The tag must be an IAction because Link_Click_IAction casts it to one.
		/// </summary>
		private void AddImageRowsAsIAction(string descript, string link, string image, object tag)
		{
			RowNavigationControl row = new RowNavigationControl();
			row.Description = descript;
			row.LeftImage = image;
			row.LinkText = link;
			row.SetTag(tag);
			row.LinkAction += new EventHandler(this.Link_Click_IAction);
			row.Margin = new Padding(0, 20, 0, 20);
			itemTable.Controls.Add(row);
		}
		
		private void Link_Click_UC(object sender, EventArgs e)
		{
			// Reads the Tag of whatever control raised LinkAction, expecting the value stored by
			// SetTag.
			Control label = (Control)sender;
			if (label != null)
			{
				UserControl uc = (UserControl) label.Tag;
				if (uc != null)
				{
					MainController.Instance.SetPage(uc);
				}
			}
		}
		
		private void Link_Click_IAction(object sender, EventArgs e)
		{
			Control label = (Control)sender;
			if (label != null)
			{
				IAction action = (IAction) label.Tag;
				if (action != null)
				{
					// Actions run through the action manager instead of being executed directly by
					// the page.
					MainController.Instance.ActionManager.Execute(action);
				}
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.biPanel = new DoubleBufferedPanel();
			this.itemTable = new DoubleBufferedTableLayoutPanel(this.components);
			this.biPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// biPanel
			// 
			this.biPanel.Controls.Add(this.itemTable);
			this.biPanel.Dock = DockStyle.Fill;
			this.biPanel.Location = new Point(0, 0);
			this.biPanel.Margin = new Padding(0);
			this.biPanel.Name = "biPanel";
			this.biPanel.Size = new Size(675, 338);
			this.biPanel.TabIndex = 0;
			// 
			// itemTable
			// 
			this.itemTable.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.itemTable.AutoSize = true;
			this.itemTable.ColumnCount = 1;
			this.itemTable.ColumnStyles.Add(new ColumnStyle());
			this.itemTable.Location = new Point(0, 0);
			this.itemTable.Margin = new Padding(8, 8, 0, 0);
			this.itemTable.Name = "itemTable";
			this.itemTable.RowCount = 1;
			this.itemTable.RowStyles.Add(new RowStyle());
			this.itemTable.Size = new Size(675, 40);
			this.itemTable.TabIndex = 0;
			// 
			// SupportPage
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.Controls.Add(this.biPanel);
			this.Name = "SupportPage";
			this.Size = new Size(675, 338);
			this.biPanel.ResumeLayout(false);
			this.biPanel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
