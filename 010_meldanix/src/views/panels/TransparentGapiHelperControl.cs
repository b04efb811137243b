/*
 * A transparent, double-buffered overlay that catches mouse moves and button presses and passes
 * them to an ElementPanel's trigger methods, offset by the overlay's position.
 */
using System.Windows.Forms;

namespace meldanix.views.panels
{
    internal class TransparentGapiHelperControl : UserControl
    {
        ElementPanel containerControl;
        public TransparentGapiHelperControl(ElementPanel containerControl)
        {
            SetStyle(ControlStyles.UserPaint
                | ControlStyles.SupportsTransparentBackColor
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer,
                true);
            this.BackColor = System.Drawing.Color.Transparent;
            this.containerControl = containerControl;
        }

        /// <summary>
        /// Location is relative to the parent, so a press at (5, 3) on an overlay at (100, 20) is
        /// reported as (105, 23).
        /// </summary>
        private MouseEventArgs GetTranslatedMouseEventArgs(MouseEventArgs e)
        {
            int translatedX = e.X + this.Location.X;
            int translatedY = e.Y + this.Location.Y;
            return new MouseEventArgs(e.Button, e.Clicks, translatedX, translatedY, e.Delta);
        }

        /// <summary>
        /// The base method is not called, so this control raises no MouseMove event of its own; the
        /// same holds for down and up.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        { 
            containerControl.TriggerOnMouseMove(GetTranslatedMouseEventArgs(e));
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            containerControl.TriggerOnMouseDown(GetTranslatedMouseEventArgs(e));
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            containerControl.TriggerOnMouseUp(GetTranslatedMouseEventArgs(e));
        }

    }
}
