using System;
using System.Collections.Generic;
using System.Windows.Forms;
using meldanix.views.helpers;
using meldanix.controllers;
using meldanix.interfaces;

namespace meldanix.views.panels
{
    /// <summary>
    /// The ElementPanel class is an extension to the UserControl class.  This class provides
    /// built inAutomation capabilities to the classes that extend it.  
    /// 
    /// If the GAPI object does not exist, does not interfere with the normal UserControl
    /// operation.
    /// 
    /// </summary>
    public class ElementPanel : UserControl, IElementInfoProvider
    {
        // GAPI ElementContainer responsible for registering elments and removing them
        protected ElementContainer elementContainer;

        protected ActionableElementHelper actionableElementHelper;

        /// <summary>
        /// Reading the provider flag is wrapped so that a failure counts as disabled and the panel
        /// still works as a plain UserControl.
        /// </summary>
        protected ElementPanel()
        {
            bool gapiEnabled = false;
            try
            {
                gapiEnabled = GAPIProvider.IsEnabled;
            }
            catch
            {
            }

            if (gapiEnabled)
                elementContainer = new ElementContainer(this);
        }

        /// <summary>
        /// Leaves elementContainer null; the derived class must call Initialize before any
        /// element-info method, or those calls throw on the null container.
        /// </summary>
        protected ElementPanel(bool deferedInitialization)
            : base()
        {
        }

        protected void Initialize(ScrollableControl scrollableControl, ActionableElementHelper actionableElementHelper)
        {
            if (GAPIProvider.IsEnabled)
            {
                // The container is built with a callback that fills it through the helper; the
                // lambda captures the parameter, not the field assigned below.
                elementContainer = new ElementContainer(() =>
                {
                    actionableElementHelper.AddElementInfosToContainer(elementContainer);
                });
                ScrollableControl = scrollableControl;
            }

            this.actionableElementHelper = actionableElementHelper;
        }

        // Scrollable Control, if null then there is nothing to scroll
        protected ScrollableControl ScrollableControl
        {
            get;
            set;
        }

        // Convenience Properties provided to inheritenly available
        public bool ElementInfosAreRegistered
        {
            get { return elementContainer.ElementInfosAreRegistered; }
        }

        EventHandler handlerVisibleChanged;
        ScrollEventHandler handlerScroll;
        EventHandler handlerMouseCaptureChanged;
        bool mouseCapture = false;
        Control[] controls_handlerSizeChanged;
        EventHandler handlerSizeChanged;


        public void InitAndRegisterElementInfos()
        {
            // Handle Register & Revoke of Element Infos if ScrolledControl is non-null and this is not a cached page
            if (!(this is ICachedPage) && handlerVisibleChanged == null)
            {
                handlerVisibleChanged = ((o, e) =>
                {
                    if (this.Visible)
                        InitAndRegisterElementInfos();
                    else
                        RevokeElementInfos();
                });

                this.VisibleChanged += handlerVisibleChanged;
            }

            elementContainer.InitAndRegisterElementInfos();

            if (ScrollableControl != null)
            {
                if (handlerScroll == null)
                {
                    handlerScroll = ((o, e) =>
                    {
                        // While the scroll bar holds the mouse capture, updates are deferred; the
                        // update runs once the capture is released.
                        if (!ScrollableControl.Capture)
                        {
                            UpdateElementInfos(); // If mouse wheel or button click or keyboard action
                            // Closes the transaction opened when the capture started, so each
                            // Begin gets exactly one End.
                            if (mouseCapture)
                            {
                                GAPIProvider.EndRegistrationTransaction(ScrollableControl, "Scrollable control track mouse capture");
                                mouseCapture = false;
                            }
                        }
                    });

                    handlerMouseCaptureChanged = ((o, e) =>
                    {
                        // The mouseCapture flag keeps a second capture change from opening a
                        // nested transaction.
                        if (ScrollableControl.Capture && !mouseCapture)
                        {
                            GAPIProvider.BeginRegistrationTransaction(ScrollableControl, "Scrollable control track mouse capture"); // Scroll Bar scrolling, BeginRegistrationTransaction
                            mouseCapture = true;
                        }
                        else if (!ScrollableControl.Capture && mouseCapture)
                        {
                            UpdateElementInfos();
                            GAPIProvider.EndRegistrationTransaction(ScrollableControl, "Scrollable control track mouse capture");
                            mouseCapture = false;
                        }
                    });

                    handlerSizeChanged = ((o, e) =>
                    {
                        UpdateElementInfos(); // Derived version will handle on resize type of events.
                    });
                }

                RegisterHandlers();
            }
        }

        private void RegisterHandlers()
        {
            // A non-null control array marks the handlers as attached. Revoke clears it, so a
            // later call can attach them again without doubling the subscriptions.
            if (controls_handlerSizeChanged == null && ScrollableControl != null)
            {
                // Handle Events that require UpdateElementInfos for ScrolledControl - used in conjunction with "AutoScrollProperty"
                ScrollableControl.Scroll += handlerScroll;
                ScrollableControl.MouseCaptureChanged += handlerMouseCaptureChanged;

                // Get collection of controls to determine if any control has a size changed event.
                controls_handlerSizeChanged = new Control[ScrollableControl.Controls.Count];
                ScrollableControl.Controls.CopyTo(controls_handlerSizeChanged, 0);
                foreach (Control con in controls_handlerSizeChanged)
                    con.SizeChanged += handlerSizeChanged;
            }
        }

        // Typically called if ElementContainer is recreated, keep the handler logic objects 
        protected void ReregisterElementInfos()
        {
            this.elementContainer.ReregisterElementInfos();
            RegisterHandlers();
        }


        public void UpdateElementInfos()
        {
            elementContainer.UpdateElementInfos();
        }

        public void RevokeElementInfos()
        {
            // Detaching happens only when elements are registered, so a second revoke is a no-op.
            if (elementContainer.ElementInfosAreRegistered)
            {
                // Deregister Control collection & handlers in handlerElemInfo
                if (ScrollableControl != null && handlerScroll != null)
                {
                    ScrollableControl.Scroll -= handlerScroll;
                    ScrollableControl.MouseCaptureChanged -= handlerMouseCaptureChanged;
                    if (mouseCapture)
                    {
                        GAPIProvider.EndRegistrationTransaction(ScrollableControl, "Scrollable control track mouse capture");
                        mouseCapture = false;
                    }

                    // Unsubscribes from the same snapshot that was subscribed, even if the
                    // Controls collection has changed since.
                    foreach (Control con in controls_handlerSizeChanged)
                        con.SizeChanged -= handlerSizeChanged;
                    controls_handlerSizeChanged = null;
                }

                elementContainer.RevokeElementInfos();
            }
        }

        // Dispose
        protected override void Dispose(bool disposing)
        {
            // Cleanup depends on the provider being enabled at dispose time; when it is off, the
            // handlers are left attached.
            if (GAPIProvider.IsEnabled)
            {
                if (handlerVisibleChanged != null)
                {
                    this.VisibleChanged -= handlerVisibleChanged;
                }
                RevokeElementInfos();
            }

            base.Dispose(disposing);
        }

        // GAPI specific method - initializes all the parts required to be called after constructor
        public static void StandardElementInfoProviderInitialization(IElementInfoProvider elemInfoProvider)
        {
            if (GAPIProvider.IsEnabled)
            {
                elemInfoProvider.InitAndRegisterElementInfos();

                Form mainForm = GAPIProviderHelper.GetMainForm();
                // These handlers are removed when the provider control is disposed, so the main
                // form does not keep it alive.
                EventHandler updateHandler = (o, e) =>
                {
                    elemInfoProvider.UpdateElementInfos();
                };
                mainForm.LocationChanged += updateHandler;
                mainForm.SizeChanged += updateHandler;
                Control providerControl = elemInfoProvider as Control;
                if (providerControl != null)
                    providerControl.Disposed += (o, e) =>
                    {
                        mainForm.LocationChanged -= updateHandler;
                        mainForm.SizeChanged -= updateHandler;
                    };
            }
        }

        protected void StandardElementInfoProviderInitialization()
        {
            StandardElementInfoProviderInitialization(this);
        }

        // Performs the standard initialization on the first Paint event of the given control, then unhooks itself
        protected void ElementInfoProviderInitOnPaintEvent(Control paintEventProvider)
        {
            if (GAPIProvider.IsEnabled)
            {
                // The handler is declared before it is assigned so the lambda can unsubscribe
                // itself, which makes the initialization run only on the first paint.
                PaintEventHandler handler = null;
                handler = new PaintEventHandler((a, b) =>
                    {
                        StandardElementInfoProviderInitialization(this);
                        paintEventProvider.Paint -= handler;
                    });

                paintEventProvider.Paint += handler;
            }
        }

        // GAPI specific methods to perform initialization steps.
        private void InitializeElementInfos()
        {
            elementContainer.InitializeElementInfos();
        }

        // Method to be overriden in derived class
        public virtual void DerivedAddElementInfos()
        {
            // Throws on purpose so a derived class that neither overrides this nor uses deferred
            // initialization fails loudly.
            throw new NotImplementedException("Either derived call needs to implement DerivedAddElementInfos or use deferred initialization of the ElementPanel base class.");
        }

        /// <summary>
        /// These wrappers let outside code raise the protected mouse handlers as if the event had
        /// come from this control.
        /// </summary>
        public void TriggerOnMouseMove(MouseEventArgs e)
        {
            this.OnMouseMove(e);
        }

        public void TriggerOnMouseUp(MouseEventArgs e)
        {
            this.OnMouseUp(e);
        }
        public void TriggerOnMouseDown(MouseEventArgs e) { this.OnMouseDown(e); }
        public void TriggerOnMouseLeave(MouseEventArgs e) { this.OnMouseLeave(e); }
    }
}
