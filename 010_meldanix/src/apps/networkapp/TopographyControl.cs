using System;
using System.Drawing;
using System.Windows.Forms;
using meldanix.models.properties;
using meldanix.views.custom.controls;

namespace meldanix.apps.networkapp
{
	/// <summary>
	/// One node of the network topography: the device's picture with its status picture
	/// (pass, warning, fail) in the corner.
	/// </summary>
	internal class TopographyControl : DoubleBufferedPanel
	{
		private readonly Image deviceImage;
		private Image statusImage;

		public TopographyControl(string imageName, string statusImageName, string propertyName, string propertyValue)
		{
			deviceImage = ImageManagerFactory.GetImage48(imageName);
			statusImage = ImageManagerFactory.GetImage16(statusImageName);
			Size = new Size(64, 64);
			BackColor = Color.Transparent;
			new ToolTip().SetToolTip(this, propertyName);
		}

		public void ReceiveNetworkImageUpdates(string statusImageName)
		{
			statusImage = ImageManagerFactory.GetImage16(statusImageName);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (deviceImage != null)
			{
				e.Graphics.DrawImage(deviceImage, 0, 0, 48, 48);
			}
			if (statusImage != null)
			{
				e.Graphics.DrawImage(statusImage, Width - 16, Height - 16, 16, 16);
			}
		}
	}
}
