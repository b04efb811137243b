/*
 * Lists test run event kinds and the argument contract that pairs one kind with its TestRunInfo.
 */
using asapi;

namespace meldanix.interfaces
{
    public enum TestRunEventType
    {
        TESTING_START, TESTING_ABORTING, TESTING_ABORTED, TESTING_FINISHED, TESTING_NOT_STARTED,
        TEST_EVENT, TEST_PERCENT_COMPLETE, TEST_PROGRESS_MESSAGE
    };

    public interface ITestStateArgs 
    {
        TestRunEventType Type { get; }
        TestRunInfo TestRunInfo { get; }
    }
}
