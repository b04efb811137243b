/*
 * A one-row tip line whose link label, when clicked, logs a debug message and then executes an
 * action that shows operating-system help, passing it the string held in the label's Tag. The two
 * constructors place the strings differently. The Tip constructor shows extended_text() and stores
 * text() in Tag, while the string constructor shows tipText and stores tipExtendedText in Tag.
 * Which string reaches the help action therefore depends on how the row was built. One lazily
 * created log4net logger is shared by all instances.
 */
using System;
using System.Windows.Forms;

                                 
using log4net;
using meldanix.controllers.actions.utility;
using meldanix.models.properties;
using meldanix.views.custom.utilities;

namespace meldanix.views.custom.controls
{
    public class HelpAndSupportTipRow : DoubleBufferedTableLayoutPanel
    {
        /// <summary>
        /// Backing field for LOG; it stays null until the first log call and is then cached in this
        /// static field.
        /// </summary>
        private static ILog __log = null;
        /// <summary>
        /// Creates the logger on first access, named after this class's type, and returns the
        /// cached one on later calls.
        /// </summary>
        private static ILog LOG
        {
            get{
                if (__log == null) {
                    __log = log4net.LogManager.GetLogger(typeof(HelpAndSupportTipRow));
                }
                return __log;
            }
        }

        
        private asapi.Tip tip;

        private SmartLinkLabel linkLabel;

        public HelpAndSupportTipRow(asapi.Tip tip)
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
            // Here the short text goes to Tag and the extended text is displayed, the reverse of
            // what the string constructor below does.
            this.linkLabel.Tag = tip.text();
            this.linkLabel.Text = tip.extended_text();
            this.linkLabel.AutoSizeVertical = true;
            this.linkLabel.Dock = DockStyle.None;
            this.linkLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.linkLabel.LinkColor = AppSetting.COLOR_CPANEL_BODY_LINKCOLOR.ColorValue;
            this.linkLabel.ForeColor = AppSetting.COLOR_CPANEL_BODY_FORECOLOR.ColorValue;
            this.linkLabel.PostResizeParentLayout = true;

            this.linkLabel.SmartLinkLabelBehavior = SmartLinkLabelBehavior.HoverUnderline;
            this.linkLabel.Click += new EventHandler(OnLinkClicked);

            DynamicPictureBox picture = new DynamicPictureBox();
			picture.Image = ImageManagerBase<System.Drawing.Image, ImageManagerFactory>.GetImage16("na");
			picture.Dock = DockStyle.Fill;

            this.Controls.Add(picture, 0, 0);
            this.Controls.Add(linkLabel, 1, 0);
        }

        public HelpAndSupportTipRow(string tipText, string tipExtendedText)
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

            LOG.Debug("HelpAndSupportTipRow_OnLincClicked");

            // This is null when Tag is not a string; either way the value is passed to
            // ShowWindowsOSHelp unchanged.
            string optionsStr = ctl.Tag as string;
            controllers.MainController.Instance.ActionManager.Execute(new ShowWindowsOSHelp(optionsStr));
        }
    }
}
