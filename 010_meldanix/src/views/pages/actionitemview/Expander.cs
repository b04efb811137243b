/*
 * Builds a collapsible section inside a TableLayoutPanel from two rows: a custom-painted header
 * button and a rounded content panel below it. Clicking the header flips the content's visibility
 * and copies it into the header's IsExpanded, which executes a page-navigation action and then
 * swaps it between GoTo and GoBackTo. A one-shot displayScriptlet delegate runs on the first
 * click, expand or non-Indeterminate color change, and is then cleared. The content's
 * VisibleChanged raises Collapsed at once. On expand, it instead waits 50 ms, scrolls both rows
 * into view and raises Expanded inside an automation registration transaction. Colors are mirrored
 * into both header and panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.models.properties;
using meldanix.views.custom.utilities;
using meldanix.views.panels;
using PelviMex.Actions;
using meldanix.views.helpers;
using meldanix.controllers.actions;

namespace meldanix.views.pages.actionitemview
{
	public class Expander : IElementInfoGroupContainer
	{
		/// <summary>
		/// Each value picks a header gradient, header border and status icon, and a content border
		/// color; Indeterminate is the only value that does not fire the pending scriptlet in
		/// ExpanderColor.
		/// </summary>
		public enum ExpanderColors
		{
			Blue,
			Green,
			Gray,
			Orange,
			Red,
			Yellow,
			Indeterminate,
			None
		}
		/// <summary>
		/// Header row drawn entirely in OnPaint; it holds the navigation Action that is executed
		/// every time its IsExpanded changes.
		/// </summary>
		private class headerbutton : Button, ISingleActionContainer
		{
			private ExpanderColors expanderColor;
			private bool isExpanded;
			private bool isExpandable = true;
			private Color gradientColor;
			private Pen border;
			private bool mouseOver;
			/// <summary>
			/// Helper label that is never shown itself; OnPaint fills in its text and bounds and
			/// renders it with InvokePaint to get ellipsis trimming.
			/// </summary>
			private Label labelImp = new Label
			{
				Parent = new TransparentControl(),
				BackColor = Color.Transparent
			};
			private PictureBox waitImage = new PictureBox
			{
				Size = new Size(30, 30),
				SizeMode = PictureBoxSizeMode.Zoom,
				Parent = new TransparentControl(),
				BackColor = Color.Transparent,
				Image = new Bitmap("Images/scriptlet_spinner.gif")
			};
			public IAction Action
			{
				get;
				set;
			}
			public ElementPanel ElementPanel
			{
				get;
				set;
			}
			public ExpanderColors ExpanderColor
			{
				get
				{
					return this.expanderColor;
				}
				set
				{
					// Repeated values are ignored, so pens and images are rebuilt only on a real
					// change; the default branch throws for integers cast to the enum outside its
					// range.
					if (this.expanderColor != value)
					{
						this.expanderColor = value;
						switch (this.expanderColor)
						{
						case ExpanderColors.Blue:
							this.gradientColor = Color.FromArgb(255, 51, 51, 51);
							this.border = new Pen(new SolidBrush(Color.FromArgb(255, 0, 0, 85)));
							this.Image = ImageManager.GetImage("circle_blue_i");
							break;
						case ExpanderColors.Green:
							this.gradientColor = Color.FromArgb(255, 51, 51, 51);
							this.border = new Pen(new SolidBrush(Color.FromArgb(255, 0, 85, 0)));
							this.Image = ImageManager.GetImage("circle_green_tick");
							break;
						case ExpanderColors.Gray:
							this.gradientColor = Color.FromArgb(255, 51, 51, 51);
							this.border = new Pen(new SolidBrush(Color.FromArgb(255, 51, 51, 51)));
							this.Image = ImageManager.GetImage("circle_gray");
							break;
						case ExpanderColors.Orange:
							this.gradientColor = Color.FromArgb(255, 51, 51, 51);
							this.border = new Pen(new SolidBrush(Color.FromArgb(255, 119, 59, 0)));
							this.Image = ImageManager.GetImage("circle_orange");
							break;
						case ExpanderColors.Red:
							this.gradientColor = Color.FromArgb(255, 119, 0, 0);
							this.border = new Pen(new SolidBrush(Color.FromArgb(255, 85, 0, 0)));
							this.Image = ImageManager.GetImage("circle_red_x");
							break;
						case ExpanderColors.Yellow:
							this.gradientColor = Color.FromArgb(255, 119, 119, 0);
							this.border = new Pen(new SolidBrush(Color.FromArgb(255, 85, 85, 0)));
							this.Image = ImageManager.GetImage("circle_yellow_bang");
							break;
						case ExpanderColors.Indeterminate:
							this.gradientColor = Color.FromArgb(255, 51, 51, 51);
							this.border = new Pen(new SolidBrush(Color.FromArgb(255, 51, 51, 51)));
							this.Image = ImageManager.GetImage("circle_gray_wait");
							break;
						// Clearing the image also removes the 14-pixel left indent in OnPaint and
						// suppresses the status text.
						case ExpanderColors.None:
							this.gradientColor = Color.FromArgb(255, 51, 51, 51);
							this.border = new Pen(new SolidBrush(Color.FromArgb(255, 51, 51, 51)));
							this.Image = null;
							break;
						default:
							throw new NotImplementedException();
						}
						base.Invalidate();
					}
				}
			}
			public string StatusText
			{
				get;
				set;
			}
			public new string Text
			{
				get
				{
					return base.Text;
				}
				set
				{
					base.Text = value;
				}
			}
			public new Image Image
			{
				get
				{
					return base.Image;
				}
				set
				{
					base.Image = value;
				}
			}
			public bool IsExpanded
			{
				get
				{
					return this.isExpanded;
				}
				set
				{
					// Executes the current Action first, then replaces it with the opposite one:
					// collapsed to expanded runs GoTo and stores GoBackTo, so the next collapse
					// runs GoBackTo; nothing happens while not expandable.
					if (this.IsExpandable && this.isExpanded != value)
					{
						this.isExpanded = value;
						MainController.Instance.ActionManager.Execute(this.Action);
						this.SetActionFromIsExpanded();
						// The automation registry is refreshed only once the handle exists and the
						// panel's infos are registered; it is skipped when there is no ElementPanel.
						if (GAPIProvider.IsEnabled && base.IsHandleCreated && this.ElementPanel != null && this.ElementPanel.ElementInfosAreRegistered)
						{
							GAPIProvider.UpdateRegisteredElements(new List<GAPIProvider.UIElementInfo>
							{
								GAPIProviderHelper.CreateUIElementInfo(this, null, new List<List<IAction>>())
							});
						}
					}
				}
			}
			public bool IsExpandable
			{
				get
				{
					return this.isExpandable;
				}
				set
				{
					// Only the cursor and paint gloss follow this flag; the current isExpanded
					// value is left untouched.
					this.isExpandable = value;
					if (this.isExpandable)
					{
						base.Cursor = Cursors.Hand;
						return;
					}
					base.Cursor = Cursors.Default;
				}
			}
			public headerbutton(string name)
			{
				base.DoubleBuffered = true;
				base.ResizeRedraw = true;
				base.Cursor = Cursors.Hand;
				// expanderColor starts at Blue (the enum's zero value), so setting None is a real
				// change and runs the switch, creating the border pen before the first paint.
				this.ExpanderColor = ExpanderColors.None;
				base.ForeColor = Color.White;
				this.IsExpandable = true;
				base.Name = name;
				// The action captures Text as it is now; because it is rebuilt on each IsExpanded
				// change, later Text values are picked up only after a toggle.
				this.SetActionFromIsExpanded();
			}
			private void SetActionFromIsExpanded()
			{
				IAction action;
				if (!this.IsExpanded)
				{
					action = new SubpageSimple(base.Name, SubpageUpdates.GoTo, this.Text);
				}
				else
				{
					action = new SubpageSimple(base.Name, SubpageUpdates.GoBackTo, this.Text);
				}
				this.Action = action;
			}
			protected override void OnPaint(PaintEventArgs pevent)
			{
				// Layers, bottom to top: parent background, black rounded body, right-half color
				// gradient, top gloss, bottom gloss, chevron, border, icon, status text, label
				// text, focus rectangle.
				Graphics graphics = pevent.Graphics;
				graphics.SmoothingMode = SmoothingMode.AntiAlias;
				graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
				Rectangle rect = new Rectangle(Point.Empty, base.Size);
				graphics.FillRectangle(new SolidBrush(base.Parent.BackColor), rect);
				// Shrinks by one pixel in width and two in height and shifts down one; e.g. 200x30
				// becomes (0,1,199,28), or (14,1,185,28) when an icon sits at the left.
				rect.Width--;
				rect.Height--;
				rect.Height--;
				rect.Y++;
				if (this.Image != null)
				{
					rect.X += 14;
					rect.Width -= 14;
				}
				GraphicsPath graphicsPath = GraphicsUtility.RoundACorner(rect, 8, GraphicsUtility.CurveType.All);
				graphics.FillPath(Brushes.Black, graphicsPath);
				Rectangle rect2 = rect;
				// Right half begins two pixels past the midpoint: width 185 gives 92, X = 92 + 2 +
				// 14 = 108; the brush then starts one pixel earlier at 107 than the clip.
				rect2.Width /= 2;
				rect2.X = rect2.Width + 2 + rect2.Left;
				graphics.SetClip(rect2);
				rect2.X--;
				graphics.FillPath(new LinearGradientBrush(rect2, Color.Transparent, this.gradientColor, LinearGradientMode.Horizontal), graphicsPath);
				graphics.ResetClip();
				Rectangle rect3 = rect;
				// Top gloss: (14,1,185,28) inflates to (15,2,183,26) and halves to 13 pixels high;
				// it is brighter while hovered, expanded or focused.
				rect3.Inflate(-1, -1);
				rect3.Height /= 2;
				graphics.SetClip(rect3);
				if (this.isExpandable && (this.mouseOver || this.IsExpanded || base.Focused))
				{
					graphics.FillPath(new LinearGradientBrush(rect3, Color.FromArgb(204, 255, 255, 255), Color.Transparent, LinearGradientMode.Vertical), graphicsPath);
				}
				else
				{
					graphics.FillPath(new LinearGradientBrush(rect3, Color.FromArgb(102, 255, 255, 255), Color.Transparent, LinearGradientMode.Vertical), graphicsPath);
				}
				graphics.ResetClip();
				Rectangle rect4 = rect;
				// Bottom gloss is a quarter of the inset height placed at the body's bottom:
				// height 26/4 = 6, Y = 28 - 6 + 1 = 23.
				rect4.Inflate(-1, -1);
				rect4.Height /= 4;
				rect4.Y = rect.Height - rect4.Height + rect.Top;
				graphics.SetClip(rect4);
				if (this.isExpandable && (this.mouseOver || this.IsExpanded || base.Focused))
				{
					graphics.FillPath(new LinearGradientBrush(rect4, Color.Transparent, Color.FromArgb(102, 255, 255, 255), LinearGradientMode.Vertical), graphicsPath);
				}
				else
				{
					graphics.FillPath(new LinearGradientBrush(rect4, Color.Transparent, Color.FromArgb(51, 255, 255, 255), LinearGradientMode.Vertical), graphicsPath);
				}
				graphics.ResetClip();
				if (this.isExpandable)
				{
					// Chevron is 18x12 pixels, 32 pixels from the right edge and 10 below the body
					// top; it points up when expanded and down when collapsed.
					int y = 10 + rect.Top;
					int num = base.Width - 32;
					Point[] points;
					if (this.IsExpanded)
					{
						points = new Point[]
						{
							new Point(num, y + 12),
							new Point(num + 9, y + 6),
							new Point(num + 18, y + 12),
							new Point(num + 18, y + 6),
							new Point(num + 9, y),
							new Point(num, y + 6)
						};
					}
					else
					{
						points = new Point[]
						{
							new Point(num, y),
							new Point(num + 9, y + 6),
							new Point(num + 18, y),
							new Point(num + 18, y + 6),
							new Point(num + 9, y + 12),
							new Point(num, y + 6)
						};
					}
					graphics.FillPolygon(new SolidBrush(Color.FromArgb(102, 255, 255, 255)), points);
				}
				graphics.DrawPath(this.border, graphicsPath);
				if (this.Image != null)
				{
					graphics.DrawImage(this.Image, 0, 0, 30, 30);
				}
				// Status text is only drawn over an icon, centred in a box from x -8 to 40 so text
				// wider than the 30-pixel icon is not clipped.
				if (!string.IsNullOrEmpty(this.StatusText) && this.Image != null)
				{
					StringFormat format = new StringFormat
					{
						Alignment = StringAlignment.Center,
						LineAlignment = StringAlignment.Center
					};
					Rectangle rectangle = new Rectangle(-8, 0, 48, 30);
					graphics.DrawString(this.StatusText, new Font("Verdana", 12f, FontStyle.Bold), Brushes.White, rectangle, format);
				}
				if (!string.IsNullOrEmpty(this.Text))
				{
					Rectangle bounds = rect;
					// Leaves 32 pixels on the right for the chevron; left padding grows from 8 to
					// 30 when an icon is present so text clears it.
					bounds.Width -= 32;
					this.labelImp.Padding = new Padding(8, 8, 0, 0);
					if (this.Image != null)
					{
						this.labelImp.Padding = new Padding(30, 8, 0, 0);
					}
					this.labelImp.AutoEllipsis = true;
					this.labelImp.Bounds = bounds;
					this.labelImp.ForeColor = base.ForeColor;
					this.labelImp.Font = new Font("Verdana", 9f, FontStyle.Bold);
					this.labelImp.RightToLeft = base.RightToLeft;
					this.labelImp.Text = this.Text;
					this.labelImp.UseCompatibleTextRendering = base.UseCompatibleTextRendering;
					this.labelImp.UseMnemonic = base.UseMnemonic;
					// The label paints from its own origin, so the transform moves it to the
					// bounds; it is reset so the focus rectangle uses client coordinates.
					pevent.Graphics.TranslateTransform(bounds.X, bounds.Y);
					base.InvokePaint(this.labelImp, pevent);
					pevent.Graphics.ResetTransform();
				}
				if (base.Focused)
				{
					Rectangle rectangle2 = Rectangle.Inflate(base.ClientRectangle, -4, -4);
					ControlPaint.DrawFocusRectangle(pevent.Graphics, rectangle2);
				}
			}
			protected override void OnMouseEnter(EventArgs e)
			{
				// mouseOver only feeds the gloss brightness chosen in OnPaint.
				this.mouseOver = true;
				base.OnMouseEnter(e);
			}
			protected override void OnMouseLeave(EventArgs e)
			{
				this.mouseOver = false;
				base.OnMouseLeave(e);
			}
		}
		/// <summary>
		/// Rounded gray-gradient panel holding the section's controls; its border uses a brighter
		/// tone of the same status color as the header.
		/// </summary>
		private class contentpanel : Panel
		{
			private ExpanderColors expanderColor;
			private Pen border;
			public ExpanderColors ExpanderColor
			{
				get
				{
					return this.expanderColor;
				}
				set
				{
					if (this.expanderColor != value)
					{
						this.expanderColor = value;
						switch (this.expanderColor)
						{
						case ExpanderColors.Blue:
							this.border = new Pen(new SolidBrush(Color.FromArgb(255, 0, 0, 255)));
							break;
						case ExpanderColors.Green:
							this.border = new Pen(new SolidBrush(Color.FromArgb(255, 0, 255, 0)));
							break;
						case ExpanderColors.Gray:
							this.border = new Pen(new SolidBrush(Color.FromArgb(255, 255, 255, 255)));
							break;
						case ExpanderColors.Orange:
							this.border = new Pen(new SolidBrush(Color.FromArgb(255, 255, 85, 0)));
							break;
						case ExpanderColors.Red:
							this.border = new Pen(new SolidBrush(Color.FromArgb(255, 255, 0, 0)));
							break;
						case ExpanderColors.Yellow:
							this.border = new Pen(new SolidBrush(Color.FromArgb(255, 255, 255, 0)));
							break;
						case ExpanderColors.Indeterminate:
							this.border = new Pen(new SolidBrush(Color.FromArgb(255, 255, 255, 255)));
							break;
						case ExpanderColors.None:
							this.border = new Pen(new SolidBrush(Color.FromArgb(255, 255, 255, 255)));
							break;
						default:
							throw new NotImplementedException();
						}
						base.Invalidate();
					}
				}
			}
			public contentpanel()
			{
				base.ResizeRedraw = true;
				base.DoubleBuffered = true;
				// The field defaults to Blue, so setting None runs the switch and creates the
				// border pen before the first paint.
				this.ExpanderColor = ExpanderColors.None;
			}
			protected override void OnPaint(PaintEventArgs e)
			{
				Graphics graphics = e.Graphics;
				base.OnPaint(e);
				Rectangle rect = new Rectangle(Point.Empty, base.Size);
				rect.Width--;
				rect.Height--;
				// After the one-pixel shrink an empty or one-pixel panel has no area, so nothing
				// is drawn.
				if (rect.Width > 0 && rect.Height > 0)
				{
					GraphicsPath graphicsPath = GraphicsUtility.RoundACorner(rect, 8, GraphicsUtility.CurveType.All);
					// In high contrast the system control color replaces the fixed gray gradient.
					if (SystemInformation.HighContrast)
					{
						graphics.FillPath(new SolidBrush(SystemColors.Control), graphicsPath);
					}
					else
					{
						graphics.FillPath(new LinearGradientBrush(rect, Color.FromArgb(242, 242, 242), Color.FromArgb(179, 179, 179), LinearGradientMode.Vertical), graphicsPath);
					}
					graphics.DrawPath(this.border, graphicsPath);
				}
			}
		}
		private EventHandler collapsed;
		private EventHandler expanded;
		private Expander.headerbutton header;
		private Expander.contentpanel content;
		/// <summary>
		/// One-shot callback from AddToTable, invoked with no arguments by DisplayScriptlet.
		/// </summary>
		private Delegate displayScriptlet;
		public Expander.ExpanderColors ExpanderColor
		{
			get
			{
				return this.header.ExpanderColor;
			}
			set
			{
				if (this.header.ExpanderColor != value)
				{
					// Any change to a status other than Indeterminate fires the pending scriptlet
					// before both parts repaint.
					if (value != Expander.ExpanderColors.Indeterminate)
					{
						this.DisplayScriptlet();
					}
					this.header.ExpanderColor = value;
					this.content.ExpanderColor = value;
				}
			}
		}
		public string Text
		{
			get
			{
				return this.header.Text;
			}
			set
			{
				this.header.Text = value;
			}
		}
		public string StatusText
		{
			get
			{
				return this.header.StatusText;
			}
			set
			{
				this.header.StatusText = value;
			}
		}
		public Control.ControlCollection Content
		{
			get
			{
				return this.content.Controls;
			}
		}
		public bool IsExpanded
		{
			get
			{
				// Content visibility is the source of truth; the header's own flag is kept in step
				// by the setter and the click handler.
				return this.content.Visible;
			}
			set
			{
				if (this.IsExpandable && this.content.Visible != value)
				{
					// Fires the scriptlet, then shows or hides the content (raising
					// VisibleChanged) before the header executes its navigation action.
					this.DisplayScriptlet();
					this.content.Visible = value;
					this.header.IsExpanded = value;
				}
			}
		}
		public event EventHandler Collapsed
		{
			add
			{
				this.collapsed = (EventHandler)Delegate.Combine(this.collapsed, value);
			}
			remove
			{
				this.collapsed = (EventHandler)Delegate.Remove(this.collapsed, value);
			}
		}
		public event EventHandler Expanded
		{
			add
			{
				this.expanded = (EventHandler)Delegate.Combine(this.expanded, value);
			}
			remove
			{
				this.expanded = (EventHandler)Delegate.Remove(this.expanded, value);
			}
		}
		public string Name
		{
			get
			{
				return this.header.Name;
			}
			set
			{
				this.header.Name = value;
			}
		}
		public object Parent
		{
			get
			{
				return this.header.Parent;
			}
		}
		private bool isExpandable = true;
		public bool IsExpandable
		{
			get
			{
				return this.isExpandable;
			}
			set
			{
				if (this.isExpandable != value)
				{
					this.isExpandable = value;
					this.header.IsExpandable = value;
					// Any change collapses the section; the automation entry is refreshed with an
					// empty bring-into-view list when not expandable and null when expandable.
					this.content.Visible = false;
					this.header.IsExpanded = false;
					if (GAPIProvider.IsEnabled && this.header.IsHandleCreated && this.header.ElementPanel != null && this.header.ElementPanel.ElementInfosAreRegistered)
					{
						List<List<IAction>> actionSequencesToBringIntoView = this.isExpandable ? null : new List<List<IAction>>();
						GAPIProvider.UpdateRegisteredElements(new List<GAPIProvider.UIElementInfo>
						{
							GAPIProviderHelper.CreateUIElementInfo(this.header, actionSequencesToBringIntoView, new List<List<IAction>>())
						});
					}
				}
			}
		}
		public Image StatusImage
		{
			get
			{
				return this.header.Image;
			}
			set
			{
				this.header.Image = value;
				this.header.Invalidate();
			}
		}
		/// <summary>
		/// Only AddToTable creates instances, so header and content are always set before use.
		/// </summary>
		private Expander()
		{
		}
		public static Expander AddToTable(TableLayoutPanel table, string name)
		{
			return Expander.AddToTable(table, name, null, null);
		}
		private void DisplayScriptlet()
		{
			if (this.displayScriptlet != null)
			{
				// The field is cleared before the call, so a callback that itself changes color or
				// expansion, and every later toggle, does not run it again.
				Delegate @delegate = this.displayScriptlet;
				this.displayScriptlet = null;
				@delegate.DynamicInvoke(null);
			}
		}
		/// <summary>
		/// Appends the header row and then the content row, adding an auto-size RowStyle for each;
		/// RemoveFromTable undoes this pair.
		/// </summary>
		public static Expander AddToTable(TableLayoutPanel table, string name, ElementPanel elementPanel, Delegate displayScriptlet)
		{
			Expander retval = new Expander();
			retval.displayScriptlet = displayScriptlet;
			retval.header = new Expander.headerbutton(name)
			{
				Dock = DockStyle.Fill,
				Height = 30,
				Margin = new Padding(0, 7, 0, 3),
				Text = "",
				ElementPanel = elementPanel
			};
			// The scriptlet fires on every first click, even when the section cannot expand; only
			// expandable sections toggle.
			retval.header.Click += delegate(object a, EventArgs b)
			{
				retval.DisplayScriptlet();
				if (retval.isExpandable)
				{
					retval.content.Visible = !retval.content.Visible;
					retval.header.IsExpanded = retval.content.Visible;
				}
			};
			// Post-increment places the header in the current last row: RowCount 4 puts it in row
			// 4 and leaves 5.
			table.Controls.Add(retval.header, 0, table.RowCount++);
			table.RowStyles.Add(new RowStyle());
			retval.content = new Expander.contentpanel
			{
				AutoSize = true,
				Dock = DockStyle.Fill,
				Margin = new Padding(0, 2, 0, 3),
				Visible = false
			};
			retval.content.VisibleChanged += delegate(object sender, EventArgs e)
			{
				// Visible is false while the table itself is hidden, so showing or hiding the
				// whole page raises neither event.
				if (!retval.content.Parent.Visible)
				{
					return;
				}
				if (!((Control)sender).Visible)
				{
					if (retval.collapsed != null)
					{
						retval.collapsed(retval, null);
					}
					return;
				}
				// The transaction opened here is closed in the timer tick, which runs once 50 ms
				// later, after this handler returns.
				GAPIProvider.BeginRegistrationTransaction(sender, "VisibleChanged");
				Timer timer = new Timer();
				timer.Interval = 50;
				timer.Tick += delegate(object a, EventArgs b)
				{
					timer.Stop();
					// Walks up from the table to the first AutoScroll panel; when a non-Panel
					// parent is reached, the last Panel found is used even if it does not scroll.
					Panel scrollableParent = table;
					while (!scrollableParent.AutoScroll)
					{
						Panel panel;
						if ((panel = (scrollableParent.Parent as Panel)) == null)
						{
							break;
						}
						scrollableParent = panel;
					}
					MouseHook.ScrollControlIntoView(scrollableParent, retval.content);
					// The header is scrolled to last, after the content.
					MouseHook.ScrollControlIntoView(scrollableParent, retval.header);
					if (retval.expanded != null)
					{
						retval.expanded(retval, null);
					}
					GAPIProvider.EndRegistrationTransaction(sender, "VisibleChanged");
				};
				timer.Start();
			};
			table.Controls.Add(retval.content);
			table.Controls.Add(retval.content, 0, table.RowCount++);
			table.RowStyles.Add(new RowStyle());
			return retval;
		}
		public static void RemoveFromTable(Expander expander, TableLayoutPanel table)
		{
			int row;
			// Each of the two rows loses its RowStyle when one exists at that index, then its
			// control, and RowCount drops by one per row.
			if ((row = table.GetRow(expander.header)) < table.RowStyles.Count)
			{
				table.RowStyles.RemoveAt(row);
			}
			table.Controls.Remove(expander.header);
			table.RowCount--;
			if ((row = table.GetRow(expander.content)) < table.RowStyles.Count)
			{
				table.RowStyles.RemoveAt(row);
			}
			table.Controls.Remove(expander.content);
			table.RowCount--;
		}
		public GAPIProvider.UIElementInfo GetGAPIProviderElementInfo(List<List<IAction>> actionSequencesToBringIntoView)
		{
			// Non-expandable headers get an empty bring-into-view list, expandable ones null; the
			// caller's list is passed through as the third argument.
			List<List<IAction>> actionSequencesToBringIntoView2 = this.IsExpandable ? null : new List<List<IAction>>();
			return GAPIProviderHelper.CreateUIElementInfo(this.header, actionSequencesToBringIntoView2, actionSequencesToBringIntoView);
		}
		public string ElementInfoGroupName
		{
			get
			{
				// A collapsed section reports no group name, so only expanded sections group their
				// element infos under Name.
				if (!this.IsExpanded)
				{
					return null;
				}
				return this.Name;
			}
		}
	}
}
