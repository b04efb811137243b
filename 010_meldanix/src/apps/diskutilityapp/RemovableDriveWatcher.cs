/*
 * Watches WMI for removable, RAM or fixed logical disks that appear or disappear, and raises each
 * one as a DeviceInserted or DeviceRemoved event. Start builds a WQL event query polled every
 * pollingInterval seconds, creates the ManagementEventWatcher and subscribes EventArrived to it.
 * Stop and Dispose act on that watcher, so Start has to run first. EventArrived copies the disk's
 * Name and VolumeName from the event's TargetInstance into a Win32_DriveInsertEventArgs.
 */
using System;
using System.Management;
using meldanix.interfaces;
using System.IO;

namespace meldanix.apps.diskutilityapp
{
    public class RemovableDriveWatcher : IDisposable
    {
        public delegate void DeviceEventHandler(object sender, Win32_DriveInsertEventArgs e);

        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(RemovableDriveWatcher));

        private ManagementEventWatcher m_watcher;

        public event DeviceEventHandler DeviceInserted;
        public event DeviceEventHandler DeviceRemoved;

        public void Start(int pollingInterval)
        {
            // __InstanceOperationEvent also matches modification events, which EventArrived later
            // drops. The drive types come from System.IO.DriveType, converted to integers and
            // compared with Win32_LogicalDisk.DriveType.
            string query = "SELECT *  FROM __InstanceOperationEvent WITHIN " + pollingInterval + " WHERE TargetInstance ISA 'Win32_LogicalDisk' and (TargetInstance.DriveType = " +
                         Convert.ToInt32(DriveType.Removable) + " or TargetInstance.DriveType = " +
                         Convert.ToInt32(DriveType.Ram) + " or TargetInstance.DriveType = " +
                         Convert.ToInt32(DriveType.Fixed) + ")";
            // Any failure while building or starting the watcher is only logged at debug level, so
            // Start returns normally and no events are ever raised.
            try
            {
                EventQuery WmiQuery = new EventQuery(query);
                m_watcher = new ManagementEventWatcher(WmiQuery);
                m_watcher.EventArrived += new EventArrivedEventHandler(EventArrived);
                m_watcher.Start();
            }
            catch (Exception e)
            {
                LOG.Debug(e.ToString());
            }
        }

        void EventArrived(object sender, EventArrivedEventArgs e)
        {
            string objReportName = e.NewEvent.ClassPath.RelativePath;
            // Only creation and deletion events go on; modification events are ignored.
            if (objReportName != "__InstanceCreationEvent" && objReportName != "__InstanceDeletionEvent")
            {
                return;
            }
            var targetInstancePropety = e.NewEvent.Properties["TargetInstance"];
            ManagementBaseObject instance = (ManagementBaseObject)targetInstancePropety.Value;
            Win32_DriveInsertEventArgs args = new Win32_DriveInsertEventArgs
                {
                    IsCreated = objReportName == "__InstanceCreationEvent",
                    VolumeName = (string)instance["VolumeName"],
                    DriveName = (string)instance["Name"]                    
                };
            // Handlers run synchronously inside the watcher's callback, and the null checks skip
            // the call when nobody has subscribed.
            if (args.IsCreated)
            {
                if (DeviceInserted != null)
                {
                    DeviceInserted(this, args);
                }
            }
            else
            {
                if (DeviceRemoved != null)
                {
                    DeviceRemoved(this, args);
                }
            }
        }

        public void Stop()
        {
            m_watcher.Stop();
        }

        public void Dispose()
        {
            if (m_watcher != null)
            {
                m_watcher.Dispose();
                // Clearing the field makes a second Dispose do nothing.
                m_watcher = null;
            }
        }
    }
    public class Win32_DriveInsertEventArgs : EventArgs
    {
        public bool IsCreated;
        /// <summary>
        /// Win32_LogicalDisk.Name is the drive-letter form, e.g. "E:"; VolumeName is the disk's
        /// label.
        /// </summary>
        public string DriveName;
        public string VolumeName;
          
    }
    
}
