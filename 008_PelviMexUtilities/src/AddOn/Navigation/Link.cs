/*
 * A navigation link meant to be drawn as a plain link: a holder whose name is fixed when it is
 * built and whose image, action, tooltip and label can be set at any time.
 */
using System;
using System.Collections.Generic;
using PelviMex.AddOn;
using PelviMex.Actions;
namespace PelviMex.Utilities.AddOn.Navigation
{
    public class Link : IViewNavigationLink
    {
        private Link() { }
        public Link(string trackingName)
        {
            this.Name = trackingName;
        }
      
        public string ImagePath
        {
            get;
            set;
        }
        public IAction Action
        {
            get;
            set;
        }
        
        public string ToolTip
        {
            get; set;
        }
        /// <summary>
        /// Each instance gets a fresh list seeded with the shared link style. SuggestedStyles hands
        /// this list out directly, so a caller that adds a style changes this link only.
        /// </summary>
        private readonly List<IViewNavigationLinkStyleType> suggestedStyles = new List<IViewNavigationLinkStyleType>() { LinkNavigationLinkStyle.Instance };
        public ICollection<IViewNavigationLinkStyleType> SuggestedStyles
        {
            get
            {
                return this.suggestedStyles;
            }
        }
        public string Name
        {
            get;
            protected set;
        }

        public string Label { get; set; }
    }
}
