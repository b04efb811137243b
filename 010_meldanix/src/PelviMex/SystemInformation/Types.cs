namespace PelviMex.SystemInformation
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Called when properties an add-on registered for have new values.
    /// </summary>
    public delegate void PropertyUpdateDelegate();

    /// <summary>
    /// Called with the properties of each device Accumulate finds.
    /// </summary>
    public delegate void DeviceAccumulatorCallback(IProperties properties);

    /// <summary>
    /// The data type of a property value.
    /// </summary>
    public enum ValueDataType
    {
        NULL,
        BOOL,
        INT32,
        UINT32,
        DOUBLE,
        STRING,
        ARRAY_INT32,
        ARRAY_UINT32,
        ARRAY_DOUBLE,
        ARRAY_STRING,
        VECTOR_INT32,
        VECTOR_UINT32,
        VECTOR_DOUBLE,
        VECTOR_STRING,
        VECTOR_VALUE
    }

    /// <summary>
    /// The kind of an alert.
    /// </summary>
    public enum AlertType
    {
        UNINITIALIZED,
        ALL,
        APPLICATION_CRASH,
        CRITICAL,
        DRIVER_ISSUE,
        HARDWARE_ISSUE,
        MESSAGE,
        OS_CRASH,
        OS_ISSUE,
        OS_STARTUP_TIME,
        OS_UNEXPECTED_SHUTDOWN,
        SOFTWARE_ISSUE
    }

    /// <summary>
    /// The kind of a tip.
    /// </summary>
    public enum TipType
    {
        UNINITIALIZED,
        APP_LAUNCHER_TIP,
        APP_LAUNCHER_AND_REFRESH_SYSINFO_TIP,
        DEV_PROP_PAGE_LAUNCHER_TIP,
        HELP_AND_SUPPORT_TIP,
        HTML_TIP,
        INVENTORY_TIP,
        INVENTORY_XML_TIP,
        MELVATO_HELP_TIP,
        RMA_TIP,
        SCRIPT_TIP,
        TEXT_TIP,
        URL_TIP
    }

    /// <summary>
    /// A tip of an alert.
    /// </summary>
    public interface ITip
    {
        string ActionText { get; }

        TipType Type { get; }
    }

    /// <summary>
    /// An alert of the machine.
    /// </summary>
    public interface IAlert
    {
        string Key { get; }

        AlertType Type { get; }

        string DeviceName { get; }

        string DeviceGuid { get; }

        string Message { get; }

        DateTime Timestamp { get; }

        IEnumerable<ITip> Tips { get; }
    }

    /// <summary>
    /// A logged alert (a crash or an unexpected shutdown).
    /// </summary>
    public interface IAlertLog
    {
    }

    /// <summary>
    /// A tip of a test run event.
    /// </summary>
    public interface ITestRunTip
    {
    }

    /// <summary>
    /// A blue screen (stop error) of the machine, with its occurrences and the tasks that help.
    /// </summary>
    public interface IBsod
    {
        string BugCheck { get; }

        string Driver { get; }

        IEnumerable<IBsodOccurrence> Occurences { get; }

        IEnumerable<ITask> Tasks { get; }
    }

    /// <summary>
    /// One occurrence of a blue screen.
    /// </summary>
    public interface IBsodOccurrence
    {
        string ReportId { get; }

        DateTime Timestamp { get; }

        string DriverVersion { get; }

        string BugCheckParameters { get; }

        string Device { get; }

        string DriverManufacturer { get; }
    }

    /// <summary>
    /// A task offered for a blue screen.
    /// </summary>
    public interface ITask
    {
        string Key { get; }

        string Content { get; }

        PelviMex.Actions.IAction Action { get; }

        string Status { get; }

        int Priority { get; }
    }
}

namespace PelviMex.SystemInformation
{
    /// <summary>
    /// A tip that helps with an alert: its label and what it runs.
    /// </summary>
    public interface IAlertTip
    {
        string ActionName { get; }

        string ActionText { get; }
    }

    /// <summary>
    /// The kind of an alert's tip.
    /// </summary>
    public enum AlertTipType
    {
        Uninitialized,
        Unknown,
        AppLauncherTip,
        AppLauncherAndSysInfoRefreshTip,
        DevicePropertyPageLauncherTip,
        HelpAndSupportTip,
        HtmlTip,
        InventoryTip,
        InventoryXmlTip,
        MelvatoHelpTip,
        RmaTip,
        ScriptTip,
        TextTip,
        UrlTip
    }
}
