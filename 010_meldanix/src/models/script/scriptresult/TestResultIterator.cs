using asapi;
using meldanix.models.datetime;

namespace meldanix.models.script.scriptresult
{
    /// <summary>
    /// Reports one test of a run script to a result handler: the test with its overall result,
    /// the end of each pass with that pass's result, then the exit of the test.
    /// </summary>
    public class TestResultIterator
    {
        private readonly MultiPassTestRun testRun;
        private readonly Script script;
        private readonly ITestResultHandler handler;

        public TestResultIterator(MultiPassTestRun testRun, Script script, ITestResultHandler handler)
        {
            this.testRun = testRun;
            this.script = script;
            this.handler = handler;
        }

        public void Start()
        {
            TestRunSpec spec = testRun.testRunSpec();
            handler.OnTest(spec.test().localizedName(), testRun.overallResult(), "", spec.test(), spec.device());
            System.DateTime began = DateTimeUtility.ToSystemDateTime(script.beginningTimeStamp());
            for (uint pass = 1; pass <= testRun.passes(); pass++)
            {
                TestResult result = testRun.resultForPass(pass);
                handler.OnEvent(result.localizedName(), spec.test().localizedName(), began, pass, result, UIEventType.TEST_FINISHED);
            }
            handler.OnTestExit();
        }
    }
}
