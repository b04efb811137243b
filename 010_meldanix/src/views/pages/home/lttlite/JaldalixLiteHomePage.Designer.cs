using System.Windows.Forms;
using meldanix.views.custom.controls.webbrowser;
using System.ComponentModel;
using System.Drawing;

namespace meldanix.views.pages.home.lttlite
{
    partial class JaldalixLiteHomePage
    {
        private JaldalixLiteCategoryBar categoryBar;
        private WebBrowserCoverflow coverFlow;
        private HomePageSummaryPanel summaryPanel;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.coverFlow = new meldanix.views.custom.controls.webbrowser.WebBrowserCoverflow();
            this.categoryBar = new JaldalixLiteCategoryBar();
            this.summaryPanel = new HomePageSummaryPanel();
            this.SuspendLayout();
            // 
            // coverFlow
            // 
            this.coverFlow.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.coverFlow.BackColor = System.Drawing.Color.Transparent;
            this.coverFlow.Location = new System.Drawing.Point(61, 50);
            this.coverFlow.Name = "coverFlow";
            this.coverFlow.Size = new System.Drawing.Size(577, 366);
            this.coverFlow.TabIndex = 3;
            // 
            // categoryBar
            // 
            this.categoryBar.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.categoryBar.BackColor = System.Drawing.Color.Transparent;
            this.categoryBar.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.categoryBar.Location = new System.Drawing.Point(8, 3);
            this.categoryBar.Name = "categoryBar";
            this.categoryBar.Size = new System.Drawing.Size(687, 393);
            this.categoryBar.TabIndex = 2;
            this.categoryBar.Text = "categoryBar";
            // 
            // summaryPanel
            // 
            this.summaryPanel.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.summaryPanel.BackColor = System.Drawing.Color.Transparent;
            this.summaryPanel.Location = new System.Drawing.Point(40, 57);
            this.summaryPanel.Name = "summaryPanel";
            this.summaryPanel.Size = new System.Drawing.Size(623, 350);
            this.summaryPanel.TabIndex = 5;
            this.summaryPanel.Visible = false;
            // 
            // JaldalixLiteHomePage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.summaryPanel);
            this.Controls.Add(this.coverFlow);
            this.Controls.Add(this.categoryBar);
            this.Name = "JaldalixLiteHomePage";
            this.Size = new System.Drawing.Size(703, 416);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
