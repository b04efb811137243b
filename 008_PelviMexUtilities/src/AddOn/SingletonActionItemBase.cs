/*
 * Base for singleton add-ons that act as action items. Each carries a status, announces every real
 * change through a public and a protected event, and can be ignored by the user, with that flag
 * stored in the core data store under its process-unique id plus "IgnoredState". Status and flag
 * are tied: ignoring forces Ignored, un-ignoring turns Ignored into NoInformation, and reading
 * IsIgnored can move Unknown to Ignored. Subclasses can pass their link rows through
 * GetModifiedNavigationLinksAndUpdateStatus, which adds an ignore or re-enable link and sets the
 * status in one step.
 */
using System;
using System.Collections.Generic;
using PelviMex.AddOn;
using PelviMex.Utilities.AddOn.Navigation;
using PelviMex.AddOn.Text;

namespace PelviMex.Utilities.AddOn
{
    public abstract class SingletonActionItemBase : SingletonViewPriorityBase, IActionItem, IIgnoreable
    {
        /// <summary>
        /// Older event shape whose sender is this object itself. The Status setter raises it after
        /// the public StatusChanged.
        /// </summary>
        protected delegate void ActionItemStatusChangedEventHandlerDeprecated(object addOn, ActionItemStatus status);
        private ActionItemStatusChangedEventHandlerDeprecated statusChangedDeprecated;
        private ActionItemStatusChangedEventHandler statusChanged;
        private IsIgnoredChangedEventHandler isIgnoredChanged;

        protected SingletonActionItemBase()
            : base()
        { }
        protected event ActionItemStatusChangedEventHandlerDeprecated _StatusChanged
        {
            add
            {
                lock (this)
                {
                    statusChangedDeprecated += value;
                }
            }
            remove
            {
                lock (this)
                {
                    statusChangedDeprecated -= value;
                }
            }
        }

        private ActionItemStatus status = ActionItemStatus.Unknown;
        public virtual ActionItemStatus Status
        {
            get { return this.status; }
            // Events fire only when the value really changes, and they run while the lock on this
            // is held. A handler that sets Status again on the same thread therefore re-enters
            // this setter.
            protected set
            {
                lock (this)
                {
                    if (this.status != value)
                    {
                        this.status = value;
                        if (this.statusChanged != null)
                        {
                            // The public event's sender is whatever the core provider registry
                            // returns for this object's process-unique identification, not this
                            // object.
                            this.statusChanged(Core.Instance.Providers.FindById(MissingInterfaceHandler.Get<IProcessUniqueIdentification>(this)), this.status);
                        }
                        if (this.statusChangedDeprecated != null)
                        {
                            this.statusChangedDeprecated(this, this.status);
                        }
                    }
                }
            }
        }
        public event ActionItemStatusChangedEventHandler StatusChanged
        {
            add
            {
                lock (this)
                {
                    statusChanged += value;
                }
            }
            remove
            {
                lock (this)
                {
                    statusChanged -= value;
                }
            }
        }
       
        private bool? isIgnored = null;

        public bool IsIgnored
        {
            get
            {
                if (!this.isIgnored.HasValue)
                {
                    bool result;
                    // The flag is loaded lazily and then cached, so the store is read at most
                    // once. Anything bool.TryParse rejects, including null, counts as not ignored.
                    if (bool.TryParse(Core.Instance.DataStore.GetValue(this.GetProcessUniqueId() + "IgnoredState"), out result))
                    {
                        this.isIgnored = result;
                    }
                    else
                    {
                        this.isIgnored = false;
                    }
                }
                // Reading has a side effect: an ignored item still at Unknown is switched to
                // Ignored, which raises the status events.
                if (this.isIgnored.Value && this.Status == ActionItemStatus.Unknown)
                {
                    this.Status = ActionItemStatus.Ignored;
                }
                return this.isIgnored.Value;
            }
            set
            {
                // Against a null cache the first write always persists and notifies. Later writes
                // of the same value skip both the store and the event.
                if (this.isIgnored != value)
                {
                    Core.Instance.DataStore.WriteValue(this.GetProcessUniqueId() + "IgnoredState", value.ToString());
                    this.isIgnored = value;
                    if (this.isIgnoredChanged != null)
                    {
                        // The sender is the host's InstanceExternal, so SetHost must have run
                        // before the flag changes while handlers are attached.
                        this.isIgnoredChanged(this.host.InstanceExternal, value);
                    }
                }
                // Status is reconciled even when the flag did not change. True forces Ignored;
                // false turns Ignored into NoInformation and leaves any other status alone.
                if (value) //ignore
                {
                    if (this.Status != ActionItemStatus.Ignored)
                    {
                        this.Status = ActionItemStatus.Ignored;
                    }
                }
                else
                {
                    if (this.Status == ActionItemStatus.Ignored)
                    {
                        this.Status = ActionItemStatus.NoInformation;
                    }
                }

            }
        }
        public event IsIgnoredChangedEventHandler IsIgnoredChanged
        {
            add
            {
                lock (this)
                {
                    isIgnoredChanged += value;
                }
            }
            remove
            {
                lock (this)
                {
                    isIgnoredChanged -= value;
                }
            }
        }
        /// <summary>
        /// Registers this object as the container's action item rather than as a plain view,
        /// replacing the base header behaviour.
        /// </summary>
        public override void AddHeaderToContainer(IViewContainer viewContainer)
        {
            viewContainer.SetActionItem(this);
        }
        
        public virtual string Label
        {
            get;
            protected set;
        }

        
        /// <summary>
        /// Reads only the first two rows of navigationLinks, which must yield at least one row. The
        /// first row is copied and may gain one extra link, and the result always has exactly two
        /// rows.
        /// </summary>
        protected IEnumerable<IViewNavigationLink[]> GetModifiedNavigationLinksAndUpdateStatus(IEnumerable<IViewNavigationLink[]> navigationLinks, ActionItemStatus proposedStatus)
        {
            ActionItemStatus currentStatus = this.Status;
            List<IViewNavigationLink> modifiedLinks = new List<IViewNavigationLink>();
            IEnumerator<IViewNavigationLink[]> enumerator = navigationLinks.GetEnumerator();
            enumerator.MoveNext();
            foreach (IViewNavigationLink link in enumerator.Current)
            {
                modifiedLinks.Add(link);
            }
            // An extra link is added only for UnresolvedIssue, Information or ResolvedIssue: a
            // re-enable link when ignored, an ignore link otherwise. Each link's name is the
            // stripped English text and its label is the localized text.
            if (this.IsIgnored)
            {

                if (proposedStatus == ActionItemStatus.UnresolvedIssue || proposedStatus == ActionItemStatus.Information || proposedStatus == ActionItemStatus.ResolvedIssue)
                {
                    modifiedLinks.Add(new Link(GetFormatedEnglishString("Scriptlet.Button.reenablenotify"))
                    {
                        Label = GetLocalizedString("Scriptlet.Button.reenablenotify"),
                        Action = Core.Instance.ActionFactory.CreateIgnoreActionItem(this, false)
                    });
                }
            }
            else
            {
                if (proposedStatus == ActionItemStatus.UnresolvedIssue || proposedStatus == ActionItemStatus.Information || proposedStatus == ActionItemStatus.ResolvedIssue)
                {
                    if (!this.IsIgnored)
                    {
                        modifiedLinks.Add(new Link(GetFormatedEnglishString("Scriptlet.Button.ignoreissues"))
                        {
                            Label = GetLocalizedString("Scriptlet.Button.ignoreissues"),
                            Action = Core.Instance.ActionFactory.CreateIgnoreActionItem(this, true)
                        });

                    }
                }

            }
            // Example: ignored with UnresolvedIssue gives Ignored plus a re-enable link. Ignored
            // with NoIssuesFound gives NoIssuesFound and no extra link. When not ignored, the item
            // takes the proposed status.
            if (!this.IsIgnored || proposedStatus == ActionItemStatus.NoIssuesFound)
            {
                //in normal circumstances set the status to the proposed status
                this.Status = proposedStatus;
            }
            else
            {
                this.Status = ActionItemStatus.Ignored;
            }
            List<IViewNavigationLink[]> linksList = new List<IViewNavigationLink[]>() { modifiedLinks.ToArray() };
            if (enumerator.MoveNext()) //support for second row of navigation links
            {
                linksList.Add(enumerator.Current);
            }
            else
            {
                 // With no second row, an empty one is added; rows beyond the second are dropped.
                 linksList.Add(new IViewNavigationLink[0]);
            }
            return linksList;
            
        }
    }

 
    public abstract class SingletonActionItemBase<D> : SingletonActionItemBase where D : class
    {
        protected SingletonActionItemBase()
            : base()
        { }
        /// <summary>
        /// D only names the logger; each closed generic type has its own static Log.
        /// </summary>
        protected static readonly ILog Log = Core.Instance.GetLogger(typeof(D));
    }
}
