/*
 * Draws a checkbox that can switch, through Oversized, from standard painting to a custom layout
 * with a 25-pixel box and text beside it. In that mode OnPaint measures the text and stores the
 * size, and MinimumSize builds the control's minimum size from that stored value. The control
 * follows high-contrast changes by subscribing to the application's display-settings event at
 * construction and unsubscribing on Dispose. Fonts are set only through SmartFont, which passes
 * its font to the base control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using meldanix.controllers;
using meldanix.helpers.Utilities;
using meldanix.interfaces;
using meldanix.views.custom.utilities;

namespace meldanix.views.custom.controls {
    public class SmartCheckBox : CheckBox {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(SmartCheckBox));

        private readonly HighContrastManager hcm = new HighContrastManager();

        private int checkBoxSideLength = 25;
        private bool oversized;
        private int textLeftPadding = 10;
        private SizeF textSize = new SizeF(0, 0);
        private SmartFont smartFont = new SmartFont();

        public SmartCheckBox() {
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor |
                     ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Widens the right padding by the text gap so that the control's layout reserves that
            // space.
            Padding = new Padding(Padding.Left, Padding.Top, Padding.Right + textLeftPadding, Padding.Bottom);

            // Any failure in reaching the controller or applying the scheme is logged, and
            // construction still finishes. The checkbox then works without high-contrast updates.
            try {
                MainController.Instance.ViewController.MessageFilter.DisplaySettingsChanged +=
                    MessageFilter_DisplaySettingsChanged;
                hcm.DisplayColorScheme(this);
            } catch (Exception exc) {
                LOG.Info("Swallowed exception: " + exc);
            }
        }

        [Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Font Font {
            get {
                return base.Font;
            }

            set {
                // Assigning Font directly always throws. SmartFont writes base.Font instead, which
                // bypasses this setter.
                throw new ApplicationException("Please use SmartFont instead");
            }
        }

        [Browsable(true), Category("Appearance"), DefaultValue(false), EditorBrowsable(EditorBrowsableState.Always),
         RefreshProperties(RefreshProperties.All),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SmartFont SmartFont {
            get {
                return smartFont;
            }

            set {
                smartFont = value;
                // Pushes the wrapped font into the base control so that the standard painting and
                // measuring use it.
                base.Font = smartFont.Font;
            }
        }

        public bool Oversized {
            get {
                return oversized;
            }

            set {
                oversized = value;
                // Repaints so the control switches between the custom layout and the standard
                // layout at once.
                Invalidate();
            }
        }

        protected override bool ShowKeyboardCues {
            get { return true; }
        }

        private void MessageFilter_DisplaySettingsChanged(object sender, EventArgs e) {
            hcm.DisplayColorScheme(this);
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                try {
                    // Removes the handler so the message filter no longer holds a delegate that
                    // points to this disposed control.
                    MainController.Instance.ViewController.MessageFilter.DisplaySettingsChanged -=
                        MessageFilter_DisplaySettingsChanged;
                } catch (Exception exc) {
                    LOG.Info("Swallowed exception: " + exc);
                }
            }
            base.Dispose(disposing);
        }

        public override string Text {
            get {
                return base.Text;
            }

            set {
                base.Text = value;
                // Forces a repaint. In oversized mode the repaint measures the new text, and
                // MinimumSize then uses that width.
                Invalidate();
            }
        }

        public override Size MinimumSize {
            get {
                // Uses the text width from the last oversized paint, so the width is 0 until the
                // first paint. Example: box 25, text 80 and padding 10 give a width of
                // 25+80+30+10=145 and a height of 28.
                return oversized
                    ? new Size(checkBoxSideLength + (int)textSize.Width + 30 + textLeftPadding, checkBoxSideLength + 3)
                    : base.MinimumSize;
            }

            set {
                base.MinimumSize = value;
            }
        }

        protected override void OnPaint(PaintEventArgs pevent) {
            var g = pevent.Graphics;
            if (oversized) {
                // UserPaint is set, so the background has to be painted here before the box and
                // text are drawn on top.
                OnPaintBackground(pevent);

                // Box
                ControlPaint.DrawCheckBox(g,
                    new Rectangle(0, (Height - checkBoxSideLength) / 2, checkBoxSideLength, checkBoxSideLength),
                    Checked ? ButtonState.Checked : ButtonState.Normal);

                // Text
                textSize = g.MeasureString(Text, Font);
                // The text starts after the box and the gap and is centred vertically. For
                // example, a height of 31 with a font height of 15 gives x=35 and y=8.
                g.DrawString(Text, Font,
                    new SolidBrush(ForeColor),
                    new Point(checkBoxSideLength + textLeftPadding, (Height - Font.Height) / 2));
            } else {
                base.OnPaint(pevent);
            }
        }
    }
}
