/*
 * Shows a plain-text summary of one test run spec of a script in a read-only text box. The summary
 * stays current through an observer wrapper registered on the script. The shown spec is chosen by
 * trsIndex, which starts at 0 and can be changed through ChangeTestRunSpec. Observer events
 * refresh the text only for that spec, and every update is marshalled onto the UI thread. A user
 * close only hides the dialog, so it can be shown again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using asapi;
using meldanix.controllers;
using meldanix.views.custom.formatters;
using meldanix.models.engine;
using meldanix.models.properties;
using meldanix.interfaces;
using meldanix.views.custom.utilities;

namespace meldanix.views.pages.testing.scriptrunning
{
    public class TestRunSummaryDialog : Form
    {
        private readonly Script script;
        /// <summary>
        /// Index of the displayed spec; 0 until ChangeTestRunSpec is called.
        /// </summary>
        private uint trsIndex;
        private IContainer components;
        private TextBox textBox;
        private readonly TestRunObserverWrapper testObserverWrapper = new TestRunObserverWrapper();

        public TestRunSummaryDialog(Script script)
        {
            InitializeComponent();
            this.script = script;
            Text = MeldanixLocalization.GetString("TestResultsPage.summaryInformation");
            Font = SmartFont.DefaultFont;

            // With no specs, no observer is registered and the text box stays empty.
            if ((script.testRunSpecCount()) > 0)
            {
                script.registerTestRunObserver(testObserverWrapper);
                testObserverWrapper.OnTestStateChanged += new TestRunObserverEventHandlerDelegate(testObserverWrapper_OnTestStateChanged);
                MultiPassTestRun testRun = script.testRunSpecAtIndex(trsIndex).multiPassTestRun();
                ThreadSafeUpdateTextBox(new object[] { testRun });
            }

            Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            RightToLeft = MeldanixLocalization.IsRTLLanguage ? RightToLeft.Yes : RightToLeft;
            RightToLeftLayout = MeldanixLocalization.IsRTLLanguage;
        }

        /// <summary>
        /// Passes the index straight to testRunSpecAtIndex without a range check.
        /// </summary>
        public void ChangeTestRunSpec(uint trsIndex)
        {
            this.trsIndex = trsIndex;
            MultiPassTestRun testRun = script.testRunSpecAtIndex(trsIndex).multiPassTestRun();
            ThreadSafeUpdateTextBox(new object[] { testRun });
        }

        private void testObserverWrapper_OnTestStateChanged(object source, ITestStateArgs args)
        {
            MultiPassTestRun testRun = args.TestRunInfo.multiPassTestRun();
            // Events arrive for every spec in the script, so only the one being shown triggers an
            // update.
            if (testRun.testRunSpec().indexInScript() == trsIndex) // Not all tests are visible, so check here
                ThreadSafeUpdateTextBox(new object[] { testRun });
        }

        public void ThreadSafeUpdateTextBox(object[] args)
        {
            if (InvokeRequired)
            {
                // Re-enters this method on the UI thread. The array is wrapped again so Invoke
                // hands it over as the single args parameter.
                Invoke(new AsyncInvokeDelegate(ThreadSafeUpdateTextBox), new object[] { args });
                return;
            }
            MainController.Instance.AssertIsMainUIThread();
            this.textBox.Text = new TestRunTextSummary((MultiPassTestRun)args[0]).ToString();
            // Clears the selection and puts the caret at the start so the new text is not
            // highlighted.
            this.textBox.SelectionLength = 0;
            this.textBox.SelectionStart = 0;
        }
        void TestRunSummaryDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes for other reasons, such as application exit, go ahead; only user closes are
            // turned into a hide.
            if (e.CloseReason != CloseReason.UserClosing)
                return;
            e.Cancel = true;
            Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            if (disposing) 
                testObserverWrapper.Dispose();
            base.Dispose(disposing);


        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(TestRunSummaryDialog));
            this.textBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox
            // 
            this.textBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right;
            this.textBox.BackColor = System.Drawing.SystemColors.Window;
            this.textBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textBox.Location = new System.Drawing.Point(12, 12);
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.ReadOnly = true;
            this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox.Size = new System.Drawing.Size(236, 267);
            this.textBox.TabIndex = 0;
            // 
            // TestRunSummaryDialog
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(260, 291);
            this.Controls.Add(this.textBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "TestRunSummaryDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "TestRunSummaryInfo";
            this.Load += new System.EventHandler(this.TestRunSummaryDialog_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TestRunSummaryDialog_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Places the dialog 5 pixels right and 30 down from the owner's corner; an owner at
        /// (100,200) gives (105,230). The Manual start position lets this take effect.
        /// </summary>
        void TestRunSummaryDialog_Load(object sender, EventArgs e)
        {
            if (Owner != null)
                Location = new Point(Owner.Location.X + 5, Owner.Location.Y + 30);
        }
    }
}
