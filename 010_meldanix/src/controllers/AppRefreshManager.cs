namespace meldanix.controllers
{
    /// <summary>
    /// The stage the application refresh (CheckForUpdates) has reached.
    /// </summary>
    public static class AppRefreshManager
    {
        public enum UpdateState
        {
            NotStarted,
            EnumerationEnqueued,
            UpdatesChecked,
            AddOnDownloaded,
            WarrantyInformationUpdated,
            EnumerationCompleted
        }

        public static UpdateState State { get; set; }
    }
}
