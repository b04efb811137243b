using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace appupdatercommon.utilities
{
    /// <summary>
    /// Reads the values and sub keys of one registry key.
    /// </summary>
    public class RegistryReader
    {
        private readonly Registry.Hive _hive;
        private readonly string _path;

        private RegistryReader(Registry.Hive hive, string path)
        {
            _hive = hive;
            _path = path;
        }

        /// <summary>
        /// True when the key exists.
        /// </summary>
        public static bool Exists(Registry.Hive hive, string path)
        {
            try
            {
                using (var key = Registry.Root(hive).OpenSubKey(path ?? "", false))
                {
                    return key != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// A reader of the key, or null when it does not exist or cannot be opened.
        /// </summary>
        public static RegistryReader Open(Registry.Hive hive, string path)
        {
            return Exists(hive, path) ? new RegistryReader(hive, path) : null;
        }

        /// <summary>
        /// The names of the key's values.
        /// </summary>
        public IList<string> Values
        {
            get { return Use(key => key == null ? new string[0] : key.GetValueNames()); }
        }

        /// <summary>
        /// The names of the key's sub keys.
        /// </summary>
        public IList<string> SubKeys
        {
            get { return Use(key => key == null ? new string[0] : key.GetSubKeyNames()); }
        }

        public T Read<T>(string name)
        {
            return Read(name, default(T));
        }

        /// <summary>
        /// The value converted to T, or defaultValue when it is missing or does not convert.
        /// </summary>
        public T Read<T>(string name, T defaultValue)
        {
            return Use(key =>
            {
                var value = key == null ? null : key.GetValue(name);
                if (value == null)
                {
                    return defaultValue;
                }
                if (value is T)
                {
                    return (T)value;
                }
                try
                {
                    return (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    return defaultValue;
                }
            });
        }

        private TResult Use<TResult>(Func<RegistryKey, TResult> func)
        {
            try
            {
                using (var key = Registry.Root(_hive).OpenSubKey(_path, false))
                {
                    return func(key);
                }
            }
            catch (Exception)
            {
                return func(null);
            }
        }
    }
}
