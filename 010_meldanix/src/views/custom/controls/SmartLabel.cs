/*
 * Extends Label with colors taken from application settings, high-contrast recoloring and
 * automatic fitting of text. Changes to text, font, size or layout, and the three layout setters,
 * all run resize. resize either searches for the largest font that fits (HillClimbRecursive over
 * FontSizeComparer), or grows the height to fit the wrapped text and can queue one deferred parent
 * layout through a 50 ms timer. The constructor subscribes to a global display-settings event, and
 * Dispose unsubscribes. Fonts are set through SmartFont because the Font setter throws. Right
 * clicks are dropped unless AllowRightClick is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using meldanix.models.properties;
using meldanix.interfaces;
using meldanix.controllers;
using meldanix.views.custom.utilities;
using meldanix.helpers.Utilities;

namespace meldanix.views.custom.controls
{
    public class SmartLabel: Label, utilities.DialogStyle.IDialogStyleSupported
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(SmartLabel));
        private readonly ToolTip toolTip = new ToolTip();


        private bool allowRightClick;

        private bool applyDialogStyle = true;

        private bool autoSizeVertical;
        private bool useDynamicFontSize;
        private bool postResizeParentLayout;

        private bool renderAntialiased;

        private bool titleStyle;
        private bool accessible = true;

        /// <summary>
        /// Last color assigned through SmartColor. Its setter also copies the color to ForeColor.
        /// </summary>
        private Color smartColor;

        private bool dialogStyle;

        /// <summary>
        /// Timer that defers the parent's layout. InitializeComponent creates it with a 50 ms
        /// interval, and it is disposed with components.
        /// </summary>
        private System.Windows.Forms.Timer layoutTimer;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// True from scheduling a parent layout until PerformParentLayout finishes. This keeps at
        /// most one layout pending, and resizes caused by the parent's own layout don't queue
        /// another.
        /// </summary>
        private bool performingParentLayout;

        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public bool AllowRightClick
        {
            get { return allowRightClick; }
            set { allowRightClick = value; }
        }

        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Layout")]
        public bool AutoSizeVertical
        {
            get { return autoSizeVertical; }
            // Each layout setter reruns resize at once with the new value.
            set { autoSizeVertical = value; resize(); }
        }

        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Layout")]
        public bool UseDynamicFontSize
        {
            get { return useDynamicFontSize; }
            set { useDynamicFontSize = value; resize(); }
        }

        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Layout")]
        public bool PostResizeParentLayout
        {
            get { return postResizeParentLayout; }
            set { postResizeParentLayout = value; resize(); }
        }

        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Appearance")]
        public bool Antialiased
        {
            get { return renderAntialiased; }
            set { renderAntialiased = value; }
        }

        [DefaultValue("")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Appearance")]
        public string ToolTipText
        {
            get { return toolTip.GetToolTip(this); }
            set { toolTip.SetToolTip(this, value); }
        }

        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Appearance")]
        public bool TitleStyle
        {
            get { return titleStyle; }
            set
            {
                // Runs only on a real change. Turning it on applies the title text color; turning
                // it off applies the normal text color. Both go through SmartColor, which also
                // sets ForeColor. Whichever of TitleStyle or DialogStyle changed last decides the
                // color, and turning either off restores the normal color even if the other is
                // still on. If the setting can't be read, the color stays as it was.
                if (titleStyle != value)
                {
                    titleStyle = value;
                    if (titleStyle)
                    {
                        try
                        {
                            ForeColor = SmartColor = AppSetting.COLOR_FORECOLOR_TEXT_TITLE.ColorValue;
                        }
                        catch (Exception e)
                        {
                            LOG.Info("Swallowed exception: " + e);
                        }
                    }
                    else
                    {
                        try
                        {
                            ForeColor = SmartColor = AppSetting.COLOR_FORECOLOR_TEXT.ColorValue;
                        }
                        catch (Exception e)
                        {
                            LOG.Info("Swallowed exception: " + e);
                        }
                    }
                }
            }
        }

        [DefaultValue(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Appearance")]
        public bool HighContrastAccessible
        {
            get { return accessible; }
            set { accessible = value; }
        }

        [DefaultValue("")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Appearance")]
        public Color SmartColor
        {
            get
            {
                return smartColor;
            }
            set
            {
                smartColor = value;
                ForeColor = value;
            }
        }

        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Appearance")]
        public bool DialogStyle
        {
            get { return dialogStyle; }
            set
            {
                // Same pattern as TitleStyle, but with the dialog text color.
                if (dialogStyle != value)
                {
                    dialogStyle = value;
                    if (dialogStyle)
                    {
                        try
                        {
                            ForeColor = SmartColor = AppSetting.COLOR_FORECOLOR_TEXT_DIALOG.ColorValue;
                        }
                        catch (Exception e)
                        {
                            LOG.Info("Swallowed exception: " + e);
                        }
                    }
                    else
                    {
                        try
                        {
                            ForeColor = SmartColor = AppSetting.COLOR_FORECOLOR_TEXT.ColorValue;
                        }
                        catch (Exception e)
                        {
                            LOG.Info("Swallowed exception: " + e);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Member of the dialog-style interface. Children are always reported as taking the dialog
        /// style.
        /// </summary>
        public bool ApplyDialogStyleToChildren { get { return true; } }
        public bool ApplyDialogStyle { get { return applyDialogStyle; }
            set { applyDialogStyle = value; }
        }


        /// <summary>
        /// Used in the constructor, on every paint and on display-settings changes, but only while
        /// HighContrastAccessible is true.
        /// </summary>
        private readonly HighContrastManager hcm = new HighContrastManager();

        public SmartLabel()
        {
            InitializeComponent();

            // UserPaint with double buffering lets OnPaint set smoothing and high-contrast colors
            // before the base Label paints.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            this.toolTip.ShowAlways = true;
            this.toolTip.OwnerDraw = true;
            this.toolTip.Draw += new DrawToolTipEventHandler(toolTip_Draw);
            
            // Text is drawn with GDI through TextRenderer, matching the TextRenderer measurements
            // in resize. With UseMnemonic off, an ampersand shows as written.
            UseCompatibleTextRendering = false;
            UseMnemonic = false;

            try
            {
                this.ForeColor = SmartColor = AppSetting.COLOR_FORECOLOR_TEXT.ColorValue;
            }
            catch (Exception e)
            {
                LOG.Info("Swallowed exception: " + e);
            }

            //if the display settings changed, we need to update!
            try
            {
                // The handler is attached to a shared singleton, so Dispose must remove it, or the
                // event keeps a reference to this label. Any failure here is logged, and the label
                // works without the handler.
                MainController.Instance.ViewController.MessageFilter.DisplaySettingsChanged +=
                    new EventHandler(MessageFilter_DisplaySettingsChanged);

                if (this.HighContrastAccessible)
                {
                    hcm.DisplayColorScheme(this);
                }
            }
            catch (Exception e)
            {
                LOG.Info("Swallowed exception: " + e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // A new delegate for the same method and target equals the one added, so this
                    // removes the subscription.
                    MainController.Instance.ViewController.MessageFilter.DisplaySettingsChanged -=
                        new EventHandler(MessageFilter_DisplaySettingsChanged);
                }
                catch (Exception e)
                {
                    LOG.Info("Swallowed exception: " + e);
                }
            }
            base.Dispose(disposing);
        }

        //when the display settings have changed on the host PC fix our colors
        private void MessageFilter_DisplaySettingsChanged(object sender, EventArgs e)
        {
            if (HighContrastAccessible)
            {
                hcm.DisplayColorScheme(this);
            }
        }

        private static void toolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.Graphics.FillRectangle(SystemBrushes.Info, e.Bounds);
            e.DrawBorder();

            var flags = TextFormatFlags.Default;
            if (MeldanixLocalization.IsRTLLanguage)
            {
                flags = TextFormatFlags.Right | TextFormatFlags.RightToLeft;
            }

            e.DrawText(flags);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Font Font
        {
            get { return base.Font; }
            // Every assignment to Font throws. SmartFont sets base.Font instead, and resize may
            // also replace base.Font directly.
            set { throw new ApplicationException("Please use SmartFont instead"); }
        }

        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(true)]
        [Category("Appearance")]
        public SmartFont SmartFont
        {
            get { return smartFont; }
            set
            {
                smartFont = value;
                // value must not be null, since its Font is read at once.
                base.Font = value.Font;
            }
        }

        private SmartFont smartFont = new SmartFont();

        protected override void OnFontChanged(EventArgs e)
        {
            // Font, size, text and layout changes each call resize before the base handler. resize
            // itself changes the font, height or width, which brings control back into these
            // handlers.
            resize();

            base.OnFontChanged(e);
        }

        protected override void OnResize(EventArgs e)
        {
            resize();

            base.OnResize(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            resize();

            base.OnTextChanged(e);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            resize();

            base.OnLayout(levent);
        }

        private void resize()
        {

            //Resize font to use full space
            if (this.UseDynamicFontSize)
            {
                // HillClimbRecursive returns tenths of a point, so 130 gives 13.0 pt. The result
                // is kept at 1 pt or more.
                var fontSize = this.HillClimbRecursive(1) / 10.0f;

                var font = new System.Drawing.Font(this.Font.FontFamily,
                    Math.Max(fontSize, 1.0f), this.Font.Style);
                // Mono raises FontChanged for an equal font too; set it only when it differs
                if (!font.Equals(base.Font)) base.Font = font;
                else font.Dispose();
            }
            else if (this.AutoSizeVertical)
            {
                //Resize Height
                var containerSize = (SizeF)this.GetPreferredSize(new Size(this.Width, int.MaxValue));
                // Width of the text wrapped to the current width, used below so the label only ever
                // widens and never shrinks.
                var stringSize = (SizeF)TextRenderer.MeasureText(this.Text, this.Font,
                    new Size(this.Width, int.MaxValue), TextFormatFlags.WordBreak);
                // Height becomes the preferred height at the current width. A parent layout is
                // queued only when PostResizeParentLayout is set, none is running or pending, and
                // starting the timer succeeds. A failure clears the flag so a later resize can try
                // again.
                if (this.AutoSizeVertical)
                {
                    this.Height = (int)containerSize.Height;
                    //Delay Resizing the parent, resizing a label in some instances
                    //can cause the parent to be resized (we dont want that, we only want this label)
                    if (postResizeParentLayout && !performingParentLayout && !layoutTimer.Enabled)
                    {
                        performingParentLayout = true;
                        try
                        {
                           
                            layoutTimer.Enabled = true;
                        }
                        catch (Exception e)
                        {
                            performingParentLayout = false;
                            LOG.Error("SmartLabel " + Text + " Could not start Timer for Parent layout: " + e);
                        }
                    }
                }

                // Uses the wrapped text width measured above, so the label only widens. A 120-wide
                // text in a 100-wide label makes it 120; a 60-wide text leaves it at 100.
                this.Width = Math.Max((int)stringSize.Width, this.Width);


            }
        }

        private void PerformParentLayout(object sender, System.EventArgs e)
        {
           
            // Disabling the timer first makes each scheduled layout run once.
            layoutTimer.Enabled = false;
            if (this.Parent != null)
            {
                this.Parent.PerformLayout();
            }
            performingParentLayout = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Antialiasing only changes the Graphics settings handed on to the base Label paint.
            if (this.renderAntialiased)
            {
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            }

            // Colors are reapplied on every paint while HighContrastAccessible is true.
            if (this.HighContrastAccessible)
            {
                hcm.DisplayColorScheme(this);
            }

            base.OnPaint(e);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);

            // Clearing and then restoring the text makes the tooltip show again after a click.
            string oldValue = ToolTipText;
            toolTip.SetToolTip(this, ""); // force tooltip to pop-up
            toolTip.SetToolTip(this, oldValue);
        }

        protected override void OnClick(EventArgs e)
        {
            // Clicks not raised by the mouse always pass through. Mouse clicks pass only for the
            // left button, unless AllowRightClick is set. OnMouseClick applies the same rule.
            var arg = e as MouseEventArgs;
            if (arg == null || arg.Button == MouseButtons.Left || allowRightClick)
            {
                base.OnClick(e);
            }
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left || allowRightClick)
            {
                base.OnMouseClick(e);
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // The tooltip text color is reset to the system control text color each time the
            // pointer enters.
            toolTip.ForeColor = SystemColors.ControlText;
            base.OnMouseEnter(e);
        }

        // Determine font size - returns
        // 1 if it is too big
        // 0 if it fits perfectly
        // -1 if it is too small
        private int FontSizeComparer(float fontSize)
        {
            // Sizes below 1 pt count as too small without measuring. So the search's first probes,
            // 0.1 to 0.8 pt, only climb.
            if (fontSize < 1.0f) { return -1; } // too small
            SizeF stringSize, containerSize;
            // A new font is created on every probe and is disposed after measuring.
            using (var font = new System.Drawing.Font(this.Font.FontFamily, fontSize, this.Font.Style))
            {
            stringSize = (SizeF)TextRenderer.MeasureText(this.Text, //text
                font,
                new Size((int)(this.Width - this.Padding.Horizontal), int.MaxValue),
                TextFormatFlags.WordBreak);

            containerSize = (SizeF)TextRenderer.MeasureText(this.Text,
                font,
                new Size(0, int.MaxValue),
                TextFormatFlags.WordBreak);
            }

            // Height is that of the text wrapped to the width inside the padding. Width is never
            // taken below the label's own width, so it can only exceed it.
            int stringHeight = (int)stringSize.Height;
            int stringWidth = Math.Max((int)containerSize.Width, this.Width);

            if ((stringHeight > this.Height) || (stringWidth > this.Width)) { return 1; } // too big
            // An exact fit needs the wrapped height to equal Height exactly. Anything smaller
            // counts as too small, so the search keeps climbing.
            if ((stringHeight == this.Height) && (stringWidth == this.Width)) { return 0; } // just right
            return -1; // too small
        }

        /// <summary>
        /// Get the Least Significant Bit
        /// </summary>
        private static int lsb(int i)
        {
            // Lowest set bit: 40 (binary 101000) gives 8. Zero returns 0 early, because the loop
            // would never end on it.
            if (i == 0) { return 0; }
            var bit = 1;
            for (; (i & bit) == 0; bit <<= 1) ;
            return bit;
        }

        /// <summary>
        /// Determines if only one bit is set
        /// </summary>
        private static bool onebit(int i)
        {
            // True only for powers of two: 64 & 63 is 0, while 48 & 47 is 32.
            return (i != 0) && (i & (i - 1)) == 0;
        }

        private int HillClimbRecursive(int test)
        {
            // test is a size in tenths of a point. Powers of two double while the size is too
            // small. The first one that isn't too small drops to three quarters, so 256 becomes
            // 192. After that, each step halves the lowest set bit, clearing it if the size is too
            // big and keeping it if not, until the value is odd.
            var comparison = FontSizeComparer(test / 10.0f);

            if (test <= 0) { return 0; }

            if (onebit(test))
            {
                return (comparison < 0) ? HillClimbRecursive(test << 1) : HillClimbRecursive((test >> 1) | (test >> 2));
                  
            }
            // An odd value ends the search one tenth lower, and its comparison is not used.
            // Example, where sizes up to 13.0 pt measure as too small and larger ones as too big:
            // 128, 256, 192, 160, 144, 136, 132, 130, 131, so 130 is returned.
            if (test % 2 == 1) { return test - 1; }

            return (comparison > 0) ? HillClimbRecursive((test & ~lsb(test)) | (lsb(test) >> 1)) :
                HillClimbRecursive((test) | (lsb(test) >> 1));
                
        }

        /// <summary>
        /// Creates SmartFont, the component container and the 50 ms layout timer wired to
        /// PerformParentLayout. The constructor calls this before setting styles and colors.
        /// </summary>
        private void InitializeComponent()
        {
            this.SmartFont = new SmartFont();
            this.components = new System.ComponentModel.Container();
            this.layoutTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // layoutTimer
            // 
            this.layoutTimer.Interval = 50;
            this.layoutTimer.Tick += new EventHandler(this.PerformParentLayout); 
            this.ResumeLayout(false);

        }

    }
}
