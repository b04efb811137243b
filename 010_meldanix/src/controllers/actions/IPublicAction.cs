namespace PelviMex.Actions
{
    /// <summary>
    /// The actions another process may run through -launchinternalaction.
    /// </summary>
    public enum PublicActionID
    {
        Network_Share_Remove,
        Network_Share_Settings
    }

    /// <summary>
    /// An action that can be launched from outside: the command line that launches it, and the
    /// exit code of its last run.
    /// </summary>
    public interface IPublicAction : IAction
    {
        string GetExecuteArguments();

        MeldanixExitCode GetLastResult();
    }
}
