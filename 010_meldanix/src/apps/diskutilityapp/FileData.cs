/*
 * Holds one scanned file's name, folder, extension, size and last-change time, all derived in the
 * constructor from a full path and a FileTime. The path is split at its last backslash, and the
 * extension is taken from the last period and upper-cased. The timestamp is built to the minute,
 * with a fallback value when its fields don't form a valid date. The formatted size and date
 * strings are computed on each read, and DisplayName starts equal to Name but callers can change
 * it.
 */
using System;
using System.Collections.Generic;
using PelviMex.Utilities.Numeric;
using meldanix.utility;

using meldanix.interfaces;
using libDiskScanner;

namespace meldanix.apps.diskutilityapp
{
    public class FileData
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(FileData));
        
        public string Name
        {
            get;
            private set;
        }
        public string Extension
        {
            get;
            private set;
        }
        public string Directory
        {
            get;
            private set;
        }
        public long Size
        {
            get;
            private set;
        }
        public string DisplayName
        {
            get;
            set;
        }
        public string NiceBytesSize
        {
            get
            {
                return SizeFormatter.SizeToString(Size, 1);
            }
        }
        public DateTime LastChangeDate { get; private set; }
        public string LastChangeDateString
        {
            get
            {
                // "g" is the culture's general short date plus short time pattern, so seconds
                // never show.
                return LastChangeDate.ToString("g");            
            }
        }
        
        public FileData(string name, long size, FileTime lastChanged)
        {
            // For "C:\data\a.txt" the last backslash is at index 7, giving Name "a.txt" and
            // Directory "C:\data"; a name with no backslash gets an empty Directory.
            int lastSlash = name.LastIndexOf("\\");
            if (lastSlash < 0)
            {
                DisplayName = Name = name;
                Directory = "";
            }
            else
            {
                DisplayName = Name = name.Substring(lastSlash + 1);
                Directory = name.Remove(lastSlash);
            }
            // The extension is searched for in the full path passed in, not just in Name.
            Extension = FileData.GetExtension(name);
            Size = size;
            LastChangeDate = FileData.GetSystemTime(lastChanged);
            
        }

        /// <summary>
        /// Seconds are set to 0. A field out of range, such as month 0, makes DateTime throw; the
        /// exception is logged and the minimum UTC value from DateTimeUtility is returned instead.
        /// </summary>
        private static DateTime GetSystemTime(FileTime ft)
        {
            try
            {
                return new DateTime(ft.m_year, ft.m_month, ft.m_day, ft.m_hour, ft.m_minute, 0);
            }
            catch (ArgumentOutOfRangeException e)
            {
                LOG.Error("Swallowed exception: " + e);
            }
            return DateTimeUtility.GetMinUtcDateTime();
        }

        private static string GetExtension(string name)
        {
            // Returns the text from the last period onward, upper-cased, so "a.tar.gz" yields
            // ".GZ"; a name with no period yields an empty string.
            int period = name.LastIndexOf(".");
            if (period >= 0)
            {
                return name.Substring(period).ToUpperInvariant();
            }
            return "";
        }
    }
}
