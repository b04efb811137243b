using System;
using System.Windows.Forms;
using PelviMex.SystemInformation;
using PelviMex.Utilities;

namespace PelviMex.AddOns.Jaldalix.Goal
{
    /// <summary>
    /// This goal and its initializer allow a user to wait until the backup service
    /// has been discovered.
    /// </summary>
    public class BackupInfoReadyInitializer : IGoalInitializer
    {
        /// <summary>
        /// Set in Subscribe and called from either completion path below.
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

            // If GUIDisplayed is not complete, subscribe to know when it is complete, and then get GUIDisplayed all set up.
            if (GoalBase<GUIDisplayed>.Instance.IfNotCompleteSubscribe(this.OnGUIDisplayed, null))
            {
                // Deal with the current state of things.
                this.OnGUIDisplayed(GoalBase<GUIDisplayed>.Instance);
            }
        }

        // We never want to call onComplete ourselves.  Instead, 
        // the engine should subscribe but detect when we're already completed.
        public bool IsAlreadyCompleted
        {
            // Always false, so the engine always goes through Subscribe.
            get
            {
                return false;
            }
        }

        // This is the method that gets called when GUIDisplayed is complete.
        private void OnGUIDisplayed(IGoal goal)
        {
            // See if any info has been reported for RnR.
            string installPath = Core.Instance.SystemInformation.Devices.GetFirstProperty("RescueAndRecovery", "InstallPath", false);

            // A null or empty install path means backup information has not been reported yet.
            if (String.IsNullOrEmpty(installPath))
            {
               // The same call both subscribes and reports whether system information is already
               // gathered.
               if (GoalBase<SystemInformationGathered>.Instance.IfNotCompleteSubscribe(this.OnSystemInformationGathered, null))
               {
                  // Completes here directly when system information is already gathered, since no
                  // event will arrive.
                  this.OnSystemInformationGathered(GoalBase<SystemInformationGathered>.Instance);
               }
            }
            else
            {
                // A reported install path is enough to complete without waiting for full system
                // information.
                onComplete();
            }
        }

        /// <summary>
        /// By now gathering has finished, so the goal completes whether or not an install path was
        /// found.
        /// </summary>
        private void OnSystemInformationGathered(IGoal goal)
        {
            onComplete();
        }
    }
}
