/*
 * Shows the progress of one running script in the main window and opens a grid of separate
 * windows, one per test run spec, plus one overall progress window. The constructor registers a
 * script observer, starts a 100 ms UI timer that shows the stopwatch time, fills in the progress,
 * and then opens the pop-ups. State-change events can come from any thread and are marshalled to
 * the UI thread before they touch controls. A finish event locks the cancel button and freezes the
 * clock. OnScriptFinishedRunning disposes every pop-up in the forms list and then runs the action
 * that shows the results page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using meldanix.controllers.actions.pagenav;
using meldanix.controllers.actions.testing;
using meldanix.controllers;
using meldanix.helpers.Utilities;
using log4net;
using meldanix.models.engine;
using asapi;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using meldanix.models.script;
using meldanix.models.scriptlet.external;
using meldanix.helpers.externalinterfaces;
using meldanix.interfaces;
using ScriptEventType = meldanix.interfaces.ScriptEventType;

namespace meldanix.views.pages.testing.scriptrunning.windowed
{
    public class WindowedScriptRunningPage : UserControl, IRunScriptActionObserver
    {
        /// <summary>
        /// The left margin is half the primary working-area width, so the test run grid fills the
        /// right half of the screen. For example, a width of 1920 gives a left margin of 960.
        /// </summary>
        private Padding windowMarginDontUseThisVariable = new Padding(Screen.PrimaryScreen.WorkingArea.Size.Width /2,0,0,0);
        private Padding windowPaddingDontUseThisVariable = new Padding(4);
        /// <summary>
        /// Every pop-up created here is recorded so that clearForms can dispose them together.
        /// </summary>
        List<Form> forms = new List<Form>();
        private static ILog __log;
        private static ILog LOG
        {
            get
            {
                // The logger is created lazily on first access and then reused.
                if (__log == null)
                {
                    __log = LogManager.GetLogger(typeof (ScriptRunningPage));
                }
                return __log;
            }
        }
        private UtilOneTimeFocus uOneTimeFocus = new UtilOneTimeFocus();
        private UIScriptContainer uiScriptContainer;
        private Script script;
        private ScriptObserverWrapper scriptObserverWrapper;
        /// <summary>
        /// The stopwatch starts when the field is initialised, so the elapsed time counts from page
        /// construction.
        /// </summary>
        Stopwatch sw = Stopwatch.StartNew();
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so t_Tick can set the label without
        /// marshalling.
        /// </summary>
        private System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();

        private IContainer components;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private SmartButton cancelButton;
        private SmartLabel progressLabel;
        private SmartProgressBar progressBar;
        private SmartLabel elapsedTitleLabel;
        private SmartLabel elapsedTimeLabel;
        private DynamicPictureBox scriptIcon;
        private SmartLabel scriptNameLabel;

        public WindowedScriptRunningPage(UIScriptContainer uiScriptContainer)
        {
            InitializeComponent();
            this.uiScriptContainer = uiScriptContainer;
            this.script = uiScriptContainer.Script;
            this.scriptObserverWrapper = new ScriptObserverWrapper();
            this.scriptObserverWrapper.OnScriptStateChange +=
                (new ScriptObserverEventHandlerDelegate(ScriptStateChange));
            script.registerScriptObserver(this.scriptObserverWrapper);

            // The icon is shown at full size from the start.
            scriptIcon.PercentageInitial = 100;
            scriptNameLabel.SmartFont = new SmartFont(SmartFontSize.Header_2);
            elapsedTimeLabel.SmartFont = new SmartFont(SmartFontSize.Header_4);
            elapsedTitleLabel.SmartFont = new SmartFont(SmartFontSize.Header_4);
            progressLabel.SmartFont = new SmartFont(SmartFontSize.Header_4, SmartFontStyle.Bold);
            scriptIcon.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage64("run_script");
            scriptNameLabel.Text = script.description();
            elapsedTitleLabel.Text = MeldanixLocalization.GetString("TestRunningPage.elapsedTime") + ": ";
            cancelButton.Text = MeldanixLocalization.GetString("cancel");
            t.Interval = 100;
            t.Tick += new EventHandler(t_Tick);
            t.Start();
            // Shows the current percentage before any script event arrives.
            ThreadSafeUpdatePercentage(null);
            CreatePopUpWindows();
        }

        void t_Tick(object sender, EventArgs e)
        {
            // TimeSpan.Hours runs from 0 to 23, so days are not shown. For example, 1 h 5 min 7 s
            // is shown as "01:05:07".
            elapsedTimeLabel.Text =
                sw.Elapsed.Hours.ToString("00") + 
                ":" + 
                sw.Elapsed.Minutes.ToString("00") +
                ":" +
                sw.Elapsed.Seconds.ToString("00");
        }

        private void ScriptStateChange(object source, IScriptStateChangeEvent args)
        {

            // Observer callbacks can arrive off the UI thread, so each branch marshals before it
            // touches controls.
            if (args.Type == ScriptEventType.SCRIPT_EVENT)
            {
                ThreadSafeUpdatePercentage(null);
            }
            else if (args.Type == ScriptEventType.SCRIPT_FINISHED)
            {
                Action<int> threadSafeActions = (a) =>
                                                    {
                                                        cancelButton.Enabled = false;
                                                        t.Stop();
                                                        sw.Stop();
                                                    };
                // Invoke blocks until the UI thread has run the lambda. The 0 only satisfies the
                // Action<int> signature.
                this.Invoke(threadSafeActions, 0);
            }
        }

        private void ThreadSafeUpdatePercentage(object[] args)
        {
            if (this.InvokeRequired)
            {
                // The null args are wrapped in a one-element array so the delegate gets one null
                // argument rather than a null argument list. Invoke makes the caller wait until
                // the display has been updated.
                this.Invoke(new AsyncInvokeDelegate(ThreadSafeUpdatePercentage), new object[] { args });
                return;
            }

            MainController.Instance.AssertIsMainUIThread();
            // The label shows the raw value, while the bar needs an int.
            progressLabel.Text = string.Format("{0}%", script.percentComplete(true));
            progressBar.Value = Convert.ToInt32(script.percentComplete(true));
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // The button is disabled before the abort is queued, so repeated clicks cannot queue
            // more aborts.
            cancelButton.Enabled = false;
            MainController.Instance.ActionManager.Execute(new AbortScriptAction(script));
        }

        public int NumberOfWindows {
            get
            {
                // The spec count is cast to int. The grid opens windows for at most 12 of these
                // specs.
                return ((int)script.testRunSpecCount());
            }
        }

        public Padding WindowMargin
        {
            get
            {
                return windowMarginDontUseThisVariable;
            }
        }


        public Padding WindowPadding
        {
            get
            {
                return windowPaddingDontUseThisVariable;
            }
        }

        /// <summary>
        /// The working area excludes the taskbar, so the grid stays clear of it.
        /// </summary>
        public Size WorkableScreenSize
        {
            get
            {
                return Screen.PrimaryScreen.WorkingArea.Size;
            }
        }

        void CreatePopUpWindows()
        {
            // A 3 by 4 grid holds up to 12 windows. Both loops stop once trsIdx reaches the spec
            // count, so specs beyond 12 get no window.
            const int columns = 3;
            const int rows = 4;

            int left = WindowMargin.Left + WindowPadding.Left;
            int top = WindowMargin.Top + WindowPadding.Top;
            // Worked example: a 1920x1040 working area with a 960 left margin and padding 4 gives
            // width (1920-960-0-4)/3 = 318 and height (1040-0-0-4)/4 = 259.
            int width = (WorkableScreenSize.Width - WindowMargin.Left - WindowMargin.Right - WindowPadding.Left) / columns;
            int height = (WorkableScreenSize.Height - WindowMargin.Top - WindowMargin.Bottom - WindowPadding.Top) / rows;
            uint trsIdx = 0;
            for (int rowIndex = 0; rowIndex < rows && trsIdx < script.testRunSpecCount(); rowIndex++)
            {
                // Each row starts again at the left edge of the grid.
                left = WindowMargin.Left + WindowPadding.Left;
                for (int columnIndex = 0; columnIndex < columns && trsIdx < script.testRunSpecCount(); columnIndex++)
                {
                    // The padding is added again to the position and removed on both sides of the
                    // size. The first window is therefore at (968, 8) with size 310x251, and
                    // neighbours are 8 pixels apart.
                    addForm(trsIdx++, new Rectangle(left + WindowPadding.Left, top + WindowPadding.Top, width - WindowPadding.Horizontal, height - WindowPadding.Vertical));
                    left += width;
                }
                top += height;
            }

            // The overall progress window goes in the lower-left quadrant. On 1920x1080 bounds
            // with a 1040-pixel working height, the rectangle is (4, 544, 952, 540-40-8 = 492);
            // the taskbar height is subtracted so the window stays above it.
            var form = new TestRunProgressWindow(script);
            form.StartPosition = FormStartPosition.Manual;
            form.Text = MeldanixLocalization.GetString("TestRunning.testProgress");
            form.Bounds = new System.Drawing.Rectangle(WindowPadding.Left,
                System.Windows.Forms.Screen.PrimaryScreen.Bounds.Size.Height / 2 + WindowPadding.Top ,
  
                System.Windows.Forms.Screen.PrimaryScreen.Bounds.Size.Width / 2 - (WindowPadding.Left+WindowPadding.Right), System.Windows.Forms.Screen.PrimaryScreen.Bounds.Size.Height / 2
                                                                                                      - (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Size.Height -
                                                                                                         System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size.Height)
                                                                                                      - (WindowPadding.Top + WindowPadding.Bottom));
            forms.Add(form);
            form.Show();
        }

		private void clearForms()
        {
			// Disposes each pop-up, then empties the list so nothing is disposed twice.
			foreach (Form f in forms)
	        {
			   f.Dispose(); 
	        }
			forms.Clear();
        }

        private void addForm(uint trsIdx, Rectangle bounds)
        {
            // The window title is 1-based, so index 0 is shown as number 1.
            var form = new TestRunWindow(script.testRunSpecAtIndex(trsIdx));
            form.StartPosition = FormStartPosition.Manual;
            form.Text = MeldanixLocalization.GetString("TestRunning.testRunNumber", new Dictionary<string, string>() {{"number", ((uint)(trsIdx + 1)) + "" }});
            form.Bounds = bounds;
            forms.Add(form);
            form.Show();
        }

        /// <summary>
        /// Observer callback that can be raised from another thread.
        /// </summary>
        public void OnScriptFinishedRunning()
        {
			ThreadSafeShowScriptResultPage(null);
        }

        private void ThreadSafeShowScriptResultPage(object[] args)
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the work without waiting, so the script's thread is not
                // blocked during navigation.
                this.BeginInvoke(new AsyncInvokeDelegate(ThreadSafeShowScriptResultPage), new object[] { args });
                return;
            }

            MainController.Instance.AssertIsMainUIThread();
            // The pop-ups are closed before the page changes, so they do not stay open over the
            // results page.
            clearForms();
            MainController.Instance.ActionManager.Execute(new ShowScriptResultsPage(uiScriptContainer));
        }

        /// <summary>
        /// Only the designer container is released here; the pop-up windows are released by
        /// clearForms.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 2-column, 4-row table. The first and last rows each take 50 percent, which
        /// centres the name, time, progress and cancel rows vertically.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.doubleBufferedTableLayoutPanel1 = new DoubleBufferedTableLayoutPanel(this.components);
            this.cancelButton = new SmartButton();
            this.progressLabel = new SmartLabel();
            this.progressBar = new SmartProgressBar();
            this.elapsedTitleLabel = new SmartLabel();
            this.elapsedTimeLabel = new SmartLabel();
            this.scriptIcon = new DynamicPictureBox();
            this.scriptNameLabel = new SmartLabel();
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 2;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.cancelButton, 1, 3);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.progressLabel, 0, 2);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.progressBar, 1, 2);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.elapsedTitleLabel, 0, 1);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.elapsedTimeLabel, 1, 1);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.scriptIcon, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.scriptNameLabel, 1, 0);
            this.doubleBufferedTableLayoutPanel1.Dock = DockStyle.Fill;
            this.doubleBufferedTableLayoutPanel1.Location = new Point(0, 0);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 4;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.doubleBufferedTableLayoutPanel1.Size = new Size(219, 159);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 3;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Right;
            this.cancelButton.ApplyDialogStyle = true;
            this.cancelButton.AutoSize = true;
            this.cancelButton.Location = new Point(116, 120);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Padding = new Padding(10, 3, 10, 3);
            this.cancelButton.Size = new Size(100, 29);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "cancelButton";
            this.cancelButton.ToolTipText = "";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // progressLabel
            // 
            this.progressLabel.Anchor = AnchorStyles.Left;
            this.progressLabel.ApplyDialogStyle = true;
            this.progressLabel.AutoSize = true;
            this.progressLabel.Location = new Point(3, 82);
            this.progressLabel.Margin = new Padding(3, 3, 3, 10);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new Size(73, 13);
            this.progressLabel.TabIndex = 2;
            this.progressLabel.Text = "progressLabel";
            // 
            // progressBar
            // 
            this.progressBar.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar.Location = new Point(99, 76);
            this.progressBar.Margin = new Padding(3, 3, 3, 10);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(117, 25);
            this.progressBar.TabIndex = 3;
            // 
            // elapsedTitleLabel
            // 
            this.elapsedTitleLabel.Anchor = AnchorStyles.Left;
            this.elapsedTitleLabel.ApplyDialogStyle = true;
            this.elapsedTitleLabel.AutoSize = true;
            this.elapsedTitleLabel.Location = new Point(3, 50);
            this.elapsedTitleLabel.Margin = new Padding(3, 3, 3, 10);
            this.elapsedTitleLabel.Name = "elapsedTitleLabel";
            this.elapsedTitleLabel.Size = new Size(90, 13);
            this.elapsedTitleLabel.TabIndex = 1;
            this.elapsedTitleLabel.Text = "elapsedTitleLabel";
            // 
            // elapsedTimeLabel
            // 
            this.elapsedTimeLabel.Anchor = AnchorStyles.Left;
            this.elapsedTimeLabel.ApplyDialogStyle = true;
            this.elapsedTimeLabel.AutoSize = true;
            this.elapsedTimeLabel.Location = new Point(99, 50);
            this.elapsedTimeLabel.Margin = new Padding(3, 3, 3, 10);
            this.elapsedTimeLabel.Name = "elapsedTimeLabel";
            this.elapsedTimeLabel.Size = new Size(93, 13);
            this.elapsedTimeLabel.TabIndex = 4;
            this.elapsedTimeLabel.Text = "elapsedTimeLabel";
            // 
            // scriptIcon
            // 
            this.scriptIcon.Anchor = AnchorStyles.Right;
            this.scriptIcon.AnimationInterval = 25;
            this.scriptIcon.BackColor = Color.Transparent;
            this.scriptIcon.CurrentStep = 0;
            this.scriptIcon.Image = null;
            this.scriptIcon.Location = new Point(29, 3);
            this.scriptIcon.Name = "scriptIcon";
            this.scriptIcon.PercentageFinal = 100D;
            this.scriptIcon.PercentageInitial = 80D;
            this.scriptIcon.PictureAlignment = PictureAlignments.TOP_RIGHT;
            this.scriptIcon.Size = new Size(64, 41);
            this.scriptIcon.TabIndex = 5;
            this.scriptIcon.Text = "dynamicPictureBox1";
            this.scriptIcon.TimeToFinishAnimation = 0.2D;
            this.scriptIcon.ToolTipText = "";
            // 
            // scriptNameLabel
            // 
            this.scriptNameLabel.Anchor = AnchorStyles.Left;
            this.scriptNameLabel.ApplyDialogStyle = true;
            this.scriptNameLabel.AutoSize = true;
            this.scriptNameLabel.Location = new Point(99, 17);
            this.scriptNameLabel.Name = "scriptNameLabel";
            this.scriptNameLabel.Size = new Size(86, 13);
            this.scriptNameLabel.TabIndex = 6;
            this.scriptNameLabel.Text = "scriptNameLabel";
            // 
            // WindowedScriptRunningPage
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoSize = true;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.doubleBufferedTableLayoutPanel1);
            this.Name = "WindowedScriptRunningPage";
            this.Size = new Size(219, 159);
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
