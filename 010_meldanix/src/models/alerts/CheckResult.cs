using meldanix.models.scriptlet;

namespace meldanix.models.alerts
{
    /// <summary>
    /// A check whose status a page counts: where it stands (its scriptlet category) and how many
    /// issues it found.
    /// </summary>
    public class CheckResult
    {
        public CheckResult(Category scriptletLocation, int issueCount)
        {
            ScriptletLocation = scriptletLocation;
            IssueCount = issueCount;
        }

        public Category ScriptletLocation { get; private set; }

        public int IssueCount { get; private set; }
    }
}
