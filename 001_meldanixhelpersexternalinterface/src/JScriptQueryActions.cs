using System;


namespace meldanix.helpers.externalinterfaces {
    /// Specific non-Tonopah script interaction methods. Called from
    /// Tonopah script functions or methods for pre-processing and other
    /// operations. These interact with the device and MELVATO screen output
    /// as well as operate additional new actions defined in the "query.js"
    /// script itself.
    public interface JScriptQueryActions: JavaScriptProvider {
        /////////////////////////////////////////
        /// Method Prototypes

        /// \param  string  name    The name of the PelviMex screen (object) requested.
        /// \param  string  capability  The capability name requested.  Must be one of Capability constants in UICommunicationParameters.  Essentially the "alias" of the property needed, I suppose.
        /// \param  uint    index   Index of the window/item/instance requested (if the object expects to have multiple properties to query). Starts at 0.
        /// \param  string  properties Name of the property requested for properties that expect to have a Value and Result state.  Usually the "Name" of that item, or otherwise, a String constant as defined in UICommunicationParameters that is used to index what is desired (such as "NotRun" for "Status", or "None" for "NumStates")
        /// \param  string  optionalProperties Additional properties for the request.
        /// \return string  The value of the property requested.
        /// getDeviceProperties specifically for “windows” capabilities like
        /// "iFrame.window" vs. a "All Tests Score"
        /// This is better then default getDeviceUIProperty because it allows
        /// picking between a "value" or "result" of the DeviceUIProperty ...
        /// i.e. a DeviceUIProperty could have a value like "No" and a result
        /// like "PASS" for the "SMART" test results
        string getDeviceProperties(string name, string capability, uint index, string properties, string optionalProperties);

        /// Tests the existence of a registry key and any given valuename under it. Provide valuename as a blank string "" seeking a valuename to be blank.
        /// \param name The name of the object (screen) reading (from engine.js)
        /// \param key Registry "ParentName/keyName" to read under ("ParentName" consists of the base key up to the first backslash. Following the first slash is the keyname under that parent base key.
        string registryKey(string name, string key, string valueName);

        /// Runs a program with optional arguments ("like arguments")
        /// \param name The name of the object (screen) reading (from engine.js)
        /// \param programName The name requested (must match one of the actualname references in C++ non-viewable .varargs so we don't fork an errant program.
        string runProgram(string name, string programName, string arguments);

        /// <summary>
        /// Like the other members, this returns a string, so script callers always receive the
        /// attribute as text. Any class implementing this interface must also supply
        /// GetJavaScriptToExecute from JavaScriptProvider.
        /// </summary>
        string getAttribute(string name, string attribute);
    }
}
