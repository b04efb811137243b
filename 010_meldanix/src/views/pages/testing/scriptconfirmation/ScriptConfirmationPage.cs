using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using asapi;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.models.script.conditionalscripts;
using meldanix.models.test;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;

namespace meldanix.views.pages.testing.scriptconfirmation
{
    /// <summary>
    /// Test confirmation page of the default styles: the device or category header, the notes, the
    /// specification's choices when there is one, one row per test and the run count, Test and
    /// Cancel buttons. Test runs a copy of the shown script with the chosen number of passes.
    /// </summary>
    public class ScriptConfirmationPage : UserControl
    {
        private readonly Device device;
        private readonly CategoryNode categoryNode;
        private readonly ScriptSpecification scriptSpecification;
        private Script script;
        private ScriptSpecificationControl scriptSpecControl;

        private readonly DoubleBufferedTableLayoutPanel bodyTable = new DoubleBufferedTableLayoutPanel();
        private readonly DoubleBufferedTableLayoutPanel testsTable = new DoubleBufferedTableLayoutPanel();
        private readonly TextBox notesBox = new TextBox();
        private readonly SmartLabel multiPassLabel = new SmartLabel();
        private readonly ComboBox multiPassCombo = new ComboBox();
        private readonly SmartButton testButton = new SmartButton();
        private readonly SmartButton cancelButton = new SmartButton();

        public ScriptConfirmationPage(Script script, Device device, CategoryNode categoryNode)
        {
            this.script = script;
            this.device = device;
            this.categoryNode = categoryNode;
            BuildPage();
        }

        public ScriptConfirmationPage(ScriptSpecification scriptSpecification, Device device, CategoryNode categoryNode)
        {
            this.scriptSpecification = scriptSpecification;
            this.device = device;
            this.categoryNode = categoryNode;
            BuildPage();
        }

        private void BuildPage()
        {
            AutoScaleMode = AutoScaleMode.None;
            Name = "ScriptConfirmationPage";

            bodyTable.ColumnCount = 1;
            bodyTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            bodyTable.Dock = DockStyle.Fill;
            bodyTable.Padding = new Padding(10);
            bodyTable.RowCount = 0;

            if (device != null)
            {
                AddRow(new DeviceHeaderControl(device), new RowStyle());
            }
            else if (categoryNode != null)
            {
                AddRow(new DeviceHeaderControl(categoryNode), new RowStyle());
            }

            notesBox.Multiline = true;
            notesBox.ReadOnly = true;
            notesBox.ScrollBars = ScrollBars.Vertical;
            notesBox.Size = new Size(250, 65);
            AddRow(notesBox, new RowStyle());

            if (scriptSpecification != null)
            {
                // The specification's control builds the script from its current choices and
                // rebuilds it when they change.
                scriptSpecControl = new ScriptSpecificationControl(scriptSpecification, device);
                scriptSpecControl.OnScriptChanged += scriptSpecControl_OnScriptChanged;
                script = scriptSpecControl.Script;
                if (scriptSpecControl.DisplayPanel)
                {
                    AddRow(scriptSpecControl, new RowStyle());
                }
            }

            DoubleBufferedPanel testsPanel = new DoubleBufferedPanel();
            testsPanel.AutoScroll = true;
            testsTable.AutoSize = true;
            testsTable.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            testsTable.ColumnCount = 1;
            testsTable.ColumnStyles.Add(new ColumnStyle());
            testsPanel.Controls.Add(testsTable);
            AddRow(testsPanel, new RowStyle(SizeType.Percent, 100));

            AddRow(WizardButtons(), new RowStyle());
            Controls.Add(bodyTable);

            UpdateScriptView();
        }

        private void AddRow(Control control, RowStyle style)
        {
            control.Dock = DockStyle.Fill;
            bodyTable.Controls.Add(control, 0, bodyTable.RowCount++);
            bodyTable.RowStyles.Add(style);
        }

        private DoubleBufferedTableLayoutPanel WizardButtons()
        {
            DoubleBufferedTableLayoutPanel wizard = new DoubleBufferedTableLayoutPanel();
            wizard.AutoSize = true;
            wizard.ColumnCount = 5;
            // Column 0 takes the spare width, so the run count and buttons sit at the right.
            wizard.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            for (int i = 1; i < 5; ++i)
            {
                wizard.ColumnStyles.Add(new ColumnStyle());
            }
            wizard.RowCount = 1;
            wizard.RowStyles.Add(new RowStyle());

            multiPassLabel.Anchor = AnchorStyles.Right;
            multiPassLabel.AutoSize = true;
            multiPassLabel.Text = MeldanixLocalization.GetString("AbstractTestConfirmationPage.testruns");
            wizard.Controls.Add(multiPassLabel, 1, 0);

            multiPassCombo.Anchor = AnchorStyles.Left;
            multiPassCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            multiPassCombo.Items.AddRange(new object[] { 1, 2, 5, 10, 25, 50, 100 });
            multiPassCombo.SelectedIndex = 0;
            multiPassCombo.Width = 45;
            wizard.Controls.Add(multiPassCombo, 2, 0);

            testButton.AutoSize = true;
            testButton.Text = MeldanixLocalization.GetString("AbstractTestConfirmationPage.test");
            testButton.Click += testButton_Click;
            wizard.Controls.Add(testButton, 3, 0);

            cancelButton.AutoSize = true;
            cancelButton.Text = MeldanixLocalization.GetString("AbstractTestConfirmationPage.cancel");
            cancelButton.Click += cancelButton_Click;
            wizard.Controls.Add(cancelButton, 4, 0);
            return wizard;
        }

        /// <summary>
        /// One row per test run spec; when the tests span several devices, each device's tests
        /// follow a header of their device.
        /// </summary>
        private void UpdateScriptView()
        {
            testButton.Enabled = script.testRunSpecCount() != 0;
            testsTable.SuspendLayout();
            testsTable.Controls.Clear();
            testsTable.RowCount = 0;
            testsTable.RowStyles.Clear();

            List<ITestNameHolder> tests = new List<ITestNameHolder>();
            bool singleDevice = ScriptUtility.HasSingleDevice(script);
            Device previousDevice = null;
            bool alternateRow = false;
            for (uint i = 0; i < script.testRunSpecCount(); ++i)
            {
                TestRunSpec testRunSpec = script.testRunSpecAtIndex(i);
                if (!singleDevice && (previousDevice == null || previousDevice.guid() != testRunSpec.device().guid()))
                {
                    previousDevice = testRunSpec.device();
                    DeviceHeaderControl deviceHeader = new DeviceHeaderControl(previousDevice);
                    deviceHeader.Dock = DockStyle.Fill;
                    testsTable.Controls.Add(deviceHeader, 0, testsTable.RowCount++);
                    testsTable.RowStyles.Add(new RowStyle());
                    TestUtility.FixTestNamesWhenDuplicates(tests);
                    tests.Clear();
                    alternateRow = false;
                }

                TestConfirmationRow testRow = new TestConfirmationRow(testRunSpec, alternateRow);
                testRow.Dock = DockStyle.Fill;
                testsTable.Controls.Add(testRow, 0, testsTable.RowCount++);
                testsTable.RowStyles.Add(new RowStyle());
                tests.Add(testRow);
                alternateRow = !alternateRow;
            }
            TestUtility.FixTestNamesWhenDuplicates(tests);
            testsTable.ResumeLayout();

            notesBox.Text = " - " + MeldanixLocalization.GetString("AbstractTestConfirmationPage.confirmation");
            // Interactive tests need the user at each pass, so they run once.
            multiPassLabel.Visible = multiPassCombo.Visible = !ScriptUtility.ScriptContainsInteractiveTests(script);
        }

        private void scriptSpecControl_OnScriptChanged(Script newScript, bool timeBased)
        {
            script = newScript;
            UpdateScriptView();
        }

        private void testButton_Click(object sender, EventArgs e)
        {
            // A copy runs, so the passes set here leave the shown script unchanged.
            Script runNowScript = new Script(script);
            runNowScript.setPasses(Convert.ToUInt32(multiPassCombo.SelectedItem));
            bool windowed = scriptSpecControl != null && scriptSpecControl.Windowed;
            MainController.Instance.ActionManager.Execute(
                new ShowScriptRunningPage(new UIScriptContainer(runNowScript, device, categoryNode, windowed)));
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            MainController.Instance.ActionManager.PageHistory.GotoPreviousPage();
        }
    }
}
