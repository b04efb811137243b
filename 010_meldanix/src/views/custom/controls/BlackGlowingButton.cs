/*
 * A button that paints its own rounded dark face, whose upper color fades toward a blue glow while
 * the pointer is over it or it has focus, and fades back when either ends. The mouse, keyboard and
 * focus overrides update hover and press flags and start fades. Each fade step stores the current
 * color and repaints. OnPaint draws the background shapes, then the text and image by painting a
 * hidden stock Button copied from this control's properties. With IgnoreBlackButtonBehavior set,
 * the overrides skip their own handling and painting falls back to the base button.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using meldanix.views.custom.utilities;
using PelviMex.Actions;
using meldanix.views.helpers;

#endregion

namespace meldanix.views.custom.controls
{
    /// <summary>
    /// Summary description for BlackGlowingButton.
    /// </summary>
    public class BlackGlowingButton : SmartButton, ISingleActionContainer
    {
        #region Private Members

        /// <summary>
        /// When true, the event overrides skip their custom flag and fade handling and just forward
        /// to the base, and OnPaint uses the base painting.
        /// </summary>
        private bool ignoreBlackButtonBehavior = false;

        // Whether the mouse is hovered over the control
        private bool isHovered = false;

        // Whether this control has focus
        private bool isFocused = false;

        // Whether this control has gained focus via keyboard
        private bool isFocusedByKey = false;

        // Whether the keyboard trigger key (space) is pressed down
        private bool isKeyDown = false;

        // Whether the mouse is pressed down
        private bool isMouseDown = false;

        /// <summary>
        /// The fade now running. FadeIn and FadeOut stop and drop it before starting a new one, so
        /// only the latest fade writes currentGlow.
        /// </summary>
        private ColorFadeUtility colorFade = null;

        /// <summary>
        /// Created on first paint and parented to a TransparentControl that is never placed on a
        /// form, so it is only used to render text and image into this control's Graphics.
        /// </summary>
        private System.Windows.Forms.Button buttonImp;

        private Color backColor = Color.Black;
        
        /// <summary>
        /// Kept in a field instead of reaching the base, which the constructor sets to Transparent.
        /// This value is only read by DrawButtonForeground.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(typeof(Color), "Black")]
        public override Color BackColor
        {
            get { return this.backColor; }
            set { this.backColor = value; }
        }

        public bool IgnoreBlackButtonBehavior
        {
            get { return ignoreBlackButtonBehavior; }
            set { ignoreBlackButtonBehavior = value; }
        }

        // The button's top color: the base color to which to revert
        private Color topColor = Color.FromArgb(65, 65, 65);

        // The button's bottom color
        private Color bottomColor = Color.FromArgb(100, 0, 0, 0);

        // The button's border color
        private Color borderColor = Color.White;

        // The button's highlighted color
        private Color glowColor = Color.FromArgb(10, 150, 225);

        // The button's current highlighted color
        private Color currentGlow = Color.FromArgb(100, 0, 0, 0);

        private ToolTip toolTip = new ToolTip();

        #endregion

        #region Constructor

        /// <summary>
        /// A transparent base back color plus SupportsTransparentBackColor lets the parent show
        /// through around the rounded corners. Double buffering with all painting in WM_PAINT keeps
        /// the frequent fade repaints from flickering.
        /// </summary>
        public BlackGlowingButton()
        {
            base.BackColor = Color.Transparent;

            this.SetStyle(
                ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);

            this.SetStyle(ControlStyles.Opaque, false);

            toolTip.ShowAlways = true;

            toolTip.OwnerDraw = true;
            toolTip.Draw += new DrawToolTipEventHandler(toolTip_Draw);
        }

        /// <summary>
        /// Owner-drawn tooltip: system info background, a border, then the text, right-aligned and
        /// right-to-left when the localization reports an RTL language.
        /// </summary>
        private void toolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.Graphics.FillRectangle(SystemBrushes.Info, e.Bounds);
            e.DrawBorder();
            TextFormatFlags flags = TextFormatFlags.Default;
            if (meldanix.models.properties.MeldanixLocalization.IsRTLLanguage)
            {
                flags = TextFormatFlags.Right | TextFormatFlags.RightToLeft;
            }
            e.DrawText(flags);
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// A Space press counts on its own, but a mouse press counts only while the pointer is
        /// still over the control.
        /// </summary>
        private bool isPressed
        {
            get { return isKeyDown || (isMouseDown && isHovered); }
        }

        #endregion

        #region Animation

        /// <summary>
        /// Always starts from topColor, not from the color a running fade had reached.
        /// </summary>
        private void FadeIn()
        {
            if (colorFade != null)
            {
                colorFade.Stop();
                colorFade = null;
            }

            // Fades from topColor to glowColor. Each progress step goes to
            // colorFade_ColorFadeProgress.
            colorFade = new ColorFadeUtility(topColor, glowColor, 20, 0.25);

            colorFade.ColorFadeProgress += new ColorFadeProgressEvent(colorFade_ColorFadeProgress);

            colorFade.Start();
        }

        private void FadeOut()
        {
            if (colorFade != null)
            {
                colorFade.Stop();
                colorFade = null;
            }

            // The reverse fade, from glowColor back to topColor.
            colorFade = new ColorFadeUtility(glowColor, topColor, 20, 0.25);

            colorFade.ColorFadeProgress += new ColorFadeProgressEvent(colorFade_ColorFadeProgress);

            colorFade.Start();
        }

        /// <summary>
        /// Stores the step color for DrawButtonBackground and requests a repaint, so the fade is
        /// only visible through repeated OnPaint calls.
        /// </summary>
        private void colorFade_ColorFadeProgress(object sender, System.Drawing.Color value)
        {
            currentGlow = value;
            Invalidate();
        }

        #endregion

        #region Override value changes

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }

        #endregion

        #region Override Event Handling

        /// <summary>
        /// Clears both press flags before the base raises Click, so no press state carries over
        /// past the click.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (!ignoreBlackButtonBehavior)
            {
                isKeyDown = isMouseDown = false;
            }
            
            base.OnClick(e);
        }

        /// <summary>
        /// Any focus entry is first recorded as keyboard focus; OnMouseDown clears isFocusedByKey
        /// when the mouse is what pressed the button.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            if (!ignoreBlackButtonBehavior)
            {
                isFocused = true;
                isFocusedByKey = true;

                FadeIn();
            }

            base.OnEnter(e);
        }

        /// <summary>
        /// Resets every flag after the base runs, so a key or mouse press held when focus moved
        /// does not stay recorded.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);

            if (!ignoreBlackButtonBehavior)
            {
                FadeOut();

                isFocused = false;
                isFocusedByKey = false;
                isKeyDown = false;
                isMouseDown = false;

                Invalidate();
            }
        }

        /// <summary>
        /// Only Space marks a keyboard press; other keys just pass to the base.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs kevent)
        {
            if (!ignoreBlackButtonBehavior)
            {
                if (kevent.KeyCode == Keys.Space)
                {
                    isKeyDown = true;
                    Invalidate();
                }
            }
            
            base.OnKeyDown(kevent);
        }

        protected override void OnKeyUp(KeyEventArgs kevent)
        {
            if (!ignoreBlackButtonBehavior)
            {
                // Releases only a press that Space started.
                if (isKeyDown && kevent.KeyCode == Keys.Space)
                {
                    isKeyDown = false;
                    Invalidate();
                } 
            }

            base.OnKeyUp(kevent);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!ignoreBlackButtonBehavior)
            {
                // Only the first left-button down is recorded; repeats while already down are
                // ignored.
                if (!isMouseDown && e.Button == MouseButtons.Left)
                {
                    isMouseDown = true;
                    isFocusedByKey = false;
                    Invalidate();
                }       
            }

            base.OnMouseDown(e);
        }
        
        /// <summary>
        /// The text lives in the ToolTip component, not in a field, so reading it returns what the
        /// tooltip currently holds.
        /// </summary>
        public string ToolTipText
        {
            get { return toolTip.GetToolTip(this); }
            set {toolTip.SetToolTip(this, value);}
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (!ignoreBlackButtonBehavior)
            {
                if (isMouseDown)
                {
                    isMouseDown = false;
                    Invalidate();
                } 
            }

            base.OnMouseUp(e);
            if (!ignoreBlackButtonBehavior)
            {
                // Tooltip workaround: the tooltip hides immediately after mouse click
                string savedText = ToolTipText;
                // Clearing and then restoring the same text re-registers it with the tooltip.
                toolTip.SetToolTip(this, "");
                toolTip.SetToolTip(this, savedText);
            }
        }

        // Override the On Mouse Move
        protected override void OnMouseMove(MouseEventArgs mevent)
        {
	        base.OnMouseMove(mevent);

            // Hover is tracked here only while a mouse button is held. For example, dragging from
            // inside to outside flips isHovered to false once and repaints once, and dragging back
            // sets it again.
            if (!ignoreBlackButtonBehavior && mevent.Button != MouseButtons.None)
            {
                if (!ClientRectangle.Contains(mevent.X, mevent.Y))
                {
                    if (isHovered)
                    {
                        isHovered = false;
                        Invalidate();
                    }
                }
                else
                {
                    if (!isHovered)
                    {
                        isHovered = true;
                        Invalidate();
                    }
                }
            }
        }

        // Override the On Mouse Enter
        protected override void OnMouseEnter(EventArgs e)
        {
            // Set even when the custom behavior is ignored.
            toolTip.ForeColor = SystemColors.ControlText;
            if (!ignoreBlackButtonBehavior)
            {
                isHovered = true;

                Invalidate();

                FadeIn();
            }

	        base.OnMouseEnter (e);
        }

        // Override the On Mouse Leave
        protected override void OnMouseLeave(EventArgs e)
        {
            if (!ignoreBlackButtonBehavior)
            {
                isHovered = false;

                Invalidate();

                FadeOut();
            }
            
            base.OnMouseLeave (e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            // Order matters: the background goes first, and the foreground text and image are
            // drawn over it.
            if (!ignoreBlackButtonBehavior)
            {
                pevent.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                pevent.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                DrawButtonBackground(pevent);
                DrawButtonForeground(pevent);
                DrawFocus(pevent);
                DrawDisabled(pevent);
            }
            else
            {
                base.OnPaint(pevent);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// With Height 30, bottomheight is 10. The whole rectangle is filled with currentGlow with
        /// corner radius 4. Rows 20–30 get the translucent bottomColor with rounded bottom corners.
        /// Rows 10–20 get a vertical gradient from currentGlow to bottomColor. Last comes a white
        /// border inset by one pixel with radius 2. With Height 31, bottomheight is still 10, so
        /// the last row shows only the first fill.
        /// </summary>
        private void DrawButtonBackground(PaintEventArgs pevent)
        {
            Graphics g = pevent.Graphics;
            Rectangle r = new Rectangle(0, 0, this.Width, this.Height); ;
            GraphicsPath p;

            // Top color, which is the same regardless of the button's state.
            int bottomheight = this.Height / 3;

            // currentGlow starts equal to bottomColor, so before any fade the face is translucent
            // black.
            g.FillPath(new SolidBrush(this.currentGlow), GraphicsUtility.RoundACorner(r, 4, GraphicsUtility.CurveType.All));

            // Bottom color
            r = new Rectangle(0, 2 * bottomheight, this.Width, bottomheight);
            p = GraphicsUtility.RoundACorner(r, 4, GraphicsUtility.CurveType.Bottom);
            g.FillPath(new SolidBrush(bottomColor), p);

            // Inner glow
            r = new Rectangle(0, bottomheight, this.Width, bottomheight);
            // The 90 degree angle runs the gradient from top to bottom across the middle band.
            g.FillRectangle(new LinearGradientBrush(r, this.currentGlow, bottomColor, 90F), r);

            // Border
            r = new Rectangle(0, 0, this.Width, this.Height);
            r.Inflate(-1, -1);
            p = GraphicsUtility.RoundACorner(r, 2, GraphicsUtility.CurveType.All);
            g.DrawPath(new Pen(borderColor, 1), p);
        }

        /// <summary>
        /// Copies text, image and layout properties onto buttonImp on every paint so changes show
        /// at once. InvokePaint then renders the borderless flat button onto this control's
        /// Graphics.
        /// </summary>
        private void DrawButtonForeground(PaintEventArgs pevent)
        {
            if (buttonImp == null)
            {
                buttonImp = new System.Windows.Forms.Button();
                buttonImp.Parent = new TransparentControl();
                buttonImp.BackColor = Color.Transparent;
                buttonImp.FlatAppearance.BorderSize = 0;
                buttonImp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            }

            buttonImp.AutoEllipsis = AutoEllipsis;
            if (Enabled)
            {
                buttonImp.ForeColor = ForeColor;
            }
            else
            {
                // A three-quarter ForeColor, one-quarter BackColor blend per channel: white over
                // black gives (765 + 0) >> 2 = 191.
                buttonImp.ForeColor = System.Drawing.Color.FromArgb(
                    (3 * ForeColor.R + BackColor.R) >> 2,
                    (3 * ForeColor.G + BackColor.G) >> 2,
                    (3 * ForeColor.B + BackColor.B) >> 2);
            }

            buttonImp.Font = Font;
            buttonImp.RightToLeft = RightToLeft;
            buttonImp.Image = Image;
            buttonImp.ImageAlign = ImageAlign;
            buttonImp.ImageIndex = ImageIndex;
            buttonImp.ImageKey = ImageKey;
            buttonImp.ImageList = ImageList;
            buttonImp.Padding = Padding;
            buttonImp.Size = Size;
            buttonImp.Text = Text;
            buttonImp.TextAlign = TextAlign;
            buttonImp.TextImageRelation = TextImageRelation;
            buttonImp.UseCompatibleTextRendering = UseCompatibleTextRendering;
            buttonImp.UseMnemonic = UseMnemonic;
            buttonImp.ForeColor = System.Drawing.Color.White;

            InvokePaint(buttonImp, pevent);
        }

        private void DrawFocus(PaintEventArgs pevent)
        {
            if (Focused && ShowFocusCues)
            {
            }
        }

        private void DrawDisabled(PaintEventArgs pevent)
        {
        }

        #region Controlling specific flat buttons behaviors

        /// <summary>
        /// Hides the flat-style properties from the designer, property grid and IntelliSense, and
        /// keeps them out of designer serialization.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public new FlatButtonAppearance FlatAppearance
        {
            get { return base.FlatAppearance; }
        }

        [EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public new FlatStyle FlatStyle
        {
            get { return base.FlatStyle; }
            set { base.FlatStyle = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public new bool UseVisualStyleBackColor
        {
            get { return base.UseVisualStyleBackColor; }
            set { base.UseVisualStyleBackColor = value; }
        }

        #endregion
        #endregion

        #region ISingleActionContainer Members

        /// <summary>
        /// Auto-property holding the action for ISingleActionContainer; nothing in this class reads
        /// it.
        /// </summary>
        public IAction Action
        {
            get;
            set;
        }

        #endregion

        #region Nested type: TransparentControl

        /// <summary>
        /// Paints neither background nor foreground; it exists only as an off-screen parent for
        /// buttonImp.
        /// </summary>
        private class TransparentControl : Control
        {
            protected override void OnPaintBackground(PaintEventArgs pevent)
            {
            }

            protected override void OnPaint(PaintEventArgs e)
            {
            }
        }

        #endregion
    }
}
