using System.Collections.Generic;

namespace PelviMex.Utilities.Test
{
    /// <summary>
    /// Ranks test results: failures, then hardware to check, then user aborts, then results that
    /// tell nothing, then passes.
    /// </summary>
    public static class TestResults
    {
        private static readonly string[][] ByPriority =
        {
            new[] { "PASS" },
            new[] { "CANNOT RUN", "NOT SUPPORTED", "BAD PARAMS", "DUPLICATE GUID", "NO DEVICE", "NO TEST", "NO MODULE", "EXEC FAILED", "MODULE FAILED TO START",
                    "EXITED ABNORMALLY", "MAX TIME EXCEEDED", "NOTAPPLICABLE", "INDETERMINATE", "SKIPPED", "TEST NOT AVAILABLE IN DEMO",
                    "UNKNOWN_PARTS_FOUND", "AMBIGUOUS_PARTS_FOUND", "PARTS_MATCH_COMPLETED", "TESTING IN PROGRESS", "TEST NOT STARTED",
                    "DEVICE BUSY", "INTERNAL ERROR" },
            new[] { "USER ABORTED", "TESTINGHALTED" },
            new[] { "NO MEDIA", "INCORRECT MEDIA", "NO CABLE", "NO CONNECTION", "NO INDICATOR", "DEVICE NOT TESTABLE", "NODIALTONE", "NO SIGNAL", "LOW SIGNAL STRENGTH",
                    "MISCONFIGURED", "DEVICE DISABLED", "INSUFFICIENT PRIVILEGE", "DONGLECHECKFAILED" },
            new[] { "FAIL", "LICENSEEXPIRED", "LICENSEAUTHENTICATIONFAILED", "UNKNOWN ERROR", "TIMED OUT", "DEVICE ABORTED", "DEVICE TESTING BLOCKED", "WARNING", "COMPLETED" }
        };

        /// <summary>
        /// The distinct results of the highest priority found among the results (results of no
        /// priority are left out).
        /// </summary>
        public static List<string> GetMostCriticalTestResults(IEnumerable<string> results)
        {
            var mostCritical = new List<string>();
            int currentPriority = 0;
            foreach (string result in results)
            {
                for (int priority = 1; priority <= ByPriority.Length; priority++)
                {
                    if (System.Array.IndexOf(ByPriority[priority - 1], result) < 0)
                    {
                        continue;
                    }
                    if (priority > currentPriority)
                    {
                        mostCritical.Clear();
                        currentPriority = priority;
                    }
                    if (priority == currentPriority && !mostCritical.Contains(result))
                    {
                        mostCritical.Add(result);
                    }
                }
            }
            return mostCritical;
        }
    }
}
