/*
 * Shows a web page in a browser that fills the control. A null or empty URL leaves the browser
 * blank instead of navigating.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using meldanix.views.custom.controls;

namespace meldanix.views.pages.web
{
    public class WebSupportPage : UserControl
    {
        #region Constructor

        public WebSupportPage(string url)
        {
            InitializeComponent();

            if (DisplayError(url))
            {
                return;
            }

            webBrowser1.Navigate(url);
        }

        /// <summary>
        /// Returns true only for null or empty. A whitespace-only URL is still passed to Navigate.
        /// </summary>
        private bool DisplayError(string url)
        {
            if (String.IsNullOrEmpty(url))
            {
                return true;
            }
            return false;
        }

        #endregion Constructor
        #region Components

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(682, 582);
            this.webBrowser1.TabIndex = 0;
            // 
            // WebSupportPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.webBrowser1);
            this.Name = "WebSupportPage";
            this.Size = new System.Drawing.Size(682, 582);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.WebBrowser webBrowser1;

        #endregion Components
    }
}
