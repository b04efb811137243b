/*
 * Builds a page that confirms a test script before it runs and then starts the run or goes back.
 * The constructors store a device, a category node and either a script or a script specification,
 * then assemble a header label and a one-column body table. The body holds an optional device
 * header, a read-only notes box, an optional collapsible settings panel, the test list and a
 * button bar. The shared `script` field drives everything. When a specification is given, the
 * script comes from the specification control and is replaced each time that control reports a
 * change. Each change rebuilds the test rows and notes through `UpdateScriptView`.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using asapi;
using meldanix.controllers;
using meldanix.controllers.actions;
using meldanix.controllers.actions.pagenav;
using meldanix.models.properties;
using meldanix.models.test;
using meldanix.models.script;
using meldanix.models.script.conditionalscripts;
using meldanix.views.custom.controls;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.custom.utilities;
using meldanix.views.pages.testing;
using meldanix.views.pages.testing.scriptconfirmation;
using meldanix.views.pages.advancedtools;

namespace meldanix.views.pages.testing.scriptconfirmation.carecenter
{
	public class CareCenterScriptConfirmationPage : CareCenterPage
	{
		/// <summary>
		/// Context for the run: the header title, the device header and the container handed to the
		/// running page are built from these three fields.
		/// </summary>
		private Device device;
        /// <summary>
        /// Set directly by the first constructor, or taken from `scriptSpecControl` in
        /// `AddSelections` and replaced in `scriptSpecControl_OnScriptChanged`; `UpdateScriptView`
        /// and `addScriptTipNotes` dereference it.
        /// </summary>
        private Script script;
        private CategoryNode categoryNode;

        private IContainer components;
        /// <summary>
        /// These controls are created once as fields, because `UpdateScriptView` and the event
        /// handlers reach them after the layout methods have placed them.
        /// </summary>
        private TextBox notesBox = new TextBox();
        private CollapsableTitledControl ctcSelection = new CollapsableTitledControl();
        private SmartLabel multiPassLabel = new SmartLabel();
        private ComboBox multiPassCombo = new ComboBox();
        private SmartButton testButton = new SmartButton();
        private ScriptSpecification scriptSpecification;
        private ScriptSpecificationControl scriptSpecControl;
		/// <summary>
		/// Inner table that `UpdateScriptView` clears and refills; it sits inside a scrolling panel
		/// built by `AddTestRows`.
		/// </summary>
		private readonly DoubleBufferedTableLayoutPanel tlpTests = new DoubleBufferedTableLayoutPanel();
        private readonly Image backgroundImage = ImageManager.GetImage("sys_info_back_white");

		public CareCenterScriptConfirmationPage()
		{
            InitializeComponent();
		}

        public CareCenterScriptConfirmationPage( Script script, Device device, CategoryNode categoryNode )
            : this()
        {
            // Fields are assigned before `CCScriptConfirmationPage` runs, because building the
            // layout reads them to choose the title and which rows to add.
            this.device = device;
            this.script = script;
            this.categoryNode = categoryNode;
			// An exception raised while building, such as the one thrown when no title source is
			// set, is caught here, so construction completes with the content panel left unfilled.
			try{
            ContentPanel.BackColor = AppSetting.THEME_COLOR_BACKGROUND.ColorValue;
            AddContentsToMainPanel( new ATBreadCrumbControl(), CCScriptConfirmationPage(), ContentPanel );
            }catch ( Exception ex ) { string Test = ex.Message; }
        }

        public CareCenterScriptConfirmationPage( ScriptSpecification scriptSpecification,
                                    Device device, CategoryNode categoryNode )
            : this()
        {
            // `script` stays null here until `AddSelections` takes it from the specification
            // control. That method runs only when `scriptSpecification` is non-null, and
            // `UpdateScriptView` needs the script afterwards.
            this.scriptSpecification = scriptSpecification;
            this.device = device;
            this.categoryNode = categoryNode;
            AddContentsToMainPanel( new ATBreadCrumbControl(), CCScriptConfirmationPage(), ContentPanel );
        }

        private MultiColorCompositePanel CCScriptConfirmationPage()
        {
            MultiColorCompositePanel mc = new MultiColorCompositePanel();
            mc.Dock = DockStyle.Fill;
            mc.Header.BrushType = CurvedContainerPanel.BRUSH_TYPE.DEFAULT;
            mc.Header.BackgroundColor = AppSetting.THEME_COLOR_BACKGROUND.ColorValue;
            mc.Header.BackColor = AppSetting.THEME_COLOR_BACKGROUND.ColorValue;
            mc.LeftBar.Width = 0;
            mc.Padding = new Padding( 3, 3, 13, 3 );
            SmartLabel lblHeader = new SmartLabel();
            lblHeader.Antialiased = true;
            lblHeader.AutoSize = true;
            lblHeader.BackColor = Color.Transparent;
            lblHeader.Padding = new Padding( 17, 1, 0, 0 );
            lblHeader.SmartFont = new SmartFont( SmartFontSize.Header_2,
                SmartFontFamily.Title );

            // Title precedence is device, then specification name, then script description. With a
            // device present, the header reads the localized "test" word followed by the device
            // type description.
            if( device != null )
            {
                lblHeader.Text = MeldanixLocalization.GetString( "AbstractTestConfirmationPage.test" ) + " "
                        + device.deviceType().localizedDescription();
            }
            else if( scriptSpecification != null )
            {
                lblHeader.Text = scriptSpecification.Name;
            }
            else if( script != null )
            {
                lblHeader.Text = script.description();
            }

            else { throw new ApplicationException( "Script and Scriptspec are null" ); }

            mc.Header.Controls.Add( lblHeader );
            mc.Body.Controls.Add( BodyTable() );
            return mc;
        }

        /// <summary>
        /// Rows are appended top to bottom in a fixed order. Notes must exist before the test rows,
        /// because `UpdateScriptView` writes into `notesBox`. Selections must come before the test
        /// rows, because they supply `script` in the specification case.
        /// </summary>
        private DoubleBufferedTableLayoutPanel BodyTable()
        {
            DoubleBufferedTableLayoutPanel tlpBody = new DoubleBufferedTableLayoutPanel();
            tlpBody.AutoScroll = false;
            tlpBody.ColumnCount = 1;
            tlpBody.ColumnStyles.Add( new ColumnStyle() );
            tlpBody.Dock = DockStyle.Fill;
            tlpBody.Padding = new Padding( 13, 3, 3, 3 );
            tlpBody.RowCount = 0;

            // This condition matches the checks inside `AddHeader`, so that method's exception
            // cannot be reached from here.
            if( device != null || categoryNode != null )
            {
                AddHeader( tlpBody );
            }

            AddNotes( tlpBody );

            if( scriptSpecification != null )
            {
                AddSelections( tlpBody );
            }

            AddTestRows( tlpBody );
            AddWizardButtons( tlpBody );
            return tlpBody;
        }

        private void AddHeader( DoubleBufferedTableLayoutPanel tlp )
        {
            DeviceHeaderControl header;
            if( device != null )
            {
                header = new DeviceHeaderControl( device );
            }
            else if( categoryNode != null )
            {
                header = new DeviceHeaderControl( categoryNode );
            }
            else
            {
                throw new ApplicationException("Unlikely exception: device and categoryNode are both null");
            }
            header.TitleStyle = true;
            header.Dock = DockStyle.Fill;
            // `RowCount++` places the control in the next free row and grows the table by one; a
            // matching `RowStyle` is added for each row.
            tlp.Controls.Add( header, 0, tlp.RowCount++ );
            tlp.RowStyles.Add( new RowStyle() );
        }

        private void AddNotes( DoubleBufferedTableLayoutPanel tlp )
        {
            notesBox.BackColor = AppSetting.THEME_COLOR_BACKGROUND.ColorValue;
            notesBox.Dock = DockStyle.Fill;
            notesBox.Font = new SmartFont( SmartFontSize.Small_2 ).Font;
            notesBox.Multiline = true;
            notesBox.ReadOnly = true;
            notesBox.ScrollBars = ScrollBars.Vertical;
            // The fixed 65-pixel height keeps the notes to a short scrollable strip above the test
            // list.
            notesBox.Size = new Size( 250, 65 );
            tlp.Controls.Add( notesBox, 0, tlp.RowCount++ );
            tlp.RowStyles.Add( new RowStyle() );
        }
        private void AddSelections( DoubleBufferedTableLayoutPanel tlp )
        {
            DoubleBufferedPanel panel = new DoubleBufferedPanel();
            panel.AutoScroll = true;

            // The control is built and subscribed even when its panel ends up hidden, because
            // `SetCtcTitle` and the script-changed handler use it.
            scriptSpecControl = new ScriptSpecificationControl( scriptSpecification, device );
            scriptSpecControl.OnScriptChanged +=
                new ScriptSpecificationControl.ScriptChanged( scriptSpecControl_OnScriptChanged );
            panel.Controls.Add( scriptSpecControl );
            // The panel height is capped at 220 pixels with the control scrolling inside it. For
            // example, a preferred height of 150 gives 160, while 300 gives 220.
            panel.Height = Math.Min( scriptSpecControl.PreferredSize.Height + 10, 220 );
            // This assignment happens before the early return, so the page has a script even when
            // the settings panel is not shown.
            script = scriptSpecControl.Script;

            if( !scriptSpecControl.DisplayPanel ){ return; }

            ctcSelection.AnimationStep = 4;
            // Starts collapsed; `SetCtcTitle` reads `IsCollapsed` to pick the open or close
            // tooltip, so it runs after this.
            ctcSelection.IsCollapsed = true;
            ctcSelection.Dock = DockStyle.Fill;
            SetCtcTitle();
            ctcSelection.AnimationStateChanged +=
                new EventHandler<CollapsableTitledControl.AnimationChangedEventArgs>(
                    ctcSelection_AnimationStateChanged );
            ctcSelection.BodyControl = panel;

            tlp.Controls.Add( ctcSelection, 0, tlp.RowCount++ );
            tlp.RowStyles.Add( new RowStyle() );
        }

		private void AddTestRows( DoubleBufferedTableLayoutPanel tlp )
        {
            DoubleBufferedPanel panel = new DoubleBufferedPanel();
            panel.AutoScroll = true;
            panel.Dock = DockStyle.Fill;
            panel.Size = new Size( 500, 20 );

			// Anchored and auto-sized rather than docked, so the inner table grows with its rows
			// and the outer panel supplies the scrollbar.
			tlpTests.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tlpTests.AutoSize = true;
			tlpTests.ColumnCount = 1;
			tlpTests.ColumnStyles.Add( new ColumnStyle() );
			tlpTests.RowCount = 0;
			tlpTests.Size = panel.Size;
			tlpTests.ClientSizeChanged +=
				new EventHandler( tlpTests_ClientSizeChanged );

            // This first population runs before the table is added to its panel; later rebuilds
            // come from `scriptSpecControl_OnScriptChanged`.
            UpdateScriptView( false );
            panel.Controls.Add( tlpTests );
            tlp.Controls.Add( panel, 0, tlp.RowCount++ );
            // Only this row uses a percent style, so the test list takes all height the other rows
            // leave.
            tlp.RowStyles.Add( new RowStyle( SizeType.Percent, 100 ) );
        }

		private void tlpTests_ClientSizeChanged( object sender, EventArgs e )
		{
			// Forces a layout pass so `PreferredSize` reflects the new width before the height is
			// reset to fit all rows.
			tlpTests.PerformLayout();
			tlpTests.Height = tlpTests.PreferredSize.Height;
		}

        private void AddWizardButtons( DoubleBufferedTableLayoutPanel tlp )
        {
            DoubleBufferedTableLayoutPanel tlpWizard = new DoubleBufferedTableLayoutPanel();
            tlpWizard.AutoSize = true;
            tlpWizard.ColumnCount = 5;
            // Column 0 takes all spare width as a spacer, pushing the label, combo, test and
            // cancel buttons in columns 1 to 4 to the right.
            tlpWizard.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 100 ) );
            tlpWizard.ColumnStyles.Add( new ColumnStyle() );
            tlpWizard.ColumnStyles.Add( new ColumnStyle() );
            tlpWizard.ColumnStyles.Add( new ColumnStyle() );
            tlpWizard.ColumnStyles.Add( new ColumnStyle() );
            tlpWizard.Dock = DockStyle.Fill;
            tlpWizard.RowCount = 1;
            tlpWizard.RowStyles.Add( new RowStyle() );
            tlpWizard.Size = new Size( 250, 20 );

            // In the `system_tools_hdd` style the run-count controls are never added, and
            // `testButton_Click` uses one pass instead of reading the combo.
            if( AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() != PageStyle.system_tools_hdd )
            {
                multiPassLabel.Anchor = AnchorStyles.Right;
                multiPassLabel.AutoSize = true;
                multiPassLabel.Text = MeldanixLocalization.GetString(
                                       "AbstractTestConfirmationPage.testruns" );
                tlpWizard.Controls.Add( multiPassLabel, 1, 0 );

                multiPassCombo.Anchor = AnchorStyles.Left;
                multiPassCombo.DropDownStyle = ComboBoxStyle.DropDownList;
                // The values are pass counts; index 0 makes a single pass the default.
                multiPassCombo.Items.AddRange( new object[] { 1, 2, 5, 10, 25, 50, 100 } );
                multiPassCombo.SelectedIndex = 0;
                multiPassCombo.Width = 45;
                tlpWizard.Controls.Add( multiPassCombo, 2, 0 );
            }

            testButton.Anchor = AnchorStyles.Left;
            testButton.AutoSize = true;
            testButton.Padding = new Padding( 10, 0, 10, 0 );
            testButton.Text = MeldanixLocalization.GetString( "AbstractTestConfirmationPage.test" );
            tlpWizard.Controls.Add( testButton, 3, 0 );
            testButton.Click += new EventHandler( testButton_Click );

            SmartButton cancelButton = new SmartButton();
            cancelButton.Anchor = AnchorStyles.Left;
            cancelButton.AutoSize = true;
            cancelButton.Padding = new Padding( 10, 0, 10, 0 );
            cancelButton.Text = MeldanixLocalization.GetString( "AbstractTestConfirmationPage.cancel" );
            tlpWizard.Controls.Add( cancelButton, 4, 0 );
            cancelButton.Click += new EventHandler( cancelButton_Click );

            tlp.Controls.Add( tlpWizard, 0, tlp.RowCount++ );
            tlp.RowStyles.Add( new RowStyle() );
        }

        private void UpdateScriptView( bool TimeBased )
        {
            this.Cursor = Cursors.WaitCursor;
            List<ITestNameHolder> tests = new List<ITestNameHolder>();

            // With no test run specs, the test button is disabled, so an empty script cannot be
            // started.
            testButton.Enabled = script.testRunSpecCount() == 0 ? false : true;
            tlpTests.SuspendLayout();
            tlpTests.Controls.Clear();
            Device previousDevice = null;
            tlpTests.RowCount = 0;
            tlpTests.RowStyles.Clear();

            SmartLabel lblHeader = new SmartLabel();
            lblHeader.Antialiased = true;
            lblHeader.AutoSize = true;
            lblHeader.SmartFont = new SmartFont( SmartFontSize.Header_2 );
            lblHeader.Text = MeldanixLocalization.GetString( "AbstractTestConfirmationPage.test" );
            tlpTests.Controls.Add( lblHeader, 0, tlpTests.RowCount++ );
            tlpTests.SetColumnSpan( lblHeader, 2 );

            // Device header rows are inserted only when `HasSingleDevice` returns false; otherwise
            // all rows follow one another with no grouping.
            bool multipleDevices = ScriptUtility.HasSingleDevice( script );
            for( uint i = 0; i < script.testRunSpecCount(); ++i )
            {
                TestRunSpec trs = script.testRunSpecAtIndex( i );
                if( !multipleDevices )
                {
                    // A header is added whenever the device guid differs from the previous spec's,
                    // so consecutive specs on the same device share one header.
                    if( previousDevice == null || previousDevice.guid() != trs.device().guid() )
                    {
                        previousDevice = trs.device();
                        DeviceHeaderControl deviceHeader = new DeviceHeaderControl( previousDevice );
                        deviceHeader.TitleStyle = true;
                        deviceHeader.Dock = DockStyle.Fill;
                        tlpTests.Controls.Add( deviceHeader, 0, tlpTests.RowCount++ );
                        tlpTests.RowStyles.Add( new RowStyle() );

                        // Duplicate name fixing runs per device group. For specs on devices A, A,
                        // B, the first call sees an empty list, the B header triggers fixing of
                        // A's two rows, and the call after the loop handles B's row.
                        TestUtility.FixTestNamesWhenDuplicates( tests );
                        tests.Clear();
                    }
                }

                TestConfirmationRow testRow = new TestConfirmationRow( trs, backgroundImage );
                testRow.Dock = DockStyle.Fill;
                tlpTests.Controls.Add( testRow, 0, tlpTests.RowCount++ );
                tlpTests.RowStyles.Add( new RowStyle() );
                tests.Add( testRow );
            }

            // Handles the last group, or every row at once when no device headers are inserted.
            TestUtility.FixTestNamesWhenDuplicates( tests );
            addScriptTipNotes();
            tlpTests.ResumeLayout();
            // Height is set from the preferred size after layout resumes, so the auto-sized table
            // shows all rows inside the scrolling panel.
            tlpTests.Height = tlpTests.PreferredSize.Height;
            // The run-count controls are hidden whenever the script contains interactive tests.
            // The combo keeps its selection, and `testButton_Click` still reads it outside the
            // `system_tools_hdd` style.
            multiPassLabel.Visible = multiPassCombo.Visible =!ScriptUtility.ScriptContainsInteractiveTests( script );
            this.Cursor = Cursors.Default;
        }

        private void addScriptTipNotes()
        {
            // The notes are rewritten from scratch on each rebuild, starting with the general
            // confirmation text. Each tip is followed by a blank line.
            notesBox.Text = " - " + MeldanixLocalization.GetString( "AbstractTestConfirmationPage.confirmation" ) + Environment.NewLine + Environment.NewLine;

            // Holds capability names or the `CDAudioTest` key already tipped, so each warning
            // appears at most once across the script.
            List<string> alreadyTipped = new List<string>();
            for( uint testRunCount = 0; testRunCount < script.testRunSpecCount(); ++testRunCount )
            {
                TestRunSpec trs = script.testRunSpecAtIndex( testRunCount );
                // For each spec, the else-if chain adds at most one device warning, checking
                // modem, then network card, then TV tuner. For example, specs on a modem device,
                // another modem device and a network card add the modem warning once, then the
                // network warning.
                if( trs.device().capabilities().isCapable( DeviceCapability.Modem() ) &&
                    !alreadyTipped.Contains( DeviceCapability.Modem().toString()))
                {
                    alreadyTipped.Add( DeviceCapability.Modem().toString() );
                    notesBox.Text += " - " + MeldanixLocalization.GetString( "AbstractTestConfirmationPage.modemWarning" ) + Environment.NewLine + Environment.NewLine;
                }
                else if( trs.device().capabilities().isCapable( DeviceCapability.NetworkCard() ) &&
                    !alreadyTipped.Contains( DeviceCapability.NetworkCard().toString()))
                {
                    alreadyTipped.Add( DeviceCapability.NetworkCard().toString() );
                    notesBox.Text += " - " + MeldanixLocalization.GetString( "AbstractTestConfirmationPage.networkWarning" ) + Environment.NewLine + Environment.NewLine;
                }
                else if( trs.device().capabilities().isCapable( DeviceCapability.AnalogTVTuner() ) ||
                         trs.device().capabilities().isCapable( DeviceCapability.DigitalTVTuner() ))
                {
                    // Analog and digital tuners share one warning; both keys are recorded so a
                    // later tuner of either kind adds nothing.
                    if( !alreadyTipped.Contains( DeviceCapability.AnalogTVTuner().toString() ) &&
                        !alreadyTipped.Contains( DeviceCapability.DigitalTVTuner().toString() ) )
                    {
                        alreadyTipped.Add( DeviceCapability.AnalogTVTuner().toString() );
                        alreadyTipped.Add( DeviceCapability.DigitalTVTuner().toString() );
                        notesBox.Text += " - " + MeldanixLocalization.GetString( "AbstractTestConfirmationPage.videoCaptureWarning" ) + Environment.NewLine + Environment.NewLine;
                    }
                }

                // The CD audio tip is checked apart from the device chain, so one spec can add
                // both a device warning and this tip.
                if( trs.test().keyInModule()=="CDAudioTest" && !alreadyTipped.Contains( "CDAudioTest" ) )
                {
                    alreadyTipped.Add( "CDAudioTest" );
                    notesBox.Text += " - " + MeldanixLocalization.GetString( "AbstractTestConfirmationPage.musicCDWarning" ) + Environment.NewLine + Environment.NewLine;
                }
            }
        }
		
		private void ctcSelection_AnimationStateChanged( object sender,
                                CollapsableTitledControl.AnimationChangedEventArgs e )
        {
            // When an expand or collapse animation ends in the shown state, the title is refreshed
            // so the tooltip matches the new `IsCollapsed` value.
            if( e.PreviousState == CollapsableTitledControl.AnimationStates.GROWING && e.CurrentState == CollapsableTitledControl.AnimationStates.SHOWN )
            {
                SetCtcTitle();
            }
            else if( e.PreviousState == CollapsableTitledControl.AnimationStates.SHRINKING && e.CurrentState == CollapsableTitledControl.AnimationStates.SHOWN )
            {
                SetCtcTitle();
            }
        }

        private void scriptSpecControl_OnScriptChanged( Script newScript, bool timeBased )
        {
            // The title is refreshed first so it shows the control's current `DisplayString`, then
            // the new script replaces the old one and the rows are rebuilt.
            SetCtcTitle();
            this.script = newScript;
            UpdateScriptView( timeBased );
			// Relays out the rebuilt table and refits its height, as `tlpTests_ClientSizeChanged`
			// does.
			tlpTests.PerformLayout();
			tlpTests.Height = tlpTests.PreferredSize.Height;
        }

        private void SetCtcTitle()
        {
            // The title joins the localized settings word with the specification control's current
            // summary, for example "Settings - " followed by that summary.
            ctcSelection.Title = MeldanixLocalization.GetString(
                                        "AbstractTestConfirmationPage.settings" )
                                    + " - " + scriptSpecControl.DisplayString;
            if( ctcSelection.IsCollapsed )
            {
                ctcSelection.TitleTip = MeldanixLocalization.GetString(
                                        "AbstractTestConfirmationPage.OpenSettings" );
            }
            else
            {
                ctcSelection.TitleTip = MeldanixLocalization.GetString(
                                        "AbstractTestConfirmationPage.CloseSettings" );
            }
            // Repaints at once so the new title and tooltip show without waiting for another
            // invalidation.
            ctcSelection.Refresh();
        }

        // Events --------------------------------------------------
        private void testButton_Click( object sender, EventArgs e )
        {
            // Passes are set on a new `Script` built from the current one, not on the page's
            // `script` field.
            Script runNowScript = new Script( script );
            if( AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_hdd )
            {
                runNowScript.setPasses( 1 );
            }
            else
            {
                // The combo items are boxed integers such as 1 or 25, and the selected one is
                // converted to the unsigned pass count.
                runNowScript.setPasses( Convert.ToUInt32( multiPassCombo.SelectedItem ) );
            }

            // Navigation goes through the shared action manager, handing the running page the
            // script together with this page's device and category node.
            MainController.Instance.ActionManager.Execute(
                           new ShowScriptRunningPage( new UIScriptContainer( runNowScript, this.device, categoryNode ) ) );
        }

        private void cancelButton_Click( object sender, EventArgs e )
        {
            // Cancel returns through the page history rather than to a fixed page.
            MainController.Instance.ActionManager.PageHistory.GotoPreviousPage();
        }

        protected override void Dispose( bool disposing )
        {
            // Only managed disposal releases `components`; the base class then disposes the
            // remaining child controls.
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        // designer code --------------------------------------------
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CareCenterScriptConfirmationPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "CareCenterScriptConfirmationPage";
            this.Size = new System.Drawing.Size( 783, 628 );
            this.ResumeLayout( false );

        }

        #endregion
    }
}
