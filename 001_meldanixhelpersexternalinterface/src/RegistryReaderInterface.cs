using System;
using System.Collections.Generic;

namespace meldanix.helpers.externalinterfaces {
    /// <summary>
    /// This has the same parameter list as System.EventHandler, but it is a separate delegate type.
    /// An EventHandler instance cannot be passed where this type is expected.
    /// </summary>
    public delegate void PreStartEnumerationHandler(object source, EventArgs args);

    /// Interface to allow getting values from the registry with ease.
    public interface RegistryReaderInterface {

        /// \param   string key     Full path to the registry key in question (and "sub-keyname")
        /// \param   string value   Name of the value under that key ("valuename") to read
        /// \return  string         The value at the address \c key\\\c value requested. Can be an empty string if no value is there.
        string GetString(string key, string value);

        /// Reads values of all values and results on the present keys.
        /// \return A list of all keys (as a KeyValuePair<string, string>)
        List<KeyValuePair<string, string>> GetKeys();
    }
}
