namespace PelviMex
{
    using System;

    /// <summary>
    /// Work queued to or invoked on the UI thread.
    /// </summary>
    public delegate void UITaskDelegate();

    /// <summary>
    /// How the program was installed.
    /// </summary>
    public enum InstallMode
    {
        RunOnce = 1,
        Normal = 2,
        Scheduled = 3,
        Undefined = 4,
        Factory = 5,
        FACTORY = Factory
    }

    /// <summary>
    /// What the program knows of one add-on.
    /// </summary>
    public interface IAddOnInformation
    {
    }

    public delegate void AddOnInformationIsIgnoredChanged();

    /// <summary>
    /// What the program knows of an add-on it shows: whether it is ignored, and when it first loaded.
    /// </summary>
    public interface IViewableAddOnInformation : IAddOnInformation
    {
        bool IsIgnored { get; }

        event AddOnInformationIsIgnoredChanged IsIgnoredChanged;

        DateTime FirstLoadedTime { get; }
    }
}

namespace PelviMex
{
    using System;

    /// <summary>
    /// The machine's warranty as the warranty add-on keeps it.
    /// </summary>
    public interface IWarrantyInfo
    {
        bool HasCachedWarranty { get; }

        DateTime LastCheckDate { get; }

        DateTime EndDate { get; }

        void SetGuid(string machineGuid);

        void Update(ExecuteOperationDelegate onComplete);
    }
}

namespace PelviMex
{
    /// <summary>
    /// Told whether an action succeeded.
    /// </summary>
    public delegate void ActionResultDelegate(bool success);

    /// <summary>
    /// Whether a script runs.
    /// </summary>
    public enum ScriptManagerState
    {
        SCRIPT_NOT_RUNNING,
        SCRIPT_RUNNING,
        SCRIPT_ABORTING,
        ENGINE_SHUTDOWN
    }

    /// <summary>
    /// Runs and aborts the engine's scripts.
    /// </summary>
    public interface IScriptManager
    {
        ScriptManagerState State { get; }

        object CurrentScript { get; }

        bool RunScript(object script);

        void AbortCurrentScript();

        event ExecuteOperationDelegate OnStateChanged;
    }
}
