/*
 * Lets UI Automation clients read a caller-set string instead of the flow document. The viewer
 * creates its own automation peer, which reports OverriddenContent as its name and Text as its
 * control type.
 */
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace PelviMex.AddOns.Templates.ActionItem
{
    public class OverriddenFlowDocumentScrollViewer : FlowDocumentScrollViewer
    {
        public string OverriddenContent
        {
            get;
            set;
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new OverriddenFlowdocumentAutomationPeer(this);
        }

        private class OverriddenFlowdocumentAutomationPeer : UIElementAutomationPeer
        {
            private OverriddenFlowDocumentScrollViewer owner;

            public OverriddenFlowdocumentAutomationPeer(OverriddenFlowDocumentScrollViewer owner)
                : base(owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The name is whatever OverriddenContent holds when queried, so setting it later
            /// changes what clients read.
            /// </summary>
            protected override string GetNameCore()
            {
                return owner.OverriddenContent;
            }

            protected override AutomationControlType GetAutomationControlTypeCore()
            {
                return AutomationControlType.Text;
            }
        }
    }
}
