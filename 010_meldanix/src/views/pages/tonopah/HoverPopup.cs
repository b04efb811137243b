/*
 * Shows a scriptlet in a browser inside a borderless form that sits just above a target rectangle.
 * The form is painted as a rounded bubble whose arrow points down at the target, and HotPink is
 * the transparency key, so only the painted shapes show. The constructor places the form and the
 * arrow. LoadScriptlet hooks Load, so it has to run before the first Show, and it may fetch an
 * image that makes the form taller. In Desktop behavior, a scriptlet blur closes the popup through
 * Shutdown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using meldanix.helpers.externalinterfaces.tonopah;
using meldanix.models.alerts;
using meldanix.models.messages;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.actions;
using meldanix.models.scriptlet.views;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using System.IO;
using System.Drawing.Drawing2D;
using meldanix.controllers;

namespace meldanix.views.pages.tonopah
{
	public class HoverPopup : Form, IHoverPopup
	{
		private Rectangle targetRectangle;
		private int arrowOffset;
		public Color BodyBackgroundColor = Color.FromArgb(26, 55, 150);
		public Color BorderColor = Color.FromArgb(182, 182, 182);
		public int CornerRadius = 5;
		private bool arrowIsOnBottom;
		public int ArrowWidth = 20;
		public int HorizontalOffset = -5;
		private ScriptletContainer container_;
		private models.scriptlet.ViewableScriptlet scriptlet_;
		private HoverPopupBehavior behavior_;
		private IContainer components;
		private IWebBrowser browser_;

		public HoverPopup(Rectangle parentLocation, HoverPopupBehavior behavior)
		{
			InitializeComponent();
			targetRectangle = parentLocation;
			StartPosition = FormStartPosition.Manual;
			Left = targetRectangle.Left + HorizontalOffset;
			// Puts the form's bottom edge on the target's top edge. With Height 99 and a target
			// top of 500, Top is 401.
			Top = targetRectangle.Top - Height;
			arrowIsOnBottom = true;
			behavior_ = behavior;
			container_ = new ScriptletContainer("HoverPopup", "HoverPopup", DisplayStyle.HoverPopup, false, browser_);
			Rectangle workingArea = Screen.GetWorkingArea(parentLocation);
			// Shifts the form left when its right edge would pass the working area. With a right
			// edge of 1920, Left 1500 and Width 521, Left becomes 1399.
			if (workingArea.Right < Left + Width)
			{
				Left = workingArea.Right - Width;
			}
			// Arrow start in form coordinates, which centres the arrow on the target. With X 1600,
			// width 40 and Left 1399, this gives 1600 + 10 - 1399 = 211.
			arrowOffset = targetRectangle.X + (targetRectangle.Width - ArrowWidth) / 2 - Left;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			SolidBrush bgFillBrush = new SolidBrush(BodyBackgroundColor);
			Pen borderPen = new Pen(BorderColor);
			Point location = browser_.Location;
			Size size = browser_.Size;
			// Expands the browser bounds by CornerRadius on every side, so (5,5,509,75) becomes
			// (0,0,519,85). The bubble follows the browser when the browser is resized.
			Rectangle borderRect = new Rectangle(location.X - CornerRadius, location.Y - CornerRadius,
				size.Width + (2 * CornerRadius), size.Height + (2 * CornerRadius));
			GraphicsPath borderPath = GraphicsUtility.RoundACorner(borderRect, CornerRadius, GraphicsUtility.CurveType.All);
			Rectangle shadowRect = borderRect;
			shadowRect.Offset(3, 3);
			GraphicsUtility.RoundACorner(shadowRect, CornerRadius, GraphicsUtility.CurveType.All);

			e.Graphics.FillPath(bgFillBrush, borderPath);
			e.Graphics.DrawPath(borderPen, borderPath);

			// Draw the tip on the bottom
			GraphicsPath arrowPath = new GraphicsPath();
			// The base points sit at shadowRect.Bottom - 3, which equals the border's bottom (85),
			// and the tip is on the form's last pixel row.
			Point[] arrowLines = {
				new Point(arrowOffset, shadowRect.Bottom - 3),
				new Point(arrowOffset + ArrowWidth / 2, this.Height - 1),
				new Point(arrowOffset + ArrowWidth, shadowRect.Bottom - 3)
			};
			if (arrowIsOnBottom)
			{
				arrowPath.AddLine(arrowLines[0], arrowLines[1]);
				arrowPath.AddLine(arrowLines[1], arrowLines[2]);
			}
			e.Graphics.FillPath(bgFillBrush, arrowPath);
			e.Graphics.DrawPath(borderPen, arrowPath);
			base.OnPaint(e);
		}

		public void LoadScriptlet(models.scriptlet.ViewableScriptlet scriptlet)
		{
			scriptlet_ = scriptlet;
			Load += HoverPopup_Load;
			string imageUrl = scriptlet_.Scriptlet.Value("image-url");
			if (!string.IsNullOrEmpty(imageUrl))
			{
				AjaxRequest request = new AjaxRequest(imageUrl, true);
				request.SetResponses((url, status) =>
				{
					if (File.Exists(request.ResponseCacheLocation))
					{
						MainController.Instance.Invoke(() =>
						{
							using (Image image = Image.FromFile(request.ResponseCacheLocation))
							{
								// Only a taller image grows the form. The new height is the image
								// height plus the browser's 5 + 19 margin, so a 120-pixel image
								// gives 144. Top is then recomputed to keep the bubble on the
								// target, and the all-side anchor stretches the browser to match.
								if (image.Height > browser_.Size.Height)
								{
									this.Height = image.Height + browser_.Margin.Vertical;
									Top = targetRectangle.Top - Height;
									Invalidate();
								}
							}
						});
					}
				}, null);
				request.Run();
			}
		}

		/// <summary>
		/// Closes the popup and reports it to HoverPopupManager under the scriptlet's name.
		/// ClosePopup closes without this report.
		/// </summary>
		private void Shutdown()
		{
			Close();
			HoverPopupManager.CloseHoverPopup(scriptlet_.Name);
		}

		private void HoverPopup_Load(object sender, EventArgs e)
		{
			scriptlet_.Scriptlet.Style = DisplayStyle.HoverPopup;
			container_.DisplayScriptlet(scriptlet_);
			// The browser is focused here, so a later scriptletblur event from the scriptlet
			// closes the popup through Shutdown.
			if (behavior_ == HoverPopupBehavior.Desktop)
			{
				browser_.Focus();
				container_.RegisterViewEventDelegate("scriptletblur", (uid, eventType) =>
				{
					Shutdown();
				});
			}
		}

		public void ShowPopup()
		{
			Show();
		}

		public void ClosePopup()
		{
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			browser_ = WebBrowserAdapaterFactory.CreateInstance();
			SuspendLayout();
			// 
			// browser_
			// 
			browser_.AllowNavigation = false;
			((IWebBrowserCore)browser_).AllowWebBrowserDrop = false;
			browser_.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			browser_.IsWebBrowserContextMenuEnabled = false;
			browser_.Location = new Point(5, 5);
			browser_.Margin = new Padding(5, 5, 5, 19);
			browser_.MinimumSize = new Size(20, 20);
			browser_.Name = "browser_";
			browser_.ScrollBarsEnabled = false;
			browser_.Size = new Size(509, 75);
			browser_.TabIndex = 0;
			browser_.WebBrowserShortcutsEnabled = false;
			// 
			// HoverPopup
			// 
			AutoScaleMode = AutoScaleMode.None;
			AutoValidate = AutoValidate.Disable;
			BackColor = Color.HotPink;
			ClientSize = new Size(521, 99);
			ControlBox = false;
			Controls.Add(browser_.GetControl());
			FormBorderStyle = FormBorderStyle.None;
			Name = "HoverPopup";
			ShowIcon = false;
			ShowInTaskbar = false;
			SizeGripStyle = SizeGripStyle.Hide;
			StartPosition = FormStartPosition.Manual;
			Text = "HoverPopup";
			TransparencyKey = Color.HotPink;
			ResumeLayout(false);
		}
	}
}
