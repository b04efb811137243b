namespace PelviMex
{
    using System;
    using TaskFrequency = meldanix.models.taskscheduler.MeldanixTask.TaskFrequency;
    using TaskFeatures = meldanix.models.taskscheduler.MeldanixTask.TaskFeatures;

    /// <summary>
    /// A scheduled task of the program.
    /// </summary>
    public interface IMeldanixTask
    {
        int RepeatIntervalInMinutes { get; }
        string Name { get; }
        string Command { get; }
        string Arguments { get; set; }
        string WorkingDir { get; }
        DateTime NextRun { get; }
        TaskFrequency Frequency { get; }
        void RegisterForEnabledChange(string addOn, ExecuteOperationDelegate onChange);
        void UnregisterForEnabledChange(string addOn);
        void RegisterForChange(string addOn, ExecuteOperationDelegate onChange);
        void UnregisterForChange(string addOn);
        bool Enabled { get; }
        bool Exists();
        bool Run();
        bool RunOnce(DateTime runTime);
        bool CreateNew(DateTime nextRun, TaskFrequency frequency, TaskFeatures features);
        bool IsCorrectlyConfigured();
        bool IsChanged(DateTime nextRun, TaskFrequency frequency, bool enabled);
        bool ChangeExisting(DateTime nextRun, TaskFrequency frequency, TaskFeatures features);
        bool Delete();
    }
}
