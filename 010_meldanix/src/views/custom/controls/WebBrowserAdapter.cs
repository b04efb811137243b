/*
 * Wraps one WinForms WebBrowser behind the IWebBrowser and IWebBrowserCore interfaces. The factory
 * returns a new adapter each time. Properties, events and methods pass straight through to the
 * wrapped control. The adapter adds its own behaviour in a few places: it wraps the document,
 * limits docking, renders a bitmap and creates the handle on request.
 */
using System;
using log4net;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace meldanix.views.custom.controls {
public class WebBrowserAdapaterFactory
{
    static public IWebBrowser CreateInstance()
    {
        return new WebBrowserAdapter();
    }
}

/// <summary>
/// The adapter owns the browser it creates and disposes it in Dispose. GetControl exposes the
/// browser so it can be placed in a form.
/// </summary>
public class WebBrowserAdapter : IWebBrowser, IWebBrowserCore, IDisposable
{
	#region Adaptation of WebBrowser properties.
	public bool AllowNavigation
	{
		get
		{
			return browser.AllowNavigation;
		}
		set
		{
			browser.AllowNavigation = value;
		}
	}

	public bool AllowWebBrowserDrop
	{
		get
		{
			return browser.AllowWebBrowserDrop;
		}
		set
		{
			browser.AllowWebBrowserDrop = value;
		}
	}

	public bool IsWebBrowserContextMenuEnabled
	{
		get
		{
			return browser.IsWebBrowserContextMenuEnabled;
		}
		set
		{
			browser.IsWebBrowserContextMenuEnabled = value;
		}
	}
	public bool ScrollBarsEnabled
	{
		get
		{
			return browser.ScrollBarsEnabled;
		}
		set
		{
			browser.ScrollBarsEnabled = value;
		}
	}
	public bool WebBrowserShortcutsEnabled
	{
		get
		{
			return browser.WebBrowserShortcutsEnabled;
		}
		set
		{
			browser.WebBrowserShortcutsEnabled = value;
		}
	}
	public bool ScriptErrorsSuppressed
	{
		get
		{
			return browser.ScriptErrorsSuppressed;
		}
		set
		{
			browser.ScriptErrorsSuppressed = value;
		}
	}

	public bool IsDisposed
	{
		get
		{
			return browser.IsDisposed;
		}
	}

	public int TabIndex
	{
		get
		{
			return browser.TabIndex;
		}
		set
		{
			browser.TabIndex = value;
		}
	}
	public bool TabStop
	{
		get
		{
			return browser.TabStop;
		}
		set
		{
			browser.TabStop = value;
		}
	}
	public string Name
	{
		get
		{
			return browser.Name;
		}
		set
		{
			browser.Name = value;
		}
	}
	public bool Visible
	{
		get
		{
			return browser.Visible;
		}
		set
		{
			browser.Visible = value;
		}
	}
	public bool Focused
	{
		get
		{
			return browser.Focused;
		}
	}
	public bool CanFocus
	{
		get
		{
			return browser.CanFocus;
		}
	}
	public DockStyle Dock
	{
		get
		{
			return browser.Dock;
		}
		set
		{
			// Setting any dock style other than Fill or Top throws. The browser keeps its previous
			// docking in that case.
			if (value != DockStyle.Fill && value != DockStyle.Top)
			{
				throw new Exception("Only DockStyle Fill and Top are supported");
			}
			browser.Dock = value;
		}
	}

	public virtual AnchorStyles Anchor
	{
		get
		{
			return browser.Anchor;
		}
		set
		{
			browser.Anchor = value;
		}
	}

	public virtual bool AutoSize
	{
		get
		{
			return browser.AutoSize;
		}
		set
		{
			browser.AutoSize = value;
		}
	}

	public Point Location
	{
		get
		{
			return browser.Location;
		}
		set
		{
			browser.Location = value;
		}
	}
	public Size Size
	{
		get
		{
			return browser.Size;
		}
		set
		{
			browser.Size = value;
		}
	}
	public Size MinimumSize
	{
		get
		{
			return browser.MinimumSize;
		}
		set
		{
			browser.MinimumSize = value;
		}
	}
	public Size ClientSize
	{
		get
		{
			return browser.ClientSize;
		}
		set
		{
			browser.ClientSize = value;
		}
	}
	public Padding Margin
	{
		get
		{
			return browser.Margin;
		}
		set
		{
			browser.Margin = value;
		}
	}
	public string DocumentText
	{
		get
		{
			return browser.DocumentText;
		}
		set
		{
			browser.DocumentText = value;
		}
	}
	public IHtmlDocument Document
	{
		get
		{
			// Each read creates a new HtmlDocumentAdapter around the current document. The result
			// is null when no document is loaded.
			if (browser.Document != null)
				return new HtmlDocumentAdapter(browser.Document);
			else
				return null;
		}
	}
	public object ObjectForScripting
	{
		get
		{
			return browser.ObjectForScripting;
		}
		set
		{
			browser.ObjectForScripting = value;
		}
	}
	public object Tag
	{
		get
		{
			return browser.Tag;
		}
		set
		{
			browser.Tag = value;
		}
	}
	#endregion

	#region Adaptation of WebBrowser events.
	public event PreviewKeyDownEventHandler PreviewKeyDown
	{
		add
		{
			// Handlers are attached to the browser itself, so the sender they receive is the
			// WebBrowser, not this adapter.
			this.browser.PreviewKeyDown += value;
		}
		remove
		{
			this.browser.PreviewKeyDown -= value;
		}
	}
	public event EventHandler GotFocus
	{
		add
		{
			this.browser.GotFocus += value;
		}
		remove
		{
			this.browser.GotFocus -= value;
		}
	}
	public event EventHandler SizeChanged
	{
		add
		{
			this.browser.SizeChanged += value;
		}
		remove
		{
			this.browser.SizeChanged -= value;
		}
	}
	public event WebBrowserDocumentCompletedEventHandler DocumentCompleted
	{
		add
		{
			this.browser.DocumentCompleted += value;
		}
		remove
		{
			this.browser.DocumentCompleted -= value;
		}
	}
	public event WebBrowserNavigatingEventHandler Navigating
	{
		add
		{
			this.browser.Navigating += value;
		}
		remove
		{
			this.browser.Navigating -= value;
		}
	}
	public event WebBrowserNavigatedEventHandler Navigated
	{
		add
		{
			this.browser.Navigated += value;
		}
		remove
		{
			this.browser.Navigated -= value;
		}
	}
	public event WebBrowserProgressChangedEventHandler ProgressChanged
	{
		add
		{
			this.browser.ProgressChanged += value;
		}
		remove
		{
			this.browser.ProgressChanged -= value;
		}
	}
	#endregion

	#region Adaptation of WebBrowser methods.
	public Control GetControl()
	{
		return browser;
	}

	public Bitmap GetBitmap()
	{
		// Uses the same rectangle for the draw bounds and the window bounds, covering the
		// browser's full client size.
		COMRECT r = new COMRECT(0, 0, browser.Width, browser.Height);
		// A browser with zero width or height makes the Bitmap constructor throw an
		// ArgumentException.
		Bitmap b = new Bitmap(browser.Width, browser.Height);
		using (Graphics gr = Graphics.FromImage(b))
		{
			// If the ActiveX instance has no IViewObject, nothing is drawn and the bitmap is
			// returned blank.
			IViewObject vo = browser.ActiveXInstance as IViewObject;
			if (vo != null)
			{
				// Aspect 1 (DVASPECT_CONTENT) with index -1 asks for the whole content, drawn into
				// the bitmap's device context.
				vo.Draw(1, -1, IntPtr.Zero, null, IntPtr.Zero, gr.GetHdc(), r, r, IntPtr.Zero, 0);
			}
		}
		return b;
	}

	public void Focus()
	{
		browser.Focus();
	}

	public void ShowPrintDialog()
	{
		this.browser.ShowPrintDialog();
	}

	public void EnsureInitializedForNavigation()
	{
		// Reading Handle makes WinForms create the window handle, which lets navigation calls run
		// before the control is shown.
		IntPtr h = browser.Handle;
	}

	public Point PointToScreen(Point p)
	{
		return this.browser.PointToScreen(p);
	}
	public void Navigate(Uri url)
	{
		this.browser.Navigate(url);
	}
	public void Navigate(Uri url, string targetFrameName, byte[] postData, string additionalHeaders)
	{
		this.browser.Navigate(url, targetFrameName, postData, additionalHeaders);
	}
	#endregion

	#region Methods that are forwarded directly to the control, and thus may be unnecessary.
	public void Dispose()
	{
		browser.Dispose();
	}

	public void BeginInvoke(Delegate method, params object[] args)
	{
		// Queues the call on the browser's UI thread and discards the IAsyncResult, so the caller
		// cannot wait for the call to finish.
		browser.BeginInvoke(method, args);
	}
	#endregion

	/// <summary>
	/// Created together with the adapter, so every adapter wraps exactly one browser.
	/// </summary>
	private readonly WebBrowser browser = new WebBrowser();
}

}
