/*
 * A single row on the test running page, showing one test run's name, status icon, status message,
 * percentage and progress bar, plus an optional line that counts passes and links to a summary
 * dialog. The constructor registers an observer wrapper on the TestRunSpec. The wrapper's state
 * change events reach HandleTestChange, which maps each event type to one of the ThreadSafe update
 * methods. Each of those methods re-runs itself on the UI thread through Invoke before it touches
 * any control. When ScrollingParent is set, every status update and every message box scrolls this
 * row into view.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using log4net;

using asapi;

using meldanix;
using meldanix.controllers;
using meldanix.controllers.actions.testing;
using meldanix.models;
using meldanix.models.engine;
using meldanix.models.properties;
using meldanix.models.scriptlet.external;
using meldanix.helpers.externalinterfaces;
using meldanix.models.test;
using meldanix.models.script;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using meldanix.interfaces;


namespace meldanix.views.pages.testing.scriptrunning {
    public class TestRunRow : UserControl, ITestNameHolder {
        /// <summary>
        /// Supplies the test name, guid, device and script index, and receives the observer
        /// registration.
        /// </summary>
        private TestRunSpec testRunSpec;
        private static ILog __log = null;
        private static ILog LOG {
            get {
                if (__log == null) {
                    __log = LogManager.GetLogger(typeof(TestRunRow));
                }

                return __log;
            }
        }
        
        
        /// <summary>
        /// Held in a field so the subscription to HandleTestChange stays tied to this row.
        /// </summary>
        private TestRunObserverWrapper testObserverWrapper;
        private ScrollableControl scrollingParent;
        /// <summary>
        /// Assigned by the owner. While it is null, the summary image and link stay hidden and
        /// clicks on them do nothing.
        /// </summary>
        private TestRunSummaryDialog testRunSummaryDialog;
        /// <summary>
        /// Only when this is true do TEST_PROGRESS_MESSAGE events replace the status text.
        /// </summary>
        private bool hasParallelTests;
        private uint passes;
        /// <summary>
        /// Starts at 0 and goes up by one on each TESTING_START, so the first run reads as pass 1
        /// of passes.
        /// </summary>
        private uint currentpass;
        /// <summary>
        /// Only the image constructor sets this. OnPaint draws it when it is not null.
        /// </summary>
        private Image backgroundImage;
        public ScrollableControl ScrollingParent {
            get {
                return this.scrollingParent;
            }
            set {
                this.scrollingParent = value;
            }
        }
        public TestRunSummaryDialog TestRunSummaryDialog {
            get {
                return this.testRunSummaryDialog;
            }
            set {
                this.testRunSummaryDialog = value;
            }
        }

        public bool HasParallelTests
        {
            get
            {
                return this.hasParallelTests;
            }
            set
            {
                this.hasParallelTests = value;
            }
        }

        /// <summary>
        /// Reads and writes the name label directly, which is how ITestNameHolder callers rename
        /// the row.
        /// </summary>
        public string TestName
        {
            get
            {
                return this.testNameLabel.Text;
            }
            set
            {
                this.testNameLabel.Text = value;
            }
        }
        
        /// <summary>
        /// InitializeComponent has to run first because the lines below set properties on the
        /// designer controls. testRunSpec is assigned before the observer is registered because
        /// HandleTestChange reads it. The summary image and text are filled in here, but they stay
        /// hidden until a message update finds a dialog.
        /// </summary>
        private TestRunRow(TestRunSpec testRunSpec,uint Passes) {
            this.InitializeComponent();
            this.testRunSpec = testRunSpec;
            this.passes = Passes;

            this.testNameLabel.Text = this.testRunSpec.test().localizedName();
            this.progressBar.ForeColor = AppSetting.COLOR_TESTROW_PROGRESSBAR_FORECOLOR.ColorValue;
            this.progressMessageLabel.Text = MeldanixLocalization.GetString("TestRunningPage.queued");
            this.progressImage.Image = AppSetting.IMAGES_TESTRESULT_NA.Image16Value;

            this.testObserverWrapper = new TestRunObserverWrapper();
            this.testObserverWrapper.OnTestStateChanged += new TestRunObserverEventHandlerDelegate(HandleTestChange);
            this.testRunSpec.registerTestRunObserver(this.testObserverWrapper);

            if (passes > 1)
            {
                this.summaryInfoImage.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage16("arrow_right");
                this.summaryInfoLink.Text = MeldanixLocalization.GetString("TestResultsPage.summaryInformation");
            }
        }

        /// <summary>
        /// AlternateRow picks one of two colour pairs from AppSetting for both the back colour and
        /// the text colour.
        /// </summary>
        public TestRunRow(TestRunSpec testRunSpec, uint Passes, bool AlternateRow)
            : this(testRunSpec, Passes)
        {

            if (AlternateRow)
            {
                this.BackColor = AppSetting.COLOR_TESTROW_BACKCOLOR_ALT.ColorValue;
                this.ForeColor = AppSetting.COLOR_TESTROW_FORECOLOR_TEXT_ALT.ColorValue;
            }
            else
            {
                this.BackColor = AppSetting.COLOR_TESTROW_BACKCOLOR.ColorValue;
                this.ForeColor = AppSetting.COLOR_TESTROW_FORECOLOR_TEXT.ColorValue;
            }
        }

        /// <summary>
        /// This path sets no colours, so the designer's transparent BackColor remains.
        /// </summary>
        public TestRunRow(TestRunSpec testRunSpec, uint Passes, Image backgroundImage)
            : this(testRunSpec, Passes)
        {
            this.backgroundImage = backgroundImage;
        }

        /// <summary>
        /// The image is stretched to the row's width but keeps its own height. It is drawn before
        /// base.OnPaint so the Paint handlers draw on top of it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.backgroundImage != null)
            {
                e.Graphics.DrawImage(this.backgroundImage, 0, 0, this.Width, this.backgroundImage.Height);
            }

            base.OnPaint(e);
        }
        
        /// <summary>
        /// The event types are distinct, so each event matches at most one of the independent if
        /// blocks below. Every update goes through the ThreadSafe methods, so this handler may be
        /// called from any thread.
        /// </summary>
        public void HandleTestChange(object source, ITestStateArgs args) {
            LOG.Info("On HandleTestChange from TestRunRow");

            asapi.TestRunInfo info = args.TestRunInfo;

            // The bar is reset to 0 and the pass counter moves forward. The final true marks the
            // pass label as in progress, in bold.
            if (args.Type == TestRunEventType.TESTING_START)
            {
                this.currentpass++;
                this.ThreadSafeUpdateProgressPercentage(new object[] { 0 });
                this.ThreadSafeUpdateProgressMessage(new object[] {
                    MeldanixLocalization.GetString("TestRunningPage.running"),
                    TestResultUtility.GetColorFromTestResult(info.result()),
                    TestResultUtility.GetImage16FromTestResult(info.result()),true });
            }
            
            // The final states show the localized name of the result. The final false shows the
            // pass label in regular type with the not-available colour.
            if(args.Type == TestRunEventType.TESTING_FINISHED ||
                args.Type == TestRunEventType.TESTING_NOT_STARTED ||
                args.Type == TestRunEventType.TESTING_ABORTED) {
                this.ThreadSafeUpdateProgressMessage(new object[] {
                    info.result().localizedName(),
                    TestResultUtility.GetColorFromTestResult(info.result()),
                    TestResultUtility.GetImage16FromTestResult(info.result()),false });
            }

            if(args.Type == TestRunEventType.TEST_PERCENT_COMPLETE) {
                LOG.Info("On handling test percent complete for " + this.testRunSpec.test().localizedName() + " with " + info.percentComplete());
                this.ThreadSafeUpdateProgressPercentage(new object[] { info.percentComplete() });
            }

            if (args.Type == TestRunEventType.TEST_PROGRESS_MESSAGE && this.HasParallelTests)
            {
                this.ThreadSafeUpdateProgressMessage(new object[] {
                    info.progressInformation(),
                    TestResultUtility.GetColorFromTestResult(info.result()),
                    TestResultUtility.GetImage16FromTestResult(info.result()), true });
            }

        }
        
        /// <summary>
        /// Off the UI thread, the call re-invokes itself with args wrapped as the single element,
        /// so the delegate receives the original array. The return stops the body from running
        /// twice. args[0] must be an asapi.MessageBox.
        /// </summary>
        public void ThreadSafeShowMessageBox(object[] args) {
            if(this.InvokeRequired) {
                this.Invoke(new AsyncInvokeDelegate(ThreadSafeShowMessageBox), new object[] {args});
                return;
            }

            MainController.Instance.AssertIsMainUIThread();

            if (scrollingParent != null)
            {
                LOG.Debug("ThreadSafeShowMessageBox triggered scroll: " + this.testRunSpec.test().guid());
                MouseHook.ScrollControlIntoView(scrollingParent, this);
            }

            asapi.MessageBox messageBox = (asapi.MessageBox)args[0];
            MainController.Instance.ActionManager.Execute(new ShowMessageBoxAction(messageBox));
        }
        
        public void ThreadSafeAbortMessageBox(object[] args)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new AsyncInvokeDelegate(ThreadSafeAbortMessageBox), new object[] { args });
                return;
            }

            MainController.Instance.AssertIsMainUIThread();

            MainController.Instance.ViewController.RestoreFocusToMainWindow();
        }

        /// <summary>
        /// args[0] is a number. For example, 45 sets the bar to 45 and the label to "45%".
        /// </summary>
        public void ThreadSafeUpdateProgressPercentage(object[] args) {
            if(this.InvokeRequired) {
                this.Invoke(new AsyncInvokeDelegate(ThreadSafeUpdateProgressPercentage), new object[] {args});
                return;
            }
            
            MainController.Instance.AssertIsMainUIThread();
            
            this.progressBar.Value = Convert.ToInt32(Convert.ToInt32(args[0]));
            this.percentageLabel.Text = String.Concat(args[0], "%");
        }
    
        /// <summary>
        /// args holds four values in this order: [0] the message text, [1] a Color (the cast throws
        /// on anything else), [2] an Image, and [3] a bool that is true while the pass is in
        /// progress.
        /// </summary>
        public void ThreadSafeUpdateProgressMessage(object[] args) {
            if (this.InvokeRequired) {
                this.Invoke(new AsyncInvokeDelegate(ThreadSafeUpdateProgressMessage), new object[] { args });
                return;
            }

            MainController.Instance.AssertIsMainUIThread();
            if (scrollingParent != null)
            {
                LOG.Debug("ThreadSafeUpdateProgressMessage triggered scroll: " + this.testRunSpec.test().guid() + ": " + this.testRunSpec.device().name());
                MouseHook.ScrollControlIntoView(scrollingParent, this);
            }

            this.progressMessageLabel.Text = args[0] as String;
            this.progressMessageLabel.ForeColor = (Color)args[1];
            this.progressMessageLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
            this.progressImage.Image = args[2] as Image;

            // The line for multiple passes appears only when more than one pass was requested. For
            // example, with passes 3 and the second TESTING_START already seen, the localized
            // format receives (2, 3).
            if (passes > 1)
            {
                multiPassLayoutPanel.Visible = true;
                // Once these controls are made visible, nothing here hides them again.
                if (testRunSummaryDialog != null)
                    summaryInfoImage.Visible = summaryInfoLink.Visible = true;

                PassesLabel.Text = String.Format(MeldanixLocalization.GetString("TestRunningPage.loopCount"), currentpass, passes);

                if ((bool)args[3])
                {
                    PassesLabel.ForeColor = AppSetting.COLORS_TESTRESULT_TESTINGINPROGRESS.ColorValue;
                    PassesLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
                }
                else
                {
                    PassesLabel.ForeColor = AppSetting.COLORS_TESTRESULT_NA.ColorValue;
                    PassesLabel.SmartFont = new SmartFont(SmartFontStyle.Regular);
                }
            }
            
        }

        /// <summary>
        /// The dialog is switched to this run by its script index. The parent form becomes its
        /// owner only the first time it is shown, when it has no owner yet.
        /// </summary>
        private void summaryInfo_Click(object sender, EventArgs e)
        {
            if (this.TestRunSummaryDialog != null) {

                TestRunSummaryDialog.ChangeTestRunSpec(this.testRunSpec.indexInScript());

                if (TestRunSummaryDialog.Owner == null)
                {
                    TestRunSummaryDialog.Show(this.ParentForm);
                }
                else
                {
                    TestRunSummaryDialog.Show();
                }
            }
        }


        private System.ComponentModel.IContainer components;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel testRunningLayoutPanel;
        private SmartLabel testNameLabel;
        private SmartLabel progressMessageLabel;
        private SmartProgressBar progressBar;
        private SmartLabel percentageLabel;
        private PictureBox progressImage;
        private DoubleBufferedTableLayoutPanel bodyTableLayoutPanel;
        private SmartLabel PassesLabel;
        private DoubleBufferedTableLayoutPanel multiPassLayoutPanel;
        private PictureBox summaryInfoImage;
        private SmartLinkLabel summaryInfoLink;

        /// <summary>
        /// Disposing the container also releases the layout panels that were created with it.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// The body panel stacks two rows. The top row has five columns: a name column fixed at 200
        /// pixels, the status icon, a message column that stretches, the percentage and the bar.
        /// The bottom row holds the multi-pass panel, which starts hidden. Clicks on the summary
        /// image and on the link both go to summaryInfo_Click.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.testRunningLayoutPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.testNameLabel = new meldanix.views.custom.controls.SmartLabel();
            this.progressMessageLabel = new meldanix.views.custom.controls.SmartLabel();
            this.progressBar = new meldanix.views.custom.controls.SmartProgressBar();
            this.percentageLabel = new meldanix.views.custom.controls.SmartLabel();
            this.progressImage = new System.Windows.Forms.PictureBox();
            this.bodyTableLayoutPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.multiPassLayoutPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.PassesLabel = new meldanix.views.custom.controls.SmartLabel();
            this.summaryInfoImage = new System.Windows.Forms.PictureBox();
            this.summaryInfoLink = new meldanix.views.custom.controls.SmartLinkLabel();
            this.testRunningLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressImage)).BeginInit();
            this.bodyTableLayoutPanel.SuspendLayout();
            this.multiPassLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.summaryInfoImage)).BeginInit();
            this.SuspendLayout();
            this.testRunningLayoutPanel.AutoSize = true;
            this.testRunningLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.testRunningLayoutPanel.ColumnCount = 5;
            this.testRunningLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.testRunningLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.testRunningLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.testRunningLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.testRunningLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.testRunningLayoutPanel.Controls.Add(this.testNameLabel, 0, 0);
            this.testRunningLayoutPanel.Controls.Add(this.progressMessageLabel, 2, 0);
            this.testRunningLayoutPanel.Controls.Add(this.progressBar, 4, 0);
            this.testRunningLayoutPanel.Controls.Add(this.percentageLabel, 3, 0);
            this.testRunningLayoutPanel.Controls.Add(this.progressImage, 1, 0);
            this.testRunningLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.testRunningLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.testRunningLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.testRunningLayoutPanel.Name = "testRunningLayoutPanel";
            this.testRunningLayoutPanel.RowCount = 1;
            this.testRunningLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.testRunningLayoutPanel.Size = new System.Drawing.Size(453, 22);
            this.testRunningLayoutPanel.TabIndex = 0;
            this.testNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.testNameLabel.ApplyDialogStyle = true;
            this.testNameLabel.AutoSizeVertical = true;
            this.testNameLabel.Location = new System.Drawing.Point(3, 4);
            this.testNameLabel.Name = "testNameLabel";
            this.testNameLabel.Size = new System.Drawing.Size(194, 13);
            this.testNameLabel.TabIndex = 0;
            this.testNameLabel.Text = "Test Name";
            this.testNameLabel.UseMnemonic = false;
            this.progressMessageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.progressMessageLabel.ApplyDialogStyle = true;
            this.progressMessageLabel.AutoSizeVertical = true;
            this.progressMessageLabel.Location = new System.Drawing.Point(225, 4);
            this.progressMessageLabel.Name = "progressMessageLabel";
            this.progressMessageLabel.Size = new System.Drawing.Size(67, 13);
            this.progressMessageLabel.TabIndex = 1;
            this.progressMessageLabel.Text = "Test Status";
            this.progressMessageLabel.UseMnemonic = false;
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                                                             | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(325, 3);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(125, 14);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Blocks;
            this.progressBar.TabIndex = 2;
            this.percentageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                                                                | System.Windows.Forms.AnchorStyles.Right)));
            this.percentageLabel.ApplyDialogStyle = true;
            this.percentageLabel.AutoSize = true;
            this.percentageLabel.Location = new System.Drawing.Point(298, 0);
            this.percentageLabel.Name = "percentageLabel";
            this.percentageLabel.Size = new System.Drawing.Size(21, 13);
            this.percentageLabel.TabIndex = 3;
            this.percentageLabel.Text = "0%";
            this.percentageLabel.UseMnemonic = false;
            this.progressImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.progressImage.Location = new System.Drawing.Point(203, 3);
            this.progressImage.Name = "progressImage";
            this.progressImage.Size = new System.Drawing.Size(16, 16);
            this.progressImage.TabIndex = 4;
            this.progressImage.TabStop = false;
            this.bodyTableLayoutPanel.AutoSize = true;
            this.bodyTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.bodyTableLayoutPanel.ColumnCount = 1;
            this.bodyTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.bodyTableLayoutPanel.Controls.Add(this.testRunningLayoutPanel, 0, 0);
            this.bodyTableLayoutPanel.Controls.Add(this.multiPassLayoutPanel, 0, 1);
            this.bodyTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bodyTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.bodyTableLayoutPanel.Name = "bodyTableLayoutPanel";
            this.bodyTableLayoutPanel.RowCount = 2;
            this.bodyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bodyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bodyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.bodyTableLayoutPanel.Size = new System.Drawing.Size(453, 45);
            this.bodyTableLayoutPanel.TabIndex = 1;
            this.multiPassLayoutPanel.AutoSize = true;
            this.multiPassLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.multiPassLayoutPanel.ColumnCount = 3;
            this.multiPassLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.multiPassLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.multiPassLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.multiPassLayoutPanel.Controls.Add(this.PassesLabel, 0, 0);
            this.multiPassLayoutPanel.Controls.Add(this.summaryInfoImage, 1, 0);
            this.multiPassLayoutPanel.Controls.Add(this.summaryInfoLink, 2, 0);
            this.multiPassLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.multiPassLayoutPanel.Location = new System.Drawing.Point(0, 22);
            this.multiPassLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.multiPassLayoutPanel.Name = "multiPassLayoutPanel";
            this.multiPassLayoutPanel.RowCount = 1;
            this.multiPassLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.multiPassLayoutPanel.Size = new System.Drawing.Size(453, 23);
            this.multiPassLayoutPanel.TabIndex = 2;
            this.multiPassLayoutPanel.Visible = false;
            this.PassesLabel.ApplyDialogStyle = true;
            this.PassesLabel.AutoSize = true;
            this.PassesLabel.Location = new System.Drawing.Point(3, 3);
            this.PassesLabel.Margin = new System.Windows.Forms.Padding(3);
            this.PassesLabel.Name = "PassesLabel";
            this.PassesLabel.Size = new System.Drawing.Size(67, 13);
            this.PassesLabel.TabIndex = 1;
            this.PassesLabel.Text = "PassesLabel";
            this.PassesLabel.UseMnemonic = false;
            this.summaryInfoImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.summaryInfoImage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.summaryInfoImage.Location = new System.Drawing.Point(94, 3);
            this.summaryInfoImage.Name = "summaryInfoImage";
            this.summaryInfoImage.Size = new System.Drawing.Size(16, 16);
            this.summaryInfoImage.TabIndex = 2;
            this.summaryInfoImage.TabStop = false;
            this.summaryInfoImage.Visible = false;
            this.summaryInfoImage.Click += new System.EventHandler(this.summaryInfo_Click);
            this.summaryInfoLink.ApplyDialogStyle = true;
            this.summaryInfoLink.AutoSize = true;
            this.summaryInfoLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.summaryInfoLink.Location = new System.Drawing.Point(116, 3);
            this.summaryInfoLink.Margin = new System.Windows.Forms.Padding(3);
            this.summaryInfoLink.Name = "summaryInfoLink";
            this.summaryInfoLink.TabStop = true;
            this.summaryInfoLink.Size = new System.Drawing.Size(86, 13);
            this.summaryInfoLink.TabIndex = 3;
            this.summaryInfoLink.Text = "summaryInfoLink";
            this.summaryInfoLink.Visible = false;
            this.summaryInfoLink.Click += new System.EventHandler(this.summaryInfo_Click);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.bodyTableLayoutPanel);
            this.MinimumSize = new System.Drawing.Size(0, 20);
            this.Name = "TestRunRow";
            this.Size = new System.Drawing.Size(453, 45);
            this.testRunningLayoutPanel.ResumeLayout(false);
            this.testRunningLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressImage)).EndInit();
            this.bodyTableLayoutPanel.ResumeLayout(false);
            this.bodyTableLayoutPanel.PerformLayout();
            this.multiPassLayoutPanel.ResumeLayout(false);
            this.multiPassLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.summaryInfoImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
