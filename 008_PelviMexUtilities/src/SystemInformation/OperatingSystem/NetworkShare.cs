/*
 * Lists the machine's network shares from the "NetworkShare" device entries, building a
 * NetworkShare for each accepted entry inside an accumulator callback. File shares and printer
 * shares use the same walk, and the printers flag changes which entries pass and which properties
 * are selected.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using PelviMex.SystemInformation;

namespace PelviMex.Utilities.SystemInformation.OperatingSystem
{
    public sealed class NetworkShare
    {
        public string Name { get; private set; }
        public string Comment { get; private set; }
        public string Path { get; private set; }

        /// <summary>
        /// Private, so instances only come from GetShares, which copies name, comment and path from
        /// one device entry.
        /// </summary>
        private NetworkShare(IProperties properties)
        {
            this.Name = properties.GetStringValue("NetworkShare_ShareName");
            this.Comment = properties.GetStringValue("NetworkShare_ShareComment");
            this.Path = properties.GetStringValue("NetworkShare_SharePath");
        }

        private static List<NetworkShare> GetShares(bool printers)
        {
            var shares = new List<NetworkShare>();

            DeviceAccumulatorCallback jitAccumulator = delegate(IProperties properties)
            {
                // Share names ending in "$" (hidden shares) are always skipped.
                if (!properties.GetStringValue("NetworkShare_ShareName").EndsWith("$"))
                {
                    // A path containing a drive letter, colon and backslash, such as "D:\Data",
                    // marks a file share. With printers set, the path is not checked.
                    var shareDriveLetterChecker = new Regex(@"\w:\\");

                    var match = shareDriveLetterChecker.Match(properties.GetStringValue("NetworkShare_SharePath"));

                    if (match.Success || printers)
                    {
                        shares.Add(new NetworkShare(properties));
                    }
                }
            };

            List<String> selectProperties = new List<String>
                {
                    "NetworkShare_ShareName",
                    "NetworkShare_SharePath"
                };

            if (
            printers)
            {
                // The share comment is only requested when listing printers.
                selectProperties.Add("NetworkShare_ShareComment");
            }

            Core.Instance.SystemInformation.Devices.Accumulate(
                "NetworkShare",
                selectProperties,
                jitAccumulator,
                new List<string>());

            return shares;
        }

        public static List<NetworkShare> GetFileShares()
        {
            return GetShares(false);
        }

        public static List<NetworkShare> GetPrinterShares()
        {
            return GetShares(true);
        }
    }
}
