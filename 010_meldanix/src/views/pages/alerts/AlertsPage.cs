#region File information
// **********************************************************************
// Class name            : AlertsPage.cs
// Description           : To show appropriate Alerts in the page
// **********************************************************************
#endregion

using meldanix.models.alerts;
using meldanix.models.externaltools;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using System.Collections.Generic;
using System.ComponentModel;
using meldanix.interfaces;

namespace meldanix.views.pages.alerts
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Page that displays all pending alerts.
    /// </summary>
    public class AlertsPage : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AlertsPage()
        {
            // InitializeComponent has to run first, because it creates the picture, the title
            // label and the alerts table that the rest of the constructor fills in.
            InitializeComponent();
            alertsPicture.Image = ImageManagerFactory.GetImage48("alert_2");
            this.pageTitleLabel.Text = MeldanixLocalization.GetString("DeviceAlertsPage.title");
            // The alerts are read once, when the page is built, from the shared AlertsCache
            // singleton. Nothing else on the page reads the cache again, so alerts added later
            // show only on a newly built page.
            List<IAlert> alertsList = AlertsCache.Instance.Alerts;
            AlertRendererFactory factory = new AlertRendererFactory();

            // Each alert becomes one collapsed, titled control in the table. An empty list adds no
            // rows and leaves only the single empty row created by the designer.
            foreach (IAlert alert in alertsList)
            {
                // Tag keeps a reference to the alert so the animation handler can find it again.
                // Highlight starts on only for alerts not yet viewed, and the body comes from
                // AlertRendererFactory for that alert.
                CollapsableTitledControl collapsableControl = new CollapsableTitledControl
                {
                    Dock = DockStyle.Fill,
                    Title = alert.Title,
                    AutoSize = true,
                    BodyControl = factory.GetRenderedAlertControl(alert),
                    IsCollapsed = true,
                    Highlight = !alert.Viewed,
                    Tag = alert
                };

                // Expanding or collapsing an entry raises this event, which is how an alert gets
                // marked as viewed.
                collapsableControl.AnimationStateChanged += ctc_AnimationStateChanged;

                // Each alert gets an AutoSize row style so its row grows and shrinks with the
                // collapsible control's height.
                RowStyle rowStyle = new RowStyle();
                rowStyle.SizeType = SizeType.AutoSize;
                alertsTableLayoutPanel.RowStyles.Add(rowStyle);
                // The table starts with RowCount 1 from the designer. Each alert goes into the
                // last row and then the count grows. For example, the first alert lands in row 0
                // and RowCount becomes 2, and the second lands in row 1.
                alertsTableLayoutPanel.Controls.Add(collapsableControl, 0, alertsTableLayoutPanel.RowCount - 1);
                alertsTableLayoutPanel.RowCount++;
            }

            // The title font is set after the localized text, together with the other header
            // styling.
            this.pageTitleLabel.SmartFont = new SmartFont(SmartFontSize.Header_2, SmartFontStyle.Bold);
        }

        /// <summary>
        /// Executes when animation state of the collapsible alert control changes.
        /// </summary>
        /// <param name="sender">Instance of sender class</param>
        /// <param name="e">Event arguments</param>
        private void ctc_AnimationStateChanged(object sender, CollapsableTitledControl.AnimationChangedEventArgs e)
        {
            // The handler works only when the sender is a CollapsableTitledControl whose Tag is an
            // IAlert. Any other sender is ignored.
            CollapsableTitledControl ctc = sender as CollapsableTitledControl;

            if (ctc != null)
            {
                IAlert alert = ctc.Tag as IAlert;
                // The Viewed check makes this a one-time action. The first expand or collapse
                // clears the highlight and sets Viewed on the alert object held in Tag, and later
                // toggles change nothing.
                if (alert != null && !alert.Viewed)
                {
                    alert.Viewed = true;
                    ctc.Highlight = false;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created items, such as the double-buffered panels, and
            // is disposed only on an explicit dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainTableLayoutPanel = new DoubleBufferedTableLayoutPanel(this.components);
            this.headerLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.alertsPicture = new System.Windows.Forms.PictureBox();
            this.pageTitleLabel = new SmartLabel();
            this.separatorLine1 = new SeparatorLine();
            this.scrollingPanel = new DoubleBufferedPanel(this.components);
            this.alertsTableLayoutPanel = new DoubleBufferedTableLayoutPanel(this.components);
            this.mainTableLayoutPanel.SuspendLayout();
            this.headerLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alertsPicture)).BeginInit();
            this.scrollingPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.ColumnCount = 1;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.Controls.Add(this.headerLayoutPanel, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.separatorLine1, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.scrollingPanel, 0, 2);
            this.mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 3;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(447, 392);
            this.mainTableLayoutPanel.TabIndex = 1;
            // 
            // headerLayoutPanel
            // 
            this.headerLayoutPanel.AutoSize = true;
            this.headerLayoutPanel.Controls.Add(this.alertsPicture);
            this.headerLayoutPanel.Controls.Add(this.pageTitleLabel);
            this.headerLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.headerLayoutPanel.Name = "headerLayoutPanel";
            this.headerLayoutPanel.Size = new System.Drawing.Size(123, 54);
            this.headerLayoutPanel.TabIndex = 2;
            // 
            // alertsPicture
            // 
            this.alertsPicture.Location = new System.Drawing.Point(3, 3);
            this.alertsPicture.Name = "alertsPicture";
            this.alertsPicture.Size = new System.Drawing.Size(48, 48);
            this.alertsPicture.TabIndex = 2;
            this.alertsPicture.TabStop = false;
            // 
            // pageTitleLabel
            // 
            this.pageTitleLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.pageTitleLabel.AutoSize = true;
            this.pageTitleLabel.Location = new System.Drawing.Point(57, 15);
            this.pageTitleLabel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.pageTitleLabel.Name = "pageTitleLabel";
            this.pageTitleLabel.Size = new System.Drawing.Size(63, 24);
            this.pageTitleLabel.TabIndex = 1;
            this.pageTitleLabel.Text = "Alerts";
            this.pageTitleLabel.ToolTipText = "";
            // 
            // separatorLine1
            // 
            this.separatorLine1.AutoSize = true;
            this.separatorLine1.BackColor = System.Drawing.Color.Transparent;
            this.separatorLine1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.separatorLine1.ForeColor = System.Drawing.Color.Transparent;
            this.separatorLine1.Location = new System.Drawing.Point(0, 60);
            this.separatorLine1.Margin = new System.Windows.Forms.Padding(0);
            this.separatorLine1.MinimumSize = new System.Drawing.Size(0, 3);
            this.separatorLine1.Name = "separatorLine1";
            this.separatorLine1.Size = new System.Drawing.Size(447, 3);
            this.separatorLine1.TabIndex = 2;
            // 
            // scrollingPanel
            // 
            this.scrollingPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.scrollingPanel.AutoScroll = true;
            this.scrollingPanel.Controls.Add(this.alertsTableLayoutPanel);
            this.scrollingPanel.Location = new System.Drawing.Point(3, 66);
            this.scrollingPanel.Name = "scrollingPanel";
            this.scrollingPanel.Size = new System.Drawing.Size(441, 323);
            this.scrollingPanel.TabIndex = 3;
            // 
            // alertsTableLayoutPanel
            // 
            this.alertsTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.alertsTableLayoutPanel.AutoSize = true;
            this.alertsTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.alertsTableLayoutPanel.ColumnCount = 1;
            this.alertsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.alertsTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.alertsTableLayoutPanel.Name = "alertsTableLayoutPanel";
            this.alertsTableLayoutPanel.RowCount = 1;
            this.alertsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.alertsTableLayoutPanel.Size = new System.Drawing.Size(435, 0);
            this.alertsTableLayoutPanel.TabIndex = 0;
            // 
            // AlertsPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "AlertsPage";
            this.Size = new System.Drawing.Size(447, 392);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.headerLayoutPanel.ResumeLayout(false);
            this.headerLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alertsPicture)).EndInit();
            this.scrollingPanel.ResumeLayout(false);
            this.scrollingPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Windows container for all controls.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Receives one AutoSize row per cached alert from the constructor, inside the scrolling
        /// panel.
        /// </summary>
        private DoubleBufferedTableLayoutPanel alertsTableLayoutPanel;
        private DoubleBufferedTableLayoutPanel mainTableLayoutPanel;
        private SmartLabel pageTitleLabel;
        private SeparatorLine separatorLine1;
        private FlowLayoutPanel headerLayoutPanel;
        private PictureBox alertsPicture;
        private DoubleBufferedPanel scrollingPanel;
    }
}
