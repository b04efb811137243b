using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using meldanix.helpers.Utilities;

namespace meldanix.views.custom.controls
{
	public partial class SmartDropDownList : System.Windows.Forms.ComboBox
	{
		#region Area: Local Variables
		private string _statusText;
		private int _droppedwidth;
		#endregion Area: Local Variables

		#region Area: Properties
		/// <summary>
		/// Placeholder shown while nothing is selected; null or empty values are stored but leave
		/// the label text unchanged.
		/// </summary>
		public string StatusText
		{
			get { return _statusText; }
			set
			{
				_statusText = value;
				// We don't want a blank status text so ignore a blank
				if (!string.IsNullOrEmpty(value))
				{
					_statusLabel.Text = value;
				}
			}
		}

		/// <summary>
		/// Grows only: smaller values are ignored, so the list never opens narrower than the width
		/// captured at construction.
		/// </summary>
		public int DroppedWidth
		{
			get { return _droppedwidth; }
			set
			{
				// Only allow the drop down width to increase from when the Class is created
				if (value > _droppedwidth)
				{
					_droppedwidth = value;
				}
			}
		}
		#endregion Area: Properties

		private SmartLabel _statusLabel = new SmartLabel();

		public SmartDropDownList()
		{
			InitializeComponent();

			Init();

			// This call the DropDownWidth with the current width of the dropdown
			DroppedWidth = this.DropDownWidth;
			// Add the status label to the controls and wire up some events
			this.Controls.Add(_statusLabel);
			// The label sits over the box and takes the clicks, so clicking it opens the list at
			// DroppedWidth.
			_statusLabel.Click += new System.EventHandler(this._statusLabel_Click);
			this.SizeChanged += new System.EventHandler(this.SmartDropDownList_SizeChanged);
			this.SelectedIndexChanged += new System.EventHandler(this.SmartDropDownList_SelectedIndexChanged);

		}

		private void _statusLabel_Click(object sender, System.EventArgs e)
		{
			// Drop down the combo so people don't get confused
			this.DroppedDown = true;
			// Drop it at the droppedwidth size
			this.DropDownWidth = DroppedWidth; 
		}

		private void SmartDropDownList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A cleared selection brings the placeholder back.
			if (this.SelectedItem == null)
			{
				Init();
				return;
			}

			_statusLabel.Visible = false;
		}

		private void SmartDropDownList_SizeChanged(object sender, System.EventArgs e)
		{
			Init();

			if (this.SelectedItem != null)
			{
				_statusLabel.Visible = false;
			}
		}

		public void Init()
		{
			// Only DropDownList style gets a placeholder; editable styles hide it.
			if (DropDownStyle == System.Windows.Forms.ComboBoxStyle.DropDownList)
			{
				// Set status text properties and size and move the label
				_statusLabel.Visible = true;
				_statusLabel.SmartColor = Color.FromKnownColor(KnownColor.ControlText);
				_statusLabel.AutoEllipsis = true;
				_statusLabel.Location = new Point(4, 4);
				// Leaves 24 DPI-scaled pixels for the drop arrow; e.g. width 200 at factor 1.25
				// gives 170.
				_statusLabel.Size = new Size(this.Width - (int)(24 * UtilDPIFactor.getDPIFactor()), this.Height - 6);

				if (_statusText != null)
				{
					_statusLabel.Text = _statusText;
				}
				else
				{
					_statusLabel.Text = "[Nothing selected]";
				}

				_statusLabel.BringToFront();
			}
			else
			{
				_statusLabel.Visible = false;
			}
		}

		private void SmartDropDownList_DropDown(object sender, System.EventArgs e)
		{
			// Drop down at the drop down width
			DropDownWidth = DroppedWidth; 
		}
	}
}
