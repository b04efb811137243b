using System;
using System.IO;
using System.Windows.Forms;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.formatters;
using meldanix.views.custom.utilities;

namespace meldanix.views.pages.advancedtools
{
    /// <summary>
    /// Call-center upload of the scan history page: the complete system information report is
    /// written to the file the user picks, to hand over to the call center.
    /// </summary>
    public class CallCenterUploadDialog : Form
    {
        public CallCenterUploadDialog()
        {
            Text = MeldanixLocalization.GetString("callcenter.upload");
            Font = SmartFont.DefaultFont;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(10);

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.AutoSize = true;
            buttons.Dock = DockStyle.Fill;
            SmartButton uploadButton = new SmartButton();
            uploadButton.AutoSize = true;
            uploadButton.Text = MeldanixLocalization.GetString("callcenter.upload");
            uploadButton.Click += uploadButton_Click;
            buttons.Controls.Add(uploadButton);
            SmartButton cancelButton = new SmartButton();
            cancelButton.AutoSize = true;
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Text = MeldanixLocalization.GetString("MessageBox.CANCEL");
            buttons.Controls.Add(cancelButton);
            CancelButton = cancelButton;
            Controls.Add(buttons);
        }

        private void uploadButton_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveDialog = new SaveFileDialog())
            {
                saveDialog.Filter = "HTML (*.html)|*.html";
                if (saveDialog.ShowDialog(this) == DialogResult.OK)
                {
                    File.WriteAllText(saveDialog.FileName, new CompleteSysinfoHTML().ToString());
                    DialogResult = DialogResult.OK;
                }
            }
        }
    }
}
