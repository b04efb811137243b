/*
 * Implements the application's main window as a form with no native frame: it draws its own header
 * row with minimize, maximize/restore and close picture buttons, and hosts one content control in
 * the body panel. Edge resizing is done by hand. MouseDown within resizemargin pixels of an edge
 * records the grabbed edges and the grab offset, MouseMove resizes and repositions the form, and
 * MouseUp clears that state. Dragging the header either moves the form directly or moves a
 * transparent top-most outline that the real form jumps to on release. Close requests become an
 * ExitAction unless exit has already begun or WndProc has flagged a shutdown message.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.controllers.actions.utility;
using meldanix.controllers.keyboard;
using meldanix.controllers.logocompliance;
using meldanix.helpers;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using log4net;

namespace meldanix.views.windows.main
{
    public class BorderlessWindow : Form, IMainWindow, IMessageFilter
    {
        private static log4net.ILog __log = null;
        /// <summary>
        /// Creates the logger on first use and reuses it after that.
        /// </summary>
        private static ILog LOG { get { if (__log == null) { __log = LogManager.GetLogger(typeof(BorderlessWindow)); } return __log; } }

        /// <summary>
        /// Latched to true by WndProc once LogoComplianceManager.IsShutdown reports a message.
        /// After that, FormClosing still cancels the close but no longer starts an ExitAction.
        /// </summary>
        private bool bIsLogoComplianceShutdown = false;
        private bool allowResize = true;
        /// <summary>
        /// Width in pixels of the band along each edge where a press starts a resize and the cursor
        /// becomes a sizing arrow.
        /// </summary>
        private int resizemargin = 8;
        private bool bHideTitleBar = false;
        private bool showContentsWhileDragging = false;

        // resizing.
        private bool resizing = false;
        /// <summary>
        /// Distance from the grab point to the edge being dragged, in client coordinates. It is
        /// negative for the right and bottom edges, so MouseMove can keep the grab point at the
        /// same spot relative to that edge.
        /// </summary>
        private Point resizeOffset = new Point(-1, -1);
        private edge resizeEdge;

        // dragging.
        private Point? dragOffset = null;
        /// <summary>
        /// Outline window that exists only while an outline-mode header drag is in progress. It is
        /// created on the first header MouseMove and disposed by t_Tick when the left button is
        /// released.
        /// </summary>
        private Form borderForm = null;

        /// <summary>
        /// Loaded when the field is initialized, before the constructor body runs. The restore
        /// button swaps between maximizeImage and restoreImage as the window state toggles.
        /// </summary>
        private Image minimizeImage = ImageManager.GetImage("minimize_button");
        private Image maximizeImage = ImageManager.GetImage("maximize_button");
        private Image closeImage = ImageManager.GetImage("close_button");
        private Image restoreImage = ImageManager.GetImage("restore_button");

        /// <summary>
        /// Bit flags combined with |=, so a corner grab holds two values, for example Right|Bottom.
        /// </summary>
        enum edge
        {
            Top = 1,
            Right = 2,
            Bottom = 4,
            Left = 8,
            None = 0
        }

        public BorderlessWindow()
        {
            // Must run first, because AssignImages and the RTL settings below touch controls that
            // InitializeComponent creates.
            InitializeComponent();

            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);

            AssignImages();

            // Replaces the icon set by the designer resources with the one associated with the
            // running executable.
            this.Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            // set windows layout based on RTL languages
            RightToLeft = MeldanixLocalization.IsRTLLanguage ? RightToLeft.Yes : this.RightToLeft;
            this.RightToLeftLayout = MeldanixLocalization.IsRTLLanguage;

            this.KeyPreview = true;
            // From here on, every message the application's message loop retrieves passes through
            // PreFilterMessage. Dispose removes the filter again.
            Application.AddMessageFilter(this);
        }

        void AssignImages()
        {
            this.minimizeButton.Image = this.minimizeImage;
            this.closeButton.Image = this.closeImage;
            this.restoreButton.Image = this.maximizeImage;
        }

        /// <summary>
        /// Getter returns the body panel's child only when there is exactly one, otherwise null.
        /// Setter clears the panel and docks the new control to fill it, does nothing when that
        /// control is already the sole child, and ignores null.
        /// </summary>
        public Control Layout
        {
            get
            {
                if (this.mainPanel.Controls.Count != 1)
                {
                    return null;
                }
                return this.mainPanel.Controls[0];
            }
            set
            {
                if (value != null)
                {
                    if ((this.mainPanel.Controls.Count != 1) || (value != this.mainPanel.Controls[0]))
                    {
                        this.mainPanel.Controls.Clear();
                        this.mainPanel.Controls.Add(value);
                        value.Dock = DockStyle.Fill;
                    }
                }
            }
        }

        public Form AsForm()
        {
            return this;
        }

        private Size? fixedSize = null;
        public Size? FixedSize
        {
            get
            {
                return this.fixedSize;
            }
            set
            {
                this.fixedSize = value;
            }
        }


        /// <summary>
        /// Returning true stops the message from being dispatched to any control, so whatever the
        /// dispatcher reports as handled never reaches this form's KeyDown.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            bool bWasKeyboardMacroHandled = KeyboardActionDispatcher.HandleMessages(ref m);
            return bWasKeyboardMacroHandled; // true = we handled it!
        }

        /// <summary>
        /// Starts from the base parameters, ORs in two window-style bits and clears a third, so the
        /// native window carries those style flags even though FormBorderStyle is None.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.Style |= 0x80000;
                createParams.Style |= 0x20000;
                createParams.Style &= ~0x10000;
               
                return createParams;
            }
        }

        public bool AllowResize
        {
            get
            {
                return this.allowResize;
            }
            set
            {
                // The restore button is hidden whenever resizing is disallowed.
                // restoreButton_Click and the double-click handler also check this flag.
                this.allowResize = value;
                this.restoreButton.Visible = value;
            }
        }

        /// <summary>
        /// allows hiding the title bar of the application
        /// </summary>
        public bool EnableTitleBar
        {
            get
            {
                return this.bHideTitleBar;
            }
            set
            {
                // The value is stored in bHideTitleBar and returned unchanged. true shows and
                // enables the header row, false hides it.
                this.bHideTitleBar = value;
                this.headerTablePanel.Enabled = value;
                this.headerTablePanel.Visible = value;
            }
        }

        private void BorderlessWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close is cancelled until the controller reports that exit has started.
            // Otherwise an ExitAction is queued instead, so closing goes through the controller's
            // exit path rather than straight to Form closing.
            if (!MainController.Instance.ExitInitiated)
            {
                e.Cancel = true;
                if (!this.bIsLogoComplianceShutdown)
                {
                    MainController.Instance.ActionManager.Execute(new ExitAction(true));
                }
            }
        }

        private void BorderlessWindow_DoubleClick(object sender, EventArgs e)
        {
            if (this.AllowResize)
            {
                // Only a double-click within the top resizemargin pixels of a maximized window
                // restores it. For example, with margin 8, a click at client Y 5 gives 5 - 8 < 0.
                if ((this.PointToClient(Cursor.Position).Y - this.resizemargin < 0) &&
                    this.WindowState == FormWindowState.Maximized)
                {
                    this.restoreButton_Click(sender, e);
                }
            }
        }

        private void BorderlessWindow_KeyDown(object sender, KeyEventArgs e)
        {
            KeyboardActionDispatcher.HandleKeys(sender, e);
        }

        private void BorderlessWindow_MouseDown(object sender, MouseEventArgs e)
        {
            // A press counts as a resize when it lies within the margin of any edge. The X tests
            // are if/else, so right wins over left on a form narrower than twice the margin, and
            // the same goes for bottom over top. Example with width 900 and margin 8: a press at X
            // 895 sets Right with offset 895 - 900 = -5.
            if (this.allowResize)
            {
                if ((e.X + resizemargin >= this.Width) ||
                    (e.Y + resizemargin >= this.Height) ||
                    (e.X - resizemargin < 0) ||
                    (e.Y - resizemargin < 0))
                {
                    this.resizing = true;
                    this.resizeOffset.X = this.resizeOffset.Y = 0;
                    this.resizeEdge = edge.None;

                    if (e.X + resizemargin >= this.Width)
                    {
                        this.resizeOffset.X = e.X - this.Width;
                        this.resizeEdge |= edge.Right;
                    }
                    else if (e.X - resizemargin < 0)
                    {
                        this.resizeOffset.X = e.X;
                        this.resizeEdge |= edge.Left;
                    }
                    if (e.Y + resizemargin >= this.Height)
                    {
                        this.resizeOffset.Y = e.Y - this.Height;
                        this.resizeEdge |= edge.Bottom;
                    }
                    else if (e.Y - resizemargin < 0)
                    {
                        this.resizeOffset.Y = e.Y;
                        this.resizeEdge |= edge.Top;
                    }
                }
            }
        }

        private void BorderlessWindow_MouseMove(object sender, MouseEventArgs e)
        {
            // Mouse coordinates are relative to the form's current client area, and that area
            // itself moves when the left or top edge is dragged.
            int x = e.X;
            int y = e.Y;
            int ox = this.resizeOffset.X;
            int oy = this.resizeOffset.Y;

            if (this.resizing)
            {
                this.SuspendLayout();
                if (Convert.ToBoolean(this.resizeEdge & edge.Right))
                {
                    // Continuing the example with offset -5: moving to X 950 gives Width = 950 -
                    // (-5) = 955, so the edge stays 5 px right of the cursor.
                    this.Width = x - ox;
                }
                if (Convert.ToBoolean(this.resizeEdge & edge.Bottom))
                {
                    this.Height = y - oy;
                }
                if (Convert.ToBoolean(this.resizeEdge & edge.Left))
                {
                    // When shrinking (x > 0), Left shifts by the width actually lost, not by x -
                    // ox, so a width clamped at MinimumSize 800 does not slide the form. Example
                    // with offset 3: x 13 shrinks Width by 10 and Left moves right by the same 10
                    // if not clamped. x -7 grows Width by 10 and moves Left by -10.
                    if (x > 0)
                    {
                        int oldWidth = this.Width;
                        this.Width -= x - ox;
                        this.Left += (oldWidth - this.Width);
                    }
                    else
                    {
                        this.Left += x - ox;
                        this.Width -= x - ox;
                    }
                }
                if (Convert.ToBoolean(this.resizeEdge & edge.Top))
                {
                    // Mirrors the left-edge logic vertically, so a clamp at the 600 minimum height
                    // stops the top edge from moving.
                    if (y > 0)
                    {
                        int oldHeight = this.Height;
                        this.Height -= y - oy;
                        this.Top += (oldHeight - this.Height);
                    }
                    else
                    {
                        this.Top += y - oy;
                        this.Height -= y - oy;
                    }
                }
                this.ResumeLayout();
                this.Refresh();
            }
            else
            {
                // The hover cursor is only set in Normal state. Right/bottom and left/top corners
                // get SizeNWSE, the other two corners SizeNESW, and plain side bands get SizeWE or
                // SizeNS.
                if ((this.WindowState == FormWindowState.Normal) &&
                    this.allowResize)
                {
                    // fixes the cursor from sticking.
                    if (x + resizemargin >= this.Width ||
                        y + resizemargin >= this.Height ||
                        x - resizemargin < 0 ||
                        y - resizemargin < 0)
                    {
                        if (e.X + resizemargin >= this.Width)
                        {
                            if (e.Y + resizemargin >= this.Height)
                            {
                                this.Cursor = Cursors.SizeNWSE;
                            }
                            else if (e.Y - resizemargin < 0)
                            {
                                this.Cursor = Cursors.SizeNESW;
                            }
                            else
                            {
                                this.Cursor = Cursors.SizeWE;
                            }
                        }
                        else if (e.X - resizemargin < 0)
                        {
                            if (e.Y + resizemargin >= this.Height)
                            {
                                this.Cursor = Cursors.SizeNESW;
                            }
                            else if (e.Y - resizemargin < 0)
                            {
                                this.Cursor = Cursors.SizeNWSE;
                            }
                            else
                            {
                                this.Cursor = Cursors.SizeWE;
                            }
                        }
                        else if (e.Y + resizemargin >= this.Height)
                        {
                            this.Cursor = Cursors.SizeNS;
                        }
                        else if (e.Y - resizemargin < 0)
                        {
                            this.Cursor = Cursors.SizeNS;
                        }

                        // Each qualifying move starts a 50 ms polling timer. unStickCursor_Tick
                        // resets the cursor once the pointer is back inside the margin, which
                        // MouseMove alone cannot do after the pointer leaves the form.
                        Timer t = new Timer();
                        t.Interval = 50;
                        t.Tick += new EventHandler(unStickCursor_Tick);
                        t.Start();
                    }
                }
            }
        }
        
        private void BorderlessWindow_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends any resize. MouseMove checks the resizing flag first, so later moves only
            // update the hover cursor.
            this.resizing = false;
            this.resizeOffset.X = this.resizeOffset.Y = 0;
            this.resizeEdge = edge.None;
        }

        private void BorderlessWindow_Move(object sender, EventArgs e)
        {
            this.Invalidate(); //this was added to fix an obscure issue where part of the window frame was cut out after moving the window back and forth.
        }

        protected override void WndProc(ref Message m)
        {
            // Each message is checked until one is reported as a shutdown. After that the flag
            // stays set and later messages are no longer checked.
            if (!this.bIsLogoComplianceShutdown)
            {
                this.bIsLogoComplianceShutdown = LogoComplianceManager.IsShutdown(m);
            }

            try
            {
                // Exceptions thrown while the base class handles a message are logged and
                // swallowed, so they do not propagate out of the window procedure.
                base.WndProc(ref m);
            }
            catch (Exception ex)
            {
                LOG.Fatal("A known Microsoft .Net error: " + ex.Message + ex.Source + ex.StackTrace);
            }
        }

        private void unStickCursor_Tick(object sender, EventArgs e)
        {
            Point pregion = PointToClient(Cursor.Position);
            // Stops this timer only when no resize is running and the cursor is at least
            // resizemargin pixels inside every edge. Otherwise it keeps polling every 50 ms.
            if (!this.resizing && pregion.X + resizemargin < this.Width && pregion.Y + resizemargin < this.Height && pregion.X - resizemargin >= 0 && pregion.Y - resizemargin >= 0)
            {
                this.Cursor = Cursors.Default;
                (sender as Timer).Stop();
            }
        }

        private void headerTablePanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
        }

        public void headerTablePanel_MouseDown(object sender, MouseEventArgs e)
        {
            Control c = sender as Control;
            // Only the left button starts a drag. The offset is the grab point in the header's
            // coordinates when contents move live, and in the form's client coordinates when the
            // outline is used.
            if (e.Button == MouseButtons.Left)
            {
                if (this.showContentsWhileDragging)
                {
                    this.dragOffset = new Point(e.X, e.Y);
                }
                else
                {
                    this.dragOffset = this.PointToClient(c.PointToScreen(e.Location));
                }
            }
        }

        public void headerTablePanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.dragOffset != null)
            {
                // In live mode, each move shifts the form by the cursor's displacement from the
                // grab point, which keeps the grab point under the cursor.
                if (this.showContentsWhileDragging)
                {
                    this.Left = this.Left + (e.X - this.dragOffset.Value.X);
                    this.Top = this.Top + (e.Y - this.dragOffset.Value.Y);
                }
                else
                {
                    // Only the first move of a drag creates the outline. Its blue background
                    // equals TransparencyKey, so only the gray frame from borderForm_Paint shows
                    // over the real window.
                    if (this.borderForm == null)
                    {
                        this.borderForm = new Form();
                        this.borderForm.TopMost = true;
                        this.borderForm.BackColor = Color.Blue;
                        this.borderForm.Bounds = this.Bounds;
                        this.borderForm.FormBorderStyle = FormBorderStyle.None;
                        this.borderForm.Paint += new PaintEventHandler(borderForm_Paint);
                        this.borderForm.TransparencyKey = Color.Blue;
                        this.borderForm.ShowInTaskbar = false;
                        this.borderForm.StartPosition = FormStartPosition.Manual;
                        this.borderForm.Show();

                        // setup a timer to watch for the mouse moving.
                        Timer Ton = new Timer();
                        Ton.Interval = 20;
                        Ton.Tick += new EventHandler(t_Tick);
                        Ton.Start();
                    }
                }
            }
        }

        private void t_Tick(object sender, EventArgs e)
        {
            // The high-order bit of GetKeyState's result is set while the left mouse button is
            // held. Polling it lets the drag continue even when mouse events go elsewhere.
            if ((Win32Interop.GetKeyState(Win32Interop.VirtualKey.LBUTTON) & 0x8000) != 0)
            {
                // mouse down!
                if (this.dragOffset != null)
                {
                    // Places the outline so the grab point stays under the screen cursor. For
                    // example, cursor (500, 300) with offset (40, 10) puts the outline at (460,
                    // 290).
                    this.borderForm.Location = new Point(Cursor.Position.X - this.dragOffset.Value.X, Cursor.Position.Y - this.dragOffset.Value.Y);
                }
            }
            else
            {
                Timer t = sender as Timer;
                if (t != null)
                {
                    t.Stop();
                }
                if (this.borderForm != null)
                {
                    // On release, the real form jumps to the outline's last location before the
                    // outline is disposed, and the drag state is cleared.
                    this.Location = this.borderForm.Location;
                    this.borderForm.Dispose();
                    this.borderForm = null;
                }
                dragOffset = null;
            }
        }

        private void borderForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Outlines the form's full bounds with a 4-px gray pen.
            g.DrawRectangle(new Pen(Color.Gray, 4), 0, 0, this.borderForm.Width, this.borderForm.Height);
        }

        public void headerTablePanel_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Clears the offset, which stops live dragging. In outline mode the timer still
                // sees the button released on its next tick and moves the real form.
                dragOffset = null;
            }
        }

        public void minimizeButton_Click(object sender, System.EventArgs e)
        {
            // Acts only on a left-button mouse click. A Click raised with plain EventArgs does
            // nothing here.
            MouseEventArgs mouseClick = e as MouseEventArgs;
            if (mouseClick != null)
            {
                if (mouseClick.Button == MouseButtons.Left)
                {
                    this.WindowState = FormWindowState.Minimized;
                }
            }
        }

        /// <summary>
        /// Also reached from a header double-click and from BorderlessWindow_DoubleClick. Any state
        /// other than Normal, including Minimized, goes to Normal and shows the maximize image.
        /// </summary>
        public void restoreButton_Click(object sender, System.EventArgs e)
        {
            if (this.AllowResize)
            {
                if (this.WindowState == FormWindowState.Normal)
                {
                    this.WindowState = FormWindowState.Maximized;
                    this.restoreButton.Image = restoreImage;
                }
                else
                {
                    this.WindowState = FormWindowState.Normal;
                    this.restoreButton.Image = maximizeImage;
                }
            }
        }

        public void closeButton_Click(object sender, System.EventArgs e)
        {
            // Like minimize, this acts only on a left-button MouseEventArgs. It then goes through
            // the same ExitAction that FormClosing uses.
            MouseEventArgs mouseClick = e as MouseEventArgs;
            if (mouseClick != null)
            {
                if (mouseClick.Button == MouseButtons.Left)
                {
                    MainController.Instance.ActionManager.Execute(new ExitAction(true));
                }
            }
        }

        #region IMainWindow Members

        /// <summary>
        /// Explicit IMainWindow members forward straight to the Form's own properties and Load
        /// event, so callers that only hold the interface act on this form.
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

        event EventHandler IMainWindow.Load
        {
            add
            {
                base.Load += value;
            }
            remove
            {
                base.Load -= value;
            }
        }

        Rectangle IMainWindow.Bounds
        {
            get { return this.Bounds; }
            set { this.Bounds = value; }
        }

        #endregion

        private void PictureBox_MouseEnter(object sender, EventArgs e)
        {
            // Hover animation for the three header buttons: grow on enter, shrink on leave.
            // Senders that are not DynamicPictureBox are ignored.
            DynamicPictureBox picture_box = sender as DynamicPictureBox;
            if (picture_box != null)
            {
                picture_box.StartGrow();
            }
        }

        private void PictureBox_MouseLeave(object sender, EventArgs e)
        {
            DynamicPictureBox picture_box = sender as DynamicPictureBox;
            if (picture_box != null)
            {
                picture_box.StartShrink();
            }
        }

        #region IMainWindow Members


        Padding IMainWindow.Margin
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

        #endregion


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs whether or not disposing is true, undoing the AddMessageFilter in the
            // constructor so PreFilterMessage stops being called.
            Application.RemoveMessageFilter(this);
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private DoubleBufferedTableLayoutPanel bodyLayoutPanel;
        private DoubleBufferedTableLayoutPanel headerTablePanel;
        private DoubleBufferedPanel mainPanel;
        private DynamicPictureBox minimizeButton;
        private DynamicPictureBox restoreButton;
        private DynamicPictureBox closeButton;

        /// <summary>
        /// The body table has an auto-sized header row over a fill row for mainPanel. The header's
        /// first column takes all spare width, which pushes the three 16 px buttons to the right.
        /// MinimumSize 800x600 bounds the manual resizing above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BorderlessWindow));
            this.bodyLayoutPanel = new DoubleBufferedTableLayoutPanel(this.components);
            this.headerTablePanel = new DoubleBufferedTableLayoutPanel(this.components);
            this.minimizeButton = new DynamicPictureBox();
            this.restoreButton = new DynamicPictureBox();
            this.closeButton = new DynamicPictureBox();
            this.mainPanel = new DoubleBufferedPanel(this.components);
            this.bodyLayoutPanel.SuspendLayout();
            this.headerTablePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bodyLayoutPanel
            // 
            this.bodyLayoutPanel.BackColor = Color.Transparent;
            this.bodyLayoutPanel.ColumnCount = 1;
            this.bodyLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.bodyLayoutPanel.Controls.Add(this.headerTablePanel, 0, 0);
            this.bodyLayoutPanel.Controls.Add(this.mainPanel, 0, 1);
            this.bodyLayoutPanel.Dock = DockStyle.Fill;
            this.bodyLayoutPanel.Location = new Point(0, 0);
            this.bodyLayoutPanel.Margin = new Padding(0);
            this.bodyLayoutPanel.Name = "bodyLayoutPanel";
            this.bodyLayoutPanel.RowCount = 2;
            this.bodyLayoutPanel.RowStyles.Add(new RowStyle());
            this.bodyLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.bodyLayoutPanel.Size = new Size(896, 701);
            this.bodyLayoutPanel.TabIndex = 0;
            // 
            // headerTablePanel
            // 
            this.headerTablePanel.ColumnCount = 4;
            this.headerTablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.headerTablePanel.ColumnStyles.Add(new ColumnStyle());
            this.headerTablePanel.ColumnStyles.Add(new ColumnStyle());
            this.headerTablePanel.ColumnStyles.Add(new ColumnStyle());
            this.headerTablePanel.Controls.Add(this.minimizeButton, 1, 0);
            this.headerTablePanel.Controls.Add(this.restoreButton, 2, 0);
            this.headerTablePanel.Controls.Add(this.closeButton, 3, 0);
            this.headerTablePanel.Dock = DockStyle.Fill;
            this.headerTablePanel.Location = new Point(0, 0);
            this.headerTablePanel.Margin = new Padding(0);
            this.headerTablePanel.Name = "headerTablePanel";
            this.headerTablePanel.RowCount = 1;
            this.headerTablePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.headerTablePanel.Size = new Size(896, 25);
            this.headerTablePanel.TabIndex = 0;
            this.headerTablePanel.DoubleClick += new EventHandler(this.restoreButton_Click);
            this.headerTablePanel.CellPaint += new TableLayoutCellPaintEventHandler(this.headerTablePanel_CellPaint);
            this.headerTablePanel.MouseMove += new MouseEventHandler(this.headerTablePanel_MouseMove);
            this.headerTablePanel.MouseDown += new MouseEventHandler(this.headerTablePanel_MouseDown);
            this.headerTablePanel.MouseUp += new MouseEventHandler(this.headerTablePanel_MouseUp);
            // 
            // minimizeButton
            // 
            this.minimizeButton.AnimationInterval = 25;
            this.minimizeButton.BackColor = Color.Transparent;
            this.minimizeButton.CurrentStep = 0;
            this.minimizeButton.Image = null;
            this.minimizeButton.Location = new Point(833, 3);
            this.minimizeButton.Name = "minimizeButton";
            this.minimizeButton.PercentageFinal = 100D;
            this.minimizeButton.PercentageInitial = 80D;
            this.minimizeButton.PictureAlignment = PictureAlignments.MIDDLE_CENTER;
            this.minimizeButton.Size = new Size(16, 16);
            this.minimizeButton.TabIndex = 0;
            this.minimizeButton.Text = "dynamicPictureBox1";
            this.minimizeButton.TimeToFinishAnimation = 0.2;
            this.minimizeButton.ToolTipText = "";
            this.minimizeButton.MouseLeave += new EventHandler(this.PictureBox_MouseLeave);
            this.minimizeButton.Click += new EventHandler(this.minimizeButton_Click);
            this.minimizeButton.MouseEnter += new EventHandler(this.PictureBox_MouseEnter);
            // 
            // restoreButton
            // 
            this.restoreButton.AnimationInterval = 25;
            this.restoreButton.BackColor = Color.Transparent;
            this.restoreButton.CurrentStep = 0;
            this.restoreButton.Image = null;
            this.restoreButton.Location = new Point(855, 3);
            this.restoreButton.Name = "restoreButton";
            this.restoreButton.PercentageFinal = 100D;
            this.restoreButton.PercentageInitial = 80D;
            this.restoreButton.PictureAlignment = PictureAlignments.MIDDLE_CENTER;
            this.restoreButton.Size = new Size(16, 16);
            this.restoreButton.TabIndex = 1;
            this.restoreButton.Text = "dynamicPictureBox2";
            this.restoreButton.TimeToFinishAnimation = 0.2;
            this.restoreButton.ToolTipText = "";
            this.restoreButton.MouseLeave += new EventHandler(this.PictureBox_MouseLeave);
            this.restoreButton.Click += new EventHandler(this.restoreButton_Click);
            this.restoreButton.MouseEnter += new EventHandler(this.PictureBox_MouseEnter);
            // 
            // closeButton
            // 
            this.closeButton.AnimationInterval = 25;
            this.closeButton.BackColor = Color.Transparent;
            this.closeButton.CurrentStep = 0;
            this.closeButton.Image = null;
            this.closeButton.Location = new Point(877, 3);
            this.closeButton.Name = "closeButton";
            this.closeButton.PercentageFinal = 100D;
            this.closeButton.PercentageInitial = 80D;
            this.closeButton.PictureAlignment = PictureAlignments.MIDDLE_CENTER;
            this.closeButton.Size = new Size(16, 16);
            this.closeButton.TabIndex = 2;
            this.closeButton.Text = "dynamicPictureBox3";
            this.closeButton.TimeToFinishAnimation = 0.2;
            this.closeButton.ToolTipText = "";
            this.closeButton.MouseLeave += new EventHandler(this.PictureBox_MouseLeave);
            this.closeButton.Click += new EventHandler(this.closeButton_Click);
            this.closeButton.MouseEnter += new EventHandler(this.PictureBox_MouseEnter);
            // 
            // mainPanel
            // 
            this.mainPanel.Dock = DockStyle.Fill;
            this.mainPanel.Location = new Point(3, 28);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new Size(890, 670);
            this.mainPanel.TabIndex = 1;
            this.mainPanel.ThisThumbScroll = true;
            // 
            // BorderlessWindow
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(896, 701);
            this.Controls.Add(this.bodyLayoutPanel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(800, 600);
            this.Name = "BorderlessWindow";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "BorderlessWindow";
            this.MouseUp += new MouseEventHandler(this.BorderlessWindow_MouseUp);
            this.DoubleClick += new EventHandler(this.BorderlessWindow_DoubleClick);
            this.MouseDown += new MouseEventHandler(this.BorderlessWindow_MouseDown);
            this.Move += new EventHandler(this.BorderlessWindow_Move);
            this.FormClosing += new FormClosingEventHandler(this.BorderlessWindow_FormClosing);
            this.MouseMove += new MouseEventHandler(this.BorderlessWindow_MouseMove);
            this.KeyDown += new KeyEventHandler(this.BorderlessWindow_KeyDown);
            this.bodyLayoutPanel.ResumeLayout(false);
            this.headerTablePanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
