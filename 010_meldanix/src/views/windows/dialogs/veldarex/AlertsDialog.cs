/*
 * Shows a fixed-size prompt that reports how many alerts the alerts cache holds and offers to view
 * them. The constructor picks the message from the count, then sets the localized texts, the
 * warning image, the font, the dialog style and the right-to-left settings. View returns OK; the
 * designer-assigned Cancel button returns Cancel, and the caller reads DialogResult. The checkbox
 * writes its registry setting on each toggle, not when the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using meldanix.models.alerts;
using meldanix.models.properties;
using meldanix.views.custom.utilities;

namespace meldanix.views.windows.dialogs.veldarex
{
    public partial class AlertsDialog : Form
    {
        public AlertsDialog()
        {
            InitializeComponent();

            int alertCount = AlertsCache.Instance.Alerts.Count;
            // The count is read once, when the dialog is built: 0 gives noAlertsFound, 1 gives
            // singleAlert, and 5 passes 5 as the format argument of multipleAlerts.
            if (alertCount == 0)
            {
                messageLabel.Text = MeldanixLocalization.GetString("noAlertsFound");
            }
            else if (alertCount == 1)
            {
                messageLabel.Text = MeldanixLocalization.GetString("singleAlert");
            }
            else
            {
                messageLabel.Text = string.Format(MeldanixLocalization.GetString("multipleAlerts"), alertCount);
            }

            this.Text = MeldanixLocalization.GetString("title") + " - " + MeldanixLocalization.GetString("DeviceAlertsPage.title");
            viewAlertsButton.Text = MeldanixLocalization.GetString("alertsdialog.view");
            cancelButton.Text = MeldanixLocalization.GetString("cancel");
            doNotShowCheckbox.Text = MeldanixLocalization.GetString("doNotShowThisAlertAgain");
            dynamicPictureBox1.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage48("warning");

            // The font and dialog style are applied after every text is set, and the style is
            // applied recursively from the form down.
            this.Font = SmartFont.DefaultFont;
            meldanix.views.custom.utilities.DialogStyle.DialogStyleUtility.SetDialogStyleRec(this, true);
            Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            // For a right-to-left language the direction is forced to Yes; otherwise the existing
            // value is kept, while RightToLeftLayout simply follows the language flag.
            this.RightToLeft = MeldanixLocalization.IsRTLLanguage ? RightToLeft.Yes : this.RightToLeft;
            this.RightToLeftLayout = MeldanixLocalization.IsRTLLanguage;
        }

        private void viewAlertsButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The icon's grow animation starts only after the base load has run, not in the
            // constructor.
            dynamicPictureBox1.StartGrow();
        }

        private void doNotShowCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking the box before Cancel writes false again, so the stored value always
            // matches the last state of the box.
            RegistrySetting.ALERTS_MODAL_MESSAGE_DO_NOT_SHOW_AGAIN.BoolValue = doNotShowCheckbox.Checked;
        }
    }
}
