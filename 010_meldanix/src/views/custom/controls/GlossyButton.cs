using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace meldanix.views.custom.controls
{
    /// <summary>
    /// A SmartButton with a light gloss painted over its upper half.
    /// </summary>
    public class GlossyButton : SmartButton
    {
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            var gloss = new Rectangle(0, 0, Width, Height / 2 + 1);
            using (var brush = new LinearGradientBrush(gloss, Color.FromArgb(110, Color.White), Color.FromArgb(20, Color.White), 90F))
            {
                pevent.Graphics.FillRectangle(brush, gloss);
            }
        }
    }
}
