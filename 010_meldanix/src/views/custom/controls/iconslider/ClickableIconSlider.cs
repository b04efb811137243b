/*
 * Holds the data for one slider icon: its image, optional title and subtitle, a disabled flag with
 * a reason text, and a free Tag. Click subscribers are kept in a private delegate through a custom
 * event accessor, and FireClickedEvent, callable within the assembly, invokes them with new empty
 * args.
 */
using System;
using System.Drawing;
using meldanix.interfaces;

namespace meldanix.views.custom.controls.iconslider
{
    public class StaticSlidingIconEventArgs : EventArgs
    {
        public StaticSlidingIconEventArgs()
        {
        }
    }

    public class StaticSlidingIcon
    {
        public delegate void IconClicked(object source, StaticSlidingIconEventArgs args);
        public String DisabledReason = "";
        private StaticSlidingIcon.IconClicked kc;
        
        private Image image;
        public object Tag = null;

        public string Title = null;
        public string SubTitle = null;
        public bool Disabled = false;

        public event StaticSlidingIcon.IconClicked OnIconClicked
        {
            add { kc += value; }
            remove { kc -= value; }

        }

        /// <summary>
        /// The slider reads the image's Width and Height for layout and hit testing, so it must be
        /// set before the icon is added.
        /// </summary>
        public Image Image
        {
            get 
            {
                return image;
            }
            set
            {
                this.image = value;
            }
        }
        
        internal void FireClickedEvent()
        {
            if (kc != null)
            {
                kc(this, new StaticSlidingIconEventArgs());
            }
        }





        
    }

    
    
}
