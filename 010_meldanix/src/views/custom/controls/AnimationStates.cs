/*
 * Animation states: growing, shrinking or stopped.
 */
using System.Windows.Forms;

namespace meldanix.views.custom.controls {
    public enum AnimationStates { GROWING, SHRINKING, STOPPED };
}
