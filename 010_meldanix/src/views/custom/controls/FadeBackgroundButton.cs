using System;
using System.Drawing;
using System.Windows.Forms;
using meldanix.views.custom.utilities;

namespace meldanix.views.custom.controls
{
    /// <summary>
    /// A flat link-like button whose background fades in under the pointer and out again; the
    /// fades can also be started by code (goOpaque/goTransparent) to make it blink.
    /// </summary>
    public class FadeBackgroundButton : SmartButton
    {
        private ColorFadeUtility colorFade;
        private Color startForeColor;

        public FadeBackgroundButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            FlatAppearance.MouseOverBackColor = Color.Transparent;
            FlatAppearance.MouseDownBackColor = Color.Transparent;
            BackColor = Color.Transparent;
            startForeColor = ForeColor;
        }

        /// <summary>
        /// The text colour the button shows while its background is transparent.
        /// </summary>
        public Color StartForeColor
        {
            get { return startForeColor; }
            set { ForeColor = startForeColor = value; }
        }

        public void goOpaque()
        {
            Fade(Color.FromArgb(0, SystemColors.Highlight), SystemColors.Highlight);
            ForeColor = SystemColors.HighlightText;
        }

        public void goTransparent()
        {
            Fade(BackColor, Color.FromArgb(0, BackColor));
            ForeColor = startForeColor;
        }

        private void Fade(Color from, Color to)
        {
            if (colorFade != null)
            {
                colorFade.Stop();
            }
            colorFade = new ColorFadeUtility(from, to, 20, 0.25);
            colorFade.ColorFadeProgress += delegate(object sender, Color value) { BackColor = value; };
            colorFade.Start();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            goOpaque();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            goTransparent();
            base.OnMouseLeave(e);
        }
    }
}
