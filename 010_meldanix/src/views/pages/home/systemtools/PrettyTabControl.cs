using System.Drawing;
using System.Windows.Forms;

namespace meldanix.views.custom.controls
{
    /// <summary>
    /// Tab control whose tab headers are drawn on a colour of its own, myBackColor, with the page
    /// titles in the control's fore colour.
    /// </summary>
    public class PrettyTabControl : TabControl
    {
        private Color myBackColor_ = Color.Transparent;

        public Color myBackColor
        {
            get { return myBackColor_; }
            set
            {
                myBackColor_ = value;
                Invalidate();
            }
        }

        public PrettyTabControl()
        {
            DrawMode = TabDrawMode.OwnerDrawFixed;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            using (Brush brush = new SolidBrush(myBackColor_))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
            TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, Font, e.Bounds, ForeColor);
            base.OnDrawItem(e);
        }
    }
}
