/*
 * Opens the property sheet for a named network share by starting a helper executable from the
 * application's startup folder, passing the quoted share name and showing no window. When Execute
 * is called on the UI thread and background running is enabled, it restarts itself on a new
 * thread. GetExecuteArguments builds the command line that requests this action by name and
 * argument.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PelviMex.Actions;
using meldanix.helpers;

namespace meldanix.controllers.actions.systemmodification
{
	internal class ShowNetworkSharePropertySheet : ActionForUIElementBase, IPublicAction, IAction
	{
		private readonly string name_;

		private MeldanixExitCode lastResult;

		private readonly bool runOnBackgroundThread;

		public ShowNetworkSharePropertySheet(string shareName) : this(shareName, true)
		{
		}

		public ShowNetworkSharePropertySheet(string shareName, bool runOnBackgroundThread)
		{
			this.name_ = shareName;
			this.lastResult = MeldanixExitCode.Success;
			this.runOnBackgroundThread = runOnBackgroundThread;
		}

		public string GetStringResource(IntPtr hModuleInstance, uint uiStringID)
		{
			StringBuilder stringBuilder = new StringBuilder(255);
			Win32Interop.LoadStringW(hModuleInstance, uiStringID, stringBuilder, stringBuilder.Capacity + 1);
			return stringBuilder.ToString();
		}

		public override void Execute()
		{
			// On the new thread IsCurrentThreadNotTheUIThread is true, so the second call goes on
			// to the launch instead of spawning another thread.
			if (!MainController.Instance.Core.UISynchronization.IsCurrentThreadNotTheUIThread && this.runOnBackgroundThread)
			{
				Thread thread = new Thread(new ThreadStart(this.Execute));
				thread.Start();
				return;
			}
			string text = Path.Combine(Application.StartupPath, "netshprop.exe");
			ProcessStartInfo startInfo = new ProcessStartInfo(text, "\"" + this.name_ + "\"");
			startInfo.WindowStyle = ProcessWindowStyle.Hidden;
			startInfo.CreateNoWindow = true;
			startInfo.UseShellExecute = false;
			Process.Start(startInfo);
			// Set without waiting for the process to exit, so Success only means that
			// Process.Start returned.
			this.lastResult = MeldanixExitCode.Success;
		}

		public bool CacheAction()
		{
			return false;
		}

		public override string HeaderString
		{
			get
			{
				return "ShowNetworkSharePropertySheet";
			}
		}

		public override bool CanExecute()
		{
			return true;
		}

		public string GetExecuteArguments()
		{
			return "-launchinternalaction network.share-settings -internalactionarg \"" + this.name_ + "\"";
		}

		public MeldanixExitCode GetLastResult()
		{
			return this.lastResult;
		}
	}
}
