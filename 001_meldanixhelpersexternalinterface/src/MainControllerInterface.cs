/*
 * Declares what a main controller offers callers: checks for the main UI thread, dispatch of
 * delegates, untyped access to a code runner and a scriptlet loader, event registration, and
 * command-line and exit state.
 */
namespace meldanix.helpers.externalinterfaces {
    public interface MainControllerInterface {
        void AssertIsMainUIThread();
        bool IsMainUIThread { get; }
        /// <summary>
        /// The return type is object, so callers must cast the result to use it.
        /// </summary>
        object DynamicCodeRunnerAsObject();
        void Invoke(ExecuteOperationDelegate eod);
        void QueueAsynchronousProcess(ExecuteOperationDelegate eod);
        object ScriptletLoaderAsObject();

        void RegisterAllOffersLoadedEventUnsafe(string source, ExecuteOperationWithArg evt);


        bool GetCommandLineOptionFromString( string option );
        bool IsAppRunningInBackground();
        bool UseScriptlets1 { get; }


        bool ExitInitiated { get; }
    }
}
