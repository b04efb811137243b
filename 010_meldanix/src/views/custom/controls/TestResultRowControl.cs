/*
 * Shows one row of a script run's results: a result icon, a localized result label, a help icon,
 * the test name, an error code, and a hidden link to a multi-pass summary dialog. As an
 * ITestResultHandler, OnTest fills the row and OnEvent collects error, warning and informative
 * messages twice, as plain tooltip text and as an HTML template context. OnTestExit then turns the
 * result label into a clickable link, but only when messages were collected and the result is not
 * a pass. Clicking the link renders the collected events in a modal WebBrowser dialog. A run must
 * be supplied by one of the argument constructors before OnTest or the TestRunSummaryDialog setter
 * is used, because both call passes() on it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using log4net;
using ASAPI = asapi;
using meldanix.controllers;
using meldanix.controllers.actions.utility;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.models.script.scriptresult;
using meldanix.models.test;
using meldanix.views.custom.utilities;
using meldanix.views.htmltemplate;
using meldanix.views.pages.testing.scriptrunning;

namespace meldanix.views.custom.controls
{
	public class TestResultRowControl : System.Windows.Forms.UserControl, ITestResultHandler, ITestNameHolder
	{
        /// <summary>
        /// Only the two argument constructors set this. With the parameterless constructor it stays
        /// null.
        /// </summary>
        private ASAPI.MultiPassTestRun multiPassTestRun;
        private static ILog __log;
        /// <summary>
        /// Stays null until OnEvent receives a qualifying event. A null value here means OnTestExit
        /// adds no link.
        /// </summary>
        private StringBuilder errorEventsText = null;
        /// <summary>
        /// Created in the same step as errorEventsText and holds an "events" list, so it exists
        /// whenever the result link is attached.
        /// </summary>
        private Context testEventsContext = null;
        /// <summary>
        /// The result the row displays. For multi-pass runs this is the run's overall result, not
        /// the one passed to OnTest.
        /// </summary>
        private ASAPI.TestResult result;
        private TestRunSummaryDialog testRunSummaryDialog = null;
        /// <summary>
        /// Only the image constructor sets this. OnPaint draws it when it is present.
        /// </summary>
        private Image backgroundImage = null;
        private ASAPI.Test test;

        private System.ComponentModel.IContainer components;
        private DoubleBufferedTableLayoutPanel resultLayoutPanel;
        private System.Windows.Forms.PictureBox resultImage;
        private SmartLabel testResult;
        private SmartLabel testName;
        private SmartLabel errorCode;
        private DynamicPictureBox helpPictureBox;
        private DoubleBufferedTableLayoutPanel bodyTablePanel;
        private DoubleBufferedTableLayoutPanel summaryInfoTablePanel;
        private DynamicPictureBox summaryInfoImage;
        private SmartLinkLabel summaryInfoLink;

        #region Properties

        private static ILog LOG
        {
            get
            {
                if (__log == null)
                {
                    __log = log4net.LogManager.GetLogger(typeof(TestResultRowControl));
                }
                return __log;
            }
        }

        public string TestName
        {
            get { return this.testName.Text; }
            set { this.testName.Text = value; }
        }

        public TestRunSummaryDialog TestRunSummaryDialog
        {
            get { return this.testRunSummaryDialog; }
            set 
            {
                if (this.testRunSummaryDialog != value)
                {
                    this.testRunSummaryDialog = value;
                    // The link is shown only when a dialog is attached and the run had more than
                    // one pass. For example, 3 passes with a dialog makes it visible, and setting
                    // null hides it again. Assigning the same dialog again changes nothing.
                    this.summaryInfoTablePanel.Visible = ((this.testRunSummaryDialog != null) && (this.multiPassTestRun.passes() > 1));
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Touch page style uses a 24px help icon with a 5px margin. Any other style uses the 16px
        /// icon.
        /// </summary>
        public TestResultRowControl():
            base()
        {
            InitializeComponent();
            this.testResult.SmartFont = new SmartFont(SmartFontStyle.Bold);
			// Set the help icon image based on the page style.
			if(AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.touch)
			{
                this.helpPictureBox.Size = new System.Drawing.Size(24,24);
                this.helpPictureBox.Image = AppSetting.IMAGES_TESTROW_HELP.Image24Value;
				this.helpPictureBox.Margin = new Padding(5);
			}
			else
			{
                this.helpPictureBox.Size = new System.Drawing.Size(16,16);
				this.helpPictureBox.Image = AppSetting.IMAGES_TESTROW_HELP.Image16Value;
			}
            // Clears the designer's placeholder text, so rows that are not failures show no error
            // code, since OnTest fills it only on FAIL.
            this.errorCode.Text = "";
            this.summaryInfoImage.Image = ImageManagerFactory.GetImage16("arrow_right");
            this.summaryInfoLink.Text = MeldanixLocalization.GetString("TestResultsPage.summaryInformation");
        }

      /// <summary>
      /// AlternateRow chooses the alternate colour pair, so neighbouring rows can be striped.
      /// </summary>
      public TestResultRowControl(ASAPI.MultiPassTestRun multiPassTestRun, bool AlternateRow): this()
        {
            this.multiPassTestRun = multiPassTestRun;
            // The tooltip is the test's localized description, then a line break, then the
            // localized next-step hint.
            this.helpPictureBox.ToolTipText = multiPassTestRun.testRunSpec().test().localizedDescription() + "\r\n" + MeldanixLocalization.GetString("TestResultsPage.nextStepToolTip");
            if(AlternateRow)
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
        /// Leaves the designer's transparent BackColor in place and relies on OnPaint to draw the
        /// given image behind the row.
        /// </summary>
        public TestResultRowControl(ASAPI.MultiPassTestRun multiPassTestRun, Image backgroundImage) : this()
        {
            this.multiPassTestRun = multiPassTestRun;
            this.helpPictureBox.ToolTipText = multiPassTestRun.testRunSpec().test().localizedDescription() + "\r\n" + MeldanixLocalization.GetString("TestResultsPage.nextStepToolTip");
            this.backgroundImage = backgroundImage;
        }
        #endregion

        // For some reason the TableLayoutControls won't paint to the table's background image but
        // will to the control's background image. So, here's a hacky surrogate to make the test row control have
        // a primary background image.
        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.backgroundImage != null)
            {
                // The image is stretched to the control's full width but keeps its own height.
                e.Graphics.DrawImage(this.backgroundImage, 0, 0, this.Width, backgroundImage.Height);
            }
            // The base call comes after the image is drawn, so the child controls paint on top of
            // it.
            base.OnPaint(e);
        }

        #region ITestResultHandler members
        /// <summary>
        /// Stores the result and test for later handlers, and sets the name, the result text, the
        /// colour and the icon. Returns true.
        /// </summary>
        public bool OnTest(string testName, ASAPI.TestResult overallTestResult, string ErrorCode, ASAPI.Test test, ASAPI.Device device)
        {
            this.result = overallTestResult;

            if (this.multiPassTestRun.passes() > 1)
            {
                // For multi-pass tests, we've determined that the script runner will pass the test result of the last pass,
                // not the overall result. The results are processed from last pass to first pass.
                this.result = this.multiPassTestRun.overallResult();
            }
            
            //Set the name of the test
            this.testName.Text = testName;
            
            //Show the result of the test
            this.testResult.Text = this.result.localizedName();
            this.testResult.ForeColor = TestResultUtility.GetColorFromTestResult(this.result);
            this.resultImage.Image = TestResultUtility.GetImage16FromTestResult(this.result);

            //If the result was a failure, display error code
            if(overallTestResult.operatorEquals(ASAPI.TestResult.FAIL()))
            {
                this.errorCode.Text = ErrorCode;
                this.errorCode.ForeColor = TestResultUtility.GetColorFromTestResult(this.result);
            }
            // Kept for the help window action and for the event dialog's title.
            this.test = test;
            
            return true;
        }

        /// <summary>
        /// Turns the result label into an underlined hand-cursor link that opens the event dialog.
        /// It does this only for a result that is not a pass, with the events setting on, and after
        /// at least one message was collected.
        /// </summary>
        public bool OnTestExit()
        {
            // If the result was a pass or if we aren't showing events link for the result, we don't need to do anything else
            if (this.result.operatorEquals(ASAPI.TestResult.PASS()) || !AppSetting.SHOW_EVENTS_LINK_FOR_TEST_RESULTS.BoolValue)
            {
                return true;
            }

            if (this.errorEventsText != null)
            {
                // Create a link for the test row to show tool tips with errors
                this.testResult.Cursor = Cursors.Hand;
                this.testResult.SmartFont = this.testResult.SmartFont.SetSmartFontStyle(SmartFontStyle.Bold | SmartFontStyle.Underline);
                this.testResult.ToolTipText = this.errorEventsText.ToString();
                // Each run of this branch attaches the handler once more.
                this.testResult.Click += new System.EventHandler(this.testResult_Click);
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Builds a 700x200 modal dialog that cannot be minimized or maximized, titled with the
        /// test's localized name. It renders testEventsContext through the testRunEvents template
        /// inside a WebBrowser.
        /// </summary>
        private void testResult_Click(object sender, System.EventArgs e)
        {
            Form dialog = new Form();
            dialog.Size = new System.Drawing.Size(700, 200);
            dialog.MinimumSize = new System.Drawing.Size(700, 200);
            dialog.MinimizeBox = false;
            dialog.MaximizeBox = false;
            dialog.ShowIcon = false;
            dialog.Text = test.localizedName();

            // Flip the dialog to the right hand side if current locale is a right-to-left reading culture.
            if (MeldanixLocalization.IsRTLLanguage)
            {
                dialog.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                dialog.RightToLeftLayout = true;
            }

            System.Windows.Forms.WebBrowser webBrowser = new System.Windows.Forms.WebBrowser();

            webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            webBrowser.AutoSize = true;
            webBrowser.IsWebBrowserContextMenuEnabled = false;
            // With navigation disabled, the rendered report stays in place.
            webBrowser.AllowNavigation = false;

            //Output HTML
            Template testRunEventsReport = new Template("Resources\\templates\\testRunEvents.html");

            // Adding <BODY> DIR="RTL"</BODY> attribute won't work for embedded HTML content. So, we need to add a boolean for template to do the flip. Then <BODY DIR="#{IsRTL == true ? "RTL" : "LTR"}" TEXT="#{HeaderFontColor}"> should work.
            if (!this.testEventsContext.ContainsKey("IsRTL"))
            {
                this.testEventsContext.Add("IsRTL", new ContextBoolean(MeldanixLocalization.IsRTLLanguage));
            }
            webBrowser.DocumentText = testRunEventsReport.Render(this.testEventsContext);
            // This must follow Render, because the listener comes from the most recent render.
            webBrowser.ObjectForScripting = testRunEventsReport.GetScriptingListenerFromLastRender();
            dialog.Controls.Add(webBrowser);

            // Blocks until the user closes the dialog.
            dialog.ShowDialog();
        }

        /// <summary>
        /// Accepts only ERROR, WARNING and INFORMATIVE events and ignores all other types. Each
        /// accepted message is appended as a tooltip line and as a dictionary of strings. For
        /// example, pass 2 is stored under "passnumber" as "2". Returns true.
        /// </summary>
        public bool OnEvent(string Event, string Message, System.DateTime Timestamp, uint passNumber, ASAPI.TestResult passTestResult, UIEventType UIEventType)
        {
            // Write error, warning and informative test event messages to the tooltip
            if (UIEventType == UIEventType.ERROR ||
                UIEventType == UIEventType.WARNING ||
                UIEventType == UIEventType.INFORMATIVE)
            {
				if(this.errorEventsText == null)
				{
					this.errorEventsText = new StringBuilder();
				}
                this.errorEventsText.AppendLine(Message);

                // Collects the error events for the HTML report

                if (this.testEventsContext == null)
                {
                    this.testEventsContext = new Context();
                    this.testEventsContext.Add(
                        "events",
                        new ContextList());
                }

                ContextDictionary testEvent = new ContextDictionary();
                testEvent.Add("type", Event);
                testEvent.Add("message", Message);
                testEvent.Add("time", Timestamp.ToString());
                testEvent.Add("passnumber", String.Format("{0}", passNumber));

                // This is the list created together with the context above.
                ContextList events = this.testEventsContext["events"] as ContextList;
                events.Add(testEvent);

            }
			return true;
        }

        /// <summary>
        /// Tips are not shown in this row and are acknowledged with true.
        /// </summary>
        public bool OnTip(ASAPI.TipType tipType, string Text, string ExtendedText)
        {
			return true;
        }

        /// <summary>
        /// Runs the ShowHelpWindow action with the test stored by OnTest.
        /// </summary>
        private void helpPictureBox_Click(object sender, System.EventArgs e)
        {
			// Launch next steps for this test
			MainController.Instance.ActionManager.Execute(new ShowHelpWindow(this.test));
        }

        /// <summary>
        /// Points the shared dialog at this row's test run spec by its index in the script. The
        /// first Show passes the parent form as owner, and later calls only show the dialog again.
        /// </summary>
        private void summaryInfoLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.TestRunSummaryDialog != null)
            {
                // Change the spec in the summary report dialog before showing the dialog.
                this.TestRunSummaryDialog.ChangeTestRunSpec(this.multiPassTestRun.testRunSpec().indexInScript());
                // Display dialog if it wasn't already open, otherwise bring it to focus.
                if (this.TestRunSummaryDialog.Owner == null)
                {
                    this.TestRunSummaryDialog.Show(this.ParentForm);
                }
                else
                {
                    this.TestRunSummaryDialog.Show();
                }
            }
        }

        /// <summary>
        /// Changes the help picture box to the focused help image when the helpPictureBox gets focus.
        /// </summary>
        private void helpPictureBox_Enter(object sender, System.EventArgs e)
        {
			// Set the help icon image based on the page style.
			if(AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.touch)
			{
				this.helpPictureBox.Image = AppSetting.IMAGES_TESTROW_HELP_FOCUSED.Image24Value;
			}
			else
			{
				this.helpPictureBox.Image = AppSetting.IMAGES_TESTROW_HELP_FOCUSED.Image16Value;
			}

			// Refresh repaints at once, so the image swap is visible immediately.
			this.helpPictureBox.Refresh();
        }

        /// <summary>
        /// Changes the help picture box to unfocused help image when the helpPictureBox loses focus.
        /// </summary>
        private void helpPictureBox_Leave(object sender, System.EventArgs e)
        {
			// Set the help icon image based on the page style.
			if(AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.touch)
			{
				this.helpPictureBox.Image = AppSetting.IMAGES_TESTROW_HELP.Image24Value;
			}
			else
			{
				this.helpPictureBox.Image = AppSetting.IMAGES_TESTROW_HELP.Image16Value;
			}

			this.helpPictureBox.Refresh();
        }

        /// <summary>
        /// Listens for enter key presses and opens the help for this test.
        /// </summary>
		private void helpPictureBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
                e.Handled = true;
                // Launch next steps for this test
                this.helpPictureBox_Click(null, EventArgs.Empty);
			}
		}

        /// <summary>
        /// Disposes the designer container, which owns the three DoubleBufferedTableLayoutPanels.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The body table has two rows: the result row and the summary link row, which starts
        /// hidden. The result row has five columns: the icon, the result label at 180px fixed, the
        /// help icon, the test name at 200px fixed, and the error code, which takes the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bodyTablePanel = new DoubleBufferedTableLayoutPanel(this.components);
            this.resultLayoutPanel = new DoubleBufferedTableLayoutPanel(this.components);
            this.resultImage = new System.Windows.Forms.PictureBox();
            this.testResult = new SmartLabel();
            this.errorCode = new SmartLabel();
            this.testName = new SmartLabel();
            this.helpPictureBox = new DynamicPictureBox();
            this.summaryInfoTablePanel = new DoubleBufferedTableLayoutPanel(this.components);
            this.summaryInfoImage = new DynamicPictureBox();
            this.summaryInfoLink = new SmartLinkLabel();
            this.bodyTablePanel.SuspendLayout();
            this.resultLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resultImage)).BeginInit();
            this.summaryInfoTablePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bodyTablePanel
            // 
            this.bodyTablePanel.AutoSize = true;
            this.bodyTablePanel.ColumnCount = 1;
            this.bodyTablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bodyTablePanel.Controls.Add(this.resultLayoutPanel, 0, 0);
            this.bodyTablePanel.Controls.Add(this.summaryInfoTablePanel, 0, 1);
            this.bodyTablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bodyTablePanel.Location = new System.Drawing.Point(0, 0);
            this.bodyTablePanel.Name = "bodyTablePanel";
            this.bodyTablePanel.RowCount = 2;
            this.bodyTablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bodyTablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bodyTablePanel.Size = new System.Drawing.Size(523, 44);
            this.bodyTablePanel.TabIndex = 1;
            // 
            // resultLayoutPanel
            // 
            this.resultLayoutPanel.AutoSize = true;
            this.resultLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.resultLayoutPanel.ColumnCount = 5;
            this.resultLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.resultLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.resultLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.resultLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.resultLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.resultLayoutPanel.Controls.Add(this.resultImage, 0, 0);
            this.resultLayoutPanel.Controls.Add(this.testResult, 1, 0);
            this.resultLayoutPanel.Controls.Add(this.errorCode, 4, 0);
            this.resultLayoutPanel.Controls.Add(this.testName, 3, 0);
            this.resultLayoutPanel.Controls.Add(this.helpPictureBox, 2, 0);
            this.resultLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.resultLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.resultLayoutPanel.Name = "resultLayoutPanel";
            this.resultLayoutPanel.RowCount = 1;
            this.resultLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.resultLayoutPanel.Size = new System.Drawing.Size(523, 22);
            this.resultLayoutPanel.TabIndex = 0;
            // 
            // resultImage
            // 
            this.resultImage.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.resultImage.Location = new System.Drawing.Point(3, 3);
            this.resultImage.Name = "resultImage";
            this.resultImage.Size = new System.Drawing.Size(16, 16);
            this.resultImage.TabIndex = 0;
            this.resultImage.TabStop = false;
            // 
            // testResult
            // 
            this.testResult.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.testResult.ApplyDialogStyle = true;
            this.testResult.AutoSize = true;
            this.testResult.Location = new System.Drawing.Point(25, 4);
            this.testResult.Margin = new System.Windows.Forms.Padding(3);
            this.testResult.Name = "testResult";
            this.testResult.Size = new System.Drawing.Size(144, 13);
            this.testResult.TabIndex = 1;
            this.testResult.Text = "Test Result";
            // 
            // errorCode
            // 
            this.errorCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.errorCode.ApplyDialogStyle = true;
            this.errorCode.AutoSizeVertical = true;
            this.errorCode.Location = new System.Drawing.Point(397, 4);
            this.errorCode.Margin = new System.Windows.Forms.Padding(3);
            this.errorCode.Name = "errorCode";
            this.errorCode.Size = new System.Drawing.Size(123, 13);
            this.errorCode.TabIndex = 1;
            this.errorCode.Text = "errorCode";
            this.errorCode.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // testName
            // 
            this.testName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.testName.ApplyDialogStyle = true;
            this.testName.AutoSize = true;
            this.testName.Location = new System.Drawing.Point(197, 4);
            this.testName.Margin = new System.Windows.Forms.Padding(3);
            this.testName.Name = "testName";
            this.testName.Size = new System.Drawing.Size(194, 13);
            this.testName.TabIndex = 1;
            this.testName.Text = "Test Name";
            // 
            // helpPictureBox
            // 
            this.helpPictureBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.helpPictureBox.AnimationInterval = 25;
            this.helpPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.helpPictureBox.CurrentStep = 0;
            this.helpPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.helpPictureBox.Image = null;
            this.helpPictureBox.Location = new System.Drawing.Point(175, 3);
            this.helpPictureBox.Name = "helpPictureBox";
            this.helpPictureBox.PercentageFinal = 100D;
            this.helpPictureBox.PercentageInitial = 80D;
            this.helpPictureBox.PictureAlignment = PictureAlignments.TOP_RIGHT;
            this.helpPictureBox.Size = new System.Drawing.Size(16, 16);
            this.helpPictureBox.TabIndex = 0;
            this.helpPictureBox.TimeToFinishAnimation = 0D;
            this.helpPictureBox.ToolTipText = "";
            this.helpPictureBox.Click += new System.EventHandler(this.helpPictureBox_Click);
            this.helpPictureBox.Leave += new System.EventHandler(this.helpPictureBox_Leave);
            this.helpPictureBox.Enter += new System.EventHandler(this.helpPictureBox_Enter);
            this.helpPictureBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.helpPictureBox_KeyDown);
            // 
            // summaryInfoTablePanel
            // 
            this.summaryInfoTablePanel.AutoSize = true;
            this.summaryInfoTablePanel.ColumnCount = 2;
            this.summaryInfoTablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.summaryInfoTablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.summaryInfoTablePanel.Controls.Add(this.summaryInfoImage, 0, 0);
            this.summaryInfoTablePanel.Controls.Add(this.summaryInfoLink, 1, 0);
            this.summaryInfoTablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.summaryInfoTablePanel.Location = new System.Drawing.Point(0, 22);
            this.summaryInfoTablePanel.Margin = new System.Windows.Forms.Padding(0);
            this.summaryInfoTablePanel.Name = "summaryInfoTablePanel";
            this.summaryInfoTablePanel.RowCount = 1;
            this.summaryInfoTablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.summaryInfoTablePanel.Size = new System.Drawing.Size(523, 22);
            this.summaryInfoTablePanel.TabIndex = 1;
            this.summaryInfoTablePanel.Visible = false;
            // 
            // summaryInfoImage
            // 
            this.summaryInfoImage.AnimationInterval = 25;
            this.summaryInfoImage.BackColor = System.Drawing.Color.Transparent;
            this.summaryInfoImage.CurrentStep = 0;
            this.summaryInfoImage.Image = null;
            this.summaryInfoImage.Location = new System.Drawing.Point(20, 3);
            this.summaryInfoImage.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.summaryInfoImage.Name = "summaryInfoImage";
            this.summaryInfoImage.PercentageFinal = 100D;
            this.summaryInfoImage.PercentageInitial = 80D;
            this.summaryInfoImage.PictureAlignment = PictureAlignments.TOP_RIGHT;
            this.summaryInfoImage.Size = new System.Drawing.Size(16, 16);
            this.summaryInfoImage.TabIndex = 0;
            this.summaryInfoImage.Text = "dynamicPictureBox1";
            this.summaryInfoImage.TimeToFinishAnimation = 0.2D;
            this.summaryInfoImage.ToolTipText = "";
            // 
            // summaryInfoLink
            // 
            this.summaryInfoLink.ApplyDialogStyle = true;
            this.summaryInfoLink.AutoSize = true;
            this.summaryInfoLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.summaryInfoLink.Location = new System.Drawing.Point(42, 0);
            this.summaryInfoLink.Name = "summaryInfoLink";
            this.summaryInfoLink.Size = new System.Drawing.Size(86, 13);
            this.summaryInfoLink.TabIndex = 1;
            this.summaryInfoLink.TabStop = true;
            this.summaryInfoLink.Text = "summaryInfoLink";
            this.summaryInfoLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.summaryInfoLink_LinkClicked);
            // 
            // TestResultRowControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.bodyTablePanel);
            this.Name = "TestResultRowControl";
            this.Size = new System.Drawing.Size(523, 44);
            this.bodyTablePanel.ResumeLayout(false);
            this.bodyTablePanel.PerformLayout();
            this.resultLayoutPanel.ResumeLayout(false);
            this.resultLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resultImage)).EndInit();
            this.summaryInfoTablePanel.ResumeLayout(false);
            this.summaryInfoTablePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }// End Class
}// End Namespace
