/*
 * A form that shows the hover information key in a multiline text box. The hover point is ignored,
 * and the two other calls do nothing.
 */
using meldanix.models.simulator;
using meldanix.views.custom.controls;
using System.Windows.Forms;
using System.Drawing;
using meldanix.models.scriptlet;

namespace meldanix.views.windows.simulator
{
	public class SimulatorWindow : Form, ISimulator
	{
		private System.ComponentModel.IContainer components;
		private DoubleBufferedSplitContainer doubleBufferedSplitContainer1;
		private TextBox textBox1;

		public SimulatorWindow()
		{
			InitializeComponent();
		}

		public void setHoverInfo(string informationKey, Point location)
		{
			textBox1.Text=informationKey;
		}

		public void clearHoverInfo()
		{
		}

		public void setMainInfo(string informationKey)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The text box fills the lower pane of a horizontal split placed 427 pixels from the top
		/// of the 602-pixel window.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			doubleBufferedSplitContainer1 = new DoubleBufferedSplitContainer(components);
			textBox1 = new TextBox();
			doubleBufferedSplitContainer1.Panel2.SuspendLayout();
			doubleBufferedSplitContainer1.SuspendLayout();
			SuspendLayout();
			// 
			// doubleBufferedSplitContainer1
			// 
			doubleBufferedSplitContainer1.Dock = DockStyle.Fill;
			doubleBufferedSplitContainer1.Location = new Point(0, 0);
			doubleBufferedSplitContainer1.Name = "doubleBufferedSplitContainer1";
			doubleBufferedSplitContainer1.Orientation = Orientation.Horizontal;
			doubleBufferedSplitContainer1.Panel2.Controls.Add(textBox1);
			doubleBufferedSplitContainer1.Size = new Size(351, 602);
			doubleBufferedSplitContainer1.SplitterDistance = 427;
			doubleBufferedSplitContainer1.TabIndex = 0;
			// 
			// textBox1
			// 
			textBox1.Dock = DockStyle.Fill;
			textBox1.Location = new Point(0, 0);
			textBox1.Multiline = true;
			textBox1.Name = "textBox1";
			textBox1.Size = new Size(351, 171);
			textBox1.TabIndex = 0;
			// 
			// SimulatorWindow
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.None;
			ClientSize = new Size(351, 602);
			Controls.Add(doubleBufferedSplitContainer1);
			Name = "SimulatorWindow";
			Text = "SimulatorWindow";
			doubleBufferedSplitContainer1.Panel2.ResumeLayout(false);
			doubleBufferedSplitContainer1.Panel2.PerformLayout();
			doubleBufferedSplitContainer1.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
