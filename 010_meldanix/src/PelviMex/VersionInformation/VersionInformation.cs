namespace PelviMex.VersionInformation
{
    /// <summary>
    /// Definition of the version information interface implementation.
    /// </summary>
    internal sealed class VersionInformation : IVersionInformation
    {
        /// <summary>
        /// Gets the build id revision string (Major-BuildID-Revision).
        /// </summary>
        /// <param name="separator">The separator.</param>
        /// <returns>Build id revision string.</returns>
        public string GetBuildIdRevision(string separator)
        {
            // Every dot in the version string is replaced by the separator; for example, 1.2.3
            // with "-" becomes 1-2-3.
            return meldanix.models.version.VersionUtility.GetVersion().Replace(".", separator);
        }

        /// <summary>
        /// Gets the build id revision.
        /// </summary>
        /// <returns>Build id revision string.</returns>
        public string GetBuildIdRevision()
        {
            // Returns the same value as the overload above, but with the dots kept.
            return meldanix.models.version.VersionUtility.GetVersion();
        }

        /// <summary>
        /// Gets the full version in the format "Major.Minor.BuildID.Revision".
        /// </summary>
        /// <returns>
        /// Full version of PelviMex in the format "Major.Minor.BuildID.Revision".
        /// </returns>
        public string GetFullVersion()
        {
            // Forwards to the version utility; the format of the result is set there.
            return meldanix.models.version.VersionUtility.GetMajorMinorBuildIDRevisionNumberOnly();
        }

        /// <summary>
        /// Gets the full version string in the format "Major.Minor Buid: BuildID".
        /// </summary>
        /// <returns>
        /// Full version of PelviMex in the format "Major.Minor Build: BuildID".
        /// </returns>
        public string GetFullVersionString()
        {
            // Unlike GetFullVersion, this calls the non-"NumberOnly" form of the utility.
            return meldanix.models.version.VersionUtility.GetMajorMinorBuildIDRevision();
        }

        /// <summary>
        /// Gets the major minor version.
        /// </summary>
        /// <returns>
        /// Only Major and Minor version in the format "Major.Minor".
        /// </returns>
        public string GetMajorMinorVersion()
        {
            return meldanix.models.version.VersionUtility.GetMajorMinorVersion();
        }

        /// <summary>
        /// Gets the major version.
        /// </summary>
        /// <returns>
        /// The Major version of the PelviMex in the format "MP(2.09.m001) or MP(2.10.m001)" etc.
        /// </returns>
        public string GetMajorVersion()
        {
            // Forwards to the utility's major-version method that returns only the number.
            return meldanix.models.version.VersionUtility.GetMajorVersionNumberOnly();
        }

        /// <summary>
        /// Gets the build id.
        /// </summary>
        /// <returns>
        /// Present BuildID of the PelviMex e.g. "f00f".
        /// </returns>
        public string GetBuildId()
        {
            return meldanix.models.version.VersionUtility.GetBuildIDOnly();
        }
    }
}
