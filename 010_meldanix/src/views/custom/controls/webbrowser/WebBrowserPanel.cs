using System;
using System.Windows.Forms;

using meldanix.interfaces;

namespace meldanix.views.custom.controls.webbrowser
{
    /// <summary>
    /// This control works around the evil behavior of the embedded WebBrowser control,
    /// which always adds a scrollbar!
    /// </summary>
	public class WebBrowserPanel: DoubleBufferedPanel
	{
		IWebBrowser wb;

		/// <summary>
		/// Resizes the WB to fit its contents after the panel has been resized
		/// </summary>
		System.Windows.Forms.Timer resizeTimer;

        /// <summary>
        /// Track whether Document Completed has been called for the document text
        /// </summary>
		private bool documentTextSet;

		public WebBrowserPanel()
		{
			wb = WebBrowserAdapaterFactory.CreateInstance();
			wb.Dock = System.Windows.Forms.DockStyle.Top;
			// Vertical overflow is scrolled by the surrounding container instead.
			wb.ScrollBarsEnabled = false;
			wb.Size = Size;

			resizeTimer = new Timer();
			resizeTimer.Interval = 400;
			resizeTimer.Tick += new EventHandler(t_Tick);
		}

        static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(WebBrowserPanel));


		protected override void OnResize(EventArgs eventargs)
		{
			if(documentTextSet)
			{
                // After the first load, a resize hides and detaches the browser, and the timer
                // puts it back 400 ms later, so it is not redrawn at every intermediate size.
                wb.Visible = false;
                Controls.Remove(wb.GetControl());
				resizeTimer.Start();
			}
			wbResize();
			base.OnResize(eventargs);
		}

		public bool IsWebBrowserContextMenuEnabled
		{ 
			get
			{
				return wb.IsWebBrowserContextMenuEnabled;
			}
			set
			{
				wb.IsWebBrowserContextMenuEnabled = value;
			}

		}

		public bool AllowNavigation
		{
			get{
				return wb.AllowNavigation;
			}
			set
			{
				wb.AllowNavigation = value;
			}
		}

		public object ObjectForScripting
		{
			get
			{
				return wb.ObjectForScripting;
			}
			set
			{
				wb.ObjectForScripting = value;
			}
		}

		public string DocumentText
		{
			get
			{
				return wb.DocumentText;
			}
			set
			{
				wb.DocumentText = value;
				wb.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(wb_DocumentCompleted);
			}
		}

		private void wb_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			// The browser is attached only once its text has loaded, so it is not shown before it
			// can be measured.
			Controls.Add(wb.GetControl());
			wbResize();
            wb.Visible = true;
			documentTextSet = true;
		}

		private void t_Tick(object sender, EventArgs e)
		{
			Timer t = (Timer)sender;
			// Stop first so each started timer re-fits the content only once.
			t.Stop();
			Controls.Add(wb.GetControl());
            wb.Visible = true;
			wbResize();

			// If we are here we got window resize event after the initial Text were set.
			documentTextSet = true;
		}

		/// <summary>
		/// Make the WB the size of its contents to get rid of any horizontal scrollbars.
		/// The taskPanelContainer takes care of the vert.
		/// </summary>
		private void wbResize()
		{
		    int height = 0;
		    try {
                height += wb.Document.BodyScrollRectangle.Size.Height;
		    }
            catch (Exception e) { LOG.Info("Swallowed exception: " + e); }
			// Panel and browser both take the body's scroll height and keep the panel's width, so
			// the browser has no overflow to scroll. If the document can't be read, the height
			// falls to 0.
			wb.Size = Size = new System.Drawing.Size(Size.Width, height);
		}
        
	}
}
