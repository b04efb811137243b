/*
 * Shows a web browser in a separate borderless form, kept off the taskbar, whose TransparencyKey
 * colour is rendered see-through. That form is kept over this control's screen area, so the page
 * appears drawn in place. Inside the form, a scrolling panel holds a top-docked table: row 0
 * carries an optional TopControl and row 1 the browser. The browser's own scrollbars are off, so
 * the panel scrolls everything together. FormFinder waits until the control reaches a top-level
 * Form, then makes it the owner and follows its moves and activation. Setting DocumentText
 * measures the HTML in a throwaway browser, then loads it in the real one, shows the form and
 * sizes the table.
 */
using meldanix.controllers;
using meldanix.helpers;
using meldanix.interfaces;
using meldanix.models.properties;
using meldanix.views.custom.utilities;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace meldanix.views.custom.controls.webbrowser
{
    public class TransparentWebBrowser : System.Windows.Forms.UserControl
    {
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(TransparentWebBrowser));

        /// <summary>
        /// The visible browser. It is created in the field initializer so the constructor can
        /// configure it and place it in the table.
        /// </summary>
        private IWebBrowser webBrowser = WebBrowserAdapaterFactory.CreateInstance();
        /// <summary>
        /// Pixels of this colour in the overlay form become transparent. TransparentColor keeps it
        /// in sync with form.TransparencyKey.
        /// </summary>
        private Color transparentColor = Color.White;

        /// <summary>
        /// A separate top-level window that actually displays the browser. It is not a child of
        /// this control, so FormLocationChanged and FormSizeChanged must copy position and size
        /// over to it.
        /// </summary>
        private Form form = new Form();
        private DoubleBufferedPanel panel = new DoubleBufferedPanel();
        private DoubleBufferedTableLayoutPanel table = new DoubleBufferedTableLayoutPanel();
        /// <summary>
        /// The current occupant of table row 0; null when there is none.
        /// </summary>
        private Control topControl;

        public TransparentWebBrowser()
        {
            form.BackColor = AppSetting.COLOR_BACKCOLOR.ColorValue;
            form.ForeColor = AppSetting.COLOR_FORECOLOR_TEXT.ColorValue;
            form.Font = SmartFont.DefaultFont;
            form.FormBorderStyle = FormBorderStyle.None;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.Manual;
            form.TransparencyKey = transparentColor;

            panel.AutoScroll = true;
            panel.AutoSize = false;
            panel.Dock = DockStyle.Fill;
            panel.ThisThumbScroll = true;
            panel.SizeChanged += new EventHandler(panel_SizeChanged);

            table.AutoSize = false;
            table.ColumnCount = 1;
            table.ColumnStyles.Add(new ColumnStyle());
            table.Dock = DockStyle.Top;
            table.RowCount = 2;
            table.RowStyles.Add(new RowStyle());
            table.RowStyles.Add(new RowStyle());

            webBrowser.ScrollBarsEnabled = false;
            webBrowser.Dock = DockStyle.Fill;

            // The browser goes in row 1, leaving row 0 for TopControl.
            table.Controls.Add(webBrowser.GetControl(), 0, 1);
            panel.Controls.Add(table);
            form.Controls.Add(panel);

            this.BackColor = Color.Transparent;
            // The top-level form is usually unknown at construction, so FormFinder runs once the
            // parent chain changes.
            this.ParentChanged += new EventHandler(FormFinder);
            this.LocationChanged += new EventHandler(FormLocationChanged);
            this.SizeChanged += new EventHandler(FormSizeChanged);

            // When focus enters the browser, ThisGotFocus hands it back to the owner form.
            webBrowser.GotFocus += new EventHandler(ThisGotFocus);
        }

        /// <summary>
        /// Sets the table height to the page's scroll height plus the top control's height, so the
        /// panel's scrollbar covers both. Example: a 900-pixel page with a 40-pixel top control
        /// gives 940. Each term is read in its own try block, so a missing document or a null
        /// topControl only drops that term; if both fail, the height is 0.
        /// </summary>
        private void panel_SizeChanged(object sender, EventArgs e)
        {
            int height = 0;

            try
            {
                height += webBrowser.Document.BodyScrollRectangle.Size.Height;
            }
            catch (Exception ex)
            {
                LOG.Debug(ex);
            }

            try
            {
                height += topControl.Height;
            }
            catch (Exception ex)
            {
                LOG.Debug(ex);
            }

            table.Height = height;
        }

        public string DocumentText
        {
            set
            {
                // A separate browser instance loads the text first only to learn its scroll
                // height. Once that load completes, the height is applied to the real browser
                // before it loads the same text.
                IWebBrowser wb = WebBrowserAdapaterFactory.CreateInstance();

                wb.DocumentText = value;
                wb.DocumentCompleted += delegate(Object a, WebBrowserDocumentCompletedEventArgs b)
                {
                    // Pre-sizes the real browser to the height measured by the throwaway browser.
                    webBrowser.Size = new Size(0, wb.Document.BodyScrollRectangle.Size.Height);
                    webBrowser.DocumentText = value;
                    webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser_DocumentCompleted);
                };
            }
        }

        public IWebBrowser WebBrowser
        {
            get { return webBrowser; }
        }

        /// <summary>
        /// Shows the overlay form only after the real load completes. A one-shot timer then re-runs
        /// the height calculation 100 ms later, stopping itself on its first tick, so the table is
        /// sized against the rendered document.
        /// </summary>
        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            form.Show();
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 100;
            t.Tick += delegate(Object a, EventArgs b)
            {
                t.Stop();
                panel_SizeChanged(null, null);
            };
            t.Start();
        }

        /// <summary>
        /// Polls every 20 ms until the left mouse button is released, so a click or drag inside the
        /// page finishes first. If the browser still has focus after that, focus returns to the
        /// owner form and the overlay repaints.
        /// </summary>
        private void ThisGotFocus(object sender, EventArgs e)
        {
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 20;
            t.Tick += delegate(Object a, EventArgs b)
            {
                if (Win32Interop.GetKeyState(Win32Interop.VirtualKey.LBUTTON) != Win32Interop.KeyState.PRESSED)
                {
                    t.Stop();
                    if (webBrowser != null && webBrowser.Focused && form != null && form.Owner != null)
                    {
                        form.Owner.Focus();
                        form.Refresh();
                    }
                }
            };
            t.Start();
        }

        /// <summary>
        /// Swapping removes the old control from row 0 before adding the new one. Assigning the
        /// same control does nothing, and null just clears the row. Layout is suspended around the
        /// swap so the table lays out once.
        /// </summary>
        public Control TopControl
        {
            get { return topControl; }
            set
            {
                if (topControl != value)
                {
                    table.SuspendLayout();
                    table.Controls.Remove(topControl);
                    if (value != null)
                        table.Controls.Add(value, 0, 0);
                    table.ResumeLayout();
                    topControl = value;
                }
            }
        }

        [
         Browsable(true),
         RefreshProperties(RefreshProperties.All),
         EditorBrowsable(EditorBrowsableState.Always),
         Category("Appearance"),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
        ]
        public Color TransparentColor
        {
            get { return transparentColor; }
            set
            {
                // TransparencyKey is reassigned only when the colour actually changes.
                if (transparentColor != value)
                {
                    transparentColor = value;
                    form.TransparencyKey = transparentColor;
                }
            }
        }

        /// <summary>
        /// Handles the parent chain in two cases. If the control already has a top-level control,
        /// the overlay subscribes to its moves and activation and takes it as owner, which keeps
        /// the overlay above it. Otherwise the handler is unhooked here and hooked on the outermost
        /// ancestor instead, so the check retries when that ancestor gets a parent; this repeats
        /// until the chain reaches a form.
        /// </summary>
        private void FormFinder(object sender, EventArgs e)
        {
            Control control = sender as Control;
            if (control != null)
            {
                control.ParentChanged -= new EventHandler(FormFinder);

                if (control.TopLevelControl != null)
                {
                    control.TopLevelControl.LocationChanged += new EventHandler(FormLocationChanged);
                    ((Form)control.TopLevelControl).Activated += new EventHandler(FormGotFocus);
                    form.Owner = control.TopLevelControl as Form;
                }
                else if (control.Parent != null)
                {
                    while (control.Parent != null)
                    {
                        control = control.Parent;
                    }
                    control.ParentChanged += new EventHandler(FormFinder);
                }
            }
        }

        private void FormLocationChanged(object sender, EventArgs e)
        {
            if (form != null)
            {
                // PointToScreen(Point.Empty) is this control's top-left corner in screen
                // coordinates, so the overlay sits exactly over it. This handler serves both this
                // control's moves and the owner form's moves.
                form.Location = this.PointToScreen(Point.Empty);
            }
        }

        private void FormGotFocus(object sender, EventArgs e)
        {
            if (form != null && form.Owner != null)
            {
                form.Owner.Refresh();
            }
        }

        private void FormSizeChanged(object sender, EventArgs e)
        {
            if (form != null)
            {
                // Keeps the overlay's bounds equal to this control's screen rectangle, position
                // and size together.
                form.Bounds = new Rectangle(this.PointToScreen(Point.Empty), this.Size);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The overlay is a separate window, so it must be hidden and disposed here or it would
            // stay on screen. Its handlers on the owner are removed first so the owner no longer
            // holds references back to this control.
            if (disposing)
            {
                if (form != null)
                {
                    form.Visible = false;
                }
                // Detaches the caller's top control from the table, so disposing the form does not
                // dispose that control along with its children.
                TopControl = null;
                if (form != null)
                {
                    form.Visible = false;
                    if (form.Owner != null)
                    {
                        form.Owner.LocationChanged -= new EventHandler(FormLocationChanged);
                        form.Owner.Activated -= new EventHandler(FormGotFocus);
                    }
                    form.Dispose();
                    form = null;
                }
                if (webBrowser != null)
                {
                    webBrowser.GotFocus -= new EventHandler(ThisGotFocus);
                    (webBrowser as IDisposable).Dispose();
                    webBrowser = null;
                }
                this.LocationChanged -= new EventHandler(FormLocationChanged);
                this.SizeChanged -= new EventHandler(FormSizeChanged);
            }
            base.Dispose(disposing);
        }
    }
}
