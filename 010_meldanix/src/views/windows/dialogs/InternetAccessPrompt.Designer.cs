using meldanix.views.custom.controls;
namespace meldanix.views.windows.dialogs
{
    partial class InternetAccessPrompt
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.AllowBtn = new meldanix.views.custom.controls.SmartButton();
            this.DoNotAllowBtn = new meldanix.views.custom.controls.SmartButton();
            this.DoNotShowCbx = new meldanix.views.custom.controls.SmartCheckBox();
            this.InternetPromptDirections = new meldanix.views.custom.controls.SmartLabel();
            this.InfoImage = new meldanix.views.custom.controls.DynamicPictureBox();
            this.LearnMore = new meldanix.views.custom.controls.SmartLinkLabel();
            this.PrivacyPolicy = new meldanix.views.custom.controls.SmartLinkLabel();
            this.SuspendLayout();
            // 
            // AllowBtn
            // 
            this.AllowBtn.ApplyDialogStyle = true;
            this.AllowBtn.Location = new System.Drawing.Point(321, 159);
            this.AllowBtn.Name = "AllowBtn";
            this.AllowBtn.Size = new System.Drawing.Size(110, 29);
            this.AllowBtn.TabIndex = 0;
            this.AllowBtn.Text = "AllowBtn";
            this.AllowBtn.ToolTipText = "";
            this.AllowBtn.UseVisualStyleBackColor = true;
            this.AllowBtn.Click += new System.EventHandler(this.AllowBtn_Click);
            // 
            // DoNotAllowBtn
            // 
            this.DoNotAllowBtn.ApplyDialogStyle = true;
            this.DoNotAllowBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DoNotAllowBtn.Location = new System.Drawing.Point(437, 159);
            this.DoNotAllowBtn.Name = "DoNotAllowBtn";
            this.DoNotAllowBtn.Size = new System.Drawing.Size(110, 29);
            this.DoNotAllowBtn.TabIndex = 1;
            this.DoNotAllowBtn.Text = "DoNotAllowBtn";
            this.DoNotAllowBtn.ToolTipText = "";
            this.DoNotAllowBtn.UseVisualStyleBackColor = true;
            this.DoNotAllowBtn.Click += new System.EventHandler(this.DoNotAllowBtn_Click);
            // 
            // DoNotShowCbx
            // 
            this.DoNotShowCbx.Location = new System.Drawing.Point(16, 159);
            this.DoNotShowCbx.MaximumSize = new System.Drawing.Size(299, 38);
            this.DoNotShowCbx.Name = "DoNotShowCbx";
            this.DoNotShowCbx.Oversized = false;
            this.DoNotShowCbx.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.DoNotShowCbx.Size = new System.Drawing.Size(299, 38);
            this.DoNotShowCbx.TabIndex = 2;
            this.DoNotShowCbx.Text = "DoNotShowCbx";
            this.DoNotShowCbx.UseVisualStyleBackColor = true;
            // 
            // InternetPromptDirections
            // 
            this.InternetPromptDirections.ApplyDialogStyle = true;
            this.InternetPromptDirections.BackColor = System.Drawing.SystemColors.Control;
            this.InternetPromptDirections.Location = new System.Drawing.Point(114, 16);
            this.InternetPromptDirections.Name = "InternetPromptDirections";
            this.InternetPromptDirections.Size = new System.Drawing.Size(430, 77);
            this.InternetPromptDirections.TabIndex = 3;
            this.InternetPromptDirections.Text = "InternetPromptDirections";
            // 
            // InfoImage
            // 
            this.InfoImage.AnimationInterval = 25;
            this.InfoImage.BackColor = System.Drawing.Color.Transparent;
            this.InfoImage.Image = null;
            this.InfoImage.Location = new System.Drawing.Point(16, 15);
            this.InfoImage.Name = "InfoImage";
            this.InfoImage.PercentageFinal = 100D;
            this.InfoImage.PercentageInitial = 80D;
            this.InfoImage.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.TOP_RIGHT;
            this.InfoImage.Size = new System.Drawing.Size(86, 79);
            this.InfoImage.TabIndex = 0;
            this.InfoImage.TabStop = false;
            this.InfoImage.Text = "dynamicPictureBox1";
            this.InfoImage.TimeToFinishAnimation = 0.2D;
            this.InfoImage.ToolTipText = "";
            // 
            // LearnMore
            // 
            this.LearnMore.ApplyDialogStyle = true;
            this.LearnMore.AutoSize = true;
            this.LearnMore.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.LearnMore.Location = new System.Drawing.Point(114, 100);
            this.LearnMore.Name = "LearnMore";
            this.LearnMore.Size = new System.Drawing.Size(53, 13);
            this.LearnMore.TabIndex = 4;
            this.LearnMore.TabStop = true;
            this.LearnMore.Text = "learnmore";
            // 
            // PrivacyPolicy
            // 
            this.PrivacyPolicy.ApplyDialogStyle = true;
            this.PrivacyPolicy.AutoSize = true;
            this.PrivacyPolicy.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.PrivacyPolicy.Location = new System.Drawing.Point(114, 127);
            this.PrivacyPolicy.Name = "PrivacyPolicy";
            this.PrivacyPolicy.Size = new System.Drawing.Size(69, 13);
            this.PrivacyPolicy.TabIndex = 5;
            this.PrivacyPolicy.TabStop = true;
            this.PrivacyPolicy.Text = "privacyPolicy";
            // 
            // InternetAccessPrompt
            // 
            this.AcceptButton = this.AllowBtn;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.DoNotAllowBtn;
            this.ClientSize = new System.Drawing.Size(559, 204);
            this.ControlBox = false;
            this.Controls.Add(this.PrivacyPolicy);
            this.Controls.Add(this.LearnMore);
            this.Controls.Add(this.DoNotAllowBtn);
            this.Controls.Add(this.AllowBtn);
            this.Controls.Add(this.DoNotShowCbx);
            this.Controls.Add(this.InternetPromptDirections);
            this.Controls.Add(this.InfoImage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(565, 230);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(565, 166);
            this.Name = "InternetAccessPrompt";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "InternetAccessPrompt";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.InternetAccessPrompt_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private SmartButton AllowBtn;
        private SmartButton DoNotAllowBtn;
        private SmartCheckBox DoNotShowCbx;
        private SmartLabel InternetPromptDirections;
        private DynamicPictureBox InfoImage;
        private SmartLinkLabel LearnMore;
        private SmartLinkLabel PrivacyPolicy;

    }
}
