/*
 * Carries the animation state and picture alignment a DynamicPictureBox had before a Grow, Shrink
 * or Stop. A field not passed to a constructor keeps its enum's default value.
 */
using System;

namespace meldanix.views.custom.controls
{
    public class DynamicPictureBoxEventArgs : EventArgs
    {
        public AnimationStates PreviousState;
        public PictureAlignments PreviousAlignment;

        public DynamicPictureBoxEventArgs()
        {
        }

        public DynamicPictureBoxEventArgs(AnimationStates PreviousState)
        {
            this.PreviousState = PreviousState;
        }

        public DynamicPictureBoxEventArgs(AnimationStates PreviousState, PictureAlignments PreviousAlignment)
        {
            this.PreviousState = PreviousState;
            this.PreviousAlignment = PreviousAlignment;
        }
    }
}
