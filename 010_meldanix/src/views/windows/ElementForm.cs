using System;
using System.Windows.Forms;
using meldanix.controllers;
using PelviMex.View;
using meldanix.views.panels;

namespace meldanix.views.windows
{
    /// <summary>
    /// Base form whose UI elements are registered with the GAPI layer. Registration only happens
    /// when GAPI is enabled.
    /// </summary>
    public class ElementForm : System.Windows.Forms.Form, IElementInfoProvider
    {

        private ElementContainer elementContainer;

        protected ElementForm(bool scheduleInitializationOnLoad)
            : base()
        {
            bool enableGapi = false;
            // If reading IsEnabled throws, the exception is swallowed and GAPI is treated as
            // disabled.
            try
            {
                enableGapi = GAPIProvider.IsEnabled;
            }
            catch
            {
            }
            if (enableGapi)
            {
                // elementContainer stays null when GAPI is disabled. The element methods below
                // then have nothing to delegate to.
                elementContainer = new ElementContainer(this);
            }

            if (scheduleInitializationOnLoad && enableGapi)
            {

                // Runs on Load, after all derived constructors have finished.
                this.Load += (a, b) => { ElementPanel.StandardElementInfoProviderInitialization(this); };
            }
        }

        /// <summary>
        /// By default, initialization is scheduled for Load.
        /// </summary>
        protected ElementForm()
            : this(true)
        { }

        /// <summary>
        /// Registers all the UI elements defined as elementInfos in DerivedAddElementInfos()
        /// and managed by this ElementContainer.
        /// </summary>
        public void InitAndRegisterElementInfos()
        { 
            // Requires GAPI to have been enabled at construction.
            this.elementContainer.InitAndRegisterElementInfos();
        }

        /// <summary>
        /// Updates the elementInfos managed by this ElementContainer.
        /// Calling this method will force a call of the overridden method DerivedAddElementInfos()
        /// to get the updated list of elementInfos.
        /// </summary>
        public void UpdateElementInfos()
        {
            this.elementContainer.UpdateElementInfos();
        }

        /// <summary>
        /// This Revoke function should be called in the form dispose so that the C++ UI can
        /// remove handles to this form and not corrupt our garbage collection
        /// </summary>
        public void RevokeElementInfos()
        {
            this.elementContainer.RevokeElementInfos();
        }

        #region IElementInfoProvider Members

        /// <summary>
        /// Default implementation raises an exception, it must always be overriden
        /// </summary>
        public virtual void DerivedAddElementInfos()
        {
            // Derived forms must override this. Reaching the base version throws.
            throw new NotImplementedException("DerivedAddElementInfos must always be overriden");
        }

        /// <summary>
        /// Adds the given UIElementInfo to the list of elements managed by this element container
        /// </summary>
        /// <param name="elemInfo">The element info to add</param>
        protected void AddElementInfo(GAPIProvider.UIElementInfo elemInfo)
        {
            this.elementContainer.AddElementInfo(elemInfo);
        }

        #endregion
    }
}
