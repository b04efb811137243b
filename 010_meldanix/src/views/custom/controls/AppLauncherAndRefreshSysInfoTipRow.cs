/*
 * A one-row tip line with an icon in the left cell and a clickable link label in the right.
 * Clicking the label executes two actions through the main controller's action manager, in order:
 * one runs the external launcher executable with a command built from the clicked label, then one
 * enumerates the hardware again.
 */
using System;
using System.Windows.Forms;

using meldanix.controllers.actions.utility;
using meldanix.models.properties;
using meldanix.views.custom.utilities;

namespace meldanix.views.custom.controls
{
	public class AppLauncherAndRefreshSysInfoTipRow : DoubleBufferedTableLayoutPanel
	{
		private SmartLinkLabel linkLabel;
		
		public AppLauncherAndRefreshSysInfoTipRow(string tipText, string tipExtendedText)
		{
			this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
			this.Dock = DockStyle.Fill;
            this.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            
            RowCount = 1;
            ColumnCount = 2;

            this.linkLabel = new SmartLinkLabel();
			this.linkLabel.Text = tipText;
            this.linkLabel.AutoSizeVertical = true;
            this.linkLabel.Dock = DockStyle.None;
            this.linkLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.linkLabel.LinkColor = AppSetting.COLOR_CPANEL_BODY_LINKCOLOR.ColorValue;
            this.linkLabel.ForeColor = AppSetting.COLOR_CPANEL_BODY_FORECOLOR.ColorValue;
            this.linkLabel.PostResizeParentLayout = true;
            // The extended text is kept in Tag rather than shown. The click handler passes the
            // whole label to the launch-command helper.
            this.linkLabel.Tag = tipExtendedText;
            this.linkLabel.Click += new EventHandler(OnLinkClicked);

            DynamicPictureBox picture = new DynamicPictureBox();
			picture.Image = ImageManagerBase<System.Drawing.Image, ImageManagerFactory>.GetImage16("na");
			picture.Dock = DockStyle.Fill;

            // The icon goes in column 0 and the link label in column 1 of the single row set up
            // above.
            Controls.Add(picture, 0, 0);
            Controls.Add(this.linkLabel, 1, 0);
		}
		
        private void OnLinkClicked(object source, EventArgs args)
        {
            // The sender is the label whose Click event was wired in the constructor, so the cast
            // holds for that subscription.
            Control ctl = (Control)source;

            controllers.MainController.Instance.ActionManager.Execute( new RunExternalToolAction(
                                                                        "applauncher.exe",
                                                                         LaunchTypeHelper.BuildLaunchCommand(ctl))
                                                                      );
			bool applySoftFiltering = true;

			// The enumeration is requested after the launch request, with both flags true.
			controllers.MainController.Instance.ActionManager.Execute(new EnumerateHardwareAction(true, applySoftFiltering));
		}
	}
}
