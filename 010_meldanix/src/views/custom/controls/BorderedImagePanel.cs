/*
 * Paints a panel background from up to nine images: four corners, four edge strips that are tiled
 * or stretched along the sides, and a centre image tiled over the rest. Assigning ImageSet fills
 * the nine public image fields by name suffix and sets Padding from the side images, so children
 * laid out by the panel sit inside the border. OnPaint works from the fields alone: for each
 * region a Calculate*Gutters method measures how much room the neighbouring images take, and the
 * matching Draw* method fills the space between those gutters. Regions are painted centre first,
 * then north, south, west, east and the corners, so later pieces overwrite earlier ones where they
 * overlap, and every draw step skips a null image field.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using meldanix.models.properties;

namespace meldanix.views.custom.controls
{
    /**
     *  All work is done in OnPaint - draw nine positions of image background and then the control itself on top.
     */
    public class BorderedImagePanel : Panel
    {
        /**
         *	Upper-left corner image
         */
        public Image NW;

        /**
         *	Upper-middle image
         */
        public Image N;

        /**
         *	Upper-right corner image
         */
        public Image NE;

        /**
         *	Left-middle image
         */
        public Image W;

        /**
         *	Middle image
         */
        public Image M;

        /**
         *	Right-middle image
         */
        public Image E;
    
        /**
         *	Lower-left corner image
         */
        public Image SW;

        /**
         *	Lower-middle image
         */
        public Image S;

        /**
         *	Lower-right corner image
         */
        public Image SE;

        /**
         *	Prefix of the file names for the above 9 images.
         *
         *	Setting this property to "foo" will load the following images from the cache.  If any image does
         *	not exist, the corresponding 9-position image is not drawn.
         *
         *		foo_NW	foo_N	foo_NE
         *		foo_W	foo_M	foo_E
         *		foo_SW	foo_S	foo_SE
         */
        public string ImageSet
        {
            get
            {
                return imageSet;
            }
            set
            {
                // Assigning the current name does nothing, so images are only reloaded on a
                // change; because the field starts as "foobar", assigning "foobar" first loads
                // nothing and leaves all nine fields null.
                if ( imageSet != value )
                {
                    imageSet = value;
                    // Each image is looked up by the set name plus a compass suffix; a null result
                    // leaves that piece undrawn, since every draw method tests its field before
                    // using it.
                    NW = ImageManagerFactory.GetImage( imageSet + "_NW" );
                    N = ImageManagerFactory.GetImage( imageSet + "_N" );
                    NE = ImageManagerFactory.GetImage( imageSet + "_NE" );
                    W = ImageManagerFactory.GetImage( imageSet + "_W" );
                    M = ImageManagerFactory.GetImage( imageSet + "_M" );
                    E = ImageManagerFactory.GetImage( imageSet + "_E" );
                    SW = ImageManagerFactory.GetImage( imageSet + "_SW" );
                    S = ImageManagerFactory.GetImage( imageSet + "_S" );
                    SE = ImageManagerFactory.GetImage( imageSet + "_SE" );

                    // Padding takes the widths of W and E and the heights of N and S, with 0 for
                    // any null side; corner images are not consulted, so with W 12 px wide and NW
                    // 20 px wide the left padding is 12.
                    Padding = new Padding( W != null ? W.Width : 0, N != null ? N.Height : 0, E != null ? E.Width : 0, S != null ? S.Height : 0 );
                }
            }
        }

        /**
         *	Control to determine whether border images tile or stretch
         */
        public ImageLayout layout_ = ImageLayout.Tile;

        /** Name of image set to use */
        private string imageSet = "foobar";

        /// <summary>
        /// ResizeRedraw repaints the whole control on every resize, which every region needs
        /// because each position is computed from ClientRectangle; the other two flags do all
        /// painting in WM_PAINT through an off-screen buffer, so the many overlapping DrawImage
        /// calls do not flicker.
        /// </summary>
        public BorderedImagePanel()
        {
            SetStyle( ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true );
        }

        protected override void OnPaint( PaintEventArgs e )
        {
            // The base call runs first, so all nine images are painted after it and cover whatever
            // it drew in the same area.
            base.OnPaint( e );

            Graphics g = e.Graphics;

            // These four out values are shared by every region; each Calculate call resets all
            // four before its draw call reads them.
            int northHeight, southHeight, eastWidth, westWidth;

            /*
                Draw center portion of image.

                Call DrawCenterTiles before Drawing North/South/East/West borders so that they blend
                into center
            */
            CalculateMiddleGutters( out northHeight, out southHeight, out eastWidth, out westWidth );
            DrawCenterTiles( g, northHeight, southHeight, eastWidth, westWidth );

            /*
                Draw north edge of image.

                Call DrawNorthTiles before drawing east/west edges so that they blend into north edge
            */
            CalculateNorthGutters( out northHeight, out southHeight, out eastWidth, out westWidth );
            // The north and south strips are bounded on each end by the wider of the corner and
            // side image, so tiles begin after whichever of NW or W is wider.
            DrawNorthTiles( g, eastWidth, westWidth );

            /*
                Draw south edge of image.

                Call DrawSouthTiles before drawing east/west edges so that they blend into south edge
            */
            CalculateSouthGutters( out northHeight, out southHeight, out eastWidth, out westWidth );
            DrawSouthTiles( g, eastWidth, westWidth );

            /*
                Draw west edge of image
            */
            CalculateWestGutters( out northHeight, out southHeight, out eastWidth, out westWidth );
            // The west and east strips start below the taller of the north corner and N and stop
            // above the taller of the south corner and S.
            DrawWestTiles( g, northHeight, southHeight );

            /*
                Draw east edge of image
            */
            CalculateEastGutters( out northHeight, out southHeight, out eastWidth, out westWidth );
            DrawEastTiles( g, northHeight, southHeight );

            /*
                Draw corners
            */
            DrawNorthWestTile( g );
            // Corners are painted last, so wherever a corner's area overlaps an edge or centre
            // tile, the corner image is what shows.
            DrawNorthEastTile( g );
            DrawSouthWestTile( g );
            DrawSouthEastTile( g );
        }

        /// <summary>
        /// Only the four side images count here, so the centre starts right after W and N and stops
        /// before E and S regardless of the corner sizes; each Math.Max against a zeroed value
        /// yields the image size or 0.
        /// </summary>
        private void CalculateMiddleGutters( out int northHeight, out int southHeight, out int eastWidth, out int westWidth )
        {
            northHeight = 0;
            southHeight = 0;
            eastWidth = 0;
            westWidth = 0;

            if ( N != null )
            {
                northHeight = Math.Max( northHeight, N.Height );
            }
            if ( W != null )
            {
                westWidth = Math.Max( westWidth, W.Width );
            }
            if ( E != null )
            {
                eastWidth = Math.Max( eastWidth, E.Width );
            }
            if ( S != null )
            {
                southHeight = Math.Max( southHeight, S.Height );
            }
        }

        /// <summary>
        /// Fills westWidth and eastWidth for the north strip: the wider of NW and W on the left and
        /// of NE and E on the right, so NW 20 px and W 12 px give a west gutter of 20.
        /// </summary>
        private void CalculateNorthGutters( out int northHeight, out int southHeight, out int eastWidth, out int westWidth )
        {
            northHeight = 0;
            southHeight = 0;
            eastWidth = 0;
            westWidth = 0;

            /* They should all be the same width, but lets be safe */
            if ( NW != null )
            {
                westWidth = Math.Max( westWidth, NW.Width );
            }
            if ( W != null )
            {
                westWidth = Math.Max( westWidth, W.Width );
            }
            if ( NE != null )
            {
                eastWidth = Math.Max( eastWidth, NE.Width );
            }
            if ( E != null )
            {
                eastWidth = Math.Max( eastWidth, E.Width );
            }
        }

        /// <summary>
        /// Same rule as the north case with SW and SE as the corners, so the top and bottom strips
        /// can start at different x positions when the corner widths differ.
        /// </summary>
        private void CalculateSouthGutters( out int northHeight, out int southHeight, out int eastWidth, out int westWidth )
        {
            northHeight = 0;
            southHeight = 0;
            eastWidth = 0;
            westWidth = 0;

            /* They should all be the same width, but lets be safe */
            if ( SW != null )
            {
                westWidth = Math.Max( westWidth, SW.Width );
            }
            if ( W != null )
            {
                westWidth = Math.Max( westWidth, W.Width );
            }
            if ( SE != null )
            {
                eastWidth = Math.Max( eastWidth, SE.Width );
            }
            if ( E != null )
            {
                eastWidth = Math.Max( eastWidth, E.Width );
            }
        }

        /// <summary>
        /// Fills northHeight and southHeight for the west strip: it runs from below the taller of
        /// NW and N to above the taller of SW and S, so NW 24 px and N 16 px tall start it at y =
        /// 24.
        /// </summary>
        private void CalculateWestGutters( out int northHeight, out int southHeight, out int eastWidth, out int westWidth )
        {
            northHeight = 0;
            southHeight = 0;
            eastWidth = 0;
            westWidth = 0;

            if ( NW != null )
            {
                northHeight = Math.Max( northHeight, NW.Height );
            }
            if ( N != null )
            {
                northHeight = Math.Max( northHeight, N.Height );
            }
            if ( SW != null )
            {
                southHeight = Math.Max( southHeight, SW.Height );
            }
            if ( S != null )
            {
                southHeight = Math.Max( southHeight, S.Height );
            }
        }
        /// <summary>
        /// Same as the west case with NE and SE as the corners, so the two side strips can start at
        /// different heights when NW and NE differ.
        /// </summary>
        private void CalculateEastGutters( out int northHeight, out int southHeight, out int eastWidth, out int westWidth )
        {
            northHeight = 0;
            southHeight = 0;
            eastWidth = 0;
            westWidth = 0;

            if ( NE != null )
            {
                northHeight = Math.Max( northHeight, NE.Height );
            }
            if ( N != null )
            {
                northHeight = Math.Max( northHeight, N.Height );
            }
            if ( SE != null )
            {
                southHeight = Math.Max( southHeight, SE.Height );
            }
            if ( S != null )
            {
                southHeight = Math.Max( southHeight, S.Height );
            }
        }

        /// <summary>
        /// Always tiles M, whatever layout_ says, in three passes: full-width columns each ending
        /// in a partial bottom tile, then a partial right-hand column, then the bottom-right
        /// remainder, with partial tiles copied from the top-left of M. Trace for a 100x60 client,
        /// 10 px side gutters, 8 px top and bottom gutters and a 16x16 M: columns at x = 10, 26,
        /// 42, 58 get full tiles at y = 8 and 24 and a 12-row piece at y = 40, then x = 74 gets a
        /// 16-wide column and a 16x12 piece at (74, 40).
        /// </summary>
        private void DrawCenterTiles( Graphics g, int northHeight, int southHeight, int eastWidth, int westWidth )
        {
            if ( M != null )
            {
                int x, y, dx, dy;
                int extraX = 0;
                int extraY = 0;

                // Start positions are clamped to half the client size, so a control smaller than
                // its borders still starts drawing at or before its middle.
                x = Math.Min( westWidth, ClientRectangle.Width / 2 );
                // The strict less-than places a full tile only while more than one tile width
                // remains before the east gutter; an exact fit is left to the remainder pass, as
                // with x = 74 in the trace.
                while ( x < ClientRectangle.Width - eastWidth - M.Width )
                {
                    y = Math.Min( northHeight, ClientRectangle.Height / 2 );
                    while ( y < ClientRectangle.Height - southHeight - M.Height )
                    {
                        var srcRect = new Rectangle( 0, 0, M.Width, M.Height );
                        var destRect = new Rectangle( x, y, M.Width, M.Height );

                        g.DrawImage( M, destRect, srcRect, GraphicsUnit.Pixel );

                        y += M.Height;
                    }

                    Rectangle cr = ClientRectangle;
                    // extraY is the space between the last full row and the clamped south gutter;
                    // when it is 0 or negative the rows already reach the gutter and nothing is
                    // drawn.
                    extraY = cr.Height - Math.Min( southHeight, ClientRectangle.Height / 2 ) - y;
                    if ( extraY > 0 )
                    {
                        var srcRect = new Rectangle( 0, 0, M.Width, extraY );
                        var destRect = new Rectangle( x, y, M.Width, extraY );
                        g.DrawImage( M, destRect, srcRect, GraphicsUnit.Pixel );
                    }

                    x += M.Width;
                }

                // Here x is the first column the loop did not draw, and the width left up to the
                // east gutter is filled row by row at the same y positions the full columns used.
                y = Math.Min( northHeight, ClientRectangle.Height / 2 );
                {
                    while ( y < ClientRectangle.Height - southHeight - M.Height )
                    {
                        Rectangle cr = ClientRectangle;
                        // extraX runs from that x to the clamped east gutter; in the trace it is
                        // 100 - 10 - 74 = 16.
                        extraX = cr.Width - Math.Min( eastWidth, ClientRectangle.Width / 2 ) - x;
                        if ( extraX > 0 )
                        {
                            var srcRect = new Rectangle( 0, 0, extraX, M.Height );
                            var destRect = new Rectangle( x, y, extraX, M.Height );
                            g.DrawImage( M, destRect, srcRect, GraphicsUnit.Pixel );
                        }

                        y += M.Height;
                    }

                    {
                        Rectangle cr = ClientRectangle;
                        // After the row loop y sits below the last full row, so this block fills
                        // the one bottom-right piece that is short in both directions, drawn only
                        // when both remainders are positive.
                        extraX = cr.Width - Math.Min( eastWidth, ClientRectangle.Width / 2 ) - x;
                        {
                            Rectangle cr1 = ClientRectangle;
                            extraY = cr1.Height - Math.Min( southHeight, ClientRectangle.Height / 2 ) - y;
                            if ( extraX > 0 && extraY > 0 )
                            {
                                var srcRect = new Rectangle( 0, 0, extraX, extraY );
                                var destRect = new Rectangle( x, y, extraX, extraY );
                                g.DrawImage( M, destRect, srcRect, GraphicsUnit.Pixel );
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Paints the top strip between the gutters, its height limited to half the client height;
        /// when N is taller, the bottom rows nearest the centre are kept, so N 20 px tall in a 30
        /// px control gives partHeight 15 and copies rows 5 to 19 to y = 0. Layouts other than Tile
        /// and Stretch leave this strip unpainted.
        /// </summary>
        private void DrawNorthTiles( Graphics g, int eastWidth, int westWidth )
        {
            if ( N != null )
            {
                int partWidth = Math.Min( N.Width, ClientRectangle.Width / 2 );
                int partHeight = Math.Min( N.Height, ClientRectangle.Height / 2 );
                int x, y;

                y = 0;
                if ( layout_ == ImageLayout.Tile )
                {
                    x = Math.Min( westWidth, ClientRectangle.Width / 2 );
                    // Full tiles go in while more than N.Width remains before the east gutter;
                    // with a 100 px client, 10 px gutters and a 16 px wide N they land at x = 10,
                    // 26, 42 and 58.
                    while ( x < ClientRectangle.Width - eastWidth - N.Width )
                    {
                        var srcRect = new Rectangle( 0, N.Height - partHeight, N.Width, partHeight );
                        var destRect = new Rectangle( x, y, N.Width, partHeight );

                        g.DrawImage( N, destRect, srcRect, GraphicsUnit.Pixel );

                        x += N.Width;
                    }

                    /* Fill in the extra at the end */
                    Rectangle cr = ClientRectangle;
                    // partWidth is reused for the last piece, copied from the left of N: 100 - 10
                    // - 74 = 16 in that example.
                    partWidth = cr.Width - Math.Min( eastWidth, ClientRectangle.Width / 2 ) - x;
                    if ( partWidth > 0 )
                    {
                        var srcRect = new Rectangle( 0, N.Height - partHeight, partWidth, partHeight );
                        var destRect = new Rectangle( x, y, partWidth, partHeight );
                        g.DrawImage( N, destRect, srcRect, GraphicsUnit.Pixel );
                    }
                }
                else if ( layout_ == ImageLayout.Stretch )
                {
                    var srcRect = new Rectangle( 0, N.Height - partHeight, N.Width, partHeight );
                    // Stretch scales one copy of N from the clamped west gutter across the client
                    // width minus both gutters plus one pixel, 100 - 10 - 10 + 1 = 81 in the
                    // example.
                    var destRect = new Rectangle( Math.Min( westWidth, ClientRectangle.Width / 2 ), y, ClientRectangle.Width - eastWidth - westWidth + 1, partHeight );

                    g.DrawImage( N, destRect, srcRect, GraphicsUnit.Pixel );
                }
            }
        }

        /// <summary>
        /// Mirror of the north strip along the bottom edge; when S is taller than half the client
        /// height its top rows, the ones nearest the centre, are kept.
        /// </summary>
        private void DrawSouthTiles( Graphics g, int eastWidth, int westWidth )
        {
            if ( S != null )
            {
                int partWidth = Math.Min( S.Width, ClientRectangle.Width / 2 );
                int partHeight = Math.Min( S.Height, ClientRectangle.Height / 2 );
                int x, y;

                Rectangle cr = ClientRectangle;
                // y sets the strip flush with the client bottom, for example 60 - 8 = 52 for an 8
                // px S in a 60 px high control.
                y = cr.Height - partHeight;
                if ( layout_ == ImageLayout.Tile )
                {
                    x = Math.Min( westWidth, ClientRectangle.Width / 2 );
                    while ( x < ClientRectangle.Width - eastWidth - S.Width )
                    {
                        var srcRect = new Rectangle( 0, 0, S.Width, partHeight );
                        var destRect = new Rectangle( x, y, S.Width, partHeight );

                        g.DrawImage( S, destRect, srcRect, GraphicsUnit.Pixel );

                        x += S.Width;
                    }

                    /* Fill in the extra at the end */
                    Rectangle cr1 = ClientRectangle;
                    // Same remainder rule as the north strip: the space from the first undrawn x
                    // to the clamped east gutter, copied from the left of S.
                    partWidth = cr1.Width - Math.Min( eastWidth, ClientRectangle.Width / 2 ) - x;
                    if ( partWidth > 0 )
                    {
                        var srcRect = new Rectangle( 0, 0, partWidth, partHeight );
                        var destRect = new Rectangle( x, y, partWidth, partHeight );
                        g.DrawImage( S, destRect, srcRect, GraphicsUnit.Pixel );
                    }
                }
                else if ( layout_ == ImageLayout.Stretch )
                {
                    var srcRect = new Rectangle( 0, 0, S.Width, partHeight );
                    var destRect = new Rectangle( Math.Min( westWidth, ClientRectangle.Width / 2 ), y, ClientRectangle.Width - eastWidth - westWidth + 1, partHeight );

                    g.DrawImage( S, destRect, srcRect, GraphicsUnit.Pixel );
                }
            }
        }

        /// <summary>
        /// Vertical counterpart of the north strip along the left edge between the north and south
        /// gutters; when W is wider than half the client width only its right-hand columns, those
        /// next to the centre, are used, and the strip stays at x = 0.
        /// </summary>
        private void DrawWestTiles( Graphics g, int northHeight, int southHeight )
        {
            if ( W != null )
            {
                int partWidth = Math.Min( W.Width, ClientRectangle.Width / 2 );
                int partHeight = Math.Min( W.Height, ClientRectangle.Height / 2 );
                int x, y;

                x = 0;
                if ( layout_ == ImageLayout.Tile )
                {
                    y = Math.Min( northHeight, ClientRectangle.Height / 2 );
                    // Full tiles go down while more than W.Height remains above the south gutter;
                    // the partial tile after the loop takes the top rows of W.
                    while ( y < ClientRectangle.Height - southHeight - W.Height )
                    {
                        var srcRect = new Rectangle( W.Width - partWidth, 0, partWidth, W.Height );
                        var destRect = new Rectangle( x, y, partWidth, W.Height );

                        g.DrawImage( W, destRect, srcRect, GraphicsUnit.Pixel );

                        y += W.Height;
                    }

                    Rectangle cr = ClientRectangle;
                    partHeight = cr.Height - Math.Min( southHeight, ClientRectangle.Height / 2 ) - y;
                    if ( partHeight > 0 )
                    {
                        var srcRect = new Rectangle( W.Width - partWidth, 0, partWidth, partHeight );
                        var destRect = new Rectangle( x, y, partWidth, partHeight );
                        g.DrawImage( W, destRect, srcRect, GraphicsUnit.Pixel );
                    }
                }
                else if ( layout_ == ImageLayout.Stretch )
                {
                    var srcRect = new Rectangle( W.Width - partWidth, 0, partWidth, W.Height );
                    // Stretch draws one copy from the clamped north gutter with a height of the
                    // client height minus both gutters plus one pixel.
                    var destRect = new Rectangle( x, Math.Min( northHeight, ClientRectangle.Height / 2 ), partWidth, ClientRectangle.Height - southHeight - northHeight + 1 );

                    g.DrawImage( W, destRect, srcRect, GraphicsUnit.Pixel );
                }
            }
        }

        /// <summary>
        /// Right-edge strip mirroring the west one: x puts its right side on the client edge, and a
        /// clipped E keeps its left-hand columns, those facing the centre.
        /// </summary>
        private void DrawEastTiles( Graphics g, int northHeight, int southHeight )
        {
            if ( E != null )
            {
                int partWidth = Math.Min( E.Width, ClientRectangle.Width / 2 );
                int partHeight = Math.Min( E.Height, ClientRectangle.Height / 2 );
                int x, y;

                Rectangle cr = ClientRectangle;
                x = cr.Width - partWidth;
                if ( layout_ == ImageLayout.Tile )
                {
                    y = Math.Min( northHeight, ClientRectangle.Height / 2 );
                    while ( y < ClientRectangle.Height - southHeight - E.Height )
                    {
                        var srcRect = new Rectangle( 0, 0, partWidth, E.Height );
                        var destRect = new Rectangle( x, y, partWidth, E.Height );

                        g.DrawImage( E, destRect, srcRect, GraphicsUnit.Pixel );

                        y += E.Height;
                    }

                    Rectangle cr1 = ClientRectangle;
                    // Remainder between the last full tile and the clamped south gutter, copied
                    // from the top of E and skipped when 0 or negative.
                    partHeight = cr1.Height - Math.Min( southHeight, ClientRectangle.Height / 2 ) - y;
                    if ( partHeight > 0 )
                    {
                        var srcRect = new Rectangle( 0, 0, partWidth, partHeight );
                        var destRect = new Rectangle( x, y, partWidth, partHeight );
                        g.DrawImage( E, destRect, srcRect, GraphicsUnit.Pixel );
                    }
                }
                else if ( layout_ == ImageLayout.Stretch )
                {
                    var srcRect = new Rectangle( 0, 0, partWidth, E.Height );
                    var destRect = new Rectangle( x, Math.Min( northHeight, ClientRectangle.Height / 2 ), partWidth, ClientRectangle.Height - southHeight - northHeight + 1 );

                    g.DrawImage( E, destRect, srcRect, GraphicsUnit.Pixel );
                }
            }
        }

        /// <summary>
        /// Draws NW at the top-left; when it exceeds half the client in either direction only its
        /// bottom-right part is copied, keeping the inner edge that meets the strips. With NW 40x40
        /// in a 60x50 control, partWidth 30 and partHeight 25 copy from (10, 15).
        /// </summary>
        private void DrawNorthWestTile( Graphics g )
        {
            if ( NW != null )
            {
                int partWidth = Math.Min( NW.Width, ClientRectangle.Width / 2 );
                int partHeight = Math.Min( NW.Height, ClientRectangle.Height / 2 );
                var srcRect = new Rectangle( NW.Width - partWidth, NW.Height - partHeight, partWidth, partHeight );
                var destRect = new Rectangle( 0, 0, partWidth, partHeight );
                g.DrawImage( NW, destRect, srcRect, GraphicsUnit.Pixel );
            }
        }

        /// <summary>
        /// Top-right corner: a clipped NE keeps its left columns and bottom rows, and the piece is
        /// anchored to the right edge of the client.
        /// </summary>
        private void DrawNorthEastTile( Graphics g )
        {
            if ( NE != null )
            {
                int partWidth = Math.Min( NE.Width, ClientRectangle.Width / 2 );
                int partHeight = Math.Min( NE.Height, ClientRectangle.Height / 2 );
                var srcRect = new Rectangle( 0, NE.Height - partHeight, partWidth, partHeight );
                var destRect = new Rectangle( ClientRectangle.Width - partWidth, 0, partWidth, partHeight );
                g.DrawImage( NE, destRect, srcRect, GraphicsUnit.Pixel );
            }
        }

        /// <summary>
        /// Bottom-left corner: a clipped SW keeps its right columns and top rows, placed flush with
        /// the client bottom.
        /// </summary>
        private void DrawSouthWestTile( Graphics g )
        {
            if ( SW != null )
            {
                int partWidth = Math.Min( SW.Width, ClientRectangle.Width / 2 );
                int partHeight = Math.Min( SW.Height, ClientRectangle.Height / 2 );
                var srcRect = new Rectangle( SW.Width - partWidth, 0, partWidth, partHeight );
                var destRect = new Rectangle( 0, ClientRectangle.Height - partHeight, partWidth, partHeight );
                g.DrawImage( SW, destRect, srcRect, GraphicsUnit.Pixel );
            }
        }

        /// <summary>
        /// Bottom-right corner: a clipped SE keeps its top-left part, the side facing the centre,
        /// placed in the client's bottom-right corner.
        /// </summary>
        private void DrawSouthEastTile( Graphics g )
        {
            if ( SE != null )
            {
                int partWidth = Math.Min( SE.Width, ClientRectangle.Width / 2 );
                int partHeight = Math.Min( SE.Height, ClientRectangle.Height / 2 );
                var srcRect = new Rectangle( 0, 0, partWidth, partHeight );

                {
                    Rectangle cr = ClientRectangle;
                    var destRect = new Rectangle( cr.Width - partWidth, ClientRectangle.Height - partHeight, partWidth,
                        partHeight );
                    g.DrawImage( SE, destRect, srcRect, GraphicsUnit.Pixel );
                }
            }
        }
    }
}
