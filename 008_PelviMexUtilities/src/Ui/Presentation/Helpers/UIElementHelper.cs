using System;
using System.Windows;

namespace PelviMex.Utilities.Ui.Presentation.Helpers
{
    /// <summary>
    /// Runs code once a WPF element is loaded (at once when it already is).
    /// </summary>
    public static class UIElementHelper
    {
        public static void AddLoadedEventHandler(object element, Action onLoaded)
        {
            FrameworkElement frameworkElement = element as FrameworkElement;
            if (frameworkElement == null || frameworkElement.IsLoaded)
            {
                onLoaded();
                return;
            }
            RoutedEventHandler handler = null;
            handler = delegate
            {
                frameworkElement.Loaded -= handler;
                onLoaded();
            };
            frameworkElement.Loaded += handler;
        }
    }
}
