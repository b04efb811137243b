/*
 * Links the goal to real-time system information: the EnumerationManager's OnRealTimeStarted event
 * calls onComplete, and HasRealTimeStarted answers IsAlreadyCompleted when real-time collection
 * began before subscription.
 */
namespace PelviMex.Goal
{
    using meldanix.controllers;

    public class SystemInformationRealTimeStartedInitializer : IGoalInitializer
    {
        public void Subscribe(OnCompleteEventHandler onComplete)
        {
            MainController.Instance.EnumerationManager.OnRealTimeStarted += (a, c) => onComplete();
        }

        public bool IsAlreadyCompleted
        {
            get
            {
                return MainController.Instance.EnumerationManager.HasRealTimeStarted;
            }
        }
    }
}
