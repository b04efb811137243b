/*
 * Opens a resource from the web when its URL answers. Otherwise it falls back to a local copy:
 * either a path run directly, or a file found from the root of an optical drive. Execute tries the
 * URL first. The optical fallback prompts the user to retry when no optical drive, or no disc
 * holding the file, is found. Every launch goes through ExecuteAction, which moves this action's
 * UI element info onto the new action before the action manager runs it.
 */
using System;
using meldanix.interfaces;
using meldanix.models.properties;
using PelviMex;
using PelviMex.Actions;
using PelviMex.View;
using asapi;
using System.IO;
using System.Net;

namespace meldanix.controllers.actions.utility
{
	using String = System.String;
	
	internal class LaunchWebPageOrLocalResource : ActionForUIElementBase
	{
		private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(LaunchWebPageOrLocalResource));

		private readonly String url;
		private readonly String pathToLocal;
		private readonly Boolean onExternalMedia;
		
		public LaunchWebPageOrLocalResource(String url, String pathToLocal, Boolean onExternalMedia)
		{
			this.url = url;
			this.pathToLocal = pathToLocal;
			this.onExternalMedia = onExternalMedia;
		}

		public override void Execute()
		{
			if (ExecuteUrl())
			{
				return;
			}

			if (onExternalMedia)
			{
				ExecuteOptical();
			}
			else
			{
				ExecuteAction(new RunExternalToolAction(pathToLocal));
			}
		}

		private void ExecuteOptical()
		{
			var drives = DriveInfo.GetDrives();

			// Pathological cases:
			// 1. There are no drives on the system.
			// 2. There is exactly one drive on the system, and it is the MELDANIX optical disk.
			// 3. There is another optical drive on the system which does not have the MELDANIX optical disk in the tray.
			// Cases 1 and 3 need to be handled

			String resourceOnDrive = null;
			Boolean detectedOpticalDrive = false;
			// Stops at the first optical drive holding the file. A drive that throws is logged and
			// skipped. The flag is set before the file check, so an optical drive whose check
			// throws still counts as detected.
			foreach (DriveInfo drive in drives)
			{
				try
				{
					if (drive.DriveType == DriveType.CDRom)
					{
						if (Log.IsDebugEnabled)
							Log.Debug("Found an optical drive: " + drive.Name);

						detectedOpticalDrive = true;

						String localResourceLocation = Path.Combine(drive.RootDirectory.FullName, pathToLocal);
						if (File.Exists(localResourceLocation))
						{
							resourceOnDrive = localResourceLocation;
							break;
						}
					}
				}
				catch (Exception ex)
				{
					Log.Info("Encountered an error with the drive: " + ex);
				}
			}

			// Case 1: there are no optical drives on the system
			if (!detectedOpticalDrive)
			{
				Log.Debug("Failed to find an optical drive on the system.");

				MELDANIXMessageBoxReturn messageBoxResult = MainController.Instance.ViewController.ShowMessageBox(
					MeldanixLocalization.GetString("prompt.no.optical.detected"),
					String.Empty,
					MELDANIXMessageBoxOption.RETRY_CANCEL, MELDANIXMessageBoxLook.INFO, MELDANIXMessageBoxType.CONFIRM);

				// Retry only tries the URL again and does not rescan the drives; if the URL is
				// still unreachable, nothing more happens.
				if (messageBoxResult == MELDANIXMessageBoxReturn.RETRY)
				{
					ExecuteUrl();
				}
				return;
			}

			// Case 3: We did not find the resource on any exsting drives, but they exist
			if (String.IsNullOrEmpty(resourceOnDrive))
			{
				Log.Debug("Failed to find an optical drive with the resource on it.");

				MELDANIXMessageBoxReturn messageBoxResult = MainController.Instance.ViewController.ShowMessageBox(
					MeldanixLocalization.GetString("prompt.insert.meldanix.cd"),
					String.Empty,
					MELDANIXMessageBoxOption.RETRY_CANCEL, MELDANIXMessageBoxLook.INFO, MELDANIXMessageBoxType.CONFIRM);

				if (messageBoxResult == MELDANIXMessageBoxReturn.RETRY)
				{
					// Each retry rescans all drives by recursing, one level deeper per retry.
					ExecuteOptical();
				}
			}
			else
			{
				if (Log.IsDebugEnabled)
					Log.Debug("Found an optical drive with the resource: " + resourceOnDrive);

                ExecuteAction(new RunExternalToolAction(resourceOnDrive));
			}
		}

		private Boolean ExecuteUrl()
		{
			// A null or empty result skips the network request, so the local fallback is used.
			var realUrl = MainController.Instance.Core.Internet.GetExecutableUrl(url);
			if (Log.IsDebugEnabled)
				Log.Debug("Real url: " + realUrl);

			if (!String.IsNullOrEmpty(realUrl))
			{
				if (CanReachUrl(realUrl))
				{
					Log.Debug("Determined that the url can be reached.");
					// The launch gets the original url, not the resolved realUrl that was probed.
					ExecuteAction(new LaunchWebPage(url));
					return true;
				}
				Log.Debug("Failed to download anything from the url.");
			}
			return false;
		}

		/// <summary>
		/// Only a 200 response counts as reachable. Statuses that GetResponse reports by throwing,
		/// and any network error, are logged and give false. The response is closed in every case.
		/// </summary>
		private static Boolean CanReachUrl(String realUrl)
		{
			HttpWebResponse response = null;
			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(realUrl);
				request.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip,deflate");
				response = request.GetResponse() as HttpWebResponse;
				if (response != null)
				{
					return response.StatusCode == HttpStatusCode.OK;
				}
			}
			catch (Exception ex)
			{
				Log.Debug("Failed to reach url: " + ex);
			}
			finally
			{
				if (response != null)
				{
					response.Close();
				}
			}
			return false;
		}

		private void ExecuteAction(IActionForUIElement action)
		{
			// The child is newly built, so its info is null and this assignment cannot throw.
			// After the handoff this action holds null, so a later ExecuteAction on a retry path
			// passes null on.
			action.UIElementInfo = UIElementInfo;
			UIElementInfo = null;
			MainController.Instance.ActionManager.Execute(action);
		}

		public override bool CanExecute()
		{
			return true;
		}
	}
}
