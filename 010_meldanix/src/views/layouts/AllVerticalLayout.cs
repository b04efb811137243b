/*
 * Stacks four slots (header, link, page, footer) in the single-column table built by
 * InitializeComponent, with default row heights of 35, 50, fill and 35 pixels. The constructor
 * sets the background colour and may resize the first and last rows from AppSetting values. The
 * four *PanelControl properties each swap the one user control hosted in a slot. The two
 * visibility properties collapse or restore the link and footer rows. These changes act on the
 * same RowStyles objects, so a height set in the constructor persists when a row is hidden and
 * shown again.
 */
using System.Windows.Forms;
using System.Drawing;
using meldanix.views.layouts;
using meldanix.models.properties;
using meldanix.views.custom.controls;

namespace meldanix.views.layouts
{
    public partial class AllVerticalLayout : UserControl, ILayout
    {
        /// <summary>
        /// Last value given to FooterVisibility; until first assigned it holds the enum's default
        /// and is not tied to footerPanel.Visible.
        /// </summary>
        private PanelVisibility _footer;

        public AllVerticalLayout()
        {
            InitializeComponent();
            // Transparent unless the page style below picks black.
            this.BackColor = Color.Transparent;

            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() 
                    == PageStyle.system_tools_hdd)
            {
                this.BackColor = Color.Black;
            }

            this.BackgroundImageLayout = ImageLayout.Stretch;

            // Replaces the 35-pixel header row with a 140-pixel one; indexing RowStyles[0] relies
            // on InitializeComponent having already added the styles.
            if (AppSetting.LAYOUT_ADD_FIRST_ROWSTYLE.BoolValue)
            {
                RowStyle temp = new RowStyle();
                temp.Height = 140f;
                temp.SizeType = SizeType.Absolute;
                doubleBufferedTableLayoutPanel1.RowStyles[0] = temp;
            }

            // Footer row becomes 40 pixels; FooterVisibility later changes only this style's
            // SizeType, so the 40 comes back when the footer is shown.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>()
                    == PageStyle.system_tools_ots_tonopah)
            {
                RowStyle temp = new RowStyle();
                temp.Height = 40f;
                temp.SizeType = SizeType.Absolute;
                doubleBufferedTableLayoutPanel1.RowStyles[3] = temp;
            }
        }

        public System.Windows.Forms.UserControl HeaderPanelControl
        {
            get
            {
                // Null when the slot is empty, holds more than one child, or its single child is
                // not a UserControl.
                if (headerPanel.Controls.Count == 1)
                {
                    return headerPanel.Controls[0] as System.Windows.Forms.UserControl;
                }

                return null;
            }
            set
            {
                // Clear removes the previous control without disposing it, so the caller still
                // owns it.
                headerPanel.SuspendLayout();
                headerPanel.Controls.Clear();
                if (value != null)
                {
                    headerPanel.Controls.Add(value);
                    value.Dock = DockStyle.Fill;
                }
                headerPanel.ResumeLayout();
            }
        }

        public System.Windows.Forms.UserControl PagePanelControl
        {
            get
            {
                if (pagePanel.Controls.Count == 1)
                {
                    return pagePanel.Controls[0] as System.Windows.Forms.UserControl;
                }

                return null;
            }
            set
            {
                pagePanel.SuspendLayout();
                pagePanel.Controls.Clear();
                if (value != null)
                {
                    pagePanel.Controls.Add(value);
                    value.Dock = DockStyle.Fill;
                    value.Margin = new Padding(0);

                    // Pairs with the 140-pixel header setting: the hosted page gets 5 pixels of
                    // side padding and 9 at the bottom.
                    if (AppSetting.LAYOUT_ADD_FIRST_ROWSTYLE.BoolValue)
                    {
                        value.Padding = new Padding(5, 0, 5, 9);
                    }
                }
                pagePanel.ResumeLayout();
            }
        }
        public System.Windows.Forms.UserControl LinkPanelControl
        {
            get
            {
                if (linkPanel.Controls.Count == 1)
                {
                    return linkPanel.Controls[0] as System.Windows.Forms.UserControl;
                }

                return null;
            }
            set
            {
                linkPanel.SuspendLayout();
                linkPanel.Controls.Clear();
                if (value != null)
                {
                    linkPanel.Controls.Add(value);
                    value.Dock = DockStyle.Fill;
                    value.Margin = new Padding(0);
                }
                linkPanel.ResumeLayout();
            }
        }
        public System.Windows.Forms.UserControl FooterPanelControl
        {
            get
            {
                if (footerPanel.Controls.Count == 1)
                {
                    return footerPanel.Controls[0] as System.Windows.Forms.UserControl;
                }

                return null;
            }
            set
            {
                footerPanel.SuspendLayout();
                footerPanel.Controls.Clear();
                if (value != null)
                {
                    footerPanel.Controls.Add(value);
                    value.Dock = DockStyle.Fill;
                }
                footerPanel.ResumeLayout();
            }
        }
        public PanelVisibility FooterVisibility
        {
            get
            {
                return _footer;
            }
            set
            {
                _footer = value;
                // Only VISIBLE shows the panel; any other value hides it.
                footerPanel.Visible = _footer == PanelVisibility.VISIBLE;

                // AutoSize lets the empty row shrink to nothing; Absolute brings back the stored
                // height, 35 or 40.
                if (_footer == PanelVisibility.HIDDEN)
                {
                    doubleBufferedTableLayoutPanel1.RowStyles[3].SizeType = SizeType.AutoSize;
                }
                else
                {
                    doubleBufferedTableLayoutPanel1.RowStyles[3].SizeType = SizeType.Absolute;
                }
            }
        }
        public PanelVisibility LinkPanelVisibility
        {
            get
            {
                // Visibility is read back from the row height rather than stored, so any positive
                // height counts as VISIBLE.
                if (doubleBufferedTableLayoutPanel1.RowStyles[1].Height > 0f)
                {
                    return PanelVisibility.VISIBLE;
                }

                return PanelVisibility.HIDDEN;
            }
            set
            {
                if (value == PanelVisibility.HIDDEN)
                {
                    doubleBufferedTableLayoutPanel1.RowStyles[1].Height = 0;

                    // Only controls present now are hidden; one assigned later through
                    // LinkPanelControl keeps its own Visible value.
                    foreach (Control cur in linkPanel.Controls)
                    {
                        cur.Visible = false;
                    }
                }
                else
                {
                    // Always restores 50 pixels, whatever height the row had before it was hidden.
                    doubleBufferedTableLayoutPanel1.RowStyles[1].Height = 50;
                    
                    foreach (Control cur in linkPanel.Controls)
                    {
                        cur.Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Explicit ILayout member forwarding to the control's own BackgroundImage, which the
        /// constructor set to stretch.
        /// </summary>
        Image ILayout.BackgroundImage
        {
            get
            {
                return this.BackgroundImage;
            }
            set
            {
                this.BackgroundImage = value;
            }
        }
    }
}
