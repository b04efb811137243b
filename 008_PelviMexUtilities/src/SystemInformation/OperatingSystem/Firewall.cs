/*
 * Reports firewall state by walking every "Firewall" device entry with an accumulator callback.
 * Entries with a display name are third-party firewalls. An entry with no name carries the Windows
 * firewall's own WindowsFirewallEnabled flag. IsEnabled is true when either kind reports enabled.
 */
using System;
using System.Collections.Generic;
using PelviMex.SystemInformation;

namespace PelviMex.Utilities.SystemInformation.OperatingSystem
{
	public sealed class Firewall
	{
        /// <summary>
        /// Collects third-party firewall names, keeping only those with ProgramEnabled exactly
        /// "true" when onlyIncludeEnabled is set.
        /// </summary>
        private static List<string> GetInstalledFirewalls(bool onlyIncludeEnabled)
        {
            List<string> fws = new List<string>();

            DeviceAccumulatorCallback
                accumulator = delegate(IProperties properties)
                {
                    var name = properties.GetStringValue("DisplayName");

                    // Unnamed entries are skipped here; IsWindowsFirewallEnabled reads them
                    // instead.
                    if (string.IsNullOrEmpty(name))
                    {
                        return;
                    }

                    if (!onlyIncludeEnabled ||
                        properties.GetStringValue("ProgramEnabled") == "true")
                    {
                        fws.Add(name);
                    }
                };

            Core.Instance.SystemInformation.Devices.Accumulate(
                "Firewall",
                new List<string> { "ProgramEnabled", "DisplayName"},
                accumulator,
                new List<string>());
			
            return fws;
        }

        /// <summary>
        /// Lists every named firewall with whether it is enabled; duplicates are kept if several
        /// entries share a name.
        /// </summary>
        public static List<KeyValuePair<string, bool>> GetFirewallStatus()
        {
            List<KeyValuePair<string, bool>> fws = new List<KeyValuePair<string, bool>>();

            DeviceAccumulatorCallback
                accumulator = delegate(IProperties properties)
                {
                    var name = properties.GetStringValue("DisplayName");

                    if (string.IsNullOrEmpty(name))
                    {
                        return;
                    }

                    fws.Add(new KeyValuePair<string, bool>(
                        name,
                        properties.GetStringValue("ProgramEnabled") == "true"));
                };

            Core.Instance.SystemInformation.Devices.Accumulate(
                "Firewall",
                new List<string> { "ProgramEnabled", "DisplayName" },
                accumulator,
                new List<string>());

            return fws;
        }

		public static bool IsWindowsFirewallEnabled()
		{
            bool isEnabled = false;

            DeviceAccumulatorCallback
                accumulator = delegate(IProperties properties)
                {
                    var name = properties.GetStringValue("DisplayName");

                    // Indicates the windows firewall props, rather than third party
                    if (string.IsNullOrEmpty(name) &&
                        properties.GetStringValue("WindowsFirewallEnabled") == "true")
                    {
                        isEnabled = true;        
                    }
                };

            Core.Instance.SystemInformation.Devices.Accumulate(
                "Firewall",
                new List<string> { "WindowsFirewallEnabled" },
                accumulator,
                new List<string>());

			return isEnabled;
		}

        public static List<string> GetInstalledFirewalls()
        {
            return GetInstalledFirewalls(false);
        }

		public static List<string> GetEnabledFirewalls()
		{
			return GetInstalledFirewalls(true);
		}

		public static bool IsEnabled()
		{
			return (IsThirdPartyFirewallEnabled() || IsWindowsFirewallEnabled());
		}

		/// <summary>
		/// True when at least one named firewall has ProgramEnabled exactly "true".
		/// </summary>
		public static bool IsThirdPartyFirewallEnabled()
		{
			return (GetEnabledFirewalls().Count > 0);
		}
	}
}
