/*
 * Turns each asapi ScriptObserver callback into one .NET event. Every override builds
 * ScriptStateChangeEventArgs holding the Script and a ScriptEventType that names the callback,
 * then raises OnScriptStateChange synchronously on the thread that made the callback. Subscribers
 * can tell callbacks apart only by Type. Any exception from a subscriber is logged in full and
 * replaced by an ApplicationException thrown back to whoever called the override. Most overrides
 * log a debug line first; the script event, progress message and final summary callbacks do not.
 */
using System;

namespace meldanix.models.engine
{
    using asapi;
    using meldanix.interfaces;

    public class ScriptObserverWrapper : ScriptObserver
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ScriptObserverWrapper));

        public override void handleScriptStart(Script script)
        {
            LOG.Debug("Script started.");

            try
            {
                // Copying the delegate to a local means a subscriber removed between the check and
                // the call cannot turn the invocation into a call on null.
                var handler = onScriptStateChange;
                if (handler != null) handler(this, new ScriptStateChangeEventArgs(script, ScriptEventType.SCRIPT_START));
            }
            catch (System.Exception exc)
            {
                string msg = "ScriptObserverWrapper::handleScriptStart {0}" + exc.Message;
                LOG.Error(exc.ToString());
                // The new exception keeps only the message text and no inner exception, so the
                // original stack trace survives only in the log line above.
                throw new System.ApplicationException(msg);
            }
        }

        public override void handlePassStart(Script script)
        {
            LOG.Debug("Script pass started.");

            try
            {
                var handler = onScriptStateChange;
                if (handler != null) handler(this, new ScriptStateChangeEventArgs(script, ScriptEventType.PASS_START));
            }
            catch (System.Exception exc)
            {
                string msg = "ScriptObserverWrapper::handlePassStart {0}" + exc.Message;
                LOG.Error(exc.ToString());
                throw new System.ApplicationException(msg);
            }
        }

        public override void handlePassFinished(Script script)
        {
            LOG.Debug("Script pass finished.");

            try
            {
                var handler = onScriptStateChange;
                if (handler != null) handler(this, new ScriptStateChangeEventArgs(script, ScriptEventType.PASS_FINISHED));
            }
            catch (System.Exception exc)
            {
                string msg = "ScriptObserverWrapper::handlePassFinished {0}" + exc.Message;
                LOG.Error(exc.ToString());
                throw new System.ApplicationException(msg);
            }
        }

        /// <summary>
        /// Aborting and aborted are two callbacks with separate Types, SCRIPT_ABORTING and
        /// SCRIPT_ABORTED, so a subscriber receives one event for each.
        /// </summary>
        public override void handleScriptAborting(Script script)
        {
            LOG.Debug("Script aborting.");

            try
            {
                var handler = onScriptStateChange;
                if (handler != null) handler(this, new ScriptStateChangeEventArgs(script, ScriptEventType.SCRIPT_ABORTING));
            }
            catch (System.Exception exc)
            {
                string msg = "ScriptObserverWrapper::handleScriptAborting {0}" + exc.Message;
                LOG.Error(exc.ToString());
                throw new System.ApplicationException(msg);
            }
        }

        public override void handleScriptAborted(Script script)
        {
            LOG.Debug("Script aborted.");

            try
            {
                var handler = onScriptStateChange;
                if (handler != null) handler(this, new ScriptStateChangeEventArgs(script, ScriptEventType.SCRIPT_ABORTED));
            }
            catch (System.Exception exc)
            {
                string msg = "ScriptObserverWrapper::handleScriptAborted {0}" + exc.Message;
                LOG.Error(exc.ToString());
                throw new System.ApplicationException(msg);
            }
        }

        public override void handleScriptMaxTimeExceeded(Script script)
        {
            LOG.Debug("Script max time exceeded.");

            try
            {
                var handler = onScriptStateChange;
                // Only an event is raised with SCRIPT_MAX_TIME_EXCEEDED; nothing here stops the
                // script, so any reaction is up to subscribers.
                if (handler != null) handler(this, new ScriptStateChangeEventArgs(script, ScriptEventType.SCRIPT_MAX_TIME_EXCEEDED));
            }
            catch (System.Exception exc)
            {
                string msg = "ScriptObserverWrapper::handleScriptMaxTimeExceeded {0}" + exc.Message;
                LOG.Error(exc.ToString());
                throw new System.ApplicationException(msg);
            }
        }

        public override void handleScriptFinished(Script script)
        {
            // Here the debug log sits inside the try, so an exception from the logger is also
            // wrapped and rethrown.
            try
            {
                LOG.Debug("Script finished.");

                var handler = onScriptStateChange;
                if (handler != null) handler(this, new ScriptStateChangeEventArgs(script, ScriptEventType.SCRIPT_FINISHED));
            }
            catch (System.Exception exc)
            {
                string msg = "ScriptObserverWrapper::handleScriptFinished {0}" + exc.Message;
                LOG.Error(exc.ToString());
                throw new System.ApplicationException(msg);
            }
        }

        public override void handleScriptEvent(Script script)
        {
            try
            {
                var handler = onScriptStateChange;
                if (handler != null) handler(this, new ScriptStateChangeEventArgs(script, ScriptEventType.SCRIPT_EVENT));
            }
            catch (System.Exception exc)
            {
                string msg = "ScriptObserverWrapper::handleScriptEvent {0}" + exc.Message;
                LOG.Error(exc.ToString());
                throw new System.ApplicationException(msg);
            }
        }

        public override void handleTestProgressMessage(Script script)
        {
            try
            {
                var handler = onScriptStateChange;
                // Uses ScriptEventType.TEST_PROGRESS_MESSAGE, which is a different enum from the
                // TestRunEventType value of the same name in TestRunObserverWrapper.
                if (handler != null) handler(this, new ScriptStateChangeEventArgs(script, ScriptEventType.TEST_PROGRESS_MESSAGE));
            }
            catch (System.Exception exc)
            {
                string msg = "ScriptObserverWrapper::handleTestProgressMessage {0}" + exc.Message;
                LOG.Error(exc.ToString());
                throw new System.ApplicationException(msg);
            }
        }

        public override void handleEngineShutDown(Script script)
        {
            LOG.Debug("The engine has shut down.  ");

            try
            {
                var handler = onScriptStateChange;
                // Engine shutdown arrives through the same event as script callbacks, so
                // subscribers see it as one more Type value.
                if (handler != null) handler(this, new ScriptStateChangeEventArgs(script, ScriptEventType.ENGINE_SHUTDOWN));
            }
            catch (System.Exception exc)
            {
                string msg = "ScriptObserverWrapper::handleEngineShutdown {0}" + exc.Message;
                LOG.Error(exc.ToString());
                throw new System.ApplicationException(msg);
            }
        }

        public override void handleScriptFinalSummary(Script script)
        {
            try
            {
                var handler = onScriptStateChange;
                if (handler != null) handler(this, new ScriptStateChangeEventArgs(script, ScriptEventType.SCRIPT_FINAL_SUMMARY));
            }
            catch (System.Exception exc)
            {
                string msg = "ScriptObserverWrapper::handleScriptFinalSummary {0}" + exc.Message;
                LOG.Error(exc.ToString());
                throw new System.ApplicationException(msg);
            }
        }

        public override void handleMissingItemForTestRun(Script script, string itemDescription)
        {
            // The description is logged before subscribers run, so it is recorded even if one of
            // them throws.
            LOG.Debug("missing xml script item: " + itemDescription);

            try
            {
                var handler = onScriptStateChange;
                // This is the only override that uses the three-argument constructor; in every
                // other event ItemDescription stays null.
                if (handler != null) handler(this, new ScriptStateChangeEventArgs(script, itemDescription, ScriptEventType.MISSING_ITEM_TEST_RUN));
            }
            catch (System.Exception exc)
            {
                string msg = "ScriptObserverWrapper::handleScriptMissingItemForTestRun {0}" + exc.Message;
                LOG.Error(exc.ToString());
                throw new System.ApplicationException(msg);
            }
        }


        public override void handleScriptCompleted(Script script)
        {
            LOG.Debug("Script completed.");

            try
            {
                var handler = onScriptStateChange;
                // SCRIPT_COMPLETED is a separate Type from the SCRIPT_FINISHED raised by
                // handleScriptFinished, so subscribers must pick which one to react to.
                if (handler != null) handler(this, new ScriptStateChangeEventArgs(script, ScriptEventType.SCRIPT_COMPLETED));
            }
            catch (System.Exception exc)
            {
                string msg = "ScriptObserverWrapper::handleScriptCompleted {0}" + exc.Message;
                LOG.Error(exc.ToString());
                throw new System.ApplicationException(msg);
            }
        }

        /// <summary>
        /// OnScriptStateChange forwards add and remove to this private event, so all subscribers
        /// combine into one multicast delegate called in subscription order. If one throws, the
        /// rest are skipped for that callback and the catch blocks above apply.
        /// </summary>
        private event ScriptObserverEventHandlerDelegate onScriptStateChange;
        public event ScriptObserverEventHandlerDelegate OnScriptStateChange
        {
            add { onScriptStateChange += value; }
            remove { onScriptStateChange -= value; }

        }

    }
}
