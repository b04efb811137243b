using meldanix.views.custom.controls;
namespace meldanix.views.windows.dialogs
{
    partial class CollectCustomerDataForRMARequest
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.rmaPanel = new meldanix.views.custom.controls.DoubleBufferedPanel(this.components);
            this.rmaBrowser = meldanix.views.custom.controls.WebBrowserAdapaterFactory.CreateInstance();
            this.rmaPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // rmaPanel
            // 
            this.rmaPanel.Controls.Add(this.rmaBrowser.GetControl());
            this.rmaPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rmaPanel.Location = new System.Drawing.Point(0, 0);
            this.rmaPanel.Name = "rmaPanel";
            this.rmaPanel.Size = new System.Drawing.Size(793, 566);
            this.rmaPanel.TabIndex = 13;
            this.rmaPanel.ThisThumbScroll = true;
            // 
            // rmaBrowser
            // 
            this.rmaBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rmaBrowser.IsWebBrowserContextMenuEnabled = false;
            this.rmaBrowser.Location = new System.Drawing.Point(0, 0);
            this.rmaBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.rmaBrowser.Name = "rmaBrowser";
            this.rmaBrowser.ScrollBarsEnabled = false;
            this.rmaBrowser.Size = new System.Drawing.Size(793, 566);
            this.rmaBrowser.TabIndex = 12;
            this.rmaBrowser.WebBrowserShortcutsEnabled = false;
            // 
            // CollectCustomerDataForRMARequest
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(793, 566);
            this.Controls.Add(this.rmaPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CollectCustomerDataForRMARequest";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.rmaPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private IWebBrowser rmaBrowser;
        private DoubleBufferedPanel rmaPanel;
    }
}
