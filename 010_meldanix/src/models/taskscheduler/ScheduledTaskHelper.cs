using System.ComponentModel;
using System.Diagnostics;
using meldanix.interfaces;

namespace meldanix.models.taskscheduler
{
    /// <summary>
    /// Runs the Windows task scheduler's command-line tool (schtasks).
    /// </summary>
    public static class ScheduledTaskHelper
    {
        private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(ScheduledTaskHelper));

        public static int LaunchSchTasks(string arguments)
        {
            string output;
            return LaunchSchTasks(arguments, out output);
        }

        /// <summary>
        /// Runs schtasks with the arguments and gives its exit code and what it printed; -1 and no
        /// output when it cannot be started.
        /// </summary>
        public static int LaunchSchTasks(string arguments, out string output)
        {
            var startInfo = new ProcessStartInfo("schtasks", arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true
            };
            try
            {
                using (Process process = Process.Start(startInfo))
                {
                    output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    return process.ExitCode;
                }
            }
            catch (Win32Exception e)
            {
                Log.Error("Cannot run schtasks " + arguments + ": " + e.Message);
                output = null;
                return -1;
            }
        }

        public static bool DeleteTaskWithName(string name)
        {
            return LaunchSchTasks(string.Format("/Delete /F /TN {0}", name)) == 0;
        }
    }
}
