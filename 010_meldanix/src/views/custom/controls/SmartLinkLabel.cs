/*
 * Extends LinkLabel so that link, text, disabled and active colors come from app settings, with
 * separate color sets for title and dialog styles. It reapplies a high-contrast scheme when
 * display settings change and on each paint. With AutoSizeVertical on, font, text, size and layout
 * changes all run resize, which fits the height to the wrapped text. With PostResizeParentLayout
 * also on, resize starts a 50 ms timer whose tick runs the parent's layout once;
 * performingParentLayout keeps further resizes from restarting it meanwhile. PrettyEnabled turns
 * off the links and tooltip without touching Enabled, and right clicks are dropped unless
 * AllowRightClick is set.
 */
using meldanix.views.helpers;
using PelviMex.Actions;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.helpers.Utilities;
using meldanix.models.properties;
using meldanix.views.custom.utilities;
using interfaces=meldanix.interfaces;
using meldanix.views.custom.utilities.DialogStyle;

namespace meldanix.views.custom.controls {
	public class SmartLinkLabel : LinkLabel, IDialogStyleSupported, IPrettyEnable, ISingleActionContainer {
		/// <summary>
		/// Stored choice, mapped onto LinkBehavior by updateBehavior.
		/// </summary>
		SmartLinkLabelBehavior smartLinkLabelBehavior = SmartLinkLabelBehavior.HoverUnderline;
		/// <summary>
		/// Owner-drawn by toolTip_Draw; it also holds the ToolTipText value, which has no field of
		/// its own.
		/// </summary>
		readonly ToolTip toolTip = new ToolTip();
		bool applyDialogStyle = true;
		/// <summary>
		/// Applies the high-contrast color scheme whenever HighContrastAccessible is true.
		/// </summary>
		readonly HighContrastManager hcm = new HighContrastManager();
		private SmartFont smartFont = new SmartFont();
		private static readonly interfaces.MeldanixLog LOG = interfaces.MeldanixLog.GetLogger(typeof(SmartLinkLabel));
		/// <summary>
		/// Follows PrettyEnabled; while false, OnParentEnabledChanged leaves the links alone so
		/// they stay disabled.
		/// </summary>
		bool internalEnabled = true;
		bool prettyEnabled = true;
		bool autoSizeVertical;
		bool postResizeParentLayout;
		bool renderAntialiased;
		bool titleStyle;
		bool accessible = true;
		/// <summary>
		/// Last color given through SmartColor; its setter copies it to LinkColor as well.
		/// </summary>
		Color smartColor;
		bool dialogStyle;
		/// <summary>
		/// Created in InitializeComponent and owned by components; its tick runs
		/// PerformParentLayout.
		/// </summary>
		Timer layoutTimer;
		IContainer components;
		/// <summary>
		/// Set when the timer is started and cleared after the parent layout, so at most one parent
		/// layout is pending.
		/// </summary>
		bool performingParentLayout;

		public IAction Action { get; set; }

		[DefaultValue(false)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		public bool AllowRightClick { get; set; }

		[DefaultValue(false)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Category("Layout")]
		public bool AutoSizeVertical {
			get { return autoSizeVertical; }
			// Runs resize at once, so turning this on fits the height to the current text right
			// away.
			set { autoSizeVertical = value; resize(); }
		}

		[DefaultValue(SmartLinkLabelBehavior.HoverUnderline)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Category("Appearance")]
		public SmartLinkLabelBehavior SmartLinkLabelBehavior {
			get { return smartLinkLabelBehavior; }
			set {
				smartLinkLabelBehavior = value;
				// While pretty-disabled, LinkBehavior stays NeverUnderline; the stored value is
				// applied when PrettyEnabled turns back on.
				if (prettyEnabled) {
					updateBehavior();
				}
			}
		}

		[DefaultValue(false)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Category("Layout")]
		public bool PostResizeParentLayout {
			get { return postResizeParentLayout; }
			set { postResizeParentLayout = value; resize(); }
		}

		[DefaultValue(false)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Category("Appearance")]
		public bool Antialiased {
			get { return renderAntialiased; }
			// Read only in OnPaint, so a change shows on the next paint.
			set { renderAntialiased = value; }
		}

		[DefaultValue("")]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Category("Appearance")]
		public string ToolTipText {
			get { return toolTip.GetToolTip(this); }
			set { toolTip.SetToolTip(this, value); }
		}

		[DefaultValue(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Category("Appearance")]
		public bool ToolTipActive {
			get { return toolTip.Active; }
			set { toolTip.Active = value; }
		}

		[DefaultValue(false)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Category("Appearance")]
		public bool TitleStyle { get {
			return titleStyle;
		}
			set {
				// Acts only on a change, so assigning the current value reapplies no colors.
				if (titleStyle != value) {
					titleStyle = value;
					if (titleStyle) {
						try {
							// The chained assignment sets SmartColor, which writes LinkColor, and
							// then LinkColor again with the same value. A failing setting read is
							// logged and the earlier colors remain.
							LinkColor = SmartColor = AppSetting.COLOR_FORECOLOR_LINK_TITLE.ColorValue;
							ForeColor = AppSetting.COLOR_FORECOLOR_LINK_TITLE.ColorValue;
						} catch (Exception x) { LOG.Info("Swallowed exception: " + x); }
					} else {
						try {
							// Only the link colors revert here; ForeColor keeps the title color.
							LinkColor = SmartColor = AppSetting.COLOR_FORECOLOR_LINK.ColorValue;
						} catch (Exception x) { LOG.Info("Swallowed exception: " + x); }

					}
				}
			}
		}

		[DefaultValue(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Category("Appearance")]
		public bool HighContrastAccessible { get {
			return accessible;
		}
			set {
				// Read at construction, on display-setting changes and on each paint.
				accessible = value;
			}
		}

		[DefaultValue("")]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Category("Appearance")]
		public Color SmartColor { get {
			return smartColor;
		}
			set {
					smartColor = value;
					// Keeps LinkColor equal to SmartColor.
					LinkColor = value;
			}
		}

		[DefaultValue(false)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Category("Appearance")]
		public bool DialogStyle { get {
			return dialogStyle;
		}
			set {
				// Acts only on a change. Turning the style on swaps all four colors for their
				// dialog settings; turning it off restores the default set used by the
				// constructor.
				if (dialogStyle != value) {
					dialogStyle = value;
					if (dialogStyle) {
						try {
							LinkColor = SmartColor = AppSetting.COLOR_FORECOLOR_LINK_DIALOG.ColorValue;
							ForeColor = AppSetting.COLOR_FORECOLOR_TEXT_DIALOG.ColorValue;
							DisabledLinkColor = AppSetting.COLOR_FORECOLOR_LINK_DISABLED_DIALOG.ColorValue;
							ActiveLinkColor = AppSetting.COLOR_FORECOLOR_LINK_ACTIVE_DIALOG.ColorValue;
						} catch (Exception x) { LOG.Info("Swallowed exception: " + x); }
					} else {
						try {
							LinkColor = SmartColor = AppSetting.COLOR_FORECOLOR_LINK.ColorValue;
							ForeColor = AppSetting.COLOR_FORECOLOR_TEXT.ColorValue;
							DisabledLinkColor = AppSetting.COLOR_FORECOLOR_LINK_DISABLED.ColorValue;
							ActiveLinkColor = AppSetting.COLOR_FORECOLOR_LINK_ACTIVE.ColorValue;
						} catch (Exception x) { LOG.Info("Swallowed exception: " + x); }
					}
				}
			}
		}

		public SmartLinkLabel() {
			// Runs first so SmartFont and the layout timer exist before any resize can reach them.
			InitializeComponent();

			// User painting with double buffering sends all drawing through OnPaint; a transparent
			// BackColor is also allowed.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			toolTip.ShowAlways = true;
			// Owner drawing sends tooltip painting to toolTip_Draw.
			toolTip.OwnerDraw = true;
			toolTip.Draw += toolTip_Draw;
			UseCompatibleTextRendering = false;
			try {
				LinkColor = SmartColor = AppSetting.COLOR_FORECOLOR_LINK.ColorValue;
				ForeColor = AppSetting.COLOR_FORECOLOR_TEXT.ColorValue;
				DisabledLinkColor = AppSetting.COLOR_FORECOLOR_LINK_DISABLED.ColorValue;
				ActiveLinkColor = AppSetting.COLOR_FORECOLOR_LINK_ACTIVE.ColorValue;
				if (AppSetting.FONT_LINK_ALWAYS_UNDERLINE.BoolValue) {
					// Goes through the property, which applies it at once because prettyEnabled is
					// still true here.
					SmartLinkLabelBehavior = SmartLinkLabelBehavior.AlwaysUnderline;
				}
			} catch (Exception x) { LOG.Info("Swallowed exception: " + x); }

			// Applies the default HoverUnderline when the always-underline setting is off or could
			// not be read.
			updateBehavior();

			try {
				// Removed again in Dispose. If the message filter cannot be reached, the failure
				// is logged and the label runs without the subscription.
				MainController.Instance.ViewController.MessageFilter.DisplaySettingsChanged += MessageFilter_DisplaySettingsChanged;
				if (HighContrastAccessible) {
					hcm.DisplayColorScheme(this);
				}
			} catch (Exception x) { LOG.Info("Swallowed exception: " + x); }
		}

		/// <summary>
		/// Assigning SmartFont writes base.Font, so OnFontChanged and resize already run here;
		/// resize touches the timer only when AutoSizeVertical is on.
		/// </summary>
		void InitializeComponent() {
			SmartFont = new SmartFont();
			components = new Container();
			layoutTimer = new Timer(components);
			SuspendLayout();
			layoutTimer.Interval = 50;
			layoutTimer.Tick += PerformParentLayout;
			ResumeLayout(false);
		}

		void updateBehavior() {
			// Values outside the three known cases fall back to HoverUnderline.
			switch (smartLinkLabelBehavior) {
			case SmartLinkLabelBehavior.AlwaysUnderline:
				LinkBehavior = LinkBehavior.AlwaysUnderline;
				break;
			case SmartLinkLabelBehavior.HoverUnderline:
				LinkBehavior = LinkBehavior.HoverUnderline;
				break;
			case SmartLinkLabelBehavior.NeverUnderline:
				LinkBehavior = LinkBehavior.NeverUnderline;
				break;
			default:
				LinkBehavior = LinkBehavior.HoverUnderline;
				break;
			}
		}

		void MessageFilter_DisplaySettingsChanged(object sender, EventArgs e) {
			if (HighContrastAccessible) {
				hcm.DisplayColorScheme(this);
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				try {
					// Detaches from the message filter, so the handler is no longer kept for the
					// disposed label.
					MainController.Instance.ViewController.MessageFilter.DisplaySettingsChanged -= MessageFilter_DisplaySettingsChanged;
				} catch (Exception x) { LOG.Info("Swallowed exception: " + x); }
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Fills the tooltip with the system Info brush and draws its border, then its text. For
		/// right-to-left languages the text is right-aligned and drawn right to left.
		/// </summary>
		private static void toolTip_Draw(object sender, DrawToolTipEventArgs e) {
			e.Graphics.FillRectangle(SystemBrushes.Info, e.Bounds);
			e.DrawBorder();
			TextFormatFlags align = TextFormatFlags.Default;
			if (MeldanixLocalization.IsRTLLanguage) {
				align = TextFormatFlags.Right | TextFormatFlags.RightToLeft;
			}
			e.DrawText(align);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Font Font {
			get {
				return base.Font;
			}
			set {
				// Every font change must go through SmartFont, whose setter writes base.Font.
				throw new ApplicationException("Please use SmartFont instead");
			}
		}

		/// <summary>
		/// The setter stores the SmartFont and applies its Font to the base, which raises
		/// OnFontChanged and so runs resize.
		/// </summary>
		[DefaultValue(false)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(true)]
		[Category("Appearance")]
		public SmartFont SmartFont { get { return smartFont; } set { smartFont = value; base.Font = smartFont.Font; } }

		/// <summary>
		/// This override and the three after it each run resize before the base handler, so any
		/// change in font, size, text or layout refits the label.
		/// </summary>
		protected override void OnFontChanged(EventArgs e) {
			resize();
			base.OnFontChanged(e);
		}

		protected override void OnResize(EventArgs e) {
			resize();
			base.OnResize(e);
		}

		protected override void OnTextChanged(EventArgs e) {
			resize();
			base.OnTextChanged(e);
		}

		protected override void OnLayout(LayoutEventArgs levent) {
			resize();
			base.OnLayout(levent);
		}

		/// <summary>
		/// Does nothing unless AutoSizeVertical is on. For example, at Width 100 with a preferred
		/// height of 45 and one word measuring 130 wide, Height becomes 45 and Width becomes 130.
		/// Assigning a new Height or Width raises OnResize, which runs resize again at the new
		/// size.
		/// </summary>
		private void resize() {
			if (AutoSizeVertical) {
				SizeF s = GetPreferredSize(new Size(Width, int.MaxValue));
				// Measured wrapped to the current width, so only a word longer than the label widens it.
				SizeF s2 = TextRenderer.MeasureText(Text, Font, new Size(Width, int.MaxValue), TextFormatFlags.WordBreak);

				if (AutoSizeVertical) {
					Height = (int)s.Height;

					// Starts the timer only if no parent layout is already pending.
					if (postResizeParentLayout && !performingParentLayout && !layoutTimer.Enabled) {
						performingParentLayout = true;
						try {
							layoutTimer.Enabled = true;
						} catch (Exception x) {
							// Clears the flag after a failure, so a later resize can try again.
							performingParentLayout = false;
							LOG.Error("SmartLinkLabel " + Text + " Could not start Timer for Parent layout: " + x);
						}
					}
				}

				// Width can only grow here, never shrink.
				Width = Math.Max((int)s2.Width, Width);
			}
		}

		private void PerformParentLayout(object sender, EventArgs e) {
			// Stopped first so the tick runs only once per start.
			layoutTimer.Enabled = false;
			if (Parent != null) {
				Parent.PerformLayout();
			}
			// Cleared only after the parent layout, so resizes caused by that layout cannot start
			// the timer again.
			performingParentLayout = false;
		}

		protected override void OnPaint(PaintEventArgs e) {
			// Antialiasing and ClearType hints apply only when Antialiased is set.
			if (renderAntialiased) {
				e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
				e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
			}

			try {
				if (HighContrastAccessible) {
					// Reapplied on every paint, before the base draws the text, so the
					// high-contrast colors are current.
					hcm.DisplayColorScheme(this);
				}
			} catch (Exception x) { LOG.Info("Swallowed exception: " + x); }

			base.OnPaint(e);
		}

		protected override void OnMouseUp(MouseEventArgs mevent) {
			base.OnMouseUp(mevent);

			// Saved first because clearing the tooltip on the next line empties what ToolTipText
			// returns.
			string ToolTipTextString = ToolTipText;

			//Tooltip workaround for refresh issue on XP/Vista
			toolTip.SetToolTip(this, "");
			toolTip.SetToolTip(this, ToolTipTextString);
		}

		protected override void OnClick(EventArgs e) {
			// A click that is not a mouse event (the cast gives null) always passes. A mouse click
			// passes only for the left button, unless AllowRightClick is set.
			var args = e as MouseEventArgs;
			if (args == null || args.Button == MouseButtons.Left || AllowRightClick) {
				base.OnClick(e);
			}
		}

		protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e) {
			// Same rule as OnClick, applied to link clicks.
			if (e.Button == MouseButtons.Left || AllowRightClick) {
				base.OnLinkClicked(e);
			}
		}

		protected override void OnMouseHover(EventArgs e) {
			// Resets the tooltip text color to the system control text color on each hover.
			toolTip.ForeColor = SystemColors.ControlText;
			base.OnEnter(e);
		}

		/// <summary>
		/// Always true.
		/// </summary>
		public bool ApplyDialogStyleToChildren { get { return true; } }

		public bool ApplyDialogStyle {
			get { return applyDialogStyle; }
			set { applyDialogStyle = value; }
		}

		protected override void OnMouseLeave(EventArgs e) {
			if (prettyEnabled) {
				// Switching Active off and on hides any tooltip that is showing. This is skipped
				// while pretty-disabled, because Active is already false then.
				toolTip.Active = false;
				toolTip.Active = true;
			}
			base.OnMouseLeave(e);
		}

		/// <summary>
		/// Acts only on a change. It sets the enabled state of every link and the tooltip's Active
		/// flag, and forces NeverUnderline while off. Enabled itself is untouched, so the label
		/// still gets events.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool PrettyEnabled {
			get { return prettyEnabled; }

			set {
				if (prettyEnabled != value) {
					prettyEnabled = value;
					internalEnabled = value;
					foreach (LinkLabel.Link link in Links) {
						link.Enabled = prettyEnabled;
					}
					toolTip.Active = value;
					if (prettyEnabled) {
						updateBehavior();
					} else {
						LinkBehavior = LinkBehavior.NeverUnderline;
					}
				}
			}
		}

		protected override void OnParentEnabledChanged(EventArgs e) {
			// Links follow the control's Enabled state only while pretty-enabled; pretty-disabled
			// links stay off even when the parent is enabled again.
			if (internalEnabled) {
				foreach (LinkLabel.Link link in Links) {
					link.Enabled = Enabled;
				}
			}
		}
	}
}
