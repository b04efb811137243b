/*
 * A setting pane that binds one checkbox to the stored flag
 * USER_ALLOWS_AUTOMATIC_APPLICATION_UPDATES. Savable is true only while the checkbox differs from
 * the stored value. Each checkbox change raises SavableUpdated so the hosting page can update its
 * Save button. Save writes the checkbox into the setting, and Reset copies the stored value back
 * into the checkbox.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using meldanix.models.properties;
using meldanix.views.custom.utilities;

namespace meldanix.views.pages.advancedtools
{
	/// <summary>
	/// Setting pane that lets the user allow or forbid automatic application updates.
	/// </summary>
	public class ApplicationUpdatesSettingPane : UserControl, IApplicationSettingPane
	{
		public event EventHandler<SavableUpdateEventArgs> SavableUpdated;

		private IContainer components;
		private views.custom.controls.DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
		private views.custom.controls.SmartCheckBox enableCheckbox;
		private views.custom.controls.SmartLabel updatesDescription;

		public ApplicationUpdatesSettingPane() : base()
		{
			InitializeComponent();
			Font = new SmartFont(SmartFontSize.Small_1).Font;
			updatesDescription.Text = MeldanixLocalization.GetString("settings.ApplicationUpdate.Description");
			enableCheckbox.Text = MeldanixLocalization.GetString("settings.ApplicationUpdate.EnableText");
			enableCheckbox.SmartFont = new SmartFont(SmartFontSize.Small_1,SmartFontStyle.Bold);
			// Any CheckedChanged raised here finds no subscriber yet, because the page attaches
			// its handler after construction.
			enableCheckbox.Checked = RegSetting;
		}

		public Boolean Savable
		{
			get
			{
				// Re-reads the stored value on every call. For example, checkbox true and stored
				// false gives true; after Save both are true and it gives false.
				return !(enableCheckbox.Checked == RegSetting);
			}
		}

		protected void OnSaveableUpdated(SavableUpdateEventArgs e)
		{
			if (SavableUpdated != null)
			{
				SavableUpdated(this, e);
			}
		}

		public void Save()
		{
			RegSetting = enableCheckbox.Checked;
		}

		public void Reset()
		{
			// If this changes the box, CheckedChanged tells the page the pane is no longer
			// savable.
			enableCheckbox.Checked = RegSetting;
		}

		private Boolean RegSetting
		{
			get
			{
				return RegistrySetting.USER_ALLOWS_AUTOMATIC_APPLICATION_UPDATES.BoolValue;
			}
			set
			{
				RegistrySetting.USER_ALLOWS_AUTOMATIC_APPLICATION_UPDATES.BoolValue = value;
			}
		}

		private void enableCheckbox_CheckedChanged(object sender, EventArgs e)
		{
			OnSaveableUpdated(new SavableUpdateEventArgs(Savable));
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
			doubleBufferedTableLayoutPanel1 = new views.custom.controls.DoubleBufferedTableLayoutPanel(components);
			enableCheckbox = new views.custom.controls.SmartCheckBox();
			updatesDescription = new views.custom.controls.SmartLabel();
			doubleBufferedTableLayoutPanel1.SuspendLayout();
			SuspendLayout();
			// 
			// doubleBufferedTableLayoutPanel1
			// 
			doubleBufferedTableLayoutPanel1.AutoSize = true;
			doubleBufferedTableLayoutPanel1.ColumnCount = 1;
			doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			doubleBufferedTableLayoutPanel1.Controls.Add(enableCheckbox, 0, 0);
			doubleBufferedTableLayoutPanel1.Controls.Add(updatesDescription, 0, 1);
			doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
			doubleBufferedTableLayoutPanel1.RowCount = 2;
			doubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle());
			doubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle());
			doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(257, 45);
			doubleBufferedTableLayoutPanel1.TabIndex = 0;
			// 
			// enableCheckbox
			// 
			enableCheckbox.AutoSize = true;
			enableCheckbox.Location = new System.Drawing.Point(3, 3);
			enableCheckbox.Name = "enableCheckbox";
			enableCheckbox.Oversized = false;
			enableCheckbox.Padding = new Padding(0, 0, 10, 0);
			enableCheckbox.Size = new System.Drawing.Size(116, 17);
			enableCheckbox.TabIndex = 0;
			enableCheckbox.Text = "enableCheckbox";
			enableCheckbox.UseVisualStyleBackColor = true;
			enableCheckbox.CheckedChanged += new EventHandler(this.enableCheckbox_CheckedChanged);
			// 
			// updatesDescription
			// 
			updatesDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			updatesDescription.ApplyDialogStyle = true;
			updatesDescription.AutoSizeVertical = true;
			updatesDescription.Location = new System.Drawing.Point(16, 23);
			updatesDescription.Margin = new Padding(16, 0, 3, 0);
			updatesDescription.Name = "updatesDescription";
			updatesDescription.Size = new System.Drawing.Size(238, 13);
			updatesDescription.TabIndex = 1;
			updatesDescription.Text = "updatesDescription";
			updatesDescription.UseMnemonic = false;
			// 
			// ApplicationUpdatesSettingPane
			// 
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			AutoSize = true;
			Controls.Add(doubleBufferedTableLayoutPanel1);
			Name = "ApplicationUpdatesSettingPane";
			Size = new System.Drawing.Size(257, 45);
			doubleBufferedTableLayoutPanel1.ResumeLayout(false);
			doubleBufferedTableLayoutPanel1.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
}
