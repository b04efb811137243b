/*
 * Wraps a WinForms NotifyIcon that shows the executable's own icon. A left click on the icon and a
 * click on a balloon both go through one handler. That handler runs the show-home-page action
 * stored on a hidden Control's tag, then raises Clicked. The Show and Hide methods may be called
 * from any thread: off the UI thread they queue themselves and return before the change takes
 * effect.
 */
namespace PelviMex.View
{
    using System;
    using System.Drawing;

    using System.Windows.Forms;
    using meldanix.views.helpers;

    class TrayIcon : ITrayIcon
    {
        private readonly NotifyIcon notifyIcon;
        private readonly Control dummyControl;

        public TrayIcon()
        {
            this.notifyIcon = new NotifyIcon
            {
                Icon = Icon.ExtractAssociatedIcon(System.Windows.Forms.Application.ExecutablePath)
            };

            this.notifyIcon.MouseClick += this.OnNotifyIconClick;
            this.notifyIcon.BalloonTipClicked += this.OnIconBalloonTipClicked;

            // This control is never displayed. It only carries the tag that ElementTagHelper reads
            // to find the home-page action.
            this.dummyControl = new Control
            {
                Name = "TrayIcon"
            };
            this.dummyControl.Tag = ElementTagHelper.CreateFromElement(new ElementTagWithAction(Core.Instance.ActionFactory.CreateShowHomePage()), this.dummyControl);
        }

        private void OnNotifyIconClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Right and middle clicks are ignored.
                this.OnIconBalloonTipClicked(sender, e);
            }
        }

        private void OnIconBalloonTipClicked(object sender, EventArgs e)
        {
            // The tagged action runs before any Clicked subscribers are notified.
            ElementTagHelper.ExecuteActionOfTaggedElement(this.dummyControl);

            if (this.Clicked != null)
            {
                this.Clicked(this, new EventArgs());
            }
        }

        public event EventHandler Clicked;

        public void Show()
        {
            if (Core.Instance.UISynchronization.IsCurrentThreadNotTheUIThread)
            {
                Core.Instance.UISynchronization.QueueTask(this.Show);
                return;
            }

            this.notifyIcon.Visible = true;
        }

        public void Show(string title, string message, int timeout)
        {
            if (Core.Instance.UISynchronization.IsCurrentThreadNotTheUIThread)
            {
                Core.Instance.UISynchronization.QueueTask(() => this.Show(title, message, timeout));
                return;
            }

            // The icon is made visible first, so the balloon has an icon to appear from. The
            // timeout is in milliseconds.
            this.notifyIcon.Visible = true;
            this.notifyIcon.ShowBalloonTip(timeout, title, message, ToolTipIcon.None);
        }

        public void Hide()
        {
            if (Core.Instance.UISynchronization.IsCurrentThreadNotTheUIThread)
            {
                Core.Instance.UISynchronization.QueueTask(this.Hide);
                return;
            }

            // The null check never fails, since the field is assigned in the constructor and is
            // readonly.
            if (this.notifyIcon != null)
            {
                this.notifyIcon.Visible = false;
            }
        }
    }
}
