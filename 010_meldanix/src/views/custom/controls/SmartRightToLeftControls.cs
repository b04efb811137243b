/*
 * Provides a tab control and a tree view that switch to a mirrored right-to-left layout at
 * construction when the localization settings report a right-to-left language. If that check
 * fails, the error is logged and the control keeps its default left-to-right layout.
 */
using System;
using System.Windows.Forms;
using log4net;
using meldanix.interfaces;
using meldanix.models.properties;

namespace meldanix.views.custom.controls {
    public class SmartTabControl : TabControl {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(SmartTabControl));

        public SmartTabControl() {
            try {
                if (MeldanixLocalization.IsRTLLanguage) {
                    // RightToLeftLayout mirrors the control only while RightToLeft is Yes, so both
                    // properties are set.
                    RightToLeft = RightToLeft.Yes;
                    RightToLeftLayout = true;
                }
            } catch (Exception exc) {
                LOG.Info("Swallowed exception: " + exc);
            }
        }
    }

    public class SmartTreeView : TreeView {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(SmartTreeView));

        public SmartTreeView() {
            try {
                if (MeldanixLocalization.IsRTLLanguage) {
                    RightToLeft = RightToLeft.Yes;
                    RightToLeftLayout = true;
                }
            } catch (Exception exc) {
                LOG.Info("Swallowed exception: " + exc);
            }
        }
    }
}
