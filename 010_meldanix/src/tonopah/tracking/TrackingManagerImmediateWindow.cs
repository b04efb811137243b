/*
 * Provides a debug window for a TrackingManager, passed to the constructor, with a read-only log
 * box and five buttons. Each button calls one of the manager's ImmediateWindowUseOnly_ methods and
 * shows any exception in a message box. Other code can call AddRecord from any thread to append
 * text to the log. Calls from other threads are routed to the UI thread through a private event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace meldanix.tonopah.tracking
{
    public class TrackingManagerImmediateWindow : Form
    {
        private readonly TrackingManager _tm;

        private IContainer components;
        public TextBox TextLog;
        private Button btnForcePush;
        private Button btnTryPush;
        private Button btnStateInfo;
        private Button btnExtractPayloads;
        private Button btnFreezePush;

        public TrackingManagerImmediateWindow(TrackingManager tm)
	    {
            _tm = tm;

		    InitializeComponent();
            // Subscribing OnAddRecord gives AddRecord a delegate it can pass to Invoke when it is
            // called from a non-UI thread.
            AddRecordEvent += OnAddRecord;
	    }


        static void HandleException(Exception ex)
        {
            try
            {
                // The empty catch keeps a failure while showing the message from escaping the
                // click handler.
                MessageBox.Show(ex.Message);
            }
            catch { }
        }


        internal void AddRecord(string xml)
        {
            try
            {
                // just to make sure ...
                if (InvokeRequired)
                {
                    // Control.Invoke blocks the calling thread until OnAddRecord has run on the UI
                    // thread.
                    Invoke(AddRecordEvent, xml);
                }
                else
                {
                    OnAddRecord(xml);
                }
            }
            catch { }
        }

        private delegate void AddRecordEventHandler(string xml);
		private event AddRecordEventHandler AddRecordEvent;
        private void OnAddRecord(string xml)
        {
            try
            {
                // A record that arrives after the window has closed is dropped instead of touching
                // a disposed TextBox.
                if(IsDisposed) return;

                TextLog.AppendText(xml + "\n");
            }
            catch { }
        }
	
		private void btnExtractPayloads_Click(object sender, EventArgs e)
		{
            try
            {
                FolderBrowserDialog fb = new FolderBrowserDialog();
                fb.SelectedPath = Environment.CurrentDirectory;
                
                // Cancelling the folder dialog returns before anything is extracted.
                if(fb.ShowDialog(this) != DialogResult.OK) return;

                int count = _tm.ImmediateWindowUseOnly_ExtractAllPayloadsToFolder(fb.SelectedPath);

                MessageBox.Show(this, "Extracted " + count + " payloads to " + fb.SelectedPath);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
		}

        private void btnStateInfo_Click(object sender, EventArgs e)
        {
            try
            {
                MessageBox.Show(this, _tm.ImmediateWindowUseOnly_GetStatus(), "UploadManager State");
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private void btnTryPush_Click(object sender, EventArgs e)
        {
            try
            {
                // Passing false makes this a normal push, while the "Try Force Push" button passes
                // true.
                _tm.ImmediateWindowUseOnly_Push(false);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private void btnForcePush_Click(object sender, EventArgs e)
        {
            try
            {
                _tm.ImmediateWindowUseOnly_Push(true);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private void btnFreezePush_Click(object sender, EventArgs e)
        {
            try
            {
                _tm.ImmediateWindowUseOnly_FreezePush();
                // The caption flips only after the call returns, so a call that throws leaves the
                // caption unchanged.
                btnFreezePush.Text = btnFreezePush.Text == "Freeze Push" ? "Unfreeze Push" : "Freeze Push";
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.TextLog = new TextBox();
            this.btnForcePush = new Button();
            this.btnTryPush = new Button();
            this.btnStateInfo = new Button();
            this.btnExtractPayloads = new Button();
            this.btnFreezePush = new Button();
            this.SuspendLayout();
            // 
            // TextLog
            // 
            this.TextLog.Dock = DockStyle.Bottom;
            this.TextLog.Location = new Point(0, 47);
            this.TextLog.Multiline = true;
            this.TextLog.Name = "TextLog";
            this.TextLog.ReadOnly = true;
            this.TextLog.ScrollBars = ScrollBars.Both;
            this.TextLog.Size = new Size(809, 522);
            this.TextLog.TabIndex = 0;
            // 
            // btnForcePush
            // 
            this.btnForcePush.Location = new Point(12, 12);
            this.btnForcePush.Name = "btnForcePush";
            this.btnForcePush.Size = new Size(122, 23);
            this.btnForcePush.TabIndex = 1;
            this.btnForcePush.Text = "Try Force Push";
            this.btnForcePush.UseVisualStyleBackColor = true;
            this.btnForcePush.Click += this.btnForcePush_Click;
            // 
            // btnTryPush
            // 
            this.btnTryPush.Location = new Point(140, 12);
            this.btnTryPush.Name = "btnTryPush";
            this.btnTryPush.Size = new Size(87, 23);
            this.btnTryPush.TabIndex = 2;
            this.btnTryPush.Text = "Try Push";
            this.btnTryPush.UseVisualStyleBackColor = true;
            this.btnTryPush.Click += this.btnTryPush_Click;
            // 
            // btnStateInfo
            // 
            this.btnStateInfo.Location = new Point(233, 12);
            this.btnStateInfo.Name = "btnStateInfo";
            this.btnStateInfo.Size = new Size(87, 23);
            this.btnStateInfo.TabIndex = 3;
            this.btnStateInfo.Text = "DB State Info";
            this.btnStateInfo.UseVisualStyleBackColor = true;
            this.btnStateInfo.Click += this.btnStateInfo_Click;
            // 
            // btnExtractPayloads
            // 
            this.btnExtractPayloads.Location = new Point(326, 12);
            this.btnExtractPayloads.Name = "btnExtractPayloads";
            this.btnExtractPayloads.Size = new Size(122, 23);
            this.btnExtractPayloads.TabIndex = 4;
            this.btnExtractPayloads.Text = "Extract Payloads";
            this.btnExtractPayloads.UseVisualStyleBackColor = true;
            this.btnExtractPayloads.Click += this.btnExtractPayloads_Click;
            // 
            // btnFreezePush
            // 
            this.btnFreezePush.Location = new Point(454, 12);
            this.btnFreezePush.Name = "btnFreezePush";
            this.btnFreezePush.Size = new Size(122, 23);
            this.btnFreezePush.TabIndex = 5;
            this.btnFreezePush.Text = "Freeze Push";
            this.btnFreezePush.UseVisualStyleBackColor = true;
            this.btnFreezePush.Click += this.btnFreezePush_Click;
            // 
            // TrackingManagerImmediateWindow
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(809, 569);
            this.Controls.Add(this.btnFreezePush);
            this.Controls.Add(this.btnExtractPayloads);
            this.Controls.Add(this.btnStateInfo);
            this.Controls.Add(this.btnTryPush);
            this.Controls.Add(this.btnForcePush);
            this.Controls.Add(this.TextLog);
            this.Name = "TrackingManagerImmediateWindow";
            this.Text = "Tracking Manager Immediate Window";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
