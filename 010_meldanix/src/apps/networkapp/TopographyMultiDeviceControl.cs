using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using meldanix.models.properties;
using meldanix.views.custom.controls;

namespace meldanix.apps.networkapp
{
	internal class TopographyMultiDeviceEventArgs : EventArgs
	{
		/// <summary>The adapter picked; its tag holds the adapter's id.</summary>
		public SelectedItem si;

		public class SelectedItem
		{
			public string name;
			public object tag;
		}
	}

	/// <summary>
	/// The adapters node of the network topography: one picture per adapter of this machine;
	/// picking one tells the parent which adapter to show.
	/// </summary>
	internal class TopographyMultiDeviceControl : DoubleBufferedFlowLayoutPanel
	{
		public delegate void NotifyParent(object sender, TopographyMultiDeviceEventArgs e);
		public event NotifyParent NotifyParenEvent;

		private readonly NetworkToolkit ntk = new NetworkToolkit();
		private string networkDeviceName = "";

		public TopographyMultiDeviceControl()
		{
			AutoSize = true;
			WrapContents = false;
			BackColor = Color.Transparent;
		}

		public string NetworkDeviceName
		{
			get { return networkDeviceName; }
		}

		public void InitalizeAdapters()
		{
			Controls.Clear();
			foreach (NetworkAdapterInfo nai in ntk.GetNetworkAdapterInfo(true))
			{
				PictureBox adapter = new PictureBox();
				adapter.Size = new Size(48, 48);
				adapter.SizeMode = PictureBoxSizeMode.Zoom;
				adapter.Image = ImageManagerFactory.GetImage48("Network\\adapter");
				adapter.Tag = nai;
				adapter.Cursor = Cursors.Hand;
				adapter.Click += new EventHandler(AdapterClicked);
				new ToolTip().SetToolTip(adapter, nai.nic.Description);
				Controls.Add(adapter);
				if (networkDeviceName.Length == 0)
				{
					networkDeviceName = nai.nic.Name;
				}
			}
		}

		private void AdapterClicked(object sender, EventArgs e)
		{
			NetworkAdapterInfo nai = (NetworkAdapterInfo)((Control)sender).Tag;
			TopographyMultiDeviceEventArgs args = new TopographyMultiDeviceEventArgs();
			args.si = new TopographyMultiDeviceEventArgs.SelectedItem();
			args.si.name = nai.nic.Name;
			args.si.tag = nai.nic.Id;
			networkDeviceName = nai.nic.Name;
			if (NotifyParenEvent != null)
			{
				NotifyParenEvent(this, args);
			}
		}
	}
}
