/*
 * A WPF Button with an IsHighContrast dependency property, true by default, that styles and
 * bindings can use.
 */
using System.Windows;
using System.Windows.Controls;

namespace PelviMex.Utilities.Ui.Presentation
{
    public class AccessibleButton : Button
    {

        public static readonly DependencyProperty IsHighContrastProperty =
            DependencyProperty.Register(
                    "IsHighContrast",
                    typeof(bool),
                    typeof(AccessibleButton),
                    new UIPropertyMetadata(true));

        public bool IsHighContrast
        {
            get { return (bool)GetValue(IsHighContrastProperty); }
            set { SetValue(IsHighContrastProperty, value); }
        }


    }
}
