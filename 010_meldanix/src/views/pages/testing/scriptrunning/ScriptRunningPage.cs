/*
 * A WinForms page that shows a script while it runs. The constructor builds a results table with
 * one header per device and one row per test run spec, then registers observer wrappers on the
 * script. Script state events refresh the overall percentage. For scripts without parallel tests,
 * test state events also fill a device, test and progress label table. The Cancel button starts an
 * abort. When the run action calls OnScriptFinishedRunning, the page disposes the summary dialog,
 * may eject an optical disc, and opens the results page on the UI thread.
 */
using System;
using System.Windows.Forms;

using log4net;

using meldanix.helpers.externalinterfaces;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.models.engine;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.models.test;

using meldanix.views.custom.utilities;
using meldanix.views.custom.controls;
using asapi;
using meldanix.interfaces;
using ScriptEventType = meldanix.interfaces.ScriptEventType;

namespace meldanix.views.pages.testing.scriptrunning {
	public class ScriptRunningPage : UserControl, IRunScriptActionObserver {
		private static ILog __log = null;
		/// <summary>
		/// The logger is created on first access and then reused from the static field.
		/// </summary>
		private static ILog LOG {
			get {
				if(__log == null)
					__log = LogManager.GetLogger(typeof(ScriptRunningPage));
				return __log;
			}
		}

		private UIScriptContainer uiScriptContainer = null;
		private Script script = null;
		private ScriptObserverWrapper scriptObserverWrapper = null;
		private TestRunObserverWrapper tRunObserverWrapper = null;
		private SmartLabel devNameKey;
		private SmartLabel devNameValue;
		private SmartLabel testNameKey;
		private SmartLabel testNameValue;
		private SmartLabel progressKey;
		private SmartLabel progressValue;
		private TestRunSummaryDialog testRunSummaryDialog = null;

		/// <summary>
		/// Kept as a field so its state lasts across label updates; ThreadSafeUpdateLabels asks it
		/// to focus the Cancel button on every update.
		/// </summary>
		private meldanix.helpers.Utilities.UtilOneTimeFocus uOneTimeFocus = new meldanix.helpers.Utilities.UtilOneTimeFocus();
		
		public ScriptRunningPage(UIScriptContainer uiScriptContainer) {
			InitializeComponent();

			overallTitle.SmartFont = new SmartFont(SmartFontSize.Header_2, SmartFontStyle.Bold);
			overallProgress.SmartFont = new SmartFont(SmartFontStyle.Bold);
			
			this.uiScriptContainer = uiScriptContainer;
			script = uiScriptContainer.Script;

			overallTitle.Text = MeldanixLocalization.GetString("TestRunningPage.overallProgress");
			overallDescription.Text = MeldanixLocalization.GetString("TestRunningPage.stopDescription");
			cancelButton.Text = MeldanixLocalization.GetString("TestRunningPage.cancelButton");
			overallProgress.ForeColor = AppSetting.COLOR_TESTROW_PROGRESS_FORECOLOR.ColorValue;

			if(AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.touch) {
				cancelButton.Height += 10;
			}

			testRunSummaryDialog = new TestRunSummaryDialog(script);

			// These three locals track the current device group while specs are walked in script
			// order.
			Device lastDev = null;
			ScriptResultsPanel.RowCount = 0;
			ScriptResultsPanel.RowStyles.Clear();

			System.Collections.Generic.List<ITestNameHolder> testNamesList = new System.Collections.Generic.List<ITestNameHolder>();
			bool devShade = false;

			for(uint i = 0; i < script.testRunSpecCount(); i++) {
				TestRunSpec curSpec = script.testRunSpecAtIndex(i);

				// Only neighbouring specs are compared by device guid. For example, specs on
				// devices A, A, B, A give three headers: A, B and then A again.
				if(lastDev == null || lastDev.guid() != curSpec.device().guid()) {
					lastDev = curSpec.device();
					DeviceHeaderControl dhc = new DeviceHeaderControl(lastDev);
					ScriptResultsPanel.Controls.Add(dhc, 0, ScriptResultsPanel.RowCount++);
					ScriptResultsPanel.RowStyles.Add(new RowStyle());

					// Renames duplicate test names among the rows of the group that just ended; on
					// the first header the list is still empty.
					TestUtility.FixTestNamesWhenDuplicates(testNamesList);
					testNamesList.Clear();
					// Shading restarts for each device, so the first row under each header is
					// unshaded and the rows after it alternate.
					devShade = false;
				}

				TestRunRow trr = new TestRunRow(curSpec, script.passes(), devShade);
				// Only scripts without parallel tests give rows a scrolling parent and the shared
				// summary dialog; otherwise each row is just flagged as parallel.
				if(!ScriptUtility.ScriptHasParallelTests(script)) {
					trr.ScrollingParent = ScrollingScriptResultsPanel;
					trr.TestRunSummaryDialog = testRunSummaryDialog;
				}
				else {
					trr.HasParallelTests = true;
				}
				trr.Dock = DockStyle.Fill;
				ScriptResultsPanel.Controls.Add(trr, 0, ScriptResultsPanel.RowCount++);
				ScriptResultsPanel.RowStyles.Add(new RowStyle());

				testNamesList.Add(trr);
				devShade = !devShade;
			} //for each spec in the script
			
			// Handles the last device group, because the header branch only runs when a new device
			// begins.
			TestUtility.FixTestNamesWhenDuplicates(testNamesList);

			// Set after all rows are added, so the scroll area covers the full results table.
			ScrollingScriptResultsPanel.AutoScrollMinSize = ScriptResultsPanel.Size;

			scriptObserverWrapper = new ScriptObserverWrapper();
			script.registerScriptObserver(scriptObserverWrapper);

			tRunObserverWrapper = new TestRunObserverWrapper();
			script.registerTestRunObserver(tRunObserverWrapper);

			// Script state events drive the overall percentage through HandleScriptFinishedEvent.
			scriptObserverWrapper.OnScriptStateChange += HandleScriptFinishedEvent;
			this.AddProgressTable();
		}

		private void AddProgressTable() {
			// For parallel scripts the label table is never built and test state events are not
			// subscribed, so the value labels stay null and ThreadSafeUpdateLabels is never
			// reached.
			if(ScriptUtility.ScriptHasParallelTests(script)) {
				return;
			}
			tRunObserverWrapper.OnTestStateChanged += HandleTestStartEvent;

			devNameKey = new SmartLabel();
			devNameKey.Text = MeldanixLocalization.GetString("LogFileWindow.device");
			devNameKey.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
			devNameKey.AutoSize = true;
			devNameKey.SmartFont = new SmartFont(SmartFontStyle.Bold);
			
			devNameValue = new SmartLabel();
			devNameValue.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
			devNameValue.AutoSize = true;
		    devNameValue.SmartFont = new SmartFont(SmartFontStyle.Bold);

			// The first pair goes into the designer's single existing row (RowCount 1, so row 0).
			// Each later pair raises RowCount first, which puts the three pairs in rows 0, 1 and
			// 2.
			deviceProgpanel.Controls.Add(devNameKey, 0, deviceProgpanel.RowCount - 1);
			deviceProgpanel.Controls.Add(devNameValue, 1, deviceProgpanel.RowCount - 1);

			testNameKey = new SmartLabel();
			testNameKey.Text = MeldanixLocalization.GetString("LogFileWindow.testName");
			testNameKey.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
			testNameKey.AutoSize = true;
			testNameKey.SmartFont = new SmartFont(SmartFontStyle.Bold);

			testNameValue = new SmartLabel();
			testNameValue.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
			testNameValue.AutoSize = true;
			testNameValue.SmartFont = new SmartFont(SmartFontStyle.Bold);

			deviceProgpanel.RowCount++;
			deviceProgpanel.Controls.Add(testNameKey, 0, deviceProgpanel.RowCount - 1);
			deviceProgpanel.Controls.Add(testNameValue, 1, deviceProgpanel.RowCount - 1);

			progressKey = new SmartLabel();
			progressKey.Text = MeldanixLocalization.GetString("TestRunningPage.progressMessage");
			progressKey.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
			progressKey.AutoSize = true;
			progressKey.SmartFont = new SmartFont(SmartFontStyle.Bold);


			progressValue = new SmartLabel();
			// For scripts with interactive tests the value stays empty until the first test event
			// arrives.
			if (!ScriptUtility.ScriptContainsInteractiveTests(script)) {
				progressValue.Text = MeldanixLocalization.GetString("TestRunningPage.initializingTest");
			}
			progressValue.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
			// A fixed height, rather than AutoSize, leaves room for multi-line progress messages.
			progressValue.Height = 40;
			progressValue.PostResizeParentLayout = true; 
			progressValue.SmartFont = new SmartFont(SmartFontStyle.Bold);


			deviceProgpanel.RowCount++;
			deviceProgpanel.Controls.Add(progressKey, 0, deviceProgpanel.RowCount - 1);
			deviceProgpanel.Controls.Add(progressValue, 1, deviceProgpanel.RowCount - 1);

		}
		private void HandleScriptFinishedEvent(object source, IScriptStateChangeEvent args) {
			try {
				// For abort or finish this branch only writes a debug log.
				if((args.Type == ScriptEventType.SCRIPT_ABORTED
					|| args.Type == ScriptEventType.SCRIPT_FINISHED )
					&& !MainController.Instance.ExitInitiated) {
					LOG.Debug("navigating to results page from ScriptRuningPage");
				}
				// Any general script event recomputes the percentage; the null array is passed
				// through but never read.
				if(args.Type == ScriptEventType.SCRIPT_EVENT ) {
					object[] obj = null;
					ThreadSafeUpdatePercentage(obj);
				}
			} catch(Exception ex) {
				string msg = "ScriptRunningPage::HandleScriptFinishedEvent" + ex.Message;
				LOG.Fatal(msg);
				throw new ApplicationException(msg);
			}
		}
		private void HandleTestStartEvent(object source, ITestStateArgs args) {
			// All other test run event types are ignored.
			if(args.Type == TestRunEventType.TESTING_START ||
				args.Type == TestRunEventType.TEST_PROGRESS_MESSAGE ) {
				object[] obj = new object[1];
				obj[0] = args;
				ThreadSafeUpdateLabels(obj);
			}
		}
		/// <summary>
		/// Marshals to the UI thread with a blocking Invoke. The array is wrapped in another array
		/// so that Invoke's params list passes it as one argument instead of spreading its items.
		/// </summary>
		private void ThreadSafeUpdateLabels(object[] args) {
			if(this.InvokeRequired) {
				this.Invoke(new AsyncInvokeDelegate(ThreadSafeUpdateLabels), new object[] { args });
				return;
			}
			MainController.Instance.AssertIsMainUIThread();

			// Expects the concrete TestStateChangeArgs type that HandleTestStartEvent packed into
			// slot 0.
			TestStateChangeArgs tArgs = (args[0] as TestStateChangeArgs);
			devNameValue.Text = tArgs.TestRunInfo.device().name();
			testNameValue.Text = tArgs.TestRunInfo.test().localizedName();
			// TESTING_START shows a fixed "running" text; TEST_PROGRESS_MESSAGE shows the spec's
			// own progress information.
			if(tArgs.Type == TestRunEventType.TESTING_START) {
				progressValue.Text = MeldanixLocalization.GetString("TestRunningPage.testRunning");
			}
			else {
				progressValue.Text = tArgs.TestRunInfo.progressInformation();
			} 

			uOneTimeFocus.SetFocusOnce(cancelButton);
			
		}
		private void ThreadSafeUpdatePercentage(object[] args) {
			if(this.InvokeRequired) {
				this.Invoke(new AsyncInvokeDelegate(
					ThreadSafeUpdatePercentage), new object[] { args });
				return;
			}
			MainController.Instance.AssertIsMainUIThread();
			// A value of 42 from percentComplete(true) is shown as "42%".
			overallProgress.Text = String.Format("{0}%", script.percentComplete(true));
		}
		/// <summary>
		/// Uses BeginInvoke, so the thread that reports the finish does not wait for the page
		/// change.
		/// </summary>
		private void ThreadSafeShowScriptResultPage(object[] args) {
			if(this.InvokeRequired) {
				this.BeginInvoke(new AsyncInvokeDelegate(
				ThreadSafeShowScriptResultPage), new object[] { args });
				return;
			}

			MainController.Instance.AssertIsMainUIThread();
			// The dialog is disposed before navigating away from this page.
			testRunSummaryDialog.Dispose();

			// The optical disc is ejected only when this app setting is on.
			if(AppSetting.OPTICAL_EJECT_AFTER_SCRIPT_FINISHES.BoolValue) {
				ScriptUtility.EjectCDIfOpticalTested(uiScriptContainer.Script);
			}
			MainController.Instance.ActionManager.Execute(new ShowScriptResultsPage(uiScriptContainer));
		}

		private void cancelButton_Click(object sender, EventArgs e) {
			Button cancelButton = sender as Button;
			// Disabled at once so that further clicks cannot queue repeated abort actions.
			cancelButton.Enabled = false;
			MainController.Instance.ActionManager.Execute(new meldanix.controllers.actions.testing.AbortScriptAction(script));
		}

		#region IRunScriptActionObserver Members

		/// <summary>
		/// Called by the run action when the script has finished; it may arrive on a non-UI thread,
		/// and ThreadSafeShowScriptResultPage handles the marshalling.
		/// </summary>
		public void OnScriptFinishedRunning() {
			object[] obj = null;
			ThreadSafeShowScriptResultPage(obj);
		}

		#endregion

		#region Designer Generated Region

		/// <summary>
		/// Also disposes the summary dialog, which this page creates and owns, and clears the field
		/// when it is not null.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			
			if(testRunSummaryDialog != null) {
				testRunSummaryDialog.Dispose();
				testRunSummaryDialog = null;
			}

			base.Dispose(disposing);
		}

		DoubleBufferedTableLayoutPanel ScriptResultsPanel;
		SmartButton cancelButton;
		DoubleBufferedTableLayoutPanel overallTable;
		SmartLabel overallTitle;
		SmartLabel overallDescription;
		SeparatorLine separatorLine1;
		DoubleBufferedTableLayoutPanel cancelPanel;
		SmartLabel overallProgress;
		DoubleBufferedTableLayoutPanel deviceProgpanel;
		DoubleBufferedPanel ScrollingScriptResultsPanel;

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.ScriptResultsPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(components);
			this.cancelButton = new meldanix.views.custom.controls.SmartButton();
			this.overallTable = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(components);
			this.overallTitle = new meldanix.views.custom.controls.SmartLabel();
			this.overallDescription = new meldanix.views.custom.controls.SmartLabel();
			this.separatorLine1 = new meldanix.views.custom.controls.SeparatorLine();
			this.cancelPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(components);
			this.overallProgress = new meldanix.views.custom.controls.SmartLabel();
			this.deviceProgpanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(components);
			this.ScrollingScriptResultsPanel = new meldanix.views.custom.controls.DoubleBufferedPanel();
			this.overallTable.SuspendLayout();
			this.cancelPanel.SuspendLayout();
			this.ScrollingScriptResultsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// ScriptResultsPanel
			// 
			this.ScriptResultsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ScriptResultsPanel.AutoSize = true;
			this.ScriptResultsPanel.BackColor = System.Drawing.Color.Transparent;
			this.ScriptResultsPanel.ColumnCount = 1;
			this.ScriptResultsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.ScriptResultsPanel.Location = new System.Drawing.Point(3, 3);
			this.ScriptResultsPanel.Name = "ScriptResultsPanel";
			this.ScriptResultsPanel.RowCount = 1;
			this.ScriptResultsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.ScriptResultsPanel.Size = new System.Drawing.Size(488, 20);
			this.ScriptResultsPanel.TabIndex = 2;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.cancelButton.ApplyDialogStyle = true;
			this.cancelButton.AutoSize = true;
			this.cancelButton.Location = new System.Drawing.Point(68, 3);
			this.cancelButton.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(58, 23);
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.ToolTipText = "";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// overallTable
			// 
			this.overallTable.AutoSize = true;
			this.overallTable.ColumnCount = 1;
			this.overallTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.overallTable.Controls.Add(this.overallTitle, 0, 0);
			this.overallTable.Controls.Add(this.overallDescription, 0, 1);
			this.overallTable.Controls.Add(this.separatorLine1, 0, 2);
			this.overallTable.Controls.Add(this.cancelPanel, 0, 3);
			this.overallTable.Controls.Add(this.deviceProgpanel, 0, 4);
			this.overallTable.Controls.Add(this.ScrollingScriptResultsPanel, 0, 6);
			this.overallTable.Dock = System.Windows.Forms.DockStyle.Fill;
			this.overallTable.Location = new System.Drawing.Point(0, 0);
			this.overallTable.Name = "overallTable";
			this.overallTable.RowCount = 7;
			this.overallTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.overallTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.overallTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.overallTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.overallTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.overallTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.overallTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.overallTable.Size = new System.Drawing.Size(500, 400);
			this.overallTable.TabIndex = 0;
			// 
			// overallTitle
			// 
			this.overallTitle.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.overallTitle.ApplyDialogStyle = true;
			this.overallTitle.AutoSize = true;
			this.overallTitle.Location = new System.Drawing.Point(15, 0);
			this.overallTitle.Margin = new System.Windows.Forms.Padding(15, 0, 3, 0);
			this.overallTitle.Name = "overallTitle";
			this.overallTitle.Size = new System.Drawing.Size(112, 24);
			this.overallTitle.TabIndex = 0;
			this.overallTitle.Text = "overallTitle";
			this.overallTitle.ToolTipText = "";
			// 
			// overallDescription
			// 
			this.overallDescription.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.overallDescription.ApplyDialogStyle = true;
			this.overallDescription.AutoSize = true;
			this.overallDescription.Location = new System.Drawing.Point(15, 24);
			this.overallDescription.Margin = new System.Windows.Forms.Padding(15, 0, 3, 0);
			this.overallDescription.Name = "overallDescription";
			this.overallDescription.Size = new System.Drawing.Size(121, 17);
			this.overallDescription.TabIndex = 1;
			this.overallDescription.Text = "overallDescription";
			this.overallDescription.ToolTipText = "";
			// 
			// separatorLine1
			// 
			this.separatorLine1.AutoSize = true;
			this.separatorLine1.BackColor = System.Drawing.Color.Transparent;
			this.separatorLine1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.separatorLine1.ForeColor = System.Drawing.Color.Transparent;
			this.separatorLine1.Location = new System.Drawing.Point(0, 41);
			this.separatorLine1.Margin = new System.Windows.Forms.Padding(0);
			this.separatorLine1.MinimumSize = new System.Drawing.Size(0, 3);
			this.separatorLine1.Name = "separatorLine1";
			this.separatorLine1.Size = new System.Drawing.Size(500, 3);
			this.separatorLine1.TabIndex = 2;
			// 
			// cancelPanel
			// 
			this.cancelPanel.AutoSize = true;
			this.cancelPanel.ColumnCount = 2;
			this.cancelPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.cancelPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.cancelPanel.Controls.Add(this.cancelButton, 1, 0);
			this.cancelPanel.Controls.Add(this.overallProgress, 0, 0);
			this.cancelPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cancelPanel.Location = new System.Drawing.Point(3, 47);
			this.cancelPanel.Name = "cancelPanel";
			this.cancelPanel.RowCount = 1;
			this.cancelPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.cancelPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.cancelPanel.Size = new System.Drawing.Size(494, 29);
			this.cancelPanel.TabIndex = 3;
			// 
			// overallProgress
			// 
			this.overallProgress.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.overallProgress.ApplyDialogStyle = true;
			this.overallProgress.AutoSize = true;
			this.overallProgress.Location = new System.Drawing.Point(15, 6);
			this.overallProgress.Margin = new System.Windows.Forms.Padding(15, 0, 3, 0);
			this.overallProgress.Name = "overallProgress";
			this.overallProgress.Size = new System.Drawing.Size(35, 17);
			this.overallProgress.TabIndex = 5;
			this.overallProgress.Text = "0 %";
			this.overallProgress.ToolTipText = "";
			// 
			// deviceProgpanel
			// 
			this.deviceProgpanel.AutoSize = true;
			this.deviceProgpanel.ColumnCount = 2;
            this.deviceProgpanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
			this.deviceProgpanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.deviceProgpanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.deviceProgpanel.Location = new System.Drawing.Point(3, 82);
			this.deviceProgpanel.Name = "deviceProgpanel";
			this.deviceProgpanel.RowCount = 1;
			this.deviceProgpanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.deviceProgpanel.Size = new System.Drawing.Size(494, 1);
			this.deviceProgpanel.TabIndex = 4;
			// 
			// ScrollingScriptResultsPanel
			// 
			this.ScrollingScriptResultsPanel.AutoScroll = true;
			this.ScrollingScriptResultsPanel.Controls.Add(this.ScriptResultsPanel);
			this.ScrollingScriptResultsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ScrollingScriptResultsPanel.Location = new System.Drawing.Point(3, 88);
			this.ScrollingScriptResultsPanel.Name = "ScrollingScriptResultsPanel";
			this.ScrollingScriptResultsPanel.Size = new System.Drawing.Size(494, 309);
			this.ScrollingScriptResultsPanel.TabIndex = 5;
			// 
            // ScriptRunningPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoSize = true;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.overallTable);
			this.Name = "ScriptRunningPage";
			this.Size = new System.Drawing.Size(500, 400);
			this.overallTable.ResumeLayout(false);
			this.overallTable.PerformLayout();
			this.cancelPanel.ResumeLayout(false);
			this.cancelPanel.PerformLayout();
			this.ScrollingScriptResultsPanel.ResumeLayout(false);
			this.ScrollingScriptResultsPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		private System.ComponentModel.IContainer components;

		#endregion
	}
}
