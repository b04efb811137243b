using appupdatercommon.utilities;

using meldanix.controllers;
using meldanix.helpers.Utilities;
using meldanix.models.sysinfo.custom;
using meldanix.models.properties;
using asapi;

namespace meldanix.controllers.actions.systemmodification
{
    /// <summary>
    /// Refreshes warranty information. For the variant "idea", the whole update is handed to
    /// WarrantyUtil. Other variants mark a warranty check as in progress and ask for the system
    /// device's information to be reread. The optional reload delegate is passed to whichever path
    /// runs.
    /// </summary>
    class UpdateEvritraWarrantyInfoAction : ActionForUIElementBase
    {
        #region private members and properties
        private PelviMex.ExecuteOperationDelegate reload = null;
        #endregion

        #region constructors

        /// <summary>
        /// Leaves reload null and HeaderString unset.
        /// </summary>
        public UpdateEvritraWarrantyInfoAction()
        {
        }

        public UpdateEvritraWarrantyInfoAction(PelviMex.ExecuteOperationDelegate reload)
        {
            this.reload = reload;
            HeaderString = "Update Evritra Warranty Info";
        }

        #endregion

        #region overrides
        public override void Execute()
        {
            if (MainController.Instance.Core.Configuration.Variant == "idea")
            {
                WarrantyUtil.UpdateWarrantyInfoIdea(reload);
                return;
            }

            WarrantyCheckProgressWrapper.SetWarrantyCheckInProgress(reload);
            DeviceCapability deviceCapability = DeviceCapability.System();
            Device device = asapicsharp.firstDevice(deviceCapability);
            // If no system device is found, only the in-progress mark set above takes effect.
            if (device != null)
            {
                //The system properties should be re-read whenever you want it updated
                asapicsharp.requestSystemInformationRefresh(device);
            }
        }

        public override bool CanExecute()
        {
            return true;
        }
        #endregion


    }
}
