/*
 * Links the goal to settings initialization: the InitializationManager's OnSettingsInitialized
 * event calls onComplete, and HasSettingsInitialized answers IsAlreadyCompleted when settings were
 * ready before Subscribe.
 */
namespace PelviMex.Goal
{
    using meldanix.controllers;

    public class SettingsInformationInitializedInitializer : IGoalInitializer
    {
        public void Subscribe(OnCompleteEventHandler onComplete)
        {
            MainController.Instance.InitializationManager.OnSettingsInitialized += (a, c) => onComplete();
        }

        public bool IsAlreadyCompleted
        {
            get
            {
                return MainController.Instance.InitializationManager.HasSettingsInitialized;
            }
        }
    }
}
