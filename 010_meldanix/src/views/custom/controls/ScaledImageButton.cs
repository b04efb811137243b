/*
 * Button that paints its picture stretched to fill the button, minus a 3-pixel margin on each
 * side, on top of the normal button face. The picture must be set through ScaledImage. Painting
 * throws if the inherited Image property is set, so the base class never draws its own image.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace meldanix.views.custom.controls
{
	public class ScaledImageButton : Button
	{
        [System.ComponentModel.Description("The Image to use for the button. Note: Do not set the Image property")]
        public Image ScaledImage { get { return scaledImage; } set { scaledImage = value; } }

        public Image scaledImage;

        private System.ComponentModel.IContainer components;

        public ScaledImageButton() : base()
        {
            InitializeComponent();
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            // Checked on every paint, so setting Image fails at the next repaint rather than at
            // assignment.
            if (this.Image != null)
            {
                throw new ApplicationException("The Image property cannot be used on the ScaledImageButoon. Use ScaledImage instead");
            }

            base.OnPaint(pe);

            if (this.ScaledImage != null)
            {
                // For a 100 by 40 button the image lands at (3, 3) sized 94 by 34, whatever its
                // own aspect ratio.
                pe.Graphics.DrawImage(this.ScaledImage, 3, 3, this.Bounds.Width - 6, this.Bounds.Height - 6);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

    }
}
