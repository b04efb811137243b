/*
 * Shows a borderless, draggable progress dialog through IProgressDialog. While useProgressBar is
 * true it shows a marquee SmartProgressBar in place of the seven icon boxes. Otherwise two timers
 * walk brightness peaks across those icons. After the dialog is shown, fakeitTimer shows the six
 * localized fakeString messages one at a time at random intervals, until a caller sets Caption.
 * Close requests are always cancelled, so the only way out shown here is CloseDialog, which
 * disposes the form.
 */
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using meldanix.views.windows.dialogs.carecenter;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace meldanix.views.windows.dialogs.carecenter
{
    public partial class EnumerationProgressDialog : System.Windows.Forms.Form, IProgressDialog
    {
        private GraphicsUtility.CurveType curveType;
        /// <summary>
        /// These three colors and curveRadius drive doubleBufferedTableLayoutPanel1_Paint: a
        /// horizontal gradient from left to right, with a border drawn along the same shape as the
        /// window region.
        /// </summary>
        private Color LeftBgColor = AppSetting.DLG_PRIVACY_POLICY_BACK_COLOR.ColorValue;
        private Color RightBgColor = Color.FromArgb(255, 58, 58, 58);
        private Color BorderColor = Color.FromArgb(255, 176, 176, 176);
        private int curveRadius = 20;
        /// <summary>
        /// pulseInterval is in milliseconds; the message times are whole seconds, multiplied by
        /// 1000 where the timer interval is picked.
        /// </summary>
        private int pulseInterval = 3400, minMessageTime = 1, maxMessageTime = 3;

        #region VARIABLES

        /// <summary>
        /// Set to the press point in the pressed control's coordinates on a left-button press, and
        /// cleared on left-button release; a null value means no drag is in progress.
        /// </summary>
        private Point? dragOffset = null;
        private int min = 0;
        private int max = 100;

        private int resolution = 10; //how many divisions should be used for brightness transition
        /// <summary>
        /// initWave multiplies width by resolution, so afterwards it is measured in the same units
        /// as steps: 2 * 10 = 20.
        /// </summary>
        private int width = 2; //width of the peak in columns
        private int aniInterval = 30; //interval between two steps of the peak's walk in ms
        private bool useProgressBar = true;
        /// <summary>
        /// Filled only by initWave, so it stays empty while the progress bar is used.
        /// </summary>
        private List<DynamicPictureBox> boxen = new List<DynamicPictureBox>();
        /// <summary>
        /// Positions of the peaks currently walking, one entry per peak, in resolution units; box i
        /// sits at position i * resolution.
        /// </summary>
        private List<int> steps = new List<int>();
        Timer pulseTimer = new Timer();
        Timer aniTimer = new Timer();
        #endregion

        #region VARIABLES

        private Timer fakeitTimer = new System.Windows.Forms.Timer();
        private int fakeIndex;
        private Random fakeRandom = new Random();

        private String[] fakeString =
        {
           MeldanixLocalization.GetString("Enumeration.statusmessage1"),
           MeldanixLocalization.GetString("Enumeration.statusmessage2"),
           MeldanixLocalization.GetString("Enumeration.statusmessage3"),
           MeldanixLocalization.GetString("Enumeration.statusmessage4"),
           MeldanixLocalization.GetString("Enumeration.statusmessage5"),
           MeldanixLocalization.GetString("Enumeration.statusmessage6")
        };
        #endregion

        public EnumerationProgressDialog()
        {
            // Must run first, because every later step touches designer controls or the client
            // size they set up.
            InitializeComponent();
            InitRegion();

            // useProgressBar starts true and nothing here changes it, so the icon and wave
            // branches are skipped and the progress-bar branch runs.
            if (!useProgressBar)
            {
                InitIcons();
            }

            this.applicationIcon.Image = AppSetting.APPLICATION_ICON.ImageValue;
            this.applicationIcon.PercentageInitial = 100;
            this.titleLabel.SmartFont = new SmartFont(SmartFontSize.Header_4, SmartFontStyle.Bold);
            this.progressMessage.SmartFont = new SmartFont();
            this.copyrightLabel.SmartFont = new SmartFont(SmartFontSize.Small_2);
            LocalizeText();

            if (!useProgressBar)
            {
                initWave();
            }

            // Hooks the message timer and reads the message-time settings; this has to happen
            // before IProgressDialog.ShowDialog calls StartFake.
            initFakeit();

            if (useProgressBar)
            {
                // The seven icons sit in row 1, columns 1 to 7, and the progress bar takes that
                // same cell span in their place.
                dynamicPictureBox1.Visible = false;
                dynamicPictureBox2.Visible = false;
                dynamicPictureBox3.Visible = false;
                dynamicPictureBox4.Visible = false;
                dynamicPictureBox5.Visible = false;
                dynamicPictureBox7.Visible = false;
                dynamicPictureBox6.Visible = false;

                SmartProgressBar progressBar = new SmartProgressBar();
                progressBar.Style = ProgressBarStyle.Marquee;
                progressBar.Anchor = AnchorStyles.Right | AnchorStyles.Left;
                progressBar.Margin = new System.Windows.Forms.Padding(6, 35, 6, 0);
                progressBar.Height = 18;

                // The progress bar is added after InitializeComponent, so it needs the drag
                // handlers the designer gives every other control, or presses on it would not move
                // the window.
                progressBar.MouseDown += new MouseEventHandler(drag_MouseDown);
                progressBar.MouseMove += new MouseEventHandler(drag_MouseMove);
                progressBar.MouseUp += new MouseEventHandler(drag_MouseUp);

                this.doubleBufferedTableLayoutPanel1.Controls.Add(progressBar, 1, 1);
                this.doubleBufferedTableLayoutPanel1.SetColumnSpan(progressBar, 7);
            }

            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            // Under a right-to-left language this switches to Yes; otherwise the designer value is
            // left as it is.
            this.RightToLeft = MeldanixLocalization.IsRTLLanguage ? System.Windows.Forms.RightToLeft.Yes : this.RightToLeft;
            this.RightToLeftLayout = MeldanixLocalization.IsRTLLanguage;
        }

        /// <summary>
        /// Shapes the window from the designer client rectangle. The two listed page styles get
        /// square corners, and every other style gets a top-left corner of radius curveRadius.
        /// curveType is kept so the paint handler draws the same outline.
        /// </summary>
        private void InitRegion()
        {
            PageStyle pageStyle = AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>();
            if (pageStyle == PageStyle.system_tools_ots || pageStyle == PageStyle.system_tools_pelvitia)
            {
                curveType = GraphicsUtility.CurveType.None;
                this.Region = new Region(GraphicsUtility.RoundACorner(this.ClientRectangle, curveRadius, curveType));
            }
            else
            {
                curveType = GraphicsUtility.CurveType.TopLeft;
                this.Region = new Region(GraphicsUtility.RoundACorner(this.ClientRectangle, curveRadius, curveType));
            }
        }

        private void InitIcons()
        {
            this.dynamicPictureBox1.Image = ImageManager.GetImage48("widget");
            this.dynamicPictureBox2.Image = ImageManager.GetImage48("widget");
            this.dynamicPictureBox3.Image = ImageManager.GetImage48("widget");
            this.dynamicPictureBox4.Image = ImageManager.GetImage48("widget");
            this.dynamicPictureBox5.Image = ImageManager.GetImage48("widget");
            this.dynamicPictureBox6.Image = ImageManager.GetImage48("widget");
            this.dynamicPictureBox7.Image = ImageManager.GetImage48("widget");

            this.dynamicPictureBox1.PercentageInitial = 60;
            this.dynamicPictureBox2.PercentageInitial = 60;
            this.dynamicPictureBox3.PercentageInitial = 60;
            this.dynamicPictureBox4.PercentageInitial = 60;
            this.dynamicPictureBox5.PercentageInitial = 60;
            this.dynamicPictureBox7.PercentageInitial = 60;
            this.dynamicPictureBox6.PercentageInitial = 60;
        }

        private void LocalizeText()
        {
            this.copyrightLabel.Text = MeldanixLocalization.GetString("Enumeration.copyright");
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!useProgressBar)
            {
                startWave();
            }
        }

        #region Drag progress dialog
        private void drag_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                dragOffset = new Point(e.X, e.Y);
            }
        }

        /// <summary>
        /// Each control reports positions relative to itself, and the press and the moves arrive on
        /// the same control, so the difference is a screen delta. For example, a press at (10,10)
        /// and a move to (15,12) shift the form 5 right and 2 down, which puts the cursor back at
        /// the offset.
        /// </summary>
        private void drag_MouseMove(object sender, MouseEventArgs e)
        {
            if (dragOffset.HasValue)
            {
                this.Left += e.X - dragOffset.Value.X;
                this.Top += e.Y - dragOffset.Value.Y;
            }
        }

        private void drag_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                dragOffset = null;
            }
        }
        #endregion

        #region Progress dialog function
        /// <summary>
        /// Converts width to resolution units, gathers the boxes in column order, dims them all to
        /// min, and wires the two timers without starting them.
        /// </summary>
        private void initWave()
        {
            width = width * resolution;

            boxen.Add(this.dynamicPictureBox1);
            boxen.Add(this.dynamicPictureBox2);
            boxen.Add(this.dynamicPictureBox3);
            boxen.Add(this.dynamicPictureBox4);
            boxen.Add(this.dynamicPictureBox5);
            boxen.Add(this.dynamicPictureBox6);
            boxen.Add(this.dynamicPictureBox7);

            foreach (DynamicPictureBox node in boxen)
            {
                node.CurrentStep = min;
            }

            pulseTimer.Interval = pulseInterval;
            pulseTimer.Tick += new EventHandler(pulseTimer_Tick);

            aniTimer.Interval = aniInterval;
            aniTimer.Tick += new EventHandler(aniTimer_Tick);
        }

        private void startWave()
        {
            // Fires one pulse immediately, so the first peak starts without waiting the full 3400
            // ms.
            pulseTimer_Tick(pulseTimer, EventArgs.Empty);
            pulseTimer.Start();
        }

        private void stopWave()
        {
            pulseTimer.Stop();
        }


        private void pulseTimer_Tick(object sender, EventArgs e)
        {
            // A new peak starts at -width, the first position where box 0 is still dark. Starting
            // aniTimer again while it runs has no effect.
            steps.Add(-width);
            aniTimer.Start();
        }

        /// <summary>
        /// Each tick gives every box the brightest value any peak assigns it, then moves every peak
        /// one unit right. A peak walks from -20 to 160, which is 180 ticks, or 5.4 s at 30 ms.
        /// That is longer than the 3.4 s pulse, so two peaks can be in flight at once, which is why
        /// the maximum is taken. The timer stops itself once no peaks remain.
        /// </summary>
        private void aniTimer_Tick(object sender, EventArgs e)
        {
            if (steps.Count == 0)
            {
                aniTimer.Stop();
                return;
            }

            //move peaks
            for (int i = 0; i < boxen.Count; i++)
            {
                int maxInt = intensity(i * resolution, steps[0]);
                for (int s = 1; s < steps.Count; s++)
                {
                    maxInt = Math.Max(maxInt, intensity(i * resolution, steps[s]));
                }
                boxen[i].CurrentStep = maxInt;
            }

            //check if a peak is out of range
            for (int s = 0; s < steps.Count; s++)
            {
                steps[s]++;
                // The limit is boxen.Count * width + width = 7 * 20 + 20 = 160. Decrementing s
                // after RemoveAt keeps the loop from skipping the entry that slides into the freed
                // index.
                if (steps[s] >= boxen.Count * width + width)
                {
                    steps.RemoveAt(s);
                    s--;
                }
            }
        }

        /// <summary>
        /// Triangular falloff: min when the node is width or more away from the peak, otherwise a
        /// linear rise toward max, using integer division. With width 20, node 10 and peak 5, the
        /// distance is 5, so 100 * 15 / 20 = 75.
        /// </summary>
        private int intensity(int mynode, int active)
        {
            if (mynode + width <= active || mynode - width >= active)
            {
                return min;
            }

            return ((max - min) * (width - Math.Abs(active - mynode))) / width +
                   min;
        }
        #endregion

        #region Start Progress Dialog

        private void doubleBufferedTableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {
            // Shrinking by one pixel keeps the right and bottom strokes of the pen inside the
            // visible area.
            Rectangle borderRect = ClientRectangle;
            borderRect.Width -= 1;
            borderRect.Height -= 1;
            GraphicsPath path = GraphicsUtility.RoundACorner(borderRect, curveRadius, curveType);
            e.Graphics.FillPath(new LinearGradientBrush(borderRect, LeftBgColor,
               RightBgColor, 0F), path);
            e.Graphics.DrawPath(new Pen(BorderColor), path);
            // Clipping to the 20x20 top-left square redraws only the rounded corner, with a
            // 2-pixel pen.
            e.Graphics.SetClip(new Rectangle(0, 0, 20, 20));
            e.Graphics.DrawPath(new Pen(BorderColor, 2), path);
        }

        public string Title
        {
            get
            {
                return this.Text;
            }
            set
            {
                // Sets both the window caption and the visible title label.
                this.Text = this.titleLabel.Text = value;
            }
        }
        
        public string Caption
        {
            get
            {
                return this.progressMessage.Text;
            }
            set
            {
                // Stops the rotating messages first, so the next tick cannot overwrite a caption
                // set by the caller; Refresh repaints at once instead of waiting for a later paint
                // message.
                EndFake();
                this.progressMessage.Text = value;
                this.Refresh();
            }
        }
        bool hidden = false;
        public bool Hidden
        {
            get
            {
                return hidden;
            }
            set
            {
                // Acts only on a change. Hiding minimizes the window and removes it from the
                // taskbar, and showing restores both.
                if (hidden != value)
                {
                    hidden = value;
                    if (hidden)
                    {
                        this.WindowState = FormWindowState.Minimized;
                        this.ShowInTaskbar = false;
                    }
                    else
                    {
                        this.WindowState = FormWindowState.Normal;
                        this.ShowInTaskbar = true;
                    }
                }
            }
        }
        #endregion

        #region INTERFACE IMPLEMENTATION
        void IProgressDialog.ShowDialog() 
        {
            // The timer must start before the modal ShowDialog, because that call does not return
            // until the form goes away.
            StartFake();
            this.ShowDialog();
        }

        public void CloseDialog() 
        {
            // Dispose is used instead of Close because OnClosing cancels every close.
            this.Dispose(); 
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Every close request is refused, including the system close shortcut, so the dialog
            // goes away only through CloseDialog.
            e.Cancel = true;
        }
        #endregion

        #region Initialize all the application event
        private void initFakeit()
        {
            fakeitTimer.Tick += new EventHandler(fakeitTimer_Tick);

            // A setting replaces the default only when its string form exists.
            if (AppSetting.PROGRESSDIALOG_MIN_MESSAGETIME.StringValue != null)
            {
                this.minMessageTime = AppSetting.PROGRESSDIALOG_MIN_MESSAGETIME.IntValue;
            }
            if (AppSetting.PROGRESSDIALOG_MAX_MESSAGETIME.StringValue != null)
            {
                this.maxMessageTime = AppSetting.PROGRESSDIALOG_MAX_MESSAGETIME.IntValue;
            }

            // An inverted range resets both bounds together. For example, min 5 and max 2 become 1
            // and 3.
            if (minMessageTime > maxMessageTime)
            {
                this.minMessageTime = 1;
                this.maxMessageTime = 3;
            }
        }

        private void StartFake()
        {
            fakeIndex = 0;
            // The upper bound of Random.Next is exclusive, so with 1 and 3 seconds the interval
            // falls between 1000 and 2999 ms; equal bounds give exactly that value.
            fakeitTimer.Interval = fakeRandom.Next(minMessageTime * 1000, maxMessageTime * 1000);
            fakeitTimer.Start();
        }

        private void EndFake()
        {
            fakeitTimer.Stop();
        }

        private void fakeitTimer_Tick(object sender, EventArgs e)
        {
            // Each message gets a newly drawn interval before the next tick.
            fakeitTimer.Interval = fakeRandom.Next(minMessageTime * 1000, maxMessageTime * 1000);
            progressMessage.Text = fakeString[fakeIndex++];
            this.Refresh();

            // After the sixth message the timer stops, and the last message stays on screen until
            // Caption is set.
            if (fakeIndex == fakeString.Length)
            {
                fakeitTimer.Stop();
            }
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here. The timers, and any brushes or pens
            // created while painting, are not disposed in this method.
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private meldanix.views.custom.controls.SmartLabel progressMessage;
        private meldanix.views.custom.controls.DynamicPictureBox dynamicPictureBox1;
        private meldanix.views.custom.controls.DynamicPictureBox dynamicPictureBox2;
        private meldanix.views.custom.controls.DynamicPictureBox dynamicPictureBox3;
        private meldanix.views.custom.controls.DynamicPictureBox dynamicPictureBox4;
        private meldanix.views.custom.controls.DynamicPictureBox dynamicPictureBox5;
        private meldanix.views.custom.controls.DynamicPictureBox dynamicPictureBox6;
        private meldanix.views.custom.controls.DynamicPictureBox applicationIcon;
        private meldanix.views.custom.controls.SmartLabel titleLabel;
        private meldanix.views.custom.controls.SmartLabel copyrightLabel;
        private meldanix.views.custom.controls.DynamicPictureBox dynamicPictureBox7;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnumerationProgressDialog));
            this.doubleBufferedTableLayoutPanel1 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.dynamicPictureBox1 = new meldanix.views.custom.controls.DynamicPictureBox();
            this.dynamicPictureBox2 = new meldanix.views.custom.controls.DynamicPictureBox();
            this.dynamicPictureBox3 = new meldanix.views.custom.controls.DynamicPictureBox();
            this.dynamicPictureBox4 = new meldanix.views.custom.controls.DynamicPictureBox();
            this.dynamicPictureBox5 = new meldanix.views.custom.controls.DynamicPictureBox();
            this.progressMessage = new meldanix.views.custom.controls.SmartLabel();
            this.dynamicPictureBox6 = new meldanix.views.custom.controls.DynamicPictureBox();
            this.applicationIcon = new meldanix.views.custom.controls.DynamicPictureBox();
            this.titleLabel = new meldanix.views.custom.controls.SmartLabel();
            this.copyrightLabel = new meldanix.views.custom.controls.SmartLabel();
            this.dynamicPictureBox7 = new meldanix.views.custom.controls.DynamicPictureBox();
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 8;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.dynamicPictureBox1, 1, 1);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.dynamicPictureBox2, 2, 1);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.dynamicPictureBox3, 3, 1);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.dynamicPictureBox4, 4, 1);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.dynamicPictureBox5, 5, 1);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.progressMessage, 1, 2);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.dynamicPictureBox6, 6, 1);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.applicationIcon, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.titleLabel, 1, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.copyrightLabel, 1, 3);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.dynamicPictureBox7, 7, 1);
            this.doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.Padding = new System.Windows.Forms.Padding(20);
            this.doubleBufferedTableLayoutPanel1.RowCount = 4;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(565, 230);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 0;
            this.doubleBufferedTableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.doubleBufferedTableLayoutPanel1_Paint);
            this.doubleBufferedTableLayoutPanel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.drag_MouseMove);
            this.doubleBufferedTableLayoutPanel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.drag_MouseDown);
            this.doubleBufferedTableLayoutPanel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.drag_MouseUp);
            // 
            // dynamicPictureBox1
            // 
            this.dynamicPictureBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.dynamicPictureBox1.AnimationInterval = 25;
            this.dynamicPictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.dynamicPictureBox1.CurrentStep = 0;
            this.dynamicPictureBox1.Image = null;
            this.dynamicPictureBox1.Location = new System.Drawing.Point(107, 61);
            this.dynamicPictureBox1.Margin = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.dynamicPictureBox1.Name = "dynamicPictureBox1";
            this.dynamicPictureBox1.PercentageFinal = 100D;
            this.dynamicPictureBox1.PercentageInitial = 80D;
            this.dynamicPictureBox1.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.BOTTOM_CENTER;
            this.dynamicPictureBox1.Size = new System.Drawing.Size(48, 48);
            this.dynamicPictureBox1.TabIndex = 0;
            this.dynamicPictureBox1.Text = "dynamicPictureBox1";
            this.dynamicPictureBox1.TimeToFinishAnimation = 0.2D;
            this.dynamicPictureBox1.ToolTipText = "";
            this.dynamicPictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.drag_MouseMove);
            this.dynamicPictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.drag_MouseDown);
            this.dynamicPictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.drag_MouseUp);
            // 
            // dynamicPictureBox2
            // 
            this.dynamicPictureBox2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.dynamicPictureBox2.AnimationInterval = 25;
            this.dynamicPictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.dynamicPictureBox2.CurrentStep = 0;
            this.dynamicPictureBox2.Image = null;
            this.dynamicPictureBox2.Location = new System.Drawing.Point(170, 61);
            this.dynamicPictureBox2.Margin = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.dynamicPictureBox2.Name = "dynamicPictureBox2";
            this.dynamicPictureBox2.PercentageFinal = 100D;
            this.dynamicPictureBox2.PercentageInitial = 80D;
            this.dynamicPictureBox2.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.BOTTOM_CENTER;
            this.dynamicPictureBox2.Size = new System.Drawing.Size(48, 48);
            this.dynamicPictureBox2.TabIndex = 0;
            this.dynamicPictureBox2.Text = "dynamicPictureBox1";
            this.dynamicPictureBox2.TimeToFinishAnimation = 0.2D;
            this.dynamicPictureBox2.ToolTipText = "";
            this.dynamicPictureBox2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.drag_MouseMove);
            this.dynamicPictureBox2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.drag_MouseDown);
            this.dynamicPictureBox2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.drag_MouseUp);
            // 
            // dynamicPictureBox3
            // 
            this.dynamicPictureBox3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.dynamicPictureBox3.AnimationInterval = 25;
            this.dynamicPictureBox3.BackColor = System.Drawing.Color.Transparent;
            this.dynamicPictureBox3.CurrentStep = 0;
            this.dynamicPictureBox3.Image = null;
            this.dynamicPictureBox3.Location = new System.Drawing.Point(233, 61);
            this.dynamicPictureBox3.Margin = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.dynamicPictureBox3.Name = "dynamicPictureBox3";
            this.dynamicPictureBox3.PercentageFinal = 100D;
            this.dynamicPictureBox3.PercentageInitial = 80D;
            this.dynamicPictureBox3.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.BOTTOM_CENTER;
            this.dynamicPictureBox3.Size = new System.Drawing.Size(48, 48);
            this.dynamicPictureBox3.TabIndex = 0;
            this.dynamicPictureBox3.Text = "dynamicPictureBox1";
            this.dynamicPictureBox3.TimeToFinishAnimation = 0.2D;
            this.dynamicPictureBox3.ToolTipText = "";
            this.dynamicPictureBox3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.drag_MouseMove);
            this.dynamicPictureBox3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.drag_MouseDown);
            this.dynamicPictureBox3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.drag_MouseUp);
            // 
            // dynamicPictureBox4
            // 
            this.dynamicPictureBox4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.dynamicPictureBox4.AnimationInterval = 25;
            this.dynamicPictureBox4.BackColor = System.Drawing.Color.Transparent;
            this.dynamicPictureBox4.CurrentStep = 0;
            this.dynamicPictureBox4.Image = null;
            this.dynamicPictureBox4.Location = new System.Drawing.Point(296, 61);
            this.dynamicPictureBox4.Margin = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.dynamicPictureBox4.Name = "dynamicPictureBox4";
            this.dynamicPictureBox4.PercentageFinal = 100D;
            this.dynamicPictureBox4.PercentageInitial = 80D;
            this.dynamicPictureBox4.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.BOTTOM_CENTER;
            this.dynamicPictureBox4.Size = new System.Drawing.Size(48, 48);
            this.dynamicPictureBox4.TabIndex = 0;
            this.dynamicPictureBox4.Text = "dynamicPictureBox1";
            this.dynamicPictureBox4.TimeToFinishAnimation = 0.2D;
            this.dynamicPictureBox4.ToolTipText = "";
            this.dynamicPictureBox4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.drag_MouseMove);
            this.dynamicPictureBox4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.drag_MouseDown);
            this.dynamicPictureBox4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.drag_MouseUp);
            // 
            // dynamicPictureBox5
            // 
            this.dynamicPictureBox5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.dynamicPictureBox5.AnimationInterval = 25;
            this.dynamicPictureBox5.BackColor = System.Drawing.Color.Transparent;
            this.dynamicPictureBox5.CurrentStep = 0;
            this.dynamicPictureBox5.Image = null;
            this.dynamicPictureBox5.Location = new System.Drawing.Point(359, 61);
            this.dynamicPictureBox5.Margin = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.dynamicPictureBox5.Name = "dynamicPictureBox5";
            this.dynamicPictureBox5.PercentageFinal = 100D;
            this.dynamicPictureBox5.PercentageInitial = 80D;
            this.dynamicPictureBox5.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.BOTTOM_CENTER;
            this.dynamicPictureBox5.Size = new System.Drawing.Size(48, 48);
            this.dynamicPictureBox5.TabIndex = 0;
            this.dynamicPictureBox5.Text = "dynamicPictureBox1";
            this.dynamicPictureBox5.TimeToFinishAnimation = 0.2D;
            this.dynamicPictureBox5.ToolTipText = "";
            this.dynamicPictureBox5.MouseMove += new System.Windows.Forms.MouseEventHandler(this.drag_MouseMove);
            this.dynamicPictureBox5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.drag_MouseDown);
            this.dynamicPictureBox5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.drag_MouseUp);
            // 
            // progressMessage
            // 
            this.progressMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.progressMessage.ApplyDialogStyle = true;
            this.progressMessage.AutoSizeVertical = true;
            this.progressMessage.BackColor = System.Drawing.Color.Transparent;
            this.doubleBufferedTableLayoutPanel1.SetColumnSpan(this.progressMessage, 7);
            this.progressMessage.SmartColor = System.Drawing.Color.White;
            this.progressMessage.Location = new System.Drawing.Point(103, 117);
            this.progressMessage.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.progressMessage.Name = "progressMessage";
            this.progressMessage.Size = new System.Drawing.Size(439, 13);
            this.progressMessage.TabIndex = 1;
            this.progressMessage.Text = "progressMessage";
            this.progressMessage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.drag_MouseMove);
            this.progressMessage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.drag_MouseDown);
            this.progressMessage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.drag_MouseUp);
            // 
            // dynamicPictureBox6
            // 
            this.dynamicPictureBox6.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.dynamicPictureBox6.AnimationInterval = 25;
            this.dynamicPictureBox6.BackColor = System.Drawing.Color.Transparent;
            this.dynamicPictureBox6.CurrentStep = 0;
            this.dynamicPictureBox6.Image = null;
            this.dynamicPictureBox6.Location = new System.Drawing.Point(422, 61);
            this.dynamicPictureBox6.Margin = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.dynamicPictureBox6.Name = "dynamicPictureBox6";
            this.dynamicPictureBox6.PercentageFinal = 100D;
            this.dynamicPictureBox6.PercentageInitial = 80D;
            this.dynamicPictureBox6.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.BOTTOM_CENTER;
            this.dynamicPictureBox6.Size = new System.Drawing.Size(48, 48);
            this.dynamicPictureBox6.TabIndex = 0;
            this.dynamicPictureBox6.Text = "dynamicPictureBox1";
            this.dynamicPictureBox6.TimeToFinishAnimation = 0.2D;
            this.dynamicPictureBox6.ToolTipText = "";
            this.dynamicPictureBox6.MouseMove += new System.Windows.Forms.MouseEventHandler(this.drag_MouseMove);
            this.dynamicPictureBox6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.drag_MouseDown);
            this.dynamicPictureBox6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.drag_MouseUp);
            // 
            // applicationIcon
            // 
            this.applicationIcon.AnimationInterval = 25;
            this.applicationIcon.BackColor = System.Drawing.Color.Transparent;
            this.applicationIcon.CurrentStep = 0;
            this.applicationIcon.Image = null;
            this.applicationIcon.Location = new System.Drawing.Point(23, 23);
            this.applicationIcon.Margin = new System.Windows.Forms.Padding(3, 3, 13, 3);
            this.applicationIcon.Name = "applicationIcon";
            this.applicationIcon.PercentageFinal = 100D;
            this.applicationIcon.PercentageInitial = 80D;
            this.applicationIcon.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.TOP_RIGHT;
            this.doubleBufferedTableLayoutPanel1.SetRowSpan(this.applicationIcon, 4);
            this.applicationIcon.Size = new System.Drawing.Size(64, 64);
            this.applicationIcon.TabIndex = 2;
            this.applicationIcon.Text = "dynamicPictureBox7";
            this.applicationIcon.TimeToFinishAnimation = 0.2D;
            this.applicationIcon.ToolTipText = "";
            this.applicationIcon.MouseMove += new System.Windows.Forms.MouseEventHandler(this.drag_MouseMove);
            this.applicationIcon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.drag_MouseDown);
            this.applicationIcon.MouseUp += new System.Windows.Forms.MouseEventHandler(this.drag_MouseUp);
            // 
            // titleLabel
            // 
            this.titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.titleLabel.ApplyDialogStyle = true;
            this.titleLabel.AutoSizeVertical = true;
            this.titleLabel.BackColor = System.Drawing.Color.Transparent;
            this.doubleBufferedTableLayoutPanel1.SetColumnSpan(this.titleLabel, 7);
            this.titleLabel.SmartColor = System.Drawing.Color.White;
            this.titleLabel.Location = new System.Drawing.Point(103, 20);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(439, 13);
            this.titleLabel.TabIndex = 3;
            this.titleLabel.Text = "titleLabel";
            this.titleLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.drag_MouseMove);
            this.titleLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.drag_MouseDown);
            this.titleLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.drag_MouseUp);
            // 
            // copyrightLabel
            // 
            this.copyrightLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.copyrightLabel.ApplyDialogStyle = true;
            this.copyrightLabel.AutoSizeVertical = true;
            this.copyrightLabel.BackColor = System.Drawing.Color.Transparent;
            this.doubleBufferedTableLayoutPanel1.SetColumnSpan(this.copyrightLabel, 7);
            this.copyrightLabel.SmartColor = System.Drawing.Color.White;
            this.copyrightLabel.Location = new System.Drawing.Point(103, 197);
            this.copyrightLabel.Name = "copyrightLabel";
            this.copyrightLabel.Size = new System.Drawing.Size(439, 13);
            this.copyrightLabel.TabIndex = 4;
            this.copyrightLabel.Text = "copyrightLabel";
            this.copyrightLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.drag_MouseMove);
            this.copyrightLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.drag_MouseDown);
            this.copyrightLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.drag_MouseUp);
            // 
            // dynamicPictureBox7
            // 
            this.dynamicPictureBox7.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.dynamicPictureBox7.AnimationInterval = 25;
            this.dynamicPictureBox7.BackColor = System.Drawing.Color.Transparent;
            this.dynamicPictureBox7.CurrentStep = 0;
            this.dynamicPictureBox7.Image = null;
            this.dynamicPictureBox7.Location = new System.Drawing.Point(487, 61);
            this.dynamicPictureBox7.Margin = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.dynamicPictureBox7.Name = "dynamicPictureBox7";
            this.dynamicPictureBox7.PercentageFinal = 100D;
            this.dynamicPictureBox7.PercentageInitial = 80D;
            this.dynamicPictureBox7.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.BOTTOM_CENTER;
            this.dynamicPictureBox7.Size = new System.Drawing.Size(48, 48);
            this.dynamicPictureBox7.TabIndex = 0;
            this.dynamicPictureBox7.Text = "dynamicPictureBox1";
            this.dynamicPictureBox7.TimeToFinishAnimation = 0.2D;
            this.dynamicPictureBox7.ToolTipText = "";
            this.dynamicPictureBox7.MouseMove += new System.Windows.Forms.MouseEventHandler(this.drag_MouseMove);
            this.dynamicPictureBox7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.drag_MouseDown);
            this.dynamicPictureBox7.MouseUp += new System.Windows.Forms.MouseEventHandler(this.drag_MouseUp);
            // 
            // EnumerationProgressDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(565, 250);
            this.ControlBox = false;
            this.Controls.Add(this.doubleBufferedTableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "EnumerationProgressDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "privacy notice";
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
