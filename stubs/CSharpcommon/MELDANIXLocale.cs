// Stand-in for the native library "CSharpcommon"'s locale (not this program's code): language,
// customer and variant. The global locale is read from the settings of module "locale"
// (Resources\locale.settings: language, customer, variant).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace meldanix
{
    public class MELDANIXLocale
    {
        private static MELDANIXLocale globalLocale;
        private readonly IntPtr handle;
        private readonly Language language;
        private readonly string customer;
        private readonly string variant;

        public MELDANIXLocale(Language language, string customer, string variant)
        {
            this.language = language;
            this.customer = customer;
            this.variant = variant;
            handle = SwigHandles.New(this);
        }

        ~MELDANIXLocale()
        {
            SwigHandles.Delete(handle);
        }

        internal static HandleRef getCPtr(MELDANIXLocale obj)
        {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : new HandleRef(obj, obj.handle);
        }

        public static MELDANIXLocale getGlobalLocale()
        {
            if (globalLocale == null)
            {
                globalLocale = new MELDANIXLocale(Language.getConstantByString(LocaleSetting("language", "en")), LocaleSetting("customer", "default"), LocaleSetting("variant", "default"));
            }
            return globalLocale;
        }

        private static string LocaleSetting(string key, string fallback)
        {
            MeldanixStringReference value = new MeldanixStringReference();
            return Resource.getSetting("locale", key, value) ? value.toString() : fallback;
        }

        public Language getLanguage()
        {
            return language;
        }

        public string getCustomer()
        {
            return customer;
        }

        public string getVariant()
        {
            return variant;
        }

        /// <summary>
        /// The most specific existing file of dir\name[_customer[_variant]][_language]ext, or "" when
        /// there is none.
        /// </summary>
        public static string getExistingLocaleBasedFile(string dir, string name, string ext, MELDANIXLocale locale)
        {
            string lang = locale.getLanguage().toString();
            string[] candidates =
            {
                name + "_" + locale.customer + "_" + locale.variant + "_" + lang,
                name + "_" + locale.customer + "_" + locale.variant,
                name + "_" + locale.customer + "_" + lang,
                name + "_" + locale.customer,
                name + "_" + lang,
                name,
            };
            foreach (string candidate in candidates)
            {
                string path = Path.Combine(SwigHandles.LocalPath(dir), candidate.Replace("__", "_").TrimEnd('_') + ext);
                if (File.Exists(path))
                {
                    return path;
                }
            }
            return "";
        }
    }
}
