/*
 * Event data for TestRunObserverWrapper, pairing the TestRunInfo from an engine callback with the
 * TestRunEventType naming that callback; both properties stay publicly settable after
 * construction.
 */
namespace meldanix.models.engine
{
    using System;
    using asapi;
    using meldanix.interfaces;

    public class TestStateChangeArgs : EventArgs, ITestStateArgs
    {
        TestRunEventType type_;
        TestRunInfo testRunInfo_;

        public TestRunEventType Type { get { return this.type_; } set { this.type_ = value; } }
        public TestRunInfo TestRunInfo { get { return this.testRunInfo_; } set { this.testRunInfo_ = value; } }

        public TestStateChangeArgs(TestRunInfo testInfo, TestRunEventType type)
        {
            this.TestRunInfo = testInfo;
            this.Type = type;
        }
    }
}
