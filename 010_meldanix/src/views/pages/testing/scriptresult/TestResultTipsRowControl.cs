/*
 * Collects the tips reported for a test result and shows each one as a row in a collapsible
 * section titled with the localized "additional help" text. As an ITestResultHandler it ignores
 * events and exit. OnTest only stores the test, and OnTip picks a tip-row control by tip type and
 * appends it as a new row of tipsPanel. OnTest must run before a MELVATO_HELP_TIP arrives, because
 * that row is given the stored test.
 */
using log4net;
using System.Diagnostics;
using System;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using ASAPI = asapi;
using meldanix.controllers;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.models.script.scriptresult;
using meldanix.models.test;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;

namespace meldanix.views.pages.testing.scriptresult
{
	public class TestResultTipsRowControl : System.Windows.Forms.UserControl, ITestResultHandler
	{
		#region Properties

        private static ILog __log;
        private static ILog LOG
        {
            get
            {
                if (__log == null)
                {
                    __log = log4net.LogManager.GetLogger(typeof(TestResultTipsRowControl));
                }
                return __log;
            }
        }

        /// <summary>
        /// Set by OnTest and null before it. MelvatoHelpTipRow receives it.
        /// </summary>
        private ASAPI.Test test;
        /// <summary>
        /// Comes from the constructor and is passed to UrlTipRow. The device argument of OnTest is
        /// not stored.
        /// </summary>
        private ASAPI.Device device;

        private System.ComponentModel.IContainer components;
        private CollapsableTitledControl collapsableTitledControl;
        private DoubleBufferedTableLayoutPanel tipsPanel;

        /// <summary>
        /// True once OnTip has added at least one row. Hidden help-and-support tips and tip types
        /// that throw add no row.
        /// </summary>
        public bool HasTips
        {
            get
            {
                return this.tipsPanel.RowCount != 0;
            }
        }
		#endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
		public TestResultTipsRowControl(ASAPI.Device device): base()
		{
			InitializeComponent();
            this.device = device;

            this.collapsableTitledControl.Title = MeldanixLocalization.GetString("TestResultsPage.additionalHelp");
            this.collapsableTitledControl.BodyControl = tipsPanel;

            // The designer starts tipsPanel with one percent-sized row. Clearing it makes RowCount
            // count only tips, so HasTips starts false.
            this.tipsPanel.RowCount = 0;
            this.tipsPanel.RowStyles.Clear();
        }
		#endregion

        /// <summary>
        /// See base class.
        /// </summary>
        public bool OnTest(string TestName, ASAPI.TestResult overallTestResult, string ErrorCode, ASAPI.Test test, ASAPI.Device device)
        {
            // MelvatoHelpTipRow is given this test, so OnTest must run before OnTip.
            this.test = test;
            return true;
        }

        /// <summary>
        /// See base class.
        /// </summary>
        public bool OnTestExit()
        {
            return true;
        }

        /// <summary>
        /// See base class.
        /// </summary>
        public bool OnEvent(string Event, string Message, System.DateTime Timestamp, uint passNumber, ASAPI.TestResult passTestResult, UIEventType UIEventType)
        {
            return true;
        }
        
        /// <summary>
        /// See base class.
        /// </summary>
        public bool OnTip(ASAPI.TipType tipType, string Text, string ExtendedText)
        {
            LOG.Debug("Tip Type: " + tipType.toString());
            LOG.Debug("Text: " + Text);
            LOG.Debug("Extended: " + ExtendedText);

            DoubleBufferedTableLayoutPanel tip;
            // Each supported type maps to one row class. HelpAndSupportTipRow receives
            // ExtendedText before Text.
            if (tipType.operatorEquals(ASAPI.TipType.APP_LAUNCHER_TIP()))
            {
                tip = new AppLauncherTipRow(Text, ExtendedText);
            }
            else if (tipType.operatorEquals(ASAPI.TipType.HTML_TIP()))
            {
                tip = new HtmlTipRow(Text);
            }
            else if (tipType.operatorEquals(ASAPI.TipType.MELVATO_HELP_TIP()))
            {
                tip = new MelvatoHelpTipRow(Text, this.test);
            }
            else if (tipType.operatorEquals(ASAPI.TipType.URL_TIP()))
            {
                tip = new UrlTipRow(Text, ExtendedText, this.device);
            }
            else if (tipType.operatorEquals(ASAPI.TipType.HELP_AND_SUPPORT_TIP()))
            {
                // Support a new AppSetting to hide these type of tips
                if (!AppSetting.SHOW_HELPANDSUPPORT_TIPS.BoolValue)
                {
                    // When the setting is off, the tip is accepted but no row is added.
                    return true;
                }
                tip = new HelpAndSupportTipRow(ExtendedText, Text);
            }
            else if (tipType.operatorEquals(ASAPI.TipType.TEXT_TIP()))
            {
                tip = new GenericTipRow(Text);
            }
            else if (tipType.operatorEquals(ASAPI.TipType.UNINITIALIZED()))
            {
                // Three known types throw Exception here. Any type not listed throws
                // ApplicationException naming the tip.
                throw new Exception("Missing Uninitialized tool tip");
            }
            else if (tipType.operatorEquals(ASAPI.TipType.INVENTORY_TIP()))
            {
                throw new Exception("Missing Inventory tool tip");
            }
            else if (tipType.operatorEquals(ASAPI.TipType.DEV_PROP_PAGE_LAUNCHER_TIP()))
            {
                throw new Exception("Missing Dev Prop Page Launcher tool tip");
            }
            else if (tipType.operatorEquals(ASAPI.TipType.APP_LAUNCHER_AND_REFRESH_SYSINFO_TIP()))
            {
                tip = new AppLauncherAndRefreshSysInfoTipRow(Text, ExtendedText);
            }
            else
            {
                throw new ApplicationException("Unhandled tip type " + tipType);
            }

            tip.Dock = System.Windows.Forms.DockStyle.Fill;

            //Add the tip control in a new row
            this.tipsPanel.Controls.Add(tip, 0, this.tipsPanel.RowCount++);

            // Adds one auto-sized RowStyle per added row, so the styles stay matched to RowCount.
            this.tipsPanel.RowStyles.Add(new RowStyle());

            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The collapsible control fills this control. The constructor then installs tipsPanel, 650
        /// wide and 0 high, as its body.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.collapsableTitledControl = new CollapsableTitledControl();
            this.tipsPanel = new DoubleBufferedTableLayoutPanel(this.components);
            this.SuspendLayout();
            // 
            // collapsableTitledControl
            // 
            this.collapsableTitledControl.AutoSize = true;
            this.collapsableTitledControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.collapsableTitledControl.Highlight = false;
            this.collapsableTitledControl.IsCollapsed = false;
            this.collapsableTitledControl.Location = new System.Drawing.Point(0, 0);
            this.collapsableTitledControl.Name = "collapsableTitledControl";
            this.collapsableTitledControl.Size = new System.Drawing.Size(650, 21);
            this.collapsableTitledControl.TabIndex = 0;
            this.collapsableTitledControl.TimeToFinishAnimation = 0.1D;
            this.collapsableTitledControl.Title = null;
            // 
            // tipsPanel
            // 
            this.tipsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tipsPanel.AutoSize = true;
            this.tipsPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tipsPanel.ColumnCount = 1;
            this.tipsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tipsPanel.Location = new System.Drawing.Point(0, 0);
            this.tipsPanel.Name = "tipsPanel";
            this.tipsPanel.RowCount = 1;
            this.tipsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tipsPanel.Size = new System.Drawing.Size(650, 0);
            this.tipsPanel.TabIndex = 1;
            // 
            // TestResultTipsRowControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.collapsableTitledControl);
            this.Name = "TestResultTipsRowControl";
            this.Size = new System.Drawing.Size(650, 21);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}// End Class
}// End Namespace
