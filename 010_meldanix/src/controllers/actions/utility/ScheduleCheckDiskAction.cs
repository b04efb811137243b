/*
 * Asks WMI to run check disk on local disks, one at a time, until one call returns 1.
 */
using asapi;
using meldanix.models.properties;
using PelviMex.Actions;
using System;
using meldanix.interfaces;
using System.Management;

// our local asapi library isn't synced with the asapicsharp assembly
// so we will invoke methods directly via wmi

namespace meldanix.controllers.actions.utility
{
    public class ScheduleCheckDiskAction : ActionForUIElementBase
    {
        private readonly PelviMex.ILog Log = MeldanixLog.GetLogger(typeof(ScheduleCheckDiskAction));

        public override void Execute()
        {
        	scheduleCheckDiskRun();
        }

        private bool scheduleCheckDiskRun()
        {
            // Walks every Win32_LogicalDisk instance; drive types other than local disk are
            // skipped.
            ManagementClass browser = new ManagementClass("Win32_LogicalDisk");
            ManagementObjectCollection browserObjCol = browser.GetInstances();

            foreach (ManagementObject objInst in browserObjCol)
            {
                Object driveType = objInst["DriveType"];

                // if localdisk, execute chkdsk
                if (driveType.ToString().Equals("3"))
                {
                    try
                    {
                        // The six flags are passed by position in the order the WMI ChkDsk method
                        // defines, so reordering them changes which option each value sets.
                        object objChkdsk = objInst.InvokeMethod(
                                    "ChkDsk",
                                    new Object[] { true, true, 
                                        true, false, true, 
                                        true });

                        // A result of 1 ends the scan with true; any other result moves on to the
                        // next local disk.
                        if (objChkdsk.ToString().Equals("1"))
                        {
                            return true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The first exception ends the scan with false, so later local disks are
                        // not tried.
                        Log.Error("Could not execute ChkDsk() on the local disk. Exception " + ex);
                        return false;
                    }

                }
            }

            return false;
        }


        public override bool CanExecute()
        {
            return true;
        }
    }
}
