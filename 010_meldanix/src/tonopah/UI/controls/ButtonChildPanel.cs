/*
 * A collapsible section: a full-width button sits above a content panel, and each click shows or
 * hides the panel. The button's background image switches between the open and closed images whose
 * names are stored by SetButtonBackgroundImages. Hovering shows the hover image, and all images
 * are fetched by name from ImageManagerFactory.
 */
using System;
using System.Windows.Forms;
using meldanix.views.custom.controls;
using meldanix.models.properties;

namespace meldanix.tonopah.UI.controls
{
    public partial class ButtonChildPanel : UserControl
    {
        public delegate void ResizeLayout(object source, EventArgs args);
        private string imageNameOpen;
        private string imageNameClose;
        private string imageNameHover;
        public ButtonChildPanel()
        {
            InitializeComponent();
            this.btnTogglePanel.Click += new EventHandler(btnTogglePanel_Click);
            this.btnTogglePanel.MouseHover += new EventHandler(btnTogglePanel_MouseHover);
        }

        public void Expand(bool bExpand)
        {
            // The panel's visibility is set first and then read back, so the chosen image always
            // matches the new state. An empty or null name leaves the current image in place.
            this.panelCurve.Visible = bExpand;

            if (!this.panelCurve.Visible)
            {
                if (!String.IsNullOrEmpty(this.imageNameClose))
                {
                    this.btnTogglePanel.BackgroundImage = ImageManagerFactory.GetImage(this.imageNameClose);
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(this.imageNameOpen))
                {
                    this.btnTogglePanel.BackgroundImage = ImageManagerFactory.GetImage(this.imageNameOpen);
                }
            }
        }

        private void btnTogglePanel_Click(object sender, EventArgs e)
        {
            // Flips the current state: a visible panel leads to Expand(false).
            this.Expand(!this.panelCurve.Visible);
        }

        public void SetButtonBackgroundImages(string open, string close, string hover)
        {
            this.imageNameOpen = open;
            this.imageNameClose = close;
            this.imageNameHover = hover;

            // Only the closed image is applied here, with Zoom layout. The open and hover names
            // wait until a click, an Expand call or a hover uses them.
            if (!String.IsNullOrEmpty(this.imageNameClose))
            {
                this.btnTogglePanel.BackgroundImage = ImageManagerFactory.GetImage(this.imageNameClose);
                this.btnTogglePanel.BackgroundImageLayout = ImageLayout.Zoom;
            }
        }

        /// <summary>
        /// Gives callers the content panel so they can place their own controls in it.
        /// </summary>
        public DoubleBufferedPanel Panel
        {
            get { return this.panelCurve; }
        }

        public SmartButton Button
        {
            get { return this.btnTogglePanel; }
        }
        private void btnTogglePanel_MouseHover(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.imageNameHover))
            {
                this.btnTogglePanel.BackgroundImage = ImageManagerFactory.GetImage(this.imageNameHover);
            }
        }
    }
}
