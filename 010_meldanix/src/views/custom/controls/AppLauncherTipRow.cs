/*
 * A one-row tip line that pairs an icon with a hover-underlined link label; clicking the label
 * runs the external launcher executable with the label's Tag string as its argument text. Two
 * constructors fill the same layout: one takes an asapi.Tip (shown text from text(), Tag from
 * extended_text()), the other takes two plain strings. Tag is the only state the click handler
 * reads, so what a constructor puts there decides what the launcher receives.
 */
using System;
using System.Windows.Forms;

using meldanix.controllers.actions.utility;
using meldanix.models.properties;
using meldanix.views.custom.utilities;

namespace meldanix.views.custom.controls
{
    public class AppLauncherTipRow : DoubleBufferedTableLayoutPanel
    {
        /// <summary>
        /// Kept only by the Tip constructor; the string constructor leaves it null.
        /// </summary>
        private asapi.Tip tip;

        private SmartLinkLabel linkLabel;

        public AppLauncherTipRow(asapi.Tip tip)
        {
            this.tip = tip;
            
            // AutoSize with GrowAndShrink lets the panel fit its single row, so it shrinks as well
            // as grows when the label's height changes.
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
			this.Dock = DockStyle.Fill;
            this.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            
            this.RowCount = 1;
            this.ColumnCount = 2;
            
            // The label sits in column 1 and is anchored to both sides, so its width follows the
            // column, while the picture in column 0 is docked to fill its cell.
            this.linkLabel = new SmartLinkLabel();
            this.linkLabel.AutoSizeVertical = true;
            this.linkLabel.Dock = DockStyle.None;
            this.linkLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.linkLabel.LinkColor = AppSetting.COLOR_CPANEL_BODY_LINKCOLOR.ColorValue;
			this.linkLabel.ForeColor = AppSetting.COLOR_CPANEL_BODY_FORECOLOR.ColorValue;
            this.linkLabel.PostResizeParentLayout = true;

            this.linkLabel.SmartLinkLabelBehavior = SmartLinkLabelBehavior.HoverUnderline;
            this.linkLabel.Text = tip.text();
            this.linkLabel.Tag = tip.extended_text();
            this.linkLabel.Click += new EventHandler(OnLinkClicked);
            
            DynamicPictureBox picture = new DynamicPictureBox();
			picture.Image = ImageManagerBase<System.Drawing.Image, ImageManagerFactory>.GetImage16("na");
			picture.Dock = DockStyle.Fill;

            this.Controls.Add(picture, 0, 0);
            this.Controls.Add(linkLabel, 1, 0);
        }

        public AppLauncherTipRow(string tipText, string tipExtendedText)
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
            this.linkLabel.SmartLinkLabelBehavior = SmartLinkLabelBehavior.HoverUnderline;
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
            // Tag as string yields null if Tag holds anything other than a string; with either
            // constructor it holds the extended text.
            controllers.MainController.Instance.ActionManager.Execute( new RunExternalToolAction("applauncher.exe", ctl.Tag as string));
		}
	}
}
