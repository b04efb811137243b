/*
 * Presents an image-backed link button in which a docked link label carries the text, tooltip and
 * colour while the control's own background switches between two images. Hovering over or focusing
 * the label shows the active image, and leaving it shows the inactive one. Label clicks surface as
 * this control's Click. All of this is gated by the label's PrettyEnabled state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using meldanix.views.custom.controls;

namespace meldanix.views.panels
{
    public partial class ImageHoverButtonControl : UserControl, IPrettyEnable
    {
        private Image activeImage;
        private Image inactiveImage;

        public override string Text
        {
            get
            {
                return smartLinkLabel.Text;
            }
            set
            {
                smartLinkLabel.Text = value;
            }
        }

        public string ToolTipText
        {
            get
            {
                return smartLinkLabel.ToolTipText;
            }
            set
            {
                smartLinkLabel.ToolTipText = value;
            }
        }

        public Color LinkColor
        {
            get
            {
                return smartLinkLabel.SmartColor;
            }
            set
            {
                smartLinkLabel.SmartColor = value;
            }
        }

        public ImageHoverButtonControl(Image activeImage, Image inactiveImage)
        {
            InitializeComponent();
            this.activeImage = activeImage;
            this.inactiveImage = inactiveImage;
            this.BackgroundImage = inactiveImage;
            // None draws the image at its natural size from the top-left corner rather than tiling
            // or stretching it.
            this.BackgroundImageLayout = ImageLayout.None;

            smartLinkLabel.MouseEnter += new EventHandler(OnMouseEnter);
            smartLinkLabel.MouseLeave += new EventHandler(OnMouseLeave);
            smartLinkLabel.Enter += new EventHandler(OnEnter);
            smartLinkLabel.Leave += new EventHandler(OnLeave);
            smartLinkLabel.Click += new EventHandler(OnClick);
            // The 50-pixel left padding shifts the label text right so it stays clear of the
            // leftmost part of the background image.
            smartLinkLabel.Padding = new Padding(50, 0, 0, 0);
        }

        private void OnMouseEnter(object sender, EventArgs e)
        {
            if (PrettyEnabled)
                this.BackgroundImage = activeImage;
        }

        private void OnMouseLeave(object sender, EventArgs e)
        {
            if (PrettyEnabled)
                this.BackgroundImage = inactiveImage;
        }

        private void OnEnter(object sender, EventArgs e)
        {
            if (PrettyEnabled)
                this.BackgroundImage = activeImage;
        }

        private void OnLeave(object sender, EventArgs e)
        {
            if (PrettyEnabled)
                this.BackgroundImage = inactiveImage;
        }

        private void OnClick(object sender, EventArgs e)
        {
            if (PrettyEnabled)
            {
                // base.OnClick raises this control's own Click event, so subscribers see a label
                // click as a button click; while PrettyEnabled is false the click is dropped.
                base.OnClick(e);
            }
        }

        /// <summary>
        /// Unlike the hover and focus handlers, this ignores PrettyEnabled and always swaps the
        /// image.
        /// </summary>
        public void ShowActiveImage()
        {
            this.BackgroundImage = activeImage;
        }
        public void ShowInactiveImage()
        {
            this.BackgroundImage = inactiveImage;
        }

        public bool PrettyEnabled 
        {
            get
            {
                return smartLinkLabel.PrettyEnabled;
            }
            set
            {
                // Acts only on a real change. Disabling restores the inactive image, while
                // enabling leaves the current image until the next hover or focus.
                if (smartLinkLabel.PrettyEnabled != value)
                {
                    smartLinkLabel.PrettyEnabled = value;
                    if (!value)
                        this.BackgroundImage = this.inactiveImage;
                }
            }
        }
    }
}
