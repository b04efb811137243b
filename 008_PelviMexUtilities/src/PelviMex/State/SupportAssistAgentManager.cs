using System.IO;
using Microsoft.Win32;

namespace PelviMex
{
    /// <summary>
    /// A separately installed application the program works with.
    /// </summary>
    public interface IApplicationManager
    {
        bool IsInstalled { get; }

        string ExecutableLocation { get; }
    }
}

namespace PelviMex.State
{
    /// <summary>
    /// The SupportAssist Agent, found by its entry among the machine's installed programs: its
    /// version, and the executable the entry's icon names.
    /// </summary>
    public class SupportAssistAgentManager : IApplicationManager
    {
        private const string DisplayName = "SupportAssist Agent";
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        /// <summary>
        /// The installed agent's version, empty when it is not installed.
        /// </summary>
        public static string GetVersionInfo()
        {
            return ReadInstalledValue("DisplayVersion") ?? "";
        }

        public bool IsInstalled
        {
            get { return ExecutableLocation != null && File.Exists(ExecutableLocation); }
        }

        public string ExecutableLocation
        {
            get
            {
                string icon = ReadInstalledValue("DisplayIcon");
                return icon == null ? null : icon.Split(',')[0].Trim('"');
            }
        }

        private static string ReadInstalledValue(string name)
        {
            using (RegistryKey uninstall = Registry.LocalMachine.OpenSubKey(UninstallKey))
            {
                if (uninstall == null)
                {
                    return null;
                }
                foreach (string program in uninstall.GetSubKeyNames())
                {
                    using (RegistryKey entry = uninstall.OpenSubKey(program))
                    {
                        if (entry != null && DisplayName.Equals(entry.GetValue("DisplayName") as string))
                        {
                            return entry.GetValue(name) as string;
                        }
                    }
                }
            }
            return null;
        }
    }
}
