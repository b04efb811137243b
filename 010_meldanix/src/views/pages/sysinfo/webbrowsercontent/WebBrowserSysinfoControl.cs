/*
 * Shows system information as HTML in an embedded WebBrowser. The HTML comes from a templated page
 * handler. Reading SysinfoPageHandler builds a new handler, chooses its template from the
 * MAIN_PAGE_STYLE setting and moves the OnIterationDone subscription to it. Each iteration then
 * rewrites the browser's document and scripting object. The browser is added to the control only
 * after its first document finishes loading.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using meldanix.models.properties;
using meldanix.models.sysinfo.page;
using meldanix.views.custom.utilities;
using meldanix.helpers.Utilities;

namespace meldanix.views.pages.sysinfo.webbrowsercontent
{
    public partial class WebBrowserSysinfoControl : UserControl
    {
        /// <summary>
        /// Created lazily on first use of LOG.
        /// </summary>
        private static ILog __log = null;
        private static ILog LOG
        {
            get
            {
                if (__log == null)
                    __log = LogManager.GetLogger(typeof(WebBrowserSysinfoControl));
                return __log;
            }
        }

        /// <summary>
        /// Stays null until SysinfoPageHandler is first read; GetHTML and OnIterationDone use it.
        /// </summary>
        private TemplatedHTMLViewSysinfoPageHandler templatedSysinfoPageHandler;

        public string GetHTML(bool ForUI)
        {
            return templatedSysinfoPageHandler.GetHTML(ForUI);
        }

        public WebBrowserSysinfoControl()
        {
            InitializeComponent();
            // The browser serves only as a display: navigation, drag-drop, the context menu and
            // shortcuts are switched off.
            webBrowser1.AllowNavigation = false;
            webBrowser1.AllowWebBrowserDrop = false;
            webBrowser1.Dock = DockStyle.Fill;
            webBrowser1.IsWebBrowserContextMenuEnabled = false;
            webBrowser1.Location = new Point(0, 0);
            webBrowser1.MinimumSize = new Size(20, 20);
            webBrowser1.Name = "webBrowser1";
            webBrowser1.Size = new Size(478, 444);
            webBrowser1.TabIndex = 0;
            webBrowser1.WebBrowserShortcutsEnabled = false;
            webBrowser1.GotFocus += new EventHandler(SetWebBroswerFocus);
            webBrowser1.ScriptErrorsSuppressed = true;
            // Neither this constructor nor InitializeComponent puts the browser in Controls; the
            // DocumentCompleted handler does that.
            webBrowser1.DocumentCompleted +=new WebBrowserDocumentCompletedEventHandler(webBrowser1_DocumentCompleted);
        }

        /// <summary>
        /// Each completed document starts a new 200 ms timer; its tick adds the browser to Controls
        /// after that delay.
        /// </summary>
        void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // The timer lets the table widths update correctly
            Timer t = new Timer();
            t.Interval= 200;
            t.Tick += (a, b) =>
            {
                // Stopping inside the tick makes the timer fire just once.
                t.Stop();
                this.Controls.Add(webBrowser1);   
            };
            t.Start();
        }
        
        /// <summary>
        /// Sends focus to the first BODY element so keyboard input reaches the page content.
        /// </summary>
        public void SetWebBroswerFocus(object source, EventArgs e)
        {
            webBrowser1.Document.GetElementsByTagName("BODY")[0].Focus();
        }

        /// <summary>
        /// Runs on the handler's OnIterationDone event. An existing document is reopened in place
        /// and rewritten; otherwise DocumentText loads the first one. ObjectForScripting is set
        /// after GetHTML so it matches the render that produced this HTML.
        /// </summary>
        public void OnIterationDone(object source, EventArgs args)
        {
            if (webBrowser1.Document != null)
            {
                webBrowser1.Document.OpenNew(true);
                webBrowser1.Document.Write(templatedSysinfoPageHandler.GetHTML(true));
                webBrowser1.ObjectForScripting = templatedSysinfoPageHandler.GetTemplate.GetScriptingListenerFromLastRender();
            }
            else
            {
                webBrowser1.DocumentText = templatedSysinfoPageHandler.GetHTML(true);
                webBrowser1.ObjectForScripting = templatedSysinfoPageHandler.GetTemplate.GetScriptingListenerFromLastRender();
            }
        }

        /// <summary>
        /// Each read replaces the handler. The old handler is unsubscribed first, so it no longer
        /// triggers document rewrites.
        /// </summary>
        public ISysinfoPageHandler SysinfoPageHandler
        {
            get
            {
                if (templatedSysinfoPageHandler != null)
                {
                    templatedSysinfoPageHandler.OnIterationDone -= new TemplatedHTMLViewSysinfoPageHandler.IterationDoneHandler(this.OnIterationDone);
                }

                // The lttlite style gets its own template path; every other style uses the
                // handler's default template.
                if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.lttlite)
                {
                    templatedSysinfoPageHandler = new TemplatedHTMLViewSysinfoPageHandler("Resources"+@"\"+"templates"+@"\"+"sysinfopage_evritra_lttlite.html");
                }
                else 
                {
                    templatedSysinfoPageHandler = new TemplatedHTMLViewSysinfoPageHandler();
                }

                templatedSysinfoPageHandler.OnIterationDone += new TemplatedHTMLViewSysinfoPageHandler.IterationDoneHandler(this.OnIterationDone);

                return templatedSysinfoPageHandler;
            }
        }

        /// <summary>
        /// Calls the page script toggleAllExpanders with the flag, so a document must be loaded.
        /// </summary>
        public void toggleExpanders(bool expanded)
        {
            webBrowser1.Document.InvokeScript("toggleAllExpanders", new Object[] { expanded });
        }

        /// <summary>
        /// The print dialog runs inside the WebPagePrintingUtility scope, which is disposed once
        /// the dialog returns.
        /// </summary>
        internal void Print()
        {
            using (new WebPagePrintingUtility())
            {
                webBrowser1.ShowPrintDialog();
            }
        }

    }
}
