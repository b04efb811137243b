using System.Drawing;
using System.Windows.Forms;
using meldanix.models.properties;

namespace meldanix.views.custom.controls
{
    /// <summary>
    /// Shown on a device page in place of the device list when the category holds no devices: a
    /// warning icon and the "no devices" text.
    /// </summary>
    public class EmptyDeviceWarningDoubleBufferedFlowLayoutPanel : DoubleBufferedFlowLayoutPanel
    {
        public EmptyDeviceWarningDoubleBufferedFlowLayoutPanel()
        {
            AutoSize = true;
            Controls.Add(new PictureBox { Image = ImageManager.GetImage24("warning"), SizeMode = PictureBoxSizeMode.AutoSize });
            Controls.Add(new SmartLabel { AutoSize = true, Anchor = AnchorStyles.Left,
                Text = MeldanixLocalization.GetString("AbstractTestConfirmationPage.noDevices") });
        }
    }
}
