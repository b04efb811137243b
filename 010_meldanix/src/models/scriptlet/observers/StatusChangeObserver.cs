using System.Collections.Generic;

namespace meldanix.models.scriptlet.observers
{
    /// <summary>
    /// Tells the registered delegates when a scriptlet's trigger or status has been (re)evaluated
    /// to something new.
    /// </summary>
    public static class StatusChangeObserver
    {
        public delegate void ScriptletChangedDelegate(Scriptlet script);

        private static readonly Dictionary<string, ScriptletChangedDelegate> observers_ = new Dictionary<string, ScriptletChangedDelegate>();

        /// <summary>
        /// Registering again under the same id replaces the delegate.
        /// </summary>
        public static void Register(string uniqueId, ScriptletChangedDelegate onChange)
        {
            lock (observers_)
            {
                observers_[uniqueId] = onChange;
            }
        }

        internal static void StatusChanged(Scriptlet script)
        {
            List<ScriptletChangedDelegate> observers;
            lock (observers_)
            {
                observers = new List<ScriptletChangedDelegate>(observers_.Values);
            }
            observers.ForEach(o => o(script));
        }
    }
}
