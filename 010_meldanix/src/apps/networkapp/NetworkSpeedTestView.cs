/*
 * Runs network download and latency tests against an address the user types, and optionally
 * against a fixed comparison site, and shows both side by side in a results grid. Clicking Test
 * validates the inputs, locks the controls, rebuilds the grid headers and queues one thread-pool
 * work item per site, each carrying a snapshot of the settings. Each work item measures on a pool
 * thread, then hands its data back to the UI thread, which fills that site's column. A counter of
 * outstanding work items decides when the controls are unlocked again, and the user site's
 * averages are also kept in two public fields.
 */
using System;
using System.Web;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using meldanix.views;
using meldanix.views.custom.utilities;
using meldanix.views.custom.controls;
using meldanix.models.properties;
using meldanix.helpers;
using meldanix.helpers.externalinterfaces;
using meldanix.controllers;


namespace meldanix.apps.networkapp
{
	public class NetworkSpeedTestView : System.Windows.Forms.Form
	{
        /// <summary>
        /// Number of queued tests whose results have not been shown yet. It is raised in the Start
        /// methods and lowered in SetResults, and both run on the UI thread, so the field is only
        /// touched there. When it returns to zero the inputs are unlocked.
        /// </summary>
        private int TestCounterToEnableButton = 0;

        static private MeldanixLog LOG = MeldanixLog.GetLogger(typeof(NetworkSpeedTestView));

        private System.ComponentModel.IContainer components;
        private DoubleBufferedTableLayoutPanel tlpSpeedTests;
        private CurvedContainerPanel bandwidthPanel;
        private CurvedContainerPanel resultsPanel;
        private DoubleBufferedPanel topPanel;
        private SmartButton btnGo;
        private TextBox tbURL;
        private SmartLabel urlDownloadLabel;
        private SmartLabel iterationLabel;
        private TextBox tbIterations;
        private DoubleBufferedTableLayoutPanel tlpResults;
        private SmartGroupBox gbVersus;
        private SmartRadioButton rbYahoo;
        private SmartRadioButton rbGoogle;
        private SmartRadioButton rbNone;
        private SmartCheckBox chkLatency;
        private SmartCheckBox chkDownload;
        /// <summary>
        /// Current comparison-site choice. The radio handlers change it, and StartControlURLThread
        /// reads its eValue and url.
        /// </summary>
        private URLControlValues m_urlControlValues = new URLControlValues();
        private SmartLabel testStatus;
        private SmartLabel dataStatus;
        private SmartLabel invalidTest;
        private SmartLabel invalidIteration;

        /// <summary>
        /// Averages for the user's own address only, left at -1 until such a test finishes. The
        /// comparison site never writes them.
        /// </summary>
        public long saveDownloadSpeed = -1;
        public double saveLatency = -1;

        /// <summary>
        /// Column header labels are kept as fields so each grid rebuild re-adds the same instances,
        /// and the radio handlers can retitle the comparison column at any time.
        /// </summary>
        private SmartLabel m_UsersURL = new SmartLabel ();
        private SmartLabel m_ControlURL = new SmartLabel();

		public NetworkSpeedTestView()
		{
			InitializeComponent();
            // Uses the running executable's associated icon as the window icon.
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);

		}

        /// <summary>
        /// Order matters here: the address text and the comparison choice are set before
        /// InitResultsPanel, because the column headers copy tbURL.Text and DisplayName when they
        /// are built.
        /// </summary>
        private void NetworkSpeedTestView_Load(object sender, EventArgs e)
        {
            CenterToParent();
            this.Text = MeldanixLocalization.GetString("Network.Title.SpeedTest");
            this.Font = SmartFont.DefaultFont;
            this.tbURL.Text = "www.yahoo.com";
            this.tbIterations.Text = "10";

            InitBandwidthPanel();
            InitCompareGroup();
            InitResultsPanel();
        }

        private void InitCompareGroup()
        {
            this.gbVersus.Text = "Compare Against";
            this.rbYahoo.Text = URLControlValues.Yahoo;
            this.rbGoogle.Text = URLControlValues.Google;
            this.rbNone.Text = URLControlValues.None;
            // Checking rbNone may raise rbNone_CheckedChanged. The explicit IsNone call sets the
            // same state whether or not the event fired.
            this.rbNone.Checked = true;
            m_urlControlValues.IsNone();
        }

        private void InitBandwidthPanel()
        {
            this.bandwidthPanel.BrushType = meldanix.views.custom.controls.CurvedContainerPanel.BRUSH_TYPE.GRADIENT_BRUSH;
            this.bandwidthPanel.GradientBackgroundColorStart = Color.FromArgb(229, 229, 229);
            this.bandwidthPanel.GradientBackgroundColorEnd = Color.FromArgb(207, 207, 207);
            this.bandwidthPanel.BorderWidth = 0;
            this.bandwidthPanel.GradientAngle = 260;
            this.iterationLabel.Text = "Number of times to run the test:";
            this.chkDownload.Text = "Download Test";
            this.chkLatency.Text = "Round Trip Latency Test";
            this.chkDownload.Checked = true;
            this.chkLatency.Checked = true;
        }

        private void InitResultsPanel()
        {
            this.resultsPanel.Curve = meldanix.views.custom.utilities.GraphicsUtility.CurveType.None;
            this.resultsPanel.BorderWidth = 0;
            this.resultsPanel.GradientAngle = 260;

            this.tlpResults.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.tlpResults.BackColor = System.Drawing.Color.White;

            LoadResultTableColumnHeaders();
            LoadResultTableRowHeaders();
        }

        /// <summary>
        /// Builds row 0 of the grid: an empty corner cell in column 0, the user's address in column
        /// 1 and the comparison site's name in column 2, matching the columns UpdateSpeed writes
        /// to.
        /// </summary>
        private void LoadResultTableColumnHeaders()
        {
            int col = 0;
            int row = 0;
            SmartLabel lbl = new SmartLabel();
            lbl.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            lbl.AutoSize = true;
            lbl.Text = "";
            this.tlpResults.Controls.Add(lbl, col++, row);
            m_UsersURL.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            m_UsersURL.AutoSize = true;
            m_UsersURL.SmartFont = new SmartFont(SmartFontSize.Small_2, SmartFontStyle.Bold);
            m_UsersURL.TextAlign = ContentAlignment.MiddleCenter;
            m_UsersURL.Text = tbURL.Text;
            this.tlpResults.Controls.Add(m_UsersURL, col++, row);
            m_ControlURL.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            m_ControlURL.AutoSize = true;
            m_ControlURL.SmartFont = new SmartFont(SmartFontSize.Small_2, SmartFontStyle.Bold);
            m_ControlURL.TextAlign = ContentAlignment.MiddleCenter;
            m_ControlURL.Text = m_urlControlValues.DisplayName;
            this.tlpResults.Controls.Add(m_ControlURL, col++, row);
        }

        /// <summary>
        /// Puts labels in column 0 for rows 1 to 4. SetResults fills the same four rows, in the
        /// same order, for each site's column.
        /// </summary>
        private void LoadResultTableRowHeaders()
        {
            int col = 0;
            int row = 1;
            SmartLabel lbl = new SmartLabel();
            lbl.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            lbl.AutoSize = true;
            lbl.Text = "Bytes Downloaded";
            lbl.SmartFont = new SmartFont(SmartFontSize.Small_2, SmartFontStyle.Bold);
            this.tlpResults.Controls.Add(lbl, col, row++);
            lbl = new SmartLabel();
            lbl.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            lbl.AutoSize = true;
            lbl.SmartFont = new SmartFont(SmartFontSize.Small_2, SmartFontStyle.Bold);
            lbl.Text = "Ave: Download Speed/Hour";
            this.tlpResults.Controls.Add(lbl, col, row++);
            lbl = new SmartLabel();
            lbl.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            lbl.AutoSize = true;
            lbl.SmartFont = new SmartFont(SmartFontSize.Small_2, SmartFontStyle.Bold);
            lbl.Text = "Ave: Latency in seconds";
            this.tlpResults.Controls.Add(lbl, col, row++);
            lbl = new SmartLabel();
            lbl.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            lbl.AutoSize = true;
            lbl.SmartFont = new SmartFont(SmartFontSize.Small_2, SmartFontStyle.Bold);
            lbl.Text = "Ave: Packets Lost";
            this.tlpResults.Controls.Add(lbl, col, row++);
        }

        /// <summary>
        /// DataValid runs first so its error labels can show. On success they are hidden further
        /// down.
        /// </summary>
        private void btnGo_Click(object sender, EventArgs e)
        {
            if (!DataValid())
            {
                return;
            }

            // nothing to test: no address entered and no comparison site chosen
            if ((tbURL.Text == null || tbURL.Text.Length == 0) && m_urlControlValues.eValue == URLControlValues.URLControlGroup.none)
            {
                return;
            }

		    btnGo.Enabled = false;
            tbURL.Enabled = false;
            tbIterations.Enabled = false;
            chkDownload.Enabled = false;
            chkLatency.Enabled = false;
            gbVersus.Enabled = false;
            testStatus.Visible = true;
            invalidIteration.Visible = false;
            invalidTest.Visible = false;

            this.Cursor = Cursors.WaitCursor;
            // Clearing removes the old results, and the headers are rebuilt so the user column
            // shows the address as it is typed now.
            this.tlpResults.Controls.Clear();
            LoadResultTableColumnHeaders();
            LoadResultTableRowHeaders(); 
   
            // Each Start method increments the counter before queuing. Results come back through
            // Invoke, which cannot run until this handler returns, so both increments land before
            // either decrement.
            StartControlURLThread();
            StartUserURLThread();
        }

        /// <summary>
        /// Skipped when no comparison site is chosen, so only the user column gets results. The
        /// checkbox states and iteration text are copied here on the UI thread, because the pool
        /// thread reads only this data object.
        /// </summary>
        private void StartControlURLThread()
        {
            if (m_urlControlValues.eValue == URLControlValues.URLControlGroup.none)
            {
                return;
            }

            TestCounterToEnableButton++;
            MyThreadPoolSpeedData threaddata = new MyThreadPoolSpeedData();
            threaddata.runLatencyTest = this.chkLatency.Checked;
            threaddata.runDownloadTest = this.chkDownload.Checked;
            threaddata.IsUrlControl = true;
            threaddata.view = this;
            threaddata.url = m_urlControlValues.url;
            threaddata.iteration = this.tbIterations.Text;

            WaitCallback threadDelegate = new WaitCallback(CalculateSpeed);
            ThreadPool.QueueUserWorkItem(threadDelegate, threaddata);
        }

        /// <summary>
        /// Does the same as the comparison start, but for the typed address. IsUrlControl is left
        /// unset, and UpdateSpeed sends results to column 1 when it is false.
        /// </summary>
        private void StartUserURLThread()
        {
            if (tbURL.Text == null || tbURL.Text.Length == 0)
            {
                return;
            }
            TestCounterToEnableButton++;
            MyThreadPoolSpeedData threaddata = new MyThreadPoolSpeedData();
            threaddata.runLatencyTest = this.chkLatency.Checked;
            threaddata.runDownloadTest = this.chkDownload.Checked;
            threaddata.view = this;
            threaddata.url = this.tbURL.Text;
            threaddata.iteration = this.tbIterations.Text;

            WaitCallback threadDelegate = new WaitCallback(CalculateSpeed);
            ThreadPool.QueueUserWorkItem(threadDelegate, threaddata);
        }

        /// <summary>
        /// Runs on a pool thread: it performs whichever measurements were chosen, then passes the
        /// data object back for display. The iteration text was already checked by DataValid.
        /// </summary>
        private void CalculateSpeed(object state)
        {
            MyThreadPoolSpeedData threaddata = (MyThreadPoolSpeedData)state;

            if (threaddata.runDownloadTest)
            {
                threaddata.AveDownloadSpeed();
            }
            if (threaddata.runLatencyTest)
            {
                threaddata.AveLatency();
            }

            threaddata.view.ThreadPoolSafeSpeedTestUpdate(new object[] { threaddata });
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Marshals a result onto the UI thread. values is wrapped in a new array so that Invoke
        /// passes it as the single argument instead of spreading its elements. Exceptions from the
        /// update are logged and not rethrown.
        /// </summary>
        private void ThreadPoolSafeSpeedTestUpdate(object[] values)
        {
            try
            {
                //if the control was created by an object we need to step back to it's thread to execute this delegate.
                if (this.InvokeRequired)
                {
                    this.Invoke(new AsyncInvokeDelegate(ThreadPoolSafeSpeedTestUpdate), new object[] { values });
                }
                else
                {
                    MainController.Instance.AssertIsMainUIThread();
                    MyThreadPoolSpeedData data = (MyThreadPoolSpeedData)values[0];
                    UpdateSpeed(data);
                }
            }
            catch (Exception e)
            {
                LOG.Info("Swallowed exception: " + e);
                e.Message.ToString();
            }
        }

        /// <summary>
        /// Chooses the column: 2 for the comparison site, 1 for the typed address. Only the typed
        /// address is saved, with latency divided by 1000.0 to give seconds, so an average of 250
        /// becomes 0.25.
        /// </summary>
        private void UpdateSpeed(MyThreadPoolSpeedData data)
        {
            int column = 0;
            if (data.IsUrlControl)
            {
                column = 2;
            }
            else
            {
                saveDownloadSpeed = data.downloadStats.AveBytesPerHour;
                saveLatency = data.latencyStats.RoundTripAverage / 1000.0;
                column = 1;
            }
            this.SetResults(data.downloadStats, data.latencyStats, column);
        }

        /// <summary>
        /// Decrements the counter first, then writes rows 1 to 4 of column col, and unlocks the
        /// inputs once no test is outstanding.
        /// </summary>
        private void SetResults(DownloadSpeedStatistics dss, LatencySpeedStatistics lss, int col)
        {
            int row = 1;
            TestCounterToEnableButton--;
            SmartLabel lbl = new SmartLabel();
            lbl.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            lbl.AutoSize = true;
            lbl.TextAlign = ContentAlignment.MiddleCenter;
            // The format {0:0,0} has two digit placeholders, so zero would print as 00, and zero
            // is written directly instead. 1234567 becomes 1,234,567 with the culture's group
            // separator.
            if (dss.totalBytesDownloaded == 0)
            {
                lbl.Text = "0";
            }
            else
            {
                lbl.Text = String.Format("{0:0,0}", dss.totalBytesDownloaded);
            }
            lbl.SmartFont = new SmartFont(SmartFontSize.Small_2);
            this.tlpResults.Controls.Add(lbl, col, row++);
            lbl = new SmartLabel();
            lbl.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            lbl.AutoSize = true;
            lbl.TextAlign = ContentAlignment.MiddleCenter;
            if (dss.AveBytesPerHour == 0)
            {
                lbl.Text = "0";
            }
            else
            {
                lbl.Text = String.Format("{0:0,0}", dss.AveBytesPerHour);
            }
            lbl.SmartFont = new SmartFont(SmartFontSize.Small_2);
            this.tlpResults.Controls.Add(lbl, col, row++);
            lbl = new SmartLabel();
            lbl.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            lbl.AutoSize = true;
            lbl.TextAlign = ContentAlignment.MiddleCenter;
            // A zero average with no loss means the reply came in under a millisecond. 100 percent
            // loss means no replies, shown as a possible firewall block. Otherwise the average is
            // divided by 1000 to match the seconds row header.
            if (lss.RoundTripAverage == 0 && lss.PacketLossStatistics == 0)
            {
                lbl.Text = "<1 ms response time";
            }
            else if (lss.PacketLossStatistics == 100)
            {
                lbl.Text = "Could be blocked by remote computer's firewall";
            }
            else
            {
                double theAverage = lss.RoundTripAverage / 1000;
                lbl.Text = theAverage.ToString();
            }
            lbl.SmartFont = new SmartFont(SmartFontSize.Small_2);
            this.tlpResults.Controls.Add(lbl, col, row++);
            lbl = new SmartLabel();
            lbl.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            lbl.AutoSize = true;
            lbl.TextAlign = ContentAlignment.MiddleCenter;
            lbl.Text = lss.PacketLossStatistics.ToString() + " %";
            lbl.SmartFont = new SmartFont(SmartFontSize.Small_2);
            this.tlpResults.Controls.Add(lbl, col, row++);

            // ONLY enable the button after everyone is finished
            if (TestCounterToEnableButton == 0)
            {
                btnGo.Enabled = true;
                tbURL.Enabled = true;
                tbIterations.Enabled = true;
                chkDownload.Enabled = true;
                chkLatency.Enabled = true;
                gbVersus.Enabled = true;
                testStatus.Visible = false;
                this.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Each radio handler ignores Checked, so it runs both when its button is checked and when
        /// it is unchecked. It updates the comparison choice and the comparison column header.
        /// </summary>
        private void rbNone_CheckedChanged(object sender, System.EventArgs e)
        {
            m_urlControlValues.IsNone();
            m_ControlURL.Text = m_urlControlValues.DisplayName;
        }

        private void rbGoogle_CheckedChanged(object sender, System.EventArgs e)
        {
            m_urlControlValues.IsGoogle();
            m_ControlURL.Text = m_urlControlValues.DisplayName;
        }

        private void rbYahoo_CheckedChanged(object sender, System.EventArgs e)
        {
            m_urlControlValues.IsYahoo();
            m_ControlURL.Text = m_urlControlValues.DisplayName;
        }

        /// <summary>
        /// Checks both rules, so both error labels can show at once. The iteration text must parse
        /// as a positive int: "abc" throws FormatException, "99999999999" throws OverflowException,
        /// and "0" or "-3" parse but fail the num &lt;= 0 test.
        /// </summary>
        private bool DataValid()
        {
            bool retVal = true;
            int num = 0;
            // Iterations
            try
            {
                num = Convert.ToInt32(tbIterations.Text);
            }
            catch (OverflowException e)
            {
                LOG.Info("Swallowed exception: " + e);
                retVal = false;
            }
            catch (FormatException e)
            {
                LOG.Info("Swallowed exception: " + e);
                retVal = false;
            }
            if (!retVal || num <= 0)
            {
                invalidIteration.Visible = true;
                retVal = false;
            }

            // At least one of the two tests must be selected.
            if (!chkDownload.Checked && !chkLatency.Checked)
            {
                invalidTest.Visible = true;
                retVal = false;
            }
            return retVal;
        }

		#region Windows Form Designer generated code

		/// <summary>
		/// Disposes the components held by the designer container, then the form itself.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code

        /// <summary>
        /// Builds the layout: a two-row table with the input panel on top and a 3-column, 5-row
        /// results grid below. The Load handler later replaces several Text values set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.topPanel = new meldanix.views.custom.controls.DoubleBufferedPanel(this.components);
            this.tlpSpeedTests = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.bandwidthPanel = new meldanix.views.custom.controls.CurvedContainerPanel(this.components);
            this.invalidTest = new meldanix.views.custom.controls.SmartLabel();
            this.invalidIteration = new meldanix.views.custom.controls.SmartLabel();
            this.testStatus = new meldanix.views.custom.controls.SmartLabel();
            this.dataStatus = new meldanix.views.custom.controls.SmartLabel();
            this.chkLatency = new meldanix.views.custom.controls.SmartCheckBox();
            this.chkDownload = new meldanix.views.custom.controls.SmartCheckBox();
            this.gbVersus = new meldanix.views.custom.controls.SmartGroupBox();
            this.rbYahoo = new meldanix.views.custom.controls.SmartRadioButton();
            this.rbGoogle = new meldanix.views.custom.controls.SmartRadioButton();
            this.rbNone = new meldanix.views.custom.controls.SmartRadioButton();
            this.tbIterations = new System.Windows.Forms.TextBox();
            this.iterationLabel = new meldanix.views.custom.controls.SmartLabel();
            this.btnGo = new meldanix.views.custom.controls.SmartButton();
            this.tbURL = new System.Windows.Forms.TextBox();
            this.urlDownloadLabel = new meldanix.views.custom.controls.SmartLabel();
            this.resultsPanel = new meldanix.views.custom.controls.CurvedContainerPanel(this.components);
            this.tlpResults = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.topPanel.SuspendLayout();
            this.tlpSpeedTests.SuspendLayout();
            this.bandwidthPanel.SuspendLayout();
            this.gbVersus.SuspendLayout();
            this.resultsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.BackColor = System.Drawing.Color.Transparent;
            this.topPanel.Controls.Add(this.tlpSpeedTests);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(681, 377);
            this.topPanel.TabIndex = 1;
            // 
            // tlpSpeedTests
            // 
            this.tlpSpeedTests.BackColor = System.Drawing.Color.Transparent;
            this.tlpSpeedTests.ColumnCount = 1;
            this.tlpSpeedTests.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpSpeedTests.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpSpeedTests.Controls.Add(this.bandwidthPanel, 0, 0);
            this.tlpSpeedTests.Controls.Add(this.resultsPanel, 0, 1);
            this.tlpSpeedTests.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpSpeedTests.Location = new System.Drawing.Point(0, 0);
            this.tlpSpeedTests.Name = "tlpSpeedTests";
            this.tlpSpeedTests.RowCount = 2;
            this.tlpSpeedTests.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpSpeedTests.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpSpeedTests.Size = new System.Drawing.Size(681, 377);
            this.tlpSpeedTests.TabIndex = 0;
            // 
            // bandwidthPanel
            // 
            this.bandwidthPanel.Controls.Add(this.invalidTest);
            this.bandwidthPanel.Controls.Add(this.invalidIteration);
            this.bandwidthPanel.Controls.Add(this.testStatus);
            this.bandwidthPanel.Controls.Add(this.dataStatus);
            this.bandwidthPanel.Controls.Add(this.chkLatency);
            this.bandwidthPanel.Controls.Add(this.chkDownload);
            this.bandwidthPanel.Controls.Add(this.gbVersus);
            this.bandwidthPanel.Controls.Add(this.tbIterations);
            this.bandwidthPanel.Controls.Add(this.iterationLabel);
            this.bandwidthPanel.Controls.Add(this.btnGo);
            this.bandwidthPanel.Controls.Add(this.tbURL);
            this.bandwidthPanel.Controls.Add(this.urlDownloadLabel);
            this.bandwidthPanel.CustomBrush = null;
            this.bandwidthPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bandwidthPanel.GradientBackgroundColorEnd = System.Drawing.Color.White;
            this.bandwidthPanel.GradientBackgroundColorStart = System.Drawing.Color.Blue;
            this.bandwidthPanel.Location = new System.Drawing.Point(3, 3);
            this.bandwidthPanel.Name = "bandwidthPanel";
            this.bandwidthPanel.Size = new System.Drawing.Size(675, 182);
            this.bandwidthPanel.TabIndex = 0;
            // 
            // invalidTest
            // 
            this.invalidTest.ApplyDialogStyle = true;
            this.invalidTest.AutoSize = true;
            this.invalidTest.SmartColor = System.Drawing.Color.Red;
            this.invalidTest.Location = new System.Drawing.Point(23, 101);
            this.invalidTest.Name = "invalidTest";
            this.invalidTest.Size = new System.Drawing.Size(120, 17);
            this.invalidTest.TabIndex = 12;
            this.invalidTest.Text = "Please check one";
            this.invalidTest.Visible = false;
            // 
            // invalidIteration
            // 
            this.invalidIteration.ApplyDialogStyle = true;
            this.invalidIteration.AutoSize = true;
            this.invalidIteration.SmartColor = System.Drawing.Color.Red;
            this.invalidIteration.Location = new System.Drawing.Point(89, 78);
            this.invalidIteration.Name = "invalidIteration";
            this.invalidIteration.Size = new System.Drawing.Size(65, 17);
            this.invalidIteration.TabIndex = 11;
            this.invalidIteration.Text = "Not Valid";
            this.invalidIteration.Visible = false;
            //
            // testStatus
            // 
            this.testStatus.ApplyDialogStyle = true;
            this.testStatus.AutoSize = true;
            this.testStatus.Location = new System.Drawing.Point(21, 161);
            this.testStatus.Name = "testStatus";
            this.testStatus.Size = new System.Drawing.Size(267, 17);
            this.testStatus.TabIndex = 10;
            this.testStatus.Text = "Please Wait While we complete Testing...";
            this.testStatus.Visible = false;
            // 
            // dataStatus
            // 
            this.dataStatus.ApplyDialogStyle = true;
            this.dataStatus.AutoSize = true;
            this.dataStatus.Location = new System.Drawing.Point(90, 82);
            this.dataStatus.Name = "dataStatus";
            this.dataStatus.Size = new System.Drawing.Size(0, 17);
            this.dataStatus.TabIndex = 9;
            this.dataStatus.Visible = false;
            // 
            // chkLatency
            // 
            this.chkLatency.AutoSize = true;
            this.chkLatency.Location = new System.Drawing.Point(24, 137);
            this.chkLatency.Name = "chkLatency";
            this.chkLatency.Oversized = false;
            this.chkLatency.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.chkLatency.Size = new System.Drawing.Size(82, 21);
            this.chkLatency.TabIndex = 8;
            this.chkLatency.Text = "latency";
            this.chkLatency.UseVisualStyleBackColor = true;
            // 
            // chkDownload
            // 
            this.chkDownload.AutoSize = true;
            this.chkDownload.Location = new System.Drawing.Point(24, 118);
            this.chkDownload.Name = "chkDownload";
            this.chkDownload.Oversized = false;
            this.chkDownload.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.chkDownload.Size = new System.Drawing.Size(97, 21);
            this.chkDownload.TabIndex = 7;
            this.chkDownload.Text = "download";
            this.chkDownload.UseVisualStyleBackColor = true;
            // 
            // gbVersus
            // 
            this.gbVersus.Controls.Add(this.rbYahoo);
            this.gbVersus.Controls.Add(this.rbGoogle);
            this.gbVersus.Controls.Add(this.rbNone);
            this.gbVersus.Location = new System.Drawing.Point(363, 29);
            this.gbVersus.Name = "gbVersus";
            this.gbVersus.Size = new System.Drawing.Size(200, 102);
            this.gbVersus.TabIndex = 6;
            this.gbVersus.TabStop = false;
            this.gbVersus.Text = "groupBox1";
            // 
            // rbYahoo
            // 
            this.rbYahoo.AutoSize = true;
            this.rbYahoo.Location = new System.Drawing.Point(19, 71);
            this.rbYahoo.Name = "rbYahoo";
            this.rbYahoo.Oversized = false;
            this.rbYahoo.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.rbYahoo.Size = new System.Drawing.Size(95, 17);
            this.rbYahoo.TabIndex = 2;
            this.rbYahoo.TabStop = true;
            this.rbYahoo.Text = "radioButton3";
            this.rbYahoo.UseVisualStyleBackColor = true;
            this.rbYahoo.CheckedChanged += new System.EventHandler(this.rbYahoo_CheckedChanged);
            // 
            // rbGoogle
            // 
            this.rbGoogle.AutoSize = true;
            this.rbGoogle.Location = new System.Drawing.Point(19, 47);
            this.rbGoogle.Name = "rbGoogle";
            this.rbGoogle.Oversized = false;
            this.rbGoogle.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.rbGoogle.Size = new System.Drawing.Size(95, 17);
            this.rbGoogle.TabIndex = 1;
            this.rbGoogle.TabStop = true;
            this.rbGoogle.Text = "radioButton2";
            this.rbGoogle.UseVisualStyleBackColor = true;
            this.rbGoogle.CheckedChanged += new System.EventHandler(this.rbGoogle_CheckedChanged);
            // 
            // rbNone
            // 
            this.rbNone.AutoSize = true;
            this.rbNone.Location = new System.Drawing.Point(19, 23);
            this.rbNone.Name = "rbNone";
            this.rbNone.Oversized = false;
            this.rbNone.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.rbNone.Size = new System.Drawing.Size(95, 17);
            this.rbNone.TabIndex = 0;
            this.rbNone.TabStop = true;
            this.rbNone.Text = "radioButton1";
            this.rbNone.UseVisualStyleBackColor = true;
            this.rbNone.CheckedChanged += new System.EventHandler(this.rbNone_CheckedChanged);
            // 
            // tbIterations
            // 
            this.tbIterations.Location = new System.Drawing.Point(24, 78);
            this.tbIterations.Name = "tbIterations";
            this.tbIterations.Size = new System.Drawing.Size(59, 20);
            this.tbIterations.TabIndex = 5;
            // 
            // iterationLabel
            // 
            this.iterationLabel.ApplyDialogStyle = true;
            this.iterationLabel.AutoSize = true;
            this.iterationLabel.Location = new System.Drawing.Point(23, 60);
            this.iterationLabel.Name = "iterationLabel";
            this.iterationLabel.Size = new System.Drawing.Size(66, 17);
            this.iterationLabel.TabIndex = 3;
            this.iterationLabel.Text = "Iterations";
            // 
            // btnGo
            // 
            this.btnGo.ApplyDialogStyle = true;
            this.btnGo.Location = new System.Drawing.Point(233, 135);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new System.Drawing.Size(75, 23);
            this.btnGo.TabIndex = 2;
            this.btnGo.Text = "Test";
            this.btnGo.ToolTipText = "";
            this.btnGo.UseVisualStyleBackColor = true;
            this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
            // 
            // tbURL
            // 
            this.tbURL.Location = new System.Drawing.Point(24, 37);
            this.tbURL.Name = "tbURL";
            this.tbURL.Size = new System.Drawing.Size(248, 20);
            this.tbURL.TabIndex = 1;
            // 
            // urlDownloadLabel
            // 
            this.urlDownloadLabel.ApplyDialogStyle = true;
            this.urlDownloadLabel.AutoSize = true;
            this.urlDownloadLabel.Location = new System.Drawing.Point(21, 19);
            this.urlDownloadLabel.Name = "urlDownloadLabel";
            this.urlDownloadLabel.Size = new System.Drawing.Size(217, 17);
            this.urlDownloadLabel.TabIndex = 0;
            this.urlDownloadLabel.Text = "Please enter a web or IP address";
            // 
            // resultsPanel
            // 
            this.resultsPanel.Controls.Add(this.tlpResults);
            this.resultsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultsPanel.GradientBackgroundColorEnd = System.Drawing.Color.White;
            this.resultsPanel.GradientBackgroundColorStart = System.Drawing.Color.Blue;
            this.resultsPanel.Location = new System.Drawing.Point(3, 191);
            this.resultsPanel.Name = "resultsPanel";
            this.resultsPanel.Size = new System.Drawing.Size(675, 183);
            this.resultsPanel.TabIndex = 1;
            //
            // tlpResults
            // 
            this.tlpResults.BackColor = System.Drawing.Color.Transparent;
            this.tlpResults.ColumnCount = 3;
            this.tlpResults.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpResults.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpResults.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpResults.Location = new System.Drawing.Point(0, 0);
            this.tlpResults.Name = "tlpResults";
            this.tlpResults.RowCount = 5;
            this.tlpResults.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpResults.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpResults.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpResults.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpResults.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpResults.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpResults.Size = new System.Drawing.Size(675, 183);
            this.tlpResults.TabIndex = 0;
            // 
            // NetworkSpeedTestView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(681, 377);
            this.Controls.Add(this.topPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "NetworkSpeedTestView";
            this.ShowIcon = false;
            this.Text = "NetworkSpeedTestView";
            this.Load += new System.EventHandler(this.NetworkSpeedTestView_Load);
            this.topPanel.ResumeLayout(false);
            this.tlpSpeedTests.ResumeLayout(false);
            this.bandwidthPanel.ResumeLayout(false);
            this.bandwidthPanel.PerformLayout();
            this.gbVersus.ResumeLayout(false);
            this.gbVersus.PerformLayout();
            this.resultsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
		#endregion
    }
}
