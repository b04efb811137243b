using System.Collections.Generic;
using PelviMex;
using PelviMex.SystemInformation;
using PelviMex.Utilities;

namespace PelviMex.AddOns.Jaldalix.Goal
{
    /// <summary>
    /// This goal and its initializer allow a user to wait until the mobile broadband
    /// adapter information is populated.
    /// </summary>
    public class MobileBroadbandInfoReadyInitializer : IGoalInitializer
    {
        /// <summary>
        /// Set in Subscribe and used later by the WWANPresent update callback.
        /// </summary>
        private OnCompleteEventHandler onComplete;

        /// <summary>
        /// This is called by the engine to set up this subscription.
        /// </summary>
        /// <param name="onComplete">The method that this goal will call when it is complete.</param>
        public void Subscribe(OnCompleteEventHandler onComplete)
        {
            // Save for later.
            this.onComplete = onComplete;

            // Subscribe to know when GUIDisplayed is complete.
            GoalBase<GUIDisplayed>.Instance.Completed += OnGUIDisplayed;

            // This is a fail-safe for debugging purposes.  ForceShow should always
            // be false at runtime
            if (Utilities.Configuration.ForceShow)
            {
               // Completes the goal at once, before GUIDisplayed has fired and before WWANPresent
               // is known.
               onComplete();
            }
        }

        // We never want to call onComplete ourselves.  Instead, 
        // the engine should subscribe but detect when we're already completed.  
        public bool IsAlreadyCompleted
        {
            // Always false, so the engine cannot skip Subscribe.
            get { return false; }
        }

        // This is the method that gets called when GUIDisplayed is complete.
        private void OnGUIDisplayed(IGoal goal)
        {
            // Wait for WWANPresent.
            ISystemInformation systemInformation = Core.Instance.SystemInformation;
            // Only one property is watched, so its first update is enough to finish the goal.
            List<string> names = new List<string>();
            names.Add("WWANPresent");

            // The callback runs only after GUIDisplayed has completed, because that is when this
            // registration is made.
            systemInformation.RegisterForUpdatesToProperties(names, delegate
            {
                // This is a single property we're waiting for so we can go ahead and call onComplete.
                onComplete();
            });
        }
    }
}
