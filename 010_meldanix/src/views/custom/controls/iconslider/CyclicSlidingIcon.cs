/*
 * Holds the images and state for one icon in a sliding icon strip, and chooses which image to
 * draw. The Image getter decides in a fixed order. A disabled icon gets the gray image. A hovered
 * icon defers to ImageHover. Otherwise the Color status picks the gray, red, yellow or green
 * image. Callers supply every image and set Color, Hovering and Enabled from outside, and the two
 * Fire methods raise their events only while the icon is enabled.
 */
using System;
using System.Drawing;
using meldanix.models.alerts;

namespace meldanix.views.custom.controls.iconslider
{
	public class CyclicSlidingIcon
	{
        private bool hovering = false;
        private bool enabled = true;		
        /// <summary>
        /// Status colour that selects both the normal and the hover image; it is exposed through
        /// Color and reset to green by LoadNormalImage.
        /// </summary>
        private ScriptletCategoryResultManager.ScriptletCategoryColor status;

        private Image image;
        private Image grayImage;
        private Image greenHoverImage;
        private Image redHoverImage;
        private Image yellowHoverImage;

        private Image greenImage;
        private Image yellowImage;
        private Image redImage;

        private string headerString;
        private string title;

        public object Tag;

        public event CyclicSlidingIconMaximizedHandler OnSlidingIconMaximized;

        public Image Image
        {
            get
            {
                // Checked before hovering, so a disabled icon stays gray even under the mouse.
                if (!enabled)
                    return grayImage;

                if (hovering)
                    return this.ImageHover;

                if (status == ScriptletCategoryResultManager.ScriptletCategoryColor.gray)
                {
                    return grayImage;
                }
                else if (status == ScriptletCategoryResultManager.ScriptletCategoryColor.red)
                {
                    return redImage;
                }
                else if (status == ScriptletCategoryResultManager.ScriptletCategoryColor.yellow)
                {
                    return yellowImage;
                }

                // Green is the fallback, so any status other than gray, red or yellow, including
                // green itself, returns greenImage; an image never set returns null.
                return greenImage;                          
            }
        }

        public Image GreenImage
        {
            set { greenImage = value; }
        }

        public Image YellowImage
        {
            set { yellowImage = value; }
        }

        public Image RedImage
        {
            set { redImage = value; }
        }

        public ScriptletCategoryResultManager.ScriptletCategoryColor Color
        {
            get { return status; }
            set { status = value; }
        }

        public Image GrayImage
        {
            get { return this.grayImage; }
            set 
            {
                this.grayImage = value;
                this.image = this.grayImage;
            }
        }

        public Image ImageHover
        {
            get
            {
                // There is no gray branch here: a gray status, and any status other than green,
                // red or yellow, falls through to grayImage, so a gray icon looks the same when
                // hovered.
                if (status == ScriptletCategoryResultManager.ScriptletCategoryColor.green)
                {
                    return greenHoverImage;
                }
                else if (status == ScriptletCategoryResultManager.ScriptletCategoryColor.red)
                {
                    return redHoverImage;
                }
                else if (status == ScriptletCategoryResultManager.ScriptletCategoryColor.yellow)
                {
                    return yellowHoverImage;
                }

                return grayImage;
            }
        }

        public Image GreenHoverImage
        {
            set { this.greenHoverImage = value; }
        }

        public Image YellowHoverImage
        {
            set { this.yellowHoverImage = value; }
        }

        public Image RedHoverImage
        {
            set { this.redHoverImage = value; }
        }

        public bool Hovering
        {
            get { return this.hovering; }
            set { this.hovering = value; }
        }

        public bool Enabled
        {
            get { return this.enabled; }
            set { this.enabled = value; }
        }

        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }

        public string HeaderString
        {
            get { return this.headerString; }
            set { this.headerString = value; }
        }


        public event CyclicSlidingIconClicked OnSlidingIconClicked; 

        public void FireMaximizedEvent()
        {
            // Raised only while enabled, with this icon as sender and null event args, so handlers
            // must not read the args.
            if (this.OnSlidingIconMaximized != null && enabled)
                this.OnSlidingIconMaximized(this, null);
        }

        public void FireClickedEvent()
        {
            if (OnSlidingIconClicked != null && enabled)
                this.OnSlidingIconClicked(this, null);
        }

        public void LoadNormalImage()
        {
            // Because Image reads status on every call, the next read returns greenImage as long
            // as the icon is enabled and not hovered.
            this.status = meldanix.models.alerts.ScriptletCategoryResultManager.ScriptletCategoryColor.green;
        }
	}
}
