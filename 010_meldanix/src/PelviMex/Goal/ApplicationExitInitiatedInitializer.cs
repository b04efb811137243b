/*
 * Adapts the main controller's exit signal to the goal-initializer contract: Subscribe calls
 * onComplete when InitiatedExit fires, and IsAlreadyCompleted reports whether exit has already
 * begun.
 */
namespace PelviMex.Goal
{
    using meldanix.controllers;

    public class ApplicationExitInitiatedInitializer : IGoalInitializer
    {
        public void Subscribe(OnCompleteEventHandler onComplete)
        {
            MainController.Instance.InitiatedExit += () => onComplete();
        }

        public bool IsAlreadyCompleted
        {
            get
            {
                return MainController.Instance.ExitInitiated;
            }
        }
    }
}
