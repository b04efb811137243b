/*
 * Shows a borderless dialog where the user sets how far internet downloads are allowed: every
 * notification, or none. The constructor fills the localized texts and reads the current level
 * from the main controller's core. Clicking OK writes the chosen level back and closes the dialog.
 * While the dialog exists, each system user-preference change makes the OK button's colours go
 * through the high-contrast helper again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using meldanix.controllers;
using meldanix.models.properties;

namespace meldanix.views.windows.dialogs.configureims
{
    public partial class ConfigureIMSDownloads : Form
    {
        public ConfigureIMSDownloads()
        {
            InitializeComponent();
            // InitValues reads the main controller and localization, so it runs only when the form
            // is not in design mode.
            if (!this.DesignMode)
            {
                InitValues();
            }
        }

        private void InitValues()
        {
            CenterToScreen();
            this.BringToFront();
            Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            title.Text = MeldanixLocalization.GetString("title");
            title.AutoSizeVertical = true;

            btnOk.Text = MeldanixLocalization.GetString("MessageBox.OK");
            // The click handler is attached here rather than in the designer file, so OK does
            // nothing until InitValues has run.
            btnOk.Click += new EventHandler(btnOk_Click);

            toolbarMsg.Text = MeldanixLocalization.GetString("message.ims.toolbar.disable");
            askQuestion.Text = MeldanixLocalization.GetString("message.ims.optin.message");
            rbtnAllNotifications.Text = MeldanixLocalization.GetString("message.ims.optin.all.messages");
            rbtnNone.Text = MeldanixLocalization.GetString("message.ims.optin.disable.messages");

            // Only this option is set here. When the level is not All, neither button starts
            // checked, and OK then saves the level None.
            rbtnAllNotifications.Checked = MainController.Instance.Core.Internet.Access.DownloadLevelAllowed == PelviMex.Internet.InternetAccessDownloadLevel.All;

            // The static SystemEvents event fires on the UI thread for each preference change,
            // such as a switch to a high-contrast theme.
            SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(SystemEvents_UserPreferenceChanged);
        }

        private void SystemEvents_UserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            meldanix.helpers.Utilities.HighContrastManager highContrastManager = new meldanix.helpers.Utilities.HighContrastManager();
            // Only the OK button is restyled; the labels and radio buttons keep their current
            // colours.
            highContrastManager.DisplayColorScheme(btnOk);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The change is tagged with the UserNormal source, and Close follows the write, so the
            // dialog never closes without saving a level.
            MainController.Instance.Core.Internet.Access.SetOptInToDownloads(rbtnAllNotifications.Checked ? PelviMex.Internet.InternetAccessDownloadLevel.All : PelviMex.Internet.InternetAccessDownloadLevel.None, PelviMex.Internet.AccessChangeSource.UserNormal);
            Close();
        }
    }
}
