/*
 * Wraps a DriveInfo with a display label such as "Data (D:\)", falling back to the bare drive name
 * when the volume label cannot be read. Two wrappers are equal when their Drive objects are equal.
 */
using System.IO;
using System;
using meldanix.interfaces;

namespace meldanix.apps.diskutilityapp
{
    public class DriveInfoWrapper
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(DriveInfoWrapper));

        public DriveInfoWrapper(DriveInfo drive)
        {
            Drive = drive;

            try
            {
                // The left-to-right marks (U+200E) keep the parenthesized drive name in order when
                // it is shown in right-to-left text.
                DisplayName = Drive.VolumeLabel + " \u200E(" + Drive.Name + ")\u200E";
            }
            catch(Exception e)
            {
                LOG.Debug("Drive " + drive.Name + " threw an exception on access: " + e);
                DisplayName = drive.Name;
            }
        }

        public DriveInfo Drive
        {
            get;
            private set;
        }

        public string DisplayName
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns the label, so controls that show items through ToString display it.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }

        public override bool Equals(object obj)
        {
            DriveInfoWrapper other = obj as DriveInfoWrapper;
            return other != null && other.Drive.Equals(Drive);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
