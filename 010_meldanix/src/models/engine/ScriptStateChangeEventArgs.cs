/*
 * Event data for ScriptObserverWrapper: the Script from the callback, the ScriptEventType, and an
 * item description that only the three-argument constructor sets, otherwise null. All members are
 * public and writable.
 */
namespace meldanix.models.engine
{
    using System;
    using asapi;
    using meldanix.interfaces;

    public class ScriptStateChangeEventArgs : EventArgs, IScriptStateChangeEvent
    {
        private ScriptEventType type_;
        public Script ScriptState;
        public string ItemDescription;

        public ScriptEventType Type { get { return this.type_; } set { this.type_ = value; } }

        public ScriptStateChangeEventArgs(Script script, ScriptEventType type)
        {
            this.ScriptState = script;
            this.Type = type;
        }

        public ScriptStateChangeEventArgs(Script script, string itemDescription, ScriptEventType type)
        {
            this.ScriptState = script;
            ItemDescription = itemDescription;
            this.Type = type;
        }

    }
}
