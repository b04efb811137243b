/*
 * Shows a singleton Accessories panel whose button runs one activation executable under the 32-bit
 * program files folder. The panel appears only if that file exists and a fixed cutoff date has
 * been reached, unless configuration forces it to show.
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
	public class Office2010ActivationAddOn : Common.SingletonPanelBase{
		public Office2010ActivationAddOn ()
		{
			Priority = 10;
		OmitFromLayout = false;
		Label = GetLocalizedString("homepage.panel.activateoffice2010.title");
		Body = GetLocalizedString("homepage.panel.activateoffice2010.body");
		BackgroundImage = "ubt_2010_ms_office";
		AddButton(GetFormatedEnglishString("homepage.panel.activateoffice2010.button.text"),GetLocalizedString("homepage.panel.activateoffice2010.button.text"),Core.Instance.ActionFactory.CreateRunExternalToolAction("\""+ActivationAppPath()+"\"", ""));
		
		}
		
		/// <summary>
		/// Returns ProgramFiles(x86) for a 64-bit process or for a 32-bit process running under
		/// WOW64 (PROCESSOR_ARCHITEW6432 set); otherwise it returns ProgramFiles.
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
			return ProgramFilesx86() + @"\Microsoft Office\Options14\MSOO.exe";
		}
		
		/// <summary>
		/// The base host is always set first. If the file is missing or the date is before the
		/// cutoff, control falls through to false.
		/// </summary>
		public override bool SetHost (IHost host)
		{
			base.SetHost (host);

			if (Utilities.Configuration.ForceShow) return true;
			
			if ( File.Exists(ActivationAppPath()))
			{
				DateTime now = DateTime.Now;
				DateTime Totalcurrent = new DateTime(2010,6,17);
	  		 
		    		 // if date has elapsed, show
			    		if (now.CompareTo(Totalcurrent) >= 0)
			    		{
			    			return true;
			    		}
			}

			return false;
		}
	}
}
