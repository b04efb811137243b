/*
 * Counts how each pass of a multi-pass test run ended and writes one "result: count/passes" line
 * per distinct result, optionally preceded by the time and the test's name and description. All
 * the work happens in the constructor through CreateSummary; ToString returns the built text and
 * Counts exposes the tallies.
 */
using asapi;
using DateTime = System.DateTime;
using System;
using System.Collections.Generic;
using System.Text;

namespace meldanix.views.custom.formatters
{
    public class TestRunTextSummary
    {
        /// <summary>
        /// Makes TestResult usable as a dictionary key. Equality uses operatorEquals and the hash
        /// is the enum value, so equal results share one entry.
        /// </summary>
        private class TestResultComparer : IEqualityComparer<TestResult>
        {
            public bool Equals(TestResult x, TestResult y)
            {
                return x.operatorEquals(y);
            }

            public int GetHashCode(TestResult obj)
            {
                return (int)obj.enumValue();
            }


        }

        private readonly MultiPassTestRun mptr;

        private StringBuilder retval;

        private Dictionary<TestResult, int> counts;
        /// <summary>
        /// Stays null when the run is null, because CreateSummary returns before creating it.
        /// </summary>
        public Dictionary<TestResult, int> Counts { get { return counts; } }

        public TestRunTextSummary(MultiPassTestRun mptr)
            : this(mptr, true)
        {
        }

        public TestRunTextSummary(MultiPassTestRun mptr, bool verbose)
        {
            this.mptr = mptr;
            CreateSummary(verbose);
        }

        public override string ToString()
        {
            return retval.ToString();
        }


        private void CreateSummary( bool verbose )
        {
            retval = new StringBuilder();

            if (verbose)
            {
                retval.AppendLine(DateTime.Now.ToLongTimeString());
            }

            // A null run still yields text: the time when verbose, then a fixed notice.
            if (mptr == null)
            {
                retval.AppendLine("No test information available.");
                return;
            }

            if (verbose)
            {
                retval.AppendLine(mptr.testRunSpec().test().localizedName());
                retval.AppendLine(mptr.testRunSpec().test().localizedDescription());
            }

            counts = new Dictionary<TestResult, int>(new TestResultComparer());
            // Passes are numbered from 1 to passes() inclusive. For example, three passes ending
            // Pass, Pass, Fail give Pass=2 and Fail=1, printed as "    Pass: 2/3" and "    Fail:
            // 1/3" using the localized names.
            for (uint x = 1; x <= mptr.passes(); x++)
            {
                if (counts.ContainsKey(mptr.resultForPass(x)))
                {
                    counts[mptr.resultForPass(x)]++;
                }
                else
                {
                    counts[mptr.resultForPass(x)] = 1;
                }
            }

            foreach (KeyValuePair<TestResult, int> item in counts)
            {
                retval.AppendLine("".PadLeft(4) + item.Key.localizedName() + ": " + item.Value + "/" + mptr.passes());
            }
        }
    }
}
