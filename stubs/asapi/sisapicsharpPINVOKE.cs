// Stand-in for the native sisapi module behind 006's proxies DeviceCapability, Value, Tip and TipType
// (not this program's code): each handle names a managed object (CapabilityImp, ValueImp, TipImp,
// or a boxed TipType_ENUM) in SwigHandles.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using meldanix;

namespace asapi
{
    internal static class sisapicsharpPINVOKE
    {
        public class SWIGPendingException : meldanix.SwigPendingException
        {
        }

        private static IntPtr Str(string s)
        {
            return SwigHandles.New(s ?? string.Empty);
        }

        private static IntPtr Cap(params DeviceCapability.DeviceCapability_ENUM[] caps)
        {
            return SwigHandles.New(new CapabilityImp(caps));
        }

        private static CapabilityImp C(HandleRef h)
        {
            return SwigHandles.Get<CapabilityImp>(h) ?? new CapabilityImp(new DeviceCapability.DeviceCapability_ENUM[0]);
        }

        private static ValueImp V(HandleRef h)
        {
            return SwigHandles.Get<ValueImp>(h) ?? new ValueImp(DataType.DataType_ENUM.DataType_ENUM_NULL, null);
        }

        private static TipImp T(HandleRef h)
        {
            return SwigHandles.Get<TipImp>(h) ?? new TipImp();
        }

        private static TipType.TipType_ENUM TT(HandleRef h)
        {
            object o = SwigHandles.Get<object>(h);
            return o is TipType.TipType_ENUM ? (TipType.TipType_ENUM)o : TipType.TipType_ENUM.UNINITIALIZED_VAL;
        }

        // DeviceCapability
        public static IntPtr DeviceCapabilityUpcast(IntPtr p) { return p; }
        public static void delete_DeviceCapability(HandleRef h) { SwigHandles.Delete(h); }
        public static IntPtr new_DeviceCapability__SWIG_0(int cap) { return Cap((DeviceCapability.DeviceCapability_ENUM)cap); }
        public static IntPtr new_DeviceCapability__SWIG_1(HandleRef cap) { return SwigHandles.New(new CapabilityImp(C(cap).Set)); }
        public static IntPtr new_DeviceCapability__SWIG_2(HandleRef imp) { return SwigHandles.New(new CapabilityImp(C(imp).Set)); }
        public static IntPtr new_DeviceCapability__SWIG_3(string s) { return SwigHandles.New(CapabilityImp.Parse(s, false)); }
        public static IntPtr DeviceCapability_operatorAssign(HandleRef h, HandleRef rhs) { CapabilityImp c = C(h); c.Set.Clear(); c.Set.UnionWith(C(rhs).Set); return h.Handle; }
        public static bool DeviceCapability_operatorEquals(HandleRef h, HandleRef rhs) { return C(h).Equals(C(rhs)); }
        public static bool DeviceCapability_operatorNotEquals(HandleRef h, HandleRef rhs) { return !C(h).Equals(C(rhs)); }
        public static IntPtr DeviceCapability_operatorOr(HandleRef h, HandleRef rhs) { return SwigHandles.New(new CapabilityImp(C(h).Set.Union(C(rhs).Set))); }
        public static bool DeviceCapability_isCapable(HandleRef h, HandleRef type) { return C(h).IsCapable(C(type)); }
        public static bool DeviceCapability_intersect(HandleRef h, HandleRef rhs) { return C(h).Set.Overlaps(C(rhs).Set); }
        public static IntPtr DeviceCapability_iconName(HandleRef h) { return Str(C(h).IconName()); }
        public static int DeviceCapability_priorityLevel(HandleRef h) { return C(h).Set.Count == 0 ? 0 : (int)C(h).Primitives.Last(); }
        public static IntPtr DeviceCapability_localizedDescription(HandleRef h) { return Str(C(h).Description()); }
        public static IntPtr DeviceCapability_toString(HandleRef h) { return Str(C(h).ToString()); }
        public static uint DeviceCapability_primitiveCapabilityCount(HandleRef h) { return (uint)C(h).Set.Count; }
        public static IntPtr DeviceCapability_getPrimitiveCapability(HandleRef h, uint i) { return Cap(C(h).Primitives.ElementAtOrDefault((int)i)); }
        public static IntPtr DeviceCapability_getHighestPriorityCapabilities(HandleRef h) { return Cap(C(h).Primitives.Reverse().Take(1).ToArray()); }
        public static uint DeviceCapability_allPrimitiveCapabilitiesCount() { return (uint)DeviceCapability.DeviceCapability_ENUM.DeviceCapability_MAX - 3; }
        public static IntPtr DeviceCapability_getFromAllPrimitiveCapabilities(uint i) { return Cap((DeviceCapability.DeviceCapability_ENUM)(i + 3)); }
        public static uint DeviceCapability_constantCount() { return (uint)DeviceCapability.DeviceCapability_ENUM.DeviceCapability_MAX; }
        public static IntPtr DeviceCapability_getConstantByIndex(uint i) { return Cap((DeviceCapability.DeviceCapability_ENUM)i); }
        public static IntPtr DeviceCapability_getConstantByString__SWIG_0(string s, bool caseMatters) { return SwigHandles.New(CapabilityImp.Parse(s, caseMatters)); }
        public static IntPtr DeviceCapability_getConstantByString__SWIG_1(string s) { return SwigHandles.New(CapabilityImp.Parse(s, true)); }
        public static void DeviceCapability_setIconResourceBasePath(string path) { CapabilityImp.IconBasePath = path ?? string.Empty; }
        public static IntPtr DeviceCapability_getImp(HandleRef h) { return h.Handle; }
        public static IntPtr DeviceCapability_NIL() { return Cap(DeviceCapability.DeviceCapability_ENUM.NIL_VAL); }
        public static IntPtr DeviceCapability_ALL() { return Cap(DeviceCapability.DeviceCapability_ENUM.ALL_VAL); }
        public static IntPtr DeviceCapability_INVALID() { return Cap(DeviceCapability.DeviceCapability_ENUM.INVALID_VAL); }
        public static IntPtr DeviceCapability_TCPIP() { return Cap(DeviceCapability.DeviceCapability_ENUM.TCPIP_VAL); }
        public static IntPtr DeviceCapability_SMART() { return Cap(DeviceCapability.DeviceCapability_ENUM.SMART_VAL); }
        public static IntPtr DeviceCapability_System() { return Cap(DeviceCapability.DeviceCapability_ENUM.System_VAL); }
        public static IntPtr DeviceCapability_PCI() { return Cap(DeviceCapability.DeviceCapability_ENUM.PCI_VAL); }
        public static IntPtr DeviceCapability_IDE() { return Cap(DeviceCapability.DeviceCapability_ENUM.IDE_VAL); }
        public static IntPtr DeviceCapability_USB() { return Cap(DeviceCapability.DeviceCapability_ENUM.USB_VAL); }
        public static IntPtr DeviceCapability_USBConfiguration() { return Cap(DeviceCapability.DeviceCapability_ENUM.USBConfiguration_VAL); }
        public static IntPtr DeviceCapability_USBInterface() { return Cap(DeviceCapability.DeviceCapability_ENUM.USBInterface_VAL); }
        public static IntPtr DeviceCapability_USBEndPoint() { return Cap(DeviceCapability.DeviceCapability_ENUM.USBEndPoint_VAL); }
        public static IntPtr DeviceCapability_USBMassStorage() { return Cap(DeviceCapability.DeviceCapability_ENUM.USBMassStorage_VAL); }
        public static IntPtr DeviceCapability_USB_UFI() { return Cap(DeviceCapability.DeviceCapability_ENUM.USB_UFI_VAL); }
        public static IntPtr DeviceCapability_SCSI() { return Cap(DeviceCapability.DeviceCapability_ENUM.SCSI_VAL); }
        public static IntPtr DeviceCapability_IEEE1394() { return Cap(DeviceCapability.DeviceCapability_ENUM.IEEE1394_VAL); }
        public static IntPtr DeviceCapability_Channel() { return Cap(DeviceCapability.DeviceCapability_ENUM.Channel_VAL); }
        public static IntPtr DeviceCapability_USBComposite() { return Cap(DeviceCapability.DeviceCapability_ENUM.USBComposite_VAL); }
        public static IntPtr DeviceCapability_USB2() { return Cap(DeviceCapability.DeviceCapability_ENUM.USB2_VAL); }
        public static IntPtr DeviceCapability_UHCI() { return Cap(DeviceCapability.DeviceCapability_ENUM.UHCI_VAL); }
        public static IntPtr DeviceCapability_OHCI() { return Cap(DeviceCapability.DeviceCapability_ENUM.OHCI_VAL); }
        public static IntPtr DeviceCapability_EHCI() { return Cap(DeviceCapability.DeviceCapability_ENUM.EHCI_VAL); }
        public static IntPtr DeviceCapability_AGP() { return Cap(DeviceCapability.DeviceCapability_ENUM.AGP_VAL); }
        public static IntPtr DeviceCapability_AGP1X() { return Cap(DeviceCapability.DeviceCapability_ENUM.AGP1X_VAL); }
        public static IntPtr DeviceCapability_AGP2X() { return Cap(DeviceCapability.DeviceCapability_ENUM.AGP2X_VAL); }
        public static IntPtr DeviceCapability_AGP4X() { return Cap(DeviceCapability.DeviceCapability_ENUM.AGP4X_VAL); }
        public static IntPtr DeviceCapability_AGP8X() { return Cap(DeviceCapability.DeviceCapability_ENUM.AGP8X_VAL); }
        public static IntPtr DeviceCapability_Port() { return Cap(DeviceCapability.DeviceCapability_ENUM.Port_VAL); }
        public static IntPtr DeviceCapability_QUART() { return Cap(DeviceCapability.DeviceCapability_ENUM.QUART_VAL); }
        public static IntPtr DeviceCapability_NVRAM() { return Cap(DeviceCapability.DeviceCapability_ENUM.NVRAM_VAL); }
        public static IntPtr DeviceCapability_BlueTooth() { return Cap(DeviceCapability.DeviceCapability_ENUM.BlueTooth_VAL); }
        public static IntPtr DeviceCapability_ComputeDevice() { return Cap(DeviceCapability.DeviceCapability_ENUM.ComputeDevice_VAL); }
        public static IntPtr DeviceCapability_BiometricDevice() { return Cap(DeviceCapability.DeviceCapability_ENUM.BiometricDevice_VAL); }
        public static IntPtr DeviceCapability_BluetoothPort() { return Cap(DeviceCapability.DeviceCapability_ENUM.BluetoothPort_VAL); }
        public static IntPtr DeviceCapability_BluetoothDevice() { return Cap(DeviceCapability.DeviceCapability_ENUM.BluetoothDevice_VAL); }
        public static IntPtr DeviceCapability_SerialPort() { return Cap(DeviceCapability.DeviceCapability_ENUM.SerialPort_VAL); }
        public static IntPtr DeviceCapability_ParallelPort() { return Cap(DeviceCapability.DeviceCapability_ENUM.ParallelPort_VAL); }
        public static IntPtr DeviceCapability_InfraredPort() { return Cap(DeviceCapability.DeviceCapability_ENUM.InfraredPort_VAL); }
        public static IntPtr DeviceCapability_Other() { return Cap(DeviceCapability.DeviceCapability_ENUM.Other_VAL); }
        public static IntPtr DeviceCapability_PCIBridge() { return Cap(DeviceCapability.DeviceCapability_ENUM.PCIBridge_VAL); }
        public static IntPtr DeviceCapability_PCIHostBridge() { return Cap(DeviceCapability.DeviceCapability_ENUM.PCIHostBridge_VAL); }
        public static IntPtr DeviceCapability_PCIISABridge() { return Cap(DeviceCapability.DeviceCapability_ENUM.PCIISABridge_VAL); }
        public static IntPtr DeviceCapability_PCIPCIBridge() { return Cap(DeviceCapability.DeviceCapability_ENUM.PCIPCIBridge_VAL); }
        public static IntPtr DeviceCapability_PCICardBusBridge() { return Cap(DeviceCapability.DeviceCapability_ENUM.PCICardBusBridge_VAL); }
        public static IntPtr DeviceCapability_PCIPCMCIABridge() { return Cap(DeviceCapability.DeviceCapability_ENUM.PCIPCMCIABridge_VAL); }
        public static IntPtr DeviceCapability_PCIEISABridge() { return Cap(DeviceCapability.DeviceCapability_ENUM.PCIEISABridge_VAL); }
        public static IntPtr DeviceCapability_PCIX() { return Cap(DeviceCapability.DeviceCapability_ENUM.PCIX_VAL); }
        public static IntPtr DeviceCapability_PCIExpress() { return Cap(DeviceCapability.DeviceCapability_ENUM.PCIExpress_VAL); }
        public static IntPtr DeviceCapability_SystemBus() { return Cap(DeviceCapability.DeviceCapability_ENUM.SystemBus_VAL); }
        public static IntPtr DeviceCapability_MemoryBus() { return Cap(DeviceCapability.DeviceCapability_ENUM.MemoryBus_VAL); }
        public static IntPtr DeviceCapability_IsaBus() { return Cap(DeviceCapability.DeviceCapability_ENUM.IsaBus_VAL); }
        public static IntPtr DeviceCapability_PciBus() { return Cap(DeviceCapability.DeviceCapability_ENUM.PciBus_VAL); }
        public static IntPtr DeviceCapability_UsbBus() { return Cap(DeviceCapability.DeviceCapability_ENUM.UsbBus_VAL); }
        public static IntPtr DeviceCapability_IdeBus() { return Cap(DeviceCapability.DeviceCapability_ENUM.IdeBus_VAL); }
        public static IntPtr DeviceCapability_ScsiBus() { return Cap(DeviceCapability.DeviceCapability_ENUM.ScsiBus_VAL); }
        public static IntPtr DeviceCapability_I2CBus() { return Cap(DeviceCapability.DeviceCapability_ENUM.I2CBus_VAL); }
        public static IntPtr DeviceCapability_PS2Bus() { return Cap(DeviceCapability.DeviceCapability_ENUM.PS2Bus_VAL); }
        public static IntPtr DeviceCapability_SMBus() { return Cap(DeviceCapability.DeviceCapability_ENUM.SMBus_VAL); }
        public static IntPtr DeviceCapability_ComBus() { return Cap(DeviceCapability.DeviceCapability_ENUM.ComBus_VAL); }
        public static IntPtr DeviceCapability_LptBus() { return Cap(DeviceCapability.DeviceCapability_ENUM.LptBus_VAL); }
        public static IntPtr DeviceCapability_IEEE1394Bus() { return Cap(DeviceCapability.DeviceCapability_ENUM.IEEE1394Bus_VAL); }
        public static IntPtr DeviceCapability_AgpBus() { return Cap(DeviceCapability.DeviceCapability_ENUM.AgpBus_VAL); }
        public static IntPtr DeviceCapability_PcmciaBus() { return Cap(DeviceCapability.DeviceCapability_ENUM.PcmciaBus_VAL); }
        public static IntPtr DeviceCapability_AVI() { return Cap(DeviceCapability.DeviceCapability_ENUM.AVI_VAL); }
        public static IntPtr DeviceCapability_CPU() { return Cap(DeviceCapability.DeviceCapability_ENUM.CPU_VAL); }
        public static IntPtr DeviceCapability_CPUCore() { return Cap(DeviceCapability.DeviceCapability_ENUM.CPUCore_VAL); }
        public static IntPtr DeviceCapability_CPUThread() { return Cap(DeviceCapability.DeviceCapability_ENUM.CPUThread_VAL); }
        public static IntPtr DeviceCapability_CPUCache() { return Cap(DeviceCapability.DeviceCapability_ENUM.CPUCache_VAL); }
        public static IntPtr DeviceCapability_Memory() { return Cap(DeviceCapability.DeviceCapability_ENUM.Memory_VAL); }
        public static IntPtr DeviceCapability_SystemBoard() { return Cap(DeviceCapability.DeviceCapability_ENUM.SystemBoard_VAL); }
        public static IntPtr DeviceCapability_CMOS() { return Cap(DeviceCapability.DeviceCapability_ENUM.CMOS_VAL); }
        public static IntPtr DeviceCapability_SMBIOS() { return Cap(DeviceCapability.DeviceCapability_ENUM.SMBIOS_VAL); }
        public static IntPtr DeviceCapability_SMBIOS_Struct() { return Cap(DeviceCapability.DeviceCapability_ENUM.SMBIOS_Struct_VAL); }
        public static IntPtr DeviceCapability_SAS() { return Cap(DeviceCapability.DeviceCapability_ENUM.SAS_VAL); }
        public static IntPtr DeviceCapability_ATA() { return Cap(DeviceCapability.DeviceCapability_ENUM.ATA_VAL); }
        public static IntPtr DeviceCapability_SATA() { return Cap(DeviceCapability.DeviceCapability_ENUM.SATA_VAL); }
        public static IntPtr DeviceCapability_RAID() { return Cap(DeviceCapability.DeviceCapability_ENUM.RAID_VAL); }
        public static IntPtr DeviceCapability_RemovableStorage() { return Cap(DeviceCapability.DeviceCapability_ENUM.RemovableStorage_VAL); }
        public static IntPtr DeviceCapability_HardDrive() { return Cap(DeviceCapability.DeviceCapability_ENUM.HardDrive_VAL); }
        public static IntPtr DeviceCapability_SystemDrive() { return Cap(DeviceCapability.DeviceCapability_ENUM.SystemDrive_VAL); }
        public static IntPtr DeviceCapability_DrivePartition() { return Cap(DeviceCapability.DeviceCapability_ENUM.DrivePartition_VAL); }
        public static IntPtr DeviceCapability_FloppyDrive() { return Cap(DeviceCapability.DeviceCapability_ENUM.FloppyDrive_VAL); }
        public static IntPtr DeviceCapability_TapeDrive() { return Cap(DeviceCapability.DeviceCapability_ENUM.TapeDrive_VAL); }
        public static IntPtr DeviceCapability_MT_TapeDrive() { return Cap(DeviceCapability.DeviceCapability_ENUM.MT_TapeDrive_VAL); }
        public static IntPtr DeviceCapability_LSDRIVE() { return Cap(DeviceCapability.DeviceCapability_ENUM.LSDRIVE_VAL); }
        public static IntPtr DeviceCapability_ZipDrive() { return Cap(DeviceCapability.DeviceCapability_ENUM.ZipDrive_VAL); }
        public static IntPtr DeviceCapability_MMX() { return Cap(DeviceCapability.DeviceCapability_ENUM.MMX_VAL); }
        public static IntPtr DeviceCapability_SSE() { return Cap(DeviceCapability.DeviceCapability_ENUM.SSE_VAL); }
        public static IntPtr DeviceCapability_SSE2() { return Cap(DeviceCapability.DeviceCapability_ENUM.SSE2_VAL); }
        public static IntPtr DeviceCapability_SSE3() { return Cap(DeviceCapability.DeviceCapability_ENUM.SSE3_VAL); }
        public static IntPtr DeviceCapability_SSSE3() { return Cap(DeviceCapability.DeviceCapability_ENUM.SSSE3_VAL); }
        public static IntPtr DeviceCapability_PSE36() { return Cap(DeviceCapability.DeviceCapability_ENUM.PSE36_VAL); }
        public static IntPtr DeviceCapability_AMD3DNOW() { return Cap(DeviceCapability.DeviceCapability_ENUM.AMD3DNOW_VAL); }
        public static IntPtr DeviceCapability_AMD3DNOWEXT() { return Cap(DeviceCapability.DeviceCapability_ENUM.AMD3DNOWEXT_VAL); }
        public static IntPtr DeviceCapability_AMDSSEMMX() { return Cap(DeviceCapability.DeviceCapability_ENUM.AMDSSEMMX_VAL); }
        public static IntPtr DeviceCapability_AMDTEST() { return Cap(DeviceCapability.DeviceCapability_ENUM.AMDTEST_VAL); }
        public static IntPtr DeviceCapability_HT() { return Cap(DeviceCapability.DeviceCapability_ENUM.HT_VAL); }
        public static IntPtr DeviceCapability_MultiCore() { return Cap(DeviceCapability.DeviceCapability_ENUM.MultiCore_VAL); }
        public static IntPtr DeviceCapability_VendorRAIDController() { return Cap(DeviceCapability.DeviceCapability_ENUM.VendorRAIDController_VAL); }
        public static IntPtr DeviceCapability_VendorRAIDUnit() { return Cap(DeviceCapability.DeviceCapability_ENUM.VendorRAIDUnit_VAL); }
        public static IntPtr DeviceCapability_VendorRAIDPort() { return Cap(DeviceCapability.DeviceCapability_ENUM.VendorRAIDPort_VAL); }
        public static IntPtr DeviceCapability_VendorRAIDDrive() { return Cap(DeviceCapability.DeviceCapability_ENUM.VendorRAIDDrive_VAL); }
        public static IntPtr DeviceCapability_RAIDSet() { return Cap(DeviceCapability.DeviceCapability_ENUM.RAIDSet_VAL); }
        public static IntPtr DeviceCapability_USBController() { return Cap(DeviceCapability.DeviceCapability_ENUM.USBController_VAL); }
        public static IntPtr DeviceCapability_IEEE1394Controller() { return Cap(DeviceCapability.DeviceCapability_ENUM.IEEE1394Controller_VAL); }
        public static IntPtr DeviceCapability_PcmciaController() { return Cap(DeviceCapability.DeviceCapability_ENUM.PcmciaController_VAL); }
        public static IntPtr DeviceCapability_SMBusController() { return Cap(DeviceCapability.DeviceCapability_ENUM.SMBusController_VAL); }
        public static IntPtr DeviceCapability_MemoryController() { return Cap(DeviceCapability.DeviceCapability_ENUM.MemoryController_VAL); }
        public static IntPtr DeviceCapability_EncryptionController() { return Cap(DeviceCapability.DeviceCapability_ENUM.EncryptionController_VAL); }
        public static IntPtr DeviceCapability_MassStorageController() { return Cap(DeviceCapability.DeviceCapability_ENUM.MassStorageController_VAL); }
        public static IntPtr DeviceCapability_CommunicationsController() { return Cap(DeviceCapability.DeviceCapability_ENUM.CommunicationsController_VAL); }
        public static IntPtr DeviceCapability_Printer() { return Cap(DeviceCapability.DeviceCapability_ENUM.Printer_VAL); }
        public static IntPtr DeviceCapability_DefaultPrinter() { return Cap(DeviceCapability.DeviceCapability_ENUM.DefaultPrinter_VAL); }
        public static IntPtr DeviceCapability_OfflinePrinter() { return Cap(DeviceCapability.DeviceCapability_ENUM.OfflinePrinter_VAL); }
        public static IntPtr DeviceCapability_Scanner() { return Cap(DeviceCapability.DeviceCapability_ENUM.Scanner_VAL); }
        public static IntPtr DeviceCapability_Digitizer() { return Cap(DeviceCapability.DeviceCapability_ENUM.Digitizer_VAL); }
        public static IntPtr DeviceCapability_Camera() { return Cap(DeviceCapability.DeviceCapability_ENUM.Camera_VAL); }
        public static IntPtr DeviceCapability_Modem() { return Cap(DeviceCapability.DeviceCapability_ENUM.Modem_VAL); }
        public static IntPtr DeviceCapability_FaxModem() { return Cap(DeviceCapability.DeviceCapability_ENUM.FaxModem_VAL); }
        public static IntPtr DeviceCapability_ISDNAdapter() { return Cap(DeviceCapability.DeviceCapability_ENUM.ISDNAdapter_VAL); }
        public static IntPtr DeviceCapability_DSLAdapter() { return Cap(DeviceCapability.DeviceCapability_ENUM.DSLAdapter_VAL); }
        public static IntPtr DeviceCapability_CableModem() { return Cap(DeviceCapability.DeviceCapability_ENUM.CableModem_VAL); }
        public static IntPtr DeviceCapability_NetworkCard() { return Cap(DeviceCapability.DeviceCapability_ENUM.NetworkCard_VAL); }
        public static IntPtr DeviceCapability_Wireless() { return Cap(DeviceCapability.DeviceCapability_ENUM.Wireless_VAL); }
        public static IntPtr DeviceCapability_Ethernet() { return Cap(DeviceCapability.DeviceCapability_ENUM.Ethernet_VAL); }
        public static IntPtr DeviceCapability_ATM() { return Cap(DeviceCapability.DeviceCapability_ENUM.ATM_VAL); }
        public static IntPtr DeviceCapability_TokenRing() { return Cap(DeviceCapability.DeviceCapability_ENUM.TokenRing_VAL); }
        public static IntPtr DeviceCapability_HID() { return Cap(DeviceCapability.DeviceCapability_ENUM.HID_VAL); }
        public static IntPtr DeviceCapability_Keyboard() { return Cap(DeviceCapability.DeviceCapability_ENUM.Keyboard_VAL); }
        public static IntPtr DeviceCapability_WiKeyboard() { return Cap(DeviceCapability.DeviceCapability_ENUM.WiKeyboard_VAL); }
        public static IntPtr DeviceCapability_WiMouse() { return Cap(DeviceCapability.DeviceCapability_ENUM.WiMouse_VAL); }
        public static IntPtr DeviceCapability_Mouse() { return Cap(DeviceCapability.DeviceCapability_ENUM.Mouse_VAL); }
        public static IntPtr DeviceCapability_SynapticsMouse() { return Cap(DeviceCapability.DeviceCapability_ENUM.SynapticsMouse_VAL); }
        public static IntPtr DeviceCapability_SynapticsTouchPad() { return Cap(DeviceCapability.DeviceCapability_ENUM.SynapticsTouchPad_VAL); }
        public static IntPtr DeviceCapability_SynapticsTrackpoint() { return Cap(DeviceCapability.DeviceCapability_ENUM.SynapticsTrackpoint_VAL); }
        public static IntPtr DeviceCapability_Joystick() { return Cap(DeviceCapability.DeviceCapability_ENUM.Joystick_VAL); }
        public static IntPtr DeviceCapability_MIDI() { return Cap(DeviceCapability.DeviceCapability_ENUM.MIDI_VAL); }
        public static IntPtr DeviceCapability_SoundCard() { return Cap(DeviceCapability.DeviceCapability_ENUM.SoundCard_VAL); }
        public static IntPtr DeviceCapability_HDAudioController() { return Cap(DeviceCapability.DeviceCapability_ENUM.HDAudioController_VAL); }
        public static IntPtr DeviceCapability_Speaker() { return Cap(DeviceCapability.DeviceCapability_ENUM.Speaker_VAL); }
        public static IntPtr DeviceCapability_Microphone() { return Cap(DeviceCapability.DeviceCapability_ENUM.Microphone_VAL); }
        public static IntPtr DeviceCapability_Monitor() { return Cap(DeviceCapability.DeviceCapability_ENUM.Monitor_VAL); }
        public static IntPtr DeviceCapability_VideoCard() { return Cap(DeviceCapability.DeviceCapability_ENUM.VideoCard_VAL); }
        public static IntPtr DeviceCapability_DockingStation() { return Cap(DeviceCapability.DeviceCapability_ENUM.DockingStation_VAL); }
        public static IntPtr DeviceCapability_PCCard() { return Cap(DeviceCapability.DeviceCapability_ENUM.PCCard_VAL); }
        public static IntPtr DeviceCapability_PCMCIASlot() { return Cap(DeviceCapability.DeviceCapability_ENUM.PCMCIASlot_VAL); }
        public static IntPtr DeviceCapability_GPS() { return Cap(DeviceCapability.DeviceCapability_ENUM.GPS_VAL); }
        public static IntPtr DeviceCapability_RTC() { return Cap(DeviceCapability.DeviceCapability_ENUM.RTC_VAL); }
        public static IntPtr DeviceCapability_HUB() { return Cap(DeviceCapability.DeviceCapability_ENUM.HUB_VAL); }
        public static IntPtr DeviceCapability_InternalHub() { return Cap(DeviceCapability.DeviceCapability_ENUM.InternalHub_VAL); }
        public static IntPtr DeviceCapability_MultiHeadCardReader() { return Cap(DeviceCapability.DeviceCapability_ENUM.MultiHeadCardReader_VAL); }
        public static IntPtr DeviceCapability_CardReader() { return Cap(DeviceCapability.DeviceCapability_ENUM.CardReader_VAL); }
        public static IntPtr DeviceCapability_MemoryChip() { return Cap(DeviceCapability.DeviceCapability_ENUM.MemoryChip_VAL); }
        public static IntPtr DeviceCapability_Software() { return Cap(DeviceCapability.DeviceCapability_ENUM.Software_VAL); }
        public static IntPtr DeviceCapability_OperatingSystem() { return Cap(DeviceCapability.DeviceCapability_ENUM.OperatingSystem_VAL); }
        public static IntPtr DeviceCapability_Service() { return Cap(DeviceCapability.DeviceCapability_ENUM.Service_VAL); }
        public static IntPtr DeviceCapability_RunningProcesses() { return Cap(DeviceCapability.DeviceCapability_ENUM.RunningProcesses_VAL); }
        public static IntPtr DeviceCapability_RunningProcess() { return Cap(DeviceCapability.DeviceCapability_ENUM.RunningProcess_VAL); }
        public static IntPtr DeviceCapability_RunningApplications() { return Cap(DeviceCapability.DeviceCapability_ENUM.RunningApplications_VAL); }
        public static IntPtr DeviceCapability_RunningApplication() { return Cap(DeviceCapability.DeviceCapability_ENUM.RunningApplication_VAL); }
        public static IntPtr DeviceCapability_WindowsUpdate() { return Cap(DeviceCapability.DeviceCapability_ENUM.WindowsUpdate_VAL); }
        public static IntPtr DeviceCapability_WindowsPassword() { return Cap(DeviceCapability.DeviceCapability_ENUM.WindowsPassword_VAL); }
        public static IntPtr DeviceCapability_BIOS() { return Cap(DeviceCapability.DeviceCapability_ENUM.BIOS_VAL); }
        public static IntPtr DeviceCapability_Firmware() { return Cap(DeviceCapability.DeviceCapability_ENUM.Firmware_VAL); }
        public static IntPtr DeviceCapability_UnitTester() { return Cap(DeviceCapability.DeviceCapability_ENUM.UnitTester_VAL); }
        public static IntPtr DeviceCapability_Slot() { return Cap(DeviceCapability.DeviceCapability_ENUM.Slot_VAL); }
        public static IntPtr DeviceCapability_OnBoardDevice() { return Cap(DeviceCapability.DeviceCapability_ENUM.OnBoardDevice_VAL); }
        public static IntPtr DeviceCapability_GenericWindows() { return Cap(DeviceCapability.DeviceCapability_ENUM.GenericWindows_VAL); }
        public static IntPtr DeviceCapability_Fan() { return Cap(DeviceCapability.DeviceCapability_ENUM.Fan_VAL); }
        public static IntPtr DeviceCapability_LidSensor() { return Cap(DeviceCapability.DeviceCapability_ENUM.LidSensor_VAL); }
        public static IntPtr DeviceCapability_ThermalZone() { return Cap(DeviceCapability.DeviceCapability_ENUM.ThermalZone_VAL); }
        public static IntPtr DeviceCapability_TempSensor() { return Cap(DeviceCapability.DeviceCapability_ENUM.TempSensor_VAL); }
        public static IntPtr DeviceCapability_VoltSensor() { return Cap(DeviceCapability.DeviceCapability_ENUM.VoltSensor_VAL); }
        public static IntPtr DeviceCapability_Chassis() { return Cap(DeviceCapability.DeviceCapability_ENUM.Chassis_VAL); }
        public static IntPtr DeviceCapability_PowerSupply() { return Cap(DeviceCapability.DeviceCapability_ENUM.PowerSupply_VAL); }
        public static IntPtr DeviceCapability_Battery() { return Cap(DeviceCapability.DeviceCapability_ENUM.Battery_VAL); }
        public static IntPtr DeviceCapability_Optical() { return Cap(DeviceCapability.DeviceCapability_ENUM.Optical_VAL); }
        public static IntPtr DeviceCapability_CDROM() { return Cap(DeviceCapability.DeviceCapability_ENUM.CDROM_VAL); }
        public static IntPtr DeviceCapability_CDDA() { return Cap(DeviceCapability.DeviceCapability_ENUM.CDDA_VAL); }
        public static IntPtr DeviceCapability_CDR() { return Cap(DeviceCapability.DeviceCapability_ENUM.CDR_VAL); }
        public static IntPtr DeviceCapability_CDRW() { return Cap(DeviceCapability.DeviceCapability_ENUM.CDRW_VAL); }
        public static IntPtr DeviceCapability_CDRWHIGHSPEED() { return Cap(DeviceCapability.DeviceCapability_ENUM.CDRWHIGHSPEED_VAL); }
        public static IntPtr DeviceCapability_DVD() { return Cap(DeviceCapability.DeviceCapability_ENUM.DVD_VAL); }
        public static IntPtr DeviceCapability_DVDMINUSR() { return Cap(DeviceCapability.DeviceCapability_ENUM.DVDMINUSR_VAL); }
        public static IntPtr DeviceCapability_DVDMINUSRW() { return Cap(DeviceCapability.DeviceCapability_ENUM.DVDMINUSRW_VAL); }
        public static IntPtr DeviceCapability_DVDRAM() { return Cap(DeviceCapability.DeviceCapability_ENUM.DVDRAM_VAL); }
        public static IntPtr DeviceCapability_DVDPLUSR() { return Cap(DeviceCapability.DeviceCapability_ENUM.DVDPLUSR_VAL); }
        public static IntPtr DeviceCapability_DVDPLUSRDL() { return Cap(DeviceCapability.DeviceCapability_ENUM.DVDPLUSRDL_VAL); }
        public static IntPtr DeviceCapability_DVDMINUSRDL() { return Cap(DeviceCapability.DeviceCapability_ENUM.DVDMINUSRDL_VAL); }
        public static IntPtr DeviceCapability_DVDPLUSRW() { return Cap(DeviceCapability.DeviceCapability_ENUM.DVDPLUSRW_VAL); }
        public static IntPtr DeviceCapability_DVDPLUSRWDL() { return Cap(DeviceCapability.DeviceCapability_ENUM.DVDPLUSRWDL_VAL); }
        public static IntPtr DeviceCapability_DVDMINUSRWDL() { return Cap(DeviceCapability.DeviceCapability_ENUM.DVDMINUSRWDL_VAL); }
        public static IntPtr DeviceCapability_BDROM() { return Cap(DeviceCapability.DeviceCapability_ENUM.BDROM_VAL); }
        public static IntPtr DeviceCapability_BDR() { return Cap(DeviceCapability.DeviceCapability_ENUM.BDR_VAL); }
        public static IntPtr DeviceCapability_BDRE() { return Cap(DeviceCapability.DeviceCapability_ENUM.BDRE_VAL); }
        public static IntPtr DeviceCapability_HDDVDROM() { return Cap(DeviceCapability.DeviceCapability_ENUM.HDDVDROM_VAL); }
        public static IntPtr DeviceCapability_HDDVDR() { return Cap(DeviceCapability.DeviceCapability_ENUM.HDDVDR_VAL); }
        public static IntPtr DeviceCapability_HDDVDRAM() { return Cap(DeviceCapability.DeviceCapability_ENUM.HDDVDRAM_VAL); }
        public static IntPtr DeviceCapability_ServeRaid() { return Cap(DeviceCapability.DeviceCapability_ENUM.ServeRaid_VAL); }
        public static IntPtr DeviceCapability_RemoteSupervisorAdapter() { return Cap(DeviceCapability.DeviceCapability_ENUM.RemoteSupervisorAdapter_VAL); }
        public static IntPtr DeviceCapability_VideoCapture() { return Cap(DeviceCapability.DeviceCapability_ENUM.VideoCapture_VAL); }
        public static IntPtr DeviceCapability_VideoCaptureBaseFilter() { return Cap(DeviceCapability.DeviceCapability_ENUM.VideoCaptureBaseFilter_VAL); }
        public static IntPtr DeviceCapability_TVTuner() { return Cap(DeviceCapability.DeviceCapability_ENUM.TVTuner_VAL); }
        public static IntPtr DeviceCapability_AnalogTVTuner() { return Cap(DeviceCapability.DeviceCapability_ENUM.AnalogTVTuner_VAL); }
        public static IntPtr DeviceCapability_AnalogFMRadioTuner() { return Cap(DeviceCapability.DeviceCapability_ENUM.AnalogFMRadioTuner_VAL); }
        public static IntPtr DeviceCapability_DigitalTVTuner() { return Cap(DeviceCapability.DeviceCapability_ENUM.DigitalTVTuner_VAL); }
        public static IntPtr DeviceCapability_TouchScreen() { return Cap(DeviceCapability.DeviceCapability_ENUM.TouchScreen_VAL); }
        public static IntPtr DeviceCapability_AmbientLight() { return Cap(DeviceCapability.DeviceCapability_ENUM.AmbientLight_VAL); }
        public static IntPtr DeviceCapability_WirelessNetworkCardTest() { return Cap(DeviceCapability.DeviceCapability_ENUM.WirelessNetworkCardTest_VAL); }
        public static IntPtr DeviceCapability_WirelessNetworkCardAdvancedTest() { return Cap(DeviceCapability.DeviceCapability_ENUM.WirelessNetworkCardAdvancedTest_VAL); }
        public static IntPtr DeviceCapability_NetworkCardCableTest() { return Cap(DeviceCapability.DeviceCapability_ENUM.NetworkCardCableTest_VAL); }
        public static IntPtr DeviceCapability_NetworkCardTest() { return Cap(DeviceCapability.DeviceCapability_ENUM.NetworkCardTest_VAL); }
        public static IntPtr DeviceCapability_NetworkCardAdvancedTest() { return Cap(DeviceCapability.DeviceCapability_ENUM.NetworkCardAdvancedTest_VAL); }
        public static IntPtr DeviceCapability_NetworkCardExternalLoopbackTest() { return Cap(DeviceCapability.DeviceCapability_ENUM.NetworkCardExternalLoopbackTest_VAL); }
        public static IntPtr DeviceCapability_ArcadyanNetworkTest() { return Cap(DeviceCapability.DeviceCapability_ENUM.ArcadyanNetworkTest_VAL); }
        public static IntPtr DeviceCapability_RealTekNetworkTest() { return Cap(DeviceCapability.DeviceCapability_ENUM.RealTekNetworkTest_VAL); }
        public static IntPtr DeviceCapability_SystemboardAdvancedTest() { return Cap(DeviceCapability.DeviceCapability_ENUM.SystemboardAdvancedTest_VAL); }
        public static IntPtr DeviceCapability_MouseTest() { return Cap(DeviceCapability.DeviceCapability_ENUM.MouseTest_VAL); }
        public static IntPtr DeviceCapability_KeyboardTest() { return Cap(DeviceCapability.DeviceCapability_ENUM.KeyboardTest_VAL); }
        public static IntPtr DeviceCapability_ADSLTest() { return Cap(DeviceCapability.DeviceCapability_ENUM.ADSLTest_VAL); }
        public static IntPtr DeviceCapability_ATITest() { return Cap(DeviceCapability.DeviceCapability_ENUM.ATITest_VAL); }
        public static IntPtr DeviceCapability_VideoMemoryTest() { return Cap(DeviceCapability.DeviceCapability_ENUM.VideoMemoryTest_VAL); }
        public static IntPtr DeviceCapability_FixedPipelineTest() { return Cap(DeviceCapability.DeviceCapability_ENUM.FixedPipelineTest_VAL); }
        public static IntPtr DeviceCapability_DirectX10Compatible() { return Cap(DeviceCapability.DeviceCapability_ENUM.DirectX10Compatible_VAL); }
        public static IntPtr DeviceCapability_WiMouseTest() { return Cap(DeviceCapability.DeviceCapability_ENUM.WiMouseTest_VAL); }
        public static IntPtr DeviceCapability_IEEE1394ConfigRomTest() { return Cap(DeviceCapability.DeviceCapability_ENUM.IEEE1394ConfigRomTest_VAL); }
        public static IntPtr DeviceCapability_Hardware() { return Cap(DeviceCapability.DeviceCapability_ENUM.Hardware_VAL); }
        public static IntPtr DeviceCapability_SCSISPC() { return Cap(DeviceCapability.DeviceCapability_ENUM.SCSISPC_VAL); }
        public static IntPtr DeviceCapability_SCSISBC() { return Cap(DeviceCapability.DeviceCapability_ENUM.SCSISBC_VAL); }
        public static IntPtr DeviceCapability_SCSISSC() { return Cap(DeviceCapability.DeviceCapability_ENUM.SCSISSC_VAL); }
        public static IntPtr DeviceCapability_SCSIMMC() { return Cap(DeviceCapability.DeviceCapability_ENUM.SCSIMMC_VAL); }
        public static IntPtr DeviceCapability_SCSIRBC() { return Cap(DeviceCapability.DeviceCapability_ENUM.SCSIRBC_VAL); }
        public static IntPtr DeviceCapability_SCSISCC() { return Cap(DeviceCapability.DeviceCapability_ENUM.SCSISCC_VAL); }
        public static IntPtr DeviceCapability_SCSISES() { return Cap(DeviceCapability.DeviceCapability_ENUM.SCSISES_VAL); }
        public static IntPtr DeviceCapability_OEMInfo() { return Cap(DeviceCapability.DeviceCapability_ENUM.OEMInfo_VAL); }
        public static IntPtr DeviceCapability_Security() { return Cap(DeviceCapability.DeviceCapability_ENUM.Security_VAL); }
        public static IntPtr DeviceCapability_EEPROM() { return Cap(DeviceCapability.DeviceCapability_ENUM.EEPROM_VAL); }
        public static IntPtr DeviceCapability_StandbyHibernate() { return Cap(DeviceCapability.DeviceCapability_ENUM.StandbyHibernate_VAL); }
        public static IntPtr DeviceCapability_ReadyBoost() { return Cap(DeviceCapability.DeviceCapability_ENUM.ReadyBoost_VAL); }
        public static IntPtr DeviceCapability_USBPorts() { return Cap(DeviceCapability.DeviceCapability_ENUM.USBPorts_VAL); }
        public static IntPtr DeviceCapability_PhysicsCard() { return Cap(DeviceCapability.DeviceCapability_ENUM.PhysicsCard_VAL); }
        public static IntPtr DeviceCapability_Firewall() { return Cap(DeviceCapability.DeviceCapability_ENUM.Firewall_VAL); }
        public static IntPtr DeviceCapability_VirusScanner() { return Cap(DeviceCapability.DeviceCapability_ENUM.VirusScanner_VAL); }
        public static IntPtr DeviceCapability_ScreenSaver() { return Cap(DeviceCapability.DeviceCapability_ENUM.ScreenSaver_VAL); }
        public static IntPtr DeviceCapability_RescueAndRecovery() { return Cap(DeviceCapability.DeviceCapability_ENUM.RescueAndRecovery_VAL); }
        public static IntPtr DeviceCapability_ClientSecuritySolution() { return Cap(DeviceCapability.DeviceCapability_ENUM.ClientSecuritySolution_VAL); }
        public static IntPtr DeviceCapability_PasswordManager() { return Cap(DeviceCapability.DeviceCapability_ENUM.PasswordManager_VAL); }
        public static IntPtr DeviceCapability_SystemUpdate() { return Cap(DeviceCapability.DeviceCapability_ENUM.SystemUpdate_VAL); }
        public static IntPtr DeviceCapability_SpywareScanner() { return Cap(DeviceCapability.DeviceCapability_ENUM.SpywareScanner_VAL); }
        public static IntPtr DeviceCapability_WebBrowser() { return Cap(DeviceCapability.DeviceCapability_ENUM.WebBrowser_VAL); }
        public static IntPtr DeviceCapability_UserAccounts() { return Cap(DeviceCapability.DeviceCapability_ENUM.UserAccounts_VAL); }
        public static IntPtr DeviceCapability_UserAccount() { return Cap(DeviceCapability.DeviceCapability_ENUM.UserAccount_VAL); }
        public static IntPtr DeviceCapability_NetworkShares() { return Cap(DeviceCapability.DeviceCapability_ENUM.NetworkShares_VAL); }
        public static IntPtr DeviceCapability_NetworkShare() { return Cap(DeviceCapability.DeviceCapability_ENUM.NetworkShare_VAL); }
        public static IntPtr DeviceCapability_SystemRestorePoints() { return Cap(DeviceCapability.DeviceCapability_ENUM.SystemRestorePoints_VAL); }
        public static IntPtr DeviceCapability_SystemRestorePoint() { return Cap(DeviceCapability.DeviceCapability_ENUM.SystemRestorePoint_VAL); }
        public static IntPtr DeviceCapability_VendorSpecific0() { return Cap(DeviceCapability.DeviceCapability_ENUM.VendorSpecific0_VAL); }
        public static IntPtr DeviceCapability_VendorSpecific1() { return Cap(DeviceCapability.DeviceCapability_ENUM.VendorSpecific1_VAL); }
        public static IntPtr DeviceCapability_VendorSpecific2() { return Cap(DeviceCapability.DeviceCapability_ENUM.VendorSpecific2_VAL); }
        public static IntPtr DeviceCapability_VendorSpecific3() { return Cap(DeviceCapability.DeviceCapability_ENUM.VendorSpecific3_VAL); }
        public static IntPtr DeviceCapability_VendorSpecific4() { return Cap(DeviceCapability.DeviceCapability_ENUM.VendorSpecific4_VAL); }

        // Value
        public static void delete_Value(HandleRef h) { SwigHandles.Delete(h); }
        public static IntPtr new_Value__SWIG_0() { return SwigHandles.New(new ValueImp(DataType.DataType_ENUM.DataType_ENUM_NULL, null)); }
        public static IntPtr new_Value__SWIG_1(HandleRef v) { return SwigHandles.New(V(v).Copy()); }
        public static IntPtr new_Value__SWIG_2(HandleRef v) { return SwigHandles.New(V(v).Copy()); }
        public static IntPtr new_Value__SWIG_3(int v) { return SwigHandles.New(new ValueImp(DataType.DataType_ENUM.DataType_ENUM_INT32, v)); }
        public static IntPtr new_Value__SWIG_4(uint v) { return SwigHandles.New(new ValueImp(DataType.DataType_ENUM.DataType_ENUM_UINT32, v)); }
        public static IntPtr new_Value__SWIG_5(HandleRef v) { return SwigHandles.New(new ValueImp(DataType.DataType_ENUM.DataType_ENUM_UINT64, SwigHandles.Get<object>(v))); }
        public static IntPtr new_Value__SWIG_6(double v) { return SwigHandles.New(new ValueImp(DataType.DataType_ENUM.DataType_ENUM_DOUBLE, v)); }
        public static IntPtr new_Value__SWIG_7(bool v) { return SwigHandles.New(new ValueImp(DataType.DataType_ENUM.DataType_ENUM_BOOL, v)); }
        public static IntPtr new_Value__SWIG_8(string v) { return SwigHandles.New(new ValueImp(DataType.DataType_ENUM.DataType_ENUM_STRING, v)); }
        public static IntPtr new_Value__SWIG_9(HandleRef v, int size) { return SwigHandles.New(new ValueImp(DataType.DataType_ENUM.DataType_ENUM_ARRAY_STRING, (SwigHandles.Get<string[]>(v) ?? new string[0]).Take(size).ToArray())); }
        public static IntPtr new_Value__SWIG_10(HandleRef v, int size) { return SwigHandles.New(new ValueImp(DataType.DataType_ENUM.DataType_ENUM_ARRAY_UINT32, (SwigHandles.Get<uint[]>(v) ?? new uint[0]).Take(size).ToArray())); }
        public static IntPtr new_Value__SWIG_11(HandleRef v) { return SwigHandles.New(new ValueImp(DataType.DataType_ENUM.DataType_ENUM_ARRAY_STRING, SwigHandles.Get<string[]>(v) ?? new string[0])); }
        public static int Value_toInt32(HandleRef h) { return (int)V(h).Number; }
        public static uint Value_toUint32(HandleRef h) { return (uint)V(h).Number; }
        public static IntPtr Value_toUint64(HandleRef h) { return SwigHandles.New((object)(ulong)V(h).Number); }
        public static double Value_toDouble(HandleRef h) { return V(h).Number; }
        public static bool Value_toBool(HandleRef h) { return V(h).Bool; }
        public static IntPtr Value_toString(HandleRef h) { return Str(V(h).ToString()); }
        public static uint Value_stringCount(HandleRef h) { return (uint)V(h).Strings.Length; }
        public static IntPtr Value_stringAtIndex(HandleRef h, uint i) { return Str(V(h).Strings.ElementAtOrDefault((int)i)); }
        public static uint Value_uint32Count(HandleRef h) { return (uint)V(h).Strings.Length; }
        public static uint Value_uint32AtIndex(HandleRef h, uint i) { uint u; uint.TryParse(V(h).Strings.ElementAtOrDefault((int)i), out u); return u; }
        public static bool Value_operatorEquals(HandleRef h, HandleRef rhs) { return V(h).SameAs(V(rhs)); }
        public static bool Value_operatorNotEquals(HandleRef h, HandleRef rhs) { return !V(h).SameAs(V(rhs)); }
        public static IntPtr Value_toMELDANIXStringArray(HandleRef h) { return SwigHandles.New(V(h).Strings); }
        public static IntPtr Value_operatorAssign(HandleRef h, HandleRef rhs) { ValueImp v = V(h), r = V(rhs).Copy(); v.Type = r.Type; v.Data = r.Data; return h.Handle; }
        public static int Value_getType(HandleRef h) { return (int)V(h).Type; }
        public static IntPtr Value_toTable(HandleRef h) { return SwigHandles.New(V(h).Data as TableImp ?? new TableImp()); }

        // Tip
        public static void delete_Tip(HandleRef h) { SwigHandles.Delete(h); }
        public static IntPtr new_Tip__SWIG_0() { return SwigHandles.New(new TipImp()); }
        public static IntPtr new_Tip__SWIG_1(HandleRef imp) { return SwigHandles.New(T(imp)); }
        public static IntPtr Tip_key(HandleRef h) { return Str(T(h).Key); }
        public static IntPtr Tip_type(HandleRef h) { return SwigHandles.New((object)T(h).Type); }
        public static IntPtr Tip_title(HandleRef h) { return Str(T(h).Title); }
        public static IntPtr Tip_text(HandleRef h) { return Str(T(h).Text); }
        public static IntPtr Tip_extended_text(HandleRef h) { return Str(T(h).ExtendedText); }
        public static IntPtr Tip_toString__SWIG_0(HandleRef h, uint indent, bool smallVersion) { return Str(new string(' ', (int)indent) + (smallVersion ? T(h).Title : T(h).ToString())); }
        public static IntPtr Tip_toString__SWIG_1(HandleRef h, uint indent) { return Str(new string(' ', (int)indent) + T(h)); }
        public static IntPtr Tip_toString__SWIG_2(HandleRef h) { return Str(T(h).ToString()); }
        public static IntPtr Tip_getImp(HandleRef h) { return h.Handle; }

        // TipType
        public static IntPtr TipTypeUpcast(IntPtr p) { return p; }
        public static void delete_TipType(HandleRef h) { SwigHandles.Delete(h); }
        public static IntPtr new_TipType(int e) { return SwigHandles.New((object)(TipType.TipType_ENUM)e); }
        public static int TipType_enumValue(HandleRef h) { return (int)TT(h); }
        public static bool TipType_operatorEquals(HandleRef h, HandleRef rhs) { return TT(h) == TT(rhs); }
        public static bool TipType_operatorNotEquals(HandleRef h, HandleRef rhs) { return TT(h) != TT(rhs); }
        public static uint TipType_constantCount() { return (uint)TipType.TipType_ENUM.TipType_MAX; }
        public static IntPtr TipType_getConstantByIndex(uint i) { return new_TipType((int)i); }
        public static IntPtr TipType_toString(HandleRef h) { return TipType_stringValue(h); }
        public static IntPtr TipType_getConstantByString__SWIG_0(string s, bool caseMatters) { TipType.TipType_ENUM e; return new_TipType(Enum.TryParse((s ?? string.Empty) + "_VAL", !caseMatters, out e) ? (int)e : (int)TipType.TipType_ENUM.TipType_UNDEFINED); }
        public static IntPtr TipType_getConstantByString__SWIG_1(string s) { return TipType_getConstantByString__SWIG_0(s, false); }
        public static IntPtr TipType_stringValue(HandleRef h) { string s = TT(h).ToString(); return Str(s.EndsWith("_VAL") ? s.Substring(0, s.Length - 4) : s); }
        public static IntPtr TipType_UNINITIALIZED() { return SwigHandles.New((object)TipType.TipType_ENUM.UNINITIALIZED_VAL); }
        public static IntPtr TipType_TEXT_TIP() { return SwigHandles.New((object)TipType.TipType_ENUM.TEXT_TIP_VAL); }
        public static IntPtr TipType_URL_TIP() { return SwigHandles.New((object)TipType.TipType_ENUM.URL_TIP_VAL); }
        public static IntPtr TipType_SCRIPT_TIP() { return SwigHandles.New((object)TipType.TipType_ENUM.SCRIPT_TIP_VAL); }
        public static IntPtr TipType_APP_LAUNCHER_TIP() { return SwigHandles.New((object)TipType.TipType_ENUM.APP_LAUNCHER_TIP_VAL); }
        public static IntPtr TipType_MELVATO_HELP_TIP() { return SwigHandles.New((object)TipType.TipType_ENUM.MELVATO_HELP_TIP_VAL); }
        public static IntPtr TipType_HELP_AND_SUPPORT_TIP() { return SwigHandles.New((object)TipType.TipType_ENUM.HELP_AND_SUPPORT_TIP_VAL); }
        public static IntPtr TipType_HTML_TIP() { return SwigHandles.New((object)TipType.TipType_ENUM.HTML_TIP_VAL); }
        public static IntPtr TipType_INVENTORY_TIP() { return SwigHandles.New((object)TipType.TipType_ENUM.INVENTORY_TIP_VAL); }
        public static IntPtr TipType_INVENTORY_XML_TIP() { return SwigHandles.New((object)TipType.TipType_ENUM.INVENTORY_XML_TIP_VAL); }
        public static IntPtr TipType_APP_LAUNCHER_AND_REFRESH_SYSINFO_TIP() { return SwigHandles.New((object)TipType.TipType_ENUM.APP_LAUNCHER_AND_REFRESH_SYSINFO_TIP_VAL); }
        public static IntPtr TipType_DEV_PROP_PAGE_LAUNCHER_TIP() { return SwigHandles.New((object)TipType.TipType_ENUM.DEV_PROP_PAGE_LAUNCHER_TIP_VAL); }
        public static IntPtr TipType_RMA_TIP() { return SwigHandles.New((object)TipType.TipType_ENUM.RMA_TIP_VAL); }
    }
}
