using System;
using System.Collections.Generic;
using System.Reflection;

namespace meldanix.models.scriptlet.customproperties
{
    /// <summary>
    /// Reaches a custom property by name: the public static method of that name, taking the
    /// reload delegate last, of a class of the custom property namespaces. "Name:argument" passes
    /// the argument first (a Category by its name, or a string). The add-ons name some properties
    /// otherwise than their methods.
    /// </summary>
    public static class CustomPropertyHandler
    {
        private static readonly string[] namespaces_ = { "meldanix.models.scriptlet.customproperties", "meldanix.models.sysinfo.custom", "meldanix.models.test" };

        private static readonly Dictionary<string, string> methods_ = new Dictionary<string, string>
        {
            { "FingerprintReaderAvailable", "HasSupportedReader" }, { "FingerprintReaderSoftwareInstalled", "SupportSoftwareInstalled" },
            { "FingerprintReaderEnrolled", "IsEnrolled" }, { "WWANPresent", "IsWWANPresent" }, { "WWANActivated", "IsWWANActivated" },
            { "OOBEDate", "Date" }, { "SettingsCountry", "CountryFromSettings" }, { "LocalizedSettingsCountry", "LocalizedCountryFromSettings" }
        };

        /// <summary>
        /// The property's value as text; onReload is run when it changes. Null when there is no
        /// such property or no value yet (callers register for updates through this call).
        /// </summary>
        public static string HandleCustomProperty(string property, PelviMex.ExecuteOperationDelegate onReload)
        {
            string[] parts = property.Split(new char[] { ':' }, 2);
            if (methods_.ContainsKey(parts[0]))
            {
                parts[0] = methods_[parts[0]];
            }
            Type[] types;
            try
            {
                types = typeof(CustomPropertyHandler).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // The WPF types cannot be loaded where WPF is missing; the others can.
                types = e.Types;
            }
            foreach (Type type in types)
            {
                if (type == null || Array.IndexOf(namespaces_, type.Namespace) < 0)
                {
                    continue;
                }
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    if (method.Name != parts[0] || parameters.Length != parts.Length || parameters[parameters.Length - 1].ParameterType != typeof(PelviMex.ExecuteOperationDelegate))
                    {
                        continue;
                    }
                    object[] arguments = parts.Length == 1 ? new object[] { onReload }
                        : new object[] { parameters[0].ParameterType == typeof(Category) ? (object)Category.Lookup(parts[1]) : parts[1], onReload };
                    try
                    {
                        object value = method.Invoke(null, arguments);
                        return value == null ? null : value.ToString();
                    }
                    catch (TargetInvocationException e)
                    {
                        if (e.InnerException is PropertyNotAvailableException)
                        {
                            return null;
                        }
                        throw;
                    }
                }
            }
            return null;
        }
    }
}
