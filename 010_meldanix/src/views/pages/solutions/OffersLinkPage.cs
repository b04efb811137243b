/*
 * A page with a top-down flow panel meant for offers. The constructor enables scrolling on that
 * panel, then requests the Offer category from the shared scriptlet loader with OnOffersLoaded as
 * the completion callback.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using meldanix.models.scriptlet;
using meldanix.helpers.externalinterfaces;
using meldanix.controllers;
using meldanix.models.scriptlet.loader;

namespace meldanix.views.pages.solutions
{
    public partial class OffersLinkPage : UserControl
    {
        public OffersLinkPage()
        {
            InitializeComponent();

            // The designer leaves scrolling off for this panel, so it is switched on here.
            offerViewer.AutoScroll = true;

            MainController.Instance.ScriptletLoader.LoadCategory(Category.Offer, new OnCompleteDelegate(OnOffersLoaded));
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        private ScriptletDisplayer OnOffersLoaded(List<ViewableScriptlet> offers)
        {
            return null; 
        }
    }
}
