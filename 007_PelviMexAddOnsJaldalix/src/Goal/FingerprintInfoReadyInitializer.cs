using System.Collections.Generic;
using System.Windows.Forms;
using PelviMex.SystemInformation;
using PelviMex.Utilities;

namespace PelviMex.AddOns.Jaldalix.Goal
{
    /// <summary>
    /// This goal and its initializer allow a user to wait until the fingerprint reader
    /// adapters are properly populated.
    /// </summary>
    public class FingerprintInfoReadyInitializer : IGoalInitializer
    {
        /// <summary>
        /// Set in Subscribe and called once all three fingerprint flags are set.
        /// </summary>
        private OnCompleteEventHandler onComplete;
        /// <summary>
        /// Guards the three flags, which may be set from different update threads.
        /// </summary>
        private object lock_ = new object();
        /// <summary>
        /// Each flag stays true once set; none is ever reset.
        /// </summary>
        private bool gotReaderInfo;
        private bool gotSoftwareInfo;
        private bool gotEnrollmentInfo;

        /// <summary>
        /// This is called by the engine to set up this subscription.
        /// </summary>
        /// <param name="onComplete">The method that this goal will call when it is complete.</param>
        public void Subscribe(OnCompleteEventHandler onComplete)
        {
            // Save for later.
            this.onComplete = onComplete;

            // Subscribe to know when SystemInformationGathered is complete.
            GoalBase<SystemInformationGathered>.Instance.Completed += OnGUIDisplayed;
        }

        // We never want to call onComplete ourselves.  Instead, 
        // the engine should subscribe but detect when we're already completed.  
        public bool IsAlreadyCompleted
        {
            get { return false; }
        }

        // This is the method that gets called when SystemInformationGathered is complete.
        private void OnGUIDisplayed(IGoal goal)
        {
            // Here are three things to wait for
            ISystemInformation systemInformation = Core.Instance.SystemInformation;
            List<string> names = new List<string>();
            names.Add("FingerprintReaderAvailable");
            systemInformation.RegisterForUpdatesToProperties(names, delegate
            {
                // Each flag is set under the lock so that CheckForCompleteness sees a consistent
                // state.
                lock (lock_)
                {
                    gotReaderInfo = true;
                }
                // Runs after the lock is released, because CheckForCompleteness takes the same
                // lock.
                CheckForCompleteness();
            });

            // Each property gets its own registration and its own list, so each callback can tell
            // which property arrived.
            systemInformation = Core.Instance.SystemInformation;
            names = new List<string>();
            names.Add("FingerprintReaderSoftwareInstalled");
            systemInformation.RegisterForUpdatesToProperties(names, delegate
            {
                lock (lock_)
                {
                    gotSoftwareInfo = true;
                }
                CheckForCompleteness();
            });

            systemInformation = Core.Instance.SystemInformation;
            names = new List<string>();
            names.Add("FingerprintReaderEnrolled");
            systemInformation.RegisterForUpdatesToProperties(names, delegate
            {
                lock (lock_)
                {
                    gotEnrollmentInfo = true;
                }
                CheckForCompleteness();
            });
        }

        // This is called in multiple threads so we lock to safely check
        // whether we have all the info.
        private void CheckForCompleteness()
        {
            lock (lock_)
            {
                // Completion needs all three properties, whatever order their updates arrive in.
                if (gotReaderInfo && gotSoftwareInfo && gotEnrollmentInfo)
                {
                    // This is the code that will run when the three properties we're waiting for have all been retrieved.
                    onComplete();
                }
            }
        }
    }
}
