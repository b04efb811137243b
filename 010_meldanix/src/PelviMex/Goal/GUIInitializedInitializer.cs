/*
 * Forwards the OnGUIInitialized event to onComplete with its arguments discarded, and answers
 * IsAlreadyCompleted from HasGUIInitialized, which covers GUI initialization that finished before
 * Subscribe.
 */
namespace PelviMex.Goal
{
    using meldanix.controllers;

    public class GUIInitializedInitializer : IGoalInitializer
    {
        public void Subscribe(OnCompleteEventHandler onComplete)
        {
            MainController.Instance.InitializationManager.OnGUIInitialized += (o, ea) => onComplete();
        }

        public bool IsAlreadyCompleted
        {
            get
            {
                return MainController.Instance.InitializationManager.HasGUIInitialized;
            }
        }
    }
}
