/*
 * Draws an image scaled between two percentages of its size and animates that scale with a
 * WinForms timer. StartGrow and StartShrink set the state and start the timer. Each tick moves
 * CurrentStep (0 to 100) by a fixed step and repaints; on reaching either end it stops the timer
 * and raises Stop. OnPaint maps the step to a scale percentage and places the image by the
 * alignment's column and row. A disabled control draws a greyscale copy, and clicks by buttons
 * other than the left are dropped unless AllowRightClick is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using meldanix.interfaces;
using meldanix.models.properties;

namespace meldanix.views.custom.controls
{
    [Serializable()]
    public class DynamicPictureBox : Control
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(DynamicPictureBox));

        /// <summary>
        /// Owner-drawn tooltip behind ToolTipText. toolTip_Draw fills it with the system info
        /// color, then draws its border and text, aligned right in right-to-left languages.
        /// </summary>
        private readonly ToolTip toolTip = new ToolTip();

        private Image image;

        /// <summary>
        /// With these defaults the step per 25 ms tick is 12 percent (see TimerEventProcessor), so
        /// a full grow from 0 takes 9 ticks.
        /// </summary>
        private double timeToFinishAnimation = 0.2;
        private int animationInterval = 25;

        /// <summary>
        /// Scale at step 0 and at step 100, in percent of the image's size. With the defaults the
        /// image grows from 80% to full size.
        /// </summary>
        private double percentageInitial = 80;
        private double percentageFinal = 100;

        private bool allowRightClick;

        private PictureAlignments pictureAlignment = PictureAlignments.TOP_RIGHT;
        private AnimationStates animationState = AnimationStates.STOPPED;
        /// <summary>
        /// Animation position from 0 to 100. The CurrentStep setter keeps it in that range, and
        /// TimerEventProcessor clamps it.
        /// </summary>
        private int currentStep;

        private readonly Timer animTimer;

        public DynamicPictureBox()
        {
            animTimer = new Timer();
            // The interval is copied from AnimationInterval only here. Setting AnimationInterval
            // later changes the step size per tick, which reads the property, but not how often
            // the timer fires.
            animTimer.Interval = AnimationInterval;
            animTimer.Tick += new EventHandler(this.TimerEventProcessor);
            animationState = AnimationStates.STOPPED;

            // UserPaint with double buffering lets OnPaint draw the whole control without flicker.
            // SupportsTransparentBackColor must be on before BackColor can be set to Transparent.
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor |
                     ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;

            toolTip.ShowAlways = true;
            toolTip.OwnerDraw = true;
            toolTip.Draw += new DrawToolTipEventHandler(toolTip_Draw);

            try
            {
                // With dynamic images turned off, both ends are 100, so every step draws the image
                // at full size. If the setting can't be read, the 80-to-100 defaults stay.
                if (!AppSetting.IMAGES_USE_DYNAMIC.BoolValue)
                {
                    percentageFinal = percentageInitial = 100;
                }
            }
            catch (Exception e)
            {
                LOG.Info("Swallowed exception: " + e);
            }
        }

        private static void toolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.Graphics.FillRectangle(SystemBrushes.Info, e.Bounds);
            e.DrawBorder();

            var flags = TextFormatFlags.Default;
            if (MeldanixLocalization.IsRTLLanguage)
            {
                flags = TextFormatFlags.Right | TextFormatFlags.RightToLeft;
            }

            e.DrawText(flags);
        }

        [Description("The actual image to use")]
        public virtual Image Image
        {
            get { return image; }
            // The control's minimum and maximum size are both pinned to the image size, so layout
            // can't resize it. A null image keeps the old limits and draws nothing.
            set
            {
                image = value;

                if (image != null)
                {
                    MaximumSize = image.Size;
                    MinimumSize = image.Size;
                }
                Invalidate();
            }
        }

        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public bool AllowRightClick
        {
            get { return allowRightClick; }
            set { allowRightClick = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Appearance")]
        public string ToolTipText
        {
            get { return toolTip.GetToolTip(this); }
            set { toolTip.SetToolTip(this, value); }
        }

        [Description("The time in seconds to finish the animation")]
        public double TimeToFinishAnimation
        {
            get { return timeToFinishAnimation; }
            set { timeToFinishAnimation = value; }
        }
        [Description("The interval in miliseconds between animation frames")]
        public int AnimationInterval
        {
            get { return animationInterval; }
            set { animationInterval = value; }
        }

        [Description("The initial percentage size of the original image")]
        public double PercentageInitial
        {
            get
            {
                return percentageInitial;
            }
            set
            {
                // Stored only when dynamic images are on, so the constructor's 100 isn't
                // overridden when they are off. If the setting can't be read, the value is stored
                // anyway.
                try
                {
                    if (AppSetting.IMAGES_USE_DYNAMIC.BoolValue)
                    {
                        percentageInitial = value;
                    }
                }
                catch (Exception e)
                {
                    LOG.Info("Swallowed exception: " + e);
                    percentageInitial = value;
                }
            }
        }

        [Description("The final percentage size of the original image")]
        public double PercentageFinal
        {
            get
            {
                return percentageFinal;
            }
            set
            {
                // Stored only when dynamic images are on. If the setting can't be read, the
                // exception is logged and the old value stays.
                try
                {
                    if (AppSetting.IMAGES_USE_DYNAMIC.BoolValue)
                    {
                        percentageFinal = value;
                    }
                }
                catch (Exception e)
                {
                    LOG.Info("Swallowed exception: " + e);
                }
            }
        }

        [Description("The Picture Alignment type")]
        public PictureAlignments PictureAlignment
        {
            get { return pictureAlignment; }
            set { pictureAlignment = value; }
        }

        public AnimationStates AnimationState
        {
            get { return animationState; }
        }

        public int CurrentStep
        {
            get { return currentStep; }
            set
            {
                // Values outside 0 to 100 and unchanged values are ignored. An accepted value
                // repaints the control at that step.
                if ((currentStep != value) && (value < 101) && (value >= 0))
                {
                    currentStep = value;
                    Invalidate();
                }
            }
        }



        /// <summary>
        /// Painting reads the image through this method, so a subclass can draw a different image
        /// than the one in the Image property.
        /// </summary>
        protected virtual Image GetImageToDraw()
        {
            return image;
        }

        /// <summary>
        /// Each Start method saves the state and alignment from before the change, switches the
        /// state, then raises its event with the saved values. Starting the timer while it already
        /// runs keeps the current step, so a grow can reverse partway through.
        /// </summary>
        public void StartGrow()
        {
            var oldAnimState = animationState;
            var oldAlignment = pictureAlignment;
            animationState = AnimationStates.GROWING;
            animTimer.Start();
            OnGrow(new DynamicPictureBoxEventArgs(oldAnimState, oldAlignment));
        }
        public void StartShrink()
        {
            var oldAnimState = animationState;
            var oldAlignment = pictureAlignment;
            animationState = AnimationStates.SHRINKING;
            animTimer.Start();
            OnShrink(new DynamicPictureBoxEventArgs(oldAnimState, oldAlignment));
        }
        public void StartStop()
        {
            var oldAnimState = animationState;
            var oldAlignment = pictureAlignment;
            animationState = AnimationStates.STOPPED;
            animTimer.Stop();
            OnStop(new DynamicPictureBoxEventArgs(oldAnimState, oldAlignment));
        }

        public event StateChangeDelegate Grow;
        protected void OnGrow(DynamicPictureBoxEventArgs e)
        {
            if (Grow != null)
            {
                Grow(this, e);
            }
        }
        public event StateChangeDelegate Shrink;
        protected void OnShrink(DynamicPictureBoxEventArgs e)
        {
            if (Shrink != null)
            {
                Shrink(this, e);
            }
        }
        public event StateChangeDelegate Stop;
        protected void OnStop(DynamicPictureBoxEventArgs e)
        {
            if (Stop != null)
            {
                Stop(this, e);
            }
        }

        private void TimerEventProcessor(Object source, EventArgs myEventArgs)
        {

            // Step size per tick in percent, truncated to an int. If the interval is small against
            // the duration, it is kept at 1 so the animation still ends.
            var percentage = Math.Max(1, (int)(100 * (AnimationInterval / 1000.0 / TimeToFinishAnimation)));

            // With the defaults, percentage is 12: growing from 0 gives 12, 24, … 96, then 108,
            // which the check below clamps to 100. In the STOPPED state the step does not move.
            if (animationState == AnimationStates.GROWING)
            {
                currentStep += percentage;
            }
            else if (animationState == AnimationStates.SHRINKING)
            {
                currentStep -= percentage;
            }


            // Reaching either end clamps the step, sets STOPPED, stops the timer and raises Stop
            // with the state it was in before. After clamping to 100, the check for 0 below can't
            // also fire.
            if (currentStep >= 100)
            {
                var oldAnimationState = animationState;
                var oldAlignment = pictureAlignment;
                currentStep = 100;

                animationState = AnimationStates.STOPPED;
                animTimer.Stop();
                OnStop(new DynamicPictureBoxEventArgs(oldAnimationState, oldAlignment));
            }


            if (currentStep <= 0)
            {
                var oldAnimationState = animationState;
                var oldAlignment = pictureAlignment;
                currentStep = 0;

                animationState = AnimationStates.STOPPED;
                animTimer.Stop();
                OnStop(new DynamicPictureBoxEventArgs(oldAnimationState, oldAlignment));
            }

            Invalidate();
        }


        /// <summary>
        /// When a subclass sets this, DrawStep ignores both percentages and always draws at 100%.
        /// </summary>
        private bool animationDisabled;
        protected bool AnimationDisabled
        {
            get
            {
                return animationDisabled;
            }
            set
            {
                animationDisabled = value;
            }
        }


        private void DrawStep(int step, Graphics g)
        {

            // Linear blend of the two percentages. With 80 and 100, step 50 gives 80 + 20 × 0.5 =
            // 90.
            var percentage = (float)(PercentageInitial + ((PercentageFinal - PercentageInitial) * (step / 100.0)));
            if (AnimationDisabled)
            {
                percentage = 100.0f;
            }


            if (GetImageToDraw() != null)
            {
                int offsetx = 0;
                int offsety = 0;

                // The alignment value's remainder by 3 picks the column (0 left, 1 centre, 2
                // right), and its quotient by 3 picks the row (0 top, 1 middle, 2 bottom). A value
                // of 5 gives column 2 and row 1. Example: an 80-pixel-wide image at 90% is 72
                // wide, so centring it in Width 100 gives (100 − 72) / 2 = 14.
                if (((int)PictureAlignment % 3) == 1)
                {
                    offsetx = (int)(((int)Width - (GetImageToDraw().Width * (percentage / 100.0f))) / 2);
                }
                else if (((int)PictureAlignment % 3) == 2)
                {
                    offsetx = (int)(((int)Width - (GetImageToDraw().Width * (percentage / 100.0f))));
                }

                if (((int)PictureAlignment / 3) == 1)
                {
                    offsety = (int)(((int)Height - (GetImageToDraw().Height * (percentage / 100.0f))) / 2);
                }
                else if (((int)PictureAlignment / 3) == 2)
                {
                    offsety = (int)(((int)Height - (GetImageToDraw().Height * (percentage / 100.0f))));
                }

                if (!Enabled)
                {
                    // The image is cast to Bitmap, so a disabled control needs a Bitmap image. A
                    // new greyscale bitmap is made on every paint and disposed after drawing.
                    using (var image = DynamicPictureBox.MakeGrayscale((Bitmap)GetImageToDraw()))
                    {
                        g.DrawImage(image, (float)offsetx, (float)offsety,
                                GetImageToDraw().Width * (percentage / 100.0f),
                                GetImageToDraw().Height * (percentage / 100.0f));
                    }

                    return;
                }
                else
                {
                    g.DrawImage(GetImageToDraw(), (float)offsetx, (float)offsety,
                            GetImageToDraw().Width * (percentage / 100.0f),
                            GetImageToDraw().Height * (percentage / 100.0f));
                }

            }
        }

        /// <summary>
        /// Returns a new bitmap the same size as the original. Each output channel becomes 0.3 R +
        /// 0.59 G + 0.11 B of the source pixel, and alpha is kept. The caller owns the result and
        /// must dispose it.
        /// </summary>
        public static Bitmap MakeGrayscale(Bitmap original)
        {
            //create a blank bitmap the same size as original
            Bitmap newBitmap = new Bitmap(original.Width, original.Height);

            //get a graphics object from the new image
            Graphics g = Graphics.FromImage(newBitmap);

            //create the grayscale ColorMatrix
            System.Drawing.Imaging.ColorMatrix colorMatrix = new System.Drawing.Imaging.ColorMatrix(
               new float[][] 
            {
                new float[] {.3f, .3f, .3f, 0, 0},
                new float[] {.59f, .59f, .59f, 0, 0},
                new float[] {.11f, .11f, .11f, 0, 0},
                new float[] {0, 0, 0, 1, 0},
                new float[] {0, 0, 0, 0, 1}
            });

            //create some image attributes
            System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();

            //set the color matrix attribute
            attributes.SetColorMatrix(colorMatrix);

            //draw the original image on the new image
            //using the grayscale color matrix
            g.DrawImage(original, new Rectangle(0, 0, original.Width, original.Height),
               0, 0, original.Width, original.Height, GraphicsUnit.Pixel, attributes);

            //dispose the Graphics object
            g.Dispose();
            return newBitmap;
        }


        /// <summary>
        /// All drawing goes through DrawStep at the current step.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            var g = pe.Graphics;
            DrawStep(CurrentStep, g);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);

            // Clearing and then restoring the text makes the tooltip show again after a click.
            string oldValue = ToolTipText;
            toolTip.SetToolTip(this, ""); // force tooltip to pop-up
            toolTip.SetToolTip(this, oldValue);
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            toolTip.ForeColor = SystemColors.ControlText;
            base.OnMouseEnter(e);
        }
        protected override void OnClick(EventArgs e)
        {
            // Clicks not raised by the mouse always pass through. Mouse clicks pass only for the
            // left button, unless AllowRightClick is set. OnMouseClick applies the same rule.
            var arg = e as MouseEventArgs;
            if (arg == null || arg.Button == MouseButtons.Left || allowRightClick)
            {
                base.OnClick(e);
            }
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left || allowRightClick)
            {
                base.OnMouseClick(e);
            }
        }
    }
}
