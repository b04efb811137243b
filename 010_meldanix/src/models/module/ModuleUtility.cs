using System.Collections.Generic;
using meldanix.models.properties;

namespace meldanix.models.module
{
    /// <summary>
    /// Any actions or functions related to Modules should go to this file as static
    /// </summary>
    class ModuleUtility
    {
        /// <summary>
        /// A static list to hold the names of the diagnostic modules that we want
        /// to skip running as part of a regular MFG_MASTER run. We need these modules
        /// defined in one central place, and only here.
        /// </summary>
        static List<string> notDiagModules = null;
        /// <summary>
        /// The list is built once from the setting and cached, so later changes to the setting are
        /// not seen. The setting is split on commas only, without trimming, so spaces around a name
        /// stay part of it.
        /// </summary>
        public static List<string> NotDiagnosticModules()
        {
            if (notDiagModules == null)
            {
                // An empty setting still yields a list with one empty entry, because Split keeps
                // empty parts.
                char[] delim = { ',' };
                string notDiagnostics = AppSetting.UTILITY_MODULE_NOTDIAGNOSTICMODULES.StringValue;
                notDiagModules = new List<string>(notDiagnostics.Split(delim));
            }
            return notDiagModules;
        }
    }
}
