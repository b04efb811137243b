namespace PelviMex.View
{
    using System;

    /// <summary>
    /// The presentation (WPF) side of the UI framework.
    /// </summary>
    public interface IUIFrameworkPresentation : IUIFramework
    {
        IImageManagerPresentation ImageManager { get; }
        IUIFrameworkType UIFrameworkType { get; }
        MELDANIXMessageBoxReturn ShowMessageBox(string message);
        MELDANIXMessageBoxReturn ShowMessageBox(string message, string title);
        MELDANIXMessageBoxReturn ShowMessageBox(string message, string title, MELDANIXMessageBoxOption option);
        MELDANIXMessageBoxReturn ShowMessageBox(string message, string title, MELDANIXMessageBoxOption option, MELDANIXMessageBoxLook look);
        MELDANIXMessageBoxReturn ShowMessageBox(string message, string title, MELDANIXMessageBoxOption option, MELDANIXMessageBoxLook look, MELDANIXMessageBoxType type);
        void SetHeaderOverlayImage(object image);
        void SetHeaderContent(object content, bool hideButtons);
        void GetNextTaggedParent<TTagType>(object element, Action<TTagType> onElementLoaded) where TTagType : class;
        event EventHandler<FormFactorChangedEventArgs> FormFactorChanged;
        FormFactor CurrentFormFactor { get; }
        IToastWindow GetTypedToastWindow();
    }

    /// <summary>
    /// The UI framework the program runs on.
    /// </summary>
    public interface IUIFramework
    {
        ITrayIcon TrayIcon { get; }
    }
}
