namespace PelviMex.Actions
{
    /// <summary>
    /// Runs actions for the add-ons (010's ActionManager).
    /// </summary>
    public interface IActionManager
    {
        void Execute(IAction action);
    }
}
