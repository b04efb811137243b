/*
 * Completes the goal once the InitializationManager raises OnGUIFrameRenderedAMomentAgo, ignoring
 * the event's arguments; IsAlreadyCompleted returns HasGUIFrameRenderedAMomentAgo, so a goal whose
 * event has already fired is recognised without waiting.
 */
namespace PelviMex.Goal
{
    using meldanix.controllers;

    public class GUIFrameRenderedAMomentAgoInitializer : IGoalInitializer
    {
        public void Subscribe(OnCompleteEventHandler onComplete)
        {
            MainController.Instance.InitializationManager.OnGUIFrameRenderedAMomentAgo += (o, ea) => onComplete();
        }

        public bool IsAlreadyCompleted
        {
            get
            {
                return MainController.Instance.InitializationManager.HasGUIFrameRenderedAMomentAgo;
            }
        }
    }
}
