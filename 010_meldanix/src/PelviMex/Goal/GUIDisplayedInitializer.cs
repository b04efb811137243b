/*
 * Ties the goal to the GUI being shown: the OnGUIDisplayed event calls onComplete with its sender
 * and args dropped, and IsAlreadyCompleted returns the matching HasGUIDisplayed flag.
 */
namespace PelviMex.Goal
{
    using meldanix.controllers;

    public class GUIDisplayedInitializer : IGoalInitializer
    {
        public void Subscribe(OnCompleteEventHandler onComplete)
        {
            MainController.Instance.InitializationManager.OnGUIDisplayed += (o, ea) => onComplete();
        }

        public bool IsAlreadyCompleted
        {
            get
            {
                return MainController.Instance.InitializationManager.HasGUIDisplayed;
            }
        }
    }
}
