using PelviMex;

namespace meldanix.helpers.Utilities
{
    /// <summary>
    /// Whether a warranty check is running; when it ends, the reload given at its start runs once.
    /// </summary>
    public static class WarrantyCheckProgressWrapper
    {
        private static readonly object Sync = new object();
        private static bool inProgress;
        private static ExecuteOperationDelegate onEnd;

        public static bool InProgress
        {
            get
            {
                lock (Sync)
                {
                    return inProgress;
                }
            }
            set
            {
                ExecuteOperationDelegate ended = null;
                lock (Sync)
                {
                    inProgress = value;
                    if (!value)
                    {
                        ended = onEnd;
                        onEnd = null;
                    }
                }
                if (ended != null)
                {
                    ended();
                }
            }
        }

        public static void SetWarrantyCheckInProgress(ExecuteOperationDelegate reload)
        {
            lock (Sync)
            {
                onEnd = reload;
            }
            InProgress = true;
        }
    }
}
