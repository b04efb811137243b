// Stand-in for the native library "CSharpcommon" behind the SWIG proxies Resource and ScopedResource
// (not this program's code): the settings and strings database, read from plain text files.
// A module's settings are the lines "key=value" of <dir>\<module>.settings, its strings those of
// <dir>\<module>.<language>.strings (falling back to English); lines starting with '#' are comments.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace meldanix
{
    internal static class CSharpcommonPINVOKE
    {
        public class SWIGPendingException : meldanix.SwigPendingException
        {
        }

        /// <summary>The resource files of one directory (the default database or a scoped one).</summary>
        internal class ResourceDb
        {
            private const string FallbackLanguage = "en";
            private readonly string directory;
            private readonly string fileName;
            private readonly Dictionary<string, Dictionary<string, string>> files = new Dictionary<string, Dictionary<string, string>>();

            public ResourceDb(string directory, string fileName)
            {
                this.directory = SwigHandles.LocalPath(directory ?? "");
                this.fileName = fileName;
            }

            public string Directory
            {
                get { return directory; }
            }

            public bool GetSetting(string baseName, string key, out string value)
            {
                return Read(FileOf(baseName) + ".settings").TryGetValue(key, out value);
            }

            public bool GetString(string baseName, string key, MELDANIXLocale locale, IntPtr tokenValues, out string value)
            {
                string language = (locale ?? MELDANIXLocale.getGlobalLocale()).getLanguage().toString();
                if (!Read(FileOf(baseName) + "." + language + ".strings").TryGetValue(key, out value)
                    && !Read(FileOf(baseName) + "." + FallbackLanguage + ".strings").TryGetValue(key, out value))
                {
                    return false;
                }
                Dictionary<string, string> tokens = SwigHandles.Get<Dictionary<string, string>>(tokenValues);
                if (tokens != null)
                {
                    foreach (KeyValuePair<string, string> token in tokens)
                    {
                        value = value.Replace("{" + token.Key + "}", token.Value);
                    }
                }
                return true;
            }

            /// <summary>The languages that have a strings file of module cui.</summary>
            public List<string> Languages()
            {
                if (!System.IO.Directory.Exists(directory))
                {
                    return new List<string>();
                }
                return System.IO.Directory.GetFiles(directory, "cui.*.strings")
                    .Select(f => Path.GetFileNameWithoutExtension(f).Substring(4)).ToList();
            }

            private string FileOf(string baseName)
            {
                return fileName != null ? Path.GetFileNameWithoutExtension(fileName) : baseName;
            }

            private Dictionary<string, string> Read(string name)
            {
                lock (files)
                {
                    Dictionary<string, string> entries;
                    if (files.TryGetValue(name, out entries))
                    {
                        return entries;
                    }
                    entries = new Dictionary<string, string>();
                    string path = Path.Combine(directory, name);
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                        {
                            int eq = line.IndexOf('=');
                            if (eq > 0 && !line.StartsWith("#"))
                            {
                                entries[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                            }
                        }
                    }
                    files[name] = entries;
                    return entries;
                }
            }
        }

        private static ResourceDb defaultDb = new ResourceDb("Resources", null);

        private static ResourceDb Db(HandleRef scoped)
        {
            return SwigHandles.Get<ResourceDb>(scoped);
        }

        private static bool Output(HandleRef output, bool found, string value)
        {
            MeldanixStringReference reference = SwigHandles.Get<MeldanixStringReference>(output);
            if (found && reference != null)
            {
                reference.setString(value);
            }
            return found;
        }

        private static bool Setting(ResourceDb db, string baseName, string key, HandleRef output)
        {
            string value;
            return Output(output, db.GetSetting(baseName, key, out value), value);
        }

        private static bool Str(ResourceDb db, string baseName, string key, HandleRef output, HandleRef tokens, HandleRef locale)
        {
            string value;
            return Output(output, db.GetString(baseName, key, SwigHandles.Get<MELDANIXLocale>(locale), tokens.Handle, out value), value);
        }

        private static IntPtr Str(ResourceDb db, string baseName, string key, HandleRef tokens, HandleRef locale)
        {
            string value;
            db.GetString(baseName, key, SwigHandles.Get<MELDANIXLocale>(locale), tokens.Handle, out value);
            return SwigHandles.New(value ?? "");
        }

        private static readonly HandleRef None = new HandleRef(null, IntPtr.Zero);

        public static void delete_Resource(HandleRef jarg1)
        {
            SwigHandles.Delete(jarg1);
        }

        public static bool Resource_getString__SWIG_0(string baseName, string key, HandleRef output, HandleRef locale)
        {
            return Str(defaultDb, baseName, key, output, None, locale);
        }

        public static bool Resource_getString__SWIG_1(string baseName, string key, HandleRef output)
        {
            return Str(defaultDb, baseName, key, output, None, None);
        }

        public static bool Resource_getString__SWIG_2(string baseName, string key, HandleRef output, HandleRef tokens, HandleRef locale)
        {
            return Str(defaultDb, baseName, key, output, tokens, locale);
        }

        public static bool Resource_getString__SWIG_3(string baseName, string key, HandleRef output, HandleRef tokens)
        {
            return Str(defaultDb, baseName, key, output, tokens, None);
        }

        public static IntPtr Resource_getString__SWIG_4(string baseName, string key, HandleRef locale)
        {
            return Str(defaultDb, baseName, key, None, locale);
        }

        public static IntPtr Resource_getString__SWIG_5(string baseName, string key)
        {
            return Str(defaultDb, baseName, key, None, None);
        }

        public static IntPtr Resource_getString__SWIG_6(string baseName, string key, HandleRef tokens, HandleRef locale)
        {
            return Str(defaultDb, baseName, key, tokens, locale);
        }

        public static IntPtr Resource_getString__SWIG_7(string baseName, string key, HandleRef tokens)
        {
            return Str(defaultDb, baseName, key, tokens, None);
        }

        public static bool Resource_getSetting__SWIG_0(string baseName, string key, HandleRef output, HandleRef locale)
        {
            return Setting(defaultDb, baseName, key, output);
        }

        public static bool Resource_getSetting__SWIG_1(string baseName, string key, HandleRef output)
        {
            return Setting(defaultDb, baseName, key, output);
        }

        public static bool Resource_getSetting__SWIG_2(string baseName, string key, HandleRef output, HandleRef tokens, HandleRef locale)
        {
            return Setting(defaultDb, baseName, key, output);
        }

        public static bool Resource_getSetting__SWIG_3(string baseName, string key, HandleRef output, HandleRef tokens)
        {
            return Setting(defaultDb, baseName, key, output);
        }

        public static bool Resource_getDefaultValue(string baseName, string key, HandleRef output)
        {
            return Setting(defaultDb, baseName, key, output);
        }

        public static void Resource_changeDefaultDatabaseDirectory(string path)
        {
            defaultDb = new ResourceDb(path, null);
        }

        public static IntPtr Resource_getDefaultDatabaseDirectory()
        {
            return SwigHandles.New(defaultDb.Directory);
        }

        public static IntPtr Resource_getDatabaseSupportedLanguages()
        {
            return SwigHandles.New(defaultDb.Languages());
        }

        public static IntPtr new_ScopedResource__SWIG_0(string resourceDirectory, string resourceFileName)
        {
            return SwigHandles.New(new ResourceDb(resourceDirectory, resourceFileName));
        }

        public static IntPtr new_ScopedResource__SWIG_1(string resourceDirectory)
        {
            return SwigHandles.New(new ResourceDb(resourceDirectory, null));
        }

        public static void delete_ScopedResource(HandleRef jarg1)
        {
            SwigHandles.Delete(jarg1);
        }

        public static bool ScopedResource_getString__SWIG_0(HandleRef self, string baseName, string key, HandleRef output, HandleRef locale)
        {
            return Str(Db(self), baseName, key, output, None, locale);
        }

        public static bool ScopedResource_getString__SWIG_1(HandleRef self, string baseName, string key, HandleRef output)
        {
            return Str(Db(self), baseName, key, output, None, None);
        }

        public static bool ScopedResource_getString__SWIG_2(HandleRef self, string baseName, string key, HandleRef output, HandleRef tokens, HandleRef locale)
        {
            return Str(Db(self), baseName, key, output, tokens, locale);
        }

        public static bool ScopedResource_getString__SWIG_3(HandleRef self, string baseName, string key, HandleRef output, HandleRef tokens)
        {
            return Str(Db(self), baseName, key, output, tokens, None);
        }

        public static IntPtr ScopedResource_getString__SWIG_4(HandleRef self, string baseName, string key, HandleRef locale)
        {
            return Str(Db(self), baseName, key, None, locale);
        }

        public static IntPtr ScopedResource_getString__SWIG_5(HandleRef self, string baseName, string key)
        {
            return Str(Db(self), baseName, key, None, None);
        }

        public static IntPtr ScopedResource_getString__SWIG_6(HandleRef self, string baseName, string key, HandleRef tokens, HandleRef locale)
        {
            return Str(Db(self), baseName, key, tokens, locale);
        }

        public static IntPtr ScopedResource_getString__SWIG_7(HandleRef self, string baseName, string key, HandleRef tokens)
        {
            return Str(Db(self), baseName, key, tokens, None);
        }

        public static bool ScopedResource_getSetting__SWIG_0(HandleRef self, string baseName, string key, HandleRef output, HandleRef locale)
        {
            return Setting(Db(self), baseName, key, output);
        }

        public static bool ScopedResource_getSetting__SWIG_1(HandleRef self, string baseName, string key, HandleRef output)
        {
            return Setting(Db(self), baseName, key, output);
        }

        public static bool ScopedResource_getSetting__SWIG_2(HandleRef self, string baseName, string key, HandleRef output, HandleRef tokens, HandleRef locale)
        {
            return Setting(Db(self), baseName, key, output);
        }

        public static bool ScopedResource_getSetting__SWIG_3(HandleRef self, string baseName, string key, HandleRef output, HandleRef tokens)
        {
            return Setting(Db(self), baseName, key, output);
        }

        public static bool ScopedResource_getDefaultValue(HandleRef self, string baseName, string key, HandleRef output)
        {
            return Setting(Db(self), baseName, key, output);
        }
    }
}
