using System;

namespace meldanix.helpers.externalinterfaces {
    /// Event Boundaries
    public enum ScriptEventType {
        /// <summary>
        /// Values are implicit and count up from 0, so SCRIPT_START is the default for an unset
        /// field. Add new members only at the end, or stored or compared numbers will shift.
        /// </summary>
        SCRIPT_START,              //!< Start of entire script
        PASS_START,                //!< Start of Pass
        PASS_FINISHED,             //!< End of Pass
        SCRIPT_ABORTING,           //!< Just before calling sleepingCancel()
        SCRIPT_ABORTED,            //!< Script aborted
        SCRIPT_MAX_TIME_EXCEEDED,  //!< Max time pertest exceeded
        SCRIPT_FINISHED,           //!< End of entire script
        SCRIPT_EVENT,              //!< Any other Script Status Changes we care about
        TEST_PROGRESS_MESSAGE,     //!< General progress messages that are only readable by some
        // tests (e.g. the UI would want to know, but not the
        // engine - sometimes occurs during UI sleeping when waiting
        // for hardware action).
        ENGINE_SHUTDOWN,           //!< Engine has initiated technician terminated shutdown.
        SCRIPT_FINAL_SUMMARY,      //!< The script is finished, and the engine has created and sent a final summary message.
        MISSING_ITEM_TEST_RUN          //!< Some option is incomplete or cannot be run ("handled" event). Currently, this is used only to alert the UI if a tech is trying to run "ConnectMode" offers when it's off.
    }

    /// <summary>
    /// Type is get-only, so a listener can read the kind of event but cannot change it.
    /// </summary>
    public interface ScriptStateChangeEventInterface {
        ScriptEventType Type { get; }
    }
}
