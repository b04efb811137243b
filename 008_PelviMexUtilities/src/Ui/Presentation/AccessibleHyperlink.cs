/*
 * A WPF Hyperlink with an IsHighContrast dependency property, true by default, and an
 * OverriddenContent text. Its custom automation peer reports that text as the accessible name when
 * it is set, so screen readers can announce something other than the visible link text.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Documents;

namespace PelviMex.Utilities.Ui.Presentation
{
    public class AccessibleHyperlink : Hyperlink
    {

        public static readonly DependencyProperty IsHighContrastProperty =
            DependencyProperty.Register(
                    "IsHighContrast",
                    typeof(bool),
                    typeof(AccessibleHyperlink),
                    new UIPropertyMetadata(true));
        
        public AccessibleHyperlink(TextPointer start, TextPointer end)   
            : base(start, end)
        {
        }

        public AccessibleHyperlink(Inline childInline) 
            : base(childInline)
        {
        }

        public AccessibleHyperlink() { }

        public bool IsHighContrast
        {
            get {return (bool)GetValue(IsHighContrastProperty);}
            set { SetValue(IsHighContrastProperty, value); }
        }

        /// <summary>
        /// A plain property, not a dependency property, so bindings do not update it or notify on
        /// change.
        /// </summary>
        public string OverriddenContent
        {
            get; set;
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new AccessibleHyperlinkAutomationPeer(this); 
        }

        // Custom AutomationPeer to manage the overriden text.
        private class AccessibleHyperlinkAutomationPeer : HyperlinkAutomationPeer
        {
            private AccessibleHyperlink owner;

            public AccessibleHyperlinkAutomationPeer(AccessibleHyperlink owner)
                : base(owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// A null or empty OverriddenContent falls back to the name the standard hyperlink peer
            /// would give.
            /// </summary>
            protected override string GetNameCore()
            {
                if (!string.IsNullOrEmpty(owner.OverriddenContent))
                {
                    return this.owner.OverriddenContent;
                }

                return base.GetNameCore();
            }
        }


    }
}
