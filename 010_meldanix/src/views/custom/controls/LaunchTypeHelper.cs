/*
 * Turns a command string, taken directly or from a control's Tag, into a launch line by choosing a
 * host program from the file extension. Both BuildLaunchCommand overloads trim the input and
 * reject it if empty, then hand it to DetermineAppType. That method reads the extension of the
 * first space-separated token, or else the whole string's extension cut at its first space, and
 * maps it through a case-sensitive switch. The result is the host, a space, and the command.
 */
namespace meldanix.views.custom.controls
{
	using System;
	using System.Windows.Forms;
	using IO = System.IO;
	using models = meldanix.models;
	using os = OperatingSystem;
	using sys = System;	
	
	/// <summary>
	/// Determine the proper methodology to run a certain passed in parameter.
	/// </summary>
	public class LaunchTypeHelper
	{
		public struct launchinfo
		{
			public string sAppType;
			public string sCommand;
		}

		public static string BuildLaunchCommand(Control c)
		{
			string sCommand = c.Tag as string;
			sCommand = sCommand.Trim();
			if(sCommand.Length == 0)
			{
				throw new ApplicationException("LaunchTypeHelper::BuildLaunchCommand - Empty String, cannot parse value");
			}
			launchinfo li;
			li = new launchinfo();
			li = DetermineAppType(sCommand);
			return li.sAppType + " " + li.sCommand;
		}
		public static string BuildLaunchCommand(string s)
		{
			s = s.Trim();
			if(s.Length == 0)
			{
				throw new ApplicationException("LaunchTypeHelper::BuildLaunchCommand - Empty String, cannot parse value");
			}
			launchinfo li;
			li = new launchinfo();
			li = DetermineAppType(s);
			return li.sAppType + " " + li.sCommand;
		}


		private static launchinfo DetermineAppType(string s)
		{
			string sAppType = "";
			IO.FileInfo f = new IO.FileInfo(s);
			// The first token's extension is tried first so that dots in later arguments do not
			// decide the type; "ncpa.cpl x" yields ".cpl".
			string sExtension = new IO.FileInfo(s.Split(' ')[0]).Extension;
			if(sExtension.Length == 0)
			{
				sExtension = f.Extension;
				if(sExtension.IndexOf(' ') >= 0)
					sExtension = sExtension.Substring(0, sExtension.IndexOf(' '));
			}
			switch(sExtension)
			{
							
				// An .exe needs no host, so the returned line starts with a space.
				case ".exe":
					break;
				case ".cpl":
                    sAppType = "control.exe";
					break;
				case ".msc":
                    sAppType = "mmc.exe";
					break;
				// With no extension, ".exe" is appended to the first token only, and the remaining
				// tokens are rejoined with single spaces: "notepad" becomes " notepad.exe".
				case "":
					string [] split = s.Split(' ');
					System.IO.FileInfo fi = new IO.FileInfo(split[0]);
					string sCommand = split[0];
					if(fi.Extension.Length == 0)
						sCommand+=".exe";
					for(int i = 1; i<split.Length;i++)
					{
						sCommand +=" ";
						sCommand +=split[i];
					}
					s=sCommand;
					break;
				// Any other extension, including uppercase forms such as ".EXE", throws.
				default:
					throw new ApplicationException("LaunchTypeHelper::DetermineAppType Unrecognized Application type");
			}
			
			launchinfo li = new launchinfo();

			li.sAppType = sAppType;
			li.sCommand = s;
		
			return li;
		}
	}
}
