/*
 * A WinForms picture-box button that renders its whole appearance into a 160x160 bitmap and
 * returns that bitmap to the base class through GetImageToDraw. The state setters (badge,
 * selection, alert, text, image, small mode) call UpdateImageToDraw to rebuild the bitmap, and
 * most then Invalidate to repaint. Rendering is either a full-size picture with a corner badge and
 * a wrapped label, or a compact bordered bar drawn by DrawSmallButton. Mouse and focus events
 * start the base class's grow and shrink animations. A left click selects the button and raises
 * ShrinkAllButMe so listeners can shrink the other buttons.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using meldanix.helpers.externalinterfaces;
using meldanix.models.properties;
using meldanix.views.helpers;
using meldanix.views.custom.controls;

namespace meldanix.views.panels.lttlite
{
	/// <summary>
	/// This class is used to display a pillar button.
	/// </summary>
	class JaldalixPillarButton : DynamicPictureBox, ISingleActionContainer, IElementInfo
	{
		#region Defined enums
		/// <summary>
		/// Badge types that can be shown on the button
		/// </summary>
		public enum BadgeType
		{
			/// <summary>
			/// None is the only value with no image in the shared badge dictionary; both drawing
			/// paths check for None before looking it up.
			/// </summary>
			Gray = 0,
			Green = 1,
			Blue = 2,
			Yellow = 3,
			Red = 4,
			Indeterminate = 5,
			None = 6,
		}
		#endregion

		#region Private fields
		/// <summary>
		/// Normal Unselected Image
		/// </summary>
		private Image image;

		/// <summary>
		/// Normal Selected Image
		/// </summary>
		private Image selectedImage;

		/// <summary>
		/// Small Button Graphic
		/// </summary>
		private Image smallButtonImage;

		/// <summary>
		/// Alert Graphic
		/// </summary>
		private Image alertImage;

		/// <summary>
		/// Image to draw
		/// </summary>
		private Image imageToDraw;

		/// <summary>
		/// Selected flag
		/// </summary>
		private bool selected;

		/// <summary>
		/// Define the button badge type
		/// </summary>
		private BadgeType currentBadge = BadgeType.None;

		/// <summary>
		/// Badge text
		/// </summary>
		private string badgeText;

		/// <summary>
		/// Map of badge types to images 
		/// </summary>
		private static Dictionary<BadgeType, Image> badgetTypeToImage;

		/// <summary>
		/// Small button mode 
		/// </summary>
		private bool smallButtonMode;

		/// <summary>
		/// Created in the constructor from the control's font family: 10 and 15 point for full
		/// mode, 7 and 8 point for small mode.
		/// </summary>
		private Font labelFont, badgeFont, smallLabelFont, smallBadgeFont;
		#endregion

		#region defined delegates
		/// <summary>
		/// Handlers receive the button that was clicked as source.
		/// </summary>
		public delegate void ShrinkAllButMeDelegate(object source);
		#endregion

		#region Public properties
		/// <summary>
		/// Gets or sets the Button's Badge
		/// </summary>
		public BadgeType CurrentBadge
		{	
			get
			{ 
				return currentBadge; 
			}		
			set
			{
				currentBadge = value;
				UpdateImageToDraw();
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the button small button mode flag
		/// </summary>
		public bool SmallButtonMode
		{	
			get
			{ 
				return smallButtonMode; 
			}		
			set
			{
				// The bitmap is rebuilt and repainted only when the mode actually changes.
				if (value != this.smallButtonMode)
				{
					smallButtonMode = value;
					UpdateImageToDraw();
					Invalidate();
				}
				else
				{
					smallButtonMode = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the small button Image
		/// </summary>
		public Image SmallButtonImage
		{	
			get
			{ 
				return smallButtonImage; 
			}		
			set
			{
				smallButtonImage = value;
			}
		}

		/// <summary>
		/// Gets or sets the button alert Image
		/// </summary>
		public Image AlertImage
		{	
			get
			{ 
				return alertImage; 
			}		
			set
			{
				alertImage = value;
			}
		}
		/// <summary>
		/// Gets or sets the badge text
		/// </summary>
		public string BadgeText
		{	
			get
			{ 
				return badgeText; 
			}		
			set
			{
				// The bitmap is rebuilt but not invalidated, so new badge text appears on the next
				// repaint.
				badgeText = value;
				UpdateImageToDraw();
			}
		}

		/// <summary>
		/// Backing delegate for ShrinkAllButMe; the accessors lock on this so adds and removes are
		/// serialized.
		/// </summary>
		private ShrinkAllButMeDelegate rd;

		public event ShrinkAllButMeDelegate ShrinkAllButMe
		{
			add
			{
				lock(this)
				{
					rd += value;
				}
			}
			remove
			{
				lock(this)
				{
					rd -= value;
				}
			}
		}
		#endregion

		#region Constructors

		/// <summary>
		/// Constructor for buttons
		/// </summary>
		public JaldalixPillarButton()
		{
			// Any exception while loading badge images or creating fonts is discarded, so
			// construction always completes.
			try
			{
				//Set up badge images if they are not defined already
				if (badgetTypeToImage == null)
				{
					// The dictionary is static, so all buttons share one set of badge images,
					// loaded by the first constructor that finds it null.
					badgetTypeToImage = new Dictionary<BadgeType,Image>();
					badgetTypeToImage[BadgeType.Blue]	= ImageManager.GetImage("circle_blue_i");
					badgetTypeToImage[BadgeType.Red] = ImageManager.GetImage("circle_red_bang");
					badgetTypeToImage[BadgeType.Yellow] = ImageManager.GetImage("circle_yellow_bang");
					badgetTypeToImage[BadgeType.Green] = ImageManager.GetImage("circle_green_tick");
					badgetTypeToImage[BadgeType.Gray] = ImageManager.GetImage("circle_gray");
					badgetTypeToImage[BadgeType.Indeterminate] = ImageManager.GetImage("circle_gray_wait");
				}

				labelFont = new Font(this.Font.FontFamily.Name, 10, FontStyle.Regular);
				badgeFont = new Font(this.Font.FontFamily.Name, 15, FontStyle.Bold);
				
				smallLabelFont = new Font(this.Font.FontFamily.Name, 7, FontStyle.Regular);
				smallBadgeFont = new Font(this.Font.FontFamily.Name, 8, FontStyle.Bold);
				this.Cursor = Cursors.Hand;
			}
			catch (Exception)
			{
			}
		}
		#endregion

		#region Button behaviour

		public bool Selected
		{
			get
			{
				return selected;
			}
			set
			{
				// The change is compared before assignment so that setting the same value does no
				// redraw.
				bool needsUpdated = (selected != value);
				selected = value;
				if (needsUpdated)
				{
					UpdateImageToDraw();
					Invalidate();
				}
			}
		}

		protected override void OnMouseEnter(EventArgs e) 
		{
			base.OnMouseEnter(e);
			StartGrow();
		}
		protected override void OnMouseLeave(EventArgs e) 
		{
			base.OnMouseLeave(e);

			// A selected button stays grown when the pointer leaves; only unselected ones shrink.
			if (!Selected)
			{
				StartShrink();
			}
		}

		protected override void OnEnter(EventArgs e) 
		{
			base.OnEnter(e);
			StartGrow();
		}
		
		protected override void OnLeave(EventArgs e) 
		{
			base.OnLeave(e);
			if (!Selected)
			{
				StartShrink();
			}
		}

		/// <summary>
		/// The label is kept in this field rather than the base Text, and every change rebuilds the
		/// bitmap.
		/// </summary>
		private string text = "";
		public override string Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
				UpdateImageToDraw();
			}
		}

		public override Image Image
		{
			get
			{
				return image;
			}
			set
			{
				image = value;
				// A null image skips the rebuild, and UpdateImageToDraw draws nothing until an
				// image is set.
				if (image != null)
				{
					UpdateImageToDraw();
				}
			}
		}

		public Image SelectedImage
		{
			get
			{
				return selectedImage;
			}
			set
			{
				selectedImage = value;
			}
		}

		public IAction Action 
		{ 
			get; 
			set; 
		}

		protected override void OnClick(EventArgs e)
		{
			// Non-left mouse clicks are ignored; clicks with plain EventArgs, such as ones not
			// raised by the mouse, pass through.
			if (e is MouseEventArgs
				&& ((MouseEventArgs)e).Button != MouseButtons.Left)
			{
				return;
			}

			base.OnClick(e);
			
			this.Selected = true;
			// Selected rebuilds only on a change, so this call also covers clicking a button that
			// is already selected.
			UpdateImageToDraw();
			//must be done after "UpdateImageToDraw()" call!
			StartGrow();
			
			// The delegate is null when nothing has subscribed.
			if (rd != null)
			{
				//call event to shrink all but me
				rd(this);
			}
		}
		#endregion


		private Color GetCenterColor()
		{
			// Alert takes priority over selection when choosing the gradient center.
			if (IsAlert)
			{
				return Color.FromArgb(0xdf, 0, 0);
			}
			else if (Selected)
			{
				return Color.FromArgb(0x00, 17 , 93);
			}
			return Color.Black;
		}

		/// <summary>
		/// A single surround color is applied around the whole rectangle edge, fading toward the
		/// center color.
		/// </summary>
		private Color[] GetSurroundColors()
		{
			Color[] colors;
			if (IsAlert)
			{
				Color startColor = Color.FromArgb(56, 0, 0);
				colors = new[]{startColor};
			}
			else
			{
				Color startColor = Color.FromArgb(70, 70, 70);
				colors = new[]{startColor};
			}

			return colors;
		}

		private void DrawSmallButton(Graphics g)
		{
			// Small mode turns animation off; the full-size path turns it back on.
			AnimationDisabled = true;
			int width = 140;
			int height = 40;

			int imageWidth = 160;
			int imageHeight = 160;

			GraphicsPath path = new GraphicsPath();
			// The bar is centered in the 160x160 bitmap: ((160-140)/2, (160-40)/2) = (10, 60),
			// spanning to (150, 100).
			path.AddRectangle(new Rectangle((imageWidth - width) / 2, (imageHeight - height) / 2, width, height));

			PathGradientBrush pthGrBrush = new PathGradientBrush(path);


	
			pthGrBrush.CenterColor = GetCenterColor();
			pthGrBrush.SurroundColors = GetSurroundColors();

			g.FillRectangle(pthGrBrush, (imageWidth - width) /2, (imageHeight - height) /2, width, height);

			if (smallButtonImage != null)
			{
				g.DrawImage(smallButtonImage, ((imageWidth - width) /2) + 7, ((imageHeight - height) /2) + 8, smallButtonImage.Width, smallButtonImage.Height);
			}

			Pen p = new Pen(Color.FromArgb(200,200,200));
			g.DrawRectangle(p, (imageWidth - width) /2, (imageHeight - height) /2, width, height);

			// The same word wrap runs twice: this pass only counts lines so the block can be
			// centered vertically, and the second pass draws them.
			String text = this.text;
			int szIdx = 0;
			int szLastIdx = text.Length;

			int numLines = 0;
			while (szIdx < szLastIdx)
			{
				SizeF size = g.MeasureString(text.Substring(szIdx, szLastIdx - szIdx), this.smallLabelFont);
				// While the remaining text is wider than 100, the end moves back to just after the
				// previous space, or to one character past the line start. For "ab cd" the end
				// goes from 5 to 3, giving "ab " and then "cd".
				while (size.Width > 100)
				{
					szLastIdx--;
					while (szLastIdx > szIdx + 1)
					{
						if (text[szLastIdx - 1] == ' ')
						{
							break;
						}
						szLastIdx--;
					}
					size = g.MeasureString(text.Substring(szIdx, szLastIdx - szIdx), this.smallLabelFont);
				}
				numLines++;
				szIdx = szLastIdx;
				szLastIdx = text.Length;
			}

			text = this.text;
			szIdx = 0;
			szLastIdx = text.Length;

			// Lines are 13 pixels apart; for two lines y = (160 - 26) / 2 = 67.
			int y = (imageHeight - (numLines * 13)) / 2;
			while (szIdx < szLastIdx)
			{
				SizeF size = g.MeasureString(text.Substring(szIdx, szLastIdx - szIdx), this.smallLabelFont);
				while (size.Width > 100)
				{
					szLastIdx--;
					while (szLastIdx > szIdx + 1)
					{
						if (text[szLastIdx - 1] == ' ')
						{
							break;
						}
						szLastIdx--;
					}
					size = g.MeasureString(text.Substring(szIdx, szLastIdx - szIdx), this.smallLabelFont);
				}
				// Horizontally centered on the control's width, then shifted right by 15.
				g.DrawString(text.Substring(szIdx, szLastIdx - szIdx), this.smallLabelFont, Brushes.White, (((float)this.Width - size.Width) / 2) + 15, y);
				y = y + 13;
				szIdx = szLastIdx;
				szLastIdx = text.Length;
			}

			if (CurrentBadge != BadgeType.None)
			{

				// The badge is drawn at 20x20 above the bar's right end: x 140, y 60 - 10 = 50.
				g.DrawImage(badgetTypeToImage[CurrentBadge], 140, (imageHeight - height) / 2 - 10, 20, 20);				
				
				if (BadgeText != null && BadgeText != string.Empty)
				{
					SizeF len = g.MeasureString(BadgeText, smallBadgeFont);
					g.DrawString(BadgeText, smallBadgeFont, Brushes.White, 
						140 + ((20 - len.Width) / 2.0F), (imageHeight - height) / 2 - 7);
				}
			}
		}

		private void UpdateImageToDraw()
		{
			// Without a base image nothing is rebuilt and the previous bitmap stays in place.
			if (image != null)
			{
				// A fresh bitmap is built on every call and replaces imageToDraw when done.
				Bitmap bmp = new Bitmap(160, 160);
				Graphics g = Graphics.FromImage(bmp);

				if (this.smallButtonMode)
				{
					DrawSmallButton(g);
					imageToDraw = bmp;
					return;
				}

				Image imageToUse;
				if (IsAlert && alertImage != null)
				{
					imageToUse = alertImage;
				}
				else
				{
					// When not in alert, or when no alert image is set, the selected or normal
					// image is used according to selection.
					imageToUse = selected ? selectedImage : image;
				}
				AnimationDisabled = false;
				// The picture is inset 7 pixels and scaled to 145x145, leaving room for the badge
				// in the top-right corner.
				g.DrawImage(imageToUse, 7, 7, 145, 145);

				if (CurrentBadge != BadgeType.None)
				{
					//Draw the badge in the upper right hand corner
					g.DrawImage(badgetTypeToImage[CurrentBadge], 130, 0 , badgetTypeToImage[CurrentBadge].Width, badgetTypeToImage[CurrentBadge].Height);

					//Draw badge text
					if (BadgeText != null && BadgeText != string.Empty)
					{
						// The text is centered horizontally over the badge image at its natural
						// width.
						SizeF len = g.MeasureString(BadgeText, badgeFont);
						g.DrawString(BadgeText, badgeFont, Brushes.White, 
							130 + ((badgetTypeToImage[CurrentBadge].Width - len.Width) / 2.0F), 3);
					}
				}				
				
				String text = this.text;
				int szIdx = 0;
				int szLastIdx = text.Length;
				// Label lines start at y 102, 13 pixels apart, and wrap at a width of 120.
				int y = 102;
				while (szIdx < szLastIdx)
				{
					SizeF size = g.MeasureString(text.Substring(szIdx, szLastIdx - szIdx), labelFont);
					while (size.Width > 120)
					{
						szLastIdx--;
						// The scan stops at one character past the line start, so each line has at
						// least one character and the loop always advances.
						while (szLastIdx > szIdx + 1)
						{
							if (text[szLastIdx - 1] == ' ')
							{
								break;
							}
							szLastIdx--;
						}
						size = g.MeasureString(text.Substring(szIdx, szLastIdx - szIdx), labelFont);
					}
					g.DrawString(text.Substring(szIdx, szLastIdx - szIdx), labelFont, Brushes.White, (Width / 2) - (size.Width / 2f), y);
					y = y + 13;
					szIdx = szLastIdx;
					szLastIdx = text.Length;
				}

				imageToDraw = bmp;
			}
		}

		/// <summary>
		/// The base class draws whatever bitmap was last built here.
		/// </summary>
		protected override Image GetImageToDraw()
		{
			return imageToDraw;
		}

		private bool isAlert;
		public bool IsAlert
		{
			get
			{
				return isAlert;
			}
			set
			{
				// Unlike Selected, this setter rebuilds and repaints even when the value does not
				// change.
				isAlert = value;
				UpdateImageToDraw();
				Invalidate();
			}
		}
	}
}
