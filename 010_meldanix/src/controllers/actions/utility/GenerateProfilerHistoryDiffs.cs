/*
 * Compares the system against its latest stored snapshot for four profiler categories, either
 * inline or on a background thread, chosen at construction. Execute starts the work, and
 * DoProfilerDiffs runs the categories one after another. lockObject is shared between the worker
 * and Dispose, so an abort waits for any profiler run in progress to finish. The finalizer and
 * Dispose both abort a worker that is still alive.
 */
using meldanix.interfaces;
using System;

namespace meldanix.controllers.actions.utility
{
    public class GenerateProfilerHistoryDiffs : PelviMex.Actions.IAction, IDisposable
    {
        /// <summary>
        /// When true, Execute returns right after starting the worker, so the diffs may still be
        /// running when control returns.
        /// </summary>
        private readonly bool useSeparateThread;
        private readonly object lockObject = new object();
        private static readonly meldanix.interfaces.MeldanixLog LOG = meldanix.interfaces.MeldanixLog.GetLogger(typeof(GenerateProfilerHistoryDiffs));

        public GenerateProfilerHistoryDiffs(bool useSeparateThread)
        {
            this.useSeparateThread = useSeparateThread;
        }

        ~GenerateProfilerHistoryDiffs()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        protected void Dispose(bool disposing)
        {
            // Inline mode never assigns profilerThread, so in that mode this check fails and
            // nothing is aborted.
            if (this.profilerThread != null && this.profilerThread.IsAlive)
            {
                // Holding the lock makes the abort wait for the current profiler call to finish,
                // so it lands between categories instead of mid-run.
                lock (this.lockObject)
                {
                    this.profilerThread.Abort();
                }
                GenerateProfilerHistoryDiffs.LOG.Warn("Profiler thread has been aborted");

                this.profilerThread = null;
            }
        }

        /// <summary>
        /// Assigned only by Execute in background mode and cleared here after an abort.
        /// </summary>
        private System.Threading.Thread profilerThread;

        public void Execute()
        {
            if (this.useSeparateThread)
            {
                StopWatchLogger.NoteClock("GenerateProfilerHistoryDiffs has started a background thread", StopWatchLogger.Clock());

                this.profilerThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.DoProfilerDiffs));
                this.profilerThread.Start();

                GenerateProfilerHistoryDiffs.LOG.Debug(
                    "GenerateProfilerHistoryDiffs has started a background thread to start the diffs.");
            }
            else
            {
                StopWatchLogger.NoteClock("GenerateProfilerHistoryDiffs executing DoProfilerDiffs directly", StopWatchLogger.Clock());
                this.DoProfilerDiffs();
            }
        }

        private void DoProfilerDiffs()
        {
            GenerateProfilerHistoryDiffs.LOG.Debug("GenerateProfilerHistoryDiffs is starting diffs.");

            // Each category takes the lock on its own, letting Dispose step in between runs; the
            // order is hardware, software, smartdata, performance.
            lock (this.lockObject)
            {
                new models.profiler.Profiler("hardware").ProfileSystemAgainstLatestSnapshot();
            }
            
            lock (this.lockObject)
            {
                new models.profiler.Profiler("software").ProfileSystemAgainstLatestSnapshot();
            }

            lock (this.lockObject)
            {
                new models.profiler.Profiler("smartdata").ProfileSystemAgainstLatestSnapshot();
            }

            lock (this.lockObject)
            {
                new models.profiler.Profiler("performance").ProfileSystemAgainstLatestSnapshot();
            }

            GenerateProfilerHistoryDiffs.LOG.Debug("GenerateProfilerHistoryDiffs has finished diffs.");

            // Reached only after all four categories finish, so an aborted worker never flushes
            // this timing note.
            StopWatchLogger.NoteClockAndFlush(StopWatchLogger.FlushedNotes.ProfilerDiffsStarted, StopWatchLogger.Clock());
        }

        public bool CacheAction()
        {
            return false;
        }

        public string HeaderString
        {
            get
            {
                return "Generate profiler history diffs";
            }
        }

        public bool CanExecute()
        {
            return true;
        }
    }
}
