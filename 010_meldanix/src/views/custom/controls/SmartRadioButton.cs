/*
 * Extends RadioButton with an Oversized mode. In that mode it paints a 25-pixel radio glyph,
 * vertically centered at the left, and the text 10 pixels after it. Its minimum size is also grown
 * to fit both. The text width is measured and cached on each text change for MinimumSize to use;
 * outside this mode, painting is left to the base.
 */
using System.Drawing;
using System.Windows.Forms;

namespace meldanix.views.custom.controls {
	public class SmartRadioButton : RadioButton {
		private bool oversized;
		public bool Oversized {
			get { return oversized; }
			set {
				oversized = value;
			}
		}
		/// <summary>
		/// Set only in OnTextChanged, so it stays empty until the text first changes.
		/// </summary>
		private SizeF textSize;

		private int checkBoxSideLength = 25;
		private int textLeftPadding = 10;

		public SmartRadioButton() {
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			// Borrows the font of a new SmartLabel, so the text matches the app's labels.
			Font = new SmartLabel().Font;
			// Widens the right padding by textLeftPadding.
			Padding = new Padding(Padding.Left, Padding.Top, Padding.Right + textLeftPadding, Padding.Bottom);
		}

		public override Size MinimumSize {
			get {
				if (oversized) {
					// Text 80 pixels wide gives 25 + 80 + 50 + 10 = 165 by 25 + 3 = 28.
					return new Size(checkBoxSideLength + (int)textSize.Width + 50 + textLeftPadding, checkBoxSideLength + 3);
				}
				return base.MinimumSize;
			}
			set {
				base.MinimumSize = value;
			}
		}

		protected override void OnTextChanged(System.EventArgs e) {
			using (Graphics g = CreateGraphics()) {
				textSize = g.MeasureString(Text, Font);
			}
			base.OnTextChanged(e);
		}

		protected override void OnPaint(PaintEventArgs pevent) {
			Graphics g = pevent.Graphics;
			if (oversized) {
				OnPaintBackground(pevent);
				// The glyph is centered vertically: in a 35-pixel-high control it starts at (35 -
				// 25) / 2 = 5.
				ControlPaint.DrawRadioButton(g, new Rectangle(0, (Height - checkBoxSideLength) / 2, checkBoxSideLength, checkBoxSideLength), Checked ? ButtonState.Checked : 0);
				g.DrawString(Text, Font, new SolidBrush(ForeColor), new Point(checkBoxSideLength + textLeftPadding, (Height - Font.Height) / 2));
			} else {
				base.OnPaint(pevent);
			}
		}
	}
}
