/*
 * Builds one row of a script-confirmation list: an icon, a title, a wrapping strip of links and a
 * hidden panel of test-option checkboxes. A private constructor adds the row to the caller's
 * table, so the static entry points need no returned reference. Links are created only after that,
 * because each run-test link looks up its enclosing confirmation page by walking its parents. The
 * row's checkboxes, its global script containers and the shared pass counter feed every run
 * action. Each action combines the chosen scripts, restricts them to the row's device and opens
 * the script-running page through the main controller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using asapi;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.helpers.externalinterfaces;
using meldanix.helpers.Utilities;
using meldanix.models.device;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.models.script.conditionalscripts;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using meldanix.views.helpers;

namespace meldanix.views.pages.testing.scriptconfirmation.lttlite
{
    public partial class JaldalixLiteDeviceRow : UserControl
    {
        /// <summary>
        /// Stays null for rows built from a script category, so device-specific restrictions and
        /// name suffixes are skipped for those rows.
        /// </summary>
        Device device;
        Script script;
        CategoryNode parentCategoryNode;
        /// <summary>
        /// Filled while the specification groups are read, and shared by every group of the row;
        /// each run action later appends these scripts.
        /// </summary>
        List<ScriptContainer> globalScripts = new List<ScriptContainer>();
        /// <summary>
        /// Includes the disabled "default test" box, which has no Tag, so code that reads a
        /// ScriptContainer from Tag must allow for null.
        /// </summary>
        List<CheckBox> checkboxes = new List<CheckBox>();
        Control topLevelControl;
        /// <summary>
        /// Holder of the pass count, read when a link is clicked rather than when it is built, so
        /// later changes to the count still take effect.
        /// </summary>
        PassCountHolder passes;

        #region static methods

        /// <summary>
        /// The constructor places the row in elementToAddTo itself, so the new instance is
        /// deliberately not kept.
        /// </summary>
        public static void AddToControlsOfElement(TableLayoutPanel elementToAddTo, DeviceNode deviceNode, CategoryNode categoryNode, PassCountHolder passcount)
        {
            new JaldalixLiteDeviceRow(elementToAddTo, deviceNode, categoryNode, passcount);
        }

        public static void AddToControlsOfElement(TableLayoutPanel elementToAddTo, CategoryNode categoryNode0, CategoryNode categoryNode, PassCountHolder passcount)
        {
            new JaldalixLiteDeviceRow(elementToAddTo, categoryNode0, categoryNode, passcount);
        }

        #endregion

        /// <summary>
        /// Shared setup for both public shapes of the row: it creates the controls, tracks the
        /// window width, appends the row and localizes the buttons.
        /// </summary>
        private JaldalixLiteDeviceRow(TableLayoutPanel elementToAddTo, PassCountHolder passcount)
        {
            // Designer crap
            InitializeComponent();
            passes = passcount;

            // Layout
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += (a, b) =>
            {
                if (this.TopLevelControl != null)
                {
                    t.Stop();
                    topLevelControl = this.TopLevelControl;
                    this.TopLevelControl.Resize += TopLevelControl_Resize;
                    // Applies the width limit once immediately, because no Resize may fire until
                    // the user changes the window.
                    TopLevelControl_Resize(null, null);
                }
            };
            t.Start();

            // The current RowCount is used as the new row index and is then incremented; with
            // RowCount 3 the row goes into row 3 and the table then has 4 rows.
            elementToAddTo.Controls.Add(this, 0, elementToAddTo.RowCount++);
            elementToAddTo.RowStyles.Add(new RowStyle());
            // Layout end
            elementToAddTo.SetColumnSpan(this, 2);

            // Language
            runTestsButton.Text = MeldanixLocalization.GetString("AbstractDevicePage.runTest");
            runAllTestsButton.Text = MeldanixLocalization.GetString("AbstractTestConfirmationPage.runAllTestsButton");
            CancelButton.Text = MeldanixLocalization.GetString("AbstractTestConfirmationPage.cancel");
        }

        /// <summary>
        /// Builds a device row: the device's icon and name, run-test links from its script
        /// specification when tests can run, and an optional device information link.
        /// </summary>
        private JaldalixLiteDeviceRow(TableLayoutPanel elementToAddTo, DeviceNode deviceNode, CategoryNode parentCategoryNode, PassCountHolder passcount)
            : this(elementToAddTo, passcount)
        {
            // Data
            device = deviceNode.device();
            script = deviceNode.script();
            this.parentCategoryNode = parentCategoryNode;

            // UI
            deviceImage.Image = ImageManager.GetImage32(device.deviceType().iconName());
            deviceTitle.Text = device.name();

            // Links
            if (DeviceUtility.CanRunTests(device))
            {
                ScriptSpecification specification = ScriptSpecificationCache.Instance.GetSpecificationByDevice(device);
                if (specification != null)
                {
                    // Only ScriptGroup children turn into UI; other element kinds at this level
                    // are passed over.
                    foreach (IScriptSpecificationElement specificationElement in specification.Children)
                    {
                        if (specificationElement is ScriptGroup)
                            HandleScriptGroup(specificationElement as ScriptGroup);
                    }
                }
                else
                {
                    // With no specification the whole device script is offered as one run-test
                    // link.
                    AddRunTestLink("AbstractDevicePage.runTest");
                }
            }
            else
            {
                // A link with no click handler, shown only as a label saying tests are
                // unavailable.
                AddLink(MeldanixLocalization.GetString("DISABLED"), null);
            }

            {
                DevicePropFilterHelper filter = new DevicePropFilterHelper(device);
                if (filter.DisplayDevice())
                {
                    String title = MeldanixLocalization.GetString("AbstractDevicePage.deviceInformation");
                    AddLink(title, (a, b) => new meldanix.views.pages.sysinfo.DeviceInfoDialog(device).ShowDialog());
                }
            }
        }

        /// <summary>
        /// Builds a row for a script category instead of a device, so device stays null and the row
        /// has exactly one run-test link.
        /// </summary>
        private JaldalixLiteDeviceRow(TableLayoutPanel elementToAddTo, CategoryNode scriptCategoryNode, CategoryNode parentCategoryNode, PassCountHolder passcount)
            : this(elementToAddTo, passcount)
        {
            // Data
            script = scriptCategoryNode.script();
            this.parentCategoryNode = parentCategoryNode;
            // UI
            deviceImage.Image = ImageManager.GetImage32(scriptCategoryNode.icon());
            deviceTitle.Text = scriptCategoryNode.name();
            // An empty script description is replaced by the category's description; otherwise the
            // stored description is treated as a localization key and replaced by its text.
            if (script.description() == "")
                script.setDescription(scriptCategoryNode.description());
            else
                script.setDescription(MeldanixLocalization.GetString(script.description()));

            // Links
            AddRunTestLink("AbstractDevicePage.runTest");
        }

        #region links

        /// <summary>
        /// Adds a link to the flow panel, with a "|" label before it when the panel already holds
        /// controls, and returns it so callers can register it elsewhere.
        /// </summary>
        private SmartLinkLabel AddLink(String text, EventHandler clickEvent, String name, IAction action)
        {
            if (linksTable.Controls.Count != 0)
            {
                SmartLabel seperator = new SmartLabel();
                seperator.AutoSize = true;
                seperator.Name = "seperator";
                seperator.Margin = new Padding(0);
                seperator.SmartFont = new SmartFont(SmartFontSize.Small_1);
                seperator.Text = "|";
                linksTable.Controls.Add(seperator);
            }

            SmartLinkLabel returnLink = new SmartLinkLabel();
            returnLink.AutoSize = true;
            // The name doubles as the identifier passed to the link's action, so run-test links
            // get a distinct name built from their scripts.
            returnLink.Name = name;
            returnLink.Action = action;
            returnLink.Margin = new Padding(0);
            returnLink.SmartFont = new SmartFont(SmartFontSize.Small_1);
            returnLink.Text = text;
            returnLink.ForeColor = Color.Blue;
            returnLink.LinkColor = Color.Blue;
            returnLink.Click += clickEvent;
            linksTable.Controls.Add(returnLink);

            return returnLink;
        }

        private void AddLink(String text, EventHandler clickEvent)
        {
            AddLink(text, clickEvent, "link", null);
        }

        /// <summary>
        /// Creates a link that runs scriptToRun and registers it with the enclosing confirmation
        /// page under the row's parent category.
        /// </summary>
        private void AddRunTestLink(String text, Script scriptToSetPassesOn, Script scriptToRun)
        {
            XmlScript ascript = scriptToSetPassesOn.getXmlScript();
            // The identifier is the XML script name plus, for device rows, "_" + icon name + "_" +
            // device name.
            string otherinfo = (ascript != null) ? ascript.getName() : "";
            if (device != null)
            {
                DeviceCapability capability = device.deviceType();
                otherinfo += "_" + capability.iconName() + "_" + device.name();
            }
            //make sure other info does not contain the dangerous characters besides underscore
            char[] otherData = otherinfo.ToCharArray();
            for (int i = 0; i < otherData.Length; ++i)
            {
                var ch = otherData[i];
                // Keeps ASCII digits, letters and '_'; everything else, including spaces and
                // non-ASCII letters, becomes '_', so "Audio Check_spk_My PC" becomes
                // "Audio_Check_spk_My_PC".
                bool invalid = ch < '0' || (ch > '9' && ch < 'A') || (ch > 'Z' && ch < 'a' && ch != '_') || ch > 'z';
                if (invalid)
                    otherData[i] = '_';
            }
            otherinfo = new string(otherData);
            // The hash code of scriptToRun is put first, so two links built from the same names
            // but different script objects can get different identifiers.
            otherinfo = "_" + scriptToRun.GetHashCode().ToString() + otherinfo;
            SmartLinkLabel link = AddLink(text, (sender, e) =>
                {
                    // Pass counts are applied only to scripts with no interactive tests, using the
                    // holder's value at the moment of the click.
                    if (!ScriptUtility.HasInteractiveTests(scriptToRun))
                        scriptToRun.setPasses(passes.Passes);
                    // The action attached to the clicked link is reused; sender must be a control
                    // that carries an action, or this cast fails.
                    ShowScriptRunningPage action = (ShowScriptRunningPage)(sender as ISingleActionContainer).Action;
                    action.Script = scriptToRun;
                    MainController.Instance.ActionManager.Execute(action);
                },
                otherinfo, new ShowScriptRunningPage(new UIScriptContainer(scriptToRun, device, parentCategoryNode), otherinfo));
            // The page is found by walking up the parents, so the row must already sit inside an
            // JaldalixLiteScriptConfirmationPage when this runs. The base constructor adds the row to
            // elementToAddTo before any links are built. If no such page is found,
            // confirmationPage stays null and the call below throws.
            JaldalixLiteScriptConfirmationPage confirmationPage = null;
            for (Control control = link.Parent; control != null; control = control.Parent)
            {
                if (control is JaldalixLiteScriptConfirmationPage)
                {
                    confirmationPage = control as JaldalixLiteScriptConfirmationPage;
                    break;
                }
            }
            confirmationPage.AddActionableElementByCategory(link, parentCategoryNode);
        }

        /// <summary>
        /// Builds a new Script from the row's script and passes that one object both as the script
        /// that gets passes and as the script to run.
        /// </summary>
        private void AddRunTestLink(String stringKey)
        {
            Script script = new Script(this.script);
            AddRunTestLink(MeldanixLocalization.GetString(stringKey), script, script);
        }

        private void AddRunTestLink(String stringKey, Dictionary<String, String> stringParameters, Script scriptToRun)
        {
            // A null parameter dictionary selects the plain lookup of the key.
            AddRunTestLink(stringParameters != null ? MeldanixLocalization.GetString(stringKey, stringParameters) : MeldanixLocalization.GetString(stringKey), scriptToRun, scriptToRun);
        }

        #endregion

        #region handling the script specification

        /// <summary>
        /// Radio groups give one link per test; checkbox groups give a selectable option panel; any
        /// other group type stops construction with an exception.
        /// </summary>
        private void HandleScriptGroup(ScriptGroup scriptGroup)
        {
            switch (scriptGroup.Type)
            {
                case ScriptGroup.ScriptGroupType.RADIOBUTTON:
                    HandleRadioScriptSpecElement(scriptGroup);
                    break;

                case ScriptGroup.ScriptGroupType.CHECKBOX:
                    HandleCheckBoxScriptSpecElement(scriptGroup);
                    break;

                default:
                    throw new NotSupportedException("Unexpected script group type");
            }
        }

        /// <summary>
        /// Turns each non-global container that has tests into its own named link; its script is
        /// combined with the global containers met before it.
        /// </summary>
        private void HandleRadioScriptSpecElement(ScriptGroup scriptGroup)
        {
            foreach (IScriptSpecificationElement scriptSpecificationElement in scriptGroup.Children)
            {
                if (scriptSpecificationElement is ScriptContainer)
                {
                    ScriptContainer scriptContainer = (ScriptContainer)scriptSpecificationElement;
                    if (HasTests(scriptContainer))
                    {
                        if (scriptContainer.Global)
                        {
                            // Global containers are only collected here, so they join non-global
                            // entries that come after them: for children G1, A, G2, B, link A runs
                            // A+G1 and link B runs B+G1+G2.
                            globalScripts.Add(scriptContainer);
                        }
                        else
                        {
                            Dictionary<String, String> stringParamters = new Dictionary<String, String>();
                            stringParamters.Add("TestName", scriptContainer.Name);

                            Script relevantScript = ScriptUtility.RestrictToDevice(new Script(scriptContainer.Script), scriptContainer.LockToDevice ? device : null);
                            foreach (ScriptContainer globalContainer in globalScripts)
                            {
                                relevantScript = ScriptUtility.Append(relevantScript, ScriptUtility.RestrictToDevice(globalContainer.Script, globalContainer.LockToDevice ? device : null));
                            }

                            AddRunTestLink("AbstractDevicePage.runTestProperName", stringParamters, relevantScript);
                        }
                    }
                }
            }

            // This counts every link already in the row, including links from earlier groups, not
            // only the ones added by this group.
            if (linksTable.Controls.Count == 0)
            {
                if (globalScripts.Count != 0)
                {
                    // When only global containers had tests, they are combined into one plain
                    // run-test link.
                    Script resultScript = new Script();
                    foreach (ScriptContainer globalContainer in globalScripts)
                    {
                        resultScript = ScriptUtility.Append(resultScript, ScriptUtility.RestrictToDevice(globalContainer.Script, globalContainer.LockToDevice ? device : null));
                    }
                    AddRunTestLink("AbstractDevicePage.runTest", (Dictionary<String, String>)null, resultScript);
                }
                else
                {
                    AddLink(MeldanixLocalization.GetString("DISABLED"), null);
                }
            }
        }

        /// <summary>
        /// Top-level containers are added first with no heading, then each nested group with its
        /// name as a heading; after that the row shows an options link, a single run link or a
        /// disabled label.
        /// </summary>
        private void HandleCheckBoxScriptSpecElement(ScriptGroup scriptGroup)
        {
            // Handle the non-group children.
            AddCheckboxGroup(scriptGroup, null);

            // Handle the group children.
            foreach (IScriptSpecificationElement scriptSpecificationElement in scriptGroup.Children)
            {
                if (scriptSpecificationElement is ScriptGroup)
                {
                    ScriptGroup localScriptGroup = scriptSpecificationElement as ScriptGroup;
                    AddCheckboxGroup(localScriptGroup, localScriptGroup.Name);
                }
            }

            // Check first option, if no option was checked.
            {
                // Makes sure one box starts checked, so Run Tests does not begin with an empty
                // selection.
                Boolean okItems = false;
                foreach(CheckBox checkBox in checkboxes)
                {
                    if (checkBox.Checked)
                    {
                        okItems = true;
                    }
                }
                // No checkbox is checked but there are some, check one:
                if (!okItems && checkboxes.Count > 0)
                {
                    // This may be the disabled default box when global containers exist, which is
                    // already checked, so in practice this only affects rows with regular boxes
                    // only.
                    checkboxes[0].Checked = true;
                }
            }

            // Add the stuff to the UI.
            if (checkboxes.Count > 1)
            {
                // If there are checkboxes, then add a link to show, otherwise do it depending on whether there are global scripts or not.
                checkboxTable.SetRowSpan(runTestsButton, checkboxTable.RowCount);
                // The buttons sit in row 0 of columns 1 to 3; spanning them over every checkbox
                // row keeps them beside the whole list, which is added one row at a time.
                checkboxTable.SetRowSpan(runAllTestsButton, checkboxTable.RowCount);
                checkboxTable.SetRowSpan(CancelButton, checkboxTable.RowCount);

                // Only shown with two or more boxes; the link toggles the option panel, which
                // starts hidden.
                AddLink(MeldanixLocalization.GetString("AbstractDevicePage.selectTestOptions"), (a, b) =>
                    {
                        checkboxTable.Visible = !checkboxTable.Visible;
                    });
            }
            else
            {
                // One box and global containers means the one box is the disabled default box, so
                // only the global scripts are run.
                if (globalScripts.Count != 0)
                {
                    Script resultScript = new Script();
                    foreach (ScriptContainer globalContainer in globalScripts)
                    {
                        resultScript = ScriptUtility.Append(resultScript, ScriptUtility.RestrictToDevice(globalContainer.Script, globalContainer.LockToDevice ? device : null));
                    }
                    AddRunTestLink("AbstractDevicePage.runTest", (Dictionary<String, String>)null, resultScript);
                }
                else
                {
                    // The default box is only made together with a global container, so with no
                    // globals the single box is a regular one whose Tag holds a ScriptContainer.
                    if (checkboxes.Count == 1)
                    {
                        Script resultScript = new Script();
                        ScriptContainer scriptContainer = checkboxes[0].Tag as ScriptContainer;
                        resultScript = ScriptUtility.Append(resultScript, ScriptUtility.RestrictToDevice(scriptContainer.Script, scriptContainer.LockToDevice ? device : null));
                        AddRunTestLink("AbstractDevicePage.runTest", (Dictionary<String, String>)null, resultScript);
                    }
                    else
                    {
                        AddLink(MeldanixLocalization.GetString("DISABLED"), null);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a checkbox for each container with tests; global containers share one checked,
        /// disabled "default test" box that is made only while globalScripts is still empty.
        /// </summary>
        private void AddCheckboxGroup(ScriptGroup scriptGroup, string title)
        {
            foreach (IScriptSpecificationElement scriptSpecificationElement in scriptGroup.Children)
            {
                if (scriptSpecificationElement is ScriptContainer)
                {
                    ScriptContainer scriptContainer = (ScriptContainer)scriptSpecificationElement;
                    // check validity
                    if (HasTests(scriptContainer))
                    {
                        // add link
                        if (scriptContainer.Global)
                        {
                            if (globalScripts.Count == 0)
                            {
                                SmartCheckBox checkBox = new SmartCheckBox();
                                checkBox.AutoSize = true;
                                checkBox.SmartFont = new SmartFont(SmartFontSize.Small_1);
                                checkBox.Text = MeldanixLocalization.GetString("AbstractDevicePage.defaultTest");
                                checkBox.Checked = true;
                                checkBox.Enabled = false;

                                AddToCheckboxTable(checkBox);
                                checkboxes.Add(checkBox);
                            }
                            globalScripts.Add(scriptContainer);
                        }
                        else
                        {
                            // The heading is written just before the first regular box of the
                            // group and then cleared, so a group with no usable entries gets no
                            // heading.
                            if (title != null)
                            {
                                SmartLabel label = new SmartLabel();
                                label.SmartFont = new SmartFont(SmartFontSize.Small_1, SmartFontStyle.Bold);
                                label.Text = title;

                                AddToCheckboxTable(label);
                                title = null;
                            }

                            SmartCheckBox checkBox = new SmartCheckBox();
                            checkBox.AutoSize = true;
                            checkBox.SmartFont = new SmartFont(SmartFontSize.Small_1);
                            checkBox.Text = scriptContainer.Name;
                            checkBox.Checked = scriptContainer.Checked;
                            checkBox.Tag = scriptContainer;
                            // Only regular boxes re-check the Run Tests state; the default box
                            // cannot be changed.
                            checkBox.CheckedChanged += CheckRunButtonEnable;

                            AddToCheckboxTable(checkBox);
                            checkboxes.Add(checkBox);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The option panel starts with one row: the first control fills cell (0,0) and each later
        /// one gets a new auto-sized row, so the third control goes into row 2.
        /// </summary>
        private void AddToCheckboxTable(Control c)
        {
            if (checkboxTable.GetControlFromPosition(0, 0) == null)
            {
                checkboxTable.Controls.Add(c, 0, 0);
            }
            else
            {
                checkboxTable.Controls.Add(c, 0, checkboxTable.RowCount++);
                checkboxTable.RowStyles.Add(new RowStyle());
            }
        }


        #endregion

        /// <summary>
        /// Run Tests is enabled when any box is checked; a present default box is always checked,
        /// so the button then stays enabled.
        /// </summary>
        private void CheckRunButtonEnable(object sender, EventArgs e)
        {
            runTestsButton.Enabled = false;
            foreach (CheckBox cb in checkboxes)
            {
                if (cb.Checked)
                {
                    runTestsButton.Enabled = true;
                }
            }
        }

        #region utility functions

        /// <summary>
        /// A container counts when its script has at least one test run spec; a device-locked
        /// container also needs a spec whose device GUID matches the row's device, so it never
        /// counts on a row without a device.
        /// </summary>
        private bool HasTests(ScriptContainer scriptContainer)
        {
            Script script = scriptContainer.Script;
            bool gotDevice = scriptContainer.LockToDevice;

            for (uint i = 0; i < script.testRunSpecCount(); ++i)
            {
                if (!gotDevice || device != null && script.testRunSpecAtIndex(i).device().guid() == device.guid())
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Runs the global scripts first, then the checked regular boxes in the order they were
        /// added; the default box has no Tag and is skipped.
        /// </summary>
        private void runTestsButton_Click(object sender, EventArgs e)
        {
            Script resultScript = new Script();
            foreach (ScriptContainer globalContainer in globalScripts)
            {
                resultScript = ScriptUtility.Append(resultScript, ScriptUtility.RestrictToDevice(globalContainer.Script, globalContainer.LockToDevice ? device : null));
            }
            foreach (CheckBox cb in checkboxes)
            {
                ScriptContainer scriptContainer = cb.Tag as ScriptContainer;
                if (scriptContainer != null && cb.Checked)
                    resultScript = ScriptUtility.Append(resultScript, ScriptUtility.RestrictToDevice(scriptContainer.Script, scriptContainer.LockToDevice ? device : null));
            }
            MainController.Instance.ActionManager.Execute(new ShowScriptRunningPage(new UIScriptContainer(resultScript, device, parentCategoryNode)));
        }

        /// <summary>
        /// Same as Run Tests but takes every regular box, checked or not.
        /// </summary>
        private void runAllTestsButton_Click(object sender, EventArgs e)
        {
            Script resultScript = new Script();
            foreach (ScriptContainer globalContainer in globalScripts)
            {
                resultScript = ScriptUtility.Append(resultScript, ScriptUtility.RestrictToDevice(globalContainer.Script, globalContainer.LockToDevice ? device : null));
            }
            foreach (CheckBox cb in checkboxes)
            {
                ScriptContainer scriptContainer = cb.Tag as ScriptContainer;
                if (scriptContainer != null)
                    resultScript = ScriptUtility.Append(resultScript, ScriptUtility.RestrictToDevice(scriptContainer.Script, scriptContainer.LockToDevice ? device : null));
            }
            MainController.Instance.ActionManager.Execute(new ShowScriptRunningPage(new UIScriptContainer(resultScript, device, parentCategoryNode)));
        }

        /// <summary>
        /// Only hides the option panel; the checkbox states are kept.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            checkboxTable.Visible = false;
        }

        // Design work
        private void WhiteFlatBox_Paint(object sender, PaintEventArgs e)
        {
            // Draws the option panel as a gray rounded frame with a white inside and an upward
            // notch near the left edge.
            Control controlThatCalled = sender as Control;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

            Rectangle l = new Rectangle(Point.Empty, controlThatCalled.Size);
            l.Width -= 1;
            l.Height -= 1;
            // The frame starts 8 px down to leave room for the notch; for a 508x49 panel the gray
            // box is (0,8,507,40) and the white one (1,9,505,38).
            l.Y += 8;
            l.Height -= 8;

            e.Graphics.FillPath(new SolidBrush(Color.FromArgb(0xFF, 0x9b, 0x9b, 0x9b)), GraphicsUtility.RoundACorner(l, 11, GraphicsUtility.CurveType.All));
            l.Inflate(-1, -1);
            e.Graphics.FillPath(Brushes.White, GraphicsUtility.RoundACorner(l, 10, GraphicsUtility.CurveType.All));

            // For that panel f is 41, so the gray triangle has its tip at (41,0) and its base from
            // (25,12) to (57,12); the white one is shifted down 1 px, leaving a 1 px gray edge.
            float f = l.Left + 40;
            PointF[] p = new PointF[] { new PointF(f, 0), new PointF(f - 16, 12), new PointF(f + 16, 12) };
            e.Graphics.FillPolygon(new SolidBrush(Color.FromArgb(0xFF, 0x9b, 0x9b, 0x9b)), p);
            p = new PointF[] { new PointF(f, 1), new PointF(f - 16, 13), new PointF(f + 16, 13) };
            e.Graphics.FillPolygon(Brushes.White, p);
        }

        #region layout things

        /// <summary>
        /// Limits the link strip to the window width minus 124 so links wrap, for example 676 px in
        /// an 800 px window; the 0 height leaves the height unlimited.
        /// </summary>
        void TopLevelControl_Resize(object sender, EventArgs e)
        {
            if (linksTable != null && topLevelControl != null)
                linksTable.MaximumSize = new Size(topLevelControl.Width - 124, 0);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The top-level control can outlive this row, so its Resize handler is removed here to
            // stop it calling into a disposed row.
            if (topLevelControl != null)
                topLevelControl.Resize -= TopLevelControl_Resize;
            base.Dispose(disposing);
        }
    }
}
