/*
 * Lists script lifecycle event kinds, numbered from 0 in declaration order, and the event contract
 * that exposes one of them as Type.
 */
using meldanix.models.engine;

namespace meldanix.interfaces
{
    public enum ScriptEventType
    {
        SCRIPT_START, PASS_START, PASS_FINISHED, SCRIPT_ABORTING, SCRIPT_ABORTED,
        SCRIPT_MAX_TIME_EXCEEDED, SCRIPT_FINISHED, SCRIPT_EVENT,
        TEST_PROGRESS_MESSAGE, ENGINE_SHUTDOWN, SCRIPT_FINAL_SUMMARY,        
        MISSING_ITEM_TEST_RUN, SCRIPT_COMPLETED
    };

    public interface IScriptStateChangeEvent
    {
        ScriptEventType Type { get; }
    }
}
