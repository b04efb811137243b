/*
 * Tracks at most one open hover popup per scriptlet name in a static, lock-guarded dictionary.
 * Displaying checks that no popup is already open for the name and that the scriptlet is loaded
 * and supports the hover-popup style. It then converts the scriptlet, loads it into the popup and
 * records it. The popup is only shown after the lock is released. Closing closes the popup and
 * removes its entry under the lock.
 */
using System;
using System.Collections.Generic;
using System.Management.Instrumentation;

using meldanix.tonopah;

using meldanix.models.scriptlet;
using meldanix.controllers;
using meldanix.interfaces;
using meldanix.helpers.externalinterfaces;
using meldanix.controllers.tonopah;
using meldanix.models.scriptlet.controller;

namespace meldanix.models.alerts
{
    public class HoverPopupManager
    {
        private static object mutex_ = new Object();
        private static Dictionary<string, IHoverPopup> popups_ = new Dictionary<string, IHoverPopup>();
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(HoverPopupManager));

        /// <summary>
        /// Any failed precondition logs at debug level and returns without showing or recording the
        /// popup.
        /// </summary>
        public static void DisplayHoverPopup(IHoverPopup popup, string scriptletName)
        {
            Scriptlet script = null;
            ViewableScriptlet viewable = null;
            lock (mutex_)
            {
                if (popups_.ContainsKey(scriptletName))
                {
                    LogError(scriptletName, "It is already displayed.");
                    return;
                }

                script = MainController.Instance.ScriptletLoader.GetLoadedScriptlet(scriptletName);
                if (script == null)
                {
                    LogError(scriptletName, "It was not loaded.");
                    return;
                }

                if (!script.IsStyleAvailable(DisplayStyle.HoverPopup))
                {
                    LogError(scriptletName, "HoverPopup display style was unavailable.");
                    return;
                }

                viewable = ViewableScriptlet.CompleteScriptletConversion(script);
                popup.LoadScriptlet(viewable);
                // Recording before showing means a second call for the same name is rejected even
                // while the first popup is still being shown.
                popups_.Add(scriptletName, popup);
            }

            popup.ShowPopup();
        }

        /// <summary>
        /// A name with no open popup is ignored silently.
        /// </summary>
        public static void CloseHoverPopup(string scriptletName)
        {
            IHoverPopup popup = null;
            lock (mutex_)
            {
                if (popups_.ContainsKey(scriptletName))
                {
                    popup = popups_[scriptletName];
                    popup.ClosePopup();
                    popups_.Remove(scriptletName);
                }
            }
        }

        private static void LogError(string scriptletName, string message)
        {
            LOG.Debug("Could not display hover popup with scriptlet (" + scriptletName + "). " + message);
        }
	}
}
