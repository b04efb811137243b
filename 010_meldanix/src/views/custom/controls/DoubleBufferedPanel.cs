using System.Security.Permissions;
using System.Windows.Forms;
using meldanix.helpers.Utilities;
using meldanix.interfaces;

namespace meldanix.views.custom.controls {

	public class DoubleBufferedPanel : Panel {

		private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(DoubleBufferedPanel));

		/// <summary>
		/// Lets this panel track the scroll thumb live even when the shared ThumbScroll setting is
		/// off.
		/// </summary>
		public bool ThisThumbScroll { get; set; }

		private const int WM_HSCROLL = 0x114;
		private const int WM_VSCROLL = 0x115;

		public DoubleBufferedPanel() {
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer,
				true);
		}

		public DoubleBufferedPanel(System.ComponentModel.IContainer container) {
			container.Add(this);
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer,
				true);
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		protected override void WndProc(ref Message m) {
			// If thumbscroll (shared with DoubleBufferedSplitContainer, or this panel's own) is false, no-op
			if (m.Msg == WM_HSCROLL || m.Msg == WM_VSCROLL) {
				// The low word of wParam holds the scroll request code, and 5 is the
				// thumb-tracking code. Dropping it while ThumbScroll is false stops live dragging,
				// while the final position message still gets through.
				if (((int)m.WParam & 0xFFFF) == 5 && !DoubleBufferedSplitContainer.ThumbScroll && !ThisThumbScroll)
					return;
			}
			// Exceptions from base processing are logged and discarded, so the message is left
			// unhandled instead of crashing the application.
			try {
				base.WndProc(ref m);
			}
			catch (System.Exception e) {
				LOG.Fatal("A known Microsoft .Net error: " + e);
			}
		}
	}
}
