using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace meldanix.views.custom.utilities
{
    /// <summary>
    /// Fits a form into the screen minus a margin. It shrinks the form, centres it, clamps it
    /// inside the margins, and then moves it into screen coordinates.
    /// </summary>
    public class FormCenterSize
    {
        /// <summary>
        /// Resize and center specified rectangle to the screen area margin.  Very usefull
        /// for keeping dialog on the screen with specified margin.
        /// </summary>
        /// <param name="formStartingBounds">Starting form bounds (usually form.DesiredBounds).</param>
        /// <param name="formDesiredMargin">Desired margin (this can be used just to get your own custom placement).</param>
        /// <param name="screenBounds">Screen bounds of main screen.</param>
        /// <returns></returns>
        public static Rectangle FitFormToScreen(Rectangle formStartingBounds, Padding formDesiredMargin, Rectangle screenBounds)
        {                                    
            // Working math is relative to the screen's own origin; the screen offset is added only
            // at the end.
            Padding margin = formDesiredMargin;
            Rectangle bounds = screenBounds;
            Rectangle dialog = formStartingBounds;

            // adjust width
            dialog.Width = Math.Min(dialog.Width,  bounds.Width - margin.Horizontal);
            // Example: a screen 1024 high with a vertical margin of 40 caps the height at 984. If
            // the margin is larger than the screen, the result can be zero or negative.
            dialog.Height = Math.Min(dialog.Height, bounds.Height - margin.Vertical);

            // center location acording to size
            dialog.X = (bounds.Width - dialog.Width) / 2;
            dialog.Y = (bounds.Height - dialog.Height) / 2;
            
            // adjust on the left
            if (dialog.X < margin.Left)
            {
                // The left and top clamps run before the right and bottom ones. When both sides
                // cannot fit, the right and bottom margins win.
                dialog.X = margin.Left;
            }
            
            // adjust on top
            if (dialog.Y < margin.Top)
            {
                dialog.Y = margin.Top;
            }


            // adjust on the right
            if (bounds.Width - dialog.Right < margin.Right)
            {
                // Compares against bounds.Width, which matches the relative coordinates for any
                // screenBounds.X.
                dialog.X = bounds.Width - dialog.Width - margin.Right;
            }



            // adjust on the bottom
            if (bounds.Height - dialog.Bottom < margin.Bottom)
            {
                dialog.Y = bounds.Height - dialog.Height - margin.Bottom;
            }

            // at the end relocate to this place...            
            dialog.X += screenBounds.X;
            dialog.Y += screenBounds.Y;

            return dialog;
        }
    }
}
