/*
 * A one-row tip line of plain text that can't be clicked: a small icon in column 0 and a
 * SmartLabel in column 1, both placed by the constructor. One constructor reads the text from an
 * asapi.Tip and the other takes it as a string. The layout is otherwise the same, and no click
 * handler is attached, so the row only displays its text.
 */
using System.Windows.Forms;

using meldanix.controllers.actions.utility;
using meldanix.models.properties;
using meldanix.views.custom.utilities;

namespace meldanix.views.custom.controls
{
    public class GenericTipRow : DoubleBufferedTableLayoutPanel
    {
        /// <summary>
        /// Set only by the Tip constructor; nothing in this class reads it after that.
        /// </summary>
        private asapi.Tip tip;

        private SmartLabel tipLabel;

        public GenericTipRow(asapi.Tip tip)
        {
            this.tip = tip;

            this.AutoSize = true;

            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            
            this.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
			this.Dock = DockStyle.Fill;
            this.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.RowCount = 1;
            this.ColumnCount = 2;
            
            // Unlike the link rows, this label gets only a fore colour from the settings and no
            // link colour or behaviour, since nothing here reacts to clicks.
            this.tipLabel = new SmartLabel();
            this.tipLabel.Text = tip.text();
            this.tipLabel.AutoSizeVertical = true;
            this.tipLabel.Dock = DockStyle.None;
            this.tipLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.tipLabel.ForeColor = AppSetting.COLOR_CPANEL_BODY_FORECOLOR.ColorValue;
            this.tipLabel.PostResizeParentLayout = true;

            // Controls.Add with explicit cells puts the icon at column 0, row 0 and the label at
            // column 1, row 0, matching the two columns declared above.
            DynamicPictureBox picture = new DynamicPictureBox();
			picture.Image = ImageManagerBase<System.Drawing.Image, ImageManagerFactory>.GetImage16("na");
			picture.Dock = DockStyle.Fill;

            this.Controls.Add(picture, 0, 0);
            this.Controls.Add(this.tipLabel, 1, 0);
        }

        public GenericTipRow(string tipText)
        {
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
			this.Dock = DockStyle.Fill;
            this.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.RowCount = 1;
            this.ColumnCount = 2;

            this.tipLabel = new SmartLabel();
            this.tipLabel.Text = tipText;
            this.tipLabel.AutoSizeVertical = true;
            this.tipLabel.Dock = DockStyle.None;
            this.tipLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.tipLabel.ForeColor = AppSetting.COLOR_CPANEL_BODY_FORECOLOR.ColorValue;
            this.tipLabel.PostResizeParentLayout = true;

            DynamicPictureBox picture = new DynamicPictureBox();
			picture.Image = ImageManagerBase<System.Drawing.Image, ImageManagerFactory>.GetImage16("na");
			picture.Dock = DockStyle.Fill;

            this.Controls.Add(picture, 0, 0);
            this.Controls.Add(this.tipLabel, 1, 0);
        }
    }
}
