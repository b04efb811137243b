/*
 * Builds a user control that shows one engine alert: a header, a large icon, an optional message
 * and device-information link, then a stack of clickable tip rows beneath them. The parameterless
 * constructor applies fonts, colours and the link's text and image. The alert constructor chains
 * to it, fills the fixed controls depending on whether the alert has a device, and then calls
 * AddTip once per recognised tip and once more for a run-tests entry. Each AddTip call appends a
 * new row to tableLayoutPanel1. The click handlers hand their work to MainController's
 * ActionManager, using the stored alert to find the device.
 */
using System.Windows.Forms;

namespace meldanix.views.pages.alerts {
    public partial class EngineAlertControl : UserControl {
        /// <summary>
        /// Backing field for LOG; it is static, so every instance of the control shares one logger.
        /// </summary>
        private static log4net.ILog __log;
        /// <summary>
        /// Creates the logger on first access and returns the same instance afterwards.
        /// </summary>
        private static log4net.ILog LOG {
            get {
                if( __log == null ) {
                    __log = log4net.LogManager.GetLogger( typeof( EngineAlertControl ) );
                }
                return __log;
            }
        }

        /// <summary>
        /// Kept so the click handlers can reach the alert's device later; only the alert
        /// constructor assigns it.
        /// </summary>
        private meldanix.models.alerts.EngineAlert engineAlert;

        /// <summary>
        /// Applies styling and the link text and image on top of the designer layout. Setting
        /// PercentageInitial to 100 replaces the designer's value of 80, so the initial and final
        /// percentages of the information icon are now equal.
        /// </summary>
        public EngineAlertControl() {
            InitializeComponent();
            
            alertHeader.SmartFont = new meldanix.views.custom.utilities.SmartFont( meldanix.views.custom.utilities.SmartFontStyle.Bold );
            alertHeader.ForeColor = meldanix.models.properties.AppSetting.COLOR_CPANEL_BODY_FORECOLOR.ColorValue;
            alertMessage.ForeColor = meldanix.models.properties.AppSetting.COLOR_CPANEL_BODY_FORECOLOR.ColorValue;

            deviceInformationLink.Text = meldanix.models.properties.MeldanixLocalization.GetString( "deviceInformation" );
            deviceInformationIcon.Image = meldanix.models.properties.ImageManager.GetImage16( "system_information" );
            deviceInformationIcon.PercentageInitial = 100.0;
        }

        /// <summary>
        /// Chains to this(), so all styling is in place before the alert content is written into
        /// the controls.
        /// </summary>
        public EngineAlertControl( meldanix.models.alerts.EngineAlert engineAlert )
            : this() {
            
            this.engineAlert = engineAlert;

            // Without a device, the header carries the alert message under a generic warning icon,
            // and all three device-specific controls are hidden.
            if( engineAlert.Alert.device() == null ) {
                alertHeader.Text = engineAlert.Alert.message();
                alertIcon.Image = meldanix.models.properties.ImageManager.GetImage48( "warning" );

                alertMessage.Visible = false;
                deviceInformationLink.Visible = false;
                deviceInformationIcon.Visible = false;
            } else {
                // With a device, the header shows the device name and the icon comes from its
                // device type. Only the link's visibility depends on DisplayDevice();
                // deviceInformationIcon stays visible either way.
                alertHeader.Text = engineAlert.Alert.device().name();
                alertIcon.Image = meldanix.models.properties.ImageManager.GetImage48( engineAlert.Alert.device().deviceType().iconName() );
                alertMessage.Text = engineAlert.Alert.message();
                deviceInformationLink.Visible = new meldanix.models.device.DevicePropFilterHelper( engineAlert.Alert.device() ).DisplayDevice();
            }
            
            {
                // Tips become rows in enumeration order; only the two tip types tested below add a
                // row, and any other type is skipped silently.
                foreach( asapi.Tip tip in engineAlert.Tips ) {
                    //create specific instances of the action for closure
                    if( tip.type().operatorEquals( asapi.TipType.APP_LAUNCHER_TIP() ) ) {
                        // extended_text() is read when the row is clicked, not when the control is
                        // built.
                        asapi.Tip capturedTip = tip;
                        AddTip(
                            capturedTip.text(),
                            meldanix.models.properties.ImageManager.GetImage32( "tools" ),
                            (a, b) => { appLaunchLink( capturedTip.extended_text() ); }
                        );
                    }
                    else if( tip.type().operatorEquals( asapi.TipType.DEV_PROP_PAGE_LAUNCHER_TIP() ) ) {
                        asapi.Tip capturedTip = tip;
                        AddTip(
                            capturedTip.text(),
                            meldanix.models.properties.ImageManager.GetImage32( "cp_DManager" ),
                            (a, b) => { devPropLink( capturedTip.extended_text() ); }
                        );
                    }
                }
                
                // The run-tests row is always added after every tip row, and only when the alert
                // has a device and CanRunTests allows it.
                if( engineAlert.Alert.device() != null && meldanix.models.device.DeviceUtility.CanRunTests( engineAlert.Alert.device() ) ) {
                    asapi.Device device = engineAlert.Alert.device();
                            
                    // The script is built once, at construction, with one TestRunSpec per test,
                    // walking firstTest/nextTest until null. A device with no tests still offers
                    // an empty script.
                    asapi.Script scriptToRun = new asapi.Script();
                    for( asapi.Test test = device.firstTest(); test != null; test = device.nextTest() ) {
                        asapi.TestRunSpec spec = new asapi.TestRunSpec( device, test );
                        scriptToRun.append( spec );
                    }
                    scriptToRun.setDescription( device.name() );

                    // Check if the device has a conditional script
                    meldanix.models.script.conditionalscripts.ScriptSpecification scriptSpec =
                            meldanix.models.script.conditionalscripts.ScriptSpecificationCache.Instance.GetSpecificationByDevice( device );

                    // scriptSpec may be null here; runScriptLink decides at click time which of
                    // the two captured values to use.
                    AddTip(
                        meldanix.models.properties.MeldanixLocalization.GetString( "DevicePage.runtest" ),
                        meldanix.models.properties.ImageManager.GetImage32( "run_script" ),
                        ( a, b ) => { runScriptLink( scriptToRun, scriptSpec ); }
                    );
                }
            }
        }
        
        #region AddTip
        /// <summary>
        /// Builds one row panel with the icon in column 0 and the title in column 1. The same
        /// handler is attached to the Click event of both controls, so clicking either one runs
        /// Action.
        /// </summary>
        private void AddTip( string Title, System.Drawing.Image icon, System.EventHandler Action ) {
            meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel panel;
            {
                panel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel();
                meldanix.views.custom.controls.DynamicPictureBox iconbox = new meldanix.views.custom.controls.DynamicPictureBox();
                meldanix.views.custom.controls.SmartLinkLabel titleLabel = new meldanix.views.custom.controls.SmartLinkLabel();
                
                panel.Anchor = AnchorStyles.None;
                panel.ColumnCount = 2;
                panel.ColumnStyles.Add( new ColumnStyle() );
                panel.ColumnStyles.Add( new ColumnStyle() );
                panel.Controls.Add( iconbox, 0, 0 );
                panel.Controls.Add( titleLabel, 1, 0 );
                panel.RowCount = 1;
                panel.RowStyles.Add( new RowStyle() );
                panel.Size = new System.Drawing.Size( 250, 45 );
                
                iconbox.Anchor = AnchorStyles.None;
                iconbox.Cursor = Cursors.Hand;
                iconbox.Size = new System.Drawing.Size( 32, 32 );
                
                titleLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                titleLabel.AutoSize = false;
                titleLabel.AutoSizeVertical = true;
                titleLabel.Text = Title;
                
                iconbox.Image = icon;
                
                iconbox.Click += Action;
                titleLabel.Click += Action;
                titleLabel.ForeColor = meldanix.models.properties.AppSetting.COLOR_CPANEL_BODY_FORECOLOR.ColorValue;
                titleLabel.LinkColor = meldanix.models.properties.AppSetting.COLOR_CPANEL_BODY_LINKCOLOR.ColorValue;
            }

            // The postfix RowCount++ uses the current count as the new row index and then grows
            // it. For example, with the two designer rows, the first tip lands in row 2 and
            // RowCount becomes 3. The added auto-size RowStyle keeps the number of row styles in
            // step with the rows.
            tableLayoutPanel1.Controls.Add( panel, 0, tableLayoutPanel1.RowCount++ );
            tableLayoutPanel1.RowStyles.Add( new RowStyle() );
        }
        #endregion

        /// <summary>
        /// Logs the tool string, then executes a RunExternalToolAction built from the tip's
        /// extended text.
        /// </summary>
        void appLaunchLink( string ToolString ) {
            LOG.Info( "appLaunchLink received tip = " + ToolString );
            meldanix.controllers.MainController.Instance.ActionManager.Execute(
                    new meldanix.controllers.actions.utility.RunExternalToolAction( ToolString )
            );
        }
        
        /// <summary>
        /// Logs the tool string, then executes whatever action ALERT_DEVICE_MANAGER builds from the
        /// tip's extended text.
        /// </summary>
        void devPropLink( string ToolString ) {
            LOG.Info( "devPropLink received tip = " + ToolString );
            meldanix.controllers.MainController.Instance.ActionManager.Execute(
                    meldanix.models.externaltools.ExternalToolsUtility.ALERT_DEVICE_MANAGER( ToolString )
            );
        }
        
        /// <summary>
        /// A conditional script specification takes precedence over the script assembled in the
        /// constructor. Either way, the handler executes a ShowScriptConfirmationPage action for
        /// the alert's device.
        /// </summary>
        void runScriptLink( asapi.Script scriptToRun, meldanix.models.script.conditionalscripts.ScriptSpecification scriptSpec ) {
            if( scriptSpec != null ) {
                meldanix.controllers.MainController.Instance.ActionManager.Execute(
                    new meldanix.controllers.actions.pagenav.ShowScriptConfirmationPage( scriptSpec, engineAlert.Alert.device(), null )
                );
            }
            else {
                if( scriptToRun != null ) {
                    meldanix.controllers.MainController.Instance.ActionManager.Execute(
                            new meldanix.controllers.actions.pagenav.ShowScriptConfirmationPage( scriptToRun, engineAlert.Alert.device(), null )
                    );
                }
            }
        }

        /// <summary>
        /// Opens the device-information dialog modally for the alert's device; the alert
        /// constructor hides this link when the alert has no device.
        /// </summary>
        void deviceInformationLink_LinkClicked( object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e ) {
            new meldanix.views.pages.sysinfo.DeviceInfoDialog( engineAlert.Alert.device() ).ShowDialog();
        }
    }
}
