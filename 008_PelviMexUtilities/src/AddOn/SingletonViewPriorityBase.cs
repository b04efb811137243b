/*
 * Base for singleton add-ons that are prioritized views. They join the layout unless a subclass
 * sets OmitFromLayout, register themselves as the container's view for the header, and add nothing
 * to the body.
 */
using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using PelviMex.View;

namespace PelviMex.Utilities.AddOn
{
    public abstract class SingletonViewPriorityBase : SingletonBase, IPriority, IView
    {
       
        protected SingletonViewPriorityBase()
        {
            OmitFromLayout = false;

        }
        public virtual bool OmitFromLayout { get; protected set; }
        public virtual void AddHeaderToContainer(IViewContainer viewContainer)
        {
            viewContainer.SetView(this);
        }
        public virtual void AddBodyToContainer(IViewContainer viewContainer) { }
        public virtual double Priority { get; protected set; }
    }
    
    
}
