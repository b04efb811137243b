/*
 * Hosts a supplied HtmlView inside a page whose table fills the whole control. The view is added
 * to the table only after the designer layout exists, and it lands in the first free cell.
 */
using meldanix.models.scriptlet.views;
using meldanix.views.custom.controls;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace meldanix.views.pages.viewablescriptlets
{
    public class ViewableScriptletPage : UserControl
    {
        #region Constructor
        public ViewableScriptletPage(HtmlView childControl)
        {
            InitializeComponent();
            // Controls.Add without a column or row puts the view in cell (0,0), the single 100%
            // column and row. This line would fail if placed before InitializeComponent, because
            // tlpDockToMe would still be null.
            this.tlpDockToMe.Controls.Add(childControl);
            

        }

        #endregion Constructor
        #region Public Data
        #endregion Public Data
        #region Public Property
        #endregion Public Property
        #region Public Methods

        #endregion Public Methods
        #region Private Methods
        #endregion Private Methods
        #region Private Events
        #endregion Private Events

        #region Components

        private IContainer components = null;

        /// <summary>
        /// Releases the container holding both double-buffered panels.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Summary:
        //    Required method for Designer support - do not modify
        //    the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.doubleBufferedPanel1 = new meldanix.views.custom.controls.DoubleBufferedPanel(this.components);
            this.tlpDockToMe = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.doubleBufferedPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // doubleBufferedPanel1
            // 
            this.doubleBufferedPanel1.Controls.Add(this.tlpDockToMe);
            this.doubleBufferedPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedPanel1.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedPanel1.Name = "doubleBufferedPanel1";
            this.doubleBufferedPanel1.Size = new System.Drawing.Size(753, 598);
            this.doubleBufferedPanel1.TabIndex = 0;
            // 
            // tlpDockToMe
            // 
            this.tlpDockToMe.ColumnCount = 1;
            this.tlpDockToMe.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDockToMe.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpDockToMe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpDockToMe.Location = new System.Drawing.Point(0, 0);
            this.tlpDockToMe.Name = "tlpDockToMe";
            this.tlpDockToMe.RowCount = 1;
            this.tlpDockToMe.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDockToMe.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpDockToMe.Size = new System.Drawing.Size(753, 598);
            this.tlpDockToMe.TabIndex = 0;
            // 
            // ViewableScriptletPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.doubleBufferedPanel1);
            this.Name = "ViewableScriptletPage";
            this.Size = new System.Drawing.Size(753, 598);
            this.doubleBufferedPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private DoubleBufferedPanel doubleBufferedPanel1;
        private DoubleBufferedTableLayoutPanel tlpDockToMe;


        #endregion Components
    }
}
