namespace PelviMex.Actions
{
    /// <summary>
    /// An action that may be executed off the UI thread.
    /// </summary>
    public interface IThreadAwareAction
    {
        bool CanExecuteOnBackgroundThread { get; }
    }
}
