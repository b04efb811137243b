/*
 * Draws a treemap of a TreemapEntry tree inside a panel, with mouse-drag panning, wheel zoom,
 * hover tooltips and a right-click tool menu. Setting Model wraps the root in a TreemapHolder and
 * starts a layout pass on a BackgroundWorker. That pass walks the holders breadth-first, lays out
 * their children inside the canvas rectangle, and swaps the finished list into calculatedNodes for
 * OnPaint. When zoomed in, the canvas is larger than the client area, and center holds the zoom
 * focus in client pixels. Painting, hit testing and dragging all convert between canvas and client
 * coordinates with the same offset formula.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.helpers;
using meldanix.interfaces;
using meldanix.models.properties;
using meldanix.views.contextmenu;

using Color = System.Drawing.Color;
using Cursor = System.Windows.Forms.Cursor;
using Image = System.Drawing.Image;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace meldanix.apps.diskutilityapp.TreeMap
{
    public class Treemap : Panel
    {
        private readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof (Treemap));

        private ToolTip toolTip;
        private int defaultToolTipAutoPopDelay;
        private TreemapHolder rootNode;
        private TreemapHolder displayedNode;
        private TreemapHolder highlightedNode;
        private TreemapHolder selectedNode;
        private bool disposed;
        private bool mousePressed;
        /// <summary>
        /// Drag start and current mouse position, in client pixels; DoDraw uses them while the left
        /// button is held.
        /// </summary>
        private PointF initial = PointF.Empty;
        private PointF final = PointF.Empty;
        /// <summary>
        /// Loaded once by the static constructor; if image loading fails, they stay null.
        /// </summary>
        public static Cursor handOpen;
        public static Cursor handClosed;
        /// <summary>
        /// Layout area in drawing coordinates: equal to ClientRectangle when not zoomed, larger
        /// when zoomed in.
        /// </summary>
        private Rectangle canvas;
        /// <summary>
        /// Zoom focus in client pixels; an empty value means no offset.
        /// </summary>
        private PointF center = PointF.Empty;
        private static readonly Pen highlight = new Pen(Color.Red, 1.5f);

        private readonly DiskToolContextMenu toolsMenu = new DiskToolContextMenu();
        

        static Treemap()
        {
            // Every exception is caught, so a missing image leaves one or both cursors null
            // instead of failing type initialization.
            try
            {
                var image = ImageManagerBase<Image, ImageManagerFactory>.GetImage("dsm\\hand_closed");
                Bitmap cursorBitmap = new Bitmap(image);
                handClosed = Win32Interop.CreateCursor(cursorBitmap, 0, 0);

                image = ImageManagerBase<Image, ImageManagerFactory>.GetImage("dsm\\hand_open");
                cursorBitmap = new Bitmap(image);
                handOpen = Win32Interop.CreateCursor(cursorBitmap, 0, 0);
                cursorBitmap.Dispose();
            }
            catch
            {
                
            }
        }

        public Treemap()
        {
            try
            {
                SetStyle(ControlStyles.UserPaint, true);
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                SetStyle(ControlStyles.DoubleBuffer, true);
                SetStyle(ControlStyles.ResizeRedraw, true);
                // Assigning null runs Initialize, which creates the tooltip that the mouse
                // handlers use.
                Model = null;
            }
            catch
            {
               
            }
            
        }

        public TreemapEntry Model
        {
            get { return rootNode == null ? null : rootNode.Node; }

            set
            {
                // Only the null branch resets the tooltip, highlight, selection, drag and zoom
                // state. A new model resets the canvas to the client area but keeps center,
                // highlight and selection.
                if (value == null)
                {
                    rootNode = null;
                    displayedNode = null;
                    Initialize();
                }
                else
                {
                    rootNode = new TreemapHolder(value);
                    displayedNode = rootNode;
                    canvas = ClientRectangle;
                }
                ReCalculateChildrenThenRedraw();
            }
        }

        private void Initialize()
        {
            toolTip = new ToolTip();
            // In right-to-left languages the tooltip is owner-drawn, with right-aligned,
            // right-to-left text.
            if (MeldanixLocalization.IsRTLLanguage)
            {
                toolTip.OwnerDraw = true;
                toolTip.Draw += toolTip_Draw;
            }

            highlightedNode = null;
            selectedNode = null;
            disposed = false;
            mousePressed = false;
            initial = PointF.Empty;
            final = PointF.Empty;
            canvas = new Rectangle();
            center = PointF.Empty;
        }

        private static void toolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.Graphics.FillRectangle(SystemBrushes.Control, e.Bounds);
            e.DrawBorder();
            e.DrawText(TextFormatFlags.Right | TextFormatFlags.RightToLeft);
        }

        public TreemapHolder HighlightedNode
        {
            set { highlightedNode = value; }
        }

        public TreemapHolder SelectedNode
        {
            set { selectedNode = value; }
        }

        /// <summary>
        /// Recalculate replaces this list as a whole, so OnPaint iterates either the previous
        /// complete list or the new one.
        /// </summary>
        private List<TreemapHolder> calculatedNodes = new List<TreemapHolder>();
        private bool Recalculating;
        private bool shouldRequeue;

        private void ReCalculateChildrenThenRedraw()
        {
            if (displayedNode == null)
            {
                return;
            }
            // Requests that arrive during a running pass only set a flag, so any number of them
            // collapse into one extra pass after it finishes.
            if (Recalculating)
            {
                shouldRequeue = true;
                return;
            }
            Recalculating = true;
            // Repaints the old layout right away; the completed pass invalidates again.
            Invalidate();
            var bw = new BackgroundWorker();
            bw.DoWork += Recalculate;
            bw.RunWorkerCompleted += RecalculateComplete;
            bw.RunWorkerAsync();
        }

        private void RecalculateComplete(object sender,
                                      RunWorkerCompletedEventArgs e)
        {
            // BackgroundWorker raises completion through the starting thread's synchronization
            // context, so the flag reset and the rerun happen on the UI thread.
            Recalculating = false;
            Invalidate();
            if (shouldRequeue)
            {
                shouldRequeue = false;
                ReCalculateChildrenThenRedraw();
            }
        }

        /// <summary>
        /// Runs on the worker's thread and builds the new layout list locally before publishing it.
        /// </summary>
        private void Recalculate(object sender,
                                 DoWorkEventArgs e)
        {
            var newResult = new List<TreemapHolder>();
            // The zoomed canvas is used as the clipping area only when it covers the client area
            // in both directions; otherwise the visible client rectangle is used.
            Rectangle clip = (canvas.Size.Width >= ClientSize.Width &&
                              canvas.Size.Height >= ClientSize.Height)
                                 ? canvas
                                 : ClientRectangle;
            PointF[] pts = new PointF[]
                               {
                                   clip.Location,
                                   clip.Location + clip.Size
                               };
            var clippingArea = new RectangleF(pts[0].X, pts[0].Y, pts[1].X - pts[0].X, pts[1].Y - pts[0].Y);
            // The displayed holder fills the whole canvas, whichever part of the tree it is.
            displayedNode.TotalArea = displayedNode.SelfArea = canvas;
            var queue = new Queue<TreemapHolder>();
            queue.Enqueue(displayedNode);
            // Breadth-first: each holder lays out its children, and only children whose Recurse is
            // true are queued next.
            while (queue.Count > 0)
            {
                TreemapHolder treeNode = queue.Dequeue();
                try
                {
                    // A holder whose layout throws IOException is logged and left out of the drawn
                    // list, but its children are still queued.
                    treeNode.calculateChildren(clippingArea);
                    newResult.Add(treeNode);
                }
                catch(IOException ex1)
                {
                    LOG.Info("Swallowed exception: " + ex1);
                }
                
                foreach (TreemapHolder node in treeNode.Children)
                {
                    if (node.Recurse)
                    {
                        queue.Enqueue(node);
                    }
                }
            }
            calculatedNodes = newResult;
        }

        /// <summary>
        /// With no model, the control fills itself with the plain control colour and takes the
        /// client area as its canvas.
        /// </summary>
        protected override void OnPaint(PaintEventArgs args)
        {
            base.OnPaint(args);

            if (rootNode != null)
            {
                DoDraw(args.Graphics);
            }
            else
            {
                args.Graphics.SetClip(ClientRectangle);
                canvas = ClientRectangle;
                args.Graphics.FillRectangle(new SolidBrush(
                                                Color.FromKnownColor(KnownColor.Control)),
                                            args.ClipRectangle);
            }
        }

        protected void DoDraw(Graphics graphics)
        {
            
            if (rootNode != null)
            {
                // A canvas smaller than the client area in either direction is reset to the client
                // area, which also drops any zoom.
                if (canvas.Size.Width >= ClientSize.Width && canvas.Size.Height >= ClientSize.Height)
                {
                    graphics.SetClip(canvas);
                }
                else
                {
                    graphics.SetClip(ClientRectangle);
                    canvas = ClientRectangle;
                }

                // The offset shifts the canvas by center's share of the client size times the
                // excess. For example, client 400, canvas 800 and center.X 200 give -(200*400/400)
                // = -200, which shows the middle of the canvas.
                var offsetX = -(float) (center.X*(canvas.Width - ClientRectangle.Width)/ClientRectangle.Width);
                var offsetY = -(float) (center.Y*(canvas.Height - ClientRectangle.Height)/ClientRectangle.Height);
                if (!center.IsEmpty && !mousePressed)
                {
                    graphics.TranslateTransform(offsetX, offsetY);
                }
                // While dragging, the translation is the drag distance plus the zoom offset.
                if (mousePressed)
                {
                    var rect = new Rectangle((int) (-(final.X - initial.X + offsetX)),
                                             (int) (-(final.Y - initial.Y + offsetY)),
                                             ClientSize.Width,
                                             ClientSize.Height);

                    // If the dragged view would leave the canvas, final is pulled back on each
                    // axis so the view's left or top edge stays between 0 and the canvas excess.
                    // OnMouseUp later reads that clamped value.
                    if (canvas.Contains(rect))
                        graphics.TranslateTransform(final.X - initial.X + offsetX, final.Y - initial.Y + offsetY);
                    else
                    {
                        if (-(final.X - initial.X + offsetX) < 0)
                            final.X = initial.X - offsetX;
                        if (-(final.X - initial.X + offsetX) > canvas.Width - ClientSize.Width)
                            final.X = initial.X - offsetX + ClientSize.Width - canvas.Width;
                        if (-(final.Y - initial.Y + offsetY) < 0)
                            final.Y = initial.Y - offsetY;
                        if (-(final.Y - initial.Y + offsetY) > canvas.Height - ClientSize.Height)
                            final.Y = initial.Y - offsetY + ClientSize.Height - canvas.Height;
                        graphics.TranslateTransform(final.X - initial.X + offsetX, final.Y - initial.Y + offsetY);
                    }
                }
                var pts = new[]
                              {
                                  graphics.ClipBounds.Location,
                                  graphics.ClipBounds.Location + graphics.ClipBounds.Size
                              };
                graphics.TransformPoints(CoordinateSpace.Page, CoordinateSpace.World, pts);
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                // The hatched background shows wherever no rectangle is drawn.
                graphics.FillRectangle(new HatchBrush(HatchStyle.Percent05, Color.Gray, Color.WhiteSmoke),
                                       canvas.X, canvas.Y, canvas.Width, canvas.Height);

                // Each holder draws its own children, receiving the highlighted and selected
                // holders so it can mark them.
                foreach (TreemapHolder holder in this.calculatedNodes)
                {
                    holder.drawChildren(graphics, highlightedNode, selectedNode);
                }
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            defaultToolTipAutoPopDelay = toolTip.AutoPopDelay;
            // The saved delay is restored on leave; 32767 ms keeps hover text up much longer while
            // the pointer is inside.
            toolTip.AutoPopDelay = 32767;
            Cursor = handOpen;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            toolTip.RemoveAll();
            toolTip.AutoPopDelay = defaultToolTipAutoPopDelay;
            highlightedNode = null;
            Refresh();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!mousePressed)
            {
                if (rootNode == null)
                {
                    toolTip.RemoveAll();
                    return;
                }
                // Adds the same zoom offset that DoDraw subtracts, turning client pixels into
                // canvas coordinates for the hit test.
                var x = e.X +
                        (center.X*(canvas.Width - ClientRectangle.Width)/ClientRectangle.Width);
                var y = e.Y +
                        (center.Y*(canvas.Height - ClientRectangle.Height)/ClientRectangle.Height);
                var point = new PointF(x, y);

                var child = displayedNode.entryAtPoint(ref point);

                if (child != null)
                {
                    highlightedNode = child;
                    Refresh();

                    // Tooltip colours follow the current view's control colours and are set on
                    // each hover.
                    PelviMex.View.Color ctextColor = MainController.Instance.ViewController.ControlTextColor;
                    PelviMex.View.Color bkColor = MainController.Instance.ViewController.ControlColor;


                    toolTip.BackColor = System.Drawing.Color.FromArgb(bkColor.Red, bkColor.Green, bkColor.Blue);
                    toolTip.ForeColor = System.Drawing.Color.FromArgb(ctextColor.Red, ctextColor.Green, ctextColor.Blue);
                    toolTip.SetToolTip(this, child.Node.ToolTipText);
                }
                else
                {
                    toolTip.RemoveAll();
                }
            }
            else
            {
                // While the left button is down, moving the mouse only updates the drag end and
                // repaints.
                final = e.Location;
                Refresh();
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            if (rootNode != null && e.Button == MouseButtons.Right)
            {


                // Right-clicking the node that is already selected and highlighted clears the
                // selection. Otherwise the highlighted node, possibly null, becomes selected.
                selectedNode = (selectedNode == highlightedNode) ? null : highlightedNode;
                // Show context menu
                 if (selectedNode != null)
                 {
                     // The menu is built from the selected entry's full path and type.
                     var menu = toolsMenu.GetFileContextMenuStrip(selectedNode.Node.FullName, selectedNode.Node.Type);
                
                     menu.Show(this, e.X, e.Y);  
                 }
                Refresh();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Cursor = handClosed;
                base.OnMouseDown(e);
                mousePressed = true;
                initial = e.Location;
                final = e.Location;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Cursor = handOpen;
                base.OnMouseUp(e);
                // Canvas width over client width, minus one. For example, canvas 800 and client
                // 400 give 1, so dragging 100 px left moves center.X by +100. Dividing by this
                // value converts drag pixels into center units, because the offset equals center
                // times this value. Without zoom it is 0 and center stays put.
                float zoomOutSideSum = (float) canvas.Width/ClientSize.Width - 1;
                if (!final.IsEmpty && final != initial && zoomOutSideSum > 0)
                {
                    center.X = (-final.X + initial.X)/zoomOutSideSum + center.X;
                    center.Y = (-final.Y + initial.Y)/zoomOutSideSum + center.Y;
                }
                mousePressed = false;
                // initial is cleared, but final keeps the last drag position.
                initial = PointF.Empty;
            }
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
            // A resize drops any zoom by shrinking the canvas back to the client area, then lays
            // the tree out again.
            canvas = ClientRectangle;
            ReCalculateChildrenThenRedraw();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            Zoom(e.Delta, e.Location);
        }

        public void Zoom(int delta, Point focus)
        {
            // The delta is scaled by width plus height. For example, canvas 400x300 with delta 120
            // gives ratio 120/700 ≈ 0.171, and after truncation a new size of 468x351.
            float ratio = (float) delta/(canvas.Width + canvas.Height);
            Size ratioSize = canvas.Size + new Size((int) (ratio*canvas.Width), (int) (ratio*canvas.Height));
            // Zooming out past the client size in either direction snaps the canvas back to the
            // client area and clears center.
            if (ratioSize.Height >= ClientSize.Height && ratioSize.Width >= ClientSize.Width)
            {
                canvas.Size = ratioSize;
                // A focus at (0,0) counts as empty and is replaced by the client centre.
                center = focus.IsEmpty ? new Point(ClientRectangle.Width/2, ClientRectangle.Height/2) : focus;
            }
            else
            {
                canvas = ClientRectangle;
                center = PointF.Empty;
            }
            ReCalculateChildrenThenRedraw();
        }

        protected override void Dispose(bool disposing)
        {
            // The disposed flag makes later calls skip everything, base.Dispose included. Only the
            // tooltip is released here, and only when disposing is true.
            if (!disposed)
            {
                try
                {
                    if (disposing)
                        if (toolTip != null)
                        {
                            toolTip.Dispose();
                        }
                    disposed = true;
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }
    }
}
