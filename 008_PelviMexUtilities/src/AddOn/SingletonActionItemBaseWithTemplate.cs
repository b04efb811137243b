/*
 * Adds a template to the action-item base: a ViewTemplateData that subclasses fill for a proposed
 * status, plus redraw callbacks registered per view container. Every status change, through the
 * protected raw event, rebuilds the template from GetProposedStatus and then calls the registered
 * redraw callbacks. ViewTemplateData exposes the view through the core proxy provider's wrapper.
 */
using System;
using System.Collections.Generic;
using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using PelviMex.View;

namespace PelviMex.Utilities.AddOn
{
    public abstract class SingletonActionItemBaseWithTemplate : SingletonActionItemBase
    {
        protected ViewTemplateData templateData;
        protected abstract void SetTemplateData(ActionItemStatus proposedStatus);
        protected abstract ActionItemStatus GetProposedStatus();
        public SingletonActionItemBaseWithTemplate()
        {
            this.templateData = new ViewTemplateData(this);
            _StatusChanged += SingletonActionItemBaseWithTemplate__StatusChanged;
        }
        void SingletonActionItemBaseWithTemplate__StatusChanged(object addOn, ActionItemStatus status)
        {
            UpdateTemplateAndCallRedrawDelegates();
        }
        /// <summary>
        /// If SetTemplateData itself moves Status to a new value, for example through
        /// GetModifiedNavigationLinksAndUpdateStatus, this method runs again nested inside the
        /// first call. The callbacks may then run twice for one change.
        /// </summary>
        protected void UpdateTemplateAndCallRedrawDelegates()
        {
            SetTemplateData(GetProposedStatus());
            CallRedrawTemplateDelegates();
        }
        /// <summary>
        /// Null callbacks are skipped. The list is not keyed, so a container registered twice is
        /// redrawn twice.
        /// </summary>
        protected void CallRedrawTemplateDelegates()
        {
            foreach (KeyValuePair<IViewContainer, RedrawTemplateDelegate> pair in this.templateData.RedrawTemplateDelegates)
            {
                if (pair.Value != null)
                {
                    pair.Value();
                }
            }
        }
    }

    public abstract class SingletonActionItemBaseWithTemplate<D> : SingletonActionItemBaseWithTemplate where D : class
    {
        protected SingletonActionItemBaseWithTemplate()
            : base()
        { }
        /// <summary>
        /// D only names the logger; each closed generic type has its own static Log.
        /// </summary>
        protected static readonly ILog Log = Core.Instance.GetLogger(typeof(D));
    }

 
    public class ViewTemplateData : IViewTemplateData
    {
        readonly ITypeProvider view;
        public ViewTemplateData(IView view)
        {
            // The view is wrapped by the provider registered as "PelviMex.Provider.Proxy", so View
            // returns that wrapper, not the view passed in.
            ITypeProvider proxyProv = Core.Instance.Providers.FindById(new StringToIProcessUniqueIdentification("PelviMex.Provider.Proxy"));
            this.view = proxyProv.ProvideType<IInstanceWrapper<object, ITypeProvider>>().WrapInstance(view);
            this.RedrawTemplateDelegates = new List<KeyValuePair<IViewContainer, RedrawTemplateDelegate>>();
        }

        /// <summary>
        /// This constructor leaves RedrawTemplateDelegates null, so it must be assigned before
        /// AddRedrawTemplateDelegate or a redraw pass is used.
        /// </summary>
        public ViewTemplateData(ITypeProvider viewTypeProvider)
        {
            this.view = viewTypeProvider;
        }
        public virtual ITypeProvider View { get { return this.view; } }
        public virtual IEnumerable<IViewNavigationLink[]> NavigationLinks { get; set; }
        public virtual IEnumerable<IBlock> TextBlocks { get; set; }
        public virtual IEnumerable<IParagraph[][]> Tables { get; set; }
        public virtual IEnumerable<IParagraph[]> Lists { get; set; }
        public virtual IEnumerable<string> ImagePaths { get; set; }
        public virtual Type TemplateType { get; set; }
        public List<KeyValuePair<IViewContainer, RedrawTemplateDelegate>> RedrawTemplateDelegates { get; set; }
        public void AddRedrawTemplateDelegate(IViewContainer viewContainer, RedrawTemplateDelegate redrawDelegate)
        {
            RedrawTemplateDelegates.Add(new KeyValuePair<IViewContainer, RedrawTemplateDelegate>(viewContainer, redrawDelegate));
        }
    }
}
