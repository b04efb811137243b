using System;

namespace meldanix.models.version
{
    /// <summary>
    /// The program's version (Major.Minor.BuildID.Revision) in the forms the screens and logs show.
    /// </summary>
    public class VersionUtility
    {
        private static Version Version
        {
            get { return typeof(VersionUtility).Assembly.GetName().Version; }
        }

        /// <summary>
        /// "Major.BuildID.Revision".
        /// </summary>
        public static string GetVersion()
        {
            return Version.Major + "." + Version.Build + "." + Version.Revision;
        }

        public static string GetMajorMinorBuildIDRevisionNumberOnly()
        {
            return Version.ToString(4);
        }

        /// <summary>
        /// "Major.Minor Build: BuildID.Revision".
        /// </summary>
        public static string GetMajorMinorBuildIDRevision()
        {
            return Version.ToString(2) + " Build: " + Version.Build + "." + Version.Revision;
        }

        public static string GetMajorMinorVersion()
        {
            return Version.ToString(2);
        }

        public static string GetMajorVersionNumberOnly()
        {
            return Version.Major.ToString();
        }

        public static string GetBuildIDOnly()
        {
            return Version.Build.ToString();
        }
    }
}
