#pragma warning disable CS0436 // Type conflicts with imported type
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities.DialogStyle;

namespace meldanix.views.windows.dialogs
{
    public class LicenseExpirationDate : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private SmartButton OKBtn;
        private SmartLabel EngineSplashText;
        private DynamicPictureBox InfoImage;
        private DoubleBufferedTableLayoutPanel dbTablePanel;

        public LicenseExpirationDate()
        {
            InitializeComponent();
 
            var text = new MeldanixStringReference();
            asapi.asapicsharp.GetSplashText(text);
            Text = MeldanixLocalization.GetString("title") + " (" + MeldanixLocalization.GetString("CUIWindow.licenseAgreement") + ")";
            Font = meldanix.views.custom.utilities.SmartFont.DefaultFont;
            EngineSplashText.Text = text.toString();
            OKBtn.Text = MeldanixLocalization.GetString("MessageBox.OK");
            InfoImage.Image = AppSetting.APPLICATION_ICON.ImageValue;
            EngineSplashText.AutoSizeVertical = true;

            display = asapi.asapicsharp.IsSplashRequired(true);

            Height = dbTablePanel.Bottom + 50;
            DialogStyleUtility.SetDialogStyleRec(this, true);

            Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            //Language RTL settings
            this.RightToLeft = MeldanixLocalization.IsRTLLanguage ? RightToLeft.Yes : this.RightToLeft;
            this.RightToLeftLayout = MeldanixLocalization.IsRTLLanguage;
        }

        private readonly bool display;
        public bool Display
        {
            get { return display; }
        }

        private void OKBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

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
            this.components = new System.ComponentModel.Container();
            this.dbTablePanel = new DoubleBufferedTableLayoutPanel(this.components);
            this.InfoImage = new DynamicPictureBox();
            this.OKBtn = new SmartButton();
            this.EngineSplashText = new SmartLabel();
            this.dbTablePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // dbTablePanel
            // 
            this.dbTablePanel.AutoScroll = true;
            this.dbTablePanel.AutoSize = true;
            this.dbTablePanel.ColumnCount = 2;
            this.dbTablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.dbTablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.dbTablePanel.Controls.Add(this.InfoImage, 0, 0);
            this.dbTablePanel.Controls.Add(this.OKBtn, 1, 1);
            this.dbTablePanel.Controls.Add(this.EngineSplashText, 1, 0);
            this.dbTablePanel.Location = new System.Drawing.Point(0, 12);
            this.dbTablePanel.Name = "dbTablePanel";
            this.dbTablePanel.RowCount = 2;
            this.dbTablePanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.dbTablePanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.dbTablePanel.Size = new System.Drawing.Size(574, 155);
            this.dbTablePanel.TabIndex = 6;
            // 
            // InfoImage
            // 
            this.InfoImage.AnimationInterval = 25;
            this.InfoImage.BackColor = System.Drawing.Color.Transparent;
            this.InfoImage.Image = null;
            this.InfoImage.Location = new System.Drawing.Point(3, 3);
            this.InfoImage.Name = "InfoImage";
            this.InfoImage.PercentageFinal = 100D;
            this.InfoImage.PercentageInitial = 80D;
            this.InfoImage.PictureAlignment = views.custom.controls.PictureAlignments.TOP_RIGHT;
            this.InfoImage.Size = new System.Drawing.Size(86, 79);
            this.InfoImage.TabIndex = 1;
            this.InfoImage.TabStop = false;
            this.InfoImage.Text = "dynamicPictureBox1";
            this.InfoImage.TimeToFinishAnimation = 0.2D;
            this.InfoImage.ToolTipText = "";
            // 
            // OKBtn
            // 
            this.OKBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.OKBtn.Location = new System.Drawing.Point(472, 88);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new System.Drawing.Size(99, 29);
            this.OKBtn.TabIndex = 5;
            this.OKBtn.Text = "OKBtn";
            this.OKBtn.UseVisualStyleBackColor = true;
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // EngineSplashText
            // 
            this.EngineSplashText.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.EngineSplashText.Location = new System.Drawing.Point(95, 0);
            this.EngineSplashText.Name = "EngineSplashText";
            this.EngineSplashText.Size = new System.Drawing.Size(476, 17);
            this.EngineSplashText.TabIndex = 4;
            this.EngineSplashText.Text = "EngineSplashText";
            this.EngineSplashText.TitleStyle = false;
            this.EngineSplashText.ToolTipText = "";
            // 
            // LicenseExpirationDate
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(593, 199);
            this.ControlBox = false;
            this.Controls.Add(this.dbTablePanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseExpirationDate";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LicenseExpirationDate";
            this.dbTablePanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
