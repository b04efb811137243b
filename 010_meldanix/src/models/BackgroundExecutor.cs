using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using meldanix.interfaces;
using PelviMex;

namespace meldanix.models
{
    /// <summary>
    /// Runs helper programs in the background at a given priority and keeps their exit codes, so
    /// properties read from them never wait: the first read starts the program and gives no result;
    /// when it ends, onReload is told and later reads give its exit code.
    /// </summary>
    public static class BackgroundExecutor
    {
        private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(BackgroundExecutor));
        private static readonly Dictionary<string, int?> Results = new Dictionary<string, int?>();

        /// <summary>
        /// The exit code of the program run with the arguments; null while it has not ended yet
        /// (the first call starts it).
        /// </summary>
        public static int? GetExecutionResult(string executable, string arguments, ProcessPriorityClass priority, ExecuteOperationDelegate onReload)
        {
            string key = executable + " " + arguments;
            lock (Results)
            {
                if (Results.ContainsKey(key))
                {
                    return Results[key];
                }
                Results[key] = null;
            }
            Start(key, executable, arguments, priority, onReload);
            return null;
        }

        /// <summary>
        /// Runs the program again; its new exit code replaces the kept one when it ends.
        /// </summary>
        public static void RefreshProperty(string executable, string arguments, ProcessPriorityClass priority, ExecuteOperationDelegate onReload)
        {
            Start(executable + " " + arguments, executable, arguments, priority, onReload);
        }

        private static void Start(string key, string executable, string arguments, ProcessPriorityClass priority, ExecuteOperationDelegate onReload)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                int? exitCode = null;
                try
                {
                    using (Process process = Process.Start(new ProcessStartInfo(executable, arguments) { UseShellExecute = false, CreateNoWindow = true }))
                    {
                        try
                        {
                            process.PriorityClass = priority;
                        }
                        catch (InvalidOperationException)
                        {
                            // It already ended.
                        }
                        process.WaitForExit();
                        exitCode = process.ExitCode;
                    }
                }
                catch (Win32Exception e)
                {
                    Log.Error("Cannot run " + key + ": " + e.Message);
                }
                lock (Results)
                {
                    Results[key] = exitCode;
                }
                if (onReload != null)
                {
                    onReload();
                }
            });
        }
    }
}
