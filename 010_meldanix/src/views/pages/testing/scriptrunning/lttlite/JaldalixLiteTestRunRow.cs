using asapi;

namespace meldanix.views.pages.testing.scriptrunning.lttlite
{
    /// <summary>
    /// Row of the lttlite running page: one test run with its progress, as the default page's
    /// TestRunRow shows it.
    /// </summary>
    public class JaldalixLiteTestRunRow : TestRunRow
    {
        public JaldalixLiteTestRunRow(TestRunSpec testRunSpec, uint passes, bool alternateRow)
            : base(testRunSpec, passes, alternateRow)
        {
        }
    }
}
