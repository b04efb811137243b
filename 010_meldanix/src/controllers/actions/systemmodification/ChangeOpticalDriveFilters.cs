/*
 * Removes the UpperFilters and LowerFilters values from one device class key under HKLM, logging
 * any string each one held before it is deleted.
 */
using System;
using Microsoft.Win32;

using meldanix.interfaces;

namespace meldanix.controllers.actions.systemmodification
{
    class ChangeOpticalDriveFilters : PelviMex.Actions.IAction
    {
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ChangeOpticalDriveFilters));

        public ChangeOpticalDriveFilters()
        {
        }

        public void Execute()
        {

            RegistryKey classKey = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\Class\\{4D36E965-E325-11CE-BFC1-08002BE10318}", true);
            // If the class key does not exist, the action does nothing.
            if (classKey == null)
            {
                return;
            }

            // Only values readable as a single string are logged; values of other types read as
            // null here but are still deleted below.
            String upperFilter = classKey.GetValue("UpperFilters") as String;
            if (upperFilter != null)
            {
                LOG.Error("Deleting UpperFilters value: " + upperFilter);
            }
            String lowerFilter = classKey.GetValue("LowerFilters") as String;
            if (lowerFilter != null)
            {
                LOG.Error("Deleting LowerFilters value: " + lowerFilter);
            }

            // Passing false makes a missing value a no-op instead of an exception.
            classKey.DeleteValue("UpperFilters", false);
            classKey.DeleteValue("LowerFilters", false);
        }

        public bool CacheAction()
        {
            return false;
        }

        public String HeaderString { get { return "meldanix.controllers.actions.systemmodification.ChangeOpticalDriveFilters"; } }

        public bool CanExecute()
        {
            return true;
        }
    }
}
