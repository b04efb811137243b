namespace PelviMex.View
{
    using System;
    using System.Windows.Media;

    /// <summary>
    /// Called with an image once it is loaded.
    /// </summary>
    public delegate void ImageLoadedPresentationDelegate(ImageSource image);

    /// <summary>
    /// The standard image sizes of the image manager (16, 24, 32, 48 and 64 pixels).
    /// </summary>
    public enum ImageManagerStandardSizes
    {
        Size16,
        Size24,
        Size32,
        Size48,
        Size64
    }

    /// <summary>
    /// The kind of UI framework; its single instance is its identity.
    /// </summary>
    public interface IUIFrameworkType
    {
    }

    /// <summary>
    /// The presentation (WPF) UI framework.
    /// </summary>
    public sealed class UIFrameworkPresentationType : IUIFrameworkType, PelviMex.AddOn.ITypeIsIdentity
    {
        public static readonly IUIFrameworkType Instance = new UIFrameworkPresentationType();

        private UIFrameworkPresentationType()
        {
        }
    }

    /// <summary>
    /// The size the main window is shown in.
    /// </summary>
    public enum FormFactor
    {
        Normal,
        Small
    }

    public class FormFactorChangedEventArgs : EventArgs
    {
        public FormFactorChangedEventArgs(FormFactor formFactor)
        {
            this.FormFactor = formFactor;
        }

        public FormFactor FormFactor { get; private set; }
    }

    /// <summary>
    /// The severity a toast shows.
    /// </summary>
    public enum Severity
    {
        Success,
        Warning,
        Critical
    }

    /// <summary>
    /// A toast window: a status with a title, a description and an action.
    /// </summary>
    public interface IToastWindow
    {
        Severity ToastSeverity { get; set; }

        string StatusImage { get; set; }

        string StatusTitle { get; set; }

        string StatusDescription { get; set; }

        string ActionText { get; set; }

        PelviMex.Actions.IAction Action { get; set; }

        int TimeoutInSeconds { get; set; }

        bool? ShowDialogWithTimeout();
    }
}

namespace PelviMex.View
{
    /// <summary>
    /// A UI element as tracking sees it: its name, parent, significance and the add-on it belongs to.
    /// </summary>
    public interface IUIElementInfo : IContextUniqueIdentification
    {
        IUIElementInfo Parent { get; }

        UIElementSignificance Significance { get; }

        ITypeProvider AddOn { get; }
    }
}
