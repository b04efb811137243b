/*
 * Shows a borderless, topmost popup that fades in, can fade out on its own after Timeout seconds,
 * and points at a screen location with an arrow on its top or bottom edge. FitToPoint places the
 * form and picks the arrow edge. Setting Dock makes OnDockChanged reserve padding for the arrow,
 * and OnPaint draws the rounded body and the arrow. The fade-in, the close delay and the fade-out
 * share animTimer, and each phase replaces the one before. Close clicks, timeouts and body clicks
 * each raise their own registry counter, and a body click also launches Command when it is set.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using Microsoft.Win32;
using meldanix.views.custom.utilities;
using Toaster.Properties;

namespace Toaster {
	public class Form1 : Form
	{
		private int ArrowHeight = 20;
		private int ArrowWidth = 20;
		private int ArrowMargin = 20;
		/// <summary>
		/// Horizontal offset of the arrow tip from ArrowMargin. FitToPoint sets it so the tip still
		/// lands on the requested point after the arrow base is clamped.
		/// </summary>
		private int ArrowTipFudge = 0;
		/// <summary>
		/// Seconds the popup stays fully visible before it closes itself. Zero or less turns
		/// auto-close off.
		/// </summary>
		public int Timeout = 3;
		/// <summary>
		/// Kept so OnLoad can run FitToPoint again once the form has its final size.
		/// </summary>
		private Point? loadPoint = null;
		private string iconFilename = null;
		private Timer animTimer;

		private IContainer components = null;
		private TableLayoutPanel tableLayoutPanel1;
		private PictureBox closeImage;
		private SmoothLabel titleLabel;
		private SmoothLabel textLabel;
		private PictureBox infoImage;

		// privates for writing to registry
		private const string userRoot = "HKEY_LOCAL_MACHINE";
		private const string subkey = @"SOFTWARE\PelviMex\PelviMex for Windows";
		private const string keyName = @"HKEY_LOCAL_MACHINE\SOFTWARE\PelviMex\PelviMex for Windows";

        public Form1()
		{
			InitializeComponent();
		}

		public string TitleText
		{
			get
			{
				return titleLabel.Text;
			}
			set
			{
				titleLabel.Text = value;
			}
		}

		/// <summary>
		/// Returns null until InitializeComponent has created textLabel.
		/// </summary>
		public override string Text
		{
			get
			{
				if (textLabel != null)
					return textLabel.Text;
				return null;
			}
			set
			{
				textLabel.Text = value;
			}
		}

		public string IconFilename
		{
			get
			{
				return iconFilename;
			}
			set
			{
				if (iconFilename != value)
				{
					iconFilename = value;
                    // A null or missing path falls back to the built-in info icon. Setting the
                    // same value twice is ignored.
                    if (iconFilename == null || !File.Exists(iconFilename)) 
                    {
						infoImage.Image = (Image)Resources.info;
						return;
					} 
                    infoImage.Image = Image.FromFile(iconFilename);
				}
			}
		}

		public String Command
		{
			get;
			set;
		}

		public string Argument
		{
			get;
			set;
		}

		public void FitToPoint(Point p)
		{
			loadPoint = p;

			// Example with Width 292: p.X = 10 gives location.X = -10, clamped to 0. ArrowMargin
			// then becomes 20 and ArrowTipFudge becomes -10, so the arrow slants left toward the
			// point.
			var location = p;
			var screen = Screen.FromPoint(location);
			var dock = DockStyle.Top;

			ArrowMargin = 20;
			location.X -= ArrowMargin;
			location.X = Math.Min(Math.Max(screen.Bounds.Left, location.X), screen.Bounds.Right - this.Width);
			ArrowMargin = Math.Min(Math.Max(20, p.X - location.X), this.Width - 20 - ArrowWidth);

			// Flips to Bottom when the popup would come within 5 px of the screen bottom. The form
			// then sits above the point.
			if (location.Y > screen.Bounds.Bottom - this.Height - 5)
			{
				dock = DockStyle.Bottom;
				location.Y -= this.Height;
			}

			switch (dock)
			{
				case DockStyle.Top:
					++location.Y;
					break;
				case DockStyle.Bottom:
					--location.Y;
					break;
			}

			// Assigning Dock raises OnDockChanged when the value changes, which updates Padding.
			this.Dock = dock;
			this.Location = location;

			ArrowTipFudge = p.X - location.X - ArrowMargin;
			this.Invalidate();
		}

		public void PrettyHide()
		{
			// Calling the handler directly skips the Click event, so no dismiss count is written.
			this.closeImage_Click(null, null);
		}

		protected override void OnDockChanged(EventArgs e)
		{
			base.OnDockChanged(e);
			switch (this.Dock)
			{
				case DockStyle.Top:
					// The extra ArrowHeight on the arrow side keeps the content clear of the
					// arrow.
					this.Padding = new Padding(10, 10 + ArrowHeight, 10, 10);
					break;
				case DockStyle.Bottom:
					this.Padding = new Padding(10, 10, 10, 10 + ArrowHeight);
					break;
				case DockStyle.Left:
					this.Padding = new Padding(10 + ArrowHeight, 10, 10, 10);
					break;
				case DockStyle.Right:
					this.Padding = new Padding(10, 10, 10 + ArrowHeight, 10);
					break;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Shrinks by one pixel so the outline fits inside the client area, then insets 5 px on
			// each side and removes the arrow band.
			var r = this.ClientRectangle;
			--r.Width;
			--r.Height;
			r.X += 5;
			r.Width -= 10;

			switch (this.Dock)
			{
				case DockStyle.Top:
					r.Height -= ArrowHeight;
					r.Y += ArrowHeight;
					break;
				case DockStyle.Bottom:
					r.Height -= ArrowHeight;
					break;
			}

			var points = new Point[0];
			switch (this.Dock)
			{
				case DockStyle.Top:
					points = new Point[] 
					{
						new Point(ArrowMargin,  r.Top),
						new Point(ArrowMargin + ArrowTipFudge, 0),
						new Point(ArrowMargin + ArrowWidth, r.Top),
					};
					break;
				case DockStyle.Bottom:
					points = new Point[] 
					{
						new Point(ArrowMargin,  r.Bottom),
						new Point(ArrowMargin + ArrowTipFudge, r.Bottom + ArrowHeight),
						new Point(ArrowMargin + ArrowWidth, r.Bottom),
					};
					break;
			}

			var path = GraphicsUtility.RoundACorner(r, 8, GraphicsUtility.CurveType.All);

			e.Graphics.FillPath(Brushes.White, path);
			e.Graphics.DrawPath(Pens.Black, path);
			if (points.Length > 0)
			{
				// The white line erases the body outline under the arrow base so the arrow joins
				// the body. DrawLines then outlines only the two slanted sides.
				e.Graphics.DrawLine(Pens.White, points[points.Length - 1], points[0]);
				e.Graphics.FillPolygon(Brushes.White, points);
				e.Graphics.DrawLines(Pens.Black, points);
			}

			base.OnPaint(e);
		}

        protected void writeToRegistry(string keyInput)
        {
            // A missing value returns the "reset" default. The counter restarts at "1" on null, a
            // "reset" prefix or unparsable text; otherwise "4" becomes "5".
            string count = (string)Registry.GetValue(keyName, keyInput, "reset");
            if (count == null || count.StartsWith("reset"))
            {
                count = "1";
            }
            else
            {
                int current = 0;
                count = int.TryParse(count, out current) ? (current + 1).ToString("D") : "1";
            }
            Registry.SetValue(keyName, keyInput, count, RegistryValueKind.String);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Wired here, apart from closeImage_Click, so only real clicks on the close image are
            // counted.
            closeImage.Click += (s, a) =>
            {
                writeToRegistry("toasterdismiss");
            };

            if (loadPoint.HasValue)
                this.FitToPoint(loadPoint.Value);

            if (this.animTimer != null)
            {
                this.animTimer.Stop();
                this.animTimer.Dispose();
            }

            // Opacity starts at 0 and rises 0.05 every 20 ms, so the popup is fully shown after
            // about 20 ticks (about 400 ms).
            this.animTimer = new Timer() { Interval = 20 };
            this.animTimer.Tick += (s, a) =>
            {
                double opacity = this.Opacity;
                opacity += 0.05;
                if (opacity >= 1)
                {
                    opacity = 1;
                    this.animTimer.Stop();

                    // start close timer
                    if (this.Timeout > 0)
                    {
                        // Reuses animTimer as a one-shot delay. Its tick counts an ignore, then
                        // starts the fade-out, which stops this timer.
                        this.animTimer = new Timer() { Interval = this.Timeout * 1000 };
                        this.animTimer.Tick += (s1, a1) =>
                        {
                            writeToRegistry("toasterignore");
                            closeImage_Click(null, null);
                        };

                        this.animTimer.Start();
                    }
                }
                this.Opacity = opacity;
            };

            this.animTimer.Start();
        }

		private void closeImage_Click(object sender, System.EventArgs e)
		{
			if (this.animTimer != null)
			{
				this.animTimer.Stop();
				this.animTimer.Dispose();
			}

			// Mirrors the fade-in and closes the form when opacity reaches 0.
			this.animTimer = new Timer() { Interval = 20 };
			this.animTimer.Tick += (s, a) =>
			{
				double opacity = this.Opacity;
				opacity -= 0.05;
				if (opacity <= 0)
				{
					opacity = 0;
					this.animTimer.Stop();
                    this.Close();
				}
				this.Opacity = opacity;
			};

			this.animTimer.Start();
		}

		private void Form1_Click(object sender, EventArgs e)
		{
            writeToRegistry("toasterclick");

			if (this.Command != null)
			{
                // A null Argument leaves only the " -lloc toaster" suffix. Without a Command, a
                // click is only counted.
                Process.Start(new ProcessStartInfo( this.Command,this.Argument + " -lloc toaster" ) {UseShellExecute = true});
				this.PrettyHide();
			}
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
		/// Every child except the close image sends Click to Form1_Click, so a click anywhere on
		/// the body counts. HotPink is both the BackColor and the TransparencyKey, so areas OnPaint
		/// leaves unpainted show through.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.closeImage = new PictureBox();
			this.titleLabel = new SmoothLabel();
			this.textLabel = new SmoothLabel();
			this.infoImage = new PictureBox();
			this.tableLayoutPanel1.SuspendLayout();
			((ISupportInitialize)(this.closeImage)).BeginInit();
			((ISupportInitialize)(this.infoImage)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.BackColor = Color.Transparent;
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.closeImage, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.titleLabel, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.textLabel, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.infoImage, 0, 0);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new Point(15, 10);
			this.tableLayoutPanel1.Margin = new Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.Size = new Size(262, 247);
			this.tableLayoutPanel1.TabIndex = 0;
			this.tableLayoutPanel1.Click += new EventHandler(this.Form1_Click);
			// 
			// closeImage
			// 
			this.closeImage.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.closeImage.BackColor = Color.Red;
			this.closeImage.Image = Resources.Close;
			this.closeImage.Location = new Point(247, 0);
			this.closeImage.Margin = new Padding(5, 0, 5, 0);
			this.closeImage.Name = "closeImage";
			this.closeImage.Size = new Size(10, 10);
			this.closeImage.TabIndex = 0;
			this.closeImage.TabStop = false;
			this.closeImage.Click += new EventHandler(this.closeImage_Click);
			// 
			// titleLabel
			// 
			this.titleLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.titleLabel.AutoSize = true;
			this.titleLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.titleLabel.ForeColor = Color.FromArgb(47, 97, 132);
			this.titleLabel.Location = new Point(26, 0);
			this.titleLabel.MaximumSize = new Size(400, 0);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new Size(83, 20);
			this.titleLabel.TabIndex = 2;
			this.titleLabel.Text = "titleLabel";
			this.titleLabel.Click += new EventHandler(this.Form1_Click);
			// 
			// textLabel
			// 
			this.textLabel.AutoSize = true;
			this.textLabel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.textLabel.Location = new Point(26, 20);
			this.textLabel.MaximumSize = new Size(400, 0);
			this.textLabel.Name = "textLabel";
			this.textLabel.Size = new Size(62, 16);
			this.textLabel.TabIndex = 3;
			this.textLabel.Text = "textLabel";
			this.textLabel.Click += new EventHandler(this.Form1_Click);
			// 
			// infoImage
			// 
			this.infoImage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.infoImage.Image = Resources.info;
			this.infoImage.Location = new Point(5, 2);
			this.infoImage.Margin = new Padding(5, 0, 0, 0);
			this.infoImage.Name = "infoImage";
			this.infoImage.Size = new Size(18, 18);
			this.infoImage.SizeMode = PictureBoxSizeMode.Zoom;
			this.infoImage.TabIndex = 0;
			this.infoImage.TabStop = false;
			this.infoImage.Click += new EventHandler(this.Form1_Click);
			// 
			// Form1
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.BackColor = Color.HotPink;
			this.ClientSize = new Size(292, 267);
			this.Controls.Add(this.tableLayoutPanel1);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "Form1";
			this.Opacity = 0D;
			this.Padding = new Padding(15, 10, 15, 10);
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "Form1";
			this.TopMost = true;
			this.TransparencyKey = Color.HotPink;
			this.Click += new EventHandler(this.Form1_Click);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((ISupportInitialize)(this.closeImage)).EndInit();
			((ISupportInitialize)(this.infoImage)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

	}
}
