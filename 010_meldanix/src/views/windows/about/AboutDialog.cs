/*
 * Builds an about dialog from designer controls, then fills them in the constructor with localized
 * text, fonts, the application image and icon, and right-to-left settings. Placeholder text from
 * the designer is replaced here. The Load handler sizes the window to the laid-out body panel and
 * centers it. The OK button closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using meldanix.models.properties;
using meldanix.models.version;

namespace meldanix.views.windows.about
{
    /// <summary>
    /// Displays version information for this application.
    ///
    /// This is the UNIFIED_APP version of this dialog.
    /// </summary>
    public partial class AboutDialog : System.Windows.Forms.Form
    {
        public AboutDialog()
        {
            // Creates every control the rest of the constructor writes to, so it must run first.
            InitializeComponent();

            // Only this page style switches from the designer's AutoScaleMode.None to font-based
            // scaling.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_wpf)
            {
                this.AutoScaleMode = AutoScaleMode.Font;
            }


            this.headerLabel.SmartFont = new custom.utilities.SmartFont(custom.utilities.SmartFontSize.Small_2);
            this.subHeaderLabel.SmartFont = new custom.utilities.SmartFont(custom.utilities.SmartFontSize.Small_2);
            this.mainTextLabel.SmartFont = new custom.utilities.SmartFont(custom.utilities.SmartFontSize.Small_2, custom.utilities.SmartFontStyle.Bold);

            Text = MeldanixLocalization.GetString("AboutPage.title");
            this.Font = custom.utilities.SmartFont.DefaultFont;
            this.headerLabel.Text = MeldanixLocalization.GetString("AboutPage.header");
            this.subHeaderLabel.Text = MeldanixLocalization.GetString("AboutPage.subHeader");
            this.mainTextLabel.Text = MeldanixLocalization.GetString("AboutPage.mainText");

            this.minorTextBox.Text = MeldanixLocalization.GetString("AboutPage.minorText");
            // A multiline TextBox breaks lines only on "\r\n", so bare "\n" from the localized
            // text is widened.
            minorTextBox.Text = minorTextBox.Text.Replace("\n", "\r\n");


            // The localized value "<BLANK STRING>" means no text. The label is emptied, and the
            // minor text box is also hidden.
            if (this.mainTextLabel.Text == "<BLANK STRING>")
            {
                this.mainTextLabel.Text = "";
            }

            if (this.minorTextBox.Text == "<BLANK STRING>")
            {
                this.minorTextBox.Text = "";
                this.minorTextBox.Visible = false;
            }

            okButton.Text = MeldanixLocalization.GetString("MessageBox.OK");

            logoPictureBox.Image = AppSetting.APPLICATION_ICON.ImageValue;


            custom.utilities.DialogStyle.DialogStyleUtility.SetDialogStyleRec(this, true);

            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            // For non-RTL languages the current RightToLeft value is kept, not forced to No.
            this.RightToLeft = MeldanixLocalization.IsRTLLanguage ? RightToLeft.Yes : RightToLeft;

            this.RightToLeftLayout = MeldanixLocalization.IsRTLLanguage;
            
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void AboutDialog_Load(object sender, EventArgs e)
        {
            // Runs after the auto-sized panel has laid out. The window adds fixed pixels to the
            // panel size, for example 400x299 becomes 430x350.
            this.Height = bodyLayoutPanel.Height + 51;
            this.Width = bodyLayoutPanel.Width + 30;
            CenterToParent();
        }
    }
}
