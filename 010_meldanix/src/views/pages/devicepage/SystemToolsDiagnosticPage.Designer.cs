using System;
using System.Windows.Forms;
using meldanix.views.custom.controls;
using meldanix.views.custom.controls.systemtools;
using meldanix.models.properties;
using meldanix.models.script.conditionalscripts;
using asapi;
using meldanix.controllers.actions.pagenav;

namespace meldanix.views.pages.devicepage
{
    partial class SystemToolsDiagnosticPage : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public static asapi.Script GetFirstScriptOnGroupKey(string key)
        {
            ScriptSpecification specfication = ScriptSpecificationCache.Instance.GetSpecificationByKey(key);
            // Functional Test is a group, we need to get the first script
            ScriptGroup group = specfication.Children[0] as ScriptGroup;
            ScriptContainer scriptcontainer = group.Children[0] as ScriptContainer;
            return scriptcontainer.Script;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SystemToolsDiagnosticPage()
        {
            InitializeComponent();

            biPanel.BackColor = AppSetting.THEME_COLOR_BACKGROUND.ColorValue;

            itemTable.Padding = new System.Windows.Forms.Padding(10, 10, 10, 10);

            AddImageRowsAsIAction(MeldanixLocalization.GetString("Diagntools.category.hardware.test"), MeldanixLocalization.GetString("Diagntools.category.hardware"),
            "systemtools\\test_device", new ShowDeviceLandingPage());

            Script script = GetFirstScriptOnGroupKey("scheduledTestKey");
            AddImageRowsAsIAction(MeldanixLocalization.GetString("RunScriptPage.hardware.text"), MeldanixLocalization.GetString("RunScriptPage.hardware.title"),
               "systemtools\\scheduled_check", new ShowScriptConfirmationPage(script, null, null));

            script = GetFirstScriptOnGroupKey("systemStressTestKey");
            AddImageRowsAsIAction(MeldanixLocalization.GetString("RunScriptPage.stresstest.text"), MeldanixLocalization.GetString("RunScriptPage.stresstest.title"),
                "systemtools\\stress_test", new ShowScriptConfirmationPage(script, null, null));

            script = GetFirstScriptOnGroupKey("fullTestKey");
            AddImageRowsAsIAction(MeldanixLocalization.GetString("RunScriptPage.systemtest.text"), MeldanixLocalization.GetString("RunScriptPage.systemtest.title"),
                "systemtools\\full_test", new ShowScriptConfirmationPage(script, null, null));
        }

        private void AddImageRowsAsUserControl(string descript, string link, string image, object tag)
		{
		    var rowControl = new RowNavigationControl();
            rowControl.Description = descript;
            rowControl.LeftImage = image;
            rowControl.LinkText = link;
            rowControl.SetTag(tag);
            rowControl.LinkAction += Link_Click_UC;
            rowControl.Margin=new System.Windows.Forms.Padding(0,20,0, 20);
            itemTable.Controls.Add(rowControl);
		}

        private void AddImageRowsAsIAction(string descript, string link, string image, object tag)
        {
            var rowControl = new RowNavigationControl();
            rowControl.Description = descript;
            rowControl.LeftImage = image;
            rowControl.LinkText = link;
            rowControl.SetTag(tag);
            rowControl.LinkAction += Link_Click_IAction;
            rowControl.Margin = new System.Windows.Forms.Padding(0, 20, 0, 20);
            itemTable.Controls.Add(rowControl);
        }

        private void Link_Click_UC(object sender, EventArgs e)
        {
            var link = (Control)sender;
            if (link != null)
            {
                var nextPage = (UserControl)link.Tag;
                if (nextPage != null)
                {
                    meldanix.controllers.MainController.Instance.SetPage(nextPage);
                }
                    
            }
        }

        private void Link_Click_IAction(object sender, EventArgs e)
        {
            var link = (Control)sender;
            if (link != null)
            {
                var nextPage = (IAction)link.Tag;
                if (nextPage != null)
                {
                    meldanix.controllers.MainController.Instance.ActionManager.Execute(nextPage);
                }

            }
        }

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
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.biPanel = new meldanix.views.custom.controls.DoubleBufferedPanel();
            this.itemTable = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.biPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(242, 100);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Diagnostic Page";
            // 
            // biPanel
            // 
            this.biPanel.Controls.Add(this.itemTable);
            this.biPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.biPanel.Location = new System.Drawing.Point(0, 0);
            this.biPanel.Name = "biPanel";
            this.biPanel.Size = new System.Drawing.Size(675, 338);
            this.biPanel.TabIndex = 0;
            // 
            // itemTable
            // 
            this.itemTable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.itemTable.AutoSize = true;
            this.itemTable.ColumnCount = 1;
            this.itemTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.itemTable.Location = new System.Drawing.Point(0, 0);
            this.itemTable.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.itemTable.Name = "itemTable";
            this.itemTable.RowCount = 1;
            this.itemTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.itemTable.Size = new System.Drawing.Size(675, 40);
            this.itemTable.TabIndex = 0;
            // 
            // SystemToolsDiagnosticPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.biPanel);
            this.Name = "SystemToolsDiagnosticPage";
            this.Size = new System.Drawing.Size(675, 338);
            this.biPanel.ResumeLayout(false);
            this.biPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private DoubleBufferedPanel biPanel;
        private DoubleBufferedTableLayoutPanel itemTable;
    }
}
