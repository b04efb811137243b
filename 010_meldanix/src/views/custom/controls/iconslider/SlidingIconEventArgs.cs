/*
 * Click and maximized handler signatures for sliding icons, taking SlidingIconEventArgs.
 */
namespace meldanix.views.custom.controls.iconslider
{
    public delegate void SlidingIconClicked(object source,SlidingIconEventArgs args);
    public delegate void SlidingIconMaximizedHandler(object source, SlidingIconEventArgs args);

}
