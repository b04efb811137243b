using System;
using System.Collections.Generic;
using static meldanix.controllers.GAPIProvider;

namespace meldanix.controllers
{
    /// <summary>
    /// Holds UI element infos by group name; the "" group is the ungrouped top level and exists
    /// whenever the container is initialized.
    /// </summary>
    public class ElementContainer
    {
        private Dictionary<string, List<UIElementInfo>> elementInfosByGroupName = null;
        private bool registeredOnce = false;
        private AddElementInfos addElementInfos;

        public ElementContainer( IElementInfoProvider addElementInfos )
            : this( () => addElementInfos.DerivedAddElementInfos() )
        {
        }

        public ElementContainer( AddElementInfos addElementInfos )
        {
            this.addElementInfos = addElementInfos;
        }

        // Expose an "empty" boolean so clients can know whether the list is built.
        public bool ElementInfosAreRegistered
        {
            // Null until InitializeElementInfos runs and again after RevokeElementInfos.
            get { return elementInfosByGroupName != null; }
        }

        // Rebuilds and registers the element list again, but only if it has been registered before.
        //
        public void ReregisterElementInfos()
        {
            if ( registeredOnce )
            {
                InitAndRegisterElementInfos();
            }
        }

        // Execute the init method defined by our client to register new elements without (re)registering
        // existing elements.
        //
        public void UpdateElementInfos()
        {
            // The dictionary is rebuilt from scratch, so elements added directly since the last
            // init are dropped unless the callback adds them again.
            InitializeElementInfos();
            GAPIProvider.UpdateRegisteredElements( ElementInfos );
        }

        // Execute the init method defined by our client to build the element list, but without registering it.
        //
        public void InitializeElementInfos()
        {
            // Discards all previous groups; the "" group must exist before the callback runs
            // because the top-level Add methods index it directly.
            elementInfosByGroupName = new Dictionary<string, List<UIElementInfo>>();
            elementInfosByGroupName[""] = new List<UIElementInfo>();
            addElementInfos();
        }

        // Execute the init method defined by our client to build the element list and then register it. This repeated
        // registration is how the model stays up to date.
        //
        public void InitAndRegisterElementInfos()
        {
            InitializeElementInfos();
            GAPIProvider.RegisterElements( ElementInfos );
            registeredOnce = true;
        }

        // Disconnect.
        //
        public void RevokeElementInfos()
        {
            if ( elementInfosByGroupName != null )
            {
                GAPIProvider.RevokeRegisteredElements( ElementInfos );
                // Cleared after revoking so a repeated call does nothing.
                elementInfosByGroupName = null;
            }
        }

        // Return a list of every element in every group's list, flattening the multi-keyed dictionary. Use this
        // to iterate every element.
        //
        public List<UIElementInfo> ElementInfos
        {
            get
            {
                List<UIElementInfo> allElemInfos = new List<UIElementInfo>();
                // Throws NullReferenceException if called before initialization or after
                // revocation.
                foreach ( List<UIElementInfo> thisGroupElemInfos in elementInfosByGroupName.Values )
                {
                    allElemInfos.AddRange( thisGroupElemInfos );
                }
                return allElemInfos;
            }
        }

        #region ManipulateInfos

        // manipulate at the top level, which always exists.
        // this mode is not registry-aware.
        // in this mode, the convention is to strip later-added elements first if you have to remove them.

        public void AddElementInfo( UIElementInfo elemInfo )
        {
            // These methods require an initialized container; otherwise the indexer throws on a
            // null dictionary.
            elementInfosByGroupName[""].Add( elemInfo );
        }

        public void AddElementInfos( List<UIElementInfo> elementInfosToAdd )
        {
            elementInfosByGroupName[""].AddRange( elementInfosToAdd );
        }

        public void RemoveElementInfos( List<UIElementInfo> elementInfosToRemove )
        {
            foreach ( UIElementInfo elemInfo in elementInfosToRemove )
            {
                elementInfosByGroupName[""].Remove( elemInfo );
            }

            GAPIProvider.RevokeRegisteredElements( elementInfosToRemove );
        }

        // manipulate by group.
        // this mode IS registry-aware.
        // in this mode, the convention is to remove all elements in a group at the same time.

        public void AddElementInfosToGroup( string groupName, List<UIElementInfo> elementInfosToAdd )
        {
            if ( elementInfosByGroupName.ContainsKey( groupName ) )
            {
                elementInfosByGroupName[groupName].AddRange( elementInfosToAdd );
            }
            else
            {
                elementInfosByGroupName[groupName] = new List<UIElementInfo>( elementInfosToAdd );
            }
        }

        public void RemoveElementInfosFromGroup( string groupName, List<UIElementInfo> elementInfosToRemove )
        {
            foreach ( UIElementInfo elemInfo in elementInfosToRemove )
            {
                elementInfosByGroupName[groupName].Remove( elemInfo );
            }

            GAPIProvider.RevokeRegisteredElements( elementInfosToRemove );

            // An emptied group is removed so it is not kept as an empty key.
            if ( elementInfosByGroupName[groupName].Count == 0 )
            {
                elementInfosByGroupName.Remove( groupName );
            }
        }

        public void RemoveElementInfoGroup( string groupName )
        {
            // Throws KeyNotFoundException if the group does not exist.
            GAPIProvider.RevokeRegisteredElements( elementInfosByGroupName[groupName] );
            elementInfosByGroupName.Remove( groupName );
        }
        #endregion
    }

    /// <summary>
    /// Brackets registration changes in a using block; when GAPIProvider is disabled neither begin
    /// nor end is called.
    /// </summary>
    public class UpdateTransaction : IDisposable
    {
        private object instance = null;
        private string methodOrEventDesc = null;

        public UpdateTransaction( object instance, string methodOrEventDesc )
        {
            if ( GAPIProvider.IsEnabled )
            {
                this.instance = instance;
                this.methodOrEventDesc = methodOrEventDesc;
                GAPIProvider.BeginRegistrationTransaction( instance, methodOrEventDesc );
            }
        }

        // This is called by the using construct when the code block is exited.
        void IDisposable.Dispose()
        {
            if ( GAPIProvider.IsEnabled )
            {
                GAPIProvider.EndRegistrationTransaction( instance, methodOrEventDesc );
            }
        }
    }
}
