/*
 * Builds a short HTML summary of a multi-pass test run: an optional time and test name and
 * description, then one paragraph per distinct result with its count over the total passes. The
 * summary is built once in the constructor and returned by ToString.
 */
using System;
using System.Collections.Generic;
using System.Text;

using asapi;
using DateTime = System.DateTime;

using meldanix.interfaces;
using meldanix.models.properties;
using meldanix.models.version;

namespace meldanix.views.custom.formatters
{
  class TestRunHtmlSummary
  {
    private MultiPassTestRun mptr;
    
    private StringBuilder retval;

    public TestRunHtmlSummary(MultiPassTestRun mptr)
      : this(mptr, true)
    {
    }

    public TestRunHtmlSummary(MultiPassTestRun mptr, bool verbose) {
      this.mptr = mptr;
      CreateSummary(verbose);
    }

    public override string ToString() {
      return retval.ToString();
    }

    /// <summary>
    /// Groups results by operatorEquals, hashing on the enum value so equal results land in the
    /// same bucket.
    /// </summary>
    private class TestResultComparer : IEqualityComparer<TestResult> {

      #region IEqualityComparer<TestResult> Members

      public bool Equals(TestResult x, TestResult y) {
        return x.operatorEquals(y);
      }

      public int GetHashCode(TestResult obj) {
        return (int)obj.enumValue();
      }

      #endregion
    }

    private void CreateSummary(bool verbose)
    {
      retval = new StringBuilder();

      // Timestamp of the HTML results
      if (verbose)
      {
          retval.AppendLine("<p>" + DateTime.Now.ToLongTimeString() + "</p>");
      }

      // With no run, only the placeholder message follows the optional timestamp.
      if (this.mptr == null)
      {
        retval.AppendLine("<p>No test information available.</p>");
        return;
      }

      if (verbose)
      {
        retval.AppendLine("<p>" + this.mptr.testRunSpec().test().localizedName() + "</p>");
        retval.AppendLine("<p>" + this.mptr.testRunSpec().test().localizedDescription() + "</p>");
      }

      Dictionary<TestResult, int> testResults = new Dictionary<TestResult, int>(new TestResultComparer());

      // Passes are numbered from 1 through passes() inclusive.
      for (uint i = 1; i <= this.mptr.passes(); i++)
      {
        if (testResults.ContainsKey(this.mptr.resultForPass(i)))
        {
          testResults[this.mptr.resultForPass(i)]++;
        }
        else
        {
          testResults[this.mptr.resultForPass(i)] = 1;
        }
      }

      foreach (KeyValuePair<TestResult, int> kvp in testResults)
      {
        // Example: 5 passes with 4 of one result and 1 of another give two lines, "<name>: 4/5"
        // and "<name>: 1/5"; PadLeft(4) adds one leading space before the tag.
        retval.AppendLine("<p>".PadLeft(4) + kvp.Key.localizedName() + ": " + kvp.Value + "/" + this.mptr.passes() + "</p>");
      }
    }
  }
}
