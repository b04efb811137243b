/*
 * Borderless main application form that draws its own header, caption buttons, border and optional
 * circle badge, and moves, resizes, maximizes and minimizes itself by hand from mouse events. The
 * constructor picks one of three looks from settings: touch page style, the special style with a
 * clipped region and a circle, or a plain header fade colour. It then registers the form as an
 * application message filter and hooks the mouse. A header drag either moves the form live on each
 * MouseMove through dragOffset, or moves a see-through outline form that a 20 ms timer positions
 * until the left button is released. Edge resizing shares resizing, resizeEdge and resizeOffset:
 * MouseDown sets them near an edge, MouseMove applies them and MouseUp clears them, while close
 * requests become an ExitAction unless the controller is already exiting.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WS = System.Windows.Forms;
using log4net;
using meldanix.controllers;
using meldanix.controllers.actions.utility;
using meldanix.controllers.keyboard;
using meldanix.controllers.logocompliance;
using meldanix.helpers;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;

using meldanix.models.properties;
using meldanix.models.version;
using meldanix.views.windows;
using meldanix.views.windows.main;

namespace meldanix.views.windows.main
{
    /// <summary>
    /// Also serves as the IMainWindow, exposing its single content control and its geometry, and as
    /// a message filter that hands every queued message to the keyboard dispatcher.
    /// </summary>
    public class SkinnableWindow : WS.Form, IMainWindow, WS.IMessageFilter
    {
        /// <summary>
        /// Created on first read of LOG, so nothing is looked up until something is logged.
        /// </summary>
        private static ILog __log;
        /// <summary>
        /// Set once WndProc sees a message that LogoComplianceManager.IsShutdown accepts; after
        /// that it stays true and stops FormClosing from starting a second exit action.
        /// </summary>
        private bool bIsLogoComplianceShutdown = false;
        static private ILog LOG
        {
            get { return __log ?? (__log = LogManager.GetLogger(typeof(SkinnableWindow))); }
        }
        #region PROPERTIES
        /// <summary>
        /// Border colour and BackColor are the same property, so the border is simply the form
        /// surface left uncovered by Padding or by the inset body panel.
        /// </summary>
        public System.Drawing.Color BorderColor
        {
            get
            {
                return this.BackColor;
            }
            set
            {
                this.BackColor = value;
            }
        }
        /// <summary>
        /// Returns a boolean indicating whether this window allows resizing or not
        /// </summary>
        public bool AllowResize
        {
            get
            {
                return allowResize;
            }
            set
            {
                allowResize = value;
                // Hiding the restore button removes the maximize toggle; restoreButton_Click and
                // the double-click handler also check AllowResize, so a header double-click cannot
                // get round it.
                restoreButton.Visible = value;
            }
        }

        #endregion PROPERTIES

        #region VARIABLES

        /// <summary>
        /// Bit flags so a corner drag combines two edges, e.g. Bottom | Right gives 0x06 and
        /// resizes height and width in the same MouseMove.
        /// </summary>
        private enum edge
        {
            Top = 0x01,
            Right = 0x02,
            Bottom = 0x04,
            Left = 0x08,
            None = 0
        }
        /// <summary>
        /// Form to acts as a border as we are dragging
        /// </summary>
        private System.Windows.Forms.Form borderForm;
        /// <summary>
        /// Number of pixels to display in the border (applies to left, bottom and right borders)
        /// </summary>
        private int numPixelsForBorder = 2;
        /// <summary>
        /// Color of border
        /// </summary>
        private System.Drawing.Color pixelsBorderColor = Color.FromArgb(11, 157, 221);
        /// <summary>
        /// Thin gray line drawn just inside the blue border in the special style, around the body
        /// panel and along the header arc.
        /// </summary>
        private System.Drawing.Color innerPixelBorderColor = Color.FromArgb(208, 208, 208);

        /// <summary>
        /// Extra height of window for circle
        /// </summary>
        private int extraHeightForCircle = 15;
        /// <summary>
        /// true if we're manually resizing, false otherwise
        /// </summary>
        private bool resizing = false;
        /// <summary>
        /// If the window supports resizing
        /// </summary>
        private bool allowResize = true;
        /// <summary>
        /// Minimize button image
        /// </summary>
        private System.Drawing.Image minimizeImage = ImageManagerBase<System.Drawing.Image, ImageManagerFactory>.GetImage("minimize_button");
        /// <summary>
        /// Maximize icon state
        /// </summary>
        private System.Drawing.Image maximizeImage = ImageManagerBase<System.Drawing.Image, ImageManagerFactory>.GetImage("maximize_button");
        /// <summary>
        /// Close button image
        /// </summary>
        private System.Drawing.Image closeImage = ImageManagerBase<System.Drawing.Image, ImageManagerFactory>.GetImage("close_button");
        /// <summary>
        /// Restore button image
        /// </summary>
        private System.Drawing.Image restoreImage = ImageManagerBase<System.Drawing.Image, ImageManagerFactory>.GetImage("restore_button");
        /// <summary>
        /// Holds our owner fixed size
        /// </summary>
        private Size? fixedSize = null;
        /// <summary>
        /// The edge on which the resizing is taking place (only a certain edge can be resized at a time).
        /// When mousing over a particular curser can only take flags Top, Left, Right, and Bottom.  Cursor can take flags TopRight, TopLeft, BottomRight, BottomLeft, etc. in additions to above
        /// </summary>
        private edge resizeEdge = edge.None;
        /// <summary>
        /// Point to hold our drag offset
        /// </summary>
        private Point? dragOffset = null;
        /// <summary>
        /// Whether to show the window contents while dragging
        /// </summary>
        private bool showContentsWhileDragging = true;
        /// <summary>
        /// Margin in which we can resize
        /// </summary>
        private int resizemargin = 8;
        /// <summary>
        /// The offset at which dragging starts
        /// </summary>
        private Point resizeOffset = new Point(-1, -1);
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;


        #endregion VARIABLES

        #region CONSTRUCTOR
        /// <summary>
        /// The order matters: InitializeComponent must create the panels and buttons before the
        /// rest of the constructor styles them.
        /// </summary>
        public SkinnableWindow()
        {
            InitializeComponent();
            // With UserPaint and AllPaintingInWmPaint the background erase message is skipped and
            // everything is drawn in OnPaint, which is where the special style paints its border
            // pieces.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            Text = MeldanixLocalization.GetString("title");
            if (AppSetting.SHOW_VERSION_IN_TITLE.BoolValue)
            {
                // The title gets a space and the version text appended only when the setting is
                // on.
                Text += " " + VersionUtility.GetMajorMinorBuildIDRevisionNumberOnly();
            }
            // Set our font
            Font = SmartFont.DefaultFont;
            // set button images
            minimizeButton.Image = minimizeImage;
            closeButton.Image = closeImage;
            restoreButton.Image = maximizeImage;
            // the special style has issues with transparency while dragging, so this fixes it
            if (AppSetting.WINDOW_SKINNABLE_STYLE_SPECIAL.BoolValue)
            {
                // In both of these cases live dragging is switched off, so header drags go through
                // the outline-form path in header_MouseMove and t_Tick.
                if (Environment.OSVersion.Version.Major == 6 && !Win32Interop.DwmIsCompositionEnabled())
                {
                    // vista and 7 without dwm composition cannot keep transparency in drag
                    showContentsWhileDragging = false;
                }
                else if (Environment.OSVersion.Version.Major == 5)
                {
                    // xp doesn't have dwm
                    showContentsWhileDragging = false;
                }
            }
            // Touch style takes precedence: with both settings on, no circle, clipping region or
            // extra MouseUp handler is set up here, though OnSizeChanged, OnPaint and CellPaint
            // still test the special setting on their own.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.touch)
            {
                this.Padding = new Padding(4);
                BorderColor = Color.FromArgb(20, 20, 20);
                headerTablePanel.BackColor = Color.FromArgb(20, 20, 20);
                // The chained assignment gives all three caption buttons the same 32 by 32 size.
                minimizeButton.Size = restoreButton.Size = closeButton.Size = new Size(32, 32);
                bodyLayoutPanel.AutoSize = true;
                bodyLayoutPanel.Dock = DockStyle.Fill;

            }
            else if (AppSetting.WINDOW_SKINNABLE_STYLE_SPECIAL.BoolValue)
            {
                // BorderColor and BackColor are one property, so after the next lines the form
                // surface ends up pixelsBorderColor and black remains only on the header.
                BorderColor = Color.FromArgb(0, 0, 0);
                headerTablePanel.BackColor = Color.Black;
                this.BackColor = pixelsBorderColor;
                pbCircle.Visible = true;
                pbCircle.BackColor = Color.Transparent;
                // The region depends on the current size and control positions, so it is built
                // here and rebuilt on every size change.
                this.SetClippingRegion();
                // Repaints after a header drag ends so the clipped corner and the circle are
                // redrawn.
                headerTablePanel.MouseUp += new MouseEventHandler(headerTablePanel_MouseUp);
            }
            else
            {
                BorderColor = AppSetting.COLOR_HEADER_FADE_BACKCOLOR.ColorValue;
                headerTablePanel.BackColor = AppSetting.COLOR_HEADER_FADE_BACKCOLOR.ColorValue;
            }
            mainPanel.BackColor = AppSetting.COLOR_BACKCOLOR.ColorValue;
            ForeColor = AppSetting.COLOR_FORECOLOR_TEXT.ColorValue;
            KeyPreview = true;
            // From here on PreFilterMessage sees each message of this thread's message loop before
            // it is dispatched to any control.
            WS.Application.AddMessageFilter(this);
            MouseHook.HookRec(this);
            // Replaces the designer icon with the icon associated with the running executable.
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(WS.Application.ExecutablePath);
            // Right to Left layout setting
            foreach (Control ctrl in this.Controls)
                ctrl.RightToLeft = MeldanixLocalization.IsRTLLanguage ? RightToLeft.Yes : ctrl.RightToLeft;
            this.RightToLeftLayout = MeldanixLocalization.IsRTLLanguage;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Special style lays the body out by hand. Example with a 896 by 701 form: body size is
        /// 896-4-2 = 890 by 701-4-2-15 = 680, placed at (3, 18); the 50 px circle goes to
        /// (3+890-80-50, 18-15) = (763, 3).
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (AppSetting.WINDOW_SKINNABLE_STYLE_SPECIAL.BoolValue)
            {
                this.bodyLayoutPanel.Size = new Size(this.Width - 2 * numPixelsForBorder - 2, this.Height - 2 * numPixelsForBorder - 2 - extraHeightForCircle);
                this.bodyLayoutPanel.Location = new Point(numPixelsForBorder + 1, 15 + numPixelsForBorder + 1);
                // Puts the circle 80 px left of the body's right edge and 15 px above the body
                // top, so it rises over the header's upper edge.
                this.pbCircle.Location = new Point(bodyLayoutPanel.Location.X + bodyLayoutPanel.Width - 80 - pbCircle.Width, bodyLayoutPanel.Location.Y - 15);
                // Rebuilt after the layout above because SetClippingRegion reads the new Width,
                // Height and control positions.
                this.SetClippingRegion();
            }
            // Called after the manual layout so SizeChanged subscribers see the final positions.
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Disable the MENU\MOVE
        /// </summary>
        private void DisableMenuMoveItem(WS.Message m)
        {
            // WM_INITMENUPOPUP
            if (0x0117 == m.Msg)
            {
                // SC_MOVE, MF_DISABLED | MF_GRAYED
                Win32Interop.EnableMenuItem(Win32Interop.GetSystemMenu(this.Handle, false), 0xF010, 3);
            }
        }



        /// <summary>
        /// Under IMessageFilter, returning true stops the message from being dispatched, so
        /// whatever HandleMessages returns decides whether the controls still receive it.
        /// </summary>
        public bool PreFilterMessage(ref WS.Message m)
        {
            return KeyboardActionDispatcher.HandleMessages(ref m);
        }

        /// <summary>
        /// Attached only in the special style; a full Refresh redraws the painted border and circle
        /// after a drag.
        /// </summary>
        private void headerTablePanel_MouseUp(object sender, MouseEventArgs e)
        {
            Refresh();
        }

        #endregion CONSTRUCTOR

        #region METHODS
        /// <summary>
        /// Sets the clipping region of this form
        /// </summary>
        private void SetClippingRegion()
        {
            // The overlay image is reloaded from settings on every call, including every resize.
            pbCircle.Image = AppSetting.APPLICATION_OVERLAY_ICON.ImageValue;
            // The header height doubles as the radius of the rounded top-left corner.
            int topHeight = headerTablePanel.Height;
            int top = bodyLayoutPanel.Location.Y;
            // set rounder clipping area
            Rectangle rect = new Rectangle(0, top - numPixelsForBorder - 1, this.Width, this.Height);
            // The region starts one pixel above the inset border, so the 15 px strip above the
            // body is cut away except for the circle cap added below.
            GraphicsPath gp = GraphicsUtility.RoundACorner(rect, topHeight, GraphicsUtility.CurveType.TopLeft);
            // add circle to clipping area
            Rectangle r = new Rectangle(pbCircle.Left, pbCircle.Top, pbCircle.Width, pbCircle.Height);
            // The circle's radius; the arc added below is the cap of the circle that sticks out
            // above the region's top line.
            double height = (double)pbCircle.Height / 2;
            // Distance from the circle centre down to the region top. Example: circle at Y 3, 50
            // px high, body top 18, border 2 gives 3+25-18+2+1 = 13.
            double dy = pbCircle.Location.Y + height - top + numPixelsForBorder + 1;
            // Needs dy between minus and plus the radius for Asin to give an angle; with 13/25 it
            // is about 0.547 rad.
            double angle = Math.Asin(dy / height);
            double startAngle = angle * 180 / Math.PI;
            // Continuing the example: start angle about 31.3 degrees, sweep about 117.4 degrees,
            // so the arc runs from about 211.3 to 328.7 degrees across the top of the circle.
            double sweepAngle = 180 - 2 * startAngle;
            gp.AddArc(r, (float)(180 + startAngle), (float)(sweepAngle));
            // Pixels outside this path are neither drawn nor hit-tested, which gives the window
            // its rounded corner and visible badge.
            this.Region = new Region(gp);


        }

        /// <summary>
        /// Override Createparams so we can implement style control through API
        /// </summary>
        protected override CreateParams CreateParams
        {
            // Style bits apply when the window handle is created; the system menu kept here is the
            // one DisableMenuMoveItem later edits.
            get
            {
                CreateParams cp = base.CreateParams;
                cp.Style |= 0x00080000;	// WS_SYSMENU
                cp.Style |= 0x00020000; // Enable minimize button
                cp.Style &= ~0x00010000;  // Remove the maximize box style
                return cp;
            }
        }

        /// <summary>
        /// Resizes an image
        /// </summary>
        private static System.Drawing.Image resizeImage(System.Drawing.Image source, int x, int y)
        {
            // The caller owns the returned bitmap and must dispose it; the source is stretched to
            // exactly x by y.
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(x, y);
            using (System.Drawing.Graphics grp = System.Drawing.Graphics.FromImage(bitmap))
            {
                grp.DrawImage(source, 0, 0, x, y);
            }
            return bitmap;
        }
        private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any close request before ExitInitiated is set is cancelled, so closing the window
            // always goes through ExitAction, like the close button.
            if (MainController.Instance.ExitInitiated == false)
            {
                // MainWindow must not close only Exit should be used.
                e.Cancel = true;
                // On an OS shutdown message the close is still cancelled but no second ExitAction
                // is queued.
                if (bIsLogoComplianceShutdown == false)
                {
                    MainController.Instance.ActionManager.Execute(new ExitAction(true));
                }
            }
        }

        private void MainWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees key presses before the focused control does.
            KeyboardActionDispatcher.HandleKeys(sender, e);
        }

        protected override void WndProc(ref WS.Message m)
        {
            // if the window manager (XP or Vista) is telling us to shutdown, then...
            if (bIsLogoComplianceShutdown == false)
            {
                // Once the flag is true IsShutdown is no longer called.
                bIsLogoComplianceShutdown = LogoComplianceManager.IsShutdown(m);
            }

            // Handle some special message to add custom behavior
            DisableMenuMoveItem(m);
            // Exceptions from default processing are logged as fatal and swallowed, so the message
            // loop keeps running.
            try
            {
                base.WndProc(ref m);
            }
            catch (Exception ex)
            {
                String error = "A known Microsoft .Net error: " + ex.Message + ex.Source + ex.StackTrace;
                LOG.Fatal(error);
            }
        }

        /// <summary>
        /// Builds a closed rounded rectangle clockwise from the top-left corner: four quarter arcs
        /// joined by straight edges. Example: radius 10 gives diameter 20 via the shift, and each
        /// corner arc fits a 20 by 20 square.
        /// </summary>
        private static GraphicsPath RoundRectanglePath(Rectangle rectangle, int radius)
        {
            GraphicsPath path = new GraphicsPath();
            int left = rectangle.Left;
            int top = rectangle.Top;
            int width = rectangle.Width;
            int height = rectangle.Height;
            int diameter = radius << 1;
            path.AddArc(left, top, diameter, diameter, 180, 90);
            path.AddLine(left + radius, top, left + width - radius, top);
            path.AddArc(left + width - diameter, top, diameter, diameter, 270, 90);
            path.AddLine(left + width, top + radius, left + width, top + height - radius);
            path.AddArc(left + width - diameter, top + height - diameter, diameter, diameter, 0, 90);
            path.AddLine(left + width - radius, top + height, left + radius, top + height);
            path.AddArc(left, top + height - diameter, diameter, diameter, 90, 90);
            path.AddLine(left, top + height - radius, left, top + radius);
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Makes an ellipse four times as wide and twice as tall, shifted left by two widths.
        /// Example: rectangle (0,0,100,40) gives ellipse (-200,0,400,80), centred on the
        /// rectangle's bottom-left corner.
        /// </summary>
        private static GraphicsPath CreateBottomRadialPath(Rectangle rectangle)
        {
            GraphicsPath path = new GraphicsPath();
            RectangleF rectF = (RectangleF)rectangle;
            rectF.X -= rectF.Width * 2;
            rectF.Width = 4 * rectF.Width;
            rectF.Height = 2 * rectF.Height;

            path.AddEllipse(rectF);
            return path;
        }
        #endregion METHODS

        #region IMainWindow implementation
        /// <summary>
        /// Gets or sets the control in this window
        /// </summary>
        public WS.Control Layout
        {
            get
            {
                // Reports null unless the panel holds exactly one control, so a cleared or mixed
                // panel has no layout.
                if (this.mainPanel.Controls.Count != 1)
                    return null;
                return this.mainPanel.Controls[0];
            }
            set
            {
                // A null value is ignored and leaves the current content in place.
                if (value != null)
                {
                    // Don't bother changing things if we already have this control as our sole interface
                    if (this.mainPanel.Controls.Count != 1 || value != this.mainPanel.Controls[0])
                    {
                        // Clear removes the old controls without disposing them, so a previous
                        // layout can be set again later.
                        this.mainPanel.Controls.Clear();
                        this.mainPanel.Controls.Add(value);
                        value.Dock = DockStyle.Fill;
                    }
                }

            }
        }
        /// <summary>
        /// Lets IMainWindow callers reach the underlying Form.
        /// </summary>
        public WS.Form AsForm()
        {
            return this;
        }

        /// <summary>
        /// Gets or sets the fixed size of this window.  When null, normal resizing applies
        /// </summary>
        public Size? FixedSize
        {
            get
            {
                return fixedSize;
            }
            set
            {
                fixedSize = value;
            }
        }


        #endregion IMainWindow

        #region UI EVENTS
        /// <summary>
        /// Occurs when the mouse is clicked while over the circle on the window border (or the header).  This allows the user to drag
        /// the window by the circle as well
        /// </summary>
        private void pbCircle_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a left press inside the disc (or the header band) starts a drag. Live dragging
            // stores the grab point in the sender's coordinates; outline dragging stores it in
            // form coordinates, because t_Tick subtracts it from the screen cursor.
            if (MouseEventOnCircleOrHeader(e.Location) && e.Button == MouseButtons.Left)
            {
                if (showContentsWhileDragging)
                    dragOffset = new Point(e.X, e.Y);
                else
                    dragOffset = this.PointToClient(pbCircle.PointToScreen(e.Location));
            }
        }

        /// <summary>
        /// Returns true if a mouse event occured on the circle of the window or near the header
        /// </summary>
        private bool MouseEventOnCircleOrHeader(Point point)
        {
            // checks for being in header first
            if (point.Y < bodyLayoutPanel.Location.Y + headerTablePanel.Height)
                return true;
            // then here, the weird narly math
            Point center = new Point((int)(pbCircle.Width / 2.0), (int)(pbCircle.Height / 2.0));
            // Radius taken from the width; the test is strict, so points on the rim miss. Example
            // with 50 by 50: point (25,2) gives 0+529 < 625, a hit.
            int radious = (int)(pbCircle.Width / 2.0);
            if ((Math.Pow(center.X - point.X, 2) + Math.Pow(center.Y - point.Y, 2)) < Math.Pow(radious, 2))
                return true;
            return false;

        }

        /// <summary>
        /// Occurs when the mouse moves over the curcle on the windows border circle (or the header).  This allows the user to drag the window by borders too.
        /// </summary>
        private void pbCircle_MouseMove(object sender, MouseEventArgs e)
        {
            header_MouseMove(sender, e);
        }

        /// <summary>
        /// Occurs when the mouse us released over the curcle on the windows border circle (or the header).
        /// </summary>
        private void pbCircle_MouseUp(object sender, MouseEventArgs e)
        {
            header_MouseUp(sender, e);
        }
        /// <summary>
        /// Occurs when the mouse is clicked while over the header.  Allows the user to drag the window
        /// </summary>
        private void header_MouseDown(object sender, MouseEventArgs e)
        {
            // Example for live mode: grabbing at (40,10) and moving to (45,12) later shifts the
            // form by (5,2), which puts the grab point back under the pointer.
            if (e.Button == MouseButtons.Left)
            {
                if (showContentsWhileDragging)
                    dragOffset = new Point(e.X, e.Y);
                else
                    dragOffset = this.PointToClient(headerTablePanel.PointToScreen(e.Location));
            }
        }

        /// <summary>
        /// Occurs when the mouse moves over the header.  Allows for window dragging
        /// </summary>
        private void header_MouseMove(object sender, MouseEventArgs e)
        {
            // Nothing happens until a left press has set dragOffset.
            if (dragOffset != null)
            {
                if (showContentsWhileDragging)
                {
                    this.Left += (e.X - dragOffset.Value.X);
                    this.Top += (e.Y - dragOffset.Value.Y);
                }
                else
                {
                    // The outline form and its timer are created once per drag; while borderForm
                    // exists, further moves do nothing here and the timer moves the outline.
                    if (borderForm == null)
                    {
                        borderForm = new Form();
                        borderForm.TopMost = true;
                        // Blue is both the back colour and the transparency key, so only the gray
                        // frame painted in borderForm_Paint is visible.
                        borderForm.BackColor = Color.Blue;
                        borderForm.Bounds = this.Bounds;
                        borderForm.FormBorderStyle = FormBorderStyle.None;
                        borderForm.Paint += new PaintEventHandler(borderForm_Paint);
                        borderForm.TransparencyKey = Color.Blue;
                        borderForm.ShowInTaskbar = false;
                        borderForm.StartPosition = FormStartPosition.Manual;
                        borderForm.Show();
                        // Polls every 20 ms until the left button is released; the timer stops
                        // itself in t_Tick.
                        Timer t = new Timer();
                        t.Interval = 20;
                        t.Tick += new EventHandler(t_Tick);
                        t.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Triggered while the form is dragged without showing its contents
        /// </summary>
        private void t_Tick(object sender, EventArgs e)
        {
            // Check if left button is down
            if ((Win32Interop.GetKeyState(Win32Interop.VirtualKey.LBUTTON) & 0x8000) != 0)
            {
                // If last location then move
                if (dragOffset != null)
                {
                    // Example: cursor at (500,300) with offset (120,10) puts the outline at
                    // (380,290).
                    borderForm.Location = new Point(Cursor.Position.X - dragOffset.Value.X, Cursor.Position.Y - dragOffset.Value.Y);
                }
            }
            else // Otherwise left button is up so move back window
            {
                // On release the timer stops, the real form jumps to the outline's place, the
                // outline is disposed and dragOffset cleared, ending the drag.
                Timer t = sender as Timer;
                if (t != null)
                    t.Stop();
                if (borderForm != null)
                {
                    this.Location = borderForm.Location;
                    borderForm.Dispose();
                    borderForm = null;
                }
                dragOffset = null;
            }
        }

        /// <summary>
        /// Triggered when the borderForm needs to be drawn
        /// </summary>
        private void borderForm_Paint(object sender, PaintEventArgs e)
        {
            // A 4 px pen is centred on edges that lie on the outline's outer bounds, so about 2 px
            // of each side is visible.
            System.Drawing.Graphics g = e.Graphics;
            // Put four lines around the border
            g.DrawRectangle(new Pen(Color.Gray, 4), 0, 0, borderForm.Width, borderForm.Height);

        }

        /// <summary>
        /// Occurs when the mouse is released while over the header
        /// </summary>
        private void header_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends a live drag; in outline mode t_Tick also clears dragOffset when it sees the
            // button up.
            if (e.Button == MouseButtons.Left)
                dragOffset = null;
        }

        /// <summary>
        /// Start resizing if necessary
        /// </summary>
        private void SkinnableWindow_MouseDown(object sender, MouseEventArgs e)
        {
            // Don't resize if we don't allow it
            if (allowResize)
            {
                // A press within resizemargin (8 px) of any edge starts a resize. Example with
                // Width 896: e.X 890 gives 898 >= 896, the right edge, and resizeOffset.X becomes
                // -6.
                if (e.X + resizemargin >= Width || e.Y + resizemargin >= Height || e.X - resizemargin < 0 || e.Y - resizemargin < 0)
                {
                    resizing = true;
                    // Offsets and edges are reset first; right is tested before left and bottom
                    // before top, so on a window under 16 px only one of each pair is used.
                    resizeOffset.X = resizeOffset.Y = 0;
                    resizeEdge = edge.None;
                    if (e.X + resizemargin >= Width)
                    {
                        resizeOffset.X = e.X - Width;
                        resizeEdge |= edge.Right;
                    }
                    else if (e.X - resizemargin < 0)
                    {
                        resizeOffset.X = e.X;
                        resizeEdge |= edge.Left;
                    }
                    if (e.Y + resizemargin >= Height)
                    {
                        resizeOffset.Y = e.Y - Height;
                        resizeEdge |= edge.Bottom;
                    }
                    else if (e.Y - resizemargin < 0)
                    {
                        resizeOffset.Y = e.Y;
                        resizeEdge |= edge.Top;
                    }
                }
            }
        }

        /// <summary>
        /// Stop resizing
        /// </summary>
        private void SkinnableWindow_MouseUp(object sender, MouseEventArgs e)
        {
            resizing = false;
            resizeOffset.X = resizeOffset.Y = 0;
            resizeEdge = edge.None;
        }

        /// <summary>
        /// Do the resizing stuff
        /// </summary>
        private void SkinnableWindow_MouseMove(object sender, MouseEventArgs e)
        {
            // Example for the right edge: pressed at x 890 with offset -6, moving to x 920 sets
            // Width to 926, keeping the grab point 6 px inside the edge.
            int x = e.X, y = e.Y, xOffset = resizeOffset.X, yOffset = resizeOffset.Y;
            if (resizing)
            {
                // Resize along the edges being dragged
                SuspendLayout();
                if (Convert.ToBoolean(resizeEdge & edge.Right))
                    Width = (x - xOffset);
                if (Convert.ToBoolean(resizeEdge & edge.Bottom))
                    Height = (y - yOffset);
                if (Convert.ToBoolean(resizeEdge & edge.Left))
                {
                    // Both branches move the left edge by x - xOffset; the first reads Width back
                    // after assigning, so if the form limits the new width Left moves only by the
                    // change actually applied.
                    if (x > 0)
                    {
                        int diff = Width;
                        Width -= (x - xOffset);
                        Left += diff - Width;
                    }
                    else
                    {
                        Left += (x - xOffset);
                        Width -= (x - xOffset);
                    }
                }
                if (Convert.ToBoolean(resizeEdge & edge.Top))
                {
                    // Same scheme as the left edge, for the top edge and Height.
                    if (y > 0)
                    {
                        int diff = Height;
                        Height -= (y - yOffset);
                        Top += diff - Height;
                    }
                    else
                    {
                        Top += (y - yOffset);
                        Height -= (y - yOffset);
                    }
                }
                // Layout resumes once after every edge is applied, then Refresh redraws the custom
                // border at once.
                ResumeLayout();
                Refresh();
            }
            else if (WindowState == FormWindowState.Normal && allowResize) // Don't resize if we don't allow it
            {
                // Only the cursor is set here, in the normal state: corners get diagonal cursors,
                // left and right edges horizontal, top and bottom vertical.
                if (x + resizemargin >= this.Width || y + resizemargin >= this.Height || x - resizemargin < 0 || y - resizemargin < 0)
                {
                    if (e.X + resizemargin >= Width)
                    {
                        if (e.Y + resizemargin >= Height)
                            Cursor = Cursors.SizeNWSE;
                        else if (e.Y - resizemargin < 0)
                            Cursor = Cursors.SizeNESW;
                        else
                            Cursor = Cursors.SizeWE;
                    }
                    else if (e.X - resizemargin < 0)
                    {
                        if (e.Y + resizemargin >= Height)
                            Cursor = Cursors.SizeNESW;
                        else if (e.Y - resizemargin < 0)
                            Cursor = Cursors.SizeNWSE;
                        else
                            Cursor = Cursors.SizeWE;
                    }
                    else if (e.Y + resizemargin >= Height)
                    {
                        Cursor = Cursors.SizeNS;
                    }
                    else if (e.Y - resizemargin < 0)
                    {
                        Cursor = Cursors.SizeNS;
                    }
                    // Each qualifying move starts its own 50 ms timer; each one stops itself once
                    // the pointer is back inside the margin and no resize is running.
                    Timer t = new Timer();
                    t.Interval = 50;
                    t.Tick += new EventHandler(unStickCursor_Tick);
                    t.Start();
                }
            }
        }

        /// <summary>
        /// Method to fix browsers that get the cursor stuck in a resize state because they consume mouse move events before we get to see them
        /// </summary>
        private void unStickCursor_Tick(object sender, EventArgs e)
        {
            // Cursor.Position is in screen coordinates, so it is converted to client coordinates
            // before the margin test.
            Point mousePoint = this.PointToClient(Cursor.Position);

            if (!resizing && mousePoint.X + resizemargin < this.Width && mousePoint.Y + resizemargin < this.Height && mousePoint.X - resizemargin >= 0 && mousePoint.Y - resizemargin >= 0)
            {
                Cursor = Cursors.Default;
                (sender as Timer).Stop(); // Finish this timer
            }
        }
        /// <summary>
        /// Occurs when the minimize button is clicked
        /// </summary>
        private void minimizeButton_Click(object sender, EventArgs e)
        {
            // Check to make sure it was a left click
            MouseEventArgs me = e as MouseEventArgs;
            // A Click with no mouse arguments, or with another button, is ignored.
            if (me != null && me.Button == MouseButtons.Left)
                WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Occurs when the restore button is clicked
        /// </summary>
        private void restoreButton_Click(object sender, EventArgs e)
        {
            // Only if we allow resizing should we restore on click
            if (AllowResize)
            {
                // Toggles between normal and maximized; the icon shows the action the next click
                // will perform.
                if (WindowState == FormWindowState.Normal)
                {
                    WindowState = FormWindowState.Maximized;
                    restoreButton.Image = restoreImage;
                }
                else
                {
                    WindowState = FormWindowState.Normal;
                    restoreButton.Image = maximizeImage;
                }
            }
        }

        /// <summary>
        /// Occurs when the close button is clicked
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            // Check to make sure it was a left click
            MouseEventArgs me = e as MouseEventArgs;
            // Same exit path that FormClosing uses for a close request.
            if (me != null && me.Button == MouseButtons.Left)
                MainController.Instance.ActionManager.Execute(new ExitAction(true));
        }

        /// <summary>
        /// Occurs when the mouse enters a button
        /// </summary>
        private void DPB_MouseEnter(object sender, EventArgs e)
        {
            DynamicPictureBox d = sender as DynamicPictureBox;
            if (d != null)
            {
                d.StartGrow();
            }
        }

        /// <summary>
        /// Occurs when the mouse leaves a button
        /// </summary>
        private void DPB_MouseLeave(object sender, EventArgs e)
        {
            DynamicPictureBox d = sender as DynamicPictureBox;
            if (d != null)
            {
                d.StartShrink();
            }
        }

        /// <summary>
        /// Trickery to imitate double clicking an actual window (restore on double click of the bar)
        /// </summary>
        private void SkinnableWindow_DoubleClick(object sender, EventArgs e)
        {
            // Only if we allow resizing should we restore on click
            // Also only resize when double clicking on bar
            if (AllowResize && PointToClient(Cursor.Position).Y - resizemargin < 0 && WindowState == FormWindowState.Maximized)
            {
                // Reached only when maximized and the double click is within 8 px of the top, so
                // here it restores; the header's own double click calls restoreButton_Click
                // directly and toggles both ways.
                restoreButton_Click(sender, e);
            }
        }

        #endregion

        /// <summary>
        /// Handle paint for the tablelayout and paint the rounder
        /// </summary>
        private void headerTablePanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            // In the special style column 1, the minimize button's cell, draws two arcs from 180
            // to 270 degrees on a circle twice the header height across: a blue one border+1 px
            // wide and a thin gray one shifted 1 px inward.
            if (AppSetting.WINDOW_SKINNABLE_STYLE_SPECIAL.BoolValue)
            {
                if (e.Column == 1)
                {
                    SolidBrush brush = new SolidBrush(pixelsBorderColor);
                    Pen p = new Pen(brush, numPixelsForBorder + 1);
                    e.Graphics.DrawArc(p, new Rectangle(-2, -2, headerTablePanel.Height * 2, headerTablePanel.Height * 2), 180, 90);

                    e.Graphics.DrawArc(new Pen(new SolidBrush(innerPixelBorderColor)), new Rectangle(-1, -1, headerTablePanel.Height * 2, headerTablePanel.Height * 2), 180, 90);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Painted beneath the child controls and only in the special style; the geometry
            // matches the positions OnSizeChanged assigns.
            if (AppSetting.WINDOW_SKINNABLE_STYLE_SPECIAL.BoolValue)
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.Black), new Rectangle(pbCircle.Location.X, bodyLayoutPanel.Location.Y, pbCircle.Width, pbCircle.Height)); // fill area behind circle with black
                e.Graphics.DrawRectangle(new Pen(new SolidBrush(innerPixelBorderColor)), bodyLayoutPanel.Location.X - 1, bodyLayoutPanel.Location.Y - 1, bodyLayoutPanel.Width + 2, bodyLayoutPanel.Height + 2);
                e.Graphics.FillRectangle(new SolidBrush(pixelsBorderColor), new Rectangle(0, 15, 23, 22)); // fill in curved part
            }
            base.OnPaint(e);
        }

        private void SkinnableWindow_Move(object sender, EventArgs e)
        {
            // Invalidates on every move so the custom border is repainted at the new place.
            Invalidate();
        }

        private void SkinnableWindow_Activated(object sender, EventArgs e)
        {
            // Redraws fully on activation so the painted border and header are current.
            Refresh();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer container and what it holds; the base call then disposes
            // the form and its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SkinnableWindow));
            this.pbCircle = new System.Windows.Forms.PictureBox();
            this.bodyLayoutPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.headerTablePanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.minimizeButton = new meldanix.views.custom.controls.DynamicPictureBox();
            this.restoreButton = new meldanix.views.custom.controls.DynamicPictureBox();
            this.closeButton = new meldanix.views.custom.controls.DynamicPictureBox();
            this.mainPanel = new meldanix.views.custom.controls.DoubleBufferedPanel(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pbCircle)).BeginInit();
            this.bodyLayoutPanel.SuspendLayout();
            this.headerTablePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbCircle
            // 
            this.pbCircle.Location = new System.Drawing.Point(698, 1);
            this.pbCircle.Margin = new System.Windows.Forms.Padding(0);
            this.pbCircle.Name = "pbCircle";
            this.pbCircle.Size = new System.Drawing.Size(50, 50);
            this.pbCircle.TabIndex = 1;
            this.pbCircle.TabStop = false;
            this.pbCircle.Visible = false;
            this.pbCircle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbCircle_MouseMove);
            this.pbCircle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbCircle_MouseDown);
            this.pbCircle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbCircle_MouseUp);
            // 
            // bodyLayoutPanel
            // 
            this.bodyLayoutPanel.ColumnCount = 1;
            this.bodyLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bodyLayoutPanel.Controls.Add(this.headerTablePanel, 0, 0);
            this.bodyLayoutPanel.Controls.Add(this.mainPanel, 0, 1);
            this.bodyLayoutPanel.Location = new System.Drawing.Point(7, 32);
            this.bodyLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.bodyLayoutPanel.Name = "bodyLayoutPanel";
            this.bodyLayoutPanel.RowCount = 2;
            this.bodyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bodyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bodyLayoutPanel.Size = new System.Drawing.Size(880, 660);
            this.bodyLayoutPanel.TabIndex = 0;
            // 
            // headerTablePanel
            // 
            this.headerTablePanel.AutoSize = true;
            this.headerTablePanel.BackColor = System.Drawing.SystemColors.Control;
            this.headerTablePanel.ColumnCount = 4;
            this.headerTablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.headerTablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.headerTablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.headerTablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.headerTablePanel.Controls.Add(this.minimizeButton, 1, 0);
            this.headerTablePanel.Controls.Add(this.restoreButton, 2, 0);
            this.headerTablePanel.Controls.Add(this.closeButton, 3, 0);
            this.headerTablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.headerTablePanel.Location = new System.Drawing.Point(0, 0);
            this.headerTablePanel.Margin = new System.Windows.Forms.Padding(0);
            this.headerTablePanel.Name = "headerTablePanel";
            this.headerTablePanel.RowCount = 1;
            this.headerTablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.headerTablePanel.Size = new System.Drawing.Size(880, 25);
            this.headerTablePanel.TabIndex = 0;
            this.headerTablePanel.DoubleClick += new System.EventHandler(this.restoreButton_Click);
            this.headerTablePanel.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.headerTablePanel_CellPaint);
            this.headerTablePanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.header_MouseMove);
            this.headerTablePanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.header_MouseDown);
            this.headerTablePanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.header_MouseUp);
            // 
            // minimizeButton
            // 
            this.minimizeButton.AnimationInterval = 25;
            this.minimizeButton.BackColor = System.Drawing.Color.Transparent;
            this.minimizeButton.CurrentStep = 0;
            this.minimizeButton.Image = null;
            this.minimizeButton.Location = new System.Drawing.Point(817, 3);
            this.minimizeButton.Name = "minimizeButton";
            this.minimizeButton.PercentageFinal = 100D;
            this.minimizeButton.PercentageInitial = 80D;
            this.minimizeButton.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_CENTER;
            this.minimizeButton.Size = new System.Drawing.Size(16, 16);
            this.minimizeButton.TabIndex = 0;
            this.minimizeButton.TabStop = false;
            this.minimizeButton.TimeToFinishAnimation = 0.1D;
            this.minimizeButton.ToolTipText = "";
            this.minimizeButton.MouseLeave += new System.EventHandler(this.DPB_MouseLeave);
            this.minimizeButton.Click += new System.EventHandler(this.minimizeButton_Click);
            this.minimizeButton.MouseEnter += new System.EventHandler(this.DPB_MouseEnter);
            // 
            // restoreButton
            // 
            this.restoreButton.AnimationInterval = 25;
            this.restoreButton.BackColor = System.Drawing.Color.Transparent;
            this.restoreButton.CurrentStep = 0;
            this.restoreButton.Image = null;
            this.restoreButton.Location = new System.Drawing.Point(839, 3);
            this.restoreButton.Name = "restoreButton";
            this.restoreButton.PercentageFinal = 100D;
            this.restoreButton.PercentageInitial = 80D;
            this.restoreButton.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_CENTER;
            this.restoreButton.Size = new System.Drawing.Size(16, 16);
            this.restoreButton.TabIndex = 0;
            this.restoreButton.TabStop = false;
            this.restoreButton.TimeToFinishAnimation = 0.1D;
            this.restoreButton.ToolTipText = "";
            this.restoreButton.MouseLeave += new System.EventHandler(this.DPB_MouseLeave);
            this.restoreButton.Click += new System.EventHandler(this.restoreButton_Click);
            this.restoreButton.MouseEnter += new System.EventHandler(this.DPB_MouseEnter);
            // 
            // closeButton
            // 
            this.closeButton.AnimationInterval = 25;
            this.closeButton.BackColor = System.Drawing.Color.Transparent;
            this.closeButton.CurrentStep = 0;
            this.closeButton.Image = null;
            this.closeButton.Location = new System.Drawing.Point(861, 3);
            this.closeButton.Name = "closeButton";
            this.closeButton.PercentageFinal = 100D;
            this.closeButton.PercentageInitial = 80D;
            this.closeButton.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_CENTER;
            this.closeButton.Size = new System.Drawing.Size(16, 16);
            this.closeButton.TabIndex = 0;
            this.closeButton.TabStop = false;
            this.closeButton.TimeToFinishAnimation = 0.1D;
            this.closeButton.ToolTipText = "";
            this.closeButton.MouseLeave += new System.EventHandler(this.DPB_MouseLeave);
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            this.closeButton.MouseEnter += new System.EventHandler(this.DPB_MouseEnter);
            // 
            // mainPanel
            // 
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 25);
            this.mainPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(880, 635);
            this.mainPanel.TabIndex = 1;
            this.mainPanel.ThisThumbScroll = true;
            // 
            // SkinnableWindow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(896, 701);
            this.Controls.Add(this.pbCircle);
            this.Controls.Add(this.bodyLayoutPanel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SkinnableWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SkinnableWindow";
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SkinnableWindow_MouseUp);
            this.DoubleClick += new System.EventHandler(this.SkinnableWindow_DoubleClick);
            this.Activated += new System.EventHandler(this.SkinnableWindow_Activated);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SkinnableWindow_MouseDown);
            this.Move += new System.EventHandler(this.SkinnableWindow_Move);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_FormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SkinnableWindow_MouseMove);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainWindow_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pbCircle)).EndInit();
            this.bodyLayoutPanel.ResumeLayout(false);
            this.bodyLayoutPanel.PerformLayout();
            this.headerTablePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Holds the header in an autosized first row and the main panel in a filling second row;
        /// the special style sizes and places it in OnSizeChanged.
        /// </summary>
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel bodyLayoutPanel;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel headerTablePanel;
        /// <summary>
        /// Holds the single content control managed by the Layout property.
        /// </summary>
        private meldanix.views.custom.controls.DoubleBufferedPanel mainPanel;
        private meldanix.views.custom.controls.DynamicPictureBox minimizeButton;
        private meldanix.views.custom.controls.DynamicPictureBox restoreButton;
        private meldanix.views.custom.controls.DynamicPictureBox closeButton;
        /// <summary>
        /// Stays hidden unless the constructor chooses the special style.
        /// </summary>
        private System.Windows.Forms.PictureBox pbCircle;

        #endregion
        #region IMainWindow explicit Implementation
        /// <summary>
        /// Explicit IMainWindow members simply forward to the Form's own members; they are
        /// reachable only through an IMainWindow reference.
        /// </summary>
        Point IMainWindow.Location
        {
            get
            {
                return this.Location;
            }
            set
            {
                this.Location = value;
            }
        }

        Size IMainWindow.Size
        {
            get
            {
                return this.Size;
            }
            set
            {
                this.Size = value;
            }
        }

        int IMainWindow.Width
        {
            get
            {
                return this.Width;
            }
            set
            {
                this.Width = value;
            }
        }

        int IMainWindow.Height
        {
            get
            {
                return this.Height;
            }
            set
            {
                this.Height = value;
            }
        }

        FormWindowState IMainWindow.WindowState
        {
            get
            {
                return this.WindowState;
            }
            set
            {
                this.WindowState = value;
            }
        }

        WS.Padding IMainWindow.Margin
        {
            get
            {
                return this.Margin;
            }
            set
            {
                this.Margin = value;
            }
        }

        /// <summary>
        /// Adding or removing a handler here attaches it to or detaches it from the Form's own Load
        /// event.
        /// </summary>
        event EventHandler IMainWindow.Load
        {
            add
            {
                this.Load += value;
            }
            remove
            {
                this.Load -= value;
            }
        }
#endregion
    }
}
