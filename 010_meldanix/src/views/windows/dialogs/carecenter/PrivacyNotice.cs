using System;
using System.Drawing;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;

namespace meldanix.views.windows.dialogs.carecenter
{
    /// <summary>
    /// Modal privacy notice: what the program's internet access is for. When the user may cancel
    /// (or more than the notice is shown) it also offers the internet access choice, which OK saves
    /// and Cancel leaves as it was.
    /// </summary>
    public class PrivacyNotice : Form
    {
        private readonly SmartCheckBox enableCheckbox = new SmartCheckBox();
        private readonly bool offerChoice;

        public PrivacyNotice(bool onlyShowPrivacyInfo, bool allowUserToCancel)
        {
            Text = MeldanixLocalization.GetString("title") + " - " + MeldanixLocalization.GetString("PrivacyNotice.menuitem");
            Font = SmartFont.DefaultFont;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(480, 300);

            DoubleBufferedTableLayoutPanel table = new DoubleBufferedTableLayoutPanel();
            table.ColumnCount = 1;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            table.Dock = DockStyle.Fill;
            table.Padding = new Padding(10);

            TextBox notice = new TextBox();
            notice.Dock = DockStyle.Fill;
            notice.Multiline = true;
            notice.ReadOnly = true;
            notice.ScrollBars = ScrollBars.Vertical;
            notice.Text = MeldanixLocalization.GetString("settings.InternetAccess.Description");
            table.Controls.Add(notice, 0, 0);
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));

            enableCheckbox.AutoSize = true;
            enableCheckbox.Text = MeldanixLocalization.GetString("settings.InternetAccess.EnableText");
            enableCheckbox.Checked = InternetAccess.IsAllowed;
            offerChoice = allowUserToCancel || !onlyShowPrivacyInfo;
            enableCheckbox.Visible = offerChoice;
            table.Controls.Add(enableCheckbox, 0, 1);
            table.RowStyles.Add(new RowStyle());

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.AutoSize = true;
            buttons.Anchor = AnchorStyles.Right;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            if (allowUserToCancel)
            {
                SmartButton cancelButton = new SmartButton();
                cancelButton.AutoSize = true;
                cancelButton.DialogResult = DialogResult.Cancel;
                cancelButton.Text = MeldanixLocalization.GetString("MessageBox.CANCEL");
                buttons.Controls.Add(cancelButton);
                CancelButton = cancelButton;
            }
            SmartButton okButton = new SmartButton();
            okButton.AutoSize = true;
            okButton.DialogResult = DialogResult.OK;
            okButton.Text = MeldanixLocalization.GetString("MessageBox.OK");
            okButton.Click += okButton_Click;
            buttons.Controls.Add(okButton);
            AcceptButton = okButton;
            table.Controls.Add(buttons, 0, 2);
            table.RowStyles.Add(new RowStyle());

            Controls.Add(table);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (offerChoice && enableCheckbox.Checked != InternetAccess.IsAllowed)
            {
                InternetAccess.IsAllowed = enableCheckbox.Checked;
            }
        }
    }
}
