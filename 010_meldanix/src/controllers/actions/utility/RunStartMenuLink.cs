/*
 * Finds a start menu shortcut by regular expressions and runs it through RunExternalToolAction. A
 * shortcut matches when its file name, its folder path and its target each have at least one
 * unanchored match. Search walks the user start menu and then the common one, recursively, and
 * keeps the match with the latest creation time. HasLink, CanExecute, GetCommand and Execute each
 * run a full new search.
 */
using System;
using System.Text.RegularExpressions;
using meldanix.interfaces;
using PelviMex.SystemInformation;
using PelviMex;
using StartMenu = PelviMex.SystemInformation.OperatingSystem.StartMenu;

namespace meldanix.controllers.actions.utility
{
	public class RunStartMenuLink : ActionForUIElementBase, meldanix.interfaces.IStartMenuLink
	{
		private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(RunStartMenuLink));
		private readonly Regex linkRegex_;
		private readonly Regex pathRegex_;
		private readonly Regex exeRegex_;

		public RunStartMenuLink(string path, string link, string exe)
		{
			this.linkRegex_ = new Regex(link);
			this.pathRegex_ = new Regex(path);
			// A null exe pattern becomes an empty regex, which matches any target. The Regex-only
			// constructor also uses an empty regex, so any target matches there too.
			this.exeRegex_ = new Regex(exe ?? "");
			this.HeaderString = "RunStartMenuLink";
		}
		public RunStartMenuLink(Regex path, Regex link)
		{
			this.linkRegex_ = link;
			this.pathRegex_ = path;
			this.exeRegex_ = new Regex("");
			this.HeaderString = "RunStartMenuLink";
		}

		public bool HasLink
		{
			get { return Search() != null; }
		}

		public string GetCommand()
		{
			var link = Search();
			string retVal;
			// On XP the command is the quoted shortcut path alone; on other systems explorer opens
			// the shortcut.
			if (MainController.Instance.CustomizationManager.IsXP)
			{
				retVal = "\"" + link + "\"";
			}
			else
			{
				retVal = "explorer \"" + link + "\"";
			}
			return retVal;
		}

		private string Search()
		{
			string retVal = null;
			DateTime? time = null;
			// Both menus share retVal and time, so a common start menu entry replaces a user one
			// when its creation time is the same or later.
			SearchDirectory(StartMenu.GetUserStartMenu(), ref retVal, ref time);
			SearchDirectory(StartMenu.GetCommonStartMenu(), ref retVal, ref time);
			return retVal;
		}

		private void ExecuteLink()
		{
			LOG.Debug( "Executing link from a start menu search. (" + linkRegex_ + ")/(" + pathRegex_ + ")");
			var link = Search();
			
			if (link != null)
			{
				if (MainController.Instance.CustomizationManager.IsXP)
				{
					// This single-string form first tries a known tool definition and then parses
					// the quoted path. The empty arguments that result force shell execute in the
					// normal launch path.
					MainController.Instance.ActionManager.Execute(new RunExternalToolAction("\"" + link + "\""));
				}
				else
				{
					// With "explorer.exe" as the command, RunExternalToolAction may take its
					// modified Task Scheduler branch.
					MainController.Instance.ActionManager.Execute(new RunExternalToolAction("explorer.exe", link));
				}
			}
			else
			{
				LOG.Error("Could not execute link from a start menu search. (" + linkRegex_ + ")/(" + pathRegex_ + ")");
			}
		}

		private void SearchDirectory(string path, ref string outPath, ref DateTime? time)
		{
			try
			{
				var files = System.IO.Directory.GetFiles(path);
				foreach (var file in files)
				{
					var lmatch = linkRegex_.Matches(StartMenu.GetFileName(file));
					var pmatch = pathRegex_.Matches(StartMenu.GetFilePath(file));
					// The file name and folder path are tested first; the shortcut target is
					// resolved only when both match.
					if (lmatch.Count <= 0 || pmatch.Count <= 0) continue;
					var ematch = exeRegex_.Matches(StartMenu.GetLinkPath(file));
					if (ematch.Count <= 0) continue;
					var timeStamp = System.IO.File.GetCreationTime(file);
					// A file is kept unless the best time so far is later. The first match
					// compares its own time to itself and always wins. For example, after a 10:00
					// match, a 09:00 file is skipped and an 11:00 file replaces it.
					if (!(time ?? timeStamp).CompareTo(timeStamp).Equals(1))
					{
						LOG.Debug("Successfully matched " + file + " to " + linkRegex_ + " and " + pathRegex_ + " and " + exeRegex_ + ".");
						outPath = file;
						time = timeStamp;
					}
				}

				var directories = System.IO.Directory.GetDirectories(path);
				foreach (var dir in directories)
				{
					SearchDirectory(dir, ref outPath, ref time);
				}
			}
			catch (Exception ex)
			{
				// An error skips only the directory where it happened. Matches found earlier stay
				// in outPath, and a failing subdirectory does not stop its siblings.
				LOG.Info("Swallowed exception: " + ex);
			}
		}

		public override void Execute()
		{
			ExecuteLink();
		}

		public override bool CanExecute()
		{
			var path = Search();
			return !String.IsNullOrEmpty(path);
		}
	}
}
