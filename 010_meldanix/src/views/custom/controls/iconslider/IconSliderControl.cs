/*
 * Carousel-style control that shows a row of icons, with the selected one full size in the middle
 * and the others at a quarter size on either side, between left and right arrow images. Selection
 * moves one icon at a time through a short timer-driven slide. Arrow presses or a horizontal drag
 * set the direction and start the timer; each tick advances a 0 to 100 progress value and
 * repaints. When progress passes 100 the index moves and the new icon's maximized event fires. A
 * press and release on the centered icon without any drag fires that icon's clicked event instead.
 * The WinForms timer ticks on the UI thread, so the mouse handlers and the animation share these
 * fields without locking.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using meldanix.interfaces;
using meldanix.models.properties;

namespace meldanix.views.custom.controls.iconslider
{
	public class IconSliderControl : Control
  {
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(IconSliderControl));

	    /// <summary>
	    /// TO_RIGHT moves the selection to the next icon (the row shifts left on screen) and
	    /// TO_LEFT to the previous one; NONE means no slide is in progress.
	    /// </summary>
	    private enum SlidingAnimationDirections
	    {
	        TO_RIGHT,
	        TO_LEFT,
	        NONE
	    };


        /// <summary>
        /// Slide length in seconds and timer interval in milliseconds; together they set the
        /// per-tick progress, 13 for these values, so a slide takes 8 ticks or about 160 ms.
        /// </summary>
        private double slidingAnimationTime = 0.15;
        private int slidingAnimationInterval = 20;

        private List<SlidingIcon> slidingIcons;
        private IconSliderControl.SlidingAnimationDirections slidingAnimationDirection = IconSliderControl.SlidingAnimationDirections.NONE;
        /// <summary>
        /// Slide progress from 0 to just over 100; the drawing code treats it as a percentage.
        /// </summary>
        private int slidingAnimationStep;

        private Image leftArrowImage;
        private Image disabledLeftArrowImage;
        private Image rightArrowImage;
        private Image disabledRightArrowImage;
        private Image backDropImage;

        private bool isLeftArrowDown;
        private bool isRightArrowDown;

        /// <summary>
        /// Scale factors for side icons and for the selected icon; during a slide the outgoing and
        /// incoming icons are interpolated between them.
        /// </summary>
        private float unselectedFactor = 0.25f;
        private float selectedFactor = 1f;

        /// <summary>
        /// Index into slidingIcons of the icon drawn in the middle, kept within 0..Count-1 once
        /// icons exist.
        /// </summary>
        private int selectedIconIndex;

        private Timer animationTimer;

        /// <summary>
        /// Drag state: a press outside both arrows sets isDragging, lastXDraggingPosition and
        /// timeOfLastCheck feed the speed estimate, and totalXDraggingAmount sums absolute movement
        /// so a release can tell a click from a drag.
        /// </summary>
        private bool isDragging;
        private int lastXDraggingPosition;
        private int totalXDraggingAmount;
        private bool selectedIconClicked;
        private DateTime timeOfLastCheck = new DateTime();
        private float draggingSpeed;
        private float animDraggingSpeedFactor = 1f;

        public Image BackDropImage
        {
            get
            {
                return backDropImage;
            }

            set
            {
                backDropImage = value;
            }
        }

        public Image LeftArrowImage
        {
            set
            {
                this.leftArrowImage = value;
            }
        }

        public Image RightArrowImage
        {
            set
            {
                this.rightArrowImage = value;
            }
        }

        public Image DisabledLeftArrowImage
        {
            set
            {
                this.disabledLeftArrowImage = value;
            }
        }

        public Image DisabledRightArrowImage
        {
            set
            {
                this.disabledRightArrowImage = value;
            }
        }

        /// <summary>
        /// Each added icon becomes the selected one, so after filling the control the last icon is
        /// centered until SelectMiddleIcon runs or the user moves the selection.
        /// </summary>
        public void AddSlidingIcon(SlidingIcon slidingIcon)
        {
            this.slidingIcons.Add(slidingIcon);
            this.selectedIconIndex = slidingIcons.Count - 1;
        }

        public IconSliderControl()
            : base()
        {
            // User painting with double buffering and transparent back color support lets the
            // backdrop and scaled icons be drawn without flicker over the parent.
            this.SetStyle(

              ControlStyles.UserPaint |
              ControlStyles.SupportsTransparentBackColor |
              ControlStyles.AllPaintingInWmPaint |
              ControlStyles.OptimizedDoubleBuffer, true);

            this.BackColor = Color.Transparent;

            try
            {
                // A missing arrow image file is logged and swallowed; without arrow images no
                // arrows are drawn, their press zones are off, and the icon layout uses zero arrow
                // width.
                this.leftArrowImage = ImageManager.GetImage32("rewind_2");
                this.rightArrowImage = ImageManager.GetImage32("fast_forward_2");
            }
            catch (System.IO.FileNotFoundException fnfe)
            {
                LOG.Info("Swallowed exception: " + fnfe);
            }

            this.slidingIcons = new List<SlidingIcon>();

            // The timer is started only for a slide, and the tick handler stops it once progress
            // passes 100.
            this.animationTimer = new Timer();
            this.animationTimer.Interval = slidingAnimationInterval;

            this.animationTimer.Tick += new EventHandler(animationTimer_Tick);
        }

        /// <summary>
        /// Raises the centered icon's maximized event without a slide; does nothing when there are
        /// no icons.
        /// </summary>
        public void ForceFireMaximizedIconEvent()
        {
            if (this.slidingIcons.Count > 0)
            {
                this.slidingIcons[selectedIconIndex].FireMaximizedEvent();
            }
        }

        private void animationTimer_Tick(object sender, EventArgs e)
        {
            // Progress per tick as a percentage: 100 * (20 / 1000) / 0.15 = 13.33, truncated to
            // 13.
            int step = (int)(100 * (((double)this.slidingAnimationInterval) / (1000)) / slidingAnimationTime);
            this.slidingAnimationStep += step;

            // Progress reaches 104 on the eighth tick and ends the slide; the index moves by one
            // in the slide direction, clamped to the list bounds, and only then does the new icon
            // get its maximized event.
            if (this.slidingAnimationStep > 100)
            {
                this.animationTimer.Stop();
                if (this.slidingAnimationDirection == SlidingAnimationDirections.TO_LEFT)
                {
                    this.selectedIconIndex--;
                    if (selectedIconIndex<0)
                    {
                        selectedIconIndex = 0;
                    }
                }
                else if (this.slidingAnimationDirection == SlidingAnimationDirections.TO_RIGHT)
                {
                    this.selectedIconIndex++;
                    if (selectedIconIndex > slidingIcons.Count - 1)
                    {
                        selectedIconIndex = slidingIcons.Count - 1;
                    }
                }

                this.slidingAnimationDirection = SlidingAnimationDirections.NONE;
                this.slidingAnimationStep = 0;

                this.slidingIcons[selectedIconIndex].FireMaximizedEvent();
            }

            // Repaints on every tick, including the final one, so the drawn position follows the
            // progress.
            this.Invalidate();
        }

        private void DrawBackDropImage(Graphics g)
        {
            g.DrawImage(this.backDropImage, 0, 0, this.Width, this.Height);
        }

        private void DrawArrows(Graphics g)
        {
            if (this.leftArrowImage == null || this.rightArrowImage == null)
            {
                return;
            }

            int downDelta = 3;
            // Both arrows use a vertical position computed from the left arrow's height; a pressed
            // arrow is drawn 3 pixels lower.
            int top = (this.Height - this.leftArrowImage.Height) / 2;

            // The disabled image replaces the normal one when the selection is at that end of the
            // list and a disabled image has been set.
            if (this.selectedIconIndex == 0 && this.disabledLeftArrowImage != null)
            {
                g.DrawImage(this.disabledLeftArrowImage, 0, top + (isLeftArrowDown ? downDelta : 0), disabledLeftArrowImage.Width, disabledLeftArrowImage.Height);
            }
            else
            {
                g.DrawImage(this.leftArrowImage, 0, top + (isLeftArrowDown ? downDelta : 0), leftArrowImage.Width, leftArrowImage.Height);
            }

            if (this.selectedIconIndex == slidingIcons.Count - 1 && disabledRightArrowImage != null)
            {
                g.DrawImage(this.disabledRightArrowImage, this.Width - this.disabledRightArrowImage.Width, top + (isRightArrowDown ? downDelta : 0), disabledRightArrowImage.Width, disabledRightArrowImage.Height);
            }
            else
            {
                g.DrawImage(this.rightArrowImage, this.Width - this.rightArrowImage.Width, top + (isRightArrowDown ? downDelta : 0), rightArrowImage.Width, rightArrowImage.Height);
            }
        }

        private void DrawIcons(Graphics g)
        {
            if (this.slidingIcons.Count == 0)
            {
                return;
            }

            int leftArrowWidth = this.leftArrowImage != null ? this.leftArrowImage.Width : 0;
            int rightArrowWidth = this.rightArrowImage != null ? this.rightArrowImage.Width : 0;

            // Layout is anchored on the selected icon: x centers its unscaled width, e.g. (300 -
            // 64) / 2 = 118 for a 300-pixel control and a 64-pixel icon.
            int x = (this.Width - this.slidingIcons[this.selectedIconIndex].Image.Width) / 2;
            int slidingAnimDelta = 0;

            float selectedImageFactor = this.selectedFactor;

            if (this.slidingAnimationDirection == SlidingAnimationDirections.TO_LEFT)
            {
                // During a leftward slide the selected icon shrinks from 1 toward 0.25 and shifts
                // right by a share of its full width plus the 5-pixel gap: at progress 52 the
                // factor is 1 - 0.75 * 0.52 = 0.61 and the shift is (int)(69 * 0.52) = 35, so x =
                // 153.
                selectedImageFactor = (float)(this.selectedFactor - (this.selectedFactor - this.unselectedFactor) * (this.slidingAnimationStep / 100.0));
                int selectedImageWidth = (int)(5 + this.slidingIcons[this.selectedIconIndex].Image.Width * this.selectedFactor);
                slidingAnimDelta = (int)(selectedImageWidth * (this.slidingAnimationStep / 100.0));
            }
            else if (this.slidingAnimationDirection == SlidingAnimationDirections.TO_RIGHT)
            {
                selectedImageFactor = (float)(this.selectedFactor - (this.selectedFactor - this.unselectedFactor) * (this.slidingAnimationStep / 100.0));
                // A rightward slide shrinks it the same way but shifts it left by the progress
                // share of its quarter-size width plus gap, 5 + 64 * 0.25 = 21 pixels at full
                // progress.
                int selectedImageWidth = (int)(5 + this.slidingIcons[this.selectedIconIndex].Image.Width * this.unselectedFactor);
                slidingAnimDelta = -(int)(selectedImageWidth * (this.slidingAnimationStep / 100.0));
            }

            x += slidingAnimDelta;

            int selectedY = (int)((this.Height - this.slidingIcons[this.selectedIconIndex].Image.Height * selectedImageFactor) / 2);
            g.DrawImage(this.slidingIcons[this.selectedIconIndex].Image, x, selectedY, this.slidingIcons[this.selectedIconIndex].Image.Width * selectedImageFactor, this.slidingIcons[this.selectedIconIndex].Image.Height * selectedImageFactor);

            // Icons to the right are laid out from the selected icon's right edge plus a 5-pixel
            // gap, each at quarter size, except the next one during a rightward slide, which grows
            // from 0.25 toward 1 as it comes in.
            float drawX = x + this.slidingIcons[this.selectedIconIndex].Image.Width * selectedImageFactor + 5;

            for (int i = this.selectedIconIndex + 1; i < this.slidingIcons.Count; i++)
            {
                if (i == this.selectedIconIndex + 1 && this.slidingAnimationDirection == SlidingAnimationDirections.TO_RIGHT)
                {
                    float currentFactor = (float)(this.unselectedFactor + (this.selectedFactor - this.unselectedFactor) * (this.slidingAnimationStep / 100.0));

                    // An icon that would cross into the right arrow's area is not drawn, but drawX
                    // still advances, so every icon after it stays hidden too.
                    if (drawX + this.slidingIcons[i].Image.Width * currentFactor < this.Width - rightArrowWidth)
                    {
                        float y = (this.Height - this.slidingIcons[i].Image.Height * currentFactor) / 2;
                        g.DrawImage(this.slidingIcons[i].Image, drawX, y, this.slidingIcons[i].Image.Width * currentFactor, this.slidingIcons[i].Image.Height * currentFactor);
                    }

                    drawX += this.slidingIcons[i].Image.Width * currentFactor + 5;
                }
                else
                {
                    if (drawX + this.slidingIcons[i].Image.Width * this.unselectedFactor < this.Width - rightArrowWidth)
                    {
                        float y = (this.Height - this.slidingIcons[i].Image.Height * this.unselectedFactor) / 2;
                        g.DrawImage(this.slidingIcons[i].Image, drawX, y, this.slidingIcons[i].Image.Width * this.unselectedFactor, this.slidingIcons[i].Image.Height * this.unselectedFactor);
                    }

                    drawX += this.slidingIcons[i].Image.Width * this.unselectedFactor + 5;
                }
            }

            // Icons to the left are placed right to left, each with its right edge at drawX,
            // starting 5 pixels left of the selected icon; the previous icon grows during a
            // leftward slide.
            drawX = x - 5;
            
            for (int i = this.selectedIconIndex - 1; i > -1; i--)
            {
                if (i == this.selectedIconIndex - 1 && this.slidingAnimationDirection == SlidingAnimationDirections.TO_LEFT)
                {
                    float currentFactor = (float)(this.unselectedFactor + (this.selectedFactor - this.unselectedFactor) * (this.slidingAnimationStep / 100.0));

                    // Left-side icons are drawn only if their left edge stays to the right of the
                    // left arrow's width.
                    if (drawX - this.slidingIcons[i].Image.Width * currentFactor > leftArrowWidth)
                    {
                        float y = (this.Height - this.slidingIcons[i].Image.Height * currentFactor) / 2;
                        g.DrawImage(this.slidingIcons[i].Image, drawX - this.slidingIcons[i].Image.Width * currentFactor, y, this.slidingIcons[i].Image.Width * currentFactor, this.slidingIcons[i].Image.Height * currentFactor);
                    }

                    drawX -= this.slidingIcons[i].Image.Width * currentFactor + 5;
                }
                else
                {
                    if (drawX - this.slidingIcons[i].Image.Width * this.unselectedFactor > leftArrowWidth)
                    {
                        float y = (this.Height - this.slidingIcons[i].Image.Height * this.unselectedFactor) / 2;
                        g.DrawImage(this.slidingIcons[i].Image, drawX - this.slidingIcons[i].Image.Width * this.unselectedFactor, y, this.slidingIcons[i].Image.Width * this.unselectedFactor, this.slidingIcons[i].Image.Height * this.unselectedFactor);
                    }

                    drawX -= this.slidingIcons[i].Image.Width * this.unselectedFactor + 5;
                }
            }
        }

    	/// <summary>
    	/// Paint order is backdrop, arrows, icons; each later layer draws over the earlier ones.
    	/// </summary>
    	protected override void OnPaint(PaintEventArgs e)
        {
            if (this.backDropImage != null)
            {
                this.DrawBackDropImage(e.Graphics);
            }

            this.DrawArrows(e.Graphics);
            this.DrawIcons(e.Graphics);
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
        }

        #region Mouse events

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (!this.isDragging)
            {
                return;
            }

            // Speed is pixels per millisecond times 10, so moving 12 pixels left in 20 ms gives
            // -6. Moves with zero elapsed time since the last check are ignored, leaving position
            // and speed unchanged.
            DateTime now = DateTime.Now;
            double elapsedMilliseconds = (now - this.timeOfLastCheck).TotalMilliseconds;
            if (elapsedMilliseconds != 0)
            {
                this.draggingSpeed = (float)((e.X - this.lastXDraggingPosition) / elapsedMilliseconds * 10.0);

                this.totalXDraggingAmount += Math.Abs(e.X - this.lastXDraggingPosition);

                this.lastXDraggingPosition = e.X;

                this.timeOfLastCheck = now;


                this.animDraggingSpeedFactor = Math.Abs(this.draggingSpeed);

                // A new slide starts only when none is running, so a long drag chains one-icon
                // slides as each one finishes. Dragging left (negative speed) selects the next
                // icon and dragging right the previous one; nothing happens at either end of the
                // list.
                if (this.slidingAnimationDirection == SlidingAnimationDirections.NONE)
                {
                    if (this.draggingSpeed < 0)
                    {
                        if (this.selectedIconIndex < this.slidingIcons.Count - 1)
                        {
                            this.slidingAnimationDirection = SlidingAnimationDirections.TO_RIGHT;
                            this.slidingAnimationStep = 0;
                            animationTimer.Start();
                        }
                    }
                    else if (this.draggingSpeed > 0)
                    {
                        if (this.selectedIconIndex > 0)
                        {
                            this.slidingAnimationDirection = SlidingAnimationDirections.TO_LEFT;
                            this.slidingAnimationStep = 0;
                            animationTimer.Start();
                        }
                    }
                }
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            bool animAboutToStart = false;
            
            // A press during a slide starts neither an arrow slide nor a drag, but it can still
            // mark the selected icon as clicked below.
            if (this.slidingAnimationDirection != SlidingAnimationDirections.NONE)
            {
                base.OnMouseDown(e);
            }
            else if (this.leftArrowImage != null && e.X > 0 && e.X < this.leftArrowImage.Width)
            {
                // The left arrow zone lies strictly between x = 0 and the arrow image width; a
                // press there at the first icon does nothing and starts no drag.
                if (this.selectedIconIndex > 0)
                {
                    this.isLeftArrowDown = true;
                    animAboutToStart = true;

                    this.slidingAnimationDirection = SlidingAnimationDirections.TO_LEFT;
                    this.slidingAnimationStep = 0;

                    this.animationTimer.Start();
                }
            }
            else if (this.rightArrowImage != null && e.X > this.Width - this.rightArrowImage.Width && e.X < this.Width)
            {
                // The right arrow zone mirrors the left one against the right edge; at the last
                // icon the press is ignored.
                if (this.selectedIconIndex < this.slidingIcons.Count - 1)
                {
                    this.isRightArrowDown = true;
                    animAboutToStart = true;

                    this.slidingAnimationDirection = SlidingAnimationDirections.TO_RIGHT;

                    this.animationTimer.Start();
                }
            }
            else
            {
                // Any press outside the arrow zones starts drag tracking from this point and
                // clears the accumulated movement.
                this.isDragging = true;

                this.lastXDraggingPosition = e.X;
                this.totalXDraggingAmount = 0;

                this.timeOfLastCheck = DateTime.Now;
            }

            // Skipped when there are no icons. A press within half the selected icon's width of the
            // control center marks it as a candidate click.
            if (this.slidingIcons.Count > 0)
            {
                SlidingIcon icon = this.slidingIcons[this.selectedIconIndex];
                // Example: a 300-pixel control and a 64-pixel icon give a half width of 32, so
                // presses with 118 < x < 182 count.
                int selectedImageHalfWidth = (int)(icon.Image.Width / 2 * this.selectedFactor);

                if (e.X > this.Width - this.Width / 2 - selectedImageHalfWidth && e.X < this.Width - this.Width / 2 + selectedImageHalfWidth)
                {
                    this.selectedIconClicked = true;
                }
            }

            // Repaints at once so the pressed arrow shows its 3-pixel offset before the first
            // timer tick.
            if (animAboutToStart)
            {
                Invalidate();
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.isLeftArrowDown = false;
            this.isRightArrowDown = false;
            this.isDragging = false;

            this.animDraggingSpeedFactor = 1f;

            // A click fires only if the press was on the selected icon and the mouse did not move
            // horizontally at all while dragging; any drag movement turns the press into a drag.
            if (this.totalXDraggingAmount == 0 && this.selectedIconClicked)
            {
                this.slidingIcons[selectedIconIndex].FireClickedEvent();
            }

            this.totalXDraggingAmount = 0;
            this.selectedIconClicked = false;
            
            Invalidate();
            
            base.OnMouseUp(e);
        }

        #endregion
        
        /// <summary>
        /// Centers the selection on index Count / 2, e.g. 2 for both 4 and 5 icons; unlike a
        /// finished slide, it does not raise the maximized event.
        /// </summary>
        internal void SelectMiddleIcon()
        {
            selectedIconIndex = this.slidingIcons.Count / 2;
            Invalidate();
        }
    }
}
