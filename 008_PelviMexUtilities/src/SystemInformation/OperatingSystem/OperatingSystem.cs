/*
 * Reads operating-system details such as the default mail client, default browser and its open
 * command, mostly as default values of registry keys through the core's registry wrapper.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32;
using PelviMex.SystemInformation;

namespace PelviMex.Utilities.SystemInformation.OperatingSystem
{
	public sealed class OperatingSystem
	{
        public static string GetDefaultMailClient()
        {
            // The empty value name reads the key's default value.
            return Core.Instance.SystemInformation.OS.Registry.GetString("HKEY_CURRENT_USER\\Software\\Clients\\Mail", "");
        }

        /// <summary>
        /// Tries the current user's key first and falls back to the machine-wide one. The result is
        /// lowercased with ".exe" removed, so "FIREFOX.EXE" becomes "firefox" and maps to "Mozilla
        /// Firefox". Names not in the table come back in that processed form, or empty if neither
        /// key had a value.
        /// </summary>
        static public string GetDefaultBrowser()
        {
            string key = Core.Instance.SystemInformation.OS.Registry.GetString("HKEY_CURRENT_USER\\Software\\Clients\\StartMenuInternet", "");

            if (string.IsNullOrEmpty(key))
            {
                key = Core.Instance.SystemInformation.OS.Registry.GetString("HKEY_LOCAL_MACHINE\\Software\\Clients\\StartMenuInternet", "");
            }

            // If neither registry read returned a value, key is treated as empty.
            key = (key ?? string.Empty).ToLower().Replace(".exe", "");

            Dictionary<String, String> table = new Dictionary<string, string>()
            {
                {"chrome", "Google Chrome"},
                {"iexplore", "Microsoft Internet Explorer"},
                {"firefox", "Mozilla Firefox"}
            };

            if (table.ContainsKey(key))
            {
                return table[key];
            }

            return key;
        }

        /// <summary>
        /// The command that opens the url in the default browser (the http open command with the url
        /// in place of %1).
        /// </summary>
        public static string GetDefaultBrowserCommand(string url)
        {
            string command = Core.Instance.SystemInformation.OS.Registry.GetString("HKEY_CLASSES_ROOT\\http\\shell\\open\\command", "");
            // With a command like `app.exe "%1"` and url u, the result is `app.exe "u"`; without
            // "%1", the url is appended in quotes.
            return command.Contains("%1") ? command.Replace("%1", url) : command + " \"" + url + "\"";
        }

        public static bool Is64BitOS()
        {
            return Environment.Is64BitOperatingSystem;
        }

        public static string GetUserName()
        {
        	return Core.Instance.SystemInformation.Devices.GetFirstProperty("OperatingSystem", "UserName", false);
        }
	}
}
