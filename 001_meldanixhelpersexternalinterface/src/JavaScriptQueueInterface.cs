namespace meldanix.helpers.externalinterfaces {
    /// Interface to allow adding of javascript at any time.
    public interface JavaScriptQueueInterface:JavaScriptProvider {
        /// \param  code    A command string that should be executable in the script engine.
        void AddJavaScript(string code);
    }
}
