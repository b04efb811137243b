/*
 * Picks a Windows Forms control to display an alert by testing the alert's runtime type against a
 * fixed set of alert classes, falling back to a plain control that shows only the title.
 */
using meldanix.models.alerts;
using System.Windows.Forms;
using meldanix.helpers.externalinterfaces;
using meldanix.views.custom.controls;
using meldanix.interfaces;

namespace meldanix.views.pages.alerts {
    class AlertRendererFactory {
        /// <summary>
        /// The checks run top to bottom and the first match wins, so an alert whose type derives
        /// from more than one listed class gets the earlier control.
        /// </summary>
        public virtual UserControl GetRenderedAlertControl(IAlert alert)
        {
            if (alert is NonFunctionalDeviceAlert)
            {
                NonFunctionalDeviceAlert deviceAlert = (NonFunctionalDeviceAlert)alert;
                return new DeviceAlertControl(deviceAlert);
            }
            else if (alert is BootableCDAlert)
            {
                // The bootable CD and scheduled maintenance controls are built without the alert,
                // so they show nothing taken from it.
                return new BootableCDAlertControl();
            }
            else if (alert is ScheduledMaintenanceAlert)
            {
                return new ScheduledMaintenanceAlertControl();
            }
            else if (alert is EngineAlert)
            {
                EngineAlert engineAlert = alert as EngineAlert;
                return new EngineAlertControl(engineAlert);
            }
            else if (alert is VistaMemoryAlert)
            {
                return new VistaMemoryAlertControl(alert as VistaMemoryAlert);
            }
            else if (alert is VistaSMARTAlert)
            {
                return new VistaSMARTAlertControl(alert as VistaSMARTAlert);
            }
            else
            {
                // A null alert fails every type test and ends up here, where reading its Title
                // throws.
                return DefaultAlertRendererControl(alert);
            }
        }

        /// <summary>
        /// AutoSize on both the wrapper and the docked label lets the control grow to fit the title
        /// text.
        /// </summary>
        private UserControl DefaultAlertRendererControl(IAlert alert)
        {
            UserControl defaultControl = new UserControl();
            defaultControl.AutoSize = true;

            SmartLabel label = new SmartLabel();
            label.AutoSize = true;
            label.Text = alert.Title;
            label.Dock = DockStyle.Fill;

            defaultControl.Controls.Add(label);

            return defaultControl;

        }



    }
}
