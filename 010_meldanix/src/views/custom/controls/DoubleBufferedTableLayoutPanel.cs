using System.Security.Permissions;
using System.Windows.Forms;
using meldanix.helpers.Utilities;
using meldanix.interfaces;

namespace meldanix.views.custom.controls {

	public class DoubleBufferedTableLayoutPanel : TableLayoutPanel {

		private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(DoubleBufferedTableLayoutPanel));

		private const int WM_HSCROLL = 0x114;
		private const int WM_VSCROLL = 0x115;

		public DoubleBufferedTableLayoutPanel() {
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer,
				true);
		}

		public DoubleBufferedTableLayoutPanel(System.ComponentModel.IContainer container) {
			container.Add(this);
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer,
				true);
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		protected override void WndProc(ref Message m) {
			// If thumbscroll (shared with DoubleBufferedSplitContainer) is false, no-op
			if (m.Msg == WM_HSCROLL || m.Msg == WM_VSCROLL) {
				// The low word of wParam holds the scroll request code, and 5 is the
				// thumb-tracking code. Dropping it while ThumbScroll is false stops live dragging,
				// while the final position message still gets through.
				if (((int)m.WParam & 0xFFFF) == 5 && !DoubleBufferedSplitContainer.ThumbScroll)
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
