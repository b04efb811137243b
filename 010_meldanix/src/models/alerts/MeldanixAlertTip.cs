/*
 * Wraps an asapi tip as an alert tip, copying its text, extended text and type when constructed.
 * GetTipType converts the asapi tip type to the application's AlertTipType by testing it against
 * each known asapi type in turn.
 */
using System;
using meldanix.interfaces;

using asapi;
using TipType = asapi.TipType;
using meldanix.models.properties;
using PelviMex.SystemInformation;

namespace meldanix.models.alerts
{
    public class MeldanixAlertTip : IAlertTip
    {
        private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(MeldanixAlertTip));
        public String ActionName { get; private set; }
        public String ActionText { get; private set; }
        public AlertTipType Type { get; private set; }

        public MeldanixAlertTip(asapi.Tip tip)
        {
            ActionName = tip.text();
            ActionText = tip.extended_text();

            Type = GetTipType(tip.type());

            // The debug message is formatted only when debug logging is on, so no string
            // formatting happens otherwise.
            if (Log.IsDebugEnabled)
                Log.Debug(String.Format(
                              "New Tip ACTIONNAME:{0} ACTIONTEXT:{1} TYPE:{2}",
                              ActionName,
                              ActionText,
                              Type));
        }

        /// <summary>
        /// Types are compared with asapi's operatorEquals rather than ==, and the first match wins.
        /// Any type not in this list maps to Unknown instead of causing an error.
        /// </summary>
        public static AlertTipType GetTipType(TipType tipType)
        {
            if (tipType.operatorEquals(TipType.APP_LAUNCHER_AND_REFRESH_SYSINFO_TIP()))
                return AlertTipType.AppLauncherAndSysInfoRefreshTip;

            if (tipType.operatorEquals(TipType.APP_LAUNCHER_TIP()))
                return AlertTipType.AppLauncherTip;

            if (tipType.operatorEquals(TipType.DEV_PROP_PAGE_LAUNCHER_TIP()))
                return AlertTipType.DevicePropertyPageLauncherTip;

            if (tipType.operatorEquals(TipType.HELP_AND_SUPPORT_TIP()))
                return AlertTipType.HelpAndSupportTip;

            if (tipType.operatorEquals(TipType.HTML_TIP()))
                return AlertTipType.HtmlTip;

            if (tipType.operatorEquals(TipType.INVENTORY_TIP()))
                return AlertTipType.InventoryTip;

            if (tipType.operatorEquals(TipType.INVENTORY_XML_TIP()))
                return AlertTipType.InventoryXmlTip;

            if (tipType.operatorEquals(TipType.MELVATO_HELP_TIP()))
                return AlertTipType.MelvatoHelpTip;

            if (tipType.operatorEquals(TipType.RMA_TIP()))
                return AlertTipType.RmaTip;

            if (tipType.operatorEquals(TipType.SCRIPT_TIP()))
                return AlertTipType.ScriptTip;

            if (tipType.operatorEquals(TipType.TEXT_TIP()))
                return AlertTipType.TextTip;

            if (tipType.operatorEquals(TipType.UNINITIALIZED()))
                return AlertTipType.Uninitialized;

            if (tipType.operatorEquals(TipType.URL_TIP()))
                return AlertTipType.UrlTip;

            return AlertTipType.Unknown;
        }
    }
}
