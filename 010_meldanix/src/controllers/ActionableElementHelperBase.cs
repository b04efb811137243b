/*
 * Keeps actionable elements in named groups held in one dictionary. The empty-named group is the
 * list passed to the constructor. Other groups are created on first add, under either a
 * caller-given name or the full name of the element's static type. Group names added without a
 * parent are recorded in topLevelGroupNames; groups given a parent are created but not listed
 * there.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

using PelviMex;
using static meldanix.controllers.GAPIProvider;

namespace meldanix.controllers
{
    public class ActionableElementHelperBase
    {
        /// <summary>
        /// Keyed by group name; each value is the list that the add methods append to. Indexer
        /// lookups throw KeyNotFoundException for a group that was never created.
        /// </summary>
        protected Dictionary<string, IList> actionableElementsByGroupName = new Dictionary<string, IList>();

        protected List<string> topLevelGroupNames = new List<string>();

        protected List<List<IAction>> actionSequencesToBringIntoView;

        protected ActionableElementHelperBase( IList actionableElements, 
                List<List<IAction>> actionSequencesToBringIntoView )
        {
            // The empty name is the default group. It holds a reference to the caller's list
            // object, so adds made through this class appear in that list.
            actionableElementsByGroupName[""] = actionableElements;
            topLevelGroupNames.Add( "" );
            this.actionSequencesToBringIntoView = actionSequencesToBringIntoView;
        }

        public IList ActionableElements
        {
            get { return actionableElementsByGroupName[""]; }
        }

        /// <summary>
        /// Type groups are keyed by Type.FullName, the same key AddActionableElementToTypeGroup
        /// uses. Asking for a type that was never added throws.
        /// </summary>
        public IList GetActionableElementsInGroup( Type type )
        {
            return actionableElementsByGroupName[type.FullName];
        }

        public void AddActionableElement( object actionableElement )
        {
            actionableElementsByGroupName[""].Add( actionableElement );
        }

        public void AddActionableElementToGroup( string groupName, object actionableElement )
        {
            AddActionableElementToGroup( groupName, actionableElement, null );
        }

        /// <summary>
        /// Returns true only when the group was newly made. A parent name keeps the group out of
        /// topLevelGroupNames. The Contains check stops a name from being listed twice when a group
        /// is removed and made again.
        /// </summary>
        private bool CreateGroupIfNecessary( string groupName, string parentGroupName )
        {
            if ( !actionableElementsByGroupName.ContainsKey( groupName ) )
            {
                actionableElementsByGroupName[groupName] = new List<object>();
                
                if ( parentGroupName == null && !topLevelGroupNames.Contains( groupName ) )
                {
                    topLevelGroupNames.Add( groupName );
                }
                
                return true;
            }
            
            return false;
        }

        public void AddActionableElementToGroup( string groupName, object actionableElement, string parentGroupName )
        {
            CreateGroupIfNecessary( groupName, parentGroupName );

            actionableElementsByGroupName[groupName].Add( actionableElement );
        }

        /// <summary>
        /// The group key comes from T, the static type argument, not the runtime type. A Button
        /// added with T as Control is filed under System.Windows.Forms.Control.
        /// </summary>
        public void AddActionableElementToTypeGroup<T>( T actionableElement )
        {
            this.AddActionableElementToTypeGroup<T>( actionableElement, null );
        }

        public void AddActionableElementToTypeGroup<T>( T actionableElement, string parentGroupName )
        {
            string typeGroupName = typeof( T ).FullName;
            AddActionableElementToGroup( typeGroupName, actionableElement, parentGroupName );
        }

        public void ReplaceActionableElementsToGroup( string groupName, IEnumerable actionableElements,
                string parentGroupName )
        {
            // Dropping the old list first makes CreateGroupIfNecessary build a fresh empty one, so
            // the group ends up holding only the new sequence.
            actionableElementsByGroupName.Remove( groupName );
            CreateGroupIfNecessary( groupName, parentGroupName );

            foreach ( object actionableElement in actionableElements )
            {
                actionableElementsByGroupName[groupName].Add( actionableElement );
            }
        }

        /// <summary>
        /// Uses the same T-based key as the type-group adds, so the same type argument must be
        /// given. A group that does not exist throws.
        /// </summary>
        public void RemoveActionableElement<T>( T actionableElement )
        {
            string typeGroupName = typeof( T ).FullName;
            actionableElementsByGroupName[typeGroupName].Remove( actionableElement );
        }
    }
}
