/*
 * Builds a settings page that stacks setting panes in one scrolling column and drives a shared
 * Save button and a Reset button across them. The constructor reads a configured string of pane
 * names and adds each matching pane as a new auto-sized row. The InternetAccess and Tonopah panes
 * depend on TonopahSettings.Get.GlobalDisplayContent in opposite ways, so at most one of them
 * appears. Every added pane goes into the panes list and is subscribed to SavableUpdated, so Save
 * is enabled when any pane reports Savable. Save and Reset walk that list, then recompute the
 * button state from each pane.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using meldanix.views.custom.utilities;
using log4net;
using meldanix.controllers.tonopah;
using meldanix.models.properties;
using meldanix.controllers;
using meldanix.interfaces;


namespace meldanix.views.pages.advancedtools
{
	public class ApplicationSettingsPage : UserControl
	{

		#region Logger Singleton
		private static ILog __log;
		/// <summary>
		/// Fetches the class logger on first access and caches it in __log.
		/// </summary>
		private static ILog LOG
		{
			get
			{
				if( __log == null )
				{
					__log = LogManager.GetLogger(typeof( ApplicationSettingsPage ));
				}
				return __log;
			}
		}
		#endregion

		private IContainer components;
		private views.custom.controls.DoubleBufferedTableLayoutPanel layoutPanel;
		private views.custom.controls.SmartLabel disclaimerLabel;
		private views.custom.controls.BlackGlowingButton saveButton;
		private views.custom.controls.BlackGlowingButton cancelButton;
		private views.custom.controls.DoubleBufferedPanel scrollingPanel;
		private views.custom.controls.DoubleBufferedTableLayoutPanel settingsPaneTable;

		/// <summary>
		/// Holds the panes added by the constructor, in display order. Save, Reset and the savable
		/// checks iterate only this list, so a pane shown but not added here would be ignored by
		/// both buttons.
		/// </summary>
		private List<IApplicationSettingPane> panes = new List<IApplicationSettingPane>();

		public ApplicationSettingsPage() : base()
		{
			InitializeComponent();

			disclaimerLabel.Text = MeldanixLocalization.GetString("settings.InstructionsText");
			saveButton.Text = MeldanixLocalization.GetString("TestResultsPage.save");
			saveButton.IgnoreBlackButtonBehavior = !AppSetting.USE_BLACK_GLOWING_BUTTON.BoolValue;
			cancelButton.Text = MeldanixLocalization.GetString("reset");
			cancelButton.IgnoreBlackButtonBehavior = !AppSetting.USE_BLACK_GLOWING_BUTTON.BoolValue;
			
			// Clears the designer's single row so that each pane's RowCount++ places it in rows 0,
			// 1, 2 and so on. For example, with BackgroundMon and DriveScanner enabled, the panes
			// land in rows 0 and 1 and RowCount ends at 2.
			settingsPaneTable.RowCount = 0;
			settingsPaneTable.RowStyles.Clear();

			// Matching uses substring Contains, so any text containing a pane's name enables that
			// pane. A null value shows no panes.
			String allowedPanes = AppSetting.SETTINGS_ENABLED_PANES.StringValue;

			/* BACKGROUND SCANNING */
			if (allowedPanes != null && allowedPanes.Contains("BackgroundMon"))
			{
				BackgroundScanSettingPane bgPane = new BackgroundScanSettingPane();
				bgPane.Dock = DockStyle.Fill;
				bgPane.Margin = new Padding(3, 3, 3, 3);
				settingsPaneTable.Controls.Add(bgPane, 0, settingsPaneTable.RowCount++);
				settingsPaneTable.RowStyles.Add(new RowStyle(SizeType.AutoSize));
				panes.Add(bgPane);
			}

			/* INTERNET ACCESS */
			if (allowedPanes != null && 
				allowedPanes.Contains("InternetAccess") &&
				!(TonopahSettings.Get.GlobalDisplayContent))
			{
				// Shown only when GlobalDisplayContent is false, which is the opposite of the
				// Tonopah pane's condition.
				InternetAccessSettingPane netPane = new InternetAccessSettingPane();
				netPane.Dock = DockStyle.Fill;
				// The 20-pixel top margin separates this pane from the one above. The background
				// pane uses 3.
				netPane.Margin = new Padding(3, 20, 3, 3);
				settingsPaneTable.Controls.Add(netPane, 0, settingsPaneTable.RowCount++);
				settingsPaneTable.RowStyles.Add(new RowStyle(SizeType.AutoSize));
				panes.Add(netPane);
			}

			/* DISK CACHE */
			if (allowedPanes != null && allowedPanes.Contains("DriveScanner"))
			{
				DiskCacheSettingPane diskPane = new DiskCacheSettingPane();
				diskPane.Dock = DockStyle.Fill;
				diskPane.Margin = new Padding(3, 20, 3, 3);
				settingsPaneTable.Controls.Add(diskPane, 0, settingsPaneTable.RowCount++);
				settingsPaneTable.RowStyles.Add(new RowStyle(SizeType.AutoSize));
				panes.Add(diskPane);	
			}

			/* APPLICATION UPDATE*/
			if (allowedPanes != null && allowedPanes.Contains("ApplicationUpdates"))
			{
				ApplicationUpdatesSettingPane updatesPane = new ApplicationUpdatesSettingPane();
				updatesPane.Dock = DockStyle.Fill;
				updatesPane.Margin = new Padding(3, 20, 3, 3);
				settingsPaneTable.Controls.Add(updatesPane, 0, settingsPaneTable.RowCount++);
				settingsPaneTable.RowStyles.Add(new RowStyle(SizeType.AutoSize));
				panes.Add(updatesPane);	
			}

			/* TONOPAH */
			if (allowedPanes != null &&
				allowedPanes.Contains("Tonopah") && 
				TonopahSettings.Get.GlobalDisplayContent)
			{
				TonopahSettingsPane tonopahPane = new TonopahSettingsPane();
				tonopahPane.Dock = DockStyle.Fill;
				tonopahPane.Margin = new Padding(3, 20, 3, 3);
				settingsPaneTable.Controls.Add(tonopahPane, 0, settingsPaneTable.RowCount++);
				settingsPaneTable.RowStyles.Add(new RowStyle(SizeType.AutoSize));
				panes.Add(tonopahPane);
			}

			// Save starts disabled from the designer. This loop enables it if any pane already
			// reports a change at construction.
			foreach (IApplicationSettingPane pane in panes)
			{
				pane.SavableUpdated += new EventHandler<SavableUpdateEventArgs>(ChildSavableUpdated);
				if (pane.Savable)
				{
					saveButton.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Recomputes from all panes rather than using e, so one pane becoming unchanged does not
		/// disable Save while another still has changes.
		/// </summary>
		private void ChildSavableUpdated(Object sender, SavableUpdateEventArgs e)
		{
			saveButton.Enabled = false;
			foreach (IApplicationSettingPane pane in panes)
			{
				if (pane.Savable)
				{
					saveButton.Enabled = true;
					return;
				}
			}
		}

		/// <summary>
		/// Saves only the panes that report Savable. A pane still Savable after its Save re-enables
		/// the button.
		/// </summary>
		private void saveButton_Click(object sender, EventArgs e)
		{
			MainController.Instance.ViewController.SetCursor(CursorTypes.WaitCursor);
			saveButton.Enabled = false;
			foreach (IApplicationSettingPane pane in panes)
			{
				if (pane.Savable)
				{
					pane.Save();
					if (pane.Savable)
					{
						saveButton.Enabled = true;
					}
				}
			}
			MainController.Instance.ViewController.SetCursor(CursorTypes.Default);

		}

		/// <summary>
		/// Resets every pane whatever its state, then re-enables Save if any pane still reports a
		/// change afterwards.
		/// </summary>
		private void cancelButton_Click(object sender, EventArgs e)
		{
			MainController.Instance.ViewController.SetCursor(CursorTypes.WaitCursor);
			saveButton.Enabled = false;
			foreach (IApplicationSettingPane pane in panes)
			{


				pane.Reset();
				if (pane.Savable)
				{
					saveButton.Enabled = true;
				}
			}
			MainController.Instance.ViewController.SetCursor(CursorTypes.Default);
		}

		private void onResize(object sender, EventArgs e)
		{
			// Turning AutoScroll off and back on makes the panel redo its scroll setup after each
			// resize.
			scrollingPanel.AutoScroll = false;
			scrollingPanel.AutoScroll = true;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			layoutPanel = new views.custom.controls.DoubleBufferedTableLayoutPanel(components);
			disclaimerLabel = new views.custom.controls.SmartLabel();
			saveButton = new views.custom.controls.BlackGlowingButton();
			cancelButton = new views.custom.controls.BlackGlowingButton();
			scrollingPanel = new views.custom.controls.DoubleBufferedPanel(components);
			settingsPaneTable = new views.custom.controls.DoubleBufferedTableLayoutPanel(components);
			layoutPanel.SuspendLayout();
			scrollingPanel.SuspendLayout();
			SuspendLayout();
			// 
			// layoutPanel
			// 
			layoutPanel.ColumnCount = 3;
			layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			layoutPanel.ColumnStyles.Add(new ColumnStyle());
			layoutPanel.Controls.Add(disclaimerLabel, 0, 0);
			layoutPanel.Controls.Add(saveButton, 1, 2);
			layoutPanel.Controls.Add(cancelButton, 2, 2);
			layoutPanel.Controls.Add(scrollingPanel, 0, 1);
			layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			layoutPanel.Location = new System.Drawing.Point(12, 12);
			layoutPanel.Name = "layoutPanel";
			layoutPanel.RowCount = 3;
			layoutPanel.RowStyles.Add(new RowStyle());
			layoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			layoutPanel.RowStyles.Add(new RowStyle());
			layoutPanel.Size = new System.Drawing.Size(567, 430);
			layoutPanel.TabIndex = 0;
			// 
			// disclaimerLabel
			// 
			disclaimerLabel.ApplyDialogStyle = true;
			disclaimerLabel.AutoSize = true;
			layoutPanel.SetColumnSpan(disclaimerLabel, 3);
			disclaimerLabel.Location = new System.Drawing.Point(3, 0);
			disclaimerLabel.Name = "disclaimerLabel";
			disclaimerLabel.Size = new System.Drawing.Size(79, 13);
			disclaimerLabel.TabIndex = 1;
			disclaimerLabel.Text = "disclaimerLabel";
			disclaimerLabel.UseMnemonic = false;
			// 
			// saveButton
			// 
			saveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			saveButton.ApplyDialogStyle = true;
			saveButton.AutoSize = true;
			saveButton.Enabled = false;
			saveButton.Location = new System.Drawing.Point(397, 402);
			saveButton.Margin = new Padding(5);
			saveButton.Name = "saveButton";
			saveButton.Size = new System.Drawing.Size(75, 23);
			saveButton.TabIndex = 5;
			saveButton.Text = "saveButton";
			saveButton.ToolTipText = "";
			saveButton.UseVisualStyleBackColor = true;
			saveButton.Click += new EventHandler(saveButton_Click);
			// 
			// cancelButton
			// 
			cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			cancelButton.ApplyDialogStyle = true;
			cancelButton.AutoSize = true;
			cancelButton.Location = new System.Drawing.Point(482, 402);
			cancelButton.Margin = new Padding(5);
			cancelButton.Name = "cancelButton";
			cancelButton.Size = new System.Drawing.Size(80, 23);
			cancelButton.TabIndex = 6;
			cancelButton.Text = "cancelButton";
			cancelButton.ToolTipText = "";
			cancelButton.UseVisualStyleBackColor = true;
			cancelButton.Click += new EventHandler(cancelButton_Click);
			// 
			// scrollingPanel
			// 
			scrollingPanel.AutoScroll = true;
			layoutPanel.SetColumnSpan(scrollingPanel, 3);
			scrollingPanel.Controls.Add(settingsPaneTable);
			scrollingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			scrollingPanel.Location = new System.Drawing.Point(3, 16);
			scrollingPanel.Name = "scrollingPanel";
			scrollingPanel.Size = new System.Drawing.Size(561, 378);
			scrollingPanel.TabIndex = 4;
			scrollingPanel.ThisThumbScroll = true;
			scrollingPanel.Resize += new EventHandler(onResize);
			// 
			// settingsPaneTable
			// 
			settingsPaneTable.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			settingsPaneTable.AutoSize = true;
			settingsPaneTable.ColumnCount = 1;
			settingsPaneTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			settingsPaneTable.Location = new System.Drawing.Point(3, 3);
			settingsPaneTable.Name = "settingsPaneTable";
			settingsPaneTable.RowCount = 1;
			settingsPaneTable.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			settingsPaneTable.Size = new System.Drawing.Size(555, 63);
			settingsPaneTable.TabIndex = 0;
			// 
			// ApplicationSettingsPage
			// 
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			Controls.Add(layoutPanel);
			Name = "ApplicationSettingsPage";
			Padding = new Padding(12);
			Size = new System.Drawing.Size(591, 454);
			layoutPanel.ResumeLayout(false);
			layoutPanel.PerformLayout();
			scrollingPanel.ResumeLayout(false);
			scrollingPanel.PerformLayout();
			ResumeLayout(false);
		}
		#endregion
	}
}
