using asapi;
using System;
using System.Windows.Forms;
using meldanix.models.properties;
using meldanix.models.version;


namespace meldanix.helpers.Utilities
{
    /// <summary>
    /// Profiler log folders: a root folder and a per-build subfolder beneath it.
    /// </summary>
    public class ProfilerPath
    {
        private static string _path;
        private static string _rootPath;

        /// <summary>
        /// Path to location to write profiler logs to. Includes the build 
        /// number directory to distinguish out package/profiler logs.
        /// </summary>
        public static string Get 
        {
            // Computed once and cached for the process lifetime; later registry changes are not
            // picked up. Not locked, so concurrent first calls may each compute it.
            get
            {
                // Dynamically init these paths so that our logs
                // are written to the correct build directory for the Setup.cs build that it's in.
                if (_path == null)
                {
                    _path = GetPath();
                }
                return _path;
            }
        }

        public static string GetRoot
        {
            get
            {
                // Dynamically init these paths so that our logs
                // are written to the correct build directory for the Setup.cs build that it's in.
                if (_rootPath == null)
                {
                    _rootPath = RootPath;
                }
                return _rootPath;
            }
        }

        private static string RootPath
        {
            get
            {
                // A registry setting, when present, overrides both default locations.
                string root = RegistrySetting.PROFILER_PROFILEPATH.StringValue;

                if (string.IsNullOrEmpty(root))
                {
                    if (asapicsharp.locale().customer() == "evritra" && asapicsharp.locale().variant() == "hdd")
                    {
                        root = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\MelvaTo";
                    }
                    else
                    {
                        root = Application.StartupPath;
                    }
                }

                // Normalised to backslashes with one trailing backslash, e.g. "C:/logs" becomes
                // "C:\logs\".
                root = root.Replace('/', '\\');

                if (!root.EndsWith(@"\"))
                    root += @"\";

                return root;
            }
        }

        private static string GetPath()
        {
            // Root plus build id, e.g. root "C:\logs\" and build "1234" give "C:\logs\1234\".
            return GetRoot + VersionUtility.GetBuildIDOnly() + @"\";
        }
    }
}
