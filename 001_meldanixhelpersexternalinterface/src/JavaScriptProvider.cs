namespace meldanix.helpers.externalinterfaces {
    /// Some fuctions are secondary Javascripts that can be run by createing another class
    /// that inherits from this one.
    public interface JavaScriptProvider {
        /// We combine multiple scriptlets and javascripts w/ this function
        /// \returns A string of Javascripts and required scriptlets that have all been combined into one long Javascript block, ready to be executed.
        string GetJavaScriptToExecute();
    }
}
