using System.Drawing.Text;
using System.Windows.Forms;

namespace meldanix.views.custom.utilities
{
    /// <summary>
    /// Label whose text is drawn anti-aliased.
    /// </summary>
    public class SmoothLabel : Label
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            base.OnPaint(e);
        }
    }
}
