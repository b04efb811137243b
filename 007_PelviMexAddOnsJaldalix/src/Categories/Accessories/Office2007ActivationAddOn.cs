/*
 * Shows a singleton Accessories panel whose button runs an installed activation executable.
 * SetHost decides whether the panel is visible, based on which executables exist on disk and on
 * the current date. Helper methods build candidate paths under the 32-bit program files folder.
 * The constructor builds the run action from the first candidate it finds.
 */
using System;
using System.IO;
using PelviMex.AddOn;
using PelviMex.Utilities;
using Core = PelviMex.Core;

namespace PelviMex.AddOns.Jaldalix.Categories.Accessories
{
	[Singleton]
	[LogicalCategories (typeof (Utilities.LogicalCategory<AddOns.Categories.AccessoriesCategoryType>))]
	public class Office2007ActivationAddOn : Common.SingletonPanelBase{
		public Office2007ActivationAddOn ()
		{
			Priority = 10;
		OmitFromLayout = false;
		Label = GetLocalizedString("homepage.panel.activateoffice2007.title");
		Body = GetLocalizedString("homepage.panel.activateoffice2007.body");
		BackgroundImage = "ubt_ms_office";
		AddButton(GetFormatedEnglishString("homepage.panel.activateoffice2007.button.text"),GetLocalizedString("homepage.panel.activateoffice2007.button.text"),Core.Instance.ActionFactory.CreateRunExternalToolAction("\""+getFirstActivationPathThatExists()+"\"", ""));
		
		}
		
		/// <summary>
		/// Returns ProgramFiles(x86) for a 64-bit process, and also for a 32-bit process whose
		/// PROCESSOR_ARCHITEW6432 variable shows it is running under WOW64. In every other case it
		/// returns plain ProgramFiles.
		/// </summary>
		private static string ProgramFilesx86()
		{
			if( 8 == IntPtr.Size 
	    		|| (!String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"))))
			{
	        	return Environment.GetEnvironmentVariable("ProgramFiles(x86)");
			}
			
			return Environment.GetEnvironmentVariable("ProgramFiles");
		}
		
		private static string ActivationAppPath()
		{
			return ProgramFilesx86() + @"\Microsoft Office Suite Activation Assistant\OAA.EXE";
		}
		
		private static string ActivationAppPath2()
		{
			return ProgramFilesx86() + @"\Microsoft Office Suite Activation Assistant\OA1.EXE";
		}
		
		private static bool anyActivationPathExists()
		{
			return File.Exists(ActivationAppPath()) || File.Exists(ActivationAppPath2());
		}
		
		/// <summary>
		/// Checks the two candidates in the same order as anyActivationPathExists and returns the
		/// first one that exists, or null if neither exists.
		/// </summary>
		private static string getFirstActivationPathThatExists()
		{
			if( File.Exists(ActivationAppPath()) ) return ActivationAppPath();
			if( File.Exists(ActivationAppPath2()) ) return ActivationAppPath2();
			return null;
		}
		
		private static string ActivationAppPathOffice2010()
		{
			return ProgramFilesx86() + @"\Microsoft Office\Options14\MSOO.exe";
		}
		
		/// <summary>
		/// The steps run in order. ForceShow wins outright. Next, if the
		/// ActivationAppPathOffice2010 file exists, the panel hides once the first cutoff is
		/// reached. Otherwise the panel shows only if some activation executable exists and the
		/// second cutoff has not yet passed.
		/// </summary>
		public override bool SetHost (IHost host)
		{
			base.SetHost (host);

			if (Utilities.Configuration.ForceShow) return true;
			
			if ( File.Exists(ActivationAppPathOffice2010()))
			{
				DateTime now = DateTime.Now;
				DateTime Totalcurrent = new DateTime(2010,6,17);
		    	
		    		 // if date has elapsed, don't show
			    		if (now.CompareTo(Totalcurrent) >= 0)
			    		{	
			    		 	return false;
			    		}
			}
			
			if (anyActivationPathExists())
			{
				if( DateTime.Now.CompareTo(new DateTime(2010,09,30)) <= 0 )
				{
					return true;
				}
			}
			return false;
		}
	}
}
