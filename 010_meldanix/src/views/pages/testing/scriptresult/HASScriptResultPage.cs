/*
 * Builds a read-only results page for a finished test script. The parameterless constructor runs
 * the designer layout, then fills in localized text and icons and decides which quick links to
 * show. The container constructor walks the script's multi-pass test runs in order. It adds a
 * device header row whenever the device changes and one shaded result row per run, each filled by
 * an iterator that is started at once. The quick links open a detailed log dialog, go to the home
 * page, exit, or launch an external feedback command read from an app setting. One summary dialog
 * is shared by every row and disposed with the page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;

using asapi;

using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.controllers.actions.utility;
using meldanix.models;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.models.script.scriptresult;
using meldanix.models.test;
using meldanix.models.version;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using meldanix.views.pages.testing.scriptrunning;

using log4net;

namespace meldanix.views.pages.testing.scriptresult
{
	public class HASScriptResultPage : UserControl
	{
		private static ILog __log = null;
		/// <summary>
		/// Creates the logger lazily on first use and reuses it after that.
		/// </summary>
		private static ILog LOG
		{
			get
			{
				if (__log == null)
					__log = LogManager.GetLogger(typeof(HASScriptResultPage));
				return __log;
			}
		}

		/// <summary>
		/// These four fields are set only by the container constructor, so a page built with the
		/// parameterless constructor keeps them null.
		/// </summary>
		private UIScriptContainer uiScriptContainer = null;
		private Script script = null;
		private Device device = null;
		private TestRunSummaryDialog testRunSummaryDialog = null;

		public HASScriptResultPage()
		{
			InitializeComponent();

			this.additionalInfoLabel.SmartFont = new SmartFont(SmartFontSize.Header_4, SmartFontStyle.Bold);
			this.testResultInformation.SmartFont = new SmartFont(SmartFontSize.Header_2);
			this.additionalInfoImage.Image = ImageManager.GetImage32("system_information");
			this.additionalInfoLabel.Text = MeldanixLocalization.GetString("TestResultsPage.additionalInformation");
			this.testResultInformation.Text = MeldanixLocalization.GetString("TestResultsPage.testResults");

			this.quickLinksBox.Text = MeldanixLocalization.GetString("CUIWindow.quickLink");
			
			this.testLogLink.Text = MeldanixLocalization.GetString("TestResultsPage.helpCtrLogLink");
			this.testLogLinkImage.Image = ImageManager.GetImage32("log");
			this.previousPageLink.Text = MeldanixLocalization.GetString("TestResultsPage.returnToPreviousDeviceCategory");
			// Right-to-left languages mirror the back arrow so it still points toward the previous
			// page.
			if (!MeldanixLocalization.IsRTLLanguage)
			{
				this.previousPageLinkImage.Image = ImageManager.GetImage32("arrow_left");
			}
			else
			{
				this.previousPageLinkImage.Image = ImageManager.GetImage32("arrow_right");
			}
			this.exitLink.Text = MeldanixLocalization.GetString("CUIWindow.exit");
			this.exitLinkImage.Image = ImageManager.GetImage32("error-2");

			// With the "fh" command-line option, the back link and its icon are hidden.
			if (MainController.Instance.CommandLineManager.HasGivenOption("fh"))
			{
				this.previousPageLink.Visible = this.previousPageLinkImage.Visible = false;
			}

			string _sendFeedBackCommand = AppSetting.SHOW_SCRIPTRESULT_SENDFEEDBACK.StringValue;
			// The feedback link is hidden when the setting is empty or the OS major version is XP.
			// Otherwise the command string goes into the Tag of both controls, because the click
			// handler reads it from whichever control raised the event.
			if ((string.IsNullOrEmpty(_sendFeedBackCommand)) || OperatingSystem.getCurrentOperatingSystemMajor().operatorEquals(OperatingSystemMajorVersion.WIN_XP()))
			{
				feedbackLink.Visible = false;
				feedbackLinkImage.Visible = false;
			}
			else
			{
				feedbackLink.Text = MeldanixLocalization.GetString("TestResultsPage.sendFeedbackToHP");
				feedbackLink.Tag = _sendFeedBackCommand;
				feedbackLinkImage.Tag = _sendFeedBackCommand;
                feedbackLinkImage.Image = ImageManager.GetImage("hpInventSmallInvert");
			}
		}
		
		/// <summary>
		/// Chains to the parameterless constructor first, so the designer rows 0 and 1 (title and
		/// separator) exist before any result rows are appended.
		/// </summary>
		public HASScriptResultPage(UIScriptContainer uiScriptContainer) :
			this()
		{
			List<ITestNameHolder> testRows = new List<ITestNameHolder>();

			this.uiScriptContainer = uiScriptContainer;
			this.script = uiScriptContainer.Script;
			this.device = uiScriptContainer.Device;

			this.testRunSummaryDialog = new TestRunSummaryDialog(this.script);

			Device lastDevice = null;
			bool startWithWhiteColor = false;
			// Example: runs on devices A, A, B give a header for A, rows shaded false and true,
			// then a header for B and a row shaded false, because each header resets the shading.
			for (uint testRunIndex = 0; testRunIndex < this.script.multiPassTestRunCount(); testRunIndex++)
			{
				MultiPassTestRun testRun = this.script.multiPassTestRunAtIndex(testRunIndex);
				if ((lastDevice == null) || (lastDevice.guid() != testRun.testRunSpec().device().guid()))
				{
					lastDevice = testRun.testRunSpec().device();
					DeviceHeaderControl deviceHeaderControl = new DeviceHeaderControl(lastDevice);
					deviceHeaderControl.Dock = DockStyle.Fill;
					// RowCount++ uses the current count as the new row's index and then grows the
					// table, so rows are appended strictly in order.
					this.testResultPanel.Controls.Add(deviceHeaderControl, 0, this.testResultPanel.RowCount++);
					this.testResultPanel.RowStyles.Add(new RowStyle());
					startWithWhiteColor = false;

					// Duplicate names are fixed within each device group just before its list is
					// cleared. At the first header the list is still empty.
					TestUtility.FixTestNamesWhenDuplicates(testRows);
					testRows.Clear();
				}
				TestResultRowControl testResultRowControl = new TestResultRowControl(testRun, startWithWhiteColor);
				
				// The iterator is started right away, while the row is being built and before it
				// is added to the panel.
				TestResultIterator presenter = new TestResultIterator(testRun, this.script, testResultRowControl);
				presenter.Start();

				// Every row gets the same summary dialog instance, which Dispose releases.
				testResultRowControl.TestRunSummaryDialog = this.testRunSummaryDialog;
				testResultRowControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				this.testResultPanel.RowStyles.Add(new RowStyle());
				this.testResultPanel.Controls.Add(testResultRowControl, 0, this.testResultPanel.RowCount++);
				testRows.Add(testResultRowControl);
				startWithWhiteColor = !startWithWhiteColor;
			}

			// Fixes duplicate names in the last device group, which no later header triggers.
			TestUtility.FixTestNamesWhenDuplicates(testRows);
		}

		private void testLogLinkImage_MouseEnter(object sender, EventArgs e)
		{
			this.testLogLinkImage.StartGrow();
		}

		private void testLogLinkImage_MouseLeave(object sender, EventArgs e)
		{
			this.testLogLinkImage.StartShrink();
		}

		private void previousPageLinkImage_MouseEnter(object sender, EventArgs e)
		{
			this.previousPageLinkImage.StartGrow();
		}

		private void previousPageLinkImage_MouseLeave(object sender, EventArgs e)
		{
			this.previousPageLinkImage.StartShrink();
		}

		private void exitLinkImage_MouseEnter(object sender, EventArgs e)
		{
			this.exitLinkImage.StartGrow();
		}

		private void exitLinkImage_MouseLeave(object sender, EventArgs e)
		{
			this.exitLinkImage.StartShrink();
		}

		private void feedbackImage_MouseEnter(object sender, EventArgs e)
		{
			this.feedbackLinkImage.StartGrow();
		}

		private void feedbackLinkImage_MouseLeave(object sender, EventArgs e)
		{
			this.feedbackLinkImage.StartShrink();
		}

		private void testLogLinkImage_Click(object sender, EventArgs e)
		{
			// Shown modally with whatever script and device the page holds.
			DetailedHTMLTestLogForm detailedHTMLTestLogForm = new DetailedHTMLTestLogForm(this.script, this.device);
			detailedHTMLTestLogForm.ShowDialog();
		}

		private void previousPageLinkImage_Click(object sender, EventArgs e)
		{
			MainController.Instance.ActionManager.Execute(new ShowHomePage());
		}

		private void exitLinkImage_Click(object sender, EventArgs e)
		{
			MainController.Instance.ActionManager.Execute(new ExitAction(true));
		}

		private void feedbackLinkImage_Click(object sender, EventArgs e)
		{
			Control control = (Control)sender;
			// The Tag holds the setting's command string, with environment variables expanded here
			// at click time.
			string _sendFeedBackAppPath = System.Environment.ExpandEnvironmentVariables(control.Tag as string);
			string sendfeedbackScriptName = "PelviMex";
			string sendfeedbackScriptVersion = "1.0";
			string productName;
			// The product name comes from the script description, else the device name, else the
			// control's own Name.
			if (script != null)
			{
				productName = this.script.description();
			}
			else if (device != null)
			{
				productName = this.device.name();
			}
			else
			{
				productName = this.Name;
			}

			if (productName != null)
			{
				// Strips double quotes so the name cannot end the quoted first argument early.
				productName = productName.Replace("\"", "");
			}

			// Example: description My Laptop gives arguments "My Laptop" 1.0 PelviMex followed by
			// the version number and dark.
			string _sendFeedBackArgs = "\"" + productName + "\" " + sendfeedbackScriptVersion + " " + sendfeedbackScriptName + " " + VersionUtility.GetMajorMinorBuildIDRevisionNumberOnly() + " dark";
			LOG.Debug("Feedback Arguments: " + _sendFeedBackArgs);

			// A launch failure is only logged with the path and arguments; nothing is shown to the
			// user.
			try
			{
				Process.Start(_sendFeedBackAppPath, _sendFeedBackArgs);
			}
			catch (Exception exception)
			{
				LOG.Error("Send Feedback failed in ScriptResultPage.cs, exception = " + exception.Message + ", script = " + _sendFeedBackAppPath + ", arguments = " + _sendFeedBackArgs);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer component container is disposed only on an explicit dispose, not from a
			// finalizer path.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			// The summary dialog, if present, is disposed on every call, not only when disposing is true.
			if (this.testRunSummaryDialog != null)
			{
				this.testRunSummaryDialog.Dispose();
				this.testRunSummaryDialog = null;
			}
			
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.bodyLayoutPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.headerLayoutPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.additionalInfoImage = new System.Windows.Forms.PictureBox();
            this.additionalInfoLabel = new meldanix.views.custom.controls.SmartLabel();
            this.scrollingPanel = new meldanix.views.custom.controls.DoubleBufferedPanel();
            this.testResultPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.testResultInformation = new meldanix.views.custom.controls.SmartLabel();
            this.separatorLine1 = new meldanix.views.custom.controls.SeparatorLine();
            this.separatorLine2 = new meldanix.views.custom.controls.SeparatorLine();
            this.quickLinksBox = new meldanix.views.custom.controls.SmartGroupBox();
            this.testLogLinkImage = new meldanix.views.custom.controls.DynamicPictureBox();
            this.testLogLink = new meldanix.views.custom.controls.SmartLinkLabel();
            this.previousPageLinkImage = new meldanix.views.custom.controls.DynamicPictureBox();
            this.previousPageLink = new meldanix.views.custom.controls.SmartLinkLabel();
            this.exitLinkImage = new meldanix.views.custom.controls.DynamicPictureBox();
            this.exitLink = new meldanix.views.custom.controls.SmartLinkLabel();
            this.feedbackLinkImage = new meldanix.views.custom.controls.DynamicPictureBox();
            this.feedbackLink = new meldanix.views.custom.controls.SmartLinkLabel();
            this.quickLinksTablePanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.bodyLayoutPanel.SuspendLayout();
            this.headerLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.additionalInfoImage)).BeginInit();
            this.scrollingPanel.SuspendLayout();
            this.testResultPanel.SuspendLayout();
            this.quickLinksBox.SuspendLayout();
            this.quickLinksTablePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bodyLayoutPanel
            // 
            this.bodyLayoutPanel.AutoSize = true;
            this.bodyLayoutPanel.ColumnCount = 1;
            this.bodyLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.bodyLayoutPanel.Controls.Add(this.headerLayoutPanel, 0, 0);
            this.bodyLayoutPanel.Controls.Add(this.scrollingPanel, 0, 1);
            this.bodyLayoutPanel.Controls.Add(this.separatorLine2, 0, 2);
            this.bodyLayoutPanel.Controls.Add(this.quickLinksBox, 0, 3);
            this.bodyLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bodyLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.bodyLayoutPanel.Name = "bodyLayoutPanel";
            this.bodyLayoutPanel.RowCount = 4;
            this.bodyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bodyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bodyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bodyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bodyLayoutPanel.Size = new System.Drawing.Size(800, 676);
            this.bodyLayoutPanel.TabIndex = 0;
            // 
            // headerLayoutPanel
            // 
            this.headerLayoutPanel.AutoSize = true;
            this.headerLayoutPanel.ColumnCount = 2;
            this.headerLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.headerLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.headerLayoutPanel.Controls.Add(this.additionalInfoImage, 0, 0);
            this.headerLayoutPanel.Controls.Add(this.additionalInfoLabel, 1, 0);
            this.headerLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.headerLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.headerLayoutPanel.Name = "headerLayoutPanel";
            this.headerLayoutPanel.RowCount = 1;
            this.headerLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.headerLayoutPanel.Size = new System.Drawing.Size(794, 38);
            this.headerLayoutPanel.TabIndex = 0;
            // 
            // additionalInfoImage
            // 
            this.additionalInfoImage.Location = new System.Drawing.Point(3, 3);
            this.additionalInfoImage.Name = "additionalInfoImage";
            this.additionalInfoImage.Size = new System.Drawing.Size(32, 32);
            this.additionalInfoImage.TabIndex = 0;
            this.additionalInfoImage.TabStop = false;
            // 
            // additionalInfoLabel
            // 
            this.additionalInfoLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.additionalInfoLabel.ApplyDialogStyle = true;
            this.additionalInfoLabel.AutoSize = true;
            this.additionalInfoLabel.Location = new System.Drawing.Point(41, 10);
            this.additionalInfoLabel.Name = "additionalInfoLabel";
            this.additionalInfoLabel.Size = new System.Drawing.Size(148, 18);
            this.additionalInfoLabel.TabIndex = 1;
            this.additionalInfoLabel.Text = "additionalInfoLabel";
            this.additionalInfoLabel.ToolTipText = "";
            // 
            // scrollingPanel
            // 
            this.scrollingPanel.AutoScroll = true;
            this.scrollingPanel.Controls.Add(this.testResultPanel);
            this.scrollingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scrollingPanel.Location = new System.Drawing.Point(3, 47);
            this.scrollingPanel.Name = "scrollingPanel";
            this.scrollingPanel.Size = new System.Drawing.Size(794, 522);
            this.scrollingPanel.TabIndex = 1;
            // 
            // testResultPanel
            // 
            this.testResultPanel.AutoSize = true;
            this.testResultPanel.ColumnCount = 1;
            this.testResultPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.testResultPanel.Controls.Add(this.testResultInformation, 0, 0);
            this.testResultPanel.Controls.Add(this.separatorLine1, 0, 1);
            this.testResultPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.testResultPanel.Location = new System.Drawing.Point(0, 0);
            this.testResultPanel.Name = "testResultPanel";
            this.testResultPanel.RowCount = 2;
            this.testResultPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.testResultPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.testResultPanel.Size = new System.Drawing.Size(794, 27);
            this.testResultPanel.TabIndex = 0;
            // 
            // testResultInformation
            // 
            this.testResultInformation.ApplyDialogStyle = true;
            this.testResultInformation.AutoSize = true;
            this.testResultInformation.Location = new System.Drawing.Point(3, 0);
            this.testResultInformation.Name = "testResultInformation";
            this.testResultInformation.Size = new System.Drawing.Size(182, 24);
            this.testResultInformation.TabIndex = 0;
            this.testResultInformation.Text = "testResultInformation";
            this.testResultInformation.ToolTipText = "";
            // 
            // separatorLine1
            // 
            this.separatorLine1.AutoSize = true;
            this.separatorLine1.BackColor = System.Drawing.Color.Transparent;
            this.separatorLine1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.separatorLine1.ForeColor = System.Drawing.Color.Transparent;
            this.separatorLine1.Location = new System.Drawing.Point(0, 24);
            this.separatorLine1.Margin = new System.Windows.Forms.Padding(0);
            this.separatorLine1.MinimumSize = new System.Drawing.Size(0, 3);
            this.separatorLine1.Name = "separatorLine1";
            this.separatorLine1.Size = new System.Drawing.Size(794, 3);
            this.separatorLine1.TabIndex = 1;
            // 
            // separatorLine2
            // 
            this.separatorLine2.AutoSize = true;
            this.separatorLine2.BackColor = System.Drawing.Color.Transparent;
            this.separatorLine2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.separatorLine2.ForeColor = System.Drawing.Color.Transparent;
            this.separatorLine2.Location = new System.Drawing.Point(0, 572);
            this.separatorLine2.Margin = new System.Windows.Forms.Padding(0);
            this.separatorLine2.MinimumSize = new System.Drawing.Size(0, 3);
            this.separatorLine2.Name = "separatorLine2";
            this.separatorLine2.Size = new System.Drawing.Size(800, 3);
            this.separatorLine2.TabIndex = 2;
            // 
            // quickLinksBox
            // 
            this.quickLinksBox.AutoSize = true;
            this.quickLinksBox.Controls.Add(this.quickLinksTablePanel);
            this.quickLinksBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.quickLinksBox.Location = new System.Drawing.Point(3, 578);
            this.quickLinksBox.Name = "quickLinksBox";
            this.quickLinksBox.Size = new System.Drawing.Size(794, 95);
            this.quickLinksBox.TabIndex = 3;
            this.quickLinksBox.TabStop = false;
            this.quickLinksBox.Text = "SmartGroupBox1";
            // 
            // testLogLinkImage
            // 
            this.testLogLinkImage.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.testLogLinkImage.AnimationInterval = 25;
            this.testLogLinkImage.BackColor = System.Drawing.Color.Transparent;
            this.testLogLinkImage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.testLogLinkImage.Image = null;
            this.testLogLinkImage.Location = new System.Drawing.Point(20, 3);
            this.testLogLinkImage.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.testLogLinkImage.Name = "testLogLinkImage";
            this.testLogLinkImage.PercentageFinal = 100D;
            this.testLogLinkImage.PercentageInitial = 80D;
            this.testLogLinkImage.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_RIGHT;
            this.testLogLinkImage.Size = new System.Drawing.Size(32, 32);
            this.testLogLinkImage.TabIndex = 0;
            this.testLogLinkImage.Text = "dynamicPictureBox1";
            this.testLogLinkImage.TimeToFinishAnimation = 0.2D;
            this.testLogLinkImage.ToolTipText = "";
            this.testLogLinkImage.MouseLeave += new System.EventHandler(this.testLogLinkImage_MouseLeave);
            this.testLogLinkImage.Click += new System.EventHandler(this.testLogLinkImage_Click);
            this.testLogLinkImage.MouseEnter += new System.EventHandler(this.testLogLinkImage_MouseEnter);
            // 
            // testLogLink
            // 
            this.testLogLink.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.testLogLink.ApplyDialogStyle = true;
            this.testLogLink.AutoSize = true;
            this.testLogLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.testLogLink.Location = new System.Drawing.Point(58, 10);
            this.testLogLink.Name = "testLogLink";
            this.testLogLink.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.testLogLink.Size = new System.Drawing.Size(86, 17);
            this.testLogLink.TabIndex = 1;
            this.testLogLink.TabStop = true;
            this.testLogLink.Text = "testLogLink";
            this.testLogLink.MouseLeave += new System.EventHandler(this.testLogLinkImage_MouseLeave);
            this.testLogLink.Click += new System.EventHandler(this.testLogLinkImage_Click);
            this.testLogLink.MouseEnter += new System.EventHandler(this.testLogLinkImage_MouseEnter);
            // 
            // previousPageLinkImage
            // 
            this.previousPageLinkImage.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.previousPageLinkImage.AnimationInterval = 25;
            this.previousPageLinkImage.BackColor = System.Drawing.Color.Transparent;
            this.previousPageLinkImage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.previousPageLinkImage.Image = null;
            this.previousPageLinkImage.Location = new System.Drawing.Point(178, 3);
            this.previousPageLinkImage.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.previousPageLinkImage.Name = "previousPageLinkImage";
            this.previousPageLinkImage.PercentageFinal = 100D;
            this.previousPageLinkImage.PercentageInitial = 80D;
            this.previousPageLinkImage.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_RIGHT;
            this.previousPageLinkImage.Size = new System.Drawing.Size(32, 32);
            this.previousPageLinkImage.TabIndex = 0;
            this.previousPageLinkImage.Text = "dynamicPictureBox1";
            this.previousPageLinkImage.TimeToFinishAnimation = 0.2D;
            this.previousPageLinkImage.ToolTipText = "";
            this.previousPageLinkImage.MouseLeave += new System.EventHandler(this.previousPageLinkImage_MouseLeave);
            this.previousPageLinkImage.Click += new System.EventHandler(this.previousPageLinkImage_Click);
            this.previousPageLinkImage.MouseEnter += new System.EventHandler(this.previousPageLinkImage_MouseEnter);
            // 
            // previousPageLink
            // 
            this.previousPageLink.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.previousPageLink.ApplyDialogStyle = true;
            this.previousPageLink.AutoSize = true;
            this.previousPageLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.previousPageLink.Location = new System.Drawing.Point(216, 10);
            this.previousPageLink.Name = "previousPageLink";
            this.previousPageLink.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.previousPageLink.Size = new System.Drawing.Size(126, 17);
            this.previousPageLink.TabIndex = 1;
            this.previousPageLink.TabStop = true;
            this.previousPageLink.Text = "previousPageLink";
            this.previousPageLink.MouseLeave += new System.EventHandler(this.previousPageLinkImage_MouseLeave);
            this.previousPageLink.Click += new System.EventHandler(this.previousPageLinkImage_Click);
            this.previousPageLink.MouseEnter += new System.EventHandler(this.previousPageLinkImage_MouseEnter);
            // 
            // exitLinkImage
            // 
            this.exitLinkImage.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.exitLinkImage.AnimationInterval = 25;
            this.exitLinkImage.BackColor = System.Drawing.Color.Transparent;
            this.exitLinkImage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.exitLinkImage.Image = null;
            this.exitLinkImage.Location = new System.Drawing.Point(365, 3);
            this.exitLinkImage.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.exitLinkImage.Name = "exitLinkImage";
            this.exitLinkImage.PercentageFinal = 100D;
            this.exitLinkImage.PercentageInitial = 80D;
            this.exitLinkImage.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_RIGHT;
            this.exitLinkImage.Size = new System.Drawing.Size(32, 32);
            this.exitLinkImage.TabIndex = 0;
            this.exitLinkImage.Text = "dynamicPictureBox1";
            this.exitLinkImage.TimeToFinishAnimation = 0.2D;
            this.exitLinkImage.ToolTipText = "";
            this.exitLinkImage.MouseLeave += new System.EventHandler(this.exitLinkImage_MouseLeave);
            this.exitLinkImage.Click += new System.EventHandler(this.exitLinkImage_Click);
            this.exitLinkImage.MouseEnter += new System.EventHandler(this.exitLinkImage_MouseEnter);
            // 
            // exitLink
            // 
            this.exitLink.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.exitLink.ApplyDialogStyle = true;
            this.exitLink.AutoSize = true;
            this.exitLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.exitLink.Location = new System.Drawing.Point(403, 10);
            this.exitLink.Name = "exitLink";
            this.exitLink.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.exitLink.Size = new System.Drawing.Size(60, 17);
            this.exitLink.TabIndex = 1;
            this.exitLink.TabStop = true;
            this.exitLink.Text = "exitLink";
            this.exitLink.MouseLeave += new System.EventHandler(this.exitLinkImage_MouseLeave);
            this.exitLink.Click += new System.EventHandler(this.exitLinkImage_Click);
            this.exitLink.MouseEnter += new System.EventHandler(this.exitLinkImage_MouseEnter);
            // 
            // feedbackLinkImage
            // 
            this.feedbackLinkImage.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.feedbackLinkImage.AnimationInterval = 25;
            this.feedbackLinkImage.BackColor = System.Drawing.Color.Transparent;
            this.feedbackLinkImage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.feedbackLinkImage.Image = null;
            this.feedbackLinkImage.Location = new System.Drawing.Point(20, 41);
            this.feedbackLinkImage.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.feedbackLinkImage.Name = "feedbackLinkImage";
            this.feedbackLinkImage.PercentageFinal = 100D;
            this.feedbackLinkImage.PercentageInitial = 80D;
            this.feedbackLinkImage.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_RIGHT;
            this.feedbackLinkImage.Size = new System.Drawing.Size(32, 32);
            this.feedbackLinkImage.TabIndex = 0;
            this.feedbackLinkImage.Text = "dynamicPictureBox1";
            this.feedbackLinkImage.TimeToFinishAnimation = 0.2D;
            this.feedbackLinkImage.ToolTipText = "";
            this.feedbackLinkImage.MouseLeave += new System.EventHandler(this.feedbackLinkImage_MouseLeave);
            this.feedbackLinkImage.Click += new System.EventHandler(this.feedbackLinkImage_Click);
            this.feedbackLinkImage.MouseEnter += new System.EventHandler(this.feedbackImage_MouseEnter);
            // 
            // feedbackLink
            // 
            this.feedbackLink.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.feedbackLink.ApplyDialogStyle = true;
            this.feedbackLink.AutoSize = true;
            this.feedbackLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.feedbackLink.Location = new System.Drawing.Point(58, 48);
            this.feedbackLink.Name = "feedbackLink";
            this.feedbackLink.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.feedbackLink.Size = new System.Drawing.Size(97, 17);
            this.feedbackLink.TabIndex = 1;
            this.feedbackLink.TabStop = true;
            this.feedbackLink.Text = "feedbackLink";
            this.feedbackLink.MouseLeave += new System.EventHandler(this.feedbackLinkImage_MouseLeave);
            this.feedbackLink.Click += new System.EventHandler(this.feedbackLinkImage_Click);
            this.feedbackLink.MouseEnter += new System.EventHandler(this.feedbackImage_MouseEnter);
            // 
            // quickLinksTablePanel
            // 
            this.quickLinksTablePanel.AutoSize = true;
            this.quickLinksTablePanel.ColumnCount = 6;
            this.quickLinksTablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.quickLinksTablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.quickLinksTablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.quickLinksTablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.quickLinksTablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.quickLinksTablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.quickLinksTablePanel.Controls.Add(this.feedbackLink, 1, 1);
            this.quickLinksTablePanel.Controls.Add(this.feedbackLinkImage, 0, 1);
            this.quickLinksTablePanel.Controls.Add(this.exitLink, 5, 0);
            this.quickLinksTablePanel.Controls.Add(this.exitLinkImage, 4, 0);
            this.quickLinksTablePanel.Controls.Add(this.previousPageLink, 3, 0);
            this.quickLinksTablePanel.Controls.Add(this.previousPageLinkImage, 2, 0);
            this.quickLinksTablePanel.Controls.Add(this.testLogLink, 1, 0);
            this.quickLinksTablePanel.Controls.Add(this.testLogLinkImage, 0, 0);
            this.quickLinksTablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.quickLinksTablePanel.Location = new System.Drawing.Point(3, 16);
            this.quickLinksTablePanel.Name = "quickLinksTablePanel";
            this.quickLinksTablePanel.RowCount = 2;
            this.quickLinksTablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.quickLinksTablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.quickLinksTablePanel.Size = new System.Drawing.Size(788, 76);
            this.quickLinksTablePanel.TabIndex = 1;
            // 
            // HASScriptResultPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.bodyLayoutPanel);
            this.Name = "HASScriptResultPage";
            this.Size = new System.Drawing.Size(800, 676);
            this.bodyLayoutPanel.ResumeLayout(false);
            this.bodyLayoutPanel.PerformLayout();
            this.headerLayoutPanel.ResumeLayout(false);
            this.headerLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.additionalInfoImage)).EndInit();
            this.scrollingPanel.ResumeLayout(false);
            this.scrollingPanel.PerformLayout();
            this.testResultPanel.ResumeLayout(false);
            this.testResultPanel.PerformLayout();
            this.quickLinksBox.ResumeLayout(false);
            this.quickLinksBox.PerformLayout();
            this.quickLinksTablePanel.ResumeLayout(false);
            this.quickLinksTablePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Each link and its icon are wired to the same Click, MouseEnter and MouseLeave handlers.
        /// Hovering either control of a pair grows or shrinks that pair's icon, and clicking either
        /// one runs the same action.
        /// </summary>
        private PictureBox additionalInfoImage;
        private DoubleBufferedPanel scrollingPanel;
        private SmartLabel additionalInfoLabel;
        private SmartLabel testResultInformation;
        private DoubleBufferedTableLayoutPanel testResultPanel;
        private DoubleBufferedTableLayoutPanel headerLayoutPanel;
        private DoubleBufferedTableLayoutPanel bodyLayoutPanel;
        private SeparatorLine separatorLine1;
        private SeparatorLine separatorLine2;
        private SmartGroupBox quickLinksBox;
        private DoubleBufferedTableLayoutPanel quickLinksTablePanel;
        private DynamicPictureBox testLogLinkImage;
        private SmartLinkLabel testLogLink;
        private DynamicPictureBox previousPageLinkImage;
        private SmartLinkLabel previousPageLink;
        private DynamicPictureBox exitLinkImage;
        private SmartLinkLabel exitLink;
        private DynamicPictureBox feedbackLinkImage;
        private SmartLinkLabel feedbackLink;
	}
}
