/*
 * Turns asapi TestRunObserver callbacks into one .NET event. Each override logs its own name and,
 * when subscribers exist, logs again and raises OnTestStateChanged with TestStateChangeArgs
 * pairing the TestRunInfo with that callback's TestRunEventType. Handlers run synchronously on the
 * calling thread. Because nothing here catches, an exception from a subscriber reaches the engine
 * code that made the callback unchanged.
 */
using System;
using meldanix.interfaces;

namespace meldanix.models.engine
{
    using asapi;

    public class TestRunObserverWrapper : TestRunObserver
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(TestRunObserverWrapper));

        public override void handleTestStart(TestRunInfo testRun)
        {
            LOG.Debug("On handleTestStart");

            // The second debug line appears only when at least one handler is subscribed, so the
            // log shows whether anyone received the event.
            if (onTestStateChange != null)
            {
                LOG.Debug("Calling Delegate");
                onTestStateChange(this, new TestStateChangeArgs(testRun, TestRunEventType.TESTING_START));
            }
        }

        public override void handleTestAborting(TestRunInfo testRun)
        {
            LOG.Debug("On handleTestAborting");

            if (onTestStateChange != null)
            {
                LOG.Debug("Calling Delegate");
                onTestStateChange(this, new TestStateChangeArgs(testRun, TestRunEventType.TESTING_ABORTING));
            }
        }

        public override void handleTestAborted(TestRunInfo testRun)
        {
            LOG.Debug("On handleTestAborted");

            if (onTestStateChange != null)
            {
                LOG.Debug("Calling Delegate");
                onTestStateChange(this, new TestStateChangeArgs(testRun, TestRunEventType.TESTING_ABORTED));
            }
        }

        public override void handleTestFinished(TestRunInfo testRun)
        {
            LOG.Debug("On handleTestFinished");

            if (onTestStateChange != null)
            {
                LOG.Debug("Calling Delegate");
                onTestStateChange(this, new TestStateChangeArgs(testRun, TestRunEventType.TESTING_FINISHED));
            }
        }

        /// <summary>
        /// Raised with its own Type, TESTING_NOT_STARTED, which is separate from the aborted and
        /// finished values.
        /// </summary>
        public override void handleTestNotStarted(TestRunInfo testRun)
        {
            LOG.Debug("On handleTestNotStarted");

            if (onTestStateChange != null)
            {
                LOG.Debug("Calling Delegate");
                onTestStateChange(this, new TestStateChangeArgs(testRun, TestRunEventType.TESTING_NOT_STARTED));
            }
        }

        public override void handleTestEvent(TestRunInfo testRun)
        {
            LOG.Debug("On handleTestEvent");

            if (onTestStateChange != null)
            {
                LOG.Debug("Calling Delegate");
                onTestStateChange(this, new TestStateChangeArgs(testRun, TestRunEventType.TEST_EVENT));
            }
        }

        public override void handleTestPercentComplete(TestRunInfo testRun)
        {
            LOG.Debug("On handleTestPercentComplete");

            if (onTestStateChange != null)
            {
                LOG.Debug("Calling Delegate");
                onTestStateChange(this, new TestStateChangeArgs(testRun, TestRunEventType.TEST_PERCENT_COMPLETE));
            }
        }

        /// <summary>
        /// Uses TestRunEventType.TEST_PROGRESS_MESSAGE, which is a different enum from the
        /// ScriptEventType value of the same name in ScriptObserverWrapper.
        /// </summary>
        public override void handleTestProgressMessage(TestRunInfo testRun)
        {
            LOG.Debug("On handleTestProgressMessage");

            if (onTestStateChange != null)
            {
                LOG.Debug("Calling Delegate");
                onTestStateChange(this, new TestStateChangeArgs(testRun, TestRunEventType.TEST_PROGRESS_MESSAGE));
            }
        }

        /// <summary>
        /// The public event is OnTestStateChanged and this backing event is onTestStateChange. Add
        /// and remove forward to it, so handlers combine into one multicast delegate run in
        /// subscription order.
        /// </summary>
        private event TestRunObserverEventHandlerDelegate onTestStateChange;
        public event TestRunObserverEventHandlerDelegate OnTestStateChanged
        {
            add { onTestStateChange += value; }
            remove { onTestStateChange -= value; }
        }
    }
}
