/*
 * Event data carrying one read-only flag, fixed at construction, that says whether something can
 * be saved.
 */
namespace meldanix.views.pages.advancedtools
{
    using System;

    public class SavableUpdateEventArgs : EventArgs
    {
        private bool isSavable;

        public bool IsSavable
        {
            get 
            {
                return isSavable;
            }
        }

        public SavableUpdateEventArgs(bool isSavable)
        {
            this.isSavable = isSavable;
        }

    }
}
