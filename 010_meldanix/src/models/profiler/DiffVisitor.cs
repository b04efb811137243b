using System;
using asapi;

namespace meldanix.models.profiler
{
    /// <summary>
    /// Raises an event for each device change of a profiler diff it visits.
    /// </summary>
    public class DiffVisitor : IProfilingChangeVisitor
    {
        public event Action<DeviceAdded> OnDeviceAdded;
        public event Action<GenericDeviceAdded> OnGenericDeviceAdded;
        public event Action<DeviceRemoved> OnDeviceRemoved;
        public event Action<GenericDeviceRemoved> OnGenericDeviceRemoved;
        public event Action<DeviceChanged> OnDeviceChanged;
        public event Action<DeviceMoved> OnDeviceMoved;
        public event Action<GenericDeviceChanged> OnGenericDeviceChanged;

        public override void visitDeviceAdded(DeviceAdded change)
        {
            if (OnDeviceAdded != null)
            {
                OnDeviceAdded(change);
            }
        }

        public override void visitGenericDeviceAdded(GenericDeviceAdded change)
        {
            if (OnGenericDeviceAdded != null)
            {
                OnGenericDeviceAdded(change);
            }
        }

        public override void visitDeviceRemoved(DeviceRemoved change)
        {
            if (OnDeviceRemoved != null)
            {
                OnDeviceRemoved(change);
            }
        }

        public override void visitGenericDeviceRemoved(GenericDeviceRemoved change)
        {
            if (OnGenericDeviceRemoved != null)
            {
                OnGenericDeviceRemoved(change);
            }
        }

        public override void visitDeviceChanged(DeviceChanged change)
        {
            if (OnDeviceChanged != null)
            {
                OnDeviceChanged(change);
            }
        }

        public override void visitDeviceMoved(DeviceMoved change)
        {
            if (OnDeviceMoved != null)
            {
                OnDeviceMoved(change);
            }
        }

        public override void visitGenericDeviceChanged(GenericDeviceChanged change)
        {
            if (OnGenericDeviceChanged != null)
            {
                OnGenericDeviceChanged(change);
            }
        }
    }
}
