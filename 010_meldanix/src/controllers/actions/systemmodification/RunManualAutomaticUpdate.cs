/*
 * Optionally records that the user allows automatic application updates, then opens the upgrade
 * dialog.
 */
using System;
using System.Windows.Threading;
using Microsoft.Win32;
using PelviMex.Actions;
using PelviMex.View;
using meldanix.interfaces;
using meldanix.models.properties;
using meldanix.controllers.actions.utility;

namespace meldanix.controllers.actions.systemmodification
{
    class RunManualAutomaticUpdate : PelviMex.Actions.IAction
    {
        #region Private Members
        /// <summary>
        /// Fixed at construction; when it is false, the stored preference is left unchanged.
        /// </summary>
        private bool shouldChangeSetting_;
        #endregion

        #region Constructors
        public RunManualAutomaticUpdate(bool shouldChangeSetting)
        {
            shouldChangeSetting_ = shouldChangeSetting;
        }
        #endregion

        #region Public Methods

        public void Execute()
        {
            if (shouldChangeSetting_)
            {
                RegistrySetting.USER_ALLOWS_AUTOMATIC_APPLICATION_UPDATES.BoolValue = true;
            }
            // The upgrade action runs directly on the calling thread, after the preference write,
            // rather than being queued through the action manager.
            PelviMex.Actions.IAction showUpdater = new ShowUpgradeDialog();
            showUpdater.Execute();
        }

        public bool CacheAction()
        {
            return false;
        }

        public String HeaderString { get { return "RunManualAutomaticUpdate"; } }

        public bool CanExecute()
        {
            return true;
        }
        #endregion
    }
}
