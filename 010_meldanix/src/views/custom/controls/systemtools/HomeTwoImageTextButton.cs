/*
 * A wider home-screen tile that lays out an icon, a caption and a status label across three
 * auto-sized columns of one row. Clicks on the control, the panel or any of the three children
 * funnel into InternalMouseClick and out through MouseClick_Common. The constructor applies a
 * theme-dependent caption colour and, at netbook resolution, shrinks the icon, and the LeftImage
 * setter picks the matching 16 or 48 pixel image. UpdateRightLabel switches the status label
 * between a numeric count and a checkmark image.
 */
using meldanix.controllers;
using meldanix.interfaces;
using meldanix.models.properties;
using meldanix.views.custom.utilities;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace meldanix.views.custom.controls.systemtools
{
    public class HomeTwoImageTextButton : UserControl
    {
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(HomeTwoImageTextButton));

        private IContainer components;
        private DoubleBufferedTableLayoutPanel imagesPanel;
        private PictureBox leftImage;
        private SmartLabel centerText;
        private SmartLabel rightLabel;

        public HomeTwoImageTextButton()
        {
            InitializeComponent();
            centerText.SmartFont = new SmartFont(SmartFontSize.Normal);
            Cursor = Cursors.Hand;

            // Any exception from the settings lookup or the controller singleton is logged and
            // swallowed. The control then keeps its designer defaults: a 48x48 icon and empty
            // colours.
            try
            {
                rightLabel.SmartColor = Color.White;
                rightLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);

                if (AppSetting.PAGE_THEME.EnumValue<Theme>() == Theme.Dark)
                {
                    centerText.SmartColor = Color.White;
                }
                else
                {
                    centerText.SmartColor = Color.Black;
                }
                
                // This must agree with the LeftImage setter, which loads 16-pixel images in the
                // same mode; the box uses Zoom, so a mismatch would scale the image to the wrong
                // box.
                if (MainController.Instance.CustomizationManager.IsRunningAtNetbookResolution)
                {
                    leftImage.Size = new Size(16, 16);
                }
            }
            catch (Exception e)
            {
                LOG.Info("Swallowed exception: " + e);
            }
        }

        public delegate void SharedMouseClick(object sender, MouseEventArgs e);

        public new event SharedMouseClick MouseClick_Common;


        /// <summary>
        /// Write-only. It takes an image name and resolves it at 16 or 48 pixels by resolution
        /// mode, matching the icon size chosen in the constructor.
        /// </summary>
        public string LeftImage
        {
            set
            {
                if (MainController.Instance.CustomizationManager.IsRunningAtNetbookResolution)
                {
                    leftImage.Image = ImageManager.GetImage16(value);
                }
                else
                {
                    leftImage.Image = ImageManager.GetImage48(value);
                }
            }
        }

        /// <summary>
        /// Typed as Label although the field is a SmartLabel, so callers see only the base label
        /// members.
        /// </summary>
        public Label RightLabel
        {
            get { return rightLabel; }
        }

        /// <summary>
        /// Resets image, size, AutoSize and text first so nothing from a previous call lingers.
        /// With issues = 3, the label shows "3" in Header_4 font with AutoSize on. With 0 or a
        /// negative count, AutoSize is turned off so the 16x16 size set above holds, and the
        /// checkmark image is shown instead.
        /// </summary>
        public void UpdateRightLabel(int issues)
        {
            rightLabel.Image = null;
            rightLabel.Size = new Size(16, 16);
            rightLabel.AutoSize = true;
            rightLabel.Text = "";

            if (issues > 0)
            {
                rightLabel.Text = issues.ToString();
                rightLabel.SmartFont = new SmartFont(SmartFontSize.Header_4);
                rightLabel.TextAlign = ContentAlignment.MiddleCenter;
            }
            else
            {
                rightLabel.AutoSize = false;
                rightLabel.Image = ImageManager.GetImage("systemtools\\checkmark");
            }
        }

        public SmartLabel CenterLabel
        {
            get { return centerText; }
        }

        /// <summary>
        /// All five click handlers route here; sender is whichever control was actually clicked.
        /// </summary>
        private void InternalMouseClick(object sender, MouseEventArgs e)
        {
            if (MouseClick_Common != null)
            {
                MouseClick_Common(sender, e);
            }
        }

        private void HomeTwoImageTextButton_MouseClick(object sender, MouseEventArgs e)
        {
            InternalMouseClick(sender, e);
        }

        private void imagesPanel_MouseClick(object sender, MouseEventArgs e)
        {
            InternalMouseClick(sender, e);
        }

        private void leftImage_MouseClick(object sender, MouseEventArgs e)
        {
            InternalMouseClick(sender, e);
        }

        private void centerText_MouseClick(object sender, MouseEventArgs e)
        {
            InternalMouseClick(sender, e);
        }

        private void rightLabel_MouseClick(object sender, MouseEventArgs e)
        {
            InternalMouseClick(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            imagesPanel = new DoubleBufferedTableLayoutPanel(components);
            leftImage = new PictureBox();
            centerText = new SmartLabel();
            rightLabel = new SmartLabel();
            imagesPanel.SuspendLayout();
            ((ISupportInitialize)leftImage).BeginInit();
            SuspendLayout();
            // 
            // imagesPanel
            // 
            imagesPanel.ColumnCount = 3;
            imagesPanel.ColumnStyles.Add(new ColumnStyle());
            imagesPanel.ColumnStyles.Add(new ColumnStyle());
            imagesPanel.ColumnStyles.Add(new ColumnStyle());
            imagesPanel.Controls.Add(leftImage, 0, 0);
            imagesPanel.Controls.Add(centerText, 1, 0);
            imagesPanel.Controls.Add(rightLabel, 2, 0);
            imagesPanel.Dock = DockStyle.Fill;
            imagesPanel.Location = new Point(0, 0);
            imagesPanel.Margin = new Padding(0);
            imagesPanel.Name = "imagesPanel";
            imagesPanel.RowCount = 1;
            imagesPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            imagesPanel.Size = new Size(240, 80);
            imagesPanel.TabIndex = 0;
            imagesPanel.MouseClick += new MouseEventHandler(imagesPanel_MouseClick);
            // 
            // leftImage
            // 
            leftImage.Anchor = AnchorStyles.Left;
            leftImage.Location = new Point(7, 3);
            leftImage.Margin = new Padding(7, 3, 0, 3);
            leftImage.Name = "leftImage";
            leftImage.Size = new Size(48, 48);
            leftImage.SizeMode = PictureBoxSizeMode.Zoom;
            leftImage.TabIndex = 0;
            leftImage.TabStop = false;
            leftImage.MouseClick += new MouseEventHandler(leftImage_MouseClick);
            // 
            // centerText
            // 
            centerText.Anchor = AnchorStyles.Left;
            centerText.ApplyDialogStyle = true;
            centerText.AutoSize = true;
            centerText.HighContrastAccessible = false;
            centerText.Location = new Point(62, 33);
            centerText.Margin = new Padding(7, 0, 0, 0);
            centerText.Name = "centerText";
            centerText.Size = new Size(64, 13);
            centerText.SmartColor = Color.Empty;
            centerText.TabIndex = 2;
            centerText.Text = "smartLabel1";
            centerText.UseMnemonic = false;
            centerText.MouseClick += new MouseEventHandler(centerText_MouseClick);
            // 
            // rightLabel
            // 
            rightLabel.Anchor = AnchorStyles.Right;
            rightLabel.ApplyDialogStyle = true;
            rightLabel.AutoSize = true;
            rightLabel.HighContrastAccessible = false;
            rightLabel.Location = new Point(233, 33);
            rightLabel.Margin = new Padding(0, 0, 7, 0);
            rightLabel.Name = "rightLabel";
            rightLabel.Size = new Size(0, 13);
            rightLabel.SmartColor = Color.Empty;
            rightLabel.TabIndex = 3;
            rightLabel.UseMnemonic = false;
            rightLabel.MouseClick += new MouseEventHandler(rightLabel_MouseClick);
            // 
            // HomeTwoImageTextButton
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackgroundImageLayout = ImageLayout.Stretch;
            Controls.Add(imagesPanel);
            Margin = new Padding(0);
            Name = "HomeTwoImageTextButton";
            Size = new Size(240, 80);
            MouseClick += new MouseEventHandler(HomeTwoImageTextButton_MouseClick);
            imagesPanel.ResumeLayout(false);
            imagesPanel.PerformLayout();
            ((ISupportInitialize)leftImage).EndInit();
            ResumeLayout(false);
        }
    }
}
