/*
 * Links the goal to the EnumerationManager's pre-enumeration phase: OnPreEnumerationFinished calls
 * onComplete, and IsAlreadyCompleted reads HasPreEnumerationFinished, so a phase that has already
 * finished needs no event.
 */
namespace PelviMex.Goal
{
    using meldanix.controllers;

    public class PreEnumerationCompletedInitializer : IGoalInitializer
    {
        public void Subscribe(OnCompleteEventHandler onComplete)
        {
            MainController.Instance.EnumerationManager.OnPreEnumerationFinished += (a, c) => onComplete();
        }

        public bool IsAlreadyCompleted
        {
            get
            {
                return MainController.Instance.EnumerationManager.HasPreEnumerationFinished;
            }
        }
    }
}
