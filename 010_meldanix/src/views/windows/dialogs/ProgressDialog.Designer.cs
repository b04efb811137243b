using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using meldanix.interfaces;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using meldanix.views.custom.utilities.DialogStyle;

#pragma warning disable CS0436 // Type conflicts with imported type
namespace meldanix.views.windows.dialogs
{
    public class ProgressDialog : Form, IProgressDialog
    {
        #region Fields

        /// <summary>
        /// Logger
        /// </summary>
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ProgressDialog));

        #endregion

        /// <summary>
        /// Flag indicating that the progress dialog has been hidden by the user in order to put it in the system tray.
        /// </summary>
        private bool hidden;

        /// <summary>
        /// Windows Form Designer generated code.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// The real progress bar.
        /// </summary>
        private SmartProgressBar progressBar1;
        
        /// <summary>
        /// The label.
        /// </summary>
        private SmartLabel waitlabel;

        /// <summary>
        /// The tableLayoutPanel
        /// </summary>
        private DoubleBufferedTableLayoutPanel bodyLayoutPanel;

        /// <summary>
        /// The image at the top of the dialog.
        /// 
        /// <remarks>
        /// If this dialog is used in the options panel, the splash must be hidden.
        /// </remarks>
        /// </summary>
        private PictureBox splashImage;

        /// <summary>
        /// Initializes a new instance of the ProgressDialog class.
        /// </summary>
        public ProgressDialog(bool showSplashImage)
        {
            InitializeComponent();

            Font = SmartFont.DefaultFont;

            if (showSplashImage && AppSetting.IMAGES_SPLASH.StringValue != null)
            {
                splashImage.Image = AppSetting.IMAGES_SPLASH.ImageValue;
                this.bodyLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            }
            else
            {
                splashImage.Visible = false;
                this.bodyLayoutPanel.Height = waitlabel.Height + progressBar1.Height;
            }

            DialogStyleUtility.SetDialogStyleRec(this, true);

            Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            //Language RTL settings
            this.RightToLeft = MeldanixLocalization.IsRTLLanguage ? RightToLeft.Yes : this.RightToLeft;
            this.RightToLeftLayout = MeldanixLocalization.IsRTLLanguage;
        }

        public ProgressDialog() : this(false)
        {

        }

        /// <summary>
        /// Gets or sets the caption of the dialog, which is what appears on the title bar of the
        /// dialog window on the desktop.
        /// </summary>
        /// <value>The caption of the dialog.</value>
        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// Gets or sets the message shown in the dialog.
        /// </summary>
        /// <value>The message shown in the dialog.</value>
        public string Caption
        {
            get { return waitlabel.Text; }
            set 
            { 
                waitlabel.Text = value;
                Refresh();
            }
        }

        /// <summary>
        /// Gets or sets the hiding state of the window.
        /// </summary>
        /// <value><c>true</c> if the progress dialog is hidden from the user; <c>false</c> otherwise.</value>
        public bool Hidden
        {
            get { return hidden; }
            set
            {
                if (hidden != value)
                {
                    hidden = value;

                    if (hidden)
                    {
                        WindowState = FormWindowState.Minimized;
                        ShowInTaskbar = false;
                    }

                    else
                    {
                        WindowState = FormWindowState.Normal;
                        ShowInTaskbar = true;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        void IProgressDialog.ShowDialog()
        {
            ShowDialog();
        }

        /// <summary>
        /// Type-safe close Method
        /// </summary>
        public void CloseDialog()
        {
            Dispose();
        }

        private void ProgressDialog_Load(object sender, EventArgs e)
        {
            waitlabel.Anchor = progressBar1.Anchor = AnchorStyles.Top |
                                                    AnchorStyles.Left |
                                                    AnchorStyles.Right;

            Height = bodyLayoutPanel.Height + 51;
            Width = bodyLayoutPanel.Width + 30;

            StartPosition = FormStartPosition.Manual;

            Bounds = FormCenterSize.FitFormToScreen(Bounds, new Padding(10), Screen.PrimaryScreen.WorkingArea);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Processes WM_QUERYENDSESSION and WM_ENDSESSION.
        /// </summary>
        /// <param name="m">The Windows Message to process.</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            const long WM_QUERYENDSESSION = 0x0011L;
            const long WM_ENDSESSION = 0x0016L;

            if ((WM_QUERYENDSESSION == m.Msg) || (WM_ENDSESSION == m.Msg))
            {
                Environment.Exit(0);
            }

            try
            {
                base.WndProc(ref m);
            }
            catch (Exception ex)
            {
                LOG.Info("Swallowed exception: " + ex);
            }
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressDialog));
            this.bodyLayoutPanel = new DoubleBufferedTableLayoutPanel(this.components);
            this.waitlabel = new SmartLabel();
            this.progressBar1 = new SmartProgressBar();
            this.splashImage = new System.Windows.Forms.PictureBox();
            this.bodyLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splashImage)).BeginInit();
            this.SuspendLayout();
            // 
            // bodyLayoutPanel
            // 
            this.bodyLayoutPanel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.bodyLayoutPanel.AutoSize = true;
            this.bodyLayoutPanel.ColumnCount = 1;
            this.bodyLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.bodyLayoutPanel.Controls.Add(this.waitlabel, 0, 1);
            this.bodyLayoutPanel.Controls.Add(this.progressBar1, 0, 2);
            this.bodyLayoutPanel.Controls.Add(this.splashImage, 0, 0);
            this.bodyLayoutPanel.Location = new System.Drawing.Point(12, 12);
            this.bodyLayoutPanel.Name = "bodyLayoutPanel";
            this.bodyLayoutPanel.RowCount = 3;
            this.bodyLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.bodyLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.bodyLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.bodyLayoutPanel.Size = new System.Drawing.Size(570, 368);
            this.bodyLayoutPanel.TabIndex = 2;
            // 
            // waitlabel
            // 
            this.waitlabel.ApplyDialogStyle = true;
            this.waitlabel.AutoSizeVertical = true;
            this.waitlabel.Location = new System.Drawing.Point(3, 316);
            this.waitlabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 15);
            this.waitlabel.Name = "waitlabel";
            this.waitlabel.Size = new System.Drawing.Size(46, 17);
            this.waitlabel.TabIndex = 1;
            this.waitlabel.Text = "label1";
            this.waitlabel.ToolTipText = "";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(3, 351);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(10, 14);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 0;
            // 
            // splashImage
            // 
            this.splashImage.Anchor = AnchorStyles.Top;
            this.splashImage.Location = new System.Drawing.Point(135, 3);
            this.splashImage.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
            this.splashImage.Name = "splashImage";
            this.splashImage.Size = new System.Drawing.Size(300, 300);
            this.splashImage.SizeMode = PictureBoxSizeMode.AutoSize;
            this.splashImage.TabIndex = 2;
            this.splashImage.TabStop = false;
            // 
            // ProgressDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(594, 392);
            this.ControlBox = false;
            this.Controls.Add(this.bodyLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ProgressDialog";
            this.Load += new System.EventHandler(this.ProgressDialog_Load);
            this.bodyLayoutPanel.ResumeLayout(false);
            this.bodyLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splashImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
