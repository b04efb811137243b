/*
 * Shows a modal, topmost consent dialog asking whether the program may use the Internet, and
 * records the answer and the checkbox state in public fields. ShowForm creates a new instance,
 * keeps it in a static field, blocks in ShowDialog, and returns the instance so the caller can
 * read result and DoNotShowAgain after it closes. OnClosing cancels every close request until one
 * of the two button handlers clears keepOpen. The two link labels either open the privacy page
 * through the action manager or show an explanatory message box.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
using meldanix.controllers;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.controllers.actions.utility;
using meldanix.views.custom.utilities.DialogStyle;

namespace meldanix.views.windows.dialogs
{
	public partial class InternetAccessPrompt : Form
	{
		#region Static Members

		/// <summary>
		/// Holds the instance most recently created by ShowForm; the button handlers close the
		/// dialog through this field.
		/// </summary>
		private static InternetAccessPrompt internetAccessPrompt;

		#endregion

		#region Members

		/// <summary>
		/// The button handlers set this to Yes or No, independently of the form's own DialogResult,
		/// so callers should read this field.
		/// </summary>
		public DialogResult result;

		/// <summary>
		/// Copied from the checkbox only inside the two button handlers, so it keeps its default of
		/// false if neither button ran.
		/// </summary>
		public bool DoNotShowAgain;			// Determines whether or not the messages is to be displayed again

		/// <summary>
		/// Starts true so that OnClosing vetoes every close; only the Allow and Do not allow
		/// handlers set it to false.
		/// </summary>
		private bool keepOpen = true;

		/// <summary>
		/// Passed unchanged to the launch-web-page action when the privacy link is clicked.
		/// </summary>
		private string urlPrivacyPageLocation = "http://www.privacy-notice.example/privacy/us/en/";

		#endregion

		#region Init Functions

		/// <summary>
		/// Private, so instances come only from ShowForm, which keeps the static field pointing at
		/// the dialog being shown.
		/// </summary>
		private InternetAccessPrompt()
		{
			InitializeComponent();
			
			// initialize
			this.Text = "Evritra System Toolbox Privacy Notice";
			this.Font = meldanix.views.custom.utilities.SmartFont.DefaultFont;
			this.InternetPromptDirections.Text = "Allow Evritra to access the Internet to improve your experience, provide support content and gather warranty status.";
			this.DoNotShowCbx.Text = MeldanixLocalization.GetString("doNotShowThisAlertAgain");
			this.AllowBtn.Text = "Allow";
			this.DoNotAllowBtn.Text = "Do not allow";
			this.LearnMore.Text = "Learn More";
			this.LearnMore.SmartLinkLabelBehavior = SmartLinkLabelBehavior.AlwaysUnderline;
			this.LearnMore.Click += new EventHandler(learnMore_Click);
			this.PrivacyPolicy.Text = "Evritra Privacy Policy";
			this.PrivacyPolicy.SmartLinkLabelBehavior = SmartLinkLabelBehavior.AlwaysUnderline;
			this.PrivacyPolicy.Click += new EventHandler(PrivacyPolicy_Click);
			// The designer code leaves Image null, so the picture is assigned here before the grow
			// animation starts in the Load handler.
			InfoImage.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage64("communications");

			DialogStyleUtility.SetDialogStyleRec(this, true);
			Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);

			// Keeps the existing RightToLeft unless the language is right-to-left;
			// RightToLeftLayout mirrors the form only when RightToLeft is Yes.
			this.RightToLeft = MeldanixLocalization.IsRTLLanguage ? RightToLeft.Yes : this.RightToLeft;
			this.RightToLeftLayout = MeldanixLocalization.IsRTLLanguage;
		}

		#endregion

		#region Functions

		private void PrivacyPolicy_Click(object sender, EventArgs e)
		{
			// The page is opened through the action manager rather than directly, so it follows
			// the same launch path as other actions.
			MainController.Instance.ActionManager.Execute(MainController.Instance.ViewController.ActionFactory.CreateLaunchWebPage(urlPrivacyPageLocation));
		}

		private void learnMore_Click(object sender, EventArgs e)
		{
			string txt = "The Evritra System Toolbox connects to the Internet to tailor the user experience to the system you are using.\n\n" +
				"Warranty information for the system is retrieved by sending the product number and serial number of the system.\n\n" +
				"Support documents relevant to the system are retrieved by sending the product number and operating system version.";
			string caption = "Learn More";

			MainController.Instance.ViewController.ShowMessageBox(txt, caption);
		}

		private void Blink(object sender, DynamicPictureBoxEventArgs e)
		{
			// rotate one place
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

			if (e.PreviousState == AnimationStates.GROWING)
				InfoImage.StartShrink();
			else
				InfoImage.StartGrow();
		}

		#endregion

		#region Events

		/// <summary>
		/// ShowDialog blocks until a button handler allows the close; the returned instance then
		/// carries result and DoNotShowAgain.
		/// </summary>
		public static InternetAccessPrompt ShowForm()
		{
			internetAccessPrompt = new InternetAccessPrompt();
			internetAccessPrompt.ShowDialog();

			return internetAccessPrompt;
		}

		private void InternetAccessPrompt_Load(object sender, EventArgs e)
		{
			// Starts the icon animation once the form is loaded, and puts focus on Allow, which is
			// also the AcceptButton, so Enter chooses it.
			InfoImage.StartGrow();
			AllowBtn.Focus();
		}


		private void AllowBtn_Click(object sender, EventArgs e)
		{
			this.result = DialogResult.Yes;
			this.DoNotShowAgain = this.DoNotShowCbx.Checked;
			// Clearing the flag before Close lets OnClosing allow this close instead of cancelling
			// it.
			this.keepOpen = false;
			internetAccessPrompt.Close();
		}

		/// <summary>
		/// As the form's CancelButton, this button also handles Escape, so pressing Escape records
		/// No and closes the dialog.
		/// </summary>
		private void DoNotAllowBtn_Click(object sender, EventArgs e)
		{
			this.result = DialogResult.No;
			this.DoNotShowAgain = this.DoNotShowCbx.Checked;
			this.keepOpen = false;
			internetAccessPrompt.Close();
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Cancels the close while keepOpen is still true, which blocks any close that did not
			// come through a button handler.
			e.Cancel = keepOpen;
		}

		#endregion
	}
}
