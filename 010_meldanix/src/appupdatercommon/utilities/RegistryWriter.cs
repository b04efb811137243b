using System;
using Microsoft.Win32;

namespace appupdatercommon.utilities
{
    /// <summary>
    /// Writes and deletes the values and sub keys of one registry key, creating the key.
    /// </summary>
    public class RegistryWriter
    {
        private readonly Registry.Hive _hive;
        private readonly string _path;

        private RegistryWriter(Registry.Hive hive, string path, bool keyCreated)
        {
            _hive = hive;
            _path = path;
            KeyCreated = keyCreated;
        }

        /// <summary>
        /// True when Open created the key.
        /// </summary>
        public bool KeyCreated { get; private set; }

        /// <summary>
        /// A writer of the key, created when missing; null when it cannot be opened for writing.
        /// </summary>
        public static RegistryWriter Open(Registry.Hive hive, string path)
        {
            try
            {
                var existed = RegistryReader.Exists(hive, path);
                using (var key = Registry.Root(hive).CreateSubKey(path))
                {
                    return key == null ? null : new RegistryWriter(hive, path, !existed);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public bool Write<T>(string name, T value)
        {
            return Write(name, value, null);
        }

        public bool Write<T>(string name, T value, RegistryValueKind? kind)
        {
            return Use(key =>
            {
                if (kind.HasValue)
                {
                    key.SetValue(name, value, kind.Value);
                }
                else
                {
                    key.SetValue(name, value);
                }
            });
        }

        public bool DeleteValue(string name)
        {
            return Use(key => key.DeleteValue(name, false));
        }

        /// <summary>
        /// Deletes the sub key with all it holds; a name that starts with the writer's own path is
        /// taken from the hive's root.
        /// </summary>
        public bool DeleteKey(string name)
        {
            var path = name == _path || name.StartsWith(_path + "\\", StringComparison.OrdinalIgnoreCase) ? name : _path + "\\" + name;
            try
            {
                Registry.Root(_hive).DeleteSubKeyTree(path, false);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes the writer's own key with all it holds.
        /// </summary>
        public bool DeleteSelf()
        {
            try
            {
                Registry.Root(_hive).DeleteSubKeyTree(_path, false);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool Use(Action<RegistryKey> action)
        {
            try
            {
                using (var key = Registry.Root(_hive).CreateSubKey(_path))
                {
                    action(key);
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
