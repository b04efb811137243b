using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using asapi;
using meldanix.models.engine;
using meldanix.models.script;
using meldanix.models.scriptlet.external;
using meldanix.models.test;
using meldanix.views.helpers;
using meldanix.views.panels;
using log4net;
using meldanix.models.properties;
using meldanix.controllers;
using meldanix.controllers.actions.testing;
using meldanix.controllers.actions.pagenav;
using meldanix.helpers.externalinterfaces;
using meldanix.helpers.Utilities;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using meldanix.interfaces;
using ScriptEventType = meldanix.interfaces.ScriptEventType;

namespace meldanix.views.pages.testing.scriptrunning.lttlite
{
    public partial class JaldalixLiteScriptRunningPage : ElementPanel, IRunScriptActionObserver
    {
        private static ILog __log;
        private static ILog LOG
        {
            get
            {
                if (__log == null)
                {
                    __log = LogManager.GetLogger(typeof(ScriptRunningPage));
                }
                return __log;
            }
        }

        private UIScriptContainer uiScriptContainer;
        private UtilOneTimeFocus uOneTimeFocus = new UtilOneTimeFocus();

        private Script script;
        private ScriptObserverWrapper scriptObserverWrapper;
        private TestRunObserverWrapper tRunObserverWrapper;

        private TestRunSummaryDialog testRunSummaryDialog;

        public JaldalixLiteScriptRunningPage(UIScriptContainer uiScriptContainer)
        {
            InitializeComponent();

            this.uiScriptContainer = uiScriptContainer;
            this.script = uiScriptContainer.Script;

            // display the current device, it's tests, and their running status
            this.testingLabel.Text = MeldanixLocalization.GetString("TestRunningPage.initializingTest");
            this.percentLabel.Text = String.Format("{0}%", 0);
            this.progressLabel.Text = "";
            this.cancelButton.Text = MeldanixLocalization.GetString("TestRunningPage.cancelButton");
            this.cancelButton.Action = new AbortScriptAction(this.script);
            this.testRunSummaryDialog = new TestRunSummaryDialog(this.script);

            // *** WARNING ***
            // For GAPI, devices MUST appear in the right sequence otherwise there might be problems
            // with the xml interpretation. Make sure you maintain ANY CHANGES in the sequence.
            
            Device dev = null;

            testPanel.RowCount = 0;
            testPanel.RowStyles.Clear();

            // keep a list of tests of a device, to fix test names in a later phase
            List<ITestNameHolder> tests = new List<ITestNameHolder>();

            // alternate the row color per test
            bool useAlternatingColorRow = false;
            
            for (uint i = 0; i < this.script.testRunSpecCount(); ++i)
            {
                TestRunSpec trSpec = this.script.testRunSpecAtIndex(i); 

                // A device header row is added whenever the device changes between consecutive
                // specs, so specs for one device must be contiguous; a device that reappears after
                // another gets a second header and its tests are deduplicated separately.
                if ((dev == null) || (dev.guid() != trSpec.device().guid()))
                {
                    dev = trSpec.device();

                    SmartLabel deviceLabel = new SmartLabel();
                    deviceLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                    deviceLabel.Height = 48;
                    deviceLabel.ImageAlign = ContentAlignment.MiddleLeft;
                    deviceLabel.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage48(dev.deviceType().iconName());
                    deviceLabel.TextAlign = ContentAlignment.MiddleLeft;
                    deviceLabel.Text = "              " + dev.deviceType().localizedDescription() + " - " + dev.name();

                    // display the current device, it's tests, and their running status
                    this.testPanel.Controls.Add(deviceLabel, 0, this.testPanel.RowCount++);
                    this.testPanel.RowStyles.Add(new RowStyle());

                    // new device, fix previous device tests
                    TestUtility.FixTestNamesWhenDuplicates(tests);
                    // Duplicate-name fixing is scoped per device: the list is flushed at each
                    // device boundary and once more after the loop for the last device. With zero
                    // specs both calls receive an empty list.
                    tests.Clear();

                    // Restart the row shading for each device so its first test row is always
                    // unshaded.
                    useAlternatingColorRow = false;
                }

                JaldalixLiteTestRunRow testRunRow = new JaldalixLiteTestRunRow(trSpec, this.script.passes(), useAlternatingColorRow);
                testRunRow.Margin = new Padding(20, 0, 0, 0);

                // no parallel tests, we require the scroll bars and test run summary dialog
                if(ScriptUtility.ScriptHasParallelTests(this.script) == false)
                {
                    testRunRow.ScrollingParent = this.scrollingPanel;
                    testRunRow.TestRunSummaryDialog = this.testRunSummaryDialog;
                }
                else
                {
                    testRunRow.HasParallelTests = true;
                }

                testRunRow.Dock = DockStyle.Fill;
                
                this.testPanel.Controls.Add(testRunRow, 0, this.testPanel.RowCount++);
                this.testPanel.RowStyles.Add(new RowStyle());

                tests.Add(testRunRow);

                useAlternatingColorRow = !useAlternatingColorRow;
            }

            // fix the test names if there are any duplicate for the last device
            TestUtility.FixTestNamesWhenDuplicates(tests);
            // Taken after all rows are added so the scroll area covers the full list of devices
            // and tests.
            this.scrollingPanel.AutoScrollMinSize = this.testPanel.Size;

            scriptObserverWrapper = new ScriptObserverWrapper();
            this.script.registerScriptObserver(scriptObserverWrapper);

            tRunObserverWrapper = new TestRunObserverWrapper();
            this.script.registerTestRunObserver(tRunObserverWrapper);

            // register to listen to a script end event
            scriptObserverWrapper.OnScriptStateChange += new ScriptObserverEventHandlerDelegate(this.HandleScriptFinishedEvent);

            // show the current running test when a test takes a non-negligible amount of time to init and terminate (i.e. Optical - Removable_disk)
            // see below for more details. 
            if (ScriptUtility.ScriptHasParallelTests(this.script) == false)
            {
                // do not show the current test Running info when a parallel test group is invoked, 
                // as the current running tests are being displayed by the elements in the test group itself
                tRunObserverWrapper.OnTestStateChanged += new TestRunObserverEventHandlerDelegate(this.HandleTestStartEvent);
            }

            // hook up certain elements to elementInfoProvider (for GAPY)
            ElementInfoProviderInitOnPaintEvent(this);
        }
        
        // callback for each script progress completion, essentialy this enables the
        // progress updating until the script finishes running
        private void HandleScriptFinishedEvent(Object source, IScriptStateChangeEvent args)
        {
            // Any failure is logged as fatal and rethrown wrapped, so it still reaches the
            // observer's caller rather than being swallowed.
            try
            {
                if (args.Type == ScriptEventType.SCRIPT_FINISHED || args.Type == ScriptEventType.SCRIPT_ABORTED)
                {
                    // When the application is exiting, the debug line is skipped.
                    if (MainController.Instance.ExitInitiated == false)
                    {
                        LOG.Debug("navigating to results page from ScriptRuningPage");
                    }
                }
                else if (args.Type == ScriptEventType.SCRIPT_EVENT)
                {
                    // Called from the script's thread; the update is marshalled to the UI thread.
                    this.ThreadSafeUpdatePercentage(null);
                }

            }
            catch (Exception e)
            {
                string message = "ScriptRunningPage::HandleScriptFinishedEvent" + e.Message;
                LOG.Fatal(message);
                throw new ApplicationException(message);
            }
        }

        private void HandleTestStartEvent(object source, ITestStateArgs args)
        {
            // Only queued and init events update the label; later test states leave the last text
            // in place.
            if (args.Type == TestRunEventType.TESTING_START || args.Type == TestRunEventType.TEST_PROGRESS_MESSAGE)
            {
                object[] o = { args };
                this.ThreadSafeUpdateLabels(o);
            }
        }

        private void ThreadSafeUpdateLabels(object[] args)
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks the test thread until the labels are updated, keeping label text
                // in event order.
                this.Invoke(new AsyncInvokeDelegate(this.ThreadSafeUpdateLabels), new Object[] { args });
            }
            else
            {
                MainController.Instance.AssertIsMainUIThread();

                // NOTE: this point is only called as "testRun.test().init()" is called
                TestStateChangeArgs targs = args[0] as TestStateChangeArgs;

                this.progressLabel.Visible = true;
                // Queued tests show a generic running text; tests in init show the test's own
                // progress information.
                this.progressLabel.Text = targs.TestRunInfo.test().localizedName() + ": ";

                if (targs.Type == TestRunEventType.TESTING_START)
                {
                    this.progressLabel.Text += MeldanixLocalization.GetString("TestRunningPage.testRunning");
                }
                else
                {
                    this.progressLabel.Text += targs.TestRunInfo.progressInformation();
                }

                // Focus moves to the cancel button only on the first call, so later updates do not
                // steal focus the user placed elsewhere.
                this.uOneTimeFocus.SetFocusOnce(this.cancelButton);
            }
        }


        private void ThreadSafeUpdatePercentage(object[] args)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new AsyncInvokeDelegate(this.ThreadSafeUpdatePercentage), new Object[] { args });
            }
            else
            {
                MainController.Instance.AssertIsMainUIThread();

                this.testingLabel.Text = MeldanixLocalization.GetString("AbstractTestRunningPage.testing");
                // The same value drives both the text and the bar, for example 42 gives "42%" and
                // a bar value of 42, so the bar's range must accept whatever percentComplete
                // returns.
                this.percentLabel.Text = String.Format("{0}%", this.script.percentComplete(true));
                this.percentProgressBar.Value = (Int32)this.script.percentComplete(true);
            }
        }

        // Note: This is the final called fuction reaching the main meldanix thread when 
        // Script ends. This function will start showing the test result.
        private void ThreadSafeShowScriptResultPage(object[] args)
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke rather than Invoke: the caller does not wait for the page change,
                // which disposes this page's dialog and navigates away.
                this.BeginInvoke(new AsyncInvokeDelegate(this.ThreadSafeShowScriptResultPage), new Object[] { args });
            }
            else
            {
                MainController.Instance.AssertIsMainUIThread();
                // The summary dialog is released before leaving the page; Dispose may call it
                // again, so Dispose must tolerate a repeated call.
                this.testRunSummaryDialog.Dispose();

                // Ejecting happens before navigation so the disc is out by the time results are
                // shown.
                if (AppSetting.OPTICAL_EJECT_AFTER_SCRIPT_FINISHES.BoolValue == true)
                {
                    // eject cd will only work for CDROM inside navigator, not other types of Optical drives
                    ScriptUtility.EjectCDIfOpticalTested(uiScriptContainer.Script);
                }

                MainController.Instance.ActionManager.Execute(new ShowScriptResultsPage(uiScriptContainer));
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Disabled before the abort runs so repeated clicks cannot queue more than one abort.
            cancelButton.Enabled = false;

            MainController.Instance.ActionManager.Execute(this.cancelButton.Action);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            base.OnPaint(e);

            // Shrunk by one pixel so the right and bottom edges of the outline fall inside the
            // control.
            Rectangle rectangle = new Rectangle(Point.Empty, this.Size);
            rectangle.Width -= 1;
            rectangle.Height -= 1;

            // Rounded border with radius 8 on all corners, filled with a vertical gray-to-white
            // gradient and outlined in white.
            GraphicsPath path = GraphicsUtility.RoundACorner(rectangle, 8, GraphicsUtility.CurveType.All);
            LinearGradientBrush lgBrush = new LinearGradientBrush(rectangle, Color.Gray, Color.White, LinearGradientMode.Vertical);
            graphics.FillPath(lgBrush, path);
            graphics.DrawPath(Pens.White, path);
        }

        public override void DerivedAddElementInfos()
        {
            // Registers the cancel button with the element container so it is exposed to GAPI.
            elementContainer.AddElementInfo(GAPIProviderHelper.CreateUIElementInfo(this.cancelButton));
        }

        public void OnScriptFinishedRunning()
        {
            // May be called from a non-UI thread; the result page method marshals itself.
            ThreadSafeShowScriptResultPage(null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Released here as well so the dialog does not outlive the page when the script never
            // finishes; the field is cleared so a second call skips it.
            if (this.testRunSummaryDialog != null)
            {
                this.testRunSummaryDialog.Dispose();
                this.testRunSummaryDialog = null;
            }
            base.Dispose(disposing);
        }
    }
}
