namespace PelviMex
{
    using System;

    /// <summary>
    /// How a software tweak runs.
    /// </summary>
    public enum ExecutionMode
    {
        NORMAL
    }

    /// <summary>
    /// Tells of a software tweak's progress or end.
    /// </summary>
    public class SoftwareTweakEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The steps of a tweak the user performs by hand.
    /// </summary>
    public class ManualTweakContents
    {
    }

    /// <summary>
    /// A change to the system the program can run (a script run, a fix).
    /// </summary>
    public interface ISoftwareTweak
    {
        string Id { get; }

        string Description { get; }

        bool CanRun { get; }

        ExecutionMode Mode { get; }

        ManualTweakContents ManualTweakSteps { get; }

        bool Run();

        string RunError();

        event EventHandler<SoftwareTweakEventArgs> Finished;

        event EventHandler<SoftwareTweakEventArgs> ProgressUpdate;
    }
}
