namespace meldanix.models.scriptlet
{
    /// <summary>
    /// A view that shows scriptlets. A category's load callback may return one; it is then told
    /// when a scriptlet of the category changes its trigger.
    /// </summary>
    public interface ScriptletDisplayer
    {
        /// <summary>
        /// Called on the main thread with the Scriptlet whose trigger changed.
        /// </summary>
        void ScriptletTriggerValueChanged(object scriptlet, bool newValue);

        string GetWebPageContentsForDebugging();
    }
}
