/*
 * Empty event args plus click and maximized handler signatures for the cyclic sliding icon; these
 * events carry no data.
 */
namespace meldanix.views.custom.controls.iconslider
{
    public class CyclicSlidingIconEventArgs : System.EventArgs { }

    public delegate void CyclicSlidingIconClicked(object source, CyclicSlidingIconEventArgs args);
    public delegate void CyclicSlidingIconMaximizedHandler(object source, CyclicSlidingIconEventArgs args);
}
