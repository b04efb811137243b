/*
 * Holds one icon image for the slider plus a free Tag object, and exposes maximized and clicked
 * events that the slider raises through the two Fire methods. Both methods do nothing when no
 * handler is attached and pass null as the event arguments.
 */
using System;
using System.Drawing;

namespace meldanix.views.custom.controls.iconslider
{
    public class SlidingIconEventArgs : EventArgs { }

    public class SlidingIcon
    {
        public object Tag = null;

        private Image image;

        public Image Image
        {
            get
            {
                return image;
            }

            set
            {
                image = value;
            }
        }        

        public event SlidingIconMaximizedHandler OnSlidingIconMaximized;
        public event SlidingIconClicked OnSlidingIconClicked;

        public void FireMaximizedEvent()
        {
            if (OnSlidingIconMaximized != null)
            {
                OnSlidingIconMaximized(this, null);
            }
        }

        public void FireClickedEvent()
        {
            if (OnSlidingIconClicked != null)
            {
                OnSlidingIconClicked(this, null);
            }
        }

    }
}
