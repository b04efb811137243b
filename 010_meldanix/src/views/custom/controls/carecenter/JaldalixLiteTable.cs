/*
 * Paints each occupied cell of the table as a filled shape inset by CellPadding, so neighbouring
 * cells show a gap. Corners are rounded only where a cell sits at one of the table's outer
 * corners. Rows alternate between two colours, and the last column fades horizontally into the
 * table's background colour. In high contrast mode cells are outlined and filled with the system
 * control brush instead.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using meldanix.helpers.Utilities;

namespace meldanix.views.custom.controls.carecenter {
    public class JaldalixLiteTable:DoubleBufferedTableLayoutPanel{
        public Color EvenRowColor = Color.FromArgb(220, 236, 253);
        public Color OddRowColor = Color.FromArgb(187, 220, 253);
        public int CornerRadius = 10;
        public int CellPadding = 3;

        public JaldalixLiteTable() {
            Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            AutoSize = true;
            
        }

        /// <summary>
        /// Cells with no control are left unpainted, but the base call at the end still runs for
        /// every cell.
        /// </summary>
        protected override void OnCellPaint( TableLayoutCellPaintEventArgs e ) {
            Control c = GetControlFromPosition( e.Column, e.Row );
            if ( c != null ) {
                Graphics g = e.Graphics;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                GraphicsPath path = new GraphicsPath();
                Rectangle r = e.CellBounds;
                // For example, a 100 by 30 cell with CellPadding 3 gives a 97 by 27 shape, leaving
                // 3 pixels free on its right and bottom.
                r.Height -= CellPadding;
                r.Width -= CellPadding;
                // In a one-column table every cell counts as both the first and the last column.
                bool column1 = ( e.Column == 0 );
                bool column2 = ( e.Column == ColumnCount - 1 );
                bool row1 = ( e.Row == 0 );
                bool row2 = ( e.Row == RowCount - 1 );
                //left side
                if ( column1 && row2 ) {
                    // CornerRadius sets the size of the arc's bounding square, so the default of
                    // 10 draws a curve of radius 5.
                    path.AddArc( r.Left, r.Bottom - CornerRadius, CornerRadius, CornerRadius, 90, 90 );
                }
                path.AddLine( r.Left, column1 && row2 ? r.Bottom - CornerRadius : r.Bottom,
                    r.Left, column1 && row1 ? r.Top + CornerRadius : r.Top );
                

                //top
                if ( column1 && row1 ) {
                    path.AddArc( r.Left, r.Top, CornerRadius, CornerRadius, 180, 90 );
                }
                path.AddLine( column1 && row1 ? r.Left + CornerRadius : r.Left, r.Top,
                    row1 && column2 ? r.Right-CornerRadius : r.Right, r.Top );


                //right side
                if ( row1 && column2 ) {
                    path.AddArc( r.Right - CornerRadius, r.Top, CornerRadius, CornerRadius, 270, 90 );
                }
                path.AddLine( r.Right, row1 && column2 ? r.Top + CornerRadius : r.Top,
                    r.Right, row2 && column2 ? r.Bottom - CornerRadius : r.Bottom );
                if ( row2 && column2 ) {
                    path.AddArc( r.Right - CornerRadius, r.Bottom - CornerRadius, CornerRadius, CornerRadius, 0, 90 );
                }

                //bottom
                path.AddLine( column1 && row2 ? r.Left + CornerRadius / 2 : r.Left, r.Bottom,
                    column2 && row2 ? r.Right - CornerRadius : r.Right, r.Bottom );

                // Row 0 counts as even, so the first row uses EvenRowColor, the second
                // OddRowColor, and so on.
                Color c1 = ( ( e.Row % 2 ) == 0 ) ? EvenRowColor : OddRowColor;
                Brush b;
                if ( HighContrastManager.IsHighContrast ) {
                    b = SystemBrushes.Control;
                    g.DrawPath( SystemPens.ControlText, path );
                } else if ( column2 ) {
                    // The gradient spans the full CellBounds rather than the inset shape, running
                    // from the row colour at the left edge to BackColor at the right.
                    b = new LinearGradientBrush( e.CellBounds, c1, BackColor, LinearGradientMode.Horizontal );
                } else {
                    b = new SolidBrush( c1 );
                }

                g.FillPath( b, path );
            }
            base.OnCellPaint( e );
        }
    }
}
