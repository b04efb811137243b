using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.helpers.externalinterfaces;
using meldanix.models.properties;
using meldanix.models.sysinfo.page;
using meldanix.views.custom.formatters;
using meldanix.views.pages.sysinfo;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace meldanix.views.windows.errorreportform
{
    /// <summary>
    /// Shows an HTML report: system information followed by the last script result, inserted into a
    /// template.
    /// </summary>
    public class ErrorReportForm : Form
    {
        public ErrorReportForm()
        {
            // A relative path, so it resolves against the process's current directory. A missing
            // file throws out of the constructor.
            this.InitializeComponent();

            // Retrieve the base html.
            string template = File.ReadAllText(@"Resources\templates\ERFTest.html");

            StringSysinfoPageHandler sysinfoPageHandler = new StringSysinfoPageHandler();

            // Retrieve the sysinfo.
            SysinfoPageIterator sysinfoPageIterator = new SysinfoPageIterator(sysinfoPageHandler, "sysinfo");
            // Iterate must run before the handler's Text is read below.
            sysinfoPageIterator.Iterate();

            // Retrieve the testlog.
            string testlog = sysinfoPageHandler.Text;

            // Add the last test that was ran.
            asapi.Script script = GetLastScriptRan();
            // With no script result in the page history, the report holds system information only.
            if (script != null)
            {
                testlog += new ScriptResultText(script).ToString();
            }

            // Replace the placeholders with data.
            template = template.Replace("TestlogHere", testlog);

            // Output the html.
            webBrowser1.DocumentText = template;

            // Imposta la stessa icona dell'applicazione
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(System.Windows.Forms.Application.ExecutablePath);

            this.RightToLeft = (meldanix.models.properties.MeldanixLocalization.IsRTLLanguage ? RightToLeft.Yes : this.RightToLeft);
            this.RightToLeftLayout = meldanix.models.properties.MeldanixLocalization.IsRTLLanguage;
        }

        /// <summary>
        /// Get the last script that was ran.
        /// </summary>
        private asapi.Script GetLastScriptRan()
        {
            // Retrieve the action list.
            List<IAction> actions = MainController.Instance.ActionManager.PageHistory.List;

            // Go through the list backwards.
            for (int a = actions.Count - 1; a >= 0; a--)
            {
                // Find the first script.
                if (actions[a] is ShowScriptResultsPage)
                {
                    // The list is walked from the end, so the most recent script results page is
                    // the one returned.
                    ShowScriptResultsPage showScriptResultsPageAction = (ShowScriptResultsPage)actions[a];

                    // Return the first time we find it.
                    return showScriptResultsPageAction.Script;
                }
            }

            // Reached when the page history holds no ShowScriptResultsPage, including when it is
            // empty.
            return null;
        }

        IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private WebBrowser webBrowser1;

        private void InitializeComponent()
        {
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScrollBarsEnabled = false;
            this.webBrowser1.Size = new System.Drawing.Size(634, 476);
            this.webBrowser1.TabIndex = 0;
            // 
            // ErrorReportForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(634, 476);
            this.Controls.Add(this.webBrowser1);
            this.Name = "ErrorReportForm";
            this.ShowIcon = false;
            this.Text = "Error Report Form";
            this.ResumeLayout(false);
        }
    }
}
