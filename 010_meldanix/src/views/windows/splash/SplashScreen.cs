/*
 * Shows a borderless, screen-centred window that lists progress messages while enumeration runs.
 * ShowForm builds the window, keeps it in a static field, subscribes it to the enumeration
 * manager's progress event and paints it at once. CloseForm unsubscribes, closes the window and
 * clears the field, so it must only be called after ShowForm. Each progress message reaches the
 * text box through ThreadSafeUpdateTextBox, which moves the work onto the UI thread when the event
 * is raised on another thread.
 */
using System.Drawing;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.models.engine;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using meldanix.models.properties;
using meldanix.views.custom.utilities.DialogStyle;

namespace meldanix.views.windows.splash
{
    /// <summary>
    ///     Splash window shown while information is being collected.
    /// </summary>
    public class SplashScreen : Form
    {
        /// <summary>
        /// Single instance shared by ShowForm and CloseForm; a second ShowForm call replaces the
        /// reference.
        /// </summary>
        private static SplashScreen splashForm;
        private System.ComponentModel.IContainer components;
        private SmartProgressBar progressBar1;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private SmartLabel progressBoxTitle;
        private System.Windows.Forms.PictureBox MELDANIXLogoBox;

        /// <summary>
        ///     Constructor sets the text, fonts, images and layout direction.
        /// </summary>
        public SplashScreen()
        {
            this.InitializeComponent();
            this.progressBoxTitle.SmartFont = new SmartFont(
                SmartFontSize.Header_1,
                SmartFontStyle.Bold);

            // The trailing line break makes the first appended progress message start on its own
            // line.
            this.richTextBox1.Text = MeldanixLocalization.GetString("CollectInformationPage.collectingInformation") + "\r\n";
            this.progressBoxTitle.Text = MeldanixLocalization.GetString("title");
            this.MELDANIXLogoBox.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage32("application_icon");
            this.Text = MeldanixLocalization.GetString("title");

            this.Font = SmartFont.DefaultFont;

            DialogStyleUtility.SetDialogStyleRec(this, true);

            // Replaces the icon loaded from resources in InitializeComponent with the executable's
            // associated icon.
            this.Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            // Only switches to Yes for right-to-left languages, otherwise keeps the current value;
            // RightToLeftLayout then mirrors the control placement.
            this.RightToLeft = MeldanixLocalization.IsRTLLanguage ? RightToLeft.Yes : this.RightToLeft;
            this.RightToLeftLayout = MeldanixLocalization.IsRTLLanguage;
        }

        /// <summary>
        ///     create and show the splash form.
        /// </summary>
        /// <returns>the splash form</returns>
        public static SplashScreen ShowForm()
        {
            splashForm = new SplashScreen();

            EnumerationManager enumerationManager = (EnumerationManager)MainController.Instance.EnumerationManager;
            if (splashForm != null)
            {
                // The splash shows the enumeration's progress messages.
                enumerationManager.OnEnumerationProgressChange += splashForm.UpdateTextBox;
                // Update forces an immediate repaint, and DoEvents processes pending messages, so
                // the window is drawn before the caller starts its long-running work.
                splashForm.Show();
                splashForm.Update();

                Application.DoEvents();
            }
            return splashForm;
        }

        /// <summary>
        ///     update the text box with the specified progress message.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void UpdateTextBox(object sender, EnumerationProgressEventArgs args)
        {
			// Wraps the single message so that it matches the object[] signature used when the
			// call is re-invoked across threads.
			ThreadSafeUpdateTextBox(
				new object[] { args.ProgressMessage }
				);
        }
		
		/// <summary>
		///     update the text box with the specified progress message.  ThreadSafe
		/// </summary>
		/// <param name="args"></param>
		public void ThreadSafeUpdateTextBox(object[] args)
		{
			//if we are trying to invoke from another thread, we will get a true, and re-enter the function.
			if (InvokeRequired)
			{
				// The args array is wrapped again because Invoke spreads an object[] over the
				// delegate's parameters; Invoke blocks until the UI thread has run the update, and
				// the return prevents a second update on the calling thread.
				Invoke(new AsyncInvokeDelegate(ThreadSafeUpdateTextBox), new object[] { args });
				return;
			}
            MainController.Instance.AssertIsMainUIThread();
            // Appends rather than replaces, so earlier messages stay visible, one per line.
            this.richTextBox1.Text += args[0] + "\r\n";
		}
		
        /// <summary>
        ///     close the splash form.
        /// </summary>
        public static void CloseForm()
        {
            ((EnumerationManager)MainController.Instance.EnumerationManager).OnEnumerationProgressChange -= splashForm.UpdateTextBox;
            // Unsubscribing first means no further progress events reach the closed form; clearing
            // the field lets the next ShowForm start fresh.
            splashForm.Close();
			splashForm = null;
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Components are only disposed for explicit disposal, not when the form is
                // finalised.
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(SplashScreen));
            this.progressBar1 = new meldanix.views.custom.controls.SmartProgressBar();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.MELDANIXLogoBox = new System.Windows.Forms.PictureBox();
            this.progressBoxTitle = new meldanix.views.custom.controls.SmartLabel();
            ((System.ComponentModel.ISupportInitialize)(this.MELDANIXLogoBox)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(30, 296);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(507, 23);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 0;
            // 
            // richTextBox1
            // 
            this.richTextBox1.BackColor = System.Drawing.SystemColors.Window;
            this.richTextBox1.Enabled = false;
            this.richTextBox1.Location = new System.Drawing.Point(30, 58);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(507, 222);
            this.richTextBox1.TabIndex = 1;
            this.richTextBox1.Text = "";
            // 
            // MELDANIXLogoBox
            // 
            this.MELDANIXLogoBox.Location = new System.Drawing.Point(30, 21);
            this.MELDANIXLogoBox.Name = "MELDANIXLogoBox";
            this.MELDANIXLogoBox.Size = new System.Drawing.Size(32, 32);
            this.MELDANIXLogoBox.TabIndex = 3;
            this.MELDANIXLogoBox.TabStop = false;
            // 
            // progressBoxTitle
            // 
            this.progressBoxTitle.AutoSize = true;
            this.progressBoxTitle.Location = new System.Drawing.Point(68, 29);
            this.progressBoxTitle.Name = "progressBoxTitle";
            this.progressBoxTitle.Size = new System.Drawing.Size(56, 29);
            this.progressBoxTitle.TabIndex = 2;
            this.progressBoxTitle.Text = "title";
            // 
            // SplashScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.ClientSize = new System.Drawing.Size(568, 342);
            this.Controls.Add(this.MELDANIXLogoBox);
            this.Controls.Add(this.progressBoxTitle);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SplashScreen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SplashScreen";
            ((System.ComponentModel.ISupportInitialize)(this.MELDANIXLogoBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
