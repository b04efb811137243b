/*
 * Paints a horizontal strip of icons that the user drags sideways, with fading edges and optional
 * arrow strips. A chosen icon is animated to the center before its click event is raised. The
 * shared state is currentDelta, the x of the first icon's left edge. Mouse moves shift it
 * directly, the fling timer keeps moving it after release at falling speed, and the spring timer
 * pulls it back into range or to the center when the icons fit. Each paint lays out the icons from
 * currentDelta, and icons must be added, each with an image, before Load slides them in.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Permissions;
using meldanix.interfaces;
using meldanix.views.custom.utilities;
using System.Text.RegularExpressions;
using meldanix.models.properties;


namespace meldanix.views.custom.controls.iconslider
{
    public class StaticIconSliderControl : Control
    {
        private List<StaticSlidingIcon> icons = new List<StaticSlidingIcon>();
        private int horizontalSpacing = 80;
        /// <summary>
        /// Left edge of the first icon in control coordinates; it is negative when the strip is
        /// scrolled left.
        /// </summary>
        private int currentDelta;
        /// <summary>
        /// Value of currentDelta when an icon click was accepted; the centering animation starts
        /// from it.
        /// </summary>
        private int clickedDelta;
        /// <summary>
        /// Sum of the icon widths plus the gaps between them, with no gap after the last icon.
        /// </summary>
        private int virtualWidth;
        private bool dragging;
        /// <summary>
        /// True from an accepted icon click until its click event is raised. While it is set, mouse
        /// moves do not scroll and mouse-up does not fling.
        /// </summary>
        private bool clicked;
        /// <summary>
        /// Set by FindClickedIcon. While it is non-null, DrawIcons paints only this icon and
        /// stationary mouse-ups are not treated as clicks.
        /// </summary>
        private StaticSlidingIcon selectedIcon;
        /// <summary>
        /// Left edge of the selected icon measured from the strip start, without currentDelta.
        /// </summary>
        private int selectedIconOffset = 0;
        /// <summary>
        /// Only the X of the mouse-down point is read, to tell a click from a drag.
        /// </summary>
        private Point draggingStartingPoint;
        private Point previousSampledPoint;
        private Image disabledImage;
        private Color disabledColor;

        /// <summary>
        /// Width of each fading edge, which is also the margin spring_Check keeps between the strip
        /// ends and the arrow strips.
        /// </summary>
        private int gradientBorderWidth = 150;

        /// <summary>
        /// These labels are not added to the control; only their Font is read, to measure and draw
        /// the title, subtitle and disabled reason.
        /// </summary>
        SmartLabel titleMeasureLabel;
        SmartLabel subtitleMeasureLabel;
        SmartLabel disableMeasureLabel;


        AnimationUtility iconSelectedAnimationUtility;

        private float unselectedCurrentAlpha = 1.0f;
        
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(StaticIconSliderControl));

        private bool justCalledLoad;
        private Timer loadTimer;
        
        public StaticIconSliderControl()
        {
            SetStyle(ControlStyles.UserPaint |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);

            // A failed load is logged and swallowed, leaving disabledImage null and disabledColor
            // at its default.
            try
            {
                disabledImage = meldanix.models.properties.ImageManager.GetImage(@"jan\disabled");
                disabledColor = meldanix.models.properties.AppSetting.COLOR_ALERTSHEADER_LINK.ColorValue;
            }
            catch (Exception e)
            {
                LOG.Info("Swallowed exception: " + e);
            }

            this.BackColor = Color.Transparent;

            titleMeasureLabel = new SmartLabel();
            titleMeasureLabel.SmartFont = new SmartFont(SmartFontSize.Header_4);
            subtitleMeasureLabel = new SmartLabel();
            disableMeasureLabel = new SmartLabel();
            disableMeasureLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);

            loadTimer = new Timer();
            loadTimer.Interval = 1000;
            loadTimer.Tick += new EventHandler(loadTimer_Tick);

            // All timers here are Windows Forms timers, so their ticks run on the UI thread
            // alongside the mouse and paint handlers.
            setFling();
            setSpring();
        }

        private void loadTimer_Tick(object sender, EventArgs e)
        {
            justCalledLoad = false;
            loadTimer.Stop();
        }

        /// <summary>
        /// Places the whole strip just off the left edge and springs it with farSide set, so the
        /// first icon travels in to the inner edge of the left fade; if the icons fit between the
        /// fades, it goes to the center instead. For example, with Width 800, no arrows and
        /// virtualWidth 1000, currentDelta starts at -1000, below the limit 800-150-0-1000 = -350,
        /// and the target is 150.
        /// </summary>
        public void Load()
        {
            loadTimer.Stop();

            currentDelta = -virtualWidth;
            spring_Check(true,true);
            
            justCalledLoad = true;
            loadTimer.Start();
        }

        private Image backDropImage;

        public Image BackDropImage
        {
            get { return backDropImage; }
            set { backDropImage = value; }
        }

        private Image leftArrowImage;
        private Image rightArrowImage;

		public Image LeftArrowImage
		{
			get { return leftArrowImage; }
			set { leftArrowImage = value; }
		}
        public Image RightArrowImage
        {
            get { return rightArrowImage; }
            set { rightArrowImage = value; }
        }

        /// <summary>
        /// virtualWidth is recomputed only in AddStaticSlidingIcon, so set this before adding icons
        /// for the scroll limits to match the drawn layout.
        /// </summary>
        public int HorizontalSpacing
        {
            get { return horizontalSpacing; }
            set { horizontalSpacing = value; }
        }
        
		/// <summary>
		/// Width reserved for the left arrow strip, or 0 when there is no arrow image; rightOffset
		/// does the same for the right side.
		/// </summary>
		private int leftOffset
		{
            get
            {
                if (leftArrowImage != null)
                    return leftArrowImage.Width;
                else
                    return 0;
            }
        }
        private int rightOffset
        {
            get
            {
                if (rightArrowImage != null)
                    return rightArrowImage.Width;
                else
                    return 0;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // During the second after Load, resizes skip the check so the far-side target Load
            // chose is not replaced by a near-side one.
            if (!justCalledLoad)
            {
                spring_Check();
            }
        }

        /// <summary>
        /// Layers go backdrop, then icons, then fades over the icon ends, then opaque arrow strips
        /// over the edges. Parent must be set, because the fades and strips read Parent.BackColor.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            
            DrawBackDropImage(e.Graphics);
            DrawIcons(e.Graphics);
            DrawGradientBorders(e.Graphics);
            DrawArrows(e.Graphics);
            
        }
        /// <summary>
        /// Outlines the client area in red, the arrow strips in green and the two fade regions in
        /// blue, for checking the layout.
        /// </summary>
        private void drawDebugBorders(PaintEventArgs e)
        {
            Graphics gr = e.Graphics;
            Rectangle r = this.ClientRectangle;
            r.Width -= 1;
            r.Height -= 1;

            gr.DrawRectangle(new Pen(new SolidBrush(Color.Red)), r);
            
            r.X = r.Y = 0;
            r.Width = leftOffset;
            r.Height = this.Height - 1;
            if (leftArrowImage != null)
                gr.DrawRectangle(new Pen(new SolidBrush(Color.Green)), r);

            r.Width = gradientBorderWidth;
            r.X += leftOffset;
            gr.DrawRectangle(new Pen(new SolidBrush(Color.Blue)), r);

            
            r.Width = rightOffset;
            r.X = this.Width - 1 - rightOffset;
            if (leftArrowImage != null)
				gr.DrawRectangle(new Pen(new SolidBrush(Color.Green)), r);
            
            r.Width = gradientBorderWidth;
            r.X = this.Width - 1 - gradientBorderWidth - rightOffset;
            gr.DrawRectangle(new Pen(new SolidBrush(Color.Blue)), r);
        }
        private void DrawArrows(Graphics g)
        {
			// The left arrow is drawn only while currentDelta is at or left of leftOffset, meaning
			// the first icon starts under or beyond the left strip. The right arrow shows while
			// the strip's right end, currentDelta + virtualWidth, reaches Width - rightOffset or
			// further.
			if (leftArrowImage != null)
			{
				int y = (this.Height - leftArrowImage.Height) / 2;
				Rectangle r = new Rectangle(-1, 0, leftOffset, this.Height);
				g.FillRectangle(new SolidBrush(Parent.BackColor), r);
				if (currentDelta <= leftOffset)
				{
                    g.DrawImage(leftArrowImage, 0, y, leftArrowImage.Width, leftArrowImage.Height);
				}
			}
            if (rightArrowImage != null)
            {
                int y = (this.Height - rightArrowImage.Height) / 2;
                Rectangle r = new Rectangle(Width - rightOffset, 0, Width, Height);
                g.FillRectangle(new SolidBrush(Parent.BackColor), r);
                if (currentDelta >= Width - rightOffset - virtualWidth)
                {
                    g.DrawImage(rightArrowImage, this.Width - rightArrowImage.Width, y, rightArrowImage.Width, rightArrowImage.Height);
                }
            }
        }

        private void DrawBackDropImage(Graphics g)
        {
            if (backDropImage != null)
            {
                g.DrawImage(backDropImage, 0, 0, Width, Height);
            }
        }
        
        private void DrawGradientBorders(Graphics g)
        {
            // The left fade runs from the opaque parent color at the arrow strip to transparent
            // over gradientBorderWidth pixels. The right fade mirrors it, so icons dissolve at
            // both edges.
            Rectangle leftRec = new Rectangle(leftOffset - 2, 0, gradientBorderWidth - 1, this.Height);
            System.Drawing.Drawing2D.LinearGradientBrush leftLinearGradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(leftRec, Parent.BackColor, Color.Transparent, 0f);
            Rectangle rightRec = new Rectangle(Width - gradientBorderWidth - rightOffset + 1, 0, gradientBorderWidth, Height);
            System.Drawing.Drawing2D.LinearGradientBrush rightLinearGradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rightRec, Color.Transparent, Parent.BackColor, 0f);
            
            g.FillRectangle(leftLinearGradientBrush, leftRec);
            g.FillRectangle(rightLinearGradientBrush, rightRec);
        }

        /// <summary>
        /// Walks the icons from currentDelta, advancing by each image width plus horizontalSpacing.
        /// CalculateVirtualWidth and FindClickedIcon use the same step, so drawing and hit testing
        /// agree. Each image is centered vertically, and every icon needs a non-null Image.
        /// </summary>
        private void DrawIcons(Graphics g)
        {
            int x = this.currentDelta;
            int y;
            
            foreach (StaticSlidingIcon i in icons)
            {
                y = (this.Height - i.Image.Height) / 2;

                if (selectedIcon == null || selectedIcon == i)
                {
                    g.DrawImage(i.Image, x, y, i.Image.Width, i.Image.Height);


                    // A disabled icon gets disabledImage drawn over it, and its reason is drawn at
                    // the top of the control, centered on that overlay.
                    if (i.Disabled)
                    {
                        g.DrawImage(disabledImage, x, y, disabledImage.Width, disabledImage.Height);
                        SizeF s = g.MeasureString(i.DisabledReason, disableMeasureLabel.Font);
                        g.DrawString(i.DisabledReason, disableMeasureLabel.Font, new SolidBrush(disabledColor), x + disabledImage.Width / 2 - s.Width / 2, 0);
                    }

                    // The title sits directly above the image, centered on it, in the Header_4
                    // font.
                    if (i.Title != null)
                    {
                        SizeF size = g.MeasureString(i.Title, titleMeasureLabel.Font);
                        g.DrawString(i.Title, titleMeasureLabel.Font, new SolidBrush(Parent.ForeColor), x + i.Image.Width / 2 - size.Width / 2, y - size.Height);
                    }

                    if (i.SubTitle != null)
                    {
                        DrawSubTitle(g, i, i.SubTitle, x, y + i.Image.Height);
                    }
                }

                x += i.Image.Width + this.horizontalSpacing;
            }
            
        }
        private void DrawDisabledHint()
        {

        }
        private void DrawSubTitle(Graphics g, StaticSlidingIcon icon, string stringToDraw, int xCursor, int yPosition)
        {
            DrawSubTitleHelper(g, icon, stringToDraw, xCursor, yPosition, 1);
            return;
        }

        /// <summary>
        /// Fits the subtitle into at most two lines, each no wider than the image plus
        /// horizontalSpacing. While the text is too wide, the loop drops the last
        /// whitespace-separated word, or the last character when there is no whitespace. It then
        /// draws the fitted prefix centered under the image.
        /// </summary>
        private void DrawSubTitleHelper(Graphics g, StaticSlidingIcon icon, string stringToDraw, int xCursor, int yPosition, int level)
        {
            SizeF size = g.MeasureString(stringToDraw, subtitleMeasureLabel.Font);

            string original = stringToDraw;

            char[] charactersToStop = { ' ' };
            while (size.Width > icon.Image.Width + horizontalSpacing)
            {
                // The greedy first group makes the split at the last whitespace that has text
                // after it, so each pass removes one word.
                Regex r = new Regex(@"\A(.+)\s(.+)\Z");
                Match m = r.Match(stringToDraw);

                if (m.Success)
                {
                    stringToDraw = m.Groups[1].Value;
                }
                else
                {
                    stringToDraw = stringToDraw.Substring(0, stringToDraw.Length - 1);
                }
                size = g.MeasureString(stringToDraw, subtitleMeasureLabel.Font);
            }
            
            // On the second line, cut text is marked by replacing its last three characters with
            // "..."; centering still uses the width measured before this replacement.
            if (level >= 2)
            {
                if (stringToDraw != original)
                {
                    stringToDraw = stringToDraw.Substring(0, Math.Max(0, stringToDraw.Length - 3)) + "...";
                }
            }

            g.DrawString(stringToDraw, subtitleMeasureLabel.Font, new SolidBrush(Parent.ForeColor), xCursor + icon.Image.Width / 2 - size.Width / 2, yPosition);

            // The rest of the original after the drawn prefix goes one line lower at level 2, and
            // level 2 does not recurse. For example, with room for only "Alpha Beta", "Alpha Beta
            // Gamma" draws "Alpha Beta" and then " Gamma" below it.
            if (stringToDraw.Length != original.Length)
            {
                if (level < 2)
                {
                    DrawSubTitleHelper(g, icon, original.Substring(stringToDraw.Length), xCursor, (int)(yPosition + size.Height), level + 1);
                }
            }
            
        }
       

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
        }

        

        /// <summary>
        /// Two 64-pixel icons with spacing 80 give 64+80+64+80-80 = 208. With no icons, the result
        /// is minus the spacing, for example -80.
        /// </summary>
        private void CalculateVirtualWidth()
        {
            virtualWidth = 0;

            foreach (StaticSlidingIcon i in icons)
            {
                virtualWidth += i.Image.Width + horizontalSpacing;
            }
            virtualWidth -= horizontalSpacing;
        }

        /// <summary>
        /// The icon is appended at the right end of the strip; nothing is repainted or re-sprung
        /// here.
        /// </summary>
        public void AddStaticSlidingIcon(StaticSlidingIcon slidingIcon)
        {
            this.icons.Add(slidingIcon);

            CalculateVirtualWidth();
        }




        /// <summary>
        /// Grabbing the strip halts any running fling or spring and starts sampling the cursor for
        /// a new fling.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            
            this.draggingStartingPoint = e.Location;
            this.previousSampledPoint = e.Location;

            dragging = true;

            fling_MouseDown(e);
            spring_Stop();
            
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Converts the control x into strip coordinates and walks the icons with a running left
        /// edge. Edges are exclusive, so a gap or an exact edge returns null. For example, with
        /// currentDelta 100, 64-pixel icons, spacing 80 and x 260, xCursor 160 misses 0..64 and
        /// lies in 144..208, which returns the second icon. As a side effect it sets selectedIcon
        /// and selectedIconOffset.
        /// </summary>
        private StaticSlidingIcon FindClickedIcon(int x)
        {
            int xCursor = x - currentDelta;
            
            this.selectedIconOffset = 0;

            foreach (StaticSlidingIcon i in icons)
            {
                if (xCursor > selectedIconOffset && xCursor < selectedIconOffset + i.Image.Width)
                {
                    this.selectedIcon = i;
                    return i;
                }
                selectedIconOffset += (i.Image.Width + this.horizontalSpacing);

            }

            return null;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            
            dragging = false;
            bool shouldFling = true;
            
            // A release at the same X as the press is a click, but only when no icon is selected
            // yet. Clicks on the arrow strips, in gaps or on disabled icons clear clicked and fall
            // through to a fling. With no motion, that fling stops on its first tick and springs
            // back if needed.
            if (e.Location.X == draggingStartingPoint.X && (this.selectedIcon == null))
            {
                clicked = true;
                

                if (e.Location.X < leftOffset)
                {
                    clicked = false;
                }
                else if (e.Location.X > Width - rightOffset)
                {
                    clicked = false;
                }
                else
                {
                    StaticSlidingIcon clickedIcon = FindClickedIcon(e.Location.X);
                    if (clickedIcon != null && clickedIcon.Disabled == false)
                    {
                        this.clickedDelta = this.currentDelta;

                        iconSelectedAnimationUtility = AnimationUtility.TimeBasedAnimationUtility(0, 100, 10, 0.5);
                        iconSelectedAnimationUtility.AnimationProgress += new AnimationUtility.AnimationProgressEvent(iconSelectedAnimationUtility_AnimationProgress);
                        iconSelectedAnimationUtility.AnimationFinished += new AnimationUtility.AnimationFinishedEvent(iconSelectedAnimationUtility_AnimationFinished);
                        iconSelectedAnimationUtility.Start();

                        // Skipping the fling keeps the decay timer, stopped at mouse-down, from
                        // moving currentDelta while the animation sets it.
                        shouldFling = false;
                    }
                    else
                    {
                        clicked = false;
                        selectedIcon = null;
                        selectedIconOffset = 0;
                    }
                }
            }

            if(shouldFling && !clicked)
            {
                fling_MouseUp(e);
                
            }

            base.OnMouseUp(e);
        }

        /// <summary>
        /// Interpolates currentDelta in integer math from clickedDelta to the centering value
        /// (Width - iconWidth)/2 - selectedIconOffset, while unselectedCurrentAlpha falls from 1 to
        /// 0. For example, with Width 600, icon 64, offset 144 and clickedDelta 100, the target is
        /// 268-144 = 124, and at progress 50 the value is 100 + 50*24/100 = 112.
        /// </summary>
        void iconSelectedAnimationUtility_AnimationProgress(object sender, double value)
        {
            this.unselectedCurrentAlpha = 1.0f - ((float)value) / 100;

            this.currentDelta = this.clickedDelta  +  (int)value * ((this.Width - this.selectedIcon.Image.Width) / 2 - selectedIconOffset - this.clickedDelta) / 100;
            
            this.Invalidate();
        }

        /// <summary>
        /// Waits another 500 ms before raising the click; each completion creates a new timer that
        /// stops itself on its first tick.
        /// </summary>
        void iconSelectedAnimationUtility_AnimationFinished(object sender)
        {
            Timer t = new Timer();
            t.Interval = 500;
            t.Tick += new EventHandler(delay_Tick);
            t.Start();
        }

        void delay_Tick(object sender, EventArgs e)
        {
            // when the fade animation is finished
            ((Timer)sender).Stop();
            // selectedIcon stays set after the event, so only this icon keeps being drawn.
            this.selectedIcon.FireClickedEvent();
            this.clicked = false;

        }

        

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Moves the strip by the X change since the last move. No repaint happens here,
            // because the fling sampling timer invalidates every 10 ms while the button is down.
            if (dragging && !clicked)
            {
                currentDelta = currentDelta + e.Location.X - previousSampledPoint.X;
                previousSampledPoint = e.Location;
            }

            base.OnMouseMove(e);
        }
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {


            uint flag = 0;

            // Message 0x02CC is answered with BK as the result and never reaches the base handler.
            // All other messages go to the base, and any exception it throws is logged and
            // swallowed.
            switch (m.Msg)
            {
                //prevent Message Loop 716 (undefined)
                //An unknown message that occurs in Windows Forms
                case WM_TouchHitTesting://716
                    flag |= BK;
                    m.Result = (IntPtr)flag;
                    return;
            }
            
            try
            {
                base.WndProc(ref m);
            }
            catch (Exception e)
            {
                LOG.Fatal("A known Microsoft .Net error: " + e.Message + e.Source + e.StackTrace);
            }
        }


        #region Fling Things update

        /// <summary>
        /// The queue timer samples the cursor while the button is held, and the decay timer moves
        /// the strip after release; both tick every 10 ms.
        /// </summary>
        private void setFling()
        {
            fling_tQueue = new Timer();
            fling_tQueue.Interval = 10;
            fling_tQueue.Tick += new EventHandler(fling_tQueue_Tick);
            fling_tDecay = new Timer();
            fling_tDecay.Interval = 10;
            fling_tDecay.Tick += new EventHandler(fling_tDecay_Tick);
        }

        private void fling_tQueue_Tick(object sender, EventArgs e)
        {
            // Keeps the last two screen X samples, 10 ms apart; their difference becomes the
            // release velocity in pixels per tick.
            fling_tail = fling_head;
            fling_head = Cursor.Position.X;
            this.Invalidate();
        }

        private void fling_tDecay_Tick(object sender, EventArgs e)
        {
            // Moves by the current velocity, then shrinks its magnitude by fling_a while keeping
            // its sign. For example, with a of 5, v goes 40, 35, 30 ... 5, 0; on the tick after v
            // reaches 0 the speed is below a, so the timer stops and spring_Check pulls the strip
            // back into range.
            currentDelta += (int)fling_v;

            this.Invalidate();

            float speed = Math.Abs(fling_v);
            if (speed == 0)
            {
                fling_v = 0;
            }
            else
            {
                float desiredChange = speed - Math.Abs(fling_a);
                float ratio = (desiredChange / speed);
                fling_v *= ratio;
            }
            
            if (speed < Math.Abs(fling_a))
            {
                fling_tDecay.Stop();
                spring_Check();
            }

        }

        private Timer fling_tQueue;
        private Timer fling_tDecay;
        private float fling_a;
        private float fling_v;
        
        
        /// <summary>
        /// Per-tick change of speed in pixels for both the fling slowdown and the spring
        /// acceleration; its absolute value is used everywhere.
        /// </summary>
        private float global_a0 = 5.0f;//must be strictly larger than 0
        
        /// <summary>
        /// Both stay null until the queue timer has ticked twice after a press, so a release sooner
        /// than that leaves fling_v at 0.
        /// </summary>
        private int? fling_head = null;
        private int? fling_tail = null;
        private float fling_maxSpeed = 100.0f;

        private void fling_MouseDown(MouseEventArgs e)
        {
            fling_head = fling_tail = null;

            fling_v = 0;

            fling_tDecay.Stop();
            fling_tQueue.Start();
        }
        
        private void fling_MouseUp(MouseEventArgs e)
        {
            fling_tQueue.Stop();

            if (fling_head.HasValue && fling_tail.HasValue)
            {
                // The sample difference is clamped to plus or minus fling_maxSpeed; for example, a
                // 150-pixel jump becomes 100.
                fling_v = Math.Max(Math.Min(((int)fling_head - (int)fling_tail), fling_maxSpeed), -fling_maxSpeed);
                fling_head = fling_tail = null;
            }

            fling_a = Math.Abs(global_a0);
            fling_tDecay.Start();
        }

        #endregion


        #region Spring Things update

        private void setSpring()
        {
            spring_tDecay = new Timer();
            spring_tDecay.Interval = 10;
            spring_tDecay.Tick += new EventHandler(spring_tDecay_Tick);
        }

        private bool spring_Check()
        {
            return spring_Check(true, false);
        }

        private bool spring_Check(bool fireIfOut)
        {
            return spring_Check(fireIfOut, false);
        }
        
        /// <summary>
        /// Stops any running spring, then picks a target. If the icons plus both fades fit, the
        /// target is the center: with Width 800 and virtualWidth 300, 300+300 &lt; 800 gives 250.
        /// Otherwise, a strip whose right end is left of the right fade's inner edge, or whose left
        /// end is right of the left fade's inner edge, is pulled to that limit, or with farSide to
        /// the opposite one. The spring starts only when fireIfOut is true, and the result says
        /// whether a target was set.
        /// </summary>
        private bool spring_Check(bool fireIfOut, bool farSide)
        {
            bool outOfRange = false;

            
            this.spring_tDecay.Stop();

            if (virtualWidth + 2 * gradientBorderWidth < Width)
            {
                if (currentDelta < (Width - virtualWidth) / 2)
                {
                    spring_a = Math.Abs(global_a0);
                }
                else
                {
                    spring_a = -Math.Abs(global_a0);
                }
                spring_v = 0;
                spring_p_init = currentDelta;
                spring_p_target = (Width - virtualWidth) / 2;

                outOfRange = true;
            }
            else if (currentDelta < Width - gradientBorderWidth - rightOffset - virtualWidth)
            {
                spring_a = Math.Abs(global_a0);
                spring_v = 0;
                spring_p_init = currentDelta;
                if (farSide)
                {
                    spring_p_target = gradientBorderWidth + leftOffset;
                }
                else
                {
                    spring_p_target = Width - gradientBorderWidth - rightOffset - virtualWidth;
                }
                outOfRange = true;
            }
            else if (currentDelta > gradientBorderWidth + leftOffset)
            {
                spring_a = -Math.Abs(global_a0);
                spring_v = 0;
                spring_p_init = currentDelta;
                if (farSide)
                {
                    spring_p_target = Width - gradientBorderWidth - rightOffset - virtualWidth;
                }
                else
                {
                    spring_p_target = gradientBorderWidth + leftOffset;
                }
                outOfRange = true;
            }
            

            if (outOfRange)
            {
                if (fireIfOut)
                {
                    this.spring_tDecay.Start();
                }
                
            }

            return outOfRange;
        }


        

        /// <summary>
        /// Starts a spring from currentDelta to any offset, accelerating in its direction.
        /// </summary>
        private void spring_To(int offset)
        {
            if (offset > currentDelta)
            {
                spring_a = Math.Abs(global_a0);
            }
            else
            {
                spring_a = -Math.Abs(global_a0);
            }

            spring_v = 0;
            spring_p_init = currentDelta;
            spring_p_target = offset;
            this.spring_tDecay.Start();
        }


        private void spring_Stop()
        {
            this.spring_tDecay.Stop();
        }

        private void spring_tDecay_Tick(object sender, EventArgs e)
        {
            // Velocity grows by spring_a each tick, so the motion speeds up, and the position is
            // clamped to the span between start and target, where the timer stops. For example,
            // from 0 to 30 with a of 5 the positions are 0, 5, 15, 30, then 50, which is clamped
            // to 30.
            currentDelta += (int)spring_v;
            spring_v += spring_a;
            this.Invalidate();

            if (Math.Min(spring_p_init, spring_p_target) > currentDelta)
            {
                currentDelta = Math.Min(spring_p_init, spring_p_target);
                this.spring_tDecay.Stop();
                return;
            }

            if (currentDelta > Math.Max(spring_p_init, spring_p_target))
            {
                currentDelta = Math.Max(spring_p_init, spring_p_target);
                this.spring_tDecay.Stop();
                return;
            }

            
        }

        private Timer spring_tDecay;
        private float spring_a; 
        private float spring_v;
        private int spring_p_init;
        private int spring_p_target; 
        #endregion


        #region WndProc constants
        private const int WM_TouchHitTesting = 0x02CC;//716
        /// <summary>
        /// Return true if processed.
        /// </summary>
        private const uint BK = 0x00010000;
        #endregion

    }






}
