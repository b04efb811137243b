using System;
using System.Drawing;
using System.Windows.Forms;
using meldanix.views.custom.controls;

namespace meldanix.apps.networkapp
{
	/// <summary>
	/// The link between two topography nodes; it flashes an arrow in the direction of the
	/// traffic.
	/// </summary>
	internal class TrafficControl : DoubleBufferedPanel
	{
		private const int FLASH_MILLISECONDS = 300;
		private readonly Timer flashTimer = new Timer();
		private bool flashing;
		private bool incoming;

		public TrafficControl()
		{
			Size = new Size(40, 16);
			BackColor = Color.Transparent;
			flashTimer.Interval = FLASH_MILLISECONDS;
			flashTimer.Tick += delegate
			{
				flashTimer.Stop();
				flashing = false;
				Invalidate();
			};
		}

		public void UpdateTraffic(bool bIncoming)
		{
			incoming = bIncoming;
			flashing = true;
			Invalidate();
			flashTimer.Stop();
			flashTimer.Start();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int y = Height / 2;
			using (Pen pen = new Pen(flashing ? Color.LimeGreen : Color.Gray, 2))
			{
				e.Graphics.DrawLine(pen, 0, y, Width, y);
				if (flashing)
				{
					int tip = incoming ? 0 : Width;
					int back = incoming ? 6 : Width - 6;
					e.Graphics.DrawLine(pen, tip, y, back, y - 4);
					e.Graphics.DrawLine(pen, tip, y, back, y + 4);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				flashTimer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
