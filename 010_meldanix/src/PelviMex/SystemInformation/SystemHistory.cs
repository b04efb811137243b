namespace PelviMex.SystemInformation
{
    using System;

    /// <summary>
    /// The category of an entry of the system's history.
    /// </summary>
    public enum Category
    {
        SCRIPTS,
        ALERTS,
        BSOD,
        RESTORE_POINTS,
        SYSTEM_CHANGES,
        SERVICE_PROCESS_CHANGES
    }

    /// <summary>
    /// The subcategory of an entry of the system's history.
    /// </summary>
    public enum SubCategory
    {
        NONE,
        HARDWARE,
        SOFTWARE,
        SERVICE,
        STARTUP_PROCESS
    }

    /// <summary>
    /// One entry of the system's history.
    /// </summary>
    public interface ISystemHistoryLog
    {
        string Title { get; }

        string Description { get; }

        DateTime Timestamp { get; }

        Category Category { get; }

        SubCategory SubCategory { get; }
    }
}
