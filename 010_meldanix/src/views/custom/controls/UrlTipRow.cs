using System;
using System.Text;
using System.Windows.Forms;

using meldanix.models.properties;
using meldanix.models.script;
using meldanix.controllers.actions.pagenav;
using meldanix.views.custom.utilities;
using System.Diagnostics;

namespace meldanix.views.custom.controls
{
    public class UrlTipRow : DoubleBufferedTableLayoutPanel
    {
        private SmartLinkLabel linkLabel;
        private asapi.Device device;

        public UrlTipRow(string tipText, string tipExtendedText, asapi.Device device)
        {
            this.device = device;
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
			this.linkLabel.Tag = tipExtendedText;
            this.linkLabel.Click += new EventHandler(OnLinkClicked);

            DynamicPictureBox picture = new DynamicPictureBox();
			picture.Image = ImageManagerBase<System.Drawing.Image, ImageManagerFactory>.GetImage16("na");
			picture.Dock = DockStyle.Fill;

            Controls.Add(picture, 0, 0);
            Controls.Add(this.linkLabel, 1, 0);
        }

        private void OnLinkClicked(object source, EventArgs args)
        {
            Control ctl = (Control)source;

            string cmd = ctl.Tag as string;
			if(cmd.StartsWith("script://"))
			{
				cmd = cmd.Replace("script://", "");

				asapi.Script inScript = new asapi.Script();
				// set the path to scripts
				inScript.loadFromFile("scripts\\" + cmd);

				asapi.Script customScript = new asapi.Script();
				// The new script gets the passes but starts with no test specs; only matching
				// specs are appended below.
				customScript.setPasses(inScript.passes());
			
				// An empty description falls back to the device name; otherwise the description is
				// used as a localization key.
				if(inScript.description() == "")
					customScript.setDescription(device.name());
				else
					customScript.setDescription(MeldanixLocalization.GetString(inScript.description()));

				for(uint i = 0; i < inScript.testRunSpecCount(); i++)
				{
					// check if the test is meant for this device
					if(device != null && inScript.testRunSpecAtIndex(i).device().hwLocator() == device.hwLocator())
						customScript.append(inScript.testRunSpecAtIndex(i));
				}
				controllers.MainController.Instance.ActionManager.Execute(new ShowScriptRunningPage(new UIScriptContainer(customScript, device)));
			}
			else
			{
				// external browser -- assuming Process.Start takes care for us for anyother
				// setup assocations, say to launch live-update app
	        	Process.Start(cmd);
			}
        }
    }
}
