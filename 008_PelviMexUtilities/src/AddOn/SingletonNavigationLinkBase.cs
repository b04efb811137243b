/*
 * Base for singleton add-ons that are themselves navigation links. The constructor supplies the
 * single suggested style, ImagePath returns an empty string, and subclasses set the action, name
 * and label.
 */
using System.Collections.Generic;
using PelviMex.AddOn;
using PelviMex.Actions;

namespace PelviMex.Utilities.AddOn
{
    public abstract class SingletonNavigationLinkBase : SingletonViewPriorityBase, IViewNavigationLink, IContextUniqueIdentification, IProcessUniqueIdentification
    {
        private readonly List<IViewNavigationLinkStyleType> suggestedStyles;
        public SingletonNavigationLinkBase(IViewNavigationLinkStyleType style)
        {
            this.suggestedStyles = new List<IViewNavigationLinkStyleType>() { style };
        }
        public string ImagePath { get { return ""; } }
        public IAction Action { get; protected set; }
        public string ToolTip { get; set; }
        public ICollection<IViewNavigationLinkStyleType> SuggestedStyles
        {
            get
            {
                return this.suggestedStyles;
            }
        }
        public string Name { get; protected set; }
        /// <summary>
        /// Taken from the runtime type, so each subclass reports its own full type name.
        /// </summary>
        public string Id { get { return this.GetType().FullName; } }
        public string Label { get; protected set; }
    }
}
