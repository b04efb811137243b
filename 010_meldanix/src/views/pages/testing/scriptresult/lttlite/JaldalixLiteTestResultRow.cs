using asapi;
using meldanix.views.custom.controls;

namespace meldanix.views.pages.testing.scriptresult.lttlite
{
    /// <summary>
    /// Row of the lttlite results page: one test's result, filled by a TestResultIterator as the
    /// default page's TestResultRowControl is.
    /// </summary>
    public class JaldalixLiteTestResultRow : TestResultRowControl
    {
        public JaldalixLiteTestResultRow(MultiPassTestRun multiPassTestRun, bool alternateRow)
            : base(multiPassTestRun, alternateRow)
        {
        }
    }
}
