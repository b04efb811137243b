using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Toaster {
	/// <summary>
	/// Toaster.exe -t title -m text [-i iconfile] [-c command] [-a argument] [-s timeout seconds]
	/// shows the balloon above the corner of the working area by the tray; "-c Quit" asks a running
	/// toaster to fade away.
	/// </summary>
	public static class Program
	{
		private static readonly string quitFile = Path.Combine(Path.GetTempPath(), "Toaster.quit");

		[STAThread]
		public static void Main(string[] args)
		{
			var options = new Dictionary<string, string>();
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				options[args[i]] = args[i + 1];
			}

			string value;
			if (options.TryGetValue("-c", out value) && value == "Quit")
			{
				File.WriteAllText(quitFile, "");
				return;
			}
			File.Delete(quitFile);

			Application.EnableVisualStyles();
			var form = new Form1();
			if (options.TryGetValue("-t", out value)) form.TitleText = value;
			if (options.TryGetValue("-m", out value)) form.Text = value;
			if (options.TryGetValue("-i", out value)) form.IconFilename = value;
			if (options.TryGetValue("-c", out value)) form.Command = value;
			if (options.TryGetValue("-a", out value)) form.Argument = value;
			if (options.TryGetValue("-s", out value)) form.Timeout = int.Parse(value);

			var workingArea = Screen.PrimaryScreen.WorkingArea;
			form.FitToPoint(new Point(workingArea.Right, workingArea.Bottom));

			var quitTimer = new Timer() { Interval = 250 };
			quitTimer.Tick += (s, a) =>
			{
				if (File.Exists(quitFile))
				{
					quitTimer.Stop();
					File.Delete(quitFile);
					form.PrettyHide();
				}
			};
			quitTimer.Start();
			Application.Run(form);
		}
	}
}
