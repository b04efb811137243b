/*
 * A WinForms row control that shows an icon, a title and a row of links or buttons that start test
 * scripts for one device or one category node. Each constructor first chains to the
 * image-and-title constructor, which builds the layout and puts the title in the top cell. It then
 * fills the second row, linkRow, with "run test" links, a "disabled" label, a device information
 * link or a checkbox panel, depending on the device, its script specification or the category's
 * script. Every run action builds a Script, narrowed to the device where a container is locked to
 * it, and passes it to the main controller's ActionManager as a ShowScriptRunningPage. Script
 * containers flagged Global are collected in a list shared by the whole row and appended to what
 * the row's run actions build.
 */
namespace meldanix.tonopah.UI.controls
{
    using asapi;
    using meldanix.controllers;
    using meldanix.controllers.actions.pagenav;
    using meldanix.models.device;
    using meldanix.models.properties;
    using meldanix.models.script;
    using meldanix.models.script.conditionalscripts;
    using meldanix.views.custom.controls;
    using meldanix.views.custom.utilities;
    using meldanix.views.pages.sysinfo;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Action = meldanix.controllers.Action;

    /// <summary>
    /// One row per device or category; the links and their click handlers are all built in the
    /// constructors, so the row has no refresh path once constructed.
    /// </summary>
    public class TonopahDeviceRow : UserControl
    {
        private IContainer components;
        /// <summary>
        /// Null for rows built from a category node, which HasTests and the device information
        /// dialog then receive as-is.
        /// </summary>
        private Device m_device;
        /// <summary>
        /// Created with the row and wired in the base constructor, but only the device
        /// constructor's no-specification branch ever adds it to the link row.
        /// </summary>
        private SmartLinkLabel m_deviceInfoLink = new SmartLinkLabel();
        /// <summary>
        /// Default script for device rows or the category's script; run actions read this field
        /// when clicked, not when built.
        /// </summary>
        private Script m_script;
        private CategoryNode m_parentCategoryNode;
        /// <summary>
        /// Global containers found in every script group of this row, in the order seen; run
        /// handlers read this list when clicked, so globals added after a link was made are still
        /// included.
        /// </summary>
        private List<ScriptContainer> globalScripts = new List<ScriptContainer>();
        private PictureBox deviceImage;
        private DoubleBufferedTableLayoutPanel deviceTableLinks;
        private DoubleBufferedTableLayoutPanel linkRow;

        /// <summary>
        /// Base constructor: loads the designer layout, sets the icon and puts the title label in
        /// column 0, row 0 of deviceTableLinks, above linkRow in row 1.
        /// </summary>
        public TonopahDeviceRow(Image img, string title)
        {
            this.InitializeComponent();

            this.deviceImage.Image = img;

            SmartLabel label = new SmartLabel();
            label.Text = title;
            label.Dock = DockStyle.Fill;
            label.Margin = new Padding(0, 0, 3, 0);
            label.AutoSize = true;
			this.deviceTableLinks.Controls.Add(label, 0, 0);
			
			this.m_deviceInfoLink.Click += this.m_deviceInfoLink_Click;
        }

        /// <summary>
        /// The title reads "&lt;localized device type&gt; - &lt;device name&gt;". The links depend
        /// on three cases: the device cannot run tests, it has a script specification, or neither.
        /// </summary>
        public TonopahDeviceRow(Device device, Script defaultScript, CategoryNode parentCategoryNode)
            : this(ImageManager.GetImage32(device.deviceType().iconName()), device.deviceType().localizedDescription() + " - " + device.name())
        {
            this.m_device = device;
            this.m_script = defaultScript;
            this.m_parentCategoryNode = parentCategoryNode;

            this.m_deviceInfoLink.Text = MeldanixLocalization.GetString("AbstractDevicePage.deviceInformation");

            // A null result here selects the plain "run test" branch below.
            ScriptSpecification specification = ScriptSpecificationCache.Instance.GetSpecificationByDevice(device);

            if (!DeviceUtility.CanRunTests(device))
            {
                // A null action makes a non-clickable entry; its trailing separator is removed by
                // RemoveLastVerticalBar at the end.
                this.AddRunTestLink(MeldanixLocalization.GetString("DISABLED"), null);
            }
            else if (specification != null)
            {
                // Only ScriptGroup children are handled; other element kinds in the specification
                // are skipped.
                foreach (IScriptSpecificationElement scriptGroup in specification.Children)
                {
                    if (scriptGroup is ScriptGroup)
                    {
                        this.HandleScriptGroup((ScriptGroup)scriptGroup);
                    }
                }
            }
            else
            {
                // The helper's DisplayDevice result decides both whether the information link
                // shows and whether the run link gets a separator, so a "|" appears only when
                // something follows it.
                DevicePropFilterHelper helper = new DevicePropFilterHelper(device);
                this.m_deviceInfoLink.Visible = helper.DisplayDevice();
                this.m_deviceInfoLink.AutoSize = true;
                this.m_deviceInfoLink.Anchor = AnchorStyles.Left;

                string text = MeldanixLocalization.GetString("AbstractDevicePage.runTest");
                bool includeSeparator = helper.DisplayDevice();
                // The device comes from the parameter, while m_script is read at click time and
                // copied with new Script(...) for each run.
                Action onClick = () =>
                    {
                        MainController.Instance.ActionManager.Execute(new ShowScriptRunningPage(new UIScriptContainer(new Script(m_script), device, parentCategoryNode)));
                    };

                this.AddRunTestLink(text, includeSeparator, onClick);

                if (this.m_deviceInfoLink.Visible)
                {
                    this.AddLinkColumn(this.m_deviceInfoLink);
                }
            }

            // Every AddRunTestLink call appends a "|" after its link, so the last one is dropped
            // here; when the information link is last, nothing is removed.
            RemoveLastVerticalBar();
        }

        /// <summary>
        /// Category rows have no device, so the single run link starts the category's script
        /// without restricting it to any device.
        /// </summary>
        public TonopahDeviceRow(CategoryNode categoryNode, CategoryNode parentCategoryNode)
            : this(ImageManager.GetImage32(categoryNode.icon()), categoryNode.title())
        {

            this.m_parentCategoryNode = parentCategoryNode;
            this.m_script = categoryNode.script();
            this.m_device = null;

            // An empty description is filled from the category node; any other value is used as a
            // localization key and replaced by its translated string.
            if (this.m_script.description() == "")
            {
                this.m_script.setDescription(categoryNode.description());
            }
            else
            {
                this.m_script.setDescription(MeldanixLocalization.GetString(this.m_script.description()));
            }

            string text = MeldanixLocalization.GetString("AbstractDevicePage.runTest");
            Action onClick = () =>
                {
                    MainController.Instance.ActionManager.Execute(new ShowScriptRunningPage(new UIScriptContainer(new Script(m_script), m_device, m_parentCategoryNode)));
                };

            // Uses the overload that always adds a separator, which RemoveLastVerticalBar then
            // drops because this is the only link.
            this.AddRunTestLink(text, onClick);

            this.m_deviceInfoLink.Visible = false;

            RemoveLastVerticalBar();
        }

        /// <summary>
        /// Removes only the last control, and only when its text is exactly "|"; an empty row is
        /// left alone.
        /// </summary>
        private void RemoveLastVerticalBar()
        {
            if (this.linkRow.Controls.Count > 0)
            {
                int n = this.linkRow.Controls.Count - 1;

                Control link = this.linkRow.Controls[n];

                if (link.Text == "|")
                {
                    this.linkRow.Controls.RemoveAt(n);
                }
            }
        }

        /// <summary>
        /// Each entry gets its own auto-size column, and linkRow grows by columns, so controls line
        /// up left to right in the order they are added.
        /// </summary>
        private void AddLinkColumn(Control c)
        {
            this.linkRow.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.linkRow.Controls.Add(c);
        }

        /// <summary>
        /// Same as the next overload with includeSeparator set to true.
        /// </summary>
        private void AddRunTestLink(string text, Delegate action, params object[] args)
        {
            this.AddRunTestLink(text, true, action, args);
        }

        /// <summary>
        /// Adds a link followed, if asked, by a "|" label. With a null action the link gets no hand
        /// cursor and no click handler, so it only shows text. Otherwise a click calls
        /// action.DynamicInvoke(args), so the delegate's parameters must match args; the Action
        /// lambdas in this class take none and are given an empty array.
        /// </summary>
        private void AddRunTestLink(string text, bool includeSeparator, Delegate action, params object[] args)
        {
            SmartLinkLabel l = new SmartLinkLabel();
            l.Text = text;
            l.AutoSize = true;
            l.Margin = new Padding(0);
            l.Padding = new Padding(0);
            l.Anchor = AnchorStyles.Left;
            if (action != null)
            {
                l.Cursor = Cursors.Hand;
                l.Click +=
                    (object sender, EventArgs e) =>
                        {
                            Action a = () =>
                                {
                                    action.DynamicInvoke(args);
                                };
                            a.Invoke();
                        };
            }
            this.AddLinkColumn(l);

            if (includeSeparator)
            {
                SmartLabel vpS = new SmartLabel();
                vpS.AutoSize = true;
                vpS.Text = "|";
                vpS.Margin = new Padding(0);
                // The vertical padding of 3 on each side lines the bar up with the link text.
                vpS.Padding = new Padding(0, 3, 0, 3);
                vpS.Anchor = AnchorStyles.Left;
                this.AddLinkColumn(vpS);
            }
        }

        /// <summary>
        /// Opens a modal dialog for m_device and blocks until it closes.
        /// </summary>
        private void m_deviceInfoLink_Click(object sender, EventArgs e)
        {
            DeviceInfoDialog dialog = new DeviceInfoDialog(this.m_device);
            dialog.ShowDialog();
        }

        /// <summary>
        /// Dispatches on the group type; any type other than radio button or checkbox throws
        /// NotSupportedException, which propagates out of the device constructor.
        /// </summary>
        private void HandleScriptGroup(ScriptGroup scriptGroup)
        {
            if (scriptGroup.Type == ScriptGroup.ScriptGroupType.RADIOBUTTON)
            {
                this.HandleRadioScriptSpecElement(scriptGroup);
            }
            else if (scriptGroup.Type == ScriptGroup.ScriptGroupType.CHECKBOX)
            {
                this.HandleCheckBoxScriptSpecElement(scriptGroup);
            }
            else
            {
                throw new NotSupportedException("Unexpected script group type");
            }
        }

        /// <summary>
        /// Adds one named "run test" link for each non-global container that has tests. A click
        /// copies that container's script, restricts it to m_device if LockToDevice is set, then
        /// appends every global script. Global containers are only collected, not shown.
        /// </summary>
        private void HandleRadioScriptSpecElement(ScriptGroup scriptGroup)
        {
            foreach (IScriptSpecificationElement element in scriptGroup.Children)
            {
                if (element is ScriptContainer)
                {
                    Action onClick = null;
                    ScriptContainer scriptContainer = (ScriptContainer)element;

                    // Containers with no test for this device produce nothing, not even a disabled
                    // entry.
                    if (this.HasTests(scriptContainer))
                    {
                        if (scriptContainer.Global)
                        {
                            this.globalScripts.Add(scriptContainer);
                        }
                        else
                        {
                            // The container name is substituted for the "TestName" parameter of
                            // the localized link text.
                            var ParamPairs = new System.Collections.Generic.Dictionary<string, string>();
                            ParamPairs.Add("TestName", scriptContainer.Name);
                            string text = MeldanixLocalization.GetString("AbstractDevicePage.runTestProperName", ParamPairs);

                            onClick = () =>
                                {
                                    Script script = ScriptUtility.RestrictToDevice(new Script(scriptContainer.Script), scriptContainer.LockToDevice ? m_device : null);

                                    foreach (ScriptContainer globalScriptContainer in this.globalScripts)
                                    {
                                        script = ScriptUtility.Append(script, ScriptUtility.RestrictToDevice(globalScriptContainer.Script, globalScriptContainer.LockToDevice ? m_device : null));
                                    }

                                    MainController.Instance.ActionManager.Execute(new ShowScriptRunningPage(new UIScriptContainer(script, m_device, m_parentCategoryNode)));
                                };
                            this.AddRunTestLink(text, onClick);
                        }
                    }
                }
            }

            // linkRow counts entries from every earlier group too, so this fallback applies only
            // while the whole row is still empty. With globals, one link runs just the globals;
            // with none, a disabled label is shown.
            if (this.linkRow.Controls.Count == 0)
            {
                if (globalScripts.Count > 0)
                {
                    string text = MeldanixLocalization.GetString("AbstractDevicePage.runTest");
                    Action onClick = () =>
                        {
                            Script script = new Script();

                            foreach (ScriptContainer globalScriptContainer in this.globalScripts)
                            {
                                script = ScriptUtility.Append(script, ScriptUtility.RestrictToDevice(globalScriptContainer.Script, globalScriptContainer.LockToDevice ? m_device : null));
                            }

                            MainController.Instance.ActionManager.Execute(new ShowScriptRunningPage(new UIScriptContainer(script, m_device, m_parentCategoryNode)));
                        };
                    this.AddRunTestLink(text, onClick);
                }
                else
                {
                    this.AddRunTestLink(MeldanixLocalization.GetString("DISABLED"), null);
                }
            }
        }

        /// <summary>
        /// Places the button in the next column of row 0, so the three buttons appear in call
        /// order: Run, Run all, Cancel.
        /// </summary>
        private static void AddButtonToFloatingTable(SmartButton button, DoubleBufferedTableLayoutPanel tlp, string text)
        {
            button.Margin = new Padding(5, 0, 5, 0);
            button.Padding = new Padding(5, 3, 5, 3);
            button.AutoSize = true;
            button.Text = text;
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlp.Controls.Add(button, tlp.Controls.Count, 0);
        }

        /// <summary>
        /// Builds a panel with a right-aligned button strip and a checkbox list for the group's
        /// tests, and puts a "select test options" label in linkRow. Run merges the global scripts
        /// first, then each checked, tagged checkbox's script in list order. Run all does the same
        /// but ignores check state. The disabled default-test checkbox has no Tag, so both skip it,
        /// and globals are added regardless.
        /// </summary>
        private void HandleCheckBoxScriptSpecElement(ScriptGroup scriptGroup)
        {
            var checkboxes = new List<CheckBox>();

            DoubleBufferedPanel panel = new DoubleBufferedPanel();
            panel.Dock = DockStyle.Fill;
            DoubleBufferedPanel rightAlignPanel = new DoubleBufferedPanel();
            rightAlignPanel.AutoSize = true;
            rightAlignPanel.Dock = DockStyle.Right;

            var tlp = new DoubleBufferedTableLayoutPanel();
            tlp.Controls.Clear();
            tlp.GrowStyle = TableLayoutPanelGrowStyle.AddColumns;
            tlp.AutoSize = true;
            tlp.Dock = DockStyle.Fill;

            var runButton = new SmartButton();
            AddButtonToFloatingTable(runButton, tlp, MeldanixLocalization.GetString("AbstractDevicePage.runTest"));
            var runAll = new SmartButton();
            AddButtonToFloatingTable(runAll, tlp, MeldanixLocalization.GetString("AbstractTestConfirmationPage.runAllTestsButton"));
            var cancel = new SmartButton();
            AddButtonToFloatingTable(cancel, tlp, MeldanixLocalization.GetString("AbstractTestConfirmationPage.cancel"));

            runButton.Click +=
                (object sender, EventArgs args) =>
                    {
                        Script script = new Script();

                        foreach (ScriptContainer globalScriptContainer in this.globalScripts)
                        {
                            script = ScriptUtility.Append(script, ScriptUtility.RestrictToDevice(globalScriptContainer.Script, globalScriptContainer.LockToDevice ? m_device : null));
                        }

                        foreach (CheckBox checkbox in checkboxes)
                        {
                            ScriptContainer sc = checkbox.Tag as ScriptContainer;
                            if (sc != null && checkbox.Checked)
                            {
                                script = ScriptUtility.Append(script, ScriptUtility.RestrictToDevice(sc.Script, sc.LockToDevice ? m_device : null));
                            }
                        }

                        MainController.Instance.ActionManager.Execute(new ShowScriptRunningPage(new UIScriptContainer(script, m_device, m_parentCategoryNode)));
                    };

            runAll.Click +=
                (object sender, EventArgs args) =>
                    {
                        Script script = new Script();

                        foreach (ScriptContainer globalScriptContainer in this.globalScripts)
                        {
                            script = ScriptUtility.Append(script, ScriptUtility.RestrictToDevice(globalScriptContainer.Script, globalScriptContainer.LockToDevice ? m_device : null));
                        }

                        foreach (CheckBox checkbox in checkboxes)
                        {
                            ScriptContainer sc = checkbox.Tag as ScriptContainer;
                            if (sc != null)
                            {
                                script = ScriptUtility.Append(script, ScriptUtility.RestrictToDevice(sc.Script, sc.LockToDevice ? m_device : null));
                            }
                        }

                        MainController.Instance.ActionManager.Execute(new ShowScriptRunningPage(new UIScriptContainer(script, m_device, m_parentCategoryNode)));
                    };

            cancel.Click +=
                (object sender, EventArgs args) =>
                    {
                    };

            rightAlignPanel.Controls.Add(tlp);
            panel.Controls.Add(rightAlignPanel);
            SmartLabel selectTestOption = new SmartLabel();
            selectTestOption.Text = MeldanixLocalization.GetString("AbstractDevicePage.selectTestOptions");
            selectTestOption.AutoSize = true;
            selectTestOption.Margin = new Padding(0);
            selectTestOption.Padding = new Padding(0);
            selectTestOption.Anchor = AnchorStyles.Left;
            this.AddLinkColumn(selectTestOption);

            // No cell is given, so the table places the panel in its next free cell after the
            // title and linkRow.
            this.deviceTableLinks.Controls.Add(panel);

            TableLayoutPanel tlpTests = new TableLayoutPanel();
            tlpTests.Controls.Clear();
            tlpTests.AutoSize = true;
            tlpTests.GrowStyle = TableLayoutPanelGrowStyle.AddRows;

            int indent = 0;

            // Direct containers of the group go first at indent 0. Then each child group gets a
            // bold heading and its containers at indent 20. Deeper nested groups are not visited.
            this.AddCheckboxGroup(scriptGroup, tlpTests, runButton, checkboxes, indent);

            foreach (IScriptSpecificationElement element in scriptGroup.Children)
            {
                if (element is ScriptGroup)
                {
                    ScriptGroup childScriptGroup = (ScriptGroup)element;

                    SmartLabel groupLabel = new SmartLabel();
                    groupLabel.AutoSize = true;
                    groupLabel.Text = childScriptGroup.Name;
                    groupLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);

                    tlpTests.Controls.Add(groupLabel);

                    // The heading was added before the call, and AddCheckboxGroup counts controls
                    // only from its own start, so a child group with no checkboxes leaves no
                    // orphan heading.
                    if (!this.AddCheckboxGroup(childScriptGroup, tlpTests, runButton, checkboxes, indent + 20))
                    {
                        tlpTests.Controls.Remove(groupLabel);
                    }
                }
            }

            // If nothing starts checked, the first checkbox is checked. This may be the disabled
            // default-test placeholder, which then shows as checked but still adds nothing, since
            // it has no Tag.
            bool found = false;
            foreach (CheckBox checkbox in checkboxes)
            {
                if (checkbox.Checked)
                {
                    found = true;
                }
            }
            if (!found && checkboxes.Count > 0)
            {
                checkboxes[0].Checked = true;
            }

            // With at most one checkbox the panel gives little choice, so a plain link is added to
            // linkRow as well. With globals it runs only them; otherwise a single checkbox must be
            // a tagged container, since the placeholder is only created together with a global
            // entry.
            if (checkboxes.Count <= 1)
            {
                if (this.globalScripts.Count > 0)
                {
                    string text = MeldanixLocalization.GetString("AbstractDevicePage.runTest");
                    Action onClick = () =>
                        {
                            Script script = new Script();

                            foreach (ScriptContainer scriptContainer in this.globalScripts)
                            {
                                script = ScriptUtility.Append(script, ScriptUtility.RestrictToDevice(scriptContainer.Script, scriptContainer.LockToDevice ? m_device : null));
                            }

                            MainController.Instance.ActionManager.Execute(new ShowScriptRunningPage(new UIScriptContainer(script, m_device, m_parentCategoryNode)));
                        };
                    this.AddRunTestLink(text, onClick);
                }
                else if (checkboxes.Count == 1)
                {
                    string text = MeldanixLocalization.GetString("AbstractDevicePage.runTest");
                    Action onClick = () =>
                        {
                            Script script = new Script();

                            ScriptContainer scriptContainer = checkboxes[0].Tag as ScriptContainer;

                            script = ScriptUtility.Append(script, ScriptUtility.RestrictToDevice(scriptContainer.Script, scriptContainer.LockToDevice ? m_device : null));

                            MainController.Instance.ActionManager.Execute(new ShowScriptRunningPage(new UIScriptContainer(script, m_device, m_parentCategoryNode)));
                        };
                    this.AddRunTestLink(text, onClick);
                }
                else
                {
                    this.AddRunTestLink(MeldanixLocalization.GetString("DISABLED"), null);
                }
            }
            
            panel.Controls.Add(tlpTests);
            panel.AutoSize = true;
        }

        /// <summary>
        /// Adds a checkbox for each container with tests to tlpTests and to the shared checkboxes
        /// list, and returns true only if it added any control. Only one disabled, unchecked
        /// default-test placeholder is made per row, for the first global seen while globalScripts
        /// is empty; later globals just join the list.
        /// </summary>
        private bool AddCheckboxGroup(ScriptGroup scriptGroup, TableLayoutPanel tlpTests, SmartButton button, List<CheckBox> checkboxes, int indent)
        {
            int startCount = tlpTests.Controls.Count;

            foreach (IScriptSpecificationElement element in scriptGroup.Children)
            {
                if (element is ScriptContainer)
                {
                    ScriptContainer scriptContainer = (ScriptContainer)element;

                    if (this.HasTests(scriptContainer))
                    {
                        if (scriptContainer.Global)
                        {
                            if (globalScripts.Count <= 0)
                            {
                                CheckBox globalTestCheckbox = new CheckBox();
                                globalTestCheckbox.AutoSize = true;
                                globalTestCheckbox.Text = MeldanixLocalization.GetString("AbstractDevicePage.defaultTest");
                                globalTestCheckbox.Dock = DockStyle.Left;
                                globalTestCheckbox.Margin = new Padding(3);
                                globalTestCheckbox.CheckState = CheckState.Unchecked;
                                globalTestCheckbox.Enabled = false;
                                tlpTests.Controls.Add(globalTestCheckbox);
                                checkboxes.Add(globalTestCheckbox);
                            }
                            this.globalScripts.Add(scriptContainer);
                        }
                        else
                        {
                            CheckBox checkbox = new CheckBox();
                            checkbox.AutoSize = true;
                            checkbox.Text = scriptContainer.Name;
                            checkbox.Dock = DockStyle.Left;
                            checkbox.Checked = scriptContainer.Checked;
                            checkbox.Margin = new Padding(3);
                            // Indentation uses left padding, so nested tests shift right inside
                            // the same single-column table.
                            checkbox.Padding = new Padding(indent, 0, 0, 0);
                            // The Tag links the checkbox back to its container; the Run handlers
                            // use it to tell real tests from the untagged placeholder.
                            checkbox.Tag = scriptContainer;

                            // After each click the Run button's enabled state is recomputed from
                            // all checkboxes, not just this one.
                            checkbox.Click +=
                                (object sender, EventArgs args) =>
                                    {
                                        if (checkbox.CheckState == CheckState.Checked)
                                        {
                                            CheckRunButtonEnable(checkboxes, button);
                                        }
                                        else if (checkbox.CheckState == CheckState.Unchecked)
                                        {
                                            CheckRunButtonEnable(checkboxes, button);
                                        }
                                    };

                            tlpTests.Controls.Add(checkbox);
                            checkboxes.Add(checkbox);
                        }
                    }
                }
            }

            // For example, startCount 4 and two checkboxes added gives 6 > 4, so true.
            return tlpTests.Controls.Count > startCount;
        }

        /// <summary>
        /// Enables the button if any checkbox in the list is checked, the placeholder included;
        /// with none checked it stays disabled.
        /// </summary>
        private static void CheckRunButtonEnable(List<CheckBox> checkboxes, Button runButton)
        {
            runButton.Enabled = false;
            foreach (CheckBox checkbox in checkboxes)
            {
                if (checkbox.Checked)
                {
                    runButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// An unlocked container counts as having tests if its script has at least one test run
        /// spec. A locked one needs a spec whose device guid equals m_device's, so with no device
        /// it is always false. For example, a locked script with three specs whose third matches
        /// returns true at index 2; zero specs returns false.
        /// </summary>
        private bool HasTests(ScriptContainer scriptContainer)
        {
            Script script = scriptContainer.Script;
            bool lockToDevice = scriptContainer.LockToDevice;

            for (uint deviceIndex = 0; deviceIndex < script.testRunSpecCount(); deviceIndex++)
            {
                if (!lockToDevice || (this.m_device != null && script.testRunSpecAtIndex(deviceIndex).device().guid() == this.m_device.guid()))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the two layout panels, then the
        /// base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a 32x32 icon at the left and, from x 36, a one-column table with two
        /// 50% rows for the title and linkRow. linkRow docks left and grows by columns.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.deviceImage = new System.Windows.Forms.PictureBox();
			this.deviceTableLinks = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
			this.linkRow = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
			((System.ComponentModel.ISupportInitialize)(this.deviceImage)).BeginInit();
			this.deviceTableLinks.SuspendLayout();
			this.SuspendLayout();
			// 
			// deviceImage
			// 
			this.deviceImage.Location = new System.Drawing.Point(0, 0);
			this.deviceImage.Margin = new System.Windows.Forms.Padding(0);
			this.deviceImage.Name = "deviceImage";
			this.deviceImage.Size = new System.Drawing.Size(32, 32);
			this.deviceImage.TabIndex = 0;
			this.deviceImage.TabStop = false;
			// 
			// deviceTableLinks
			// 
			this.deviceTableLinks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.deviceTableLinks.AutoSize = true;
			this.deviceTableLinks.ColumnCount = 1;
			this.deviceTableLinks.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.deviceTableLinks.Controls.Add(this.linkRow, 0, 1);
			this.deviceTableLinks.Location = new System.Drawing.Point(36, 4);
			this.deviceTableLinks.Margin = new System.Windows.Forms.Padding(0);
			this.deviceTableLinks.Name = "deviceTableLinks";
			this.deviceTableLinks.RowCount = 2;
			this.deviceTableLinks.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.deviceTableLinks.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.deviceTableLinks.Size = new System.Drawing.Size(762, 36);
			this.deviceTableLinks.TabIndex = 1;
			// 
			// linkRow
			// 
			this.linkRow.AutoSize = true;
			this.linkRow.ColumnCount = 1;
			this.linkRow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.linkRow.Dock = System.Windows.Forms.DockStyle.Left;
			this.linkRow.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
			this.linkRow.Location = new System.Drawing.Point(0, 18);
			this.linkRow.Margin = new System.Windows.Forms.Padding(0);
			this.linkRow.Name = "linkRow";
			this.linkRow.RowCount = 1;
			this.linkRow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.linkRow.Size = new System.Drawing.Size(0, 18);
			this.linkRow.TabIndex = 0;
			// 
			// TonopahDeviceRow
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.deviceTableLinks);
			this.Controls.Add(this.deviceImage);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "TonopahDeviceRow";
			this.Size = new System.Drawing.Size(801, 40);
			((System.ComponentModel.ISupportInitialize)(this.deviceImage)).EndInit();
			this.deviceTableLinks.ResumeLayout(false);
			this.deviceTableLinks.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
    }
}
