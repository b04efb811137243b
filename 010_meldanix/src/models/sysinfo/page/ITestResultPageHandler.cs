/*
 * Receives results, scripts and test runs, each through a Handle call paired with an End call;
 * script entries carry a time and test runs carry an error code.
 */
using asapi;

namespace meldanix.models.sysinfo.page {
    public interface ITestResultPageHandler {
        void HandleResults(string title, string imageName, string trackName);
        void EndResults();

        void HandleScript(System.DateTime time, string title, TestResult result);
        void EndScript();

        void HandleTestRun(string title, TestResult result, string erroCode);
        void EndTestRun();
    }
}
