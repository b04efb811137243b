using System;
using System.Drawing;
using System.Windows.Forms;
using meldanix.views.custom.utilities;

namespace meldanix.views.custom.controls
{
    /// <summary>
    /// A clickable title with an arrow above a body control. Clicking the title slides the body
    /// open or closed in AnimationStep steps over TimeToFinishAnimation seconds, and every change of
    /// the animation state is announced.
    /// </summary>
    public class CollapsableTitledControl : UserControl
    {
        public enum AnimationStates { SHOWN, GROWING, SHRINKING }

        public class AnimationChangedEventArgs : EventArgs
        {
            public AnimationChangedEventArgs(AnimationStates previousState, AnimationStates currentState)
            {
                PreviousState = previousState;
                CurrentState = currentState;
            }

            public AnimationStates PreviousState { get; private set; }
            public AnimationStates CurrentState { get; private set; }
        }

        public event EventHandler<AnimationChangedEventArgs> AnimationStateChanged;

        private readonly DoubleBufferedTableLayoutPanel layoutPanel = new DoubleBufferedTableLayoutPanel();
        private readonly SmartLabel titleLabel = new SmartLabel();
        private readonly DoubleBufferedPanel bodyPanel = new DoubleBufferedPanel();
        private readonly ToolTip toolTip = new ToolTip();
        private readonly Timer timer = new Timer();
        private Control bodyControl;
        private bool isCollapsed;
        private bool highlight;
        private AnimationStates animationState = AnimationStates.SHOWN;
        private int stepsDone;

        public CollapsableTitledControl()
        {
            AnimationStep = 10;
            TimeToFinishAnimation = 0.25;
            layoutPanel.AutoSize = true;
            layoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            layoutPanel.Dock = DockStyle.Fill;
            layoutPanel.ColumnCount = 1;
            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            titleLabel.AutoSize = true;
            titleLabel.Cursor = Cursors.Hand;
            titleLabel.Padding = new Padding(16, 2, 2, 2);
            titleLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
            titleLabel.Click += delegate { IsCollapsedAnimated(!isCollapsed); };
            titleLabel.Paint += titleLabel_Paint;
            bodyPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            bodyPanel.Margin = new Padding(0);
            layoutPanel.Controls.Add(titleLabel, 0, 0);
            layoutPanel.Controls.Add(bodyPanel, 0, 1);
            Controls.Add(layoutPanel);
            timer.Tick += timer_Tick;
        }

        public string Title
        {
            get { return titleLabel.Text; }
            set { titleLabel.Text = value; }
        }

        public string TitleTip
        {
            get { return toolTip.GetToolTip(titleLabel); }
            set { toolTip.SetToolTip(titleLabel, value); }
        }

        public Control BodyControl
        {
            get { return bodyControl; }
            set
            {
                bodyPanel.Controls.Clear();
                bodyControl = value;
                if (bodyControl != null)
                {
                    bodyControl.Dock = DockStyle.Top;
                    bodyPanel.Controls.Add(bodyControl);
                }
                bodyPanel.Height = isCollapsed ? 0 : BodyHeight;
            }
        }

        /// <summary>
        /// Setting it shows or hides the body at once; a click on the title animates.
        /// </summary>
        public bool IsCollapsed
        {
            get { return isCollapsed; }
            set
            {
                timer.Stop();
                isCollapsed = value;
                bodyPanel.Height = isCollapsed ? 0 : BodyHeight;
                titleLabel.Invalidate();
            }
        }

        /// <summary>
        /// Unread content shows its title in the highlight colour.
        /// </summary>
        public bool Highlight
        {
            get { return highlight; }
            set
            {
                highlight = value;
                titleLabel.ForeColor = highlight ? SystemColors.Highlight : titleLabel.SmartColor;
            }
        }

        /// <summary>
        /// Number of steps the body takes to open or close.
        /// </summary>
        public int AnimationStep { get; set; }

        /// <summary>
        /// Seconds the body takes to open or close.
        /// </summary>
        public double TimeToFinishAnimation { get; set; }

        private int BodyHeight
        {
            get { return bodyControl == null ? 0 : bodyControl.GetPreferredSize(new Size(bodyPanel.Width, 0)).Height; }
        }

        private void IsCollapsedAnimated(bool collapse)
        {
            isCollapsed = collapse;
            stepsDone = 0;
            SetAnimationState(collapse ? AnimationStates.SHRINKING : AnimationStates.GROWING);
            timer.Interval = Math.Max(1, (int)(TimeToFinishAnimation * 1000 / Math.Max(1, AnimationStep)));
            timer.Start();
            titleLabel.Invalidate();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            int steps = Math.Max(1, AnimationStep);
            int height = BodyHeight * ++stepsDone / steps;
            bodyPanel.Height = isCollapsed ? BodyHeight - height : height;
            if (stepsDone >= steps)
            {
                timer.Stop();
                SetAnimationState(AnimationStates.SHOWN);
            }
        }

        private void SetAnimationState(AnimationStates state)
        {
            AnimationStates previous = animationState;
            animationState = state;
            if (AnimationStateChanged != null)
            {
                AnimationStateChanged(this, new AnimationChangedEventArgs(previous, state));
            }
        }

        private void titleLabel_Paint(object sender, PaintEventArgs e)
        {
            int y = titleLabel.Height / 2;
            Point[] arrow = isCollapsed
                ? new[] { new Point(4, y - 5), new Point(10, y), new Point(4, y + 5) }
                : new[] { new Point(2, y - 3), new Point(12, y - 3), new Point(7, y + 3) };
            e.Graphics.FillPolygon(Brushes.Gray, arrow);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timer.Dispose();
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
