/*
 * Fills the three-column, two-row itemsTablePanel with five ImageAndLinksControl sections created
 * by type: Reports, TestHardware and HardDrive go on the top row, and Help and AdditionalTools go
 * on the bottom row. The list is built first, then each control is docked to fill its cell and
 * placed at a fixed column and row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace meldanix.views.pages.diagnosticsandtools
{
    /// <summary>
    /// All code for the custom DiagnosticsAndToolsPage (which is a UserControl) can be found in the
    /// DiagnosticsAndToolsPage.cs file within this folder.  
    /// </summary>
    public partial class DiagnosticsAndToolsPage : UserControl
    {
        /// <summary>
        /// Holds the five sections in creation order. The layout code reads them by index 0 to 4,
        /// so this order decides each one's cell.
        /// </summary>
        private List<ImageAndLinksControl> imageAndLinksControls;        
        /// <summary>
        /// Constructor
        /// </summary>
        public DiagnosticsAndToolsPage()
        {
            InitializeComponent();
            AddImageAndLinkControls();
        }

        private void AddImageAndLinkControls()
        {
            imageAndLinksControls = new List<ImageAndLinksControl>();
            imageAndLinksControls.Add(ImageAndLinksControl.GetImageAndLinkControlOfType(ImageAndLinksControl.Type.Reports));
            imageAndLinksControls.Add(ImageAndLinksControl.GetImageAndLinkControlOfType(ImageAndLinksControl.Type.TestHardware));
            imageAndLinksControls.Add(ImageAndLinksControl.GetImageAndLinkControlOfType(ImageAndLinksControl.Type.HardDrive));
            imageAndLinksControls.Add(ImageAndLinksControl.GetImageAndLinkControlOfType(ImageAndLinksControl.Type.Help));
            imageAndLinksControls.Add(ImageAndLinksControl.GetImageAndLinkControlOfType(ImageAndLinksControl.Type.AdditionalTools));

            // Adding a control to itemsTablePanel later moves it out of the page's own Controls,
            // since a WinForms control has one parent.
            foreach (ImageAndLinksControl i in imageAndLinksControls)
            {
                i.Dock = DockStyle.Fill;
                Controls.Add(i);
            }

            #region code added to fix STO- 1934 (Due to the missing "ReportsControl" the screen was not shown properly
            // j is the row and k the column. k++ uses the current column and then advances it,
            // giving cells (0,0), (1,0), (2,0), then after the reset (0,1) and (1,1), which leaves
            // the last bottom cell empty.
            int j, k;
            j = k = 0;

            {
                {
                    Control c;

                    c = imageAndLinksControls[0];
                    // Padding is left, top, right, bottom: top-row sections get 20 pixels above
                    // them, bottom-row sections only 3.
                    c.Padding = new Padding(10, 20, 3, 3);
                    itemsTablePanel.Controls.Add(c, k++, j);

                    c = imageAndLinksControls[1];

                    c.Padding = new Padding(10, 20, 3, 3);

                    itemsTablePanel.Controls.Add(c, k++, j);

                    c = imageAndLinksControls[2];

                    c.Padding = new Padding(10, 20, 3, 3);
                    itemsTablePanel.Controls.Add(c, k++, j);

                    k = 0;
                    j = 1;

                    c = imageAndLinksControls[3];

                    c.Padding = new Padding(10, 3, 3, 3);
                    itemsTablePanel.Controls.Add(c, k++, j);

                    c = imageAndLinksControls[4];

                    c.Padding = new Padding(10, 3, 3, 3);

                    itemsTablePanel.Controls.Add(c, k++, j);
                }
            }            
            #endregion
        }
    }
}
