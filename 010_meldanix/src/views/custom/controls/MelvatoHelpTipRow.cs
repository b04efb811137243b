/*
 * A one-row help tip with a help icon in column 0 and a hover-underlined link label in column 1.
 * Unlike the string-based tip rows, the label's Tag holds an asapi.Test object, and clicking the
 * label executes an action that opens a help window for that test. Both constructors take the
 * test. They differ only in whether the shown text comes from an asapi.Tip or a plain string.
 */
using System;
using System.Windows.Forms;

using meldanix.controllers.actions.utility;
using meldanix.models.properties;
using meldanix.views.custom.utilities;

namespace meldanix.views.custom.controls
{
    public class MelvatoHelpTipRow : DoubleBufferedTableLayoutPanel
    {
        /// <summary>
        /// Stored only by the Tip constructor; the string constructor leaves it null.
        /// </summary>
        private asapi.Tip tip;

        private SmartLinkLabel linkLabel;

        public MelvatoHelpTipRow(asapi.Tip tip, asapi.Test test)
        {
            this.tip = tip;
            
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
			this.Dock = DockStyle.Fill;
            this.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            
            this.RowCount = 1;
            this.ColumnCount = 2;
            
            this.linkLabel = new SmartLinkLabel();
            this.linkLabel.Text = tip.text();
            this.linkLabel.AutoSizeVertical = true;
            this.linkLabel.Dock = DockStyle.None;
            this.linkLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.linkLabel.LinkColor = AppSetting.COLOR_CPANEL_BODY_LINKCOLOR.ColorValue;
            this.linkLabel.ForeColor = AppSetting.COLOR_CPANEL_BODY_FORECOLOR.ColorValue;
            this.linkLabel.PostResizeParentLayout = true;

            this.linkLabel.SmartLinkLabelBehavior = SmartLinkLabelBehavior.HoverUnderline;
            // The test object itself is kept in Tag, so the click handler needs no field of its
            // own to find it.
            this.linkLabel.Tag = test;
            this.linkLabel.Click += new EventHandler(OnLinkClicked);
            
            DynamicPictureBox picture = new DynamicPictureBox();
			// The "help" image key sets this row apart from the other tip rows, which use "na".
			picture.Image = ImageManagerBase<System.Drawing.Image, ImageManagerFactory>.GetImage16("help");
			picture.Dock = DockStyle.Fill;

            this.Controls.Add(picture, 0, 0);
            this.Controls.Add(linkLabel, 1, 0);
        }

        public MelvatoHelpTipRow(string tipText, asapi.Test test)
        {
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
			this.Dock = DockStyle.Fill;
            this.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            
			// AutoSize is set after the other layout properties here. The resulting layout matches
			// the Tip constructor, since all of them are set before any control is added.
			this.AutoSize = true;
            this.RowCount = 1;
            this.ColumnCount = 2;

            this.linkLabel = new SmartLinkLabel();
			this.linkLabel.Text = tipText;
            this.linkLabel.AutoSizeVertical = true;
            this.linkLabel.Dock = DockStyle.None;
            this.linkLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.linkLabel.LinkColor = AppSetting.COLOR_CPANEL_BODY_LINKCOLOR.ColorValue;
            this.linkLabel.ForeColor = AppSetting.COLOR_CPANEL_BODY_FORECOLOR.ColorValue;
            this.linkLabel.PostResizeParentLayout = true;

			this.linkLabel.SmartLinkLabelBehavior = SmartLinkLabelBehavior.HoverUnderline;
            this.linkLabel.Tag = test;
			this.linkLabel.Click += new EventHandler(OnLinkClicked);
			
			DynamicPictureBox picture = new DynamicPictureBox();
			picture.Image = ImageManagerBase<System.Drawing.Image, ImageManagerFactory>.GetImage16("help");
			picture.Dock = DockStyle.Fill;

			Controls.Add(picture, 0, 0);
            Controls.Add(this.linkLabel, 1, 0);
        }

        private void OnLinkClicked(object source, EventArgs args)
        {
            Control ctl = (Control)source;
            
        	 // Tag as asapi.Test gives null if Tag holds any other type, and the result is passed
        	 // to ShowHelpWindow as it is.
        	 controllers.MainController.Instance.ActionManager.Execute(new ShowHelpWindow(ctl.Tag as asapi.Test));
        }
    }
}
