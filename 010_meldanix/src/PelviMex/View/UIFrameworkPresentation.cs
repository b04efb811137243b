using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using log4net;

namespace PelviMex.View
{
    using Utilities.Ui.Presentation.Helpers;

    /// <summary>
    /// Implementation of the <see cref="IUIFrameworkPresentation"/> interface.
    /// </summary>
    internal class UIFrameworkPresentation : IUIFrameworkPresentation
    {
        /// <summary>
        /// The synchronous image manager.
        /// </summary>
        private IImageManagerPresentation syncImageManager;

        /// <summary>
        /// The asynchronous image manager.
        /// </summary>
        private IImageManagerPresentation asyncImageManager;

        /// <summary>
        /// The tray icon controller.
        /// </summary>
        private ITrayIcon trayIcon;

        /// <summary>
        /// Synchronization objects.
        /// </summary>
        private readonly object imSync = new object();

        /// <summary>
        /// Occurs when [on window visibility changed].
        /// </summary>
        public event Action<bool> OnWindowVisibilityChanged = delegate {};

        /// <summary>
        /// Initializes a new instance of the <see cref="UIFrameworkPresentation"/> class.
        /// </summary>
        public UIFrameworkPresentation()
        {
            // Subscribes once per instance and is never removed, so the main view controller keeps
            // this object alive and keeps forwarding visibility changes to it.
            meldanix.controllers
                .MainController
                .Instance
                .ViewController
                .OnWindowVisiblilityChanged += this.OnWindowVisiblilityChanged;
        }

        /// <summary>
        /// Called when [window visiblility changed].
        /// </summary>
        /// <param name="visible">if set to <c>true</c> [visible].</param>
        private void OnWindowVisiblilityChanged(bool visible)
        {
            // The public event starts with an empty delegate, so it can be raised here without a
            // null check even when nobody has subscribed.
            this.OnWindowVisibilityChanged(visible);
        }

        /// <summary>
        /// Gets the image manager.
        /// </summary>
        /// <value>The image manager.</value>
        public IImageManagerPresentation ImageManager
        {
            get
            {
                lock (this.imSync)
                {
                    // Fixed to false, so only the synchronous manager is ever created; the
                    // asynchronous branch below is never taken as written.
                    bool useAsync = false;

                    // Each manager is created once, on first use, and then reused; the lock stops
                    // two threads from each creating their own instance.
                    return useAsync ?
                        this.asyncImageManager ?? (this.asyncImageManager = new ASyncImageManagerPresentation()) :
                        this.syncImageManager ?? (this.syncImageManager = new SyncImageManagerPresentation());
                }
            }
        }

        /// <summary>
        /// Type of the UI Framework.
        /// </summary>
        /// <value>The type of the UI.</value>
        public IUIFrameworkType UIFrameworkType
        {
            // Every instance reports the same shared framework type object.
            get { return UIFrameworkPresentationType.Instance; }
        }

        /// <summary>
        /// Shows a generic message box.
        /// </summary>
        /// <param name="message">The message text.</param>
        /// <returns>An <see cref="MELDANIXMessageBoxReturn"/> specifying the returned action.</returns>
        public MELDANIXMessageBoxReturn ShowMessageBox(string message)
        {
            // The one-argument overload goes to the controller's own one-argument form instead of
            // filling in defaults here, so its title, buttons and look are whatever the controller
            // picks.
            return meldanix.controllers.MainController.Instance.ViewController.ShowMessageBox(message);
        }

        /// <summary>
        /// Shows a generic message box.
        /// </summary>
        /// <param name="message">The message text.</param>
        /// <param name="title">The message box Title.</param>
        /// <returns>
        /// A <see cref="MELDANIXMessageBoxReturn" /> specifying the returned action.
        /// </returns>
        public MELDANIXMessageBoxReturn ShowMessageBox(string message, string title)
        {
            // Defaults: a single OK button, the stock look and an information icon.
            return
                meldanix.controllers
                    .MainController
                    .Instance
                    .ViewController
                    .ShowMessageBox(message, title, MELDANIXMessageBoxOption.OK, MELDANIXMessageBoxLook.INFO, MELDANIXMessageBoxType.CONFIRM);
        }

        /// <summary>
        /// Shows a generic message box.
        /// </summary>
        /// <param name="message">The message text.</param>
        /// <param name="title">The message box Title.</param>
        /// <param name="option">The message box option. <see cref="MELDANIXMessageBoxOption"/></param>
        /// <returns>An <see cref="MELDANIXMessageBoxReturn"/> specifying the returned action.</returns>
        public MELDANIXMessageBoxReturn ShowMessageBox(string message, string title, MELDANIXMessageBoxOption option)
        {
            // The caller chooses the buttons; the look stays stock and the icon stays information.
            return
                meldanix.controllers
                    .MainController
                    .Instance
                    .ViewController
                    .ShowMessageBox(message, title, option, MELDANIXMessageBoxLook.INFO, MELDANIXMessageBoxType.CONFIRM);
        }

        /// <summary>
        /// Shows a generic message box.
        /// </summary>
        /// <param name="message">The message text.</param>
        /// <param name="title">The message box Title.</param>
        /// <param name="option">The message box option. <see cref="MELDANIXMessageBoxOption"/></param>
        /// <param name="look">The look. <see cref="MELDANIXMessageBoxLook"/></param>
        /// <returns>An <see cref="MELDANIXMessageBoxReturn"/> specifying the returned action.</returns>
        public MELDANIXMessageBoxReturn ShowMessageBox(string message, string title, MELDANIXMessageBoxOption option, MELDANIXMessageBoxLook look)
        {
            // Only the icon type is fixed here, to information.
            return
                meldanix.controllers
                    .MainController
                    .Instance
                    .ViewController
                    .ShowMessageBox(message, title, option, look, MELDANIXMessageBoxType.CONFIRM);
        }

        /// <summary>
        /// Shows a generic message box.
        /// </summary>
        /// <param name="message">The message text.</param>
        /// <param name="title">The message box Title.</param>
        /// <param name="option">The message box option. <see cref="MELDANIXMessageBoxOption"/></param>
        /// <param name="look">The look. <see cref="MELDANIXMessageBoxLook"/></param>
        /// <param name="type">The icon type <see cref="MELDANIXMessageBoxType"/></param>
        /// <returns>An <see cref="MELDANIXMessageBoxReturn"/> specifying the returned action.</returns>
        public MELDANIXMessageBoxReturn ShowMessageBox(string message, string title, MELDANIXMessageBoxOption option, MELDANIXMessageBoxLook look, MELDANIXMessageBoxType type)
        {
            return
                meldanix.controllers
                    .MainController
                    .Instance
                    .ViewController
                    .ShowMessageBox(message, title, option, look, type);
        }

        /// <summary>
        /// Sets the header overlay image.
        /// </summary>
        /// <param name="image">The image.</param>
        public void SetHeaderOverlayImage(object image)
        {
            meldanix.controllers.MainController.Instance.ViewController.SetHeaderOverlayImage(image);
        }

        /// <summary>
        /// Sets the header content.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="hideButtons">if set to <c>true</c> [hide buttons].</param>
        public void SetHeaderContent(object content, bool hideButtons)
        {
            meldanix.controllers.MainController.Instance.ViewController.SetHeaderContent(content, hideButtons);
        }

        /// <summary>
        /// Gets the next tagged parent.
        /// </summary>
        /// <typeparam name="TTagType">The type of the tag type.</typeparam>
        /// <param name="element">The element.</param>
        /// <param name="onElementLoaded">Action to execute after the element has been loaded. Also used to obtain the object of the Tag type.</param>
        public void GetNextTaggedParent<TTagType>(object element, Action<TTagType> onElementLoaded) where TTagType : class
        {
            // With no callback there is nothing to deliver the result to, so the lookup is skipped
            // completely.
            if (onElementLoaded != null)
            {
                // Tool strip items are not controls, so the search starts again from the strip
                // that owns the item.
                if (element is ToolStripItem)
                {
                    // If Owner is null the recursive call ends in the fallback branch, and the
                    // callback then gets whatever the loaded-handler helper gives for a null
                    // element.
                    this.GetNextTaggedParent(((ToolStripItem)element).Owner, onElementLoaded);
                }
                else if (element is TreeNode)
                {
                    // Tree nodes are not controls either, so the search starts again from the tree
                    // view that holds the node.
                    this.GetNextTaggedParent(((TreeNode)element).TreeView, onElementLoaded);
                }
                else
                {
                    // The parent chain is only complete once the element is loaded, so the lookup
                    // waits for the Loaded notification before walking up and calling the
                    // callback.
                    UIElementHelper.AddLoadedEventHandler(element, () => onElementLoaded(this.GetNextTaggedParent<TTagType>(element)));
                }
            }
        }

        /// <summary>
        /// Gets the tray icon controller.
        /// </summary>
        /// <value>The tray icon controller.</value>
        public ITrayIcon TrayIcon
        {
            // Created lazily with no lock, so two threads reading this at the same moment on first
            // use could each create a tray icon.
            get { return this.trayIcon ?? (this.trayIcon = new TrayIcon()); }
        }

        /// <summary>
        /// Occurs when form factor changes.
        /// </summary>
        public event EventHandler<FormFactorChangedEventArgs> FormFactorChanged
        {
            // Handlers are attached straight to the view controller's event, so a handler must be
            // removed through this same event to detach it.
            add { meldanix.controllers.MainController.Instance.ViewController.FormFactorChanged += value; }
            remove { meldanix.controllers.MainController.Instance.ViewController.FormFactorChanged -= value; }
        }

        /// <summary>
        /// Gets the current form factor of the UI.
        /// </summary>
        /// <value>
        /// The current form factor.
        /// </value>
        public FormFactor CurrentFormFactor
        {
            get { return meldanix.controllers.MainController.Instance.ViewController.CurrentFormFactor; }
        }

        /// <summary>
        /// Gets the toast window to generate reminders..
        /// </summary>
        /// <returns>A pointer to the toast window.</returns>
        public IToastWindow GetTypedToastWindow()
        {
            return meldanix.controllers.MainController.Instance.ViewController.GetTypedToastWindow();
        }

        #region Binding Helpers

        /// <summary>
        /// Gets the Tag as type if a null is passed an instance of the Tag's type is returned.
        /// </summary>
        /// <typeparam name="TTagType">The type of the tag type.</typeparam>
        /// <param name="tag">The tag.</param>
        /// <returns>The Tag as type if a null is passed an instance of the Tag's type is returned.</returns>
        private static TTagType GetTag<TTagType>(object tag) where TTagType : class
        {
            // First check if the Tag is what we need
            if (tag is TTagType)
            {
                // An exact or derived type match wins before any helper lookup is tried.
                return tag as TTagType;
            }

            // Else check if this is an ElementTagHelper
            if (tag is ElementTagHelper)
            {
                // Find the Tag type within the element
                TTagType tagPointer = (tag as ElementTagHelper).FindElementTag<TTagType>();

                // Check if we found it 
                if (tagPointer != null)
                {
                    // Returned only when the helper holds a tag of the requested type; otherwise
                    // the search falls through to null.
                    return tagPointer;
                }
            }

            // A null tag or a tag of another type ends up here, and the caller then carries on to
            // the next parent.
            return null;
        }

        /// <summary>
        /// Gets the next tagged parent.
        /// </summary>
        /// <typeparam name="TTagType">The type of the tag type.</typeparam>
        /// <param name="element">The element.</param>
        /// <returns>Find the next tagged parent for the specified element.</returns>
        private TTagType GetNextTaggedParent<TTagType>(object element) where TTagType : class
        {
            // WPF elements are checked first; only non-WPF objects reach the Windows Forms branch
            // below.
            if (element is DependencyObject)
            {
                // The search starts at the parent, so a tag on the element itself is never
                // returned.
                DependencyObject current = GetParent(element as DependencyObject);

                // Goes up until a matching tag is found or the tree has no more parents.
                while (current != null)
                {
                    // Try to resolve the parent Tag
                    TTagType tag = GetTag<TTagType>(current.GetValue(FrameworkElement.TagProperty));

                    if (tag != null)
                    {
                        return tag;
                    }

                    current = GetParent(current);
                }
            }
            else if (element is Control)
            {
                // The Windows Forms walk also starts at the parent, not at the control itself.
                Control control = (element as Control).Parent;

                while (control != null)
                {
                    TTagType res = GetTag<TTagType>(control.Tag);
                    if (res != null)
                    {
                        return res;
                    }

                    control = control.Parent;
                }
            }

            // Null when no ancestor carries the tag, or when the element is neither a WPF object
            // nor a Windows Forms control.
            return null;
        }

        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>Gets the parent of the specified element.</returns>
        private static DependencyObject GetParent(DependencyObject element)
        {
            // Returning null here lets the caller's loop stop cleanly when it reaches the top of
            // the tree.
            if (element == null)
            {
                return null;
            }

            var contentElement = element as ContentElement;

            if (contentElement != null)
            {
                // A content element is not a visual, so VisualTreeHelper cannot be used on it; its
                // parent comes from the content tree, and failing that from the logical tree.
                DependencyObject parent = ContentOperations.GetParent(contentElement);

                if (parent != null)
                {
                    return parent;
                }

                var fce = contentElement as FrameworkContentElement;
                // Content elements never fall through to VisualTreeHelper, which would throw on a
                // non-visual.
                return fce == null ? null : fce.Parent;
            }

            var frameworkElement = element as FrameworkElement;

            if (frameworkElement != null)
            {
                // The logical parent is tried first; when it is null, for example inside a
                // template, the visual parent is used instead.
                DependencyObject parent = frameworkElement.Parent;

                if (parent != null)
                {
                    return parent;
                }
            }

            return VisualTreeHelper.GetParent(element);
        }
        #endregion
    }
}
