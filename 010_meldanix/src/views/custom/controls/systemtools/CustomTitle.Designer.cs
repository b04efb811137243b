using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using meldanix.helpers.Utilities;
using meldanix.interfaces;
using meldanix.models.properties;
using meldanix.views.custom.utilities;

namespace meldanix.views.custom.controls.systemtools
{
	public class CustomTitle : System.Windows.Forms.UserControl
	{
		#region Area: Local Variable

		private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(CustomTitle));

        string title;
        Color backColor;
        Color foreColor;

		System.ComponentModel.IContainer components = null;
		#endregion Area: Local Variable

		#region Constructor
		public CustomTitle()
		{
            try
            {
                this.title = MeldanixLocalization.GetString("title");

                this.backColor = AppSetting.PAGE_THEME.EnumValue<Theme>() == Theme.DARK ? Color.FromArgb(Convert.ToInt32("FF212121", 16)) : Color.FromArgb(Convert.ToInt32("FFB6B6B6", 16));
                this.foreColor = AppSetting.PAGE_THEME.EnumValue<Theme>() == Theme.DARK ? Color.White : Color.Black;
            }
            catch (Exception ex)
            {
                LOG.Info("Swallowed exception: " + ex);
            }
			InitializeComponent();
		}
		#endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;

            if (graphics == null)
                return;

            int offset = 30;
            int lineGap = 3;
            using (Font font = (new SmartFont(SmartFontSize.Header_2)).Font)
            using (Pen pen = new Pen(Color.Black, 1))
            using (SolidBrush backBrush = new SolidBrush(this.backColor), foreBrush = new SolidBrush(foreColor))
            {
                SizeF stringSize = graphics.MeasureString(title, font);

                Point[] points = new Point[4];
                points[0] = new Point((int)(this.Size.Width - stringSize.Width) / 2 - offset, 0);
                points[1] = new Point((int)(this.Size.Width - stringSize.Width) / 2 - lineGap, this.Size.Height);
                points[2] = new Point((int)(this.Size.Width + stringSize.Width) / 2 + lineGap, this.Size.Height);
                points[3] = new Point((int)(this.Size.Width + stringSize.Width) / 2 + offset, 0);

                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.DrawPolygon(pen, points);
                graphics.FillPolygon(backBrush, points);
                graphics.DrawString(title, font, foreBrush, new PointF((int)(this.Size.Width - stringSize.Width) / 2 + 2 * lineGap, 2));
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        #region Area: Component Designer generated code
		
        /// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // CustomTitle
            //             
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.DoubleBuffered = true;
            this.Name = "CustomTitle";
            this.ResumeLayout(false);
			
        }
		#endregion
	}
}
