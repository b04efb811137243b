/*
 * Shows one external tool from a ToolNode as an icon above a link caption, and starts the tool
 * when either of them is clicked. The constructor copies the node's name, command, arguments and
 * icon key, and then fills the controls. It then expands directory placeholders in the command and
 * arguments. Both click handlers pass the expanded command and arguments to the main controller's
 * action manager as a RunExternalToolAction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using asapi;
using log4net;

using meldanix.controllers;
using meldanix.controllers.actions;
using meldanix.controllers.actions.utility;
using meldanix.models;
using meldanix.models.properties;



using WiseDevice = asapi.Device;

namespace meldanix.views.pages.device
{
    public class ExternalToolControl : UserControl
    {
        /// <summary>
        /// Created on first use and then shared by every instance.
        /// </summary>
        private static ILog LOG
        {
            get
            {
                if (__log == null) __log = LogManager.GetLogger(typeof(ExternalToolControl));
                return __log;
            }
        }
        private static ILog __log;

        /// <summary>
        /// Copied from the node once in the constructor. The command and arguments are then
        /// rewritten by applyExecutablePathFixes.
        /// </summary>
        private string toolNameString;
        private string toolExecCommandString;
        private string toolExecArgumentsString;
        private string toolIconString;

        private System.ComponentModel.IContainer components;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel tableLayoutPanel1;
        private meldanix.views.custom.controls.DynamicPictureBox toolIcon;
        private meldanix.views.custom.controls.SmartLinkLabel toolLink;

        /// <summary>
        /// The node's command and arguments must not be null, because Replace is called on both.
        /// </summary>
        public ExternalToolControl(asapi.ToolNode nodeElement)
        {
            InitializeComponent();

            this.toolNameString = nodeElement.name();
            this.toolExecCommandString = nodeElement.execCommand();
            this.toolExecArgumentsString = nodeElement.execArguments();
            this.toolIconString = nodeElement.icon();
            this.InitControl();
            // Must run before any click, because the handlers launch whatever these fields hold.
            applyExecutablePathFixes();
        }

        private void InitControl()
        {
            toolLink.Text = toolNameString;
            toolLink.AutoEllipsis = true;
            toolLink.AutoSizeVertical = true;
            // Looks up the node's icon key through the image manager at 32-pixel size.
            toolIcon.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage32(toolIconString);
        }

        /// <summary>
        /// Launches the tool through the action manager instead of starting a process here.
        /// </summary>
        private void toolIcon_Click(object sender, EventArgs e)
        {
            MainController.Instance.ActionManager.Execute(
                new RunExternalToolAction(
                    toolExecCommandString,
                    toolExecArgumentsString
                    )
                );
        }

        /// <summary>
        /// Replaces each {windir} and {sysdir} placeholder with the Windows directory or the system
        /// directory. For example, "{windir}\notepad.exe" becomes the Windows directory followed by
        /// "\notepad.exe". Text without placeholders is unchanged.
        /// </summary>
        private void applyExecutablePathFixes()
        {
            toolExecCommandString = toolExecCommandString.Replace("{windir}", WindowsSystem.getWindowsDirectory());
            toolExecCommandString = toolExecCommandString.Replace("{sysdir}", WindowsSystem.getWindowsSystemDirectory());

            toolExecArgumentsString = toolExecArgumentsString.Replace("{windir}", WindowsSystem.getWindowsDirectory());
            toolExecArgumentsString = toolExecArgumentsString.Replace("{sysdir}", WindowsSystem.getWindowsSystemDirectory());
        }

        /// <summary>
        /// Does the same as the icon click, so the caption and the icon launch the same tool.
        /// </summary>
        private void toolLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MainController.Instance.ActionManager.Execute(
                new RunExternalToolAction(
                    toolExecCommandString,
                    toolExecArgumentsString
                    )
                );
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The icon sits in the top row and the link in the bottom row, and each row takes half the
        /// height.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.toolIcon = new meldanix.views.custom.controls.DynamicPictureBox();
            this.toolLink = new meldanix.views.custom.controls.SmartLinkLabel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.toolIcon, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.toolLink, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(90, 76);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // toolIcon
            // 
            this.toolIcon.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.toolIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.toolIcon.Location = new System.Drawing.Point(29, 3);
            this.toolIcon.MaximumSize = new System.Drawing.Size(48, 48);
            this.toolIcon.Name = "toolIcon";
            this.toolIcon.Size = new System.Drawing.Size(32, 32);
            this.toolIcon.TabIndex = 0;
            this.toolIcon.TabStop = false;
            this.toolIcon.PercentageInitial = 100D;
            this.toolIcon.Click += new System.EventHandler(this.toolIcon_Click);
            // 
            // toolLink
            // 
            this.toolLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.toolLink.AutoSizeVertical = true;
            this.toolLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.toolLink.Location = new System.Drawing.Point(3, 38);
            this.toolLink.Name = "toolLink";
            this.toolLink.Size = new System.Drawing.Size(84, 17);
            this.toolLink.TabIndex = 1;
            this.toolLink.TabStop = true;
            this.toolLink.Text = "linkLabel1";
            this.toolLink.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolLink.TitleStyle = false;
            this.toolLink.ToolTipText = "";
            this.toolLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.toolLink_LinkClicked);
            // 
            // ExternalToolControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ExternalToolControl";
            this.Size = new System.Drawing.Size(90, 76);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
