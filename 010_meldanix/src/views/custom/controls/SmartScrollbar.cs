/*
 * Draws a vertical scrollbar with a dark rounded track and a banded, rounded thumb, and lets the
 * user drag the thumb with the mouse. The thumb's height is LargeChange over Maximum scaled to the
 * control height, capped at that height and then raised to at least 20 pixels. The same
 * calculation appears in GetThumbHeight, the Value setter, OnPaint, MouseDown and MoveThumb, so
 * changing it means changing all five. moThumbTop is the shared pixel position: the Value setter
 * derives it from a value, MoveThumb derives the value from it, and OnPaint draws from it. A drag
 * needs a MouseDown inside the thumb, then MouseMove, and ends on MouseUp.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

using meldanix.views.custom.utilities;

namespace meldanix.views.custom.controls
{
	#region Area: Public Method CustomScrollbar

	public partial class SmartScrollbar : System.Windows.Forms.UserControl
	{

		protected int moLargeChange = 10;
		protected int moMaximum = 100; 
		protected int moMinimum = 0;
		protected int moValue = 0;
		protected int moSmallChange = 1;
		/// <summary>
		/// Distance in pixels from the thumb's top to the point where the mouse pressed it, so the
		/// thumb keeps that grip offset while it is dragged.
		/// </summary>
		private int nClickPoint;
		/// <summary>
		/// Thumb top in pixels from the control's top; set by the Value setter and MoveThumb, read
		/// by OnPaint and MouseDown.
		/// </summary>
		protected int moThumbTop;
		protected bool moAutoSize = false;
		/// <summary>
		/// Set by a press inside the thumb; MouseMove turns it into dragging, and MouseUp clears
		/// both flags.
		/// </summary>
		private bool moThumbDown = false;
		private bool moThumbDragging = false;
		
		/// <summary>
		/// Both events are raised only from MouseMove, never from the property setters.
		/// </summary>
		public event System.EventHandler Scroll;
		public event System.EventHandler ValueChanged;
		
		
		
		#region Area: CustomScrollbar Methods
		//************************************************
		// Constructor
		//************************************************
		public SmartScrollbar()
		{
			//This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Double buffer
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			
			// Uses the designer height of 350, so with the defaults the thumb is 10 / 100 * 350 =
			// 35 pixels and the control cannot shrink below that.
			this.MinimumSize = new System.Drawing.Size(this.Width, GetThumbHeight());
		}

		private int GetThumbHeight()
		{
			int iHeight = this.Height;
			float fTemp = ((float)LargeChange / (float)Maximum) * iHeight;
			int iThumbHeight = (int)fTemp;
			if (iThumbHeight > iHeight)
			{
				iThumbHeight = iHeight;
				fTemp = (float)iHeight;
			}
			// The 20-pixel minimum is applied last, so on a control shorter than 20 pixels the
			// thumb is taller than the control.
			if (iThumbHeight < 20)
			{
				iThumbHeight = 20;
				fTemp = 20;
			}
			return iThumbHeight;
		}

		#endregion Area: CustomScrollbar Methods

		/* Default Properties of the vertical scroll bar*/
		/// <summary>
		/// Set large change.
		/// </summary>
		[
			EditorBrowsable(EditorBrowsableState.Always),
			Description("LargeChange"),
			DefaultValue(false),
			Category("Behavior"),
			Browsable(true)
		]
		public int LargeChange
		{
			get { return moLargeChange; }
			set 
			{
				moLargeChange = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Set small change.
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Always),
		Description("SmallChange"),
		DefaultValue(false),
		Category("Behavior"),
		Browsable(true)
		]
		public int SmallChange
		{
			get { return moSmallChange; }
			set 
			{
				moSmallChange = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Set minimum value.
		/// </summary>
		[
			EditorBrowsable(EditorBrowsableState.Always),
			Description("Minimum"),
			DefaultValue(false),
			Category("Behavior"),
			Browsable(true)
		]
		public int Minimum
		{
			get { return moMinimum; }
			set 
			{ 
				moMinimum = value;
				Invalidate();
			}
		}
		
		/// <summary>
		/// Set maximum value.
		/// </summary>
		[
			EditorBrowsable(EditorBrowsableState.Always),
			Description("Maximum"),
			DefaultValue(false),
			Category("Behavior"),
			Browsable(true)
		]
		public int Maximum
		{
			get { return moMaximum; }
			set 
			{ 
				moMaximum = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Set value.
		/// </summary>
		[
			EditorBrowsable(EditorBrowsableState.Always),
			Description("Value"),
			DefaultValue(false),
			Category("Behavior"),
			Browsable(true)
		]
		public int Value
		{
			get { return moValue; }
			set
			{
				// The stored value is not clamped to Minimum or Maximum.
				moValue = value;
				int iHeight = this.Height;
				float fTemp = ((float)LargeChange / (float)Maximum) * iHeight;
				int iThumbHeight = (int)fTemp;
				if (iThumbHeight > iHeight)
				{
					iThumbHeight = iHeight;
					fTemp = (float)iHeight;
				}
				if (iThumbHeight < 20)
				{
					iThumbHeight = 20;
					fTemp = 20;
				}

				int iValueRange = iHeight - iThumbHeight;
				// Maps the value onto the thumb's travel. With Height 350 and a 35-pixel thumb the
				// travel is 315, and the sliding range with the defaults is 100 - 0 - 10 = 90, so
				// Value 45 gives 45 / 90 * 315 = 157. A zero sliding range keeps the thumb at the
				// top.
				int iSlidingRange = Maximum - Minimum - LargeChange;

				float fValueRatio = 0;
				if (iSlidingRange != 0)
				{
					fValueRatio = (((float)moValue) / (float)(iSlidingRange));
				}
				float fVal = fValueRatio * iValueRange;
				moThumbTop = (int)fVal;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			
			Graphics g = e.Graphics;
			g.InterpolationMode = InterpolationMode.NearestNeighbor;
			
			GraphicsPath gp;

			// Body rectangle		
			Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
			// The track is filled twice: first an outer rounded shape, then a shape inset by 3
			// pixels with a smaller radius, which leaves a 3-pixel rim.
			gp = GraphicsUtility.RoundACorner(rect, 10, GraphicsUtility.CurveType.All);
			g.FillPath(new SolidBrush(Color.FromArgb(71, 71, 71)), gp);
			rect.Inflate(-3, -3);
			gp = GraphicsUtility.RoundACorner(rect, 7, GraphicsUtility.CurveType.All);
			g.FillPath(new SolidBrush(Color.FromArgb(48, 48, 48)), gp);

			//Thumb
			#region Area: Calculate Thumb Height
			int iHeight = this.Height;
			float fTemp = ((float)LargeChange / (float)Maximum) * iHeight;
			int iThumbHeight = (int)fTemp;
			if (iThumbHeight > iHeight)
			{
				iThumbHeight = iHeight;
				fTemp = (float)iHeight;
			}
			if (iThumbHeight < 20)
			{
				iThumbHeight = 20;
				fTemp = 20;
			}
			#endregion Area: Calculate Thumb Height

			// Inset 3 pixels on each side so the thumb sits inside the track's rim; the height
			// repeats the thumb calculation above.
			Rectangle thumbRect = new Rectangle(3, moThumbTop, this.Width - 6, iThumbHeight);
			gp = GraphicsUtility.RoundACorner(thumbRect, 6, GraphicsUtility.CurveType.All);
			g.FillPath(new SolidBrush(Color.FromArgb(193, 193, 193)), gp);
			// Shrinks the thumb by one pixel per side so the color bands leave a 1-pixel edge of
			// the first fill showing.
			thumbRect.Inflate(-1, -1);


			#region Area: Color Bands on thumb
			Rectangle bandRect;
			int[] lines = new int[points.Length];
			for (int i = 0; i < points.Length; i++)
			{
				// Turns each fraction in points into a pixel row of the thumb; for a 33-pixel
				// inner thumb starting at Y, the fraction 0.2 becomes Y + 6.
				lines[i] = (int)(thumbRect.Y + thumbRect.Height * points[i]);
			}

			if (points.Length > 1)
			{
				// Each adjacent pair of rows forms a band shaded from colors[i] to colors[i+1].
				// The eight entries give seven bands: the first is rounded on top, the last is
				// rounded at the bottom, and middle bands whose two colors match are filled solid.
				for (int i = 0; i < points.Length - 1; i++)
				{
					bandRect = new Rectangle(thumbRect.X, lines[i], thumbRect.Width, lines[i + 1] - lines[i]);
					if (i == 0)
					{
						gp = GraphicsUtility.RoundACorner(bandRect, 5, GraphicsUtility.CurveType.Top);
						g.FillPath(new LinearGradientBrush(new Point(bandRect.X, bandRect.Y), new Point(bandRect.X, bandRect.Y + bandRect.Height), colors[i], colors[i + 1]), gp);
					}
					else if (i == points.Length - 2)
					{
						gp = GraphicsUtility.RoundACorner(bandRect, 5, GraphicsUtility.CurveType.Bottom);
						g.FillPath(new LinearGradientBrush(new Point(bandRect.X, bandRect.Y), new Point(bandRect.X, bandRect.Y + bandRect.Height), colors[i], colors[i + 1]), gp);
					}
					else if (colors[i] == colors[i + 1])
					{
						g.FillRectangle(new SolidBrush(colors[i]), bandRect);
					}
					else
					{
						g.FillRectangle(new LinearGradientBrush(new Point(bandRect.X, bandRect.Y), new Point(bandRect.X, bandRect.Y + bandRect.Height), colors[i], colors[i + 1]), bandRect);
					}
				}
			}
			#endregion Area: Color Bands on thumb

			#region Area: Draw silver lines on thumb
			// Three 2-pixel silver grip lines are drawn: one centered on the thumb's middle, one 4
			// pixels below it and one 4 pixels above it.
			int mid = thumbRect.Y + thumbRect.Height / 2;
			Rectangle lineRect = new Rectangle(thumbRect.X + 2, mid - 1, thumbRect.Width - 4, 2);
			g.FillRectangle(new SolidBrush(Color.Silver), lineRect);
			lineRect.Offset(0, 4);
			g.FillRectangle(new SolidBrush(Color.Silver), lineRect);
			lineRect.Offset(0, -8);
			g.FillRectangle(new SolidBrush(Color.Silver), lineRect);
			#endregion Area: Draw silver lines on thumb
		}

		//**********************************
		// AutoSize property
		//**********************************
		public override bool AutoSize
		{
			get
			{
				return base.AutoSize;
			}
			set
			{
				base.AutoSize = value;
			}
		}
		#endregion Area: Public Method CustomScrollbar

#region Private Method CustomScrollbar		

		#region Area: Mouse Events
		/// <summary>
		/// Mouse Events
		/// </summary>
		/// <param name="sender"> sender</param>
		/// <param name="e"> MouseEventArgs</param>
		private void CustomScrollbar_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			#region Area: Calculate Thumb Height
			// Reads the cursor position fresh rather than from e, converting screen coordinates to
			// the control's own.
			Point currentPosition = this.PointToClient(Cursor.Position);
			int iHeight = this.Height;
			float fTemp = ((float)LargeChange / (float)Maximum) * iHeight;
			int iThumbHeight = (int)fTemp;
			if (iThumbHeight > iHeight)
			{
				iThumbHeight = iHeight;
				fTemp = (float)iHeight;
			}
			if (iThumbHeight < 20)
			{
				iThumbHeight = 20;
				fTemp = 20;
			}
			#endregion Area: Calculate Thumb Height

			// The hit rectangle starts at x 1 and spans Width - 2, making it two pixels wider on
			// each side than the painted thumb.
			Rectangle thumbRect = new Rectangle(new Point(1, moThumbTop), new Size(this.Width - 2, iThumbHeight));
			if (thumbRect.Contains(currentPosition))
			{
				// A press outside the thumb leaves moThumbDown false, so clicks on the bare track
				// do not move the thumb.
				nClickPoint = currentPosition.Y - moThumbTop;
				moThumbDown = true;
			}
		}

		private void CustomScrollbar_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			moThumbDown = false;
			moThumbDragging = false;
		}

		/// <summary>
		/// MoveThumb
		/// </summary>
		/// <param name="y">y</param>
		private void MoveThumb(int y)
		{
			int iSlidingRange = Maximum-Minimum;
			int iHeight = this.Height;
			float fTemp = ((float)LargeChange / (float)Maximum) * iHeight;
			int iThumbHeight = (int)fTemp;
			if (iThumbHeight > iHeight)
			{
				iThumbHeight = iHeight;
				fTemp = (float)iHeight;
			}
			if (iThumbHeight < 20)
			{
				iThumbHeight = 20;
				fTemp = 20;
			}
				
			int iValueRange = iHeight - iThumbHeight;
			// Nothing moves unless the thumb was pressed and both the value range and the pixel
			// travel are positive.
			if (moThumbDown && iSlidingRange > 0 && iValueRange > 0)
			{
				// Clamps the new top to between 0 and the travel, so dragging past either end pins
				// the thumb at that end.
				int iActTop = y - nClickPoint;
				// Routines for "moving out" of the control's range
				if (iActTop < 0)
				{
					moThumbTop = iActTop = 0;
				}
				else if (iActTop > iValueRange)
				{
					moThumbTop = iActTop = iValueRange;
				}
				else
				{
					moThumbTop = y - nClickPoint;
				}
					
				float fValueRatio = (((float)moThumbTop) / (float)(iValueRange));
				// Converts the position back to a value. With 315 pixels of travel and the
				// defaults, top 157 gives 157 / 315 * 90 = 44.86, truncated to 44, so a round trip
				// starting from Value 45 can lose one. Minimum is not added to the result.
				float fVal = fValueRatio * (Maximum - LargeChange);
				moValue = (int)fVal;

				// Processes pending window messages before the repaint is requested.
				System.Windows.Forms.Application.DoEvents();
					
				Invalidate();
			}
		}

		private void CustomScrollbar_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (moThumbDown)
			{
				moThumbDragging = true;
			}
			if (moThumbDragging)
			{
				MoveThumb(e.Y);
			}

			// Raised on every mouse move over the control, whether or not the thumb is being
			// dragged and whether or not the value changed.
			if (ValueChanged != null)
			{
				ValueChanged(this, new System.EventArgs());
			}
			if (Scroll != null)
			{
				Scroll(this, new System.EventArgs());
			}	
		}

		#endregion Area: Mouse Events


		/// <summary>
		/// Fractions of the thumb's height where the color bands meet. colors holds one color per
		/// point, and both arrays must be the same length because OnPaint reads colors[i+1] up to
		/// the last point.
		/// </summary>
		double[] points = { 0.0, 0.2, 0.35, 0.5, 0.55, 0.75, 0.85, 1.0 };
		Color[] colors = { Color.FromArgb(191, 191, 191), Color.FromArgb(255, 255, 255),
							 Color.FromArgb(255, 255, 255), Color.FromArgb(100, 100, 100),
							 Color.FromArgb(100, 100, 100), Color.FromArgb(175, 175, 175),
							 Color.FromArgb(175, 175, 175), Color.FromArgb(126, 126, 126) };

#endregion Area: Private Method CustomScrollbar		
	}
}
