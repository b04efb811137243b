using System;

namespace appupdatercommon.utilities
{
    /// <summary>
    /// The registry hives the readers and writers open, and the mapping of hive names to them.
    /// </summary>
    public static class Registry
    {
        public enum Hive
        {
            LocalMachine,
            CurrentUser,
            ClassesRoot,
            Users,
            HKLM = LocalMachine,
            LOCAL_MACHINE = LocalMachine
        }

        /// <summary>
        /// Maps a hive name (HKEY_LOCAL_MACHINE, HKLM, ...) to its hive; null when it names none.
        /// </summary>
        public static Hive? GetHive(string name)
        {
            switch ((name ?? "").ToUpperInvariant())
            {
                case "HKEY_LOCAL_MACHINE":
                case "HKLM":
                    return Hive.LocalMachine;
                case "HKEY_CURRENT_USER":
                case "HKCU":
                    return Hive.CurrentUser;
                case "HKEY_CLASSES_ROOT":
                case "HKCR":
                    return Hive.ClassesRoot;
                case "HKEY_USERS":
                case "HKU":
                    return Hive.Users;
                default:
                    return null;
            }
        }

        internal static Microsoft.Win32.RegistryKey Root(Hive hive)
        {
            switch (hive)
            {
                case Hive.CurrentUser:
                    return Microsoft.Win32.Registry.CurrentUser;
                case Hive.ClassesRoot:
                    return Microsoft.Win32.Registry.ClassesRoot;
                case Hive.Users:
                    return Microsoft.Win32.Registry.Users;
                default:
                    return Microsoft.Win32.Registry.LocalMachine;
            }
        }
    }
}
