/*
 * Builds a one-row, white-on-black footer with three link-and-icon pairs (settings, support,
 * feedback) and a logo image with a label. The constructor fills in localized texts and images
 * after InitializeComponent, then sizes the link columns. Each link click sends an action to the
 * shared ActionManager. The control listens to OnPageActionExecuted so it can set PrettyEnabled on
 * the three links after each page action, and it stops listening in Dispose. When the IS_ZALVOLOR
 * setting is true, only the logo pair stays visible.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using meldanix.controllers.actions;
using meldanix.controllers.actions.pagenav;
using meldanix.controllers.actions.utility;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using System.Drawing;

using meldanix.controllers;

namespace meldanix.views.footers.carecenter
{
	public class CareCenterFooter : UserControl
	{
		private IContainer components;
		private meldanix.views.custom.controls.DynamicPictureBox supportImage;
		private meldanix.views.custom.controls.SmartLinkLabel supportLink;
		private meldanix.views.custom.controls.DynamicPictureBox logoImage;
		private meldanix.views.custom.controls.SmartLinkLabel feedbackLink;
		private meldanix.views.custom.controls.DynamicPictureBox feedbackImage;
		private meldanix.views.custom.controls.SmartLabel logoLabel;
		private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel bodyPanel;
		private meldanix.views.custom.controls.SmartLinkLabel settingsLink;
		private DynamicPictureBox settingsImage;



		public CareCenterFooter()
		{
			// This must run first, because every control used below is created inside
			// InitializeComponent.
			InitializeComponent();

			//SUPPORT TAB
			supportLink.Text = MeldanixLocalization.GetString("evritra.supportAndDownloads");
			supportImage.Image = ImageManagerFactory.GetImage("carecenter\\support_downloads_icon");
			supportImage.PercentageInitial = 100;


			//CARE CENTER IMAGE
			logoImage.Image = ImageManagerFactory.GetImage("carecenter\\powered_by");
			logoImage.PercentageInitial = 100;

			//DYNAMIC CONTROLS
			this.BackColor = Color.Black;
			
			supportLink.LinkColor = feedbackLink.LinkColor = settingsLink.LinkColor = logoLabel.ForeColor = Color.White;

			// The singleton's event holds a reference to this control until Dispose removes the
			// handler.
			MainController.Instance.ActionManager.OnPageActionExecuted += new EventHandler<PageActionExecutedEvtArgs>(ActionManager_OnPageActionExecuted);

			//FEEDBACK FEATURE
			feedbackImage.Image = ImageManagerFactory.GetImage("carecenter\\feedback_icon");
			feedbackImage.PercentageInitial = 100;
			feedbackLink.Text = MeldanixLocalization.GetString("footer.feedback");
			// Unlike the settings and support links, the feedback link gets no click handler from
			// the designer, so it is hooked up here.
			feedbackLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.ClickSendFeedback);
			//underline visited link to make it more cross browser web-like
			feedbackLink.VisitedLinkColor = Color.FromArgb(128, 0, 128);
			// This replaces the HoverUnderline behavior set by the designer.
			feedbackLink.LinkBehavior = LinkBehavior.AlwaysUnderline;
			
			//STYLE SETTINGS FEATURE
			settingsImage.Image = ImageManagerFactory.GetImage16("settings_icon");
			settingsImage.PercentageInitial = 100;

			settingsLink.Text = MeldanixLocalization.GetString("CUIWindow.tablink.settings");

			logoLabel.SmartFont = logoLabel.SmartFont.SetSmartFontSize(SmartFontSize.Small_1);
			logoLabel.Text = MeldanixLocalization.GetString("footer.logo");

			//figure out sizing for the table to permit links to be right-justified
			setLabelPercentWidths();

            // If reading the setting throws, the empty catch leaves every control visible.
            try
            {
                if (AppSetting.IS_ZALVOLOR.BoolValue)
                {
                    supportLink.Visible = false;
                    supportImage.Visible = false;
                    feedbackImage.Visible = false;
                    feedbackLink.Visible = false;
                    settingsImage.Visible = false;
                    settingsLink.Visible = false;
                }
            }
            catch { }
        }

		/// <summary>
		/// Gives each link's percent column its share of the three links' combined preferred width.
		/// For example, widths 63, 62 and 72 add up to 197, giving about 32.0, 31.5 and 36.5
		/// percent. The call must come after the link texts are set, because PreferredWidth depends
		/// on the text.
		/// </summary>
		private void setLabelPercentWidths() {
			float totalWidth = this.settingsLink.PreferredWidth + supportLink.PreferredWidth + this.feedbackLink.PreferredWidth;

			bodyPanel.ColumnStyles[bodyPanel.GetColumn(settingsLink)].Width = settingsLink.PreferredWidth * 100 / totalWidth;
			bodyPanel.ColumnStyles[bodyPanel.GetColumn(supportLink)].Width = supportLink.PreferredWidth * 100 / totalWidth;
			bodyPanel.ColumnStyles[bodyPanel.GetColumn(feedbackLink)].Width = feedbackLink.PreferredWidth * 100 / totalWidth;
		}




		private void ClickSendFeedback(object sender, LinkLabelLinkClickedEventArgs e) {
			// Uses a LaunchWebPage action, while the support link uses RunExternalToolAction.
			MainController.Instance.ActionManager.Execute(new LaunchWebPage(AppSetting.SEND_FEEDBACK_URL.StringValue));
		}



		private void ActionManager_OnPageActionExecuted(object source, PageActionExecutedEvtArgs args) {
			// Both branches set all three links, so their state follows only the most recently
			// executed page action.
			if (args.PageAction.RequiresDisablingToRunTests()) {
				feedbackLink.PrettyEnabled = false;
				supportLink.PrettyEnabled = false;
				settingsLink.PrettyEnabled = false;
			} else {
				feedbackLink.PrettyEnabled = true;
				supportLink.PrettyEnabled = true;
				settingsLink.PrettyEnabled = true;
			}
		}

		private void supportLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			MainController.Instance.ActionManager.Execute(new RunExternalToolAction(AppSetting.SUPPORT_URL.StringValue));
		}





		private void CareCenterFooter_Load(object sender, EventArgs e)
		{
		
		}

		private void settingsLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			MainController.Instance.ActionManager.Execute(new ShowApplicationSettingsPage());
		}


		protected override void Dispose(bool disposing)
		{
			// InitializeComponent always creates components, so an explicit dispose also removes
			// the handler. A new delegate for the same method and target compares equal, so the
			// removal matches the subscription.
			if (disposing && null != components)
			{
				components.Dispose();
				MainController.Instance.ActionManager.OnPageActionExecuted -= new EventHandler<PageActionExecutedEvtArgs>(ActionManager_OnPageActionExecuted);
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
            this.components = new System.ComponentModel.Container();
            this.bodyPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.settingsImage = new meldanix.views.custom.controls.DynamicPictureBox();
            this.settingsLink = new meldanix.views.custom.controls.SmartLinkLabel();
            this.supportImage = new meldanix.views.custom.controls.DynamicPictureBox();
            this.supportLink = new meldanix.views.custom.controls.SmartLinkLabel();
            this.feedbackImage = new meldanix.views.custom.controls.DynamicPictureBox();
            this.feedbackLink = new meldanix.views.custom.controls.SmartLinkLabel();
            this.logoImage = new meldanix.views.custom.controls.DynamicPictureBox();
            this.logoLabel = new meldanix.views.custom.controls.SmartLabel();
            this.bodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bodyPanel
            // 
            this.bodyPanel.ColumnCount = 8;
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.bodyPanel.Controls.Add(this.settingsImage, 0, 0);
            this.bodyPanel.Controls.Add(this.settingsLink, 1, 0);
            this.bodyPanel.Controls.Add(this.supportImage, 2, 0);
            this.bodyPanel.Controls.Add(this.supportLink, 3, 0);
            this.bodyPanel.Controls.Add(this.feedbackImage, 4, 0);
            this.bodyPanel.Controls.Add(this.feedbackLink, 5, 0);
            this.bodyPanel.Controls.Add(this.logoImage, 6, 0);
            this.bodyPanel.Controls.Add(this.logoLabel, 7, 0);
            this.bodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bodyPanel.Location = new System.Drawing.Point(0, 0);
            this.bodyPanel.Name = "bodyPanel";
            this.bodyPanel.RowCount = 1;
            this.bodyPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bodyPanel.Size = new System.Drawing.Size(699, 32);
            this.bodyPanel.TabIndex = 4;
            // 
            // settingsImage
            // 
            this.settingsImage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.settingsImage.AnimationInterval = 25;
            this.settingsImage.BackColor = System.Drawing.Color.Transparent;
            this.settingsImage.CurrentStep = 0;
            this.settingsImage.Image = null;
            this.settingsImage.Location = new System.Drawing.Point(3, 8);
            this.settingsImage.Name = "settingsImage";
            this.settingsImage.PercentageFinal = 100D;
            this.settingsImage.PercentageInitial = 80D;
            this.settingsImage.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.TOP_RIGHT;
            this.settingsImage.Size = new System.Drawing.Size(16, 16);
            this.settingsImage.TabIndex = 5;
            this.settingsImage.TabStop = false;
            this.settingsImage.Text = "dynamicPictureBox1";
            this.settingsImage.TimeToFinishAnimation = 0.2D;
            this.settingsImage.ToolTipText = "";
            // 
            // settingsLink
            // 
            this.settingsLink.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.settingsLink.ApplyDialogStyle = true;
            this.settingsLink.AutoSize = true;
            this.settingsLink.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.settingsLink.Location = new System.Drawing.Point(25, 9);
            this.settingsLink.Name = "settingsLink";
            this.settingsLink.Size = new System.Drawing.Size(63, 13);
            this.settingsLink.TabIndex = 0;
            this.settingsLink.TabStop = true;
            this.settingsLink.Text = "settingsLink";
            this.settingsLink.TitleStyle = true;
            this.settingsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.settingsLink_LinkClicked);
            // 
            // supportImage
            // 
            this.supportImage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.supportImage.AnimationInterval = 25;
            this.supportImage.BackColor = System.Drawing.Color.Transparent;
            this.supportImage.CurrentStep = 0;
            this.supportImage.Image = null;
            this.supportImage.Location = new System.Drawing.Point(209, 8);
            this.supportImage.Name = "supportImage";
            this.supportImage.PercentageFinal = 100D;
            this.supportImage.PercentageInitial = 80D;
            this.supportImage.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_CENTER;
            this.supportImage.Size = new System.Drawing.Size(16, 16);
            this.supportImage.TabIndex = 0;
            this.supportImage.TabStop = false;
            this.supportImage.Text = "dynamicPictureBox1";
            this.supportImage.TimeToFinishAnimation = 0.2D;
            this.supportImage.ToolTipText = "";
            // 
            // supportLink
            // 
            this.supportLink.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.supportLink.ApplyDialogStyle = true;
            this.supportLink.AutoSize = true;
            this.supportLink.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.supportLink.Location = new System.Drawing.Point(231, 9);
            this.supportLink.Name = "supportLink";
            this.supportLink.Size = new System.Drawing.Size(62, 13);
            this.supportLink.TabIndex = 1;
            this.supportLink.TabStop = true;
            this.supportLink.Text = "supportLink";
            this.supportLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.supportLink_LinkClicked);
            // 
            // feedbackImage
            // 
            this.feedbackImage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.feedbackImage.AnimationInterval = 25;
            this.feedbackImage.BackColor = System.Drawing.Color.Transparent;
            this.feedbackImage.CurrentStep = 0;
            this.feedbackImage.Image = null;
            this.feedbackImage.Location = new System.Drawing.Point(415, 8);
            this.feedbackImage.Name = "feedbackImage";
            this.feedbackImage.PercentageFinal = 100D;
            this.feedbackImage.PercentageInitial = 80D;
            this.feedbackImage.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_CENTER;
            this.feedbackImage.Size = new System.Drawing.Size(16, 16);
            this.feedbackImage.TabIndex = 0;
            this.feedbackImage.TabStop = false;
            this.feedbackImage.Text = "dynamicPictureBox1";
            this.feedbackImage.TimeToFinishAnimation = 0.2D;
            this.feedbackImage.ToolTipText = "";
            // 
            // feedbackLink
            // 
            this.feedbackLink.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.feedbackLink.ApplyDialogStyle = true;
            this.feedbackLink.AutoSize = true;
            this.feedbackLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.feedbackLink.Location = new System.Drawing.Point(437, 9);
            this.feedbackLink.Name = "feedbackLink";
            this.feedbackLink.Size = new System.Drawing.Size(72, 13);
            this.feedbackLink.TabIndex = 3;
            this.feedbackLink.TabStop = true;
            this.feedbackLink.Text = "feedbackLink";
            // 
            // logoImage
            // 
            this.logoImage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.logoImage.AnimationInterval = 25;
            this.logoImage.BackColor = System.Drawing.Color.Transparent;
            this.logoImage.CurrentStep = 0;
            this.logoImage.Image = null;
            this.logoImage.Location = new System.Drawing.Point(621, 8);
            this.logoImage.Name = "logoImage";
            this.logoImage.PercentageFinal = 100D;
            this.logoImage.PercentageInitial = 80D;
            this.logoImage.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_CENTER;
            this.logoImage.Size = new System.Drawing.Size(16, 16);
            this.logoImage.TabIndex = 0;
            this.logoImage.TabStop = false;
            this.logoImage.Text = "dynamicPictureBox1";
            this.logoImage.TimeToFinishAnimation = 0.2D;
            this.logoImage.ToolTipText = "";
            // 
            // logoLabel
            // 
            this.logoLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.logoLabel.ApplyDialogStyle = true;
            this.logoLabel.AutoSize = true;
            this.logoLabel.Location = new System.Drawing.Point(643, 9);
            this.logoLabel.Name = "logoLabel";
            this.logoLabel.Size = new System.Drawing.Size(53, 13);
            this.logoLabel.TabIndex = 0;
            this.logoLabel.Text = "logoLabel";
            // 
            // CareCenterFooter
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.bodyPanel);
            this.Name = "CareCenterFooter";
            this.Size = new System.Drawing.Size(699, 32);
            this.Load += new System.EventHandler(this.CareCenterFooter_Load);
            this.bodyPanel.ResumeLayout(false);
            this.bodyPanel.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

	}
}
