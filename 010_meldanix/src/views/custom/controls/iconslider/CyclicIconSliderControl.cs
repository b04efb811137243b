/*
 * Draws a wrap-around carousel of CyclicSlidingIcon images on a custom-painted, double-buffered
 * panel. The selected icon sits at full size in the center, and its neighbours shrink along a
 * power curve of their distance from center. Arrow presses, clicks on side icons, drags and
 * SetSelectedIcon all move the selection the same way: they set a direction, a percent step and a
 * round count, and the Windows Forms timer advances these, shifting selectedIconIndex by one slot
 * per completed round. Slot centers (xPositions) and hit boxes (boundingBoxes) are computed once,
 * from the centered icon's width, the first time they are needed, and are reused afterwards. Icons
 * must be added and DisplaySize must be odd (or 0) before painting draws anything. Three
 * transparent helper child controls mirror the two arrows and the center icon so they can be
 * registered as GAPI element infos.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.controllers.actions;
using meldanix.interfaces;
using meldanix.models;
using meldanix.models.properties;
using meldanix.views.custom.utilities;
using meldanix.views.panels;
using PelviMex;
using PelviMex.Actions;
using meldanix.views.helpers;
using PelviMex.Utilities;
using PelviMex.View;
using Color = System.Drawing.Color;


namespace meldanix.views.custom.controls.iconslider
{
  /// <summary>
  /// All motion is expressed as selectedIconIndex plus a fractional step toward a neighbour, so
  /// painting, hover and hit testing read the same few fields that the mouse handlers and the timer
  /// write.
  /// </summary>
  public class CyclicIconSliderControl : ElementPanel
  {
      #region Logging

      private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(CyclicIconSliderControl));

      #endregion

      /// <summary>
      /// Pixel gap added between the scaled edges of neighbouring slots when setupXPositions lays
      /// them out.
      /// </summary>
      private const int horizontalGap = 20;

      /// <summary>
      /// Icons in cyclic order; indices wrap, so the last icon is the left neighbour of the first.
      /// </summary>
      private List<CyclicSlidingIcon> slidingIcons;
      /// <summary>
      /// Center X of each of the displaySize slots, left to right. It is null until setupXPositions
      /// runs on the first draw or click, and it is never rebuilt, so later changes to Width,
      /// DisplaySize or icon sizes do not move the slots.
      /// </summary>
      private List<int> xPositions;
      /// <summary>
      /// Built lazily from xPositions by getBoundingBoxes and then reused while it is non-empty.
      /// </summary>
      private List<Rectangle> boundingBoxes; // used to store icon bounding boxes for mouse action
      private System.Windows.Forms.Timer animationTimer;
      /// <summary>
      /// Seconds per one-slot slide; with the 20 ms interval this gives a step of 10 percent per
      /// tick.
      /// </summary>
      private double slidingAnimationTime = 0.2;
      private int slidingAnimationInterval = 20; // timer event fires every n milliseconds for smooth animation
      /// <summary>
      /// Set when two or more rounds are queued, so each tick advances twice as far and multi-slot
      /// jumps finish sooner.
      /// </summary>
      private bool doubleTime;
      /// <summary>
      /// Each time slidingAnimationStep passes 100, the tick handler decrements this and restarts
      /// the timer while it is still positive.
      /// </summary>
      private int animationRounds = 1; // number of animation periods to go

      /// <summary>
      /// Horizontal drag distance in pixels up to which a press still counts as a click rather than
      /// a drag.
      /// </summary>
      private int iconClickTolerance = 8;
      /// <summary>
      /// When set, the icon that ends up centered is clicked after the final round completes;
      /// SetSelectedIcon clears it so programmatic moves never click.
      /// </summary>
      private bool fireClickedEvent;

      /// <summary>
      /// True from a left press until a drag exceeds iconClickTolerance; OnMouseUp treats the
      /// release as a click only while it is still true.
      /// </summary>
      private bool panelClicked;


      /// <summary>
      /// While this is not NONE, a new press skips the arrow and drag branches in OnMouseDown, and
      /// DrawIcons draws the extra entering slot with alpha blending.
      /// </summary>
      private SlidingAnimationDirections slidingAnimationDirection = SlidingAnimationDirections.NONE; // animation isn't always running
      /// <summary>
      /// May exceed 100 for one tick before the timer resets it to 0. During a drag it equals the
      /// pixel distance from the drag anchor.
      /// </summary>
      private int slidingAnimationStep; // percent (0~100) 

      /// <summary>
      /// Drag anchor; it moves to the pointer each time a drag crosses another 100 px.
      /// </summary>
      private int lastXDraggingPosition = 0;

      /// <summary>
      /// List index of the icon drawn in the center slot.
      /// </summary>
      int selectedIconIndex = 0;
      /// <summary>
      /// Icon whose title fills the center label; once a slide passes its midpoint, this is already
      /// the icon arriving at center.
      /// </summary>
      int selectedTextIndex = 0;

      /// <summary>
      /// Number of visible slots. It must be odd for DrawIcons to draw anything, and 0 means use
      /// the icon count at the first draw.
      /// </summary>
      int displaySize = 0;

      private Image leftArrowImageNormal;
      private Image leftArrowImageHover;
      private Image rightArrowImageNormal;
      private Image rightArrowImageHover;
      private Image backDropImage;

      /// <summary>
      /// When set, it is stretched over the whole control beneath the arrows and icons.
      /// </summary>
      public Image BackDropImage
      {
          get { return backDropImage; }
          set { backDropImage = value; }
      }

      /// <summary>
      /// These setters override the theme-chosen arrow images; DrawArrows draws no arrows unless
      /// all four are non-null.
      /// </summary>
      public Image LeftArrowImageNormal
      {
          set { leftArrowImageNormal = value; }
      }

      public Image LeftArrowImageHover
      {
          set { leftArrowImageHover = value; }
      }

      public Image RightArrowImageNormal
      {
          set { rightArrowImageNormal = value; }
      }

      public Image RightArrowImageHover
      {
          set { rightArrowImageHover = value; }
      }

      /// <summary>
      /// setupXPositions reads this only once, so set it before the first paint.
      /// </summary>
      public int DisplaySize
      {
          get { return displaySize; }
          set { displaySize = value; }
      }

      /// <summary>
      /// Returns the field itself, so callers see and change the live list.
      /// </summary>
      public List<CyclicSlidingIcon> SlidingIcons
      {
          get { return slidingIcons; }
      }

      /// <summary>
      /// Appends to the cycle. Slot positions already cached from an earlier draw are not
      /// recomputed for the new icon.
      /// </summary>
      public void AddSlidingIcon(CyclicSlidingIcon slidingIcon)
      {
          slidingIcons.Add(slidingIcon);
      }

      /// <summary>
      /// TO_LEFT brings the left neighbour to center and decrements selectedIconIndex when a round
      /// ends; TO_RIGHT brings the right neighbour in and increments it.
      /// </summary>
      enum SlidingAnimationDirections
        {
            TO_RIGHT,
            TO_LEFT,
            NONE
        }

        /// <summary>
        /// True while a timer-driven slide runs; it blocks press and release handling and suspends
        /// hover tracking and hover labels.
        /// </summary>
        bool animated;

        // all variables controlling the background graph
        private float unselectedFactor = 0.7f;
        /// <summary>
        /// Exponent applied to the slot distance in getScalingFactor.
        /// </summary>
        private double arcFactor = 1.322;
        /// <summary>
        /// Shrink per unit of distance raised to arcFactor: slot 1 draws at 0.8 of full size, slot
        /// 2 at about 0.5.
        /// </summary>
        private double scaleFactor = 0.2;
        /// <summary>
        /// Overall size multiplier applied by getScalingFactor, so it scales the center icon too;
        /// lowered to 0.8 at netbook resolution.
        /// </summary>
        private double scaleFudge = 1.0;

        /// <summary>
        /// True between a press on the icon area and the release; OnMouseMove then turns pointer
        /// motion into slide steps instead of hover.
        /// </summary>
        bool isDragging;
        /// <summary>
        /// Keeps a second press from being handled until OnMouseUp clears it.
        /// </summary>
        bool leftButtonDown;

        /// <summary>
        /// Pressed flags shift the drawn arrow 3 px down; the hover flags select the hover image.
        /// </summary>
        bool isLeftArrowDown;
        bool isRightArrowDown;
        bool leftHover;
        bool rightHover;

        /// <summary>
        /// The constructor sets up painting, the theme's arrow images, the animation timer,
        /// navigation wiring and the GAPI helper controls, logging and swallowing any exception.
        /// </summary>
        public CyclicIconSliderControl()
		{
			try
			{
				// The control paints everything itself into a double buffer, and the transparent
				// back color lets the parent show through where nothing is drawn.
				SetStyle(ControlStyles.UserPaint |
						 ControlStyles.SupportsTransparentBackColor |
						 ControlStyles.AllPaintingInWmPaint |
						 ControlStyles.OptimizedDoubleBuffer, true);

				BackColor = Color.Transparent;

				try
				{
					// For the BLACK theme the plain image is the normal arrow and the _hover image
					// is the hover arrow; any other theme swaps the pair.
					leftArrowImageNormal = (AppSetting.PAGE_THEME.EnumValue<Theme>() == Theme.BLACK) ? ImageManager.GetImage("systemtools\\nav_arrows_left") : ImageManager.GetImage("systemtools\\nav_arrows_left_hover");
					leftArrowImageHover = (AppSetting.PAGE_THEME.EnumValue<Theme>() == Theme.BLACK) ? ImageManager.GetImage("systemtools\\nav_arrows_left_hover") : ImageManager.GetImage("systemtools\\nav_arrows_left");
					rightArrowImageNormal = (AppSetting.PAGE_THEME.EnumValue<Theme>() == Theme.BLACK) ? ImageManager.GetImage("systemtools\\nav_arrows_right") : ImageManager.GetImage("systemtools\\nav_arrows_right_hover");
					rightArrowImageHover = (AppSetting.PAGE_THEME.EnumValue<Theme>() == Theme.BLACK) ? ImageManager.GetImage("systemtools\\nav_arrows_right_hover") : ImageManager.GetImage("systemtools\\nav_arrows_right");
				}
				catch (Exception ex)
				{
					// A load failure leaves the arrow fields null, which DrawArrows, OnMouseMove
					// and OnMouseDown each check.
					LOG.Info("Swallowed exception: " + ex.ToString());
				}

				slidingIcons = new List<CyclicSlidingIcon>();

				// A Windows Forms timer raises Tick on the UI thread, so the tick handler can
				// change slide state and call Invalidate directly.
				animationTimer = new System.Windows.Forms.Timer();
				animationTimer.Interval = slidingAnimationInterval;
				animationTimer.Tick += new EventHandler(animationTimer_Tick);

				// Navigation enable/disable from MainController toggles Enabled, and
				// OnEnabledChanged passes that on to every icon.
				MainController.Instance.OnEnableNavigation += (enabled) => this.Enabled = enabled;

				// Navigation starts disabled until EnableNavigation(true) is called, for example
				// by the process queued in ClickSelectedIcon.
				MainController.Instance.EnableNavigation(false);

				if (MainController.Instance.CustomizationManager.IsRunningAtNetbookResolution)
				{
					// Shrinks every icon, center included, by a fifth.
					scaleFudge = .8;
				}
				// These transparent children give GAPI an element with bounds for each arrow and
				// for the center icon; DrawArrows and DrawIcons position them on their first draw.
				leftArrowGAPIHelperControl = new TransparentGapiHelperControl(this);
				leftArrowGAPIHelperControl.Name = "leftArrowControl";  // to help debugging

				rightArrowGAPIHelperControl = new TransparentGapiHelperControl(this);
				rightArrowGAPIHelperControl.Name = "rightArrowControl";  // to help debugging

				centerIconGAPIHelperControl = new TransparentGapiHelperControl(this);
				centerIconGAPIHelperControl.Name = "centerIconHeaderControl";  // to help debugging

				// Each arrow helper carries a SubpageSimple action; the center helper's tag is
				// assigned later from whichever icon is centered.
				leftArrowGAPIHelperControl.Tag =
                    new ElementTagHelper(
                        new ElementTagWithAction(
                            (IAction)new meldanix.controllers.actions.pagenav.SubpageSimple("leftArrow", SubpageUpdates.INVALIDATE_PAGE_CONTENT, "leftArrowHeader")));

				rightArrowGAPIHelperControl.Tag =
                    new ElementTagHelper(
                        new ElementTagWithAction(
                            (IAction)new meldanix.controllers.actions.pagenav.SubpageSimple("rightArrow", SubpageUpdates.INVALIDATE_PAGE_CONTENT, "rightArrowHeader")));

				Controls.Add(leftArrowGAPIHelperControl);
				Controls.Add(rightArrowGAPIHelperControl);
				Controls.Add(centerIconGAPIHelperControl);


				ElementInfoProviderInitOnPaintEvent(this);
			}
			catch (Exception ex)
			{
				// The failure is logged and swallowed, leaving every field that had not yet been
				// assigned at its default.
				LOG.Info("Swallowed exception: " + ex.ToString());
				string msg = ex.Message;
			}
		}

		/// <summary>
		/// Index of the icon currently exposed through the center helper; DrawIcons updates it when
		/// a different icon settles at center.
		/// </summary>
		int currentSlidingIconAtCenter = 0;

		/// <summary>
		/// Registers the two arrow helpers, then points the center helper's tag at the centered
		/// icon's Tag, which must be an IAction, and registers it. Indexing the list requires at
		/// least one icon.
		/// </summary>
		public override void DerivedAddElementInfos()
		{
			elementContainer.AddElementInfo(GAPIProviderHelper.CreateUIElementInfo(leftArrowGAPIHelperControl));
			elementContainer.AddElementInfo(GAPIProviderHelper.CreateUIElementInfo(rightArrowGAPIHelperControl));

			// the center
			CyclicSlidingIcon csiTemp = slidingIcons[currentSlidingIconAtCenter];

			centerIconGAPIHelperControl.Tag =
				new ElementTagHelper(
					new ElementTagWithAction(
						(IAction)csiTemp.Tag));

			elementContainer.AddElementInfo(GAPIProviderHelper.CreateUIElementInfo(centerIconGAPIHelperControl));
		}

        /// <summary>
        /// Fires the maximized event of the centered icon; does nothing when the list is empty.
        /// </summary>
        public void ForceFireMaximizedIconEvent()
        {
            if (slidingIcons.Count > 0)
            {
                slidingIcons[selectedIconIndex].FireMaximizedEvent();
            }
        }

        /// <summary>
        /// Advances the slide by one tick, completes a round when the step passes 100, and
        /// repaints.
        /// </summary>
        private void animationTimer_Tick(object sender, EventArgs e)
        {
            // Percent advanced per tick: 100 × 0.02 s / 0.2 s = 10. A normal round needs 11 ticks
            // (step 110), about 220 ms; a doubled round needs 6 ticks (step 120), about 120 ms.
            int slidingAnimationPercentInterval = (int)((100 * (slidingAnimationInterval / 1000.0)) / slidingAnimationTime);
            slidingAnimationStep += slidingAnimationPercentInterval;

            if (doubleTime)
            {
                slidingAnimationStep += slidingAnimationPercentInterval;
            }

            // Round finished: stop, consume the round, and move the selection one slot with
            // wraparound before resetting the step.
            if (slidingAnimationStep > 100)
            {
                animationTimer.Stop();
                animationRounds--;

                if (slidingAnimationDirection == SlidingAnimationDirections.TO_LEFT)
                {
                    // For example, index 0 of 5 icons wraps to 4.
                    selectedIconIndex--;

                    if (selectedIconIndex < 0)
                    {
                        selectedIconIndex = slidingIcons.Count - 1;
                    }

                }
                else if (slidingAnimationDirection == SlidingAnimationDirections.TO_RIGHT)
                {
                    selectedIconIndex++;

                    if (selectedIconIndex > slidingIcons.Count - 1)
                    {
                        selectedIconIndex = 0;
                    }

                }

                slidingAnimationStep = 0;

                // Queued rounds from a multi-slot click or SetSelectedIcon restart at once from
                // step 0.
                if (animationRounds > 0)
                {
                    animationTimer.Start();

                }
                else
                {
                    // Last round: clearing the direction lets DrawIcons draw statically and
                    // publish the new center to GAPI, then any pending click fires on the new
                    // center.
                    slidingAnimationDirection = SlidingAnimationDirections.NONE;

                    if (fireClickedEvent)
                    {
                        ClickSelectedIcon();
                        fireClickedEvent = false;
                    }
                    animated = false;
                    doubleTime = false;
                }

                // With the step back at 0, the label now follows the new selection.
                setTextIndex();
            }

            // Repaints on every tick so each step's interpolated positions appear.
            this.Invalidate();

        }

		/// <summary>
		/// One-time flags so the helper controls are positioned only on their first draw.
		/// </summary>
		bool arrowHelperControlSet = false;
		bool centerIconHelperControlSet = false;

		TransparentGapiHelperControl leftArrowGAPIHelperControl = null;  // to help GAPI, for the left arrow
		TransparentGapiHelperControl rightArrowGAPIHelperControl = null;  // to help GAPI, for the right arrow
		TransparentGapiHelperControl centerIconGAPIHelperControl = null;  // to help GAPI, for the icon at the center 

		/// <summary>
		/// Stretches the backdrop to the client size, ignoring its aspect ratio.
		/// </summary>
		private void DrawBackDropImage(Graphics g)
        {
            g.DrawImage(backDropImage, 0, 0, this.Width, this.Height);
        }


        /// <summary>
        /// Draws both arrows vertically centered at the left and right edges. On the first call it
        /// also sizes the GAPI helpers to match the arrow images.
        /// </summary>
        private void DrawArrows(Graphics g)
        {
            if (leftArrowImageNormal == null || leftArrowImageHover == null
                || rightArrowImageNormal == null || rightArrowImageHover == null)
            {
                return;
            }

            // Only the Y coordinate receives this shift.
            int pressedUpShift = 3; // shift the arrow down and right

            // Both arrows use the vertical position computed from the left normal image's height.
            int arrowTop = (this.Height - leftArrowImageNormal.Height) / 2;
            int topShift = arrowTop + (isLeftArrowDown ? pressedUpShift : 0);
            if (leftHover)
            {
                g.DrawImage(leftArrowImageHover, 0, topShift, leftArrowImageHover.Width, leftArrowImageHover.Height);
            }
            else
            {
                g.DrawImage(leftArrowImageNormal, 0, topShift, leftArrowImageNormal.Width, leftArrowImageNormal.Height);
            }

            topShift = arrowTop + (isRightArrowDown ? pressedUpShift : 0);
            if (rightHover)
            {
                g.DrawImage(rightArrowImageHover, this.Width - rightArrowImageHover.Width, topShift,
                    rightArrowImageHover.Width, rightArrowImageHover.Height);
            }
            else
            {
                g.DrawImage(rightArrowImageNormal, this.Width - rightArrowImageNormal.Width, topShift,
                    rightArrowImageNormal.Width, rightArrowImageNormal.Height);
            }

			// Helpers take the arrow bounds once; later resizes of the control do not move them.
			if (!arrowHelperControlSet)
			{
				leftArrowGAPIHelperControl.Location = new Point(0, (this.Height - leftArrowImageNormal.Height) / 2);
				leftArrowGAPIHelperControl.Size = leftArrowImageNormal.Size;

				rightArrowGAPIHelperControl.Location = new Point(this.Width - rightArrowImageNormal.Width, (this.Height - leftArrowImageNormal.Height) / 2);
				rightArrowGAPIHelperControl.Size = rightArrowImageNormal.Size;

				arrowHelperControlSet = true;
			}

		}

        /// <summary>
        /// Computes (1 − scaleFactor·|offset|^arcFactor)·scaleFudge. With the defaults and
        /// scaleFudge 1: offset 0 gives 1.0, offset 1 gives 0.8, offset 2 gives 1 − 0.2·2.5 ≈ 0.5,
        /// and offset 3 gives about 0.15. Fractional offsets during a slide fall between these
        /// values.
        /// </summary>
        private double getScalingFactor(double arcFactor, double scaleFactor, double offset)
        {
            return ((1.0 - scaleFactor * Math.Pow(Math.Abs(offset), arcFactor))* scaleFudge);
        }

        /// <summary>
        /// Lays out slot centers outward from the control's middle so that neighbouring scaled
        /// icons, all sized from the current center icon's width, sit horizontalGap apart edge to
        /// edge.
        /// </summary>
        private void setupXPositions()
        {
            xPositions = new List<int>(displaySize);
            int centerX = this.Width / 2;
            int centerIconWidth = slidingIcons[selectedIconIndex].Image.Width;
            int centerIconHeight = slidingIcons[selectedIconIndex].Image.Height;

            for (int i = 0; i < displaySize; i++)
            {
                // Integer division makes the middle slot relative 0; with 5 slots, indices 0..4
                // map to −2..2.
                int relativeIndex = i - displaySize / 2; // Icon relative to center Icon;
                // Starts from one 20 px gap per slot step; the branches below add the scaled
                // widths.
                int xPos = centerX + (horizontalGap * relativeIndex); // center positions

                if (relativeIndex > 0) // on the right to the center
                {
                    // Right of center, add half the center icon, the full scaled widths of the
                    // slots in between, and half this slot's scaled width. With width 100 and 5
                    // slots, slot +1 = cx+20+50+40 = cx+110, and slot +2 = cx+40+50+80+25 =
                    // cx+195.
                    xPos += centerIconWidth / 2;

                    for (int prevIndex = relativeIndex - 1; prevIndex != 0; prevIndex--)
                    {
                        xPos += (int)(centerIconWidth * getScalingFactor(arcFactor, scaleFactor, Math.Abs(prevIndex)));
                    }

                    xPos += (int)((double)centerIconWidth * getScalingFactor(arcFactor, scaleFactor, Math.Abs(relativeIndex)) / 2);
                }
                else if (relativeIndex < 0) // on the left to the center
                {
                    // Mirror image on the left; with the same numbers, slot −2 lands at cx−195.
                    xPos -= centerIconWidth / 2;

                    for (int nextIndex = relativeIndex + 1; nextIndex != 0; nextIndex++)
                    {
                        xPos -= (int)(centerIconWidth * getScalingFactor(arcFactor, scaleFactor, Math.Abs(nextIndex)));
                    }

                    xPos -= (int)((double)centerIconWidth * getScalingFactor(arcFactor, scaleFactor, Math.Abs(relativeIndex)) / 2);

                }

                xPositions.Add(xPos);
            }
        }

        /// <summary>
        /// Draws every visible slot, interpolating position, size and alpha by slidingAnimationStep
        /// while sliding, then hover labels and the center label.
        /// </summary>
        private void DrawIcons(Graphics g)
        {
            // A DisplaySize of 0 becomes the icon count on first draw and stays that value
            // afterwards.
            if (displaySize == 0)
            {
                displaySize = slidingIcons.Count;
            }

            // Nothing is drawn with no icons or an even slot count, since there would be no single
            // center slot.
            if (slidingIcons.Count == 0 || displaySize % 2 == 0)
            {
                return;
            }

            if (xPositions == null)
            {
                setupXPositions();
            }

            int iconsTotalWidth = 0;
            int i = 0;
            for (i = 0; i < slidingIcons.Count; i++)
            {
                iconsTotalWidth += (int)(slidingIcons[i].Image.Width * (selectedIconIndex == i ? 1.0f : unselectedFactor));
            }

            iconsTotalWidth += (slidingIcons.Count - 1) * horizontalGap;

            // Picks the label before drawing so it matches the current step.
            setTextIndex();

            Image textBox = ImageManager.GetImage("systemtools\\nav_text_box");

            // startX and startY place the center label box; startY uses the label icon's height.
            int startX = (this.Width - slidingIcons[selectedIconIndex].Image.Width) / 2;
            int startY = (this.Height - slidingIcons[selectedTextIndex].Image.Height) / 2;

            int offset = 0;
            int d = 0;

            // A static draw covers slots 0..displaySize−1. A slide adds one extra slot for the
            // entering icon: TO_LEFT walks from displaySize down to 0, and TO_RIGHT walks from −1
            // up. Slots drawn later paint over earlier ones.
            int loopStart = 0;
            int loopEnd = displaySize;
            int loopIncrement = 1;
            if (slidingAnimationDirection == SlidingAnimationDirections.TO_LEFT)
            {
                loopStart = displaySize;
                loopEnd = -1;
                loopIncrement = -1;
            }
            else if (slidingAnimationDirection == SlidingAnimationDirections.TO_RIGHT)
            {
                loopStart = -1;
            }

            for (int relativeIndex = loopStart; relativeIndex != loopEnd; relativeIndex += loopIncrement)
            {
                int centerDistance = relativeIndex - displaySize / 2;

                // Negating maps the extra slot to the icon one beyond the far edge: with 5 slots,
                // slot 5 becomes distance −3 (entering at the left) and slot −1 becomes +3
                // (entering at the right).
                if (relativeIndex == displaySize || relativeIndex == -1)
                {
                    centerDistance = -centerDistance;
                }

                // Adding Count keeps the operand non-negative while |centerDistance| does not
                // exceed Count. For example, 3 icons, selected 0 and distance −2 give (0+3−2)%3 =
                // 1.
                int slidingIconIndex = (selectedIconIndex + slidingIcons.Count + centerDistance) % slidingIcons.Count;

                Image image = slidingIcons[slidingIconIndex].Image;

                offset = 0;
                // Distance turns fractional during a slide so each icon's size interpolates
                // between neighbouring slots.
                double distance = centerDistance;

                if (slidingAnimationDirection == SlidingAnimationDirections.TO_LEFT)
                {
                    // TO_LEFT: each icon moves right by step percent of the gap to the next slot
                    // center. The entering icon starts 20 px right of slot 0 and settles there,
                    // and the rightmost icon drifts up to 20 px left (d = −20) as it fades.
                    distance += slidingAnimationStep / 100.0;

                    if (relativeIndex == displaySize)
                    {
                        offset += (int)(20.0 * (1.0 - slidingAnimationStep / 100.0));
                    }
                    else
                    {

                        if (relativeIndex == displaySize - 1)
                        {
                            d = -20;
                        }
                        else
                        {
                            d = xPositions[relativeIndex + 1] - xPositions[relativeIndex];
                        }

                        offset += (int)(d * slidingAnimationStep / 100.0);
                    }

                }
                else if (slidingAnimationDirection == SlidingAnimationDirections.TO_RIGHT)
                {
                    // TO_RIGHT mirrors this: icons move left by step percent of the gap, slot 0
                    // drifts up to 20 px right, and the entering icon starts 20 px left of the
                    // last slot.
                    distance -= slidingAnimationStep / 100.0;

                    if (relativeIndex == -1)
                    {
                        offset -= (int)(20.0 * (1.0 - slidingAnimationStep / 100.0));
                    }
                    else
                    {
                        if (relativeIndex == 0)
                        {
                            d = -20;
                        }
                        else
                        {
                            d = xPositions[relativeIndex] - xPositions[relativeIndex - 1];
                        }

                        offset -= (int)(d * slidingAnimationStep / 100.0);
                    }
                   
                }

                // With 5 slots, the factors at rest are about 0.5, 0.8, 1, 0.8 and 0.5.
                double scalingFactor = getScalingFactor(arcFactor, scaleFactor, distance);

                // targetX is the left edge: slot center minus half the scaled width, plus the
                // slide offset. The extra slots borrow the positions of the edge slots.
                int targetX;
                if (relativeIndex == displaySize)
                {
                    targetX = (int)(xPositions[0] - (scalingFactor * image.Width / 2) + offset);
                }
                else if (relativeIndex == -1)
                {
                    targetX = (int)(xPositions[displaySize - 1] - (scalingFactor * image.Width / 2) + offset);
                }
                else
                {
                    targetX = (int)(xPositions[relativeIndex] - (scalingFactor * image.Width / 2) + offset);
                }

                // vertically center the icon
                int targetY = (int)((this.Height - image.Height * scalingFactor) / 2);

                // draw the icon
                if (slidingAnimationDirection != SlidingAnimationDirections.NONE)
                {
                    // Identity matrix; only Matrix33, the alpha multiplier, changes below, so
                    // colors are unchanged.
                    ColorMatrix colorMatrix = new ColorMatrix();
                    colorMatrix.Matrix00 = 1.0f;
                    colorMatrix.Matrix11 = 1.0f;
                    colorMatrix.Matrix22 = 1.0f;
                    colorMatrix.Matrix33 = 1.0f;
                    colorMatrix.Matrix44 = 1.0f;

                    if ((relativeIndex == -1 || relativeIndex == displaySize))
                    {
                        // make the newly appearing icon a little transparent
                        if (slidingAnimationStep < 25)
                        {
                            // The entering icon starts at alpha 0.25 and then follows the step
                            // from 25 on, e.g. 0.6 at step 60.
                            colorMatrix.Matrix33 = 0.25f;
                        }
                        else
                        {
                            colorMatrix.Matrix33 = slidingAnimationStep / 100.0f;
                        }
                    }
                    else if ((relativeIndex == displaySize - 1 && slidingAnimationDirection == SlidingAnimationDirections.TO_LEFT)
                            || (relativeIndex == 0 && slidingAnimationDirection == SlidingAnimationDirections.TO_RIGHT))
                    {
                        // render the newly leaving icon a little transparent while sliding left
                        if (slidingAnimationStep > 75)
                        {
                            // The leaving edge icon fades as 1 − step/75 and is invisible from
                            // step 75, e.g. 0.2 at step 60.
                            colorMatrix.Matrix33 = 0.0f;
                        }
                        else
                        {
                            colorMatrix.Matrix33 = 1.0f - (slidingAnimationStep / 75.0f);
                        }
                    }

                    ImageAttributes imageAttributes = new ImageAttributes();
                    imageAttributes.SetColorMatrix(colorMatrix);

                    // The destination rectangle truncates the scaled size to whole pixels, and the
                    // full source image is drawn into it.
                    Rectangle rectangle = new Rectangle(
                        targetX,
                        targetY,
                        (int)(image.Width * scalingFactor),
                        (int)(image.Height * scalingFactor));

                    g.DrawImage(image, rectangle, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imageAttributes);
                }
                else // no sliding
                {

                    // At rest, icons draw at float sizes with no attributes, so they are fully
                    // opaque.
                    g.DrawImage(image, targetX, targetY,
                        (float)(image.Width * scalingFactor),
                        (float)(image.Height * scalingFactor));

					// The center slot also drives the GAPI helper for the center icon.
					if (centerDistance == 0)
					{
						if(!centerIconHelperControlSet)
						{
							// Helper bounds are fixed by the first static draw of the center slot.
							centerIconGAPIHelperControl.Location = new Point(targetX, targetY);
							centerIconGAPIHelperControl.Size = new Size((int)(image.Width * scalingFactor), (int)(image.Height * scalingFactor));

							centerIconHelperControlSet = true;
						}

						// anytime the icon slider stop at a new center, update GAPI
						if (currentSlidingIconAtCenter != slidingIconIndex)  // use a simple check instead of the new event, AfterBecomingVisibleEvent, to avoid possible heavy calling issue
						{
							// Element infos are republished only when the centered icon changes
							// and GAPI is enabled, so ordinary repaints trigger no update.
							currentSlidingIconAtCenter = slidingIconIndex;

							if (GAPIProvider.IsEnabled)
							{
								elementContainer.UpdateElementInfos();
							}
						}
					}
				}

                // A hover label appears only at rest, not while dragging, and never for the
                // selected icon, which already has the center label.
                if (!isDragging && !animated && slidingIcons[slidingIconIndex].Hovering && slidingIconIndex != selectedIconIndex)
                {
                    int hMargin = 3;
                    // The margin widens to 6 px for the icon titled Diagnostics when its list
                    // index is more than one away from displaySize/2.
                    if (slidingIcons[slidingIconIndex].Title.Equals("Diagnostics") && Math.Abs(slidingIconIndex - displaySize / 2) > 1)
                    {
                        hMargin = 6;
                    }
                    // The hover box spans the scaled icon plus hMargin on each side and shares the
                    // center label's vertical position.
                    int textBoxX = targetX - hMargin;
                    int textBobY = startY + (slidingIcons[slidingIconIndex].Image.Height - textBox.Height) / 2;
                    int textBoxWidth = (int)(slidingIcons[slidingIconIndex].Image.Width * scalingFactor + 2 * hMargin);
                    Rectangle textBase = new Rectangle(textBoxX, textBobY, textBoxWidth, textBox.Height);
                    g.DrawImage(textBox, textBase);
                    // The title is centered inside the box after measuring it in the Small_2 font.
                    SizeF s = g.MeasureString(slidingIcons[slidingIconIndex].Title, new SmartFont(SmartFontSize.Small_2).Font);
                    textBoxX = textBase.X + (int)((textBase.Width - s.Width) / 2f);
                    textBobY = textBase.Y + (int)((textBase.Height - s.Height) / 2f);
                    g.DrawString(slidingIcons[slidingIconIndex].Title, new SmartFont(SmartFontSize.Small_2).Font, new SolidBrush(Color.White), textBoxX, textBobY);
                }
            }

            {
                // Center label: the box is 3 px wider than the label icon on each side, with the
                // title in the Small_1 font. It is drawn after all icons so it sits on top.
                int textBoxX = startX - 3;
                int textBobY = startY + (slidingIcons[selectedTextIndex].Image.Height - textBox.Height) / 2;
                Rectangle textBase = new Rectangle(textBoxX, textBobY, slidingIcons[selectedTextIndex].Image.Width + 6, textBox.Height);
                g.DrawImage(textBox, textBase);
                SizeF s = g.MeasureString(slidingIcons[selectedTextIndex].Title, new SmartFont(SmartFontSize.Small_1).Font);
                textBoxX = textBase.X + (int)((textBase.Width - s.Width) / 2f);
                textBobY = textBase.Y + (int)((textBase.Height - s.Height) / 2f);
                g.DrawString(slidingIcons[selectedTextIndex].Title, new SmartFont(SmartFontSize.Small_1).Font, new SolidBrush(Color.White), textBoxX, textBobY);
            }
        }

        /// <summary>
        /// Past the slide midpoint, the label switches to the arriving icon: TO_RIGHT takes the
        /// next index and any other direction the previous one, both wrapping. For example, with 5
        /// icons, selected 4 and TO_RIGHT at step 60, the label shows icon 0. At step 50 or below,
        /// it shows the selected icon.
        /// </summary>
        private void setTextIndex()
        {
            if (slidingAnimationStep > 50)
            {
                if (slidingAnimationDirection == SlidingAnimationDirections.TO_RIGHT)
                {
                    if (selectedIconIndex + 1 == slidingIcons.Count)
                    {
                        selectedTextIndex = 0;
                    }
                    else
                    {
                        selectedTextIndex = selectedIconIndex + 1;
                    }
                }
                else
                {
                    if (selectedIconIndex - 1 < 0)
                    {
                        selectedTextIndex = slidingIcons.Count - 1;
                    }
                    else
                    {
                        selectedTextIndex = selectedIconIndex - 1;
                    }
                }
            }
            else
            {
                selectedTextIndex = selectedIconIndex;
            }
        }
        /// <summary>
        /// Paints back to front: backdrop, arrows, then icons and labels, so icons cover the arrows
        /// where they overlap.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (backDropImage != null)
            {
                DrawBackDropImage(e.Graphics);
            }

            DrawArrows(e.Graphics);
            DrawIcons(e.Graphics);

            base.OnPaint(e);
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
        }

        /// <summary>
        /// Without a drag, updates arrow and icon hover; during a drag, converts horizontal motion
        /// into slide steps and whole-slot moves.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (!isDragging)
            {
                // Arrow hover is only tracked when the arrow images are loaded, as in DrawArrows.
                bool arrowsLoaded = leftArrowImageNormal != null && rightArrowImageNormal != null;
                int areaTop = arrowsLoaded ? (this.Height - leftArrowImageNormal.Height) / 2 : 0;
                // Arrow hover needs X within the image width and Y within its vertical band;
                // entering an arrow clears hover on every icon.
                if (arrowsLoaded && e.X > 0 && e.X < leftArrowImageNormal.Width && e.Y > areaTop && e.Y < areaTop + leftArrowImageNormal.Height)
                {
                    leftHover = true;
                    rightHover = false;
                    for (int i = 0; i < this.slidingIcons.Count; i++)
                    {
                        this.slidingIcons[i].Hovering = false;
                    }
                }
                else if (arrowsLoaded && e.X > this.Width - rightArrowImageNormal.Width && e.X < this.Width && e.Y > areaTop && e.Y < areaTop + rightArrowImageNormal.Height)
                {
                    leftHover = false;
                    rightHover = true;
                    for (int i = 0; i < this.slidingIcons.Count; i++)
                    {
                        this.slidingIcons[i].Hovering = false;
                    }
                }
                else
                {
                    leftHover = false;
                    rightHover = false;
                    // Icon hover is recomputed only while no timer slide runs.
                    if (!animated)
                    {
                        detectHover(e.Location);
                    }
                }
                if (!animated)
                {
                    this.Invalidate();
                }
            }
            else
            {
                // While dragging, the distance from the anchor becomes the step, one pixel per
                // percent.
                int result = e.X - lastXDraggingPosition;
                slidingAnimationStep = Math.Abs(result);
                // Once motion exceeds the tolerance, the release will no longer count as a click.
                if (slidingAnimationStep > iconClickTolerance)
                {
                    this.panelClicked = false;
                }
                // Each full 100 px moves the selection one slot and resets the anchor to the
                // pointer. For example, anchor 300 and pointer 170 give result −130; after one
                // incrementIndex the step is 30 and the anchor is 170.
                while (slidingAnimationStep >= 100)
                {
                    slidingAnimationStep -= 100;
                    this.lastXDraggingPosition = e.X;
                    if (result < 0)
                    {
                        incrementIndex();
                    }
                    else
                    {
                        decrementIndex();
                    }
                }
                // Dragging right means TO_LEFT (the left neighbour approaches), dragging left
                // means TO_RIGHT, and a zero result keeps the previous direction.
                if (result > 0)
                {
                    this.slidingAnimationDirection = SlidingAnimationDirections.TO_LEFT;
                }
                else if (result < 0)
                {
                    this.slidingAnimationDirection = SlidingAnimationDirections.TO_RIGHT;
                }

                this.Invalidate();
                base.OnMouseMove(e);
            }
        }
        /// <summary>
        /// Sets Hovering on the icon under the pointer's slot and clears it on the icons of the
        /// other slots. It changes nothing while the boxes do not exist yet, and if two slots map
        /// to the same icon, the later slot decides.
        /// </summary>
        private void detectHover(Point p)
        {
            List<Rectangle> baseBoxes = getBoundingBoxes();
            int center = this.displaySize / 2;
            if (baseBoxes != null)
            {
                for (int i = 0; i < baseBoxes.Count; i++)
                {
                    if (baseBoxes[i].Contains(p))
                    {
                        this.slidingIcons[getRelativeIndex(this.selectedIconIndex, i - center)].Hovering = true;
                    }
                    else
                    {
                        this.slidingIcons[getRelativeIndex(this.selectedIconIndex, i - center)].Hovering = false;
                    }
                }
            }
        }
        /// <summary>
        /// Steps the selection back one, wrapping 0 to Count − 1.
        /// </summary>
        private void decrementIndex()
        {
            if (this.selectedIconIndex - 1 < 0)
            {
                this.selectedIconIndex = this.slidingIcons.Count - 1;
            }
            else
            {
                this.selectedIconIndex--;
            }
        }
        /// <summary>
        /// Steps the selection forward one, wrapping Count − 1 to 0.
        /// </summary>
        private void incrementIndex()
        {
            if (this.selectedIconIndex + 1 >= this.slidingIcons.Count)
            {
                this.selectedIconIndex = 0;
            }
            else
            {
                this.selectedIconIndex++;
            }
        }

        /// <summary>
        /// Handles only the first left press while no timer slide runs: an arrow starts a one-slot
        /// slide, and anywhere else starts a drag.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (!leftButtonDown && !animated)
                {
                    leftButtonDown = true;
                    panelClicked = true;

                    bool doRepaint = false;
                    // A slide direction left over from a drag sends the press to the base handler
                    // without starting an arrow slide or a drag.
                    if (slidingAnimationDirection != SlidingAnimationDirections.NONE)
                    {
                        base.OnMouseDown(e);
                    }
                    else if (leftArrowImageNormal != null && e.X > 0 && e.X < leftArrowImageNormal.Width)
                    {
                        isLeftArrowDown = true;
                        doRepaint = true;
                        isDragging = false;
                        slidingAnimationDirection = SlidingAnimationDirections.TO_LEFT;
                        slidingAnimationStep = 0;
                        startAnimation();
                    }
                    else if (rightArrowImageNormal != null && e.X > this.Width - rightArrowImageNormal.Width && e.X < this.Width)
                    {
                        isRightArrowDown = true;
                        doRepaint = true;
                        isDragging = false;
                        slidingAnimationDirection = SlidingAnimationDirections.TO_RIGHT;
                        slidingAnimationStep = 0;
                        startAnimation();

                    }
                    else
                    {
                        // Anywhere else, a drag starts anchored at the press.
                        isDragging = true;
                        lastXDraggingPosition = e.X;
                        slidingAnimationStep = 0;
                    }

                    if (doRepaint)
                        this.Invalidate();
                    base.OnMouseDown(e);
                }
            }
        }

        /// <summary>
        /// Ends a left press: a press that stayed within the tolerance becomes a click, and a
        /// partial drag either snaps back or completes.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                leftButtonDown = false;
                isLeftArrowDown = false;
                isRightArrowDown = false;
            }

            // An arrow press has already started the timer, so its release stops here; click and
            // snap logic run only for left releases while nothing is animating.
            if (animated || e.Button != MouseButtons.Left)
            {
                base.OnMouseUp(e);
                return;
            }

            // A press that never moved beyond the tolerance is treated as a click.
            if (panelClicked)
            {
                handleClick(e.Location);
            }
            else if (slidingAnimationStep != 0)
            {
                // Released before halfway, the slide reverses. For example, after dragging right
                // 30 px (TO_LEFT, step 30), the direction becomes TO_RIGHT, the selection steps
                // back one and the step becomes 70. The picture is unchanged, and the finishing
                // round returns to the original icon.
                if (slidingAnimationStep < 50)
                {
                    if (slidingAnimationDirection == SlidingAnimationDirections.TO_LEFT)
                    {
                        this.slidingAnimationDirection = SlidingAnimationDirections.TO_RIGHT;
                        decrementIndex();
                    }
                    else
                    {
                        this.slidingAnimationDirection = SlidingAnimationDirections.TO_LEFT;
                        incrementIndex();
                    }
                    this.slidingAnimationStep = 100 - this.slidingAnimationStep;
                    startAnimation();
                }
                else
                {
                    // At halfway or beyond, the slide the drag began finishes from its current
                    // step; step 60 needs 5 more ticks.
                    startAnimation();
                }
            }
            else
            {
                // A release with no movement simply returns to rest.
                slidingAnimationDirection = SlidingAnimationDirections.NONE;
            }
            isLeftArrowDown = false;
            isRightArrowDown = false;
            isDragging = false;
            this.Invalidate();
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Maps a click to a slot, then either clicks the center icon at once or animates the
        /// clicked icon to center and clicks it when the slide ends.
        /// </summary>
        private void handleClick(Point p)
        {
            // The click logic starts from rest; slot positions are built here if no draw has built
            // them yet.
            this.slidingAnimationStep = 0;
            if (xPositions == null)
            {
                setupXPositions();
            }
            int clickedIndex = -1;
            int center = this.displaySize / 2;

            // The first slot whose box contains the point wins; clicks outside all boxes do
            // nothing.
            List<Rectangle> baseBoxes = getBoundingBoxes();
            for (int i = 0; i < baseBoxes.Count; i++)
            {
                if (baseBoxes[i].Contains(p))
                {
                    clickedIndex = i;
                    break;
                }
            }
            if (clickedIndex >= 0)
            {

                if (clickedIndex - center < 0)
                {
                    slidingAnimationDirection = SlidingAnimationDirections.TO_LEFT;
                }
                else if (clickedIndex - center > 0)
                {
                    slidingAnimationDirection = SlidingAnimationDirections.TO_RIGHT;
                }
                else
                {
                    slidingAnimationDirection = SlidingAnimationDirections.NONE;
                }
                // Rounds equal the slot distance. For example, with 5 slots a click on slot 0
                // gives TO_LEFT, 2 rounds and doubleTime, 12 ticks in all, then the new center is
                // clicked.
                animationRounds = Math.Abs(clickedIndex - center);

                if (animationRounds > 0)
                {
                    animated = true;

                    if (animationRounds >= 2)
                    {
                        doubleTime = true;
                    }

                    fireClickedEvent = true;
                    animationTimer.Start();
                }
                else
                {
                    // A click on the center slot fires immediately, with no animation.
                    ClickSelectedIcon();
                }


            }
        }

        /// <summary>
        /// Clicks the centered icon, then disables navigation and queues re-enabling it, which also
        /// disables this control until the queued process runs.
        /// </summary>
        private void ClickSelectedIcon()
        {
            slidingIcons[selectedIconIndex].FireClickedEvent();
            MainController.Instance.EnableNavigation(false);
            MainController.Instance.QueueAsynchronousProcess(() => MainController.Instance.EnableNavigation(true));
        }

        /// <summary>
        /// Clears arrow and icon hover and repaints only if any of it was set.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            bool needToRefresh = false;

            if (leftHover || rightHover)
            {
                leftHover = false;
                rightHover = false;
                needToRefresh = true;
            }

            foreach (CyclicSlidingIcon icon in slidingIcons)
            {
                if (icon.Hovering == true)
                {
                    needToRefresh = true;
                    icon.Hovering = false;
                }
            }
            if (needToRefresh)
            {
                this.Invalidate();
            }
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Passes the new Enabled state to every icon and repaints.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            foreach (CyclicSlidingIcon icon in this.SlidingIcons)
            {
                icon.Enabled = this.Enabled;
            }

            this.Invalidate();
        }

        /// <summary>
        /// Animates to the first icon whose HeaderString matches, along the shorter way round,
        /// without firing a click. It does nothing if the selected icon already has that header or
        /// no icon matches.
        /// </summary>
        public void SetSelectedIcon(string headerString)
        {
            if (this.slidingIcons[selectedIconIndex].HeaderString == headerString)
            {
                return;
            }
            foreach (CyclicSlidingIcon icon in this.slidingIcons)
            {
                if (icon.HeaderString == headerString)
                {
                    int newIndex = this.SlidingIcons.IndexOf(icon);
                    int count = this.slidingIcons.Count;
                    // leftDelta counts decrement steps and rightDelta increment steps. For
                    // example, with 5 icons, selected 1 and target 4: leftDelta = 1−4+5 = 2 and
                    // rightDelta = 4−1 = 3, so TO_LEFT runs 2 rounds, 1→0→4.
                    int leftDelta = this.selectedIconIndex - newIndex + (this.selectedIconIndex > newIndex ? 0 : count);
                    int rightDelta = newIndex - this.selectedIconIndex + (this.selectedIconIndex > newIndex ? count : 0);
                    
                    // Equal distances go right.
                    if (leftDelta < rightDelta)
                    {
                        this.slidingAnimationDirection = SlidingAnimationDirections.TO_LEFT;
                    }
                    else
                    {
                        this.slidingAnimationDirection = SlidingAnimationDirections.TO_RIGHT;
                    }
                    this.animationRounds = Math.Min(leftDelta, rightDelta);
                    // A zero distance stops without animating.
                    if (animationRounds <= 0)
                    {
                        break;
                    }

                    animated = true;

                    if (animationRounds >= 2)
                    {
                        doubleTime = true;
                    }

                    this.fireClickedEvent = false;
                    animationTimer.Start();
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the cached slot hit boxes, building them on first use. Returns null while
        /// xPositions is still null.
        /// </summary>
        private List<Rectangle> getBoundingBoxes()
        {
            if (boundingBoxes == null || boundingBoxes.Count == 0)
            {
                if (xPositions != null)
                {
                    boundingBoxes = new List<Rectangle>(xPositions.Count);

                    for (int i = 0; i < xPositions.Count; i++)
                    {
                        int relativeIndex = i - displaySize / 2; // Icon relative to center Icon;
                        float scalingFactor = (float)(getScalingFactor(arcFactor, scaleFactor, relativeIndex));

                        // Boxes are squares sized from the center icon's width times the slot's
                        // scaling factor, centered on the slot's X and vertically in the control;
                        // icon heights are not used.
                        Rectangle rect = new Rectangle(
                            (int)(xPositions[i] - (slidingIcons[selectedIconIndex].Image.Width * scalingFactor / 2)),
                            (int)((this.Height - (slidingIcons[selectedIconIndex].Image.Width * scalingFactor)) / 2),
                            (int)(slidingIcons[selectedIconIndex].Image.Width * scalingFactor), (int)(slidingIcons[selectedIconIndex].Image.Width * scalingFactor));

                        boundingBoxes.Add(rect);
                    }
                }
            }
            return boundingBoxes;

        }

        /// <summary>
        /// Wraps once in either direction, which is correct while |offset| does not exceed Count;
        /// for example, center 0 with offset −2 among 5 icons gives 3.
        /// </summary>
        private int getRelativeIndex(int centerIndex, int offset)
        {
            int result = centerIndex + offset;
            if (result >= slidingIcons.Count)
            {
                result -= slidingIcons.Count;
            }
            else if (result < 0)
            {
                result += slidingIcons.Count;
            }
            return result;
        }

        /// <summary>
        /// Runs exactly one round from the current step, so callers set the step first: 0 for an
        /// arrow press, the drag value on release.
        /// </summary>
        private void startAnimation()
        {
            animationRounds = 1;
            animated = true;
            animationTimer.Start();
        }
    }
}
