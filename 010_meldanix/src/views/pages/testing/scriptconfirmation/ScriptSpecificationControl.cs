using System;
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;
using meldanix.models.properties;
using meldanix.models.script.conditionalscripts;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using meldanix.helpers.Utilities;

namespace meldanix.views.pages.testing.scriptconfirmation
{
    public partial class ScriptSpecificationControl : UserControl
    {
        private static ILog __log;
        private static ILog LOG
        {
            get
            {
                if (__log == null) __log = LogManager.GetLogger(typeof(ScriptSpecificationControl));
                return __log;
            }
        }

        #region Class Fields
        /// <summary>
        /// timeBased is the TimeBased flag of the script being published.
        /// </summary>
        public delegate void ScriptChanged(asapi.Script newScript, bool timeBased);

        private string checkboxScriptName;

        /// <summary>
        /// Global containers get no control of their own. Their runspecs are placed ahead of every
        /// script that ReplaceScriptWith or UpdateCheckBoxScripts builds.
        /// </summary>
        private List<ScriptContainer> globalScripts = new List<ScriptContainer>();
        private List<CheckBox> checkBoxSpecifications = new List<CheckBox>();
        private List<SmartRadioButton> radioButtonSpecifications = new List<SmartRadioButton>();
        private ScriptSpecification scriptSpec;
        private asapi.Device device;
        /// <summary>
        /// This is false while check-all or uncheck-all sets the boxes. Each box change still
        /// rebuilds the script, but only one event fires, after all boxes are set.
        /// </summary>
        private bool updatesEnabled = true;

        private asapi.Script script;
        public asapi.Script Script
        {
            get { return script; }
        }

        private bool timeBased;
        public bool TimeBased
        {
            get { return timeBased; }
        }

        private bool windowed;
        public bool Windowed
        {
            get { return windowed; }
        }

        private bool displayPanel = true;
        public bool DisplayPanel { get { return displayPanel; } private set { displayPanel = value; } }

        private string displayString = "";
        public string DisplayString
        {
            get { return displayString; }
        }
        #endregion

        #region Event publication/subscription
        public event ScriptChanged OnScriptChanged;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new Script Specification Control based on the specification and device passed
        /// </summary>
        /// <param name="scriptSpecification"></param>
        /// <param name="device"></param>
        public ScriptSpecificationControl(ScriptSpecification scriptSpecification, asapi.Device device)
        {
            InitializeComponent();
            scriptSpec = scriptSpecification;
            this.device = device;
            script = new asapi.Script();

            // Rows are appended by incrementing RowCount and then placing the control at row index
            // RowCount.
            mainTableLayout.RowCount = 0;
            mainTableLayout.RowStyles.Clear();
            mainTableLayout.SuspendLayout();

            string title = scriptSpecification.Key;

            if (scriptSpecification.ShowCheckAll)
                AddCheckUncheckLinkLabels(mainTableLayout);

            // Only ScriptGroup children are handled. Any other element type at this level is
            // ignored.
            foreach (IScriptSpecificationElement element in scriptSpecification.Children)
            {
                if (element is ScriptGroup) 
                    HandleScriptGroup((ScriptGroup) element); //A test group
            }

            // A table hidden by an early group is shown again once later groups give it more rows.
            if (mainTableLayout.RowCount > 1)
            {
                DisplayPanel = true;
                mainTableLayout.Visible = true;
            }

            bool checkAtLeastOneCheckbox = false;

            foreach (CheckBox checkBoxSpecification in checkBoxSpecifications)
            {
                if (checkBoxSpecification.Checked)
                    checkAtLeastOneCheckbox = true;
            }

            // Setting Checked here runs the CheckedChanged handler, which rebuilds the script. No
            // OnScriptChanged subscriber can exist yet during construction, so no event reaches
            // anyone.
            if(!checkAtLeastOneCheckbox && checkBoxSpecifications.Count > 0)
                checkBoxSpecifications[0].Checked = true;

            bool checkAtLeastOneRadio = false;
            // All radio buttons share mainTableLayout as their parent, so across every radio group
            // only one can be checked.
            foreach (RadioButton radioButtonSpecification in radioButtonSpecifications)
            {
                if (radioButtonSpecification.Checked)
                    checkAtLeastOneRadio = true;
            }

            // Whichever of these defaults fires last decides the contents of script.
            if (!checkAtLeastOneRadio && radioButtonSpecifications.Count > 0)
                radioButtonSpecifications[0].Checked = true;

            mainTableLayout.ResumeLayout();
        }
        #endregion

        private void AddCheckUncheckLinkLabels(DoubleBufferedTableLayoutPanel mainTable)
        {
            DoubleBufferedTableLayoutPanel innerTable = new DoubleBufferedTableLayoutPanel();
            innerTable.ColumnCount = 3;
            innerTable.RowCount = 1;
            innerTable.Padding = new Padding(0, 3, 3, 3);
            innerTable.AutoSize = true;


            SmartLinkLabel checkAllLink = new SmartLinkLabel();
            checkAllLink.Text = MeldanixLocalization.GetString("CheckAll");
            checkAllLink.LinkClicked += new LinkLabelLinkClickedEventHandler(CheckAllClicked);
            checkAllLink.AutoSize = true;
            checkAllLink.SmartFont = new SmartFont(SmartFontSize.Normal);
            innerTable.Controls.Add(checkAllLink, 0, 0);

            innerTable.Controls.Add(checkAllLink);
            SmartLabel checkAllBreak = new SmartLabel();
            checkAllBreak.Text = " - ";
            checkAllBreak.AutoSize = true;
            checkAllBreak.SmartFont = new SmartFont(SmartFontSize.Normal);
            innerTable.Controls.Add(checkAllBreak, 1, 0);

            checkAllLink = new SmartLinkLabel();
            checkAllLink.Text = MeldanixLocalization.GetString("UncheckAll");
            checkAllLink.AutoSize = true;
            checkAllLink.LinkClicked += new LinkLabelLinkClickedEventHandler(UncheckAllClicked);
            checkAllLink.SmartFont = new SmartFont(SmartFontSize.Normal);
            innerTable.Controls.Add(checkAllLink, 2, 0);

            // The link row takes the next row of the main table, above any script rows added
            // afterwards.
            mainTable.RowCount += 1;
            mainTable.Controls.Add(innerTable, 0, mainTable.RowCount);
        }
        
        private void CheckAllClicked(object sender, EventArgs e)
        {
            // Each box change below still rebuilds the script. The single event is fired after
            // updates are re-enabled.
            updatesEnabled = false;
            SetAllChildCheckBoxValues(true, mainTableLayout);
            updatesEnabled = true;
            FireScriptChangedEvent();
        }
        
        private void SetAllChildCheckBoxValues(bool value, Control container)
        {
            // This recurses into every control that is not a SmartCheckBox, including group boxes
            // and nested panels, to any depth.
            foreach(Control control in container.Controls)
            {
                if (control is SmartCheckBox)
                {
                    ((SmartCheckBox)control).Checked = value;
                }
                else
                {
                    SetAllChildCheckBoxValues(value, control);
                }
            }
        }

        private void UncheckAllClicked(object sender, EventArgs e)
        {
            updatesEnabled = false;
            SetAllChildCheckBoxValues(false, mainTableLayout);
            updatesEnabled = true;
            FireScriptChangedEvent();
        }

        #region Handling script grouups

        /// <summary>
        /// Figures out what type of script group we have and dispatches it based on that
        /// </summary>
        /// <param name="scriptGroup"></param>
        private void HandleScriptGroup(ScriptGroup scriptGroup)
        {
            // SmartGroupBox groups are handed to an empty handler. Unknown types fall through, so
            // both add nothing.
            if (scriptGroup.Type == ScriptGroup.ScriptGroupType.RADIOBUTTON)
            {
                HandleRadioScriptSpecElement(scriptGroup, mainTableLayout); //this is a radio button
            }
            else if (scriptGroup.Type == ScriptGroup.ScriptGroupType.CHECKBOX)
            {
                HandleCheckBoxScriptSpecElement(scriptGroup, mainTableLayout); //this is a CheckBox
            }
            else if (scriptGroup.Type == ScriptGroup.ScriptGroupType.SmartGroupBox)
            {
                HandleGroupScriptSpecElement(scriptGroup); //this is a Group with subscripts
            }
            else if (scriptGroup.Type == ScriptGroup.ScriptGroupType.NONE)
            {
                HandleRegularScriptElement(scriptGroup);
            }
        }

        /// <summary>
        /// Handles regular Script Groups, which is just a Script Group with multiple Script Containers, but no
        /// specific handling
        /// </summary>
        /// <param name="sgelement"></param>
        private void HandleRegularScriptElement(ScriptGroup sgelement)
        {
            // Each NONE group replaces script, so when there are several, the last one wins.
            // Global scripts are not included here, and no event is fired.
            script = new asapi.Script(); //reset script to empty, so we don't add to another element's script
            script.setDescription(sgelement.Name);

            bool passesSet = false;
            timeBased = false;
            windowed = false;
            foreach (IScriptSpecificationElement scriptContainer in sgelement.Children)
            {
                if (scriptContainer is ScriptGroup)
                    throw new ApplicationException("Sub-Script groups not implemented for regular groups");
                else if (scriptContainer is ScriptContainer)
                {
                    ScriptContainer sc = (ScriptContainer)scriptContainer;
                    // if even this script contains no tests for the device, just quit and continue to next element
                    bool containsTestsForDevice = false;
                    for (uint i = 0; i < sc.Script.testRunSpecCount(); i++)
                    {
                        if (!sc.LockToDevice || (this.device != null && sc.Script.testRunSpecAtIndex(i).device().guid() == this.device.guid()))
                        {
                            containsTestsForDevice = true;
                        }
                    }
                    // A container with no tests for the device is skipped before its TimeBased and
                    // Windowed flags are counted.
                    if (!containsTestsForDevice) continue;

                    timeBased |= sc.TimeBased;
                    windowed |= sc.Windowed;
                    // The first included container sets the pass count. For example, containers
                    // with passes 3 then 5 give passes 3 and log an error for the 5.
                    if (passesSet && script.passes() != sc.Script.passes())
                        LOG.Error("Different pass count found (" + sc.Script.passes() + "), using original value (" + script.passes() + ")");
                    else if (!passesSet)
                    {
                        script.setPasses(sc.Script.passes());
                        passesSet = true;
                    }
                    AddToScript(script, sc.Script, sc.LockToDevice);
                }
            }
        }

        /// <summary>
        /// Handles Radio Button script spec elements
        /// </summary>
        /// <param name="sgelement"></param>
        /// <param name="currentPanel"></param>
        private void HandleRadioScriptSpecElement(ScriptGroup sgelement, TableLayoutPanel currentPanel)
        {
            ScriptContainer preset = null;
            foreach (IScriptSpecificationElement scriptContainer in sgelement.Children)
            {
                if (scriptContainer is ScriptGroup)
                    throw new ApplicationException("Sub-Script groups not implemented for radio buttons");
                else if (scriptContainer is ScriptContainer)
                {
                    ScriptContainer sc = (ScriptContainer)scriptContainer;
                    if (!HasTests(sc)) continue; // if even this script contains no tests for the device, just quit and continue to next element
                    // Globals are not shown. ReplaceScriptWith reads globalScripts at call time,
                    // so a global listed after a preset button rebuilds that button's script.
                    if (sc.Global)
                    {
                        globalScripts.Add(sc); //if its global, save for later, not default (global isn't supported here yet)
                        if (preset != null) ReplaceScriptWith(preset.Script, preset.LockToDevice);
                    }
                    else
                    {
                        SmartRadioButton radButton = new SmartRadioButton();
                        radButton.AutoSize = true;
                        radButton.Text = sc.Name;
                        radButton.Tag = sc;
                        radioButtonSpecifications.Add(radButton);
                        // The CheckedChanged handler is hooked only after this block. Presetting
                        // Checked therefore sets timeBased and windowed and calls
                        // ReplaceScriptWith directly.
                        if (sc.Checked)
                        {
                            radButton.Checked = true;                            
                            timeBased = sc.TimeBased;
                            windowed = sc.Windowed;
                            displayString = radButton.Text;
                            preset = sc;
                            ReplaceScriptWith(sc.Script, sc.LockToDevice);
                        }
                        radButton.CheckedChanged += new EventHandler(ScriptRadioButton_CheckedChanged);
                        currentPanel.RowCount += 1;
                        currentPanel.Controls.Add(radButton, 0, currentPanel.RowCount);
                    }
                }
            }

            // currentPanel is the shared main table, so its RowCount counts every row added so
            // far. At most one row means there is nothing to choose, and the whole table is
            // hidden.
            if (currentPanel.RowCount <= 1)
            {
                DisplayPanel = false;
                currentPanel.Visible = false;

                // With exactly one control, that lone button is checked so that it still supplies
                // the script.
                if (currentPanel.Controls.Count == 1)
                {
                    RadioButton button = currentPanel.Controls[0] as RadioButton;
                    if (button != null && !button.Checked)
                        button.Checked = true;
                }
            }
        }

        /// <summary>
        /// Handles CheckBox script spec elements
        /// </summary>
        /// <param name="sgelement"></param>
        /// <param name="currentPanel"></param>
        private void HandleCheckBoxScriptSpecElement(ScriptGroup sgelement, TableLayoutPanel currentPanel)
        {
            // Only the name of the last checkbox group parsed is used as the description of the
            // combined script.
            checkboxScriptName = sgelement.Name;

            foreach (IScriptSpecificationElement scriptContainer in sgelement.Children)
            {
                if (scriptContainer is ScriptGroup)
                {
                    HandleCheckBoxSubScriptGroup((ScriptGroup)scriptContainer, currentPanel);
                }
                else if (scriptContainer is ScriptContainer)
                {
                    ScriptContainer sc = (ScriptContainer)scriptContainer;
                    HandleCheckBoxScriptContainer(sc, currentPanel);
                }
            }

            // RowCount 0 means no checkbox, group box or link row was added.
            if (currentPanel.RowCount == 0)
            {
                DisplayPanel = false;
                currentPanel.Visible = false;
            }
        }

        /// <summary>
        /// Handles a script group that is contained in a checkbox
        /// </summary>
        /// <param name="scriptGroup"></param>
        /// <param name="currentPanel"></param>
        private void HandleCheckBoxSubScriptGroup(ScriptGroup scriptGroup, TableLayoutPanel currentPanel)
        {
            // A group box is added only if some descendant produced a control. Groups that are
            // empty or contain only globals leave no trace.
            SmartGroupBox groupBox = new SmartGroupBox();
            groupBox.Text = scriptGroup.Name;
            groupBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            groupBox.AutoSize = true;
            groupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            groupBox.Margin = new Padding(5, 5, 5, 5);

            TableLayoutPanel containerPanel = new TableLayoutPanel();
            containerPanel.Padding = new Padding(15);
            containerPanel.AutoSize = true;
            containerPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // This panel starts at RowCount 1, so its first child goes to row 2.
            containerPanel.RowCount = 1;

            groupBox.Dock = DockStyle.Fill;
            groupBox.Controls.Add(containerPanel);

            foreach (IScriptSpecificationElement scriptContainer in scriptGroup.Children)
            {
                if (scriptContainer is ScriptGroup)
                {
                    HandleCheckBoxSubScriptGroup((ScriptGroup)scriptContainer, containerPanel);
                }
                else if (scriptContainer is ScriptContainer)
                {
                    ScriptContainer sc = (ScriptContainer)scriptContainer;
                    HandleCheckBoxScriptContainer(sc, containerPanel);
                }
            }

            if (containerPanel.Controls.Count > 0)
            {
                currentPanel.RowCount += 1;
                currentPanel.Controls.Add(groupBox, 0, currentPanel.RowCount);
            }
        }

        /// <summary>
        /// Handles Script Containers that are inside of a Script Group that is CheckBoxed
        /// </summary>
        /// <param name="scriptContainer"></param>
        /// <param name="currentPanel"></param>
        private void HandleCheckBoxScriptContainer(ScriptContainer scriptContainer, TableLayoutPanel currentPanel)
        {
            // HasTests returning true guarantees at least one runspec, so testRunSpecAtIndex(0)
            // below is in range.
            if (!HasTests(scriptContainer)) return; // if even this script contains no tests for the device, just quit and continue to next element
            // if its global, save for later, not added here.
            if (scriptContainer.Global)
            {
                globalScripts.Add(scriptContainer);
                // This rebuilds at once, so the global runspecs are in the script even when no box
                // is checked.
                UpdateCheckBoxScripts(); //since it's global, we need to update the other scripts now that it is here
                return;
            }
            SmartCheckBox checkBox = new SmartCheckBox();
            checkBox.AutoSize = true;
            if (scriptContainer.Name == string.Empty)
                checkBox.Text = scriptContainer.Script.testRunSpecAtIndex(0).test().localizedName();
            else
                checkBox.Text = scriptContainer.Name;

            checkBox.Tag = scriptContainer;
            // The box is added to the list before the Checked test so that UpdateCheckBoxScripts
            // includes it.
            checkBoxSpecifications.Add(checkBox);
            if (scriptContainer.Checked)
            {
                checkBox.Checked = true;
                displayString += ((displayString == "") ? "" : ", ") + checkBox.Text;
                UpdateCheckBoxScripts();
            }
            // The handler is hooked after the preset, so presetting Checked does not trigger a
            // second rebuild.
            checkBox.CheckedChanged += new EventHandler(ScriptCheckBox_CheckedChanged);
            currentPanel.RowCount += 1;
            currentPanel.Controls.Add(checkBox, 0, currentPanel.RowCount);
        }

        /// <summary>
        /// Handles Script groups that are not checkboxed or radioed; these are currently ignored
        /// </summary>
        /// <param name="sgelement"></param>
        private void HandleGroupScriptSpecElement(ScriptGroup sgelement)
        {
        }

        #endregion

        #region CheckChanged event handlers

        /// <summary>
        /// Handler for ScriptRadioButton_CheckedChanged events, when one radiobutton is checked, the others
        /// are checked and script is updated appropriately
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScriptRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking the previous button also raises this event. Only the newly checked button
            // acts, so each switch rebuilds the script once.
            RadioButton radButton = (RadioButton)sender;

            if (radButton.Checked)
            {
                timeBased = ((ScriptContainer)radButton.Tag).TimeBased;
                windowed = ((ScriptContainer)radButton.Tag).Windowed;
                displayString = radButton.Text;
                ReplaceScriptWith(((ScriptContainer)radButton.Tag).Script, ((ScriptContainer)radButton.Tag).LockToDevice);
            }
        }

        /// <summary>
        /// Handler for ScriptCheckBox_CheckedChanged, when the Checkbox changes, the script is updated, according how
        /// many are checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScriptCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateCheckBoxScripts();
        }

        /// <summary>
        /// Updates the script for checkboxes, replaces the device being tested since its bunched together
        /// </summary>
        private void UpdateCheckBoxScripts()
        {
            // The script is rebuilt from scratch on every change. Globals come first, then the
            // checked boxes in creation order, and displayString joins their texts, e.g. "A, B".
            bool passesSet = false;
            script = new asapi.Script();
            timeBased = false;
            windowed = false;
            displayString = "";

            // The pass count comes only from the first checked box. If none is checked, setPasses
            // is never called.
            script.setDescription(checkboxScriptName);

            foreach (ScriptContainer globalScript in globalScripts)
            {
                AddToScript(script, globalScript.Script, globalScript.LockToDevice);
            }


            foreach (CheckBox checkBox in checkBoxSpecifications)
            {
                if (checkBox.Checked)
                {
                    asapi.Script thisScript = ((ScriptContainer)checkBox.Tag).Script;
                    timeBased |= ((ScriptContainer)checkBox.Tag).TimeBased;
                    windowed |= ((ScriptContainer)checkBox.Tag).Windowed;
                    displayString += ((displayString == "") ? "" : ", ") + checkBox.Text;
                    if (passesSet && script.passes() != thisScript.passes())
                        LOG.Error("Different pass count found (" + thisScript.passes() + "), using original value (" + script.passes() + ")");
                    else if (!passesSet)
                    {
                        script.setPasses(thisScript.passes());
                        passesSet = true;
                    }
                    AddToScript(script, thisScript, ((ScriptContainer)checkBox.Tag).LockToDevice);
                }
            }

            FireScriptChangedEvent();
        }

        /// <summary>
        /// Returns true if there are any test to run with the specified scriptContainer given this control's device
        /// </summary>
        /// <param name="scriptContainer"></param>
        /// <returns></returns>
        private bool HasTests(ScriptContainer scriptContainer)
        {
            // This returns false for a script with no runspecs. With LockToDevice set and no
            // device, it also returns false.
            asapi.Script s = scriptContainer.Script;
            bool lockToDevice = scriptContainer.LockToDevice;
            for (uint i = 0; i < s.testRunSpecCount(); i++)
            {
                if (!lockToDevice || (this.device != null && s.testRunSpecAtIndex(i).device().guid() == this.device.guid()))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces the script with the passed in script
        /// </summary>
        /// <param name="Source"></param>
        private void ReplaceScriptWith(asapi.Script Source, bool lockToDevice)
        {
            // The script starts from Source with its runspecs dropped. They are then refilled with
            // the globals first, followed by Source filtered by lockToDevice.
            script = new asapi.Script(Source);
            script.clearTestRunSpecs();

            foreach (ScriptContainer globalScript in globalScripts)
            {
                AddToScript(script, globalScript.Script, globalScript.LockToDevice);
            }

            AddToScript(script, Source, lockToDevice);
            FireScriptChangedEvent();
        }

        /// <summary>
        /// Appends the source scripts runspecs to the end of the script member
        /// </summary>
        /// <param name="Source"></param>
        private void AddToScript(asapi.Script Destination, asapi.Script Source, bool lockToDevice)
        {
            // With lockToDevice set and a null device, nothing is appended.
            for (uint i = 0; i < Source.testRunSpecCount(); i++)
            {
                // only add this device if locktodevice is false.
                // if the device matches that of the UI, use.
                if (!lockToDevice || (this.device != null && Source.testRunSpecAtIndex(i).device().guid() == this.device.guid()))
                    Destination.append(Source.testRunSpecAtIndex(i));
            }
        }

        #endregion

        #region Event firings

        private void FireScriptChangedEvent()
        {
            // Only TimeBased is published. Listeners must read Windowed and DisplayString from the
            // control itself.
            if (updatesEnabled && OnScriptChanged != null)
                OnScriptChanged(script, TimeBased);
        }

        #endregion
    }
}
