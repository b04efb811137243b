/*
 * Makes repeated test names distinct in place. Each later holder whose name equals an earlier one
 * gets that name, a space and a localized "duplicate.testname.suffix" numbered from 2. For
 * example, three holders named "A" become "A", "A" with suffix 2, and "A" with suffix 3. The
 * comparison is case-sensitive.
 */
using System.Collections.Generic;
using System.Text;
using meldanix.models.properties;

    namespace meldanix.models
    {
    namespace test
    {
        // TestUtility is a class containing basic functions which are useful to several
        // aspects of the test infrastructure.
        public class TestUtility
        {

            /// <summary>
            /// Renamed holders are compared again when the outer loop reaches them, but their new
            /// names no longer match the original.
            /// </summary>
            public static void FixTestNamesWhenDuplicates(List<ITestNameHolder> testNameHolders)
            {
                for (int i = 0; i < testNameHolders.Count; i++)
                {
                    ITestNameHolder currentHolder = testNameHolders[i];
                    int counter = 2;
                    for (int j = i + 1; j < testNameHolders.Count; j++)
                    {
                        ITestNameHolder nextHolder = testNameHolders[j];
                        if (nextHolder.TestName == currentHolder.TestName)
                        {
                            Dictionary<string, string> parameters = new Dictionary<string, string>();
                            parameters["number"] = counter + "";
                            nextHolder.TestName = currentHolder.TestName + " " + MeldanixLocalization.GetString("duplicate.testname.suffix", parameters);
                            counter++;
                        }

                    }
                }
            }
        }
    }
}
