/*
 * Paints a horizontal strip in one of two modes: with UseThinStyle, a flat dark fill with a
 * one-pixel line along the bottom edge; otherwise a horizontal gradient from StartColor to
 * EndColor. For right-to-left languages the constructor swaps the default colours so the black end
 * is on the right.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using meldanix.interfaces;
using meldanix.models.properties;

namespace meldanix.views.custom.controls
{
    public class SeparatorLine : UserControl
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(SeparatorLine));

        private IContainer components;

        public bool UseThinStyle { get; set; }
        /// <summary>
        /// Plain fields read on each paint; assigning them does not invalidate the control, so a
        /// change shows on the next repaint.
        /// </summary>
        public Color StartColor = Color.Black;
        public Color EndColor = Color.Transparent;

        public SeparatorLine()
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // If the language check throws, the exception is logged at info level and the
            // left-to-right colours are kept.
            try
            {
                if (MeldanixLocalization.IsRTLLanguage)
                {
                    StartColor = Color.Transparent;
                    EndColor = Color.Black;
                }
            }
            catch (Exception ex)
            {
                LOG.Info("Swallowed exception: " + ex);
            }
        }

        private void SeparatorLine_Paint(object sender, PaintEventArgs e)
        {
            if (UseThinStyle)
            {
                Rectangle rect = ClientRectangle;
                Pen outlinePen = new Pen(Color.FromArgb(14, 88, 174));
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(6, 36, 71)), rect);
                // The line is inset one pixel on the left and two on the right; for a 200px wide
                // strip it runs from x=1 to x=198 on the bottom pixel row.
                e.Graphics.DrawLine(outlinePen, rect.Left + 1, rect.Bottom - 1, rect.Right - 2, rect.Bottom - 1);
            }
            else
            {
                // The gradient rectangle is the client area itself, so the colours stretch across
                // the control's full current width.
                e.Graphics.FillRectangle(new LinearGradientBrush(this.ClientRectangle, StartColor, EndColor, LinearGradientMode.Horizontal), this.ClientRectangle);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // SeparatorLine
            // 
            AutoScaleMode = AutoScaleMode.None;
            AutoSize = true;
            BackColor = Color.Transparent;
            DoubleBuffered = true;
            ForeColor = Color.Transparent;
            Margin = new Padding(0);
            MinimumSize = new Size(0, 3);
            Name = "SeparatorLine";
            Size = new Size(200, 3);
            Paint += SeparatorLine_Paint;
            ResumeLayout(false);
        }
    }
}
