// Stand-in for the native library "CSharpcommon"'s WindowsSystem (not this program's code): facts of
// the running Windows system, from the framework (Mono emulates the registry).
using System;

namespace meldanix
{
    public static class WindowsSystem
    {
        public static bool isOsInSafeMode()
        {
            return System.Windows.Forms.SystemInformation.BootMode != System.Windows.Forms.BootMode.Normal;
        }

        /// <summary>Reads value of the registry key (a full path such as HKEY_LOCAL_MACHINE\SOFTWARE\...); false when it is absent.</summary>
        public static bool getRegistryStringValue(string key, string value, MeldanixStringReference result)
        {
            object found = Microsoft.Win32.Registry.GetValue(key, value, null);
            if (found == null)
            {
                return false;
            }
            result.setString(found.ToString());
            return true;
        }

        public static string getWindowsDirectory()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Windows);
        }

        public static string getWindowsSystemDirectory()
        {
            return Environment.SystemDirectory;
        }
    }
}
