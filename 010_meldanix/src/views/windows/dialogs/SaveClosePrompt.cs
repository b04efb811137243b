/*
 * Shows a modal, fixed-size, topmost prompt with localized text, an animated info icon, a
 * do-not-show-again checkbox, and OK and Cancel buttons. ShowForm builds a new instance into a
 * static field, blocks in ShowDialog, and returns the closed form so the caller can read result
 * and DoNotShowAgain. The button handlers record the choice, clear keepOpen and close the form.
 * OnClosing refuses any other close attempt, such as Alt+F4, until one of those handlers has run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities.DialogStyle;
using meldanix.models.properties;

namespace meldanix.views.windows.dialogs
{
    public class SaveClosePrompt : Form
    {     
        /// <summary>
        /// Holds the instance most recently created by ShowForm; the click handlers close the form
        /// through this field, and each ShowForm call replaces it.
        /// </summary>
        private static SaveClosePrompt saveClosePrompt;
        /// <summary>
        /// Set to OK or Cancel by the button handlers; if neither handler ran, it stays at its
        /// default value, DialogResult.None.
        /// </summary>
        public DialogResult result;
        /// <summary>
        /// True only when OK was clicked with the checkbox ticked; Cancel leaves it at its default
        /// of false.
        /// </summary>
        public bool DoNotShowAgain;
        private IContainer components;
        private DynamicPictureBox InfoImage;
        private SmartLabel SaveCloseDirections;
        private SmartCheckBox DoNotShowCbx;
        private SmartButton OKBtn;
        private SmartButton CancelBtn;
        /// <summary>
        /// Starts as true so that OnClosing cancels every close request; the OK and Cancel handlers
        /// set it to false just before calling Close.
        /// </summary>
        private bool keepOpen = true;

        #region Init_Methods
        /// <summary>
        /// This constructor will initialize language and image for the normal message box
        /// </summary>
        private SaveClosePrompt()
        {
            // Must run first, because it creates the controls whose text, font and image the
            // following lines replace with localized values.
            InitializeComponent();

            //Init graphics
            Text = MeldanixLocalization.GetString("title");

            Font = custom.utilities.SmartFont.DefaultFont;

            //Init Language
            SaveCloseDirections.Text = MeldanixLocalization.GetString("CUIWindow.closePrograms");
            DoNotShowCbx.Text = MeldanixLocalization.GetString("doNotShowThisAlertAgain");
            OKBtn.Text = MeldanixLocalization.GetString("MessageBox.OK");
            CancelBtn.Text = MeldanixLocalization.GetString("MessageBox.CANCEL");
            InfoImage.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage64("system_information_2");

            //Custom style-ing
            DialogStyleUtility.SetDialogStyleRec(this, true);

            //Use the application's own icon for the window
            Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            // If RTL Language then we want to mirror the window
            RightToLeft = MeldanixLocalization.IsRTLLanguage ? RightToLeft.Yes : RightToLeft;
            // Setting RightToLeft alone does not mirror a form's layout; RightToLeftLayout must
            // also be true for controls to be placed from right to left.
            RightToLeftLayout = MeldanixLocalization.IsRTLLanguage ? true : false;

        }

        #endregion

        #region Animation_Refresh
        private void Blink(object sender, DynamicPictureBoxEventArgs e)
        {

            if (e.PreviousState == AnimationStates.GROWING)
            {

                if (e.PreviousAlignment == PictureAlignments.TOP_LEFT)
                {
                    InfoImage.PictureAlignment = PictureAlignments.TOP_CENTER;
                }
                else if (e.PreviousAlignment == PictureAlignments.TOP_CENTER)
                {
                    InfoImage.PictureAlignment = PictureAlignments.TOP_RIGHT;
                }
                else if (e.PreviousAlignment == PictureAlignments.TOP_RIGHT)
                {
                    InfoImage.PictureAlignment = PictureAlignments.MIDDLE_RIGHT;
                }
                else if (e.PreviousAlignment == PictureAlignments.MIDDLE_RIGHT)
                {
                    InfoImage.PictureAlignment = PictureAlignments.BOTTOM_RIGHT;
                }
                else if (e.PreviousAlignment == PictureAlignments.BOTTOM_RIGHT)
                {
                    InfoImage.PictureAlignment = PictureAlignments.BOTTOM_CENTER;
                }
                else if (e.PreviousAlignment == PictureAlignments.BOTTOM_CENTER)
                {
                    InfoImage.PictureAlignment = PictureAlignments.BOTTOM_LEFT;
                }
                else if (e.PreviousAlignment == PictureAlignments.BOTTOM_LEFT)
                {
                    InfoImage.PictureAlignment = PictureAlignments.MIDDLE_LEFT;
                }
                else if (e.PreviousAlignment == PictureAlignments.MIDDLE_LEFT)
                {
                    InfoImage.PictureAlignment = PictureAlignments.TOP_LEFT;
                }
            }

            if (e.PreviousState == AnimationStates.GROWING) {

                InfoImage.StartShrink();
            }
            else
            {

                InfoImage.StartGrow();
            }
        }
        #endregion
        #region External_Methods

        /// <summary>
        /// Creates the prompt, shows it modally and returns it once it has been closed
        /// </summary>
        public static SaveClosePrompt ShowForm()
        {
            // A fresh instance is created on each call and stored in the static field that the
            // click handlers close through.
            saveClosePrompt = new SaveClosePrompt();
            // Blocks until the form closes; the DialogResult it returns is discarded, and callers
            // read the result field instead.
            saveClosePrompt.ShowDialog();
            // The form is not disposed here, so after closing, its public fields can still be read
            // from the returned instance.
            return saveClosePrompt;
        }

        #endregion
        #region Events
        private void SaveClosePrompt_Load(object sender, EventArgs e)
        {
            // Starts the info icon's size animation when the dialog first loads; the designer
            // settings make it run from 80 to 100 percent.
            InfoImage.StartGrow();
        }

        private void OKBtn_Click(object sender, EventArgs e)
        {
            result = DialogResult.OK;
            // The checkbox state is captured only on OK, so cancelling never sets DoNotShowAgain.
            DoNotShowAgain = DoNotShowCbx.Checked;
            // Must be cleared before Close is called, otherwise OnClosing would cancel the close.
            keepOpen = false;
            saveClosePrompt.Close();
        }

        /// <summary>
        /// Also reached by pressing Escape, because the form's CancelButton is this button;
        /// likewise, Enter reaches OKBtn_Click through AcceptButton.
        /// </summary>
        private void CancelBtn_Click(object sender, EventArgs e)
        {
            result = DialogResult.Cancel;
            keepOpen = false;
            saveClosePrompt.Close();
        }

        #endregion
        
        protected override void OnClosing(CancelEventArgs e)
        {
            // For example, Alt+F4 while keepOpen is still true is cancelled, but Escape first runs
            // CancelBtn_Click, which clears keepOpen, so that close goes through.
            e.Cancel = keepOpen;
        }

        protected override void Dispose(bool disposing)
        {
            // components can be null because InitializeComponent never assigns it; this check
            // keeps Dispose from failing in that case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveClosePrompt));
            this.DoNotShowCbx = new meldanix.views.custom.controls.SmartCheckBox();
            this.OKBtn = new meldanix.views.custom.controls.SmartButton();
            this.CancelBtn = new meldanix.views.custom.controls.SmartButton();
            this.SaveCloseDirections = new meldanix.views.custom.controls.SmartLabel();
            this.InfoImage = new meldanix.views.custom.controls.DynamicPictureBox();
            this.SuspendLayout();
            // DoNotShowCbx
            this.DoNotShowCbx.Location = new System.Drawing.Point(16, 96);
            this.DoNotShowCbx.MaximumSize = new System.Drawing.Size(299, 38);
            this.DoNotShowCbx.Name = "DoNotShowCbx";
            this.DoNotShowCbx.Oversized = false;
            this.DoNotShowCbx.Size = new System.Drawing.Size(299, 38);
            this.DoNotShowCbx.TabIndex = 2;
            this.DoNotShowCbx.Text = "DoNotShowCbx";
            this.DoNotShowCbx.UseVisualStyleBackColor = true;
            // OKBtn

            this.OKBtn.Location = new System.Drawing.Point(331, 96);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new System.Drawing.Size(99, 29);
            this.OKBtn.TabIndex = 0;
            this.OKBtn.Text = "OKBtn";
            this.OKBtn.UseVisualStyleBackColor = true;
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // CancelBtn

            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(440, 96);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(99, 29);
            this.CancelBtn.TabIndex = 1;
            this.CancelBtn.Text = "CancelBtn";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // SaveCloseDirections
            this.SaveCloseDirections.Location = new System.Drawing.Point(111, 16);
            this.SaveCloseDirections.Name = "SaveCloseDirections";
            this.SaveCloseDirections.Size = new System.Drawing.Size(430, 77);
            this.SaveCloseDirections.TabIndex = 3;
            this.SaveCloseDirections.Text = "SaveCloseDirections";
            this.SaveCloseDirections.ToolTipText = "";
            // InfoImage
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
            // SaveClosePrompt
            this.AcceptButton = this.OKBtn;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(559, 141);
            this.ControlBox = false;
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OKBtn);
            this.Controls.Add(this.DoNotShowCbx);
            this.Controls.Add(this.SaveCloseDirections);
            this.Controls.Add(this.InfoImage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(565, 166);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(565, 166);
            this.Name = "SaveClosePrompt";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SaveClosePrompt";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.SaveClosePrompt_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
