/*
 * Keeps one add-on's navigation links at one location: a base list from the add-on plus insertions
 * made through AddBefore and AddAfter. Each insertion is stored as an action and run at once.
 * UpdateBaseLinks runs every stored action again, in order, on a copy of the new base list, so
 * inserted links survive a base refresh. LinkAdded fires for each insertion, replays included.
 */
using System.Collections.Generic;

namespace PelviMex.AddOn
{
    public class ViewNavigationLinks : IViewNavigationLinks
    {
        private List<IViewNavigationLink> baseLinks;
        private List<IViewNavigationLink> links;
        private LinksChangedEventHandler linkAdded;
        private LinksChangedEventHandler linkRemoved;
        /// <summary>
        /// This list is never cleared, so every replay repeats all insertions. Example: base [A,
        /// B], then AddBefore(null, X) and AddAfter(null, Y), gives [X, A, B, Y].
        /// UpdateBaseLinks([C]) then gives [X, C, Y] and raises LinkAdded for X and Y again.
        /// </summary>
        private List<System.Action> modifications = new List<System.Action>();

        public ViewNavigationLinks(IViewNavigationLinksLocationType viewNavigationLinksLocationType, ITypeProvider addOn, IEnumerable<IViewNavigationLink> baseLinks)
        {
            this.LocationType = viewNavigationLinksLocationType;
            this.AddOn = addOn;
            this.baseLinks = new List<IViewNavigationLink>(baseLinks);
            // links is the same list object as baseLinks, so insertions change baseLinks too.
            this.links = this.baseLinks;
        }

        public void UpdateBaseLinks(IEnumerable<IViewNavigationLink> updatedBaseLinks)
        {
            this.baseLinks = new List<IViewNavigationLink>(updatedBaseLinks);
            this.links = this.baseLinks;
            lock (this.modifications)
            {
                foreach (System.Action modification in this.modifications)
                {
                    modification();
                }
            }
        }

        private void OnLinkAdded(IViewNavigationLink added)
        {
            if (this.linkAdded != null)
            {
                this.linkAdded(this, added);
            }
        }

        private void AddToFront(IViewNavigationLink toAdd)
        {
            this.links.Insert(0, toAdd);
            OnLinkAdded(toAdd);
        }

        private void AddToEnd(IViewNavigationLink toAdd)
        {
            this.links.Add(toAdd);
            OnLinkAdded(toAdd);
        }

        /// <summary>
        /// The action is recorded before it runs, under the same lock the replay takes, so
        /// LinkAdded handlers run while that lock is held.
        /// </summary>
        private void ApplyModification(System.Action modification)
        {
            lock (this.modifications)
            {
                this.modifications.Add(modification);
                modification();
            }
        }

        public IViewNavigationLinksLocationType LocationType { get; private set; }
        public ITypeProvider AddOn { get; private set; }
        /// <summary>
        /// Returns the live list, not a snapshot.
        /// </summary>
        public IEnumerable<IViewNavigationLink> Links
        {
            get
            {
                return this.links;
            }
        }

        /// <summary>
        /// A null relativeTo inserts at the front and records the step for replay; AddAfter does
        /// the same at the end.
        /// </summary>
        public void AddBefore(IViewNavigationLink relativeTo, IViewNavigationLink toAdd)
        {
            if (relativeTo == null)
            {
                ApplyModification(() => AddToFront(toAdd));
            }
        }

        public void AddAfter(IViewNavigationLink relativeTo, IViewNavigationLink toAdd)
        {
            if (relativeTo == null)
            {
                ApplyModification(() => AddToEnd(toAdd));
            }
        }

        public event LinksChangedEventHandler LinkAdded
        {
            add
            {
                lock (this)
                {
                    linkAdded += value;
                }
            }
            remove
            {
                lock (this)
                {
                    linkAdded -= value;
                }
            }
        }

        public event LinksChangedEventHandler LinkRemoved
        {
            add
            {
                lock (this)
                {
                    linkRemoved += value;
                }
            }
            remove
            {
                lock (this)
                {
                    linkRemoved -= value;
                }
            }
        }
    }
}
