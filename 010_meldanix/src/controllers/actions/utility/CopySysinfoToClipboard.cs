/*
 * Builds a plain-text summary of the board, BIOS, CPU, memory, drives, graphics, tuner and engine
 * version from the asapi device list, then puts it on the clipboard.
 */
using System;
using System.Windows.Forms;
using asapi;
using PelviMex.Actions;

namespace meldanix.controllers.actions.utility
{
	class CopySysinfoToClipboard : IAction
	{

        /// <summary>
        /// Joins one value from every device with the capability, each value followed by two
        /// spaces. Devices lacking the property are skipped, and no match gives an empty string.
        /// With onlyDeviceName the device name is used and propertyKey is ignored, so two memory
        /// chips named A and B give "A  B  ".
        /// </summary>
        private static string GetInfo(DeviceCapability capability, string propertyKey, bool onlyDeviceName)
        {
            string ret = "";
            asapi.Device_Vector devices = asapi.asapicsharp.getDevices();
            foreach (Device device in devices)
            {
                if (device.capabilities().isCapable(capability))
                {
                    if (onlyDeviceName)
                    {
                        ret += device.name() + "  ";
                    }
                    else
                    {
                        DeviceProperty value = device.property(propertyKey);
                        if (value != null)
                        {
                            ret += value.value().toString() + "  ";
                        }
                    }
                }
            }
            return ret;
        }
        
        private string GetInfo(DeviceCapability capability, string propertyKey)
		{
		    return GetInfo(capability, propertyKey, false);
		}

		public void Execute()
		{
			string data = "System Configuration :" + Environment.NewLine;
			data += "Motherboard  : " + GetInfo(DeviceCapability.SystemBoard(), "Chipset") + Environment.NewLine;
			data += "BIOS         : " + GetInfo(DeviceCapability.SMBIOS(), "smbios2_version") + Environment.NewLine;
			data += "CPU          : " + GetInfo(DeviceCapability.CPU(), "Name") + Environment.NewLine;
			data += "RAM          : " + GetInfo(DeviceCapability.MemoryChip(), "Name", true) + Environment.NewLine;
			// Model numbers and serial numbers are gathered as two separate lists joined by a
			// slash, not paired per drive: two drives give "M1  M2  /S1  S2  ".
			data += "HDD          : " + GetInfo(DeviceCapability.HardDrive(), "ModelNumber");
			data += "/" + GetInfo(DeviceCapability.HardDrive(), "SerialNumber") + Environment.NewLine;
			data += "CD/DVD+RW    : " + GetInfo(DeviceCapability.Optical(), "ModelNumber") + Environment.NewLine;
			data += "Graphic      : " + GetInfo(DeviceCapability.VideoCard(), "Name", true) + Environment.NewLine;
			data += "TV Tuner     : " + GetInfo(DeviceCapability.TVTuner(), "Name", true) + Environment.NewLine;
			data += "MELVATO Version : " + asapi.Version.engineVersion().toString();

			// The text always holds the labels, so it is never empty. Clipboard.SetText needs the
			// calling thread to be STA.
			Clipboard.SetText(data);
		}

		public bool CacheAction()
		{
			return false;
		}

		public string HeaderString
		{
            get { return "CopySysinfoToClipboard"; }
		}

		public bool CanExecute()
		{
			return true;
		}
	}
}
