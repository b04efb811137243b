/*
 * Ties the goal to application initialization: Subscribe forwards the InitializationManager's
 * OnApplicationInitialized event to onComplete and drops its arguments, and IsAlreadyCompleted
 * reads HasApplicationInitialized so callers need not wait once it is done.
 */
namespace PelviMex.Goal
{
    using meldanix.controllers;

    public class ApplicationInitializedInitializer : IGoalInitializer
    {
        public void Subscribe(OnCompleteEventHandler onComplete)
        {
            MainController.Instance.InitializationManager.OnApplicationInitialized += (a, c) => onComplete();
        }

        public bool IsAlreadyCompleted
        {
            get
            {
                return MainController.Instance.InitializationManager.HasApplicationInitialized;
            }
        }
    }
}
