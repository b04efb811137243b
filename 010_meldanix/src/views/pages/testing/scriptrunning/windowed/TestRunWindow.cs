/*
 * Shows the progress of one test run on one device in a small borderless, always-on-top dialog.
 * The constructor fills the labels from the TestRunSpec and registers an observer wrapper whose
 * OnTestStateChanged event feeds the window. Each event sets testResultColor, invalidates the form
 * and children, and routes text or percent updates through the ThreadSafe methods. Those methods
 * check InvokeRequired, so they can be called from any thread and touch controls only on the UI
 * thread. The panel's Paint handler then draws a gradient wedge whose centre colour is
 * testResultColor.
 */
using System;
using System.Data;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using asapi;

using meldanix.controllers;
using meldanix.controllers.actions.testing;
using meldanix.helpers.externalinterfaces;
using meldanix.models.script;
using meldanix.models.properties;
using meldanix.models.scriptlet.external;
using meldanix.models.engine;
using meldanix.views.custom.utilities;
using meldanix.interfaces;

namespace meldanix.views.pages.testing.scriptrunning.windowed
{
    public partial class TestRunWindow : Form
    {
        /// <summary>
        /// The run being displayed; it supplies the device, the test, and the observer
        /// registration.
        /// </summary>
        private TestRunSpec testRunSpec;
        TestRunObserverWrapper testObserverWrapper;
        /// <summary>
        /// Starts white, is replaced on every test event, and is read only by the panel Paint
        /// handler as the gradient centre colour.
        /// </summary>
        Color testResultColor;

        public TestRunWindow(TestRunSpec testRunSpec)
        {
            this.InitializeComponent();

            // If reading the app colours throws, the form keeps the designer's white background
            // and testResultColor stays at default(Color), which is Color.Empty.
            try
            {
                this.BackColor = AppSetting.COLOR_BACKCOLOR.ColorValue;
                this.ForeColor = AppSetting.COLOR_FORECOLOR_TEXT.ColorValue;
                this.testResultColor = Color.White;
            }
            catch { }

            // Working areas wider than 1024 pixels get a larger bold font for the device name.
            if(Screen.PrimaryScreen.WorkingArea.Size.Width > 1024)
            {
                this.deviceLabel.SmartFont = new SmartFont(SmartFontSize.Header_4, SmartFontStyle.Bold);
            }
            this.testRunSpec = testRunSpec;
            this.doubleBufferedTableLayoutPanel1.BackColor = Color.Transparent;
            // The handler is attached before the wrapper is registered, so any event delivered
            // once registration happens already reaches OnTestStateChanged.
            this.testObserverWrapper = new TestRunObserverWrapper();
            this.testObserverWrapper.OnTestStateChanged += new TestRunObserverEventHandlerDelegate(OnTestStateChanged);
            this.testRunSpec.registerTestRunObserver((TestRunObserver)this.testObserverWrapper);
            this.BackgroundImage = ImageManagerFactory.GetImage64(this.testRunSpec.device().deviceType().iconName());
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.deviceLabel.Text = this.testRunSpec.device().name();
            this.testLabel.Text = this.testRunSpec.test().localizedName();
            this.messageLabel.Text = MeldanixLocalization.GetString("TestRunningPage.initializingTest");
            // This runs on the constructing thread, so the bar starts at 0 and the label reads
            // "0%".
            this.ThreadSafeUpdateProgressPercentage(new object[]{0});
            this.Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            this.RightToLeft = MeldanixLocalization.IsRTLLanguage ? RightToLeft.Yes : this.RightToLeft;
            this.RightToLeftLayout = MeldanixLocalization.IsRTLLanguage;

        }

        /// <summary>
        /// Each event type matches at most one of the branches below. The colour update and
        /// Invalidate(true) happen for every type, so the wedge repaints even on percent-only
        /// events.
        /// </summary>
        private void OnTestStateChanged(object source, ITestStateArgs args)
        {
            TestRunInfo testRunInfo = args.TestRunInfo;
            this.testResultColor = TestResultUtility.GetColorFromTestResult(testRunInfo.result());
            this.Invalidate(true);
            if (args.Type == TestRunEventType.TESTING_START)
            {
                this.ThreadSafeUpdateProgressPercentage(new object[] { 0 });
                this.ThreadSafeUpdateProgressMessage(new object[] { MeldanixLocalization.GetString("TestRunningPage.running"), TestResultUtility.GetColorFromTestResult( testRunInfo.result() ), TestResultUtility.GetImage16FromTestResult(testRunInfo.result()), true });
            }
            // Not-started, finished and aborted events replace the message with the localized name
            // of the run's result.
            if (args.Type == TestRunEventType.TESTING_NOT_STARTED || args.Type == TestRunEventType.TESTING_FINISHED || args.Type == TestRunEventType.TESTING_ABORTED)
            {
                this.ThreadSafeUpdateProgressMessage(new object[] { testRunInfo.result().localizedName(), TestResultUtility.GetColorFromTestResult( testRunInfo.result()), TestResultUtility.GetImage16FromTestResult( testRunInfo.result()),false });
            }

            if (args.Type == TestRunEventType.TEST_PERCENT_COMPLETE)
            {
                this.ThreadSafeUpdateProgressPercentage(new object[]{testRunInfo.percentComplete()});
            }

            if (args.Type == TestRunEventType.TEST_PROGRESS_MESSAGE)
            {
                this.ThreadSafeUpdateProgressMessage(new object[] { testRunInfo.progressInformation(), TestResultUtility.GetColorFromTestResult(testRunInfo.result()), TestResultUtility.GetImage16FromTestResult(testRunInfo.result()), true });
            }

        }

        /// <summary>
        /// Invoke blocks the caller until the UI thread has run the update. The array is wrapped in
        /// a new object[] so the re-entered method receives it as its one parameter instead of
        /// having it spread. For example, args {42} sets the bar to 42 and the label to "42%".
        /// </summary>
        public void ThreadSafeUpdateProgressPercentage(object[] args)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new AsyncInvokeDelegate(this.ThreadSafeUpdateProgressPercentage), new object[] {args});
                return;
            }
            meldanix.controllers.MainController.Instance.AssertIsMainUIThread();

            this.progressBar.Value = Convert.ToInt32(Convert.ToInt32(args[0]));
            this.progressLabel.Text = args[0] + "%";
        }

        /// <summary>
        /// args[0] is the message, and a non-string value leaves the label text null. args[1] must
        /// be a boxed Color or the cast throws.
        /// </summary>
        public void ThreadSafeUpdateProgressMessage(object[] args)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new AsyncInvokeDelegate(this.ThreadSafeUpdateProgressMessage), new object[] {args});
                return;
            }
            meldanix.controllers.MainController.Instance.AssertIsMainUIThread();

            this.messageLabel.Text = args[0] as string;
            this.messageLabel.ForeColor = (Color)args[1];
            
            // Working areas wider than 1152 pixels switch the message to a bold font on each
            // update.
            if (Screen.PrimaryScreen.WorkingArea.Size.Width > 1152)
            {
                this.messageLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
            }
           
        }

        /// <summary>
        /// args[0] must be an asapi.MessageBox. It is shown through the action manager with this
        /// window as owner, so it sits above the topmost dialog.
        /// </summary>
        public void ThreadSafeShowMessageBox(object[] args)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new AsyncInvokeDelegate(this.ThreadSafeShowMessageBox), new object[] { args });
                return;
            }
            meldanix.controllers.MainController.Instance.AssertIsMainUIThread();

            asapi.MessageBox messageBox = (asapi.MessageBox)args[0];
            meldanix.controllers.MainController.Instance.ActionManager.Execute(new ShowMessageBoxAction(messageBox, (IWin32Window)this, ShowMessageBoxAction.MessageBoxStyle.Custom));
        }

        /// <summary>
        /// The args are ignored; the only effect is handing focus back to the main window on the UI
        /// thread.
        /// </summary>
        public void ThreadSafeAbortMessageBox(object[] args)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new AsyncInvokeDelegate(this.ThreadSafeAbortMessageBox), new object[] { args });
                return;
            }
            meldanix.controllers.MainController.Instance.AssertIsMainUIThread();

            meldanix.controllers.MainController.Instance.ViewController.RestoreFocusToMainWindow();
        }

        /// <summary>
        /// After the base paint, this covers the client area with BackColor at alpha 175 of 255,
        /// which dims the stretched device icon. It then draws a one-pixel black border; width and
        /// height are reduced by 1 because DrawRectangle includes the far edge.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(175/*Alpha Value*/, this.BackColor)), this.ClientRectangle);
            e.Graphics.DrawRectangle(new Pen(Color.Black), 0, 0, this.Width - 1, this.Height - 1);
        }

        /// <summary>
        /// With RowCount 5 the last row is index 4, the message row. Both of its cells get a top
        /// line, so the line spans the full width.
        /// </summary>
        private void doubleBufferedTableLayoutPanel1_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            // Draw a line above the last row in the table layout panel
            if (e.Row == this.doubleBufferedTableLayoutPanel1.RowCount - 1)
                e.Graphics.DrawLine(new Pen(Color.FromArgb(51, 51, 51)), e.CellBounds.Left, e.CellBounds.Top, e.CellBounds.Right, e.CellBounds.Top);
        }

        /// <summary>
        /// Builds a closed four-point band running from the top edge to the right edge. With the
        /// designer size 149 by 301 and integer halves 74 and 150, the points are (114,0),
        /// (149,110), (149,80), (144,0). The path brush blends from testResultColor at the centre
        /// to near-black at those points.
        /// </summary>
        private void doubleBufferedTableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();

            int spot = 30;
            int offset = 40;
            gp.AddLine(this.doubleBufferedTableLayoutPanel1.ClientRectangle.X + this.doubleBufferedTableLayoutPanel1.ClientRectangle.Width / 2 + offset,
                this.doubleBufferedTableLayoutPanel1.ClientRectangle.Y,
                this.doubleBufferedTableLayoutPanel1.ClientRectangle.Width + this.doubleBufferedTableLayoutPanel1.ClientRectangle.X,
                this.doubleBufferedTableLayoutPanel1.ClientRectangle.Height / 2 + this.doubleBufferedTableLayoutPanel1.ClientRectangle.Y - offset);
            gp.AddLine(this.doubleBufferedTableLayoutPanel1.ClientRectangle.X + this.doubleBufferedTableLayoutPanel1.ClientRectangle.Width,
                this.doubleBufferedTableLayoutPanel1.ClientRectangle.Height / 2 + this.doubleBufferedTableLayoutPanel1.ClientRectangle.Y - offset,
                this.doubleBufferedTableLayoutPanel1.ClientRectangle.X + this.doubleBufferedTableLayoutPanel1.ClientRectangle.Width,
                this.doubleBufferedTableLayoutPanel1.ClientRectangle.Height / 2 + this.doubleBufferedTableLayoutPanel1.ClientRectangle.Y - spot - offset);
            gp.AddLine(this.doubleBufferedTableLayoutPanel1.ClientRectangle.X + this.doubleBufferedTableLayoutPanel1.ClientRectangle.Width,
                this.doubleBufferedTableLayoutPanel1.ClientRectangle.Height / 2 + this.doubleBufferedTableLayoutPanel1.ClientRectangle.Y - spot - offset,
                this.doubleBufferedTableLayoutPanel1.ClientRectangle.X + this.doubleBufferedTableLayoutPanel1.ClientRectangle.Width / 2 + spot + offset,
                this.doubleBufferedTableLayoutPanel1.ClientRectangle.Y);
            gp.CloseFigure();

            System.Drawing.Drawing2D.PathGradientBrush gb = new System.Drawing.Drawing2D.PathGradientBrush(gp);
            gb.CenterColor = this.testResultColor;
            Color[] colors = { Color.FromArgb(255, 15, 15, 15) };
            gb.SurroundColors = colors;
            e.Graphics.FillPath(gb, gp);
        }
    }
}
