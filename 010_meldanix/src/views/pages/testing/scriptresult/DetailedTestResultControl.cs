/*
 * Shows one test run's results as a bold title line with optional clickable text, followed by
 * either per-result counts or a detailed event table. The constructor calls AddContent. For
 * scripts with more than one pass, AddContent puts a show-details link in the title and a colored
 * count label for each result. Otherwise it builds the detail table at once. ShowDetailContent
 * creates the table and starts a TestResultIterator with this control as its ITestResultHandler,
 * so OnEvent fills the table row by row. A non-null detailedContentTable marks the expanded state,
 * which HideDetailContent undoes.
 */
namespace meldanix.views.pages.testing.scriptresult
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using asapi;
    using log4net;
    using meldanix.models.properties;
    using meldanix.models.script;
    using meldanix.models.script.scriptresult;
    using meldanix.models.test;
    using meldanix.views.custom.controls;
    using meldanix.views.custom.formatters;
    using meldanix.views.custom.utilities;

    public partial class DetailedTestResultControl : DoubleBufferedTableLayoutPanel, ITestNameHolder, ITestResultHandler
    {
        /// <summary>
        /// Raised only when the link area of the title is clicked; this control never toggles its
        /// own details, so subscribers must call ShowDetailContent or HideDetailContent.
        /// </summary>
        public event DetailedTestResultControlTitleClicked OnDetailedTestResultControlTitleClicked;
        private MultiPassTestRun multiPassTestRun;
        private Script script;
        /// <summary>
        /// Null while collapsed and non-null while details are shown; isDisplayingDetailContent and
        /// both show/hide guards depend on this.
        /// </summary>
        private DoubleBufferedTableLayoutPanel detailedContentTable;

        /*
         * Collapsed Summary:
         *  Test Name [Show Details]
         *  Result: #/N  Result: #/N
         * 
         * Expanded Summary:
         *  Test Name [Hide Details]
         *  - Pass X of N
         *  - - Event, Message, Timestamp
         *  - - Event, Message, Timestamp
         *  - Pass X of N
         *  - - Event, Message, Timestamp
         *  - - Event, Message, Timestamp
         */

        #region Views

        /// <summary>
        /// A control that contains a title and the results of a test run.
        /// </summary>
        /// <param name="multiPassTestRun"></param>
        /// <param name="script"></param>
        public DetailedTestResultControl(MultiPassTestRun multiPassTestRun, Script script)
        {
            InitializeComponent();

            // Layout is suspended so the labels added by AddContent do not trigger a relayout
            // each.
            SuspendLayout();
            this.multiPassTestRun = multiPassTestRun;
            this.script = script;
            AddContent();
            ResumeLayout(false);
            PerformLayout();
        }

        private void AddContent()
        {
            titleLinkLabel.Text = multiPassTestRun.testRunSpec().test().localizedName();
            // Multi-pass runs start collapsed with a link and a summary; single-pass runs go
            // straight to the detail table with no link.
            if (script.passes() > 1)
            {
                titleLinkLabel.Text += " [";
                // The link starts right after " [", so it covers only the localized text: for a
                // title "Boot", "Boot [" gives startLink 6, and the closing bracket stays outside
                // the link.
                int startLink = titleLinkLabel.Text.Length;
                int linkLength;
                {
                    string showDetails = MeldanixLocalization.GetString("TestResultsPage.ShowDetails");
                    linkLength = showDetails.Length;
                    titleLinkLabel.Text += showDetails + "]";
                }
                titleLinkLabel.LinkArea = new LinkArea(startLink, linkLength);

                // Each counted result becomes one colored label such as "Passed: 3/5" when 3 of 5
                // passes had that result.
                TestRunTextSummary summary = new TestRunTextSummary(multiPassTestRun, false);
                foreach (KeyValuePair<asapi.TestResult, int> kVP in summary.Counts)
                {
                    SmartLabel label = new SmartLabel();
                    label.AutoSize = true;
                    label.Text = kVP.Key.localizedName() + ": " + kVP.Value + "/" + multiPassTestRun.passes();
                    label.ApplyDialogStyle = false;
                    label.SmartColor = TestResultUtility.GetColorFromTestResult(kVP.Key);
                    this.contentFlowLayoutPanel.Controls.Add(label);
                }
            }
            else
            {
                // An empty link area leaves no part of the title clickable, so the click event
                // cannot fire for single-pass runs.
                titleLinkLabel.LinkArea = new LinkArea(0, 0);
                ShowDetailContent();
            }
        }

        #endregion Views

        #region Getters & Setters

        /// <summary>
        /// The setter replaces the whole title text, including any link text, without changing
        /// LinkArea.
        /// </summary>
        public string TestName
        {
            get { return this.titleLinkLabel.Text; }
            set { this.titleLinkLabel.Text = value; }
        }

        #endregion Getters & Setters

        #region Callbacks

        private void titleLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (OnDetailedTestResultControlTitleClicked != null)
            {
                OnDetailedTestResultControlTitleClicked(this, EventArgs.Empty);
            }
        }

        public bool isDisplayingDetailContent()
        {
            return (this.detailedContentTable != null);
        }

        public void ShowDetailContent()
        {
            // Calling this while details are shown does nothing, so the iterator never runs twice
            // into the same table.
            if (this.detailedContentTable != null) { return; }
            this.detailedContentTable = new DoubleBufferedTableLayoutPanel();
            this.detailedContentTable.AutoSize = true;
            this.detailedContentTable.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.detailedContentTable.Dock = DockStyle.Fill;
            // RowCount and RowStyles are reset to zero because OnEvent places each new row at the
            // current RowCount.
            this.detailedContentTable.Controls.Clear();
            this.detailedContentTable.RowCount = 0; // Don't include the empty row at start
            this.detailedContentTable.RowStyles.Clear(); // Don't include the empty row at start
            // Columns hold event, message and timestamp; the middle column takes 100 percent of
            // the leftover width so long messages wrap there.
            this.detailedContentTable.ColumnCount = 3;
            this.detailedContentTable.ColumnStyles.Add(new ColumnStyle());
            this.detailedContentTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            this.detailedContentTable.ColumnStyles.Add(new ColumnStyle());

            // RowCount is read as soon as Start returns, so only rows that OnEvent added before
            // then count against the no-events message.
            TestResultIterator testResultIterator = new TestResultIterator(multiPassTestRun, script, this);
            testResultIterator.Start();

            //If there was no test event sent, say so.
            if (this.detailedContentTable.RowCount == 0)
            {
                SmartLabel label = new SmartLabel();
                label.AutoSize = true;
                label.Text = MeldanixLocalization.GetString("TestResultsPage.NoTestEvents");
                this.detailedContentTable.Controls.Add(label, 0, this.detailedContentTable.RowCount);
            }

            // The table goes into a new bottom row of this control; HideDetailContent removes it
            // and decrements RowCount to match.
            Controls.Add(this.detailedContentTable, 0, this.RowCount++);

            // With multiple passes the title is rebuilt with the same offset rule, but with the
            // hide-details text as the link.
            if (script.passes() > 1)
            {
                titleLinkLabel.Text = multiPassTestRun.testRunSpec().test().localizedName();
                titleLinkLabel.Text += " [";
                int startLink = titleLinkLabel.Text.Length;
                int linkLength;
                {
                    string showDetails = MeldanixLocalization.GetString("TestResultsPage.HideDetails");
                    linkLength = showDetails.Length;
                    titleLinkLabel.Text += showDetails + "]";
                }
                titleLinkLabel.LinkArea = new LinkArea(startLink, linkLength);
            }
        }



        /// <summary>
        /// Removes and disposes the table and sets the field to null, so the next ShowDetailContent
        /// rebuilds all rows through a new iterator. It then restores the show-details link
        /// whatever the pass count.
        /// </summary>
        public void HideDetailContent()
        {
            if (this.detailedContentTable == null) { return; }

            Controls.Remove(this.detailedContentTable);
            this.RowCount--;
            this.detailedContentTable.Dispose();
            if (this.detailedContentTable != null)
            {
                this.detailedContentTable = null;
            }

            titleLinkLabel.Text = multiPassTestRun.testRunSpec().test().localizedName();
            titleLinkLabel.Text += " [";
            int startLink = titleLinkLabel.Text.Length;
            int linkLength;
            {
                string showDetails = MeldanixLocalization.GetString("TestResultsPage.ShowDetails");
                linkLength = showDetails.Length;
                titleLinkLabel.Text += showDetails + "]";
            }
            titleLinkLabel.LinkArea = new LinkArea(startLink, linkLength);
        }

        #endregion Callbacks

        #region ITestResultHandler Methods

        /// <summary>
        /// The handler's return value is always true; test-level notifications add nothing to this
        /// view.
        /// </summary>
        public bool OnTest(string TestName, asapi.TestResult overallTestResult, string ErrorCode, Test test, Device device)
        {
            //Ignore this feedback
            return true;
        }

        public bool OnTestExit()
        {
            //Ignore this feedback
            return true;
        }

        /// <summary>
        /// Adds one three-cell row per event. In multi-pass scripts, TEST_NOT_STARTED and
        /// TEST_STARTED events first add a bold pass header row.
        /// </summary>
        public bool OnEvent(string Event, string Message, System.DateTime Timestamp, uint passNumber, asapi.TestResult passTestResult, UIEventType UIEventType)
        {
            bool writePassHeader = false;
            if (UIEventType == UIEventType.TEST_NOT_STARTED || UIEventType == UIEventType.TEST_STARTED)
            {
                writePassHeader = true;
            }
            Padding padding;
            // A 10-pixel bottom margin after finished or not-started events separates one pass's
            // rows from the next.
            if (UIEventType == UIEventType.TEST_FINISHED || UIEventType == UIEventType.TEST_NOT_STARTED)
            {
                padding = new Padding(3, 3, 3, 10);
            }
            else
            {
                padding = new Padding(3, 3, 3, 3);
            }

            if (script.passes() > 1)
            {
                if (writePassHeader)
                {
                    SmartLabel label2 = new SmartLabel();
                    label2.Margin = padding;
                    label2.AutoSize = true;
                        label2.SmartFont = new SmartFont(SmartFontStyle.Bold);
                        // The localized pattern receives the pass number and the total pass count,
                        // e.g. pass 2 and 5, and a colon is appended.
                        label2.Text = string.Format(MeldanixLocalization.GetString("TestRunningPage.loopCount"), passNumber, script.passes()) + ": ";
                    this.detailedContentTable.Controls.Add(label2, 0, this.detailedContentTable.RowCount);
                    this.detailedContentTable.RowCount++;
                }
            }

            SmartLabel label = new SmartLabel();
            // The event name is indented 50 pixels beyond the header margin so the rows sit under
            // their pass header.
            label.Margin = new Padding(padding.Left + 50, padding.Top, padding.Right, padding.Bottom);
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            label.Text = Event;
            this.detailedContentTable.Controls.Add(label, 0, this.detailedContentTable.RowCount);

            label = new SmartLabel();
            label.Margin = new Padding(padding.Left + 10, padding.Top, padding.Right, padding.Bottom);
            // AutoSize is off and AutoSizeVertical is on, so the message keeps the column width
            // and grows in height.
            label.AutoSize = false;
            label.AutoSizeVertical = true;
            label.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            label.Text = Message;
            this.detailedContentTable.Controls.Add(label, 1, this.detailedContentTable.RowCount);

            // Only the finished event's message is bold and takes the color of that pass's result.
            if (UIEventType == UIEventType.TEST_FINISHED)
            {
                label.ApplyDialogStyle = false;
                label.SmartFont = new SmartFont(SmartFontStyle.Bold);
                label.SmartColor = TestResultUtility.GetColorFromTestResult(passTestResult);
            }

            label = new SmartLabel();
            label.Margin = padding;
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            label.Text = Timestamp.ToString();
            this.detailedContentTable.Controls.Add(label, 2, this.detailedContentTable.RowCount);
            // RowCount is increased only after all three cells are placed, so they share one row
            // and the next event starts below.
            this.detailedContentTable.RowCount++;
            return true;
        }

        /// <summary>
        /// Tips are not shown in this view.
        /// </summary>
        public bool OnTip(TipType tipType, string Text, string ExtendedText)
        {
            //Ignore this feedback
            return true;
        }

        #endregion ITestResultHandler Methods
    }
}
