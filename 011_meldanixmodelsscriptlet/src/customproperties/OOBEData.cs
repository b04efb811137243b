/*
 * Returns the ISO date of oobe.txt in the profile's cache folder, taken from the file's creation
 * time, or an empty string when the file does not exist.
 */
using System;
using System.IO;
using meldanix.models.scriptlet.external;

namespace meldanix.models.scriptlet.customproperties
{
	internal class OOBEData
	{
		public static string Date(PelviMex.ExecuteOperationDelegate onReload)
		{
			string oobePath = GetOOBEPath();
			if (File.Exists(oobePath))
			{
				DateTime lastModified = File.GetCreationTime(oobePath);
				return UtilityFunctions.IsoDateString(lastModified);
			}
			return "";
		}
		
		private static string GetOOBEPath()
		{
			return TonopahConstantsStorage.Get.ProfileDirectory + @"libEvritraInfoCache\oobe.txt";
		}
	}
}
