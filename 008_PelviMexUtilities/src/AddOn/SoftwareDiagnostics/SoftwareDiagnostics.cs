using System;
using System.Collections.Generic;
using System.Linq;
using PelviMex.AddOn;

namespace PelviMex.Utilities.AddOn.SoftwareDiagnostics
{
    public enum SoftwareDiagnosticEnumerationState
    {
        NotRunning,
        Running
    }

    /// <summary>
    /// Runs the fixes of software diagnostic issues, one run at a time.
    /// </summary>
    public interface ISoftwareDiagnosticManager
    {
        bool AreDiagsRunning { get; }

        bool AreFixesRunning { get; }

        void RunFixActions(IEnumerable<IFixAction> fixes);

        void Abort();
    }

    public class SoftwareDiagnosticManager : ISoftwareDiagnosticManager
    {
        private static readonly SoftwareDiagnosticManager instance = new SoftwareDiagnosticManager();
        private volatile bool fixesRunning;
        private volatile bool aborted;

        public static ISoftwareDiagnosticManager Get
        {
            get { return instance; }
        }

        public bool AreDiagsRunning
        {
            get { return SoftwareDiagnosticEnumerator.Instance.State == SoftwareDiagnosticEnumerationState.Running; }
        }

        public bool AreFixesRunning
        {
            get { return this.fixesRunning; }
        }

        /// <summary>
        /// Runs the fixes in turn through the action manager until they are done or aborted.
        /// </summary>
        public void RunFixActions(IEnumerable<IFixAction> fixes)
        {
            this.fixesRunning = true;
            this.aborted = false;
            try
            {
                foreach (IFixAction fix in fixes)
                {
                    if (this.aborted)
                    {
                        break;
                    }
                    Core.Instance.ActionManager.Execute(fix);
                }
            }
            finally
            {
                this.fixesRunning = false;
            }
        }

        public void Abort()
        {
            this.aborted = true;
            SoftwareDiagnosticEnumerator.Instance.Abort();
        }
    }

    /// <summary>
    /// Evaluates the queued software diagnostics: the issues of each diagnostic's result.
    /// </summary>
    public class SoftwareDiagnosticEnumerator
    {
        private static readonly SoftwareDiagnosticEnumerator instance = new SoftwareDiagnosticEnumerator();
        private readonly List<ISoftwareDiag> queue = new List<ISoftwareDiag>();
        private volatile bool aborted;

        public static SoftwareDiagnosticEnumerator Instance
        {
            get { return instance; }
        }

        public SoftwareDiagnosticEnumerationState State { get; private set; }

        public void Enqueue(List<ISoftwareDiag> diags)
        {
            lock (this.queue)
            {
                this.queue.AddRange(diags);
            }
        }

        /// <summary>
        /// Queues the diagnostics given, or those of every loaded add-on when none are given; the
        /// operation runs once they are queued.
        /// </summary>
        public void Enqueue(List<ISoftwareDiag> diags, ExecuteOperationDelegate onQueued)
        {
            Enqueue(diags ?? Core.Instance.AddOnLoader.GetLoadedAddOns()
                .Select(a => a.ProvideType<ISoftwareDiag>()).Where(d => d != null).ToList());
            if (onQueued != null)
            {
                onQueued();
            }
        }

        /// <summary>
        /// Evaluates the queued diagnostics the filter accepts (all when there is none), on this
        /// thread when wait is set, and then runs onFinished.
        /// </summary>
        public void Enumerate(ExecuteOperationDelegate onFinished, bool wait, Func<ISoftwareDiag, bool> filter)
        {
            List<ISoftwareDiag> diags;
            lock (this.queue)
            {
                diags = this.queue.Where(d => filter == null || filter(d)).ToList();
                this.queue.RemoveAll(diags.Contains);
            }
            this.aborted = false;
            this.State = SoftwareDiagnosticEnumerationState.Running;
            Action run = delegate
            {
                try
                {
                    foreach (ISoftwareDiag diag in diags.TakeWhile(d => !this.aborted))
                    {
                        diag.Result.GetIssues().ToList().ForEach(issue => issue.Triggers());
                    }
                }
                finally
                {
                    this.State = SoftwareDiagnosticEnumerationState.NotRunning;
                }
                if (onFinished != null)
                {
                    onFinished();
                }
            };
            if (wait)
            {
                run();
            }
            else
            {
                System.Threading.ThreadPool.QueueUserWorkItem(o => run());
            }
        }

        public void Abort()
        {
            this.aborted = true;
        }
    }
}
