/*
 * Shows one scriptlet in a borderless, transparency-keyed dialog at a given mouse point, with a
 * close button. Static state shared by all instances allows only one dialog at a time: a caller
 * takes the slot with CanRunDialog, and Shutdown frees it. On Load, the scriptlet container is
 * built on the browser, the scriptlet is shown, and the form moves to the mouse point. The close
 * button, a scriptlet mouseout or close event, and loss of activation all route to Shutdown.
 */
using System.Drawing;
using System.Windows.Forms;
using meldanix.models.properties;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.views;
using meldanix.views.custom.controls;
using System;

namespace meldanix.views.pages.tonopah
{
	/// <summary>
	/// Free form dialog that appears when a mouse hovers over a MessageAlert
	/// </summary>
	public class PopupOfferDialog : Form
	{
		private ScriptletContainer container_;
		private ViewableScriptlet scriptletToDisplay_;
		private Point mouseLocation_;
		private System.ComponentModel.IContainer components;
		private IWebBrowser webBrowser_;
		private PictureBox closeButton_;
		private static object mutex_ = new object();

		private static bool isDialogRunning_ = false;

		/// <summary>
		/// InitializeComponent must run first because InitializeDialog configures closeButton_,
		/// which InitializeComponent creates.
		/// </summary>
		public PopupOfferDialog(ViewableScriptlet scriptlet, Point mouseLocation)
		{
			scriptletToDisplay_ = scriptlet;
			mouseLocation_ = mouseLocation;
			InitializeComponent();
			InitializeDialog();
		}

		private void InitializeDialog()
		{
			Name = "PopupOffersDialog";
			ShowIcon = false;
			ShowInTaskbar = false;
			SizeGripStyle = SizeGripStyle.Hide;

			Deactivate += PopupOfferDialog_Deactivate;

			InitializeCloseButton();
		}

		private void InitializeCloseButton()
		{
			closeButton_.Image = ImageManager.GetImage("Images\\scriptlets\\popups\\CloseButton");
			closeButton_.Click += closeButton__Click;
		}

		private void closeButton__Click(object sender, EventArgs e)
		{
			Shutdown();
		}

		private void CreateScriptletContainer()
		{
			container_ = new ScriptletContainer("PopupOffer", "PopupOffer",
				DisplayStyle.PopupOffer, false, webBrowser_);
			container_.RegisterViewEventDelegate("mouseover", PopupOfferDialog_MouseEnter);
			container_.RegisterViewEventDelegate("mouseout", PopupOfferDialog_MouseLeave);
			container_.RegisterViewEventDelegate("close", PopupOfferDialog_CloseDialog);
			container_.WebBrowser.AutoSize = true;
			container_.WebBrowser.Name = "popupOfferDisplay";
			container_.WebBrowser.TabIndex = 0;
			ShowScriptlet();
			Controls.Add(container_.WebBrowser);
		}

		private void ShowScriptlet()
		{
			container_.DisplayScriptlet(scriptletToDisplay_);
		}

		private void PopupOfferDialog_Load(object sender, EventArgs e)
		{
			CreateScriptletContainer();
			Location = mouseLocation_;
			container_.WebBrowser.Focus();
		}


		/// <summary>
		/// The test and the set happen under one lock, so of two concurrent callers only one gets
		/// true. Later calls return false until Shutdown clears the flag.
		/// </summary>
		public static bool CanRunDialog()
		{
			bool canAccessDialog;
			lock (mutex_)
			{
				if (isDialogRunning_)
				{
					canAccessDialog = false;
				}
				else
				{
					isDialogRunning_ = true;
					canAccessDialog = true;
				}
			}
			return canAccessDialog;
		}

		private void PopupOfferDialog_MouseEnter(string scriptletName, string eventArg)
		{
		}

		private void PopupOfferDialog_MouseLeave(string scriptletName, string eventArg)
		{
			Shutdown();
		}

		private void PopupOfferDialog_CloseDialog(string scriptletName, string eventArg)
		{
			Shutdown();
		}

		private void PopupOfferDialog_Deactivate(object sender, EventArgs e)
		{
			Shutdown();
		}

		/// <summary>
		/// Clearing the flag lets the next CanRunDialog call succeed.
		/// </summary>
		private void Shutdown()
		{
			Close();
			isDialogRunning_ = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// AutoSize lets the form grow around its content. The 26-pixel close button at x 733
		/// overlaps the browser's right end, which reaches 748.
		/// </summary>
		private void InitializeComponent()
		{
			webBrowser_ = WebBrowserAdapaterFactory.CreateInstance();
			closeButton_ = new PictureBox();
			((System.ComponentModel.ISupportInitialize)closeButton_).BeginInit();
			SuspendLayout();
			// 
			// webBrowser_
			// 
			((IWebBrowserCore)webBrowser_).AllowWebBrowserDrop = false;
			webBrowser_.IsWebBrowserContextMenuEnabled = false;
			webBrowser_.Location = new Point(-2, 12);
			webBrowser_.MinimumSize = new Size(20, 20);
			webBrowser_.Name = "webBrowser_";
			webBrowser_.ScrollBarsEnabled = false;
			webBrowser_.Size = new Size(750, 250);
			webBrowser_.TabIndex = 0;
			// 
			// closeButton_
			// 
			closeButton_.Location = new Point(733, 0);
			closeButton_.Name = "closeButton_";
			closeButton_.Size = new Size(26, 26);
			closeButton_.TabIndex = 1;
			closeButton_.TabStop = false;
			// 
			// PopupOfferDialog
			// 
			AutoScaleMode = AutoScaleMode.None;
			AutoSize = true;
			BackColor = Color.HotPink;
			ClientSize = new Size(760, 260);
			Controls.Add(closeButton_);
			Controls.Add(webBrowser_.GetControl());
			FormBorderStyle = FormBorderStyle.None;
			Name = "PopupOfferDialog";
			TransparencyKey = Color.HotPink;
			Load += PopupOfferDialog_Load;
			((System.ComponentModel.ISupportInitialize)closeButton_).EndInit();
			ResumeLayout(false);
		}
	}
}
