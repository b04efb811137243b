using System;
using System.Windows.Forms;
using System.Drawing;

namespace meldanix.views.custom.controls.carecenter
{
    /// <summary>
    /// JaldalixLiteScrollPanel
    /// </summary>
    public partial class JaldalixLiteScrollPanel : UserControl
    {
        public JaldalixLiteScrollPanel()
        {
            InitializeComponent();
            // scrollPanel follows the full table size, which is wider than the column holding
            // doubleBufferedPanel1, so its right edge is clipped by that panel.
            scrollPanel.Size = tablePanel.Size;
            tablePanel.SizeChanged += new EventHandler(tablePanel_SizeChanged);
            smartScrollbar1.Minimum = 0;
            smartScrollbar1.SmallChange = 15;
            updateScrollbar();
            // AutoScrollPosition.Y reads as zero or negative once scrolled, so its magnitude is
            // the thumb value.
            smartScrollbar1.Value = Math.Abs(scrollPanel.AutoScrollPosition.Y);
        }

        void tablePanel_SizeChanged(object sender, EventArgs e)
        {
            scrollPanel.Size = tablePanel.Size;
        }

        /// <summary>
        /// Handles the Scroll event of the smartScrollbar1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void smartScrollbar1_Scroll( object sender, EventArgs e )
        {
            // The setter takes a positive offset, so the thumb value in pixels maps straight to
            // the scroll position. DoEvents lets the content repaint while the thumb is dragged.
            scrollPanel.AutoScrollPosition = new Point( 0, smartScrollbar1.Value );
            smartScrollbar1.Invalidate();
            Application.DoEvents();
        }

        public Control.ControlCollection Content
        {
            get { return contentPanel.Controls; }
        }

        /// <summary>
        /// Handles the SizeChanged event of the contentPanel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void contentPanel_SizeChanged( object sender, EventArgs e )
        {
            updateScrollbar();
            smartScrollbar1.Invalidate();
        }


        /// <summary>
        /// Handles the SizeChanged event of the smartScrollbar1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void smartScrollbar1_SizeChanged( object sender, EventArgs e )
        {
            updateScrollbar();
            smartScrollbar1.Invalidate();
        }

        /// <summary>
        /// Updates the scrollbar.
        /// </summary>
        private void updateScrollbar()
        {
            // Maximum is the content height in pixels. Integer division runs first: content 300,
            // bar height 94, viewport 100 gives 300/94 + 100 = 103. The bar hides when the content
            // is no taller than the bar itself.
            smartScrollbar1.Maximum = contentPanel.DisplayRectangle.Height;
            smartScrollbar1.LargeChange = smartScrollbar1.Maximum / smartScrollbar1.Height + scrollPanel.ClientRectangle.Height;
            if ( smartScrollbar1.Maximum <= smartScrollbar1.Height )
            {
                smartScrollbar1.Visible = false;
            }
            else
            {
                smartScrollbar1.Visible = true;
            }
        }
    }
}
