/*
 * Adds a value-category panel whose single button runs LaunchWelcomeVideo instead of a
 * factory-made action. That action opens a fixed local video path through the shell. When the file
 * is absent or starting it throws, it runs the same proxy web-page action that the other panels
 * use.
 */
using System;

using PelviMex.AddOn;
using PelviMex.Utilities;
using PelviMex.AddOns.Templates.Panel;
using PelviMex.AddOns.Jaldalix.Common;
using PelviMex.AddOns.Jaldalix.Goal;
using PelviMex.AddOns.Categories;
using PelviMex.Actions;
using PelviMex;
using System.IO;

using System.Diagnostics;

namespace PelviMex.AddOns.Jaldalix.Categories.Value
{
	[AddOn.LogicalCategories(typeof(LogicalCategory<ValueCategoryType>))]
	[AddOn.Singleton]
	public class WelcomeMessageAddOn : SingletonPanelBase
	{
		public WelcomeMessageAddOn()
		{
			Priority = 9.996361226836582;
			OmitFromLayout = false;
			Label = GetLocalizedString("homepage.panel.WelcomeMessage.title");
			Body = GetLocalizedString("homepage.panel.WelcomeMessage.body");
			BackgroundImage = "think2";
			AddButton(GetFormatedEnglishString("homepage.panel.WelcomeMessage.button.text"), this.GetLocalizedString("homepage.panel.WelcomeMessage.button.text"), new LaunchWelcomeVideo());
		}

	}

	// Plays the local welcome video and falls back to the web page when it is missing or cannot be started.
	class LaunchWelcomeVideo : IAction
	{

		#region IAction Members

		/// <summary>
		/// The missing-file branch and the catch run the same web-page action, so any exception
		/// raised inside the try also ends in the fallback.
		/// </summary>
		public void Execute()
		{
		    try
		    {
				string file = @"C:\Users\Public\Videos\Evritra\OOBEMovie.wmv";
				if (File.Exists(file))
				{
					// Process.Start with a file path opens the file in the application associated
					// with its extension.
					Process.Start(file);
				}
				else
				{
					Core.Instance.ActionManager.Execute(Core.Instance.ActionFactory.CreateLaunchWebPage("proxy://9022e9b0-2a3d-012d-b978-12313d01e201"));
				}
			}
			catch (Exception)
			{
				Core.Instance.ActionManager.Execute(Core.Instance.ActionFactory.CreateLaunchWebPage("proxy://9022e9b0-2a3d-012d-b978-12313d01e201"));
			}
		}

		#endregion

		#region IIdentity Members

		public bool CacheAction()
		{
			return false;
		}

		public string HeaderString
		{
			get { return "LaunchWelcomeVideo"; }
		}

		#endregion

		#region IAvailable Members

		/// <summary>
		/// Always returns true; the file check happens only inside Execute.
		/// </summary>
		public bool CanExecute()
		{
			return true;
		}

		#endregion
	}

}
