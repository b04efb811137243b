/*
 * A WPF Border with an IsHighContrast dependency property, true by default, so styles and bindings
 * can read or change it on the border.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;

namespace PelviMex.Utilities.Ui.Presentation
{
    public class AccessibleBorder : Border
    {

        public static readonly DependencyProperty IsHighContrastProperty =
            DependencyProperty.Register(
                    "IsHighContrast",
                    typeof(bool),
                    typeof(AccessibleBorder),
                    new UIPropertyMetadata(true));

        public bool IsHighContrast
        {
            get { return (bool)GetValue(IsHighContrastProperty); }
            set { SetValue(IsHighContrastProperty, value); }
        }


    }
}
