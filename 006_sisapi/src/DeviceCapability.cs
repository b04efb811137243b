/*
 * Wraps one native capability value in a managed object. Each instance keeps its native pointer in
 * swigCPtr until disposed, and each operation passes that pointer, plus the pointer of any
 * argument wrapper taken through getCPtr, to a matching sisapicsharpPINVOKE entry point.
 * Capabilities come from the static named factories, the string and index lookups, or the public
 * constructors, and all of these return wrappers that own their native object, so Dispose or the
 * finalizer frees it through delete_DeviceCapability. Several methods check SWIGPendingException
 * after the native call and rethrow any error recorded there as a managed exception. The nested
 * DeviceCapability_ENUM numbers the constants consecutively, and one constructor sends those
 * numbers straight to the native side.
 */
using System;
using System.Runtime.InteropServices;

namespace asapi {

/// <summary>
/// Derives from ApiWrapper, which receives the pointer as converted by DeviceCapabilityUpcast
/// together with the ownership flag. This class keeps its own handle to the unconverted pointer for
/// every DeviceCapability_* call. swigCMemOwn, read and cleared in Dispose, is inherited rather
/// than declared in this class.
/// </summary>
public class DeviceCapability : ApiWrapper {
  /// <summary>
  /// Pairs the native pointer with this wrapper. Because a HandleRef keeps its wrapper reachable
  /// during a platform-invoke call, the object can't be finalized while a native call that uses its
  /// pointer is still running. Dispose resets it to a zero handle, so calls made after Dispose pass
  /// a null pointer.
  /// </summary>
  private HandleRef swigCPtr;

  /// <summary>
  /// cMemoryOwn true means this wrapper deletes the native object on Dispose. The public
  /// constructors, the factories and most other methods here pass true; operatorAssign passes
  /// false. The base class receives the upcast form of cPtr, while swigCPtr below stores cPtr
  /// unchanged, so one native object is reachable through both types.
  /// </summary>
  internal DeviceCapability(IntPtr cPtr, bool cMemoryOwn) : base(sisapicsharpPINVOKE.DeviceCapabilityUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Turns a possibly null wrapper into a handle for passing as an argument. A null wrapper becomes
  /// a zero handle instead of throwing a NullReferenceException, so a null rhs or cap reaches the
  /// native side as a null pointer. It returns the field itself, so a wrapper that has already been
  /// disposed also yields a zero handle.
  /// </summary>
  internal static HandleRef getCPtr(DeviceCapability obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only when a wrapper is collected without an explicit Dispose. Dispose calls
  /// GC.SuppressFinalize, so an object that was disposed explicitly is not finalized again. This
  /// path still frees owned native objects that callers forget to dispose.
  /// </summary>
  ~DeviceCapability() {
    Dispose();
  }

  /// <summary>
  /// Can be called more than once. The first call that finds a non-zero handle and ownership
  /// deletes the native object; later calls find a zero handle and skip straight to the reset and
  /// the base call.
  /// </summary>
  public override void Dispose() {
    // Locking on the instance makes the ownership test, the delete and the handle reset one step
    // with respect to another Dispose on the same object. Without it, two threads could both see
    // swigCMemOwn true and delete the same native object twice.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        // The flag is cleared before the native delete, so even if delete_DeviceCapability throws,
        // a later Dispose will not try to delete the same object again.
        swigCMemOwn = false;
        sisapicsharpPINVOKE.delete_DeviceCapability(swigCPtr);
      }
      // The handle is reset whether or not this wrapper owned the object. A non-owning wrapper,
      // such as one returned by operatorAssign, therefore also stops pointing at the native memory
      // once disposed.
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      // Finalization is suppressed before control passes to ApiWrapper.Dispose, which runs on
      // every call, repeated calls included, still inside the lock.
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

/// <summary>
/// Members take consecutive int values from 0 in declaration order: NIL_VAL is 0, ALL_VAL 1,
/// INVALID_VAL 2, TCPIP_VAL 3, and so on up to VendorSpecific4_VAL at 260. The enum constructor
/// casts a member to int unchanged, so inserting, removing or reordering a member changes the
/// number sent for every member after it.
/// </summary>
public enum DeviceCapability_ENUM {
    /// <summary>
    /// NIL_VAL is 0, so it is also default(DeviceCapability_ENUM) and the value of any unassigned
    /// field of this enum type.
    /// </summary>
    NIL_VAL,    
    ALL_VAL,    
    INVALID_VAL,    
    TCPIP_VAL,    
    SMART_VAL,    
    System_VAL,    
    PCI_VAL,    
    IDE_VAL,    
    /// <summary>
    /// USB_VAL is 8, counting NIL 0, ALL 1, INVALID 2, TCPIP 3, SMART 4, System 5, PCI 6, IDE 7.
    /// new DeviceCapability(DeviceCapability_ENUM.USB_VAL) therefore sends 8 to
    /// new_DeviceCapability__SWIG_0.
    /// </summary>
    USB_VAL,    
    USBConfiguration_VAL,    
    USBInterface_VAL,    
    USBEndPoint_VAL,    
    USBMassStorage_VAL,    
    USB_UFI_VAL,    
    SCSI_VAL,    
    IEEE1394_VAL,    
    Channel_VAL,    
    USBComposite_VAL,    
    USB2_VAL,    
    UHCI_VAL,    
    OHCI_VAL,    
    EHCI_VAL,    
    AGP_VAL,    
    AGP1X_VAL,    
    AGP2X_VAL,    
    AGP4X_VAL,    
    AGP8X_VAL,    
    Port_VAL,    
    QUART_VAL,    
    NVRAM_VAL,    
    BlueTooth_VAL,    
    ComputeDevice_VAL,    
    BiometricDevice_VAL,    
    BluetoothPort_VAL,    
    BluetoothDevice_VAL,    
    SerialPort_VAL,    
    ParallelPort_VAL,    
    InfraredPort_VAL,    
    Other_VAL,    
    PCIBridge_VAL,    
    PCIHostBridge_VAL,    
    PCIISABridge_VAL,    
    PCIPCIBridge_VAL,    
    PCICardBusBridge_VAL,    
    PCIPCMCIABridge_VAL,    
    PCIEISABridge_VAL,    
    PCIX_VAL,    
    PCIExpress_VAL,    
    SystemBus_VAL,    
    MemoryBus_VAL,    
    IsaBus_VAL,    
    PciBus_VAL,    
    UsbBus_VAL,    
    IdeBus_VAL,    
    ScsiBus_VAL,    
    I2CBus_VAL,    
    PS2Bus_VAL,    
    SMBus_VAL,    
    ComBus_VAL,    
    LptBus_VAL,    
    IEEE1394Bus_VAL,    
    AgpBus_VAL,    
    PcmciaBus_VAL,    
    AVI_VAL,    
    /// <summary>
    /// CPU_VAL sits 64 places after NIL_VAL, so its integer value is 64.
    /// </summary>
    CPU_VAL,    
    CPUCore_VAL,    
    CPUThread_VAL,    
    CPUCache_VAL,    
    Memory_VAL,    
    SystemBoard_VAL,    
    CMOS_VAL,    
    SMBIOS_VAL,    
    SMBIOS_Struct_VAL,    
    SAS_VAL,    
    ATA_VAL,    
    SATA_VAL,    
    RAID_VAL,    
    RemovableStorage_VAL,    
    HardDrive_VAL,    
    SystemDrive_VAL,    
    DrivePartition_VAL,    
    FloppyDrive_VAL,    
    TapeDrive_VAL,    
    MT_TapeDrive_VAL,    
    LSDRIVE_VAL,    
    ZipDrive_VAL,    
    MMX_VAL,    
    SSE_VAL,    
    SSE2_VAL,    
    SSE3_VAL,    
    SSSE3_VAL,    
    PSE36_VAL,    
    AMD3DNOW_VAL,    
    AMD3DNOWEXT_VAL,    
    AMDSSEMMX_VAL,    
    AMDTEST_VAL,    
    HT_VAL,    
    MultiCore_VAL,    
    VendorRAIDController_VAL,    
    VendorRAIDUnit_VAL,    
    VendorRAIDPort_VAL,    
    VendorRAIDDrive_VAL,    
    RAIDSet_VAL,    
    USBController_VAL,    
    IEEE1394Controller_VAL,    
    PcmciaController_VAL,    
    SMBusController_VAL,    
    MemoryController_VAL,    
    EncryptionController_VAL,    
    MassStorageController_VAL,    
    CommunicationsController_VAL,    
    Printer_VAL,    
    DefaultPrinter_VAL,    
    OfflinePrinter_VAL,    
    Scanner_VAL,    
    Digitizer_VAL,    
    Camera_VAL,    
    Modem_VAL,    
    FaxModem_VAL,    
    ISDNAdapter_VAL,    
    DSLAdapter_VAL,    
    CableModem_VAL,    
    NetworkCard_VAL,    
    Wireless_VAL,    
    Ethernet_VAL,    
    ATM_VAL,    
    TokenRing_VAL,    
    HID_VAL,    
    Keyboard_VAL,    
    WiKeyboard_VAL,    
    WiMouse_VAL,    
    Mouse_VAL,    
    SynapticsMouse_VAL,    
    SynapticsTouchPad_VAL,    
    SynapticsTrackpoint_VAL,    
    Joystick_VAL,    
    MIDI_VAL,    
    SoundCard_VAL,    
    HDAudioController_VAL,    
    Speaker_VAL,    
    Microphone_VAL,    
    Monitor_VAL,    
    VideoCard_VAL,    
    DockingStation_VAL,    
    PCCard_VAL,    
    PCMCIASlot_VAL,    
    GPS_VAL,    
    RTC_VAL,    
    HUB_VAL,    
    InternalHub_VAL,    
    MultiHeadCardReader_VAL,    
    CardReader_VAL,    
    MemoryChip_VAL,    
    /// <summary>
    /// Software_VAL has the value 153. The members after it, through VendorSpecific4_VAL, take 154
    /// to 260.
    /// </summary>
    Software_VAL,    
    OperatingSystem_VAL,    
    Service_VAL,    
    RunningProcesses_VAL,    
    RunningProcess_VAL,    
    RunningApplications_VAL,    
    RunningApplication_VAL,    
    WindowsUpdate_VAL,    
    WindowsPassword_VAL,    
    BIOS_VAL,    
    Firmware_VAL,    
    UnitTester_VAL,    
    Slot_VAL,    
    OnBoardDevice_VAL,    
    GenericWindows_VAL,    
    Fan_VAL,    
    LidSensor_VAL,    
    ThermalZone_VAL,    
    TempSensor_VAL,    
    VoltSensor_VAL,    
    Chassis_VAL,    
    PowerSupply_VAL,    
    Battery_VAL,    
    Optical_VAL,    
    CDROM_VAL,    
    CDDA_VAL,    
    CDR_VAL,    
    CDRW_VAL,    
    CDRWHIGHSPEED_VAL,    
    DVD_VAL,    
    DVDMINUSR_VAL,    
    DVDMINUSRW_VAL,    
    DVDRAM_VAL,    
    DVDPLUSR_VAL,    
    DVDPLUSRDL_VAL,    
    DVDMINUSRDL_VAL,    
    DVDPLUSRW_VAL,    
    DVDPLUSRWDL_VAL,    
    DVDMINUSRWDL_VAL,    
    BDROM_VAL,    
    BDR_VAL,    
    BDRE_VAL,    
    HDDVDROM_VAL,    
    HDDVDR_VAL,    
    HDDVDRAM_VAL,    
    ServeRaid_VAL,    
    RemoteSupervisorAdapter_VAL,    
    VideoCapture_VAL,    
    VideoCaptureBaseFilter_VAL,    
    TVTuner_VAL,    
    AnalogTVTuner_VAL,    
    AnalogFMRadioTuner_VAL,    
    DigitalTVTuner_VAL,    
    TouchScreen_VAL,    
    AmbientLight_VAL,    
    WirelessNetworkCardTest_VAL,    
    WirelessNetworkCardAdvancedTest_VAL,    
    NetworkCardCableTest_VAL,    
    NetworkCardTest_VAL,    
    NetworkCardAdvancedTest_VAL,    
    NetworkCardExternalLoopbackTest_VAL,    
    ArcadyanNetworkTest_VAL,    
    RealTekNetworkTest_VAL,    
    SystemboardAdvancedTest_VAL,    
    MouseTest_VAL,    
    KeyboardTest_VAL,    
    ADSLTest_VAL,    
    ATITest_VAL,    
    VideoMemoryTest_VAL,    
    FixedPipelineTest_VAL,    
    DirectX10Compatible_VAL,    
    WiMouseTest_VAL,    
    IEEE1394ConfigRomTest_VAL,    
    /// <summary>
    /// Hardware_VAL is 226. SCSISPC_VAL follows at 227 and SCSISES_VAL ends that run at 233.
    /// </summary>
    Hardware_VAL,    
    SCSISPC_VAL,    
    SCSISBC_VAL,    
    SCSISSC_VAL,    
    SCSIMMC_VAL,    
    SCSIRBC_VAL,    
    SCSISCC_VAL,    
    SCSISES_VAL,    
    OEMInfo_VAL,    
    Security_VAL,    
    EEPROM_VAL,    
    StandbyHibernate_VAL,    
    ReadyBoost_VAL,    
    USBPorts_VAL,    
    PhysicsCard_VAL,    
    Firewall_VAL,    
    VirusScanner_VAL,    
    ScreenSaver_VAL,    
    RescueAndRecovery_VAL,    
    ClientSecuritySolution_VAL,    
    PasswordManager_VAL,    
    SystemUpdate_VAL,    
    SpywareScanner_VAL,    
    WebBrowser_VAL,    
    UserAccounts_VAL,    
    UserAccount_VAL,    
    NetworkShares_VAL,    
    NetworkShare_VAL,    
    SystemRestorePoints_VAL,    
    SystemRestorePoint_VAL,    
    /// <summary>
    /// The five VendorSpecific members occupy 256 to 260, the last values before the sentinel.
    /// </summary>
    VendorSpecific0_VAL,    
    VendorSpecific1_VAL,    
    VendorSpecific2_VAL,    
    VendorSpecific3_VAL,    
    VendorSpecific4_VAL,    
    /// <summary>
    /// Follows the last real constant, so its value equals their count: 261 members, NIL_VAL at 0
    /// through VendorSpecific4_VAL at 260. Passing it to the enum constructor sends 261 like any
    /// other member.
    /// </summary>
    DeviceCapability_MAX,    
    /// <summary>
    /// Shares the value 261 with DeviceCapability_MAX, so the two compare equal. Enum.ToString and
    /// Enum.GetName may report either name for that value, so don't rely on the returned text to
    /// tell them apart.
    /// </summary>
    DeviceCapability_UNDEFINED = DeviceCapability_MAX
 }
  /// <summary>
  /// Looks up a constant by its name string on the native side, with caseMatters passed through,
  /// and wraps the result as an owning object. How an unknown or null string is handled is decided
  /// natively; no SWIGPendingException check follows this call.
  /// </summary>
  public static DeviceCapability getConstantByString(string value, bool caseMatters) {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_getConstantByString__SWIG_0(value, caseMatters), true);
    return ret;
  }

  /// <summary>
  /// The one-argument overload calls the separate entry point __SWIG_1, so the case rule used is
  /// whatever that native overload applies when no caseMatters flag is given.
  /// </summary>
  public static DeviceCapability getConstantByString(string value) {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_getConstantByString__SWIG_1(value), true);
    return ret;
  }

  /// <summary>
  /// Works with getConstantByIndex: ask for the count once, then fetch indexes 0 to count - 1,
  /// disposing each owned result when finished with it.
  /// </summary>
  public static uint constantCount() {
    uint ret = sisapicsharpPINVOKE.DeviceCapability_constantCount();
    return ret;
  }

  /// <summary>
  /// The index is passed to the native side unchanged, with no managed range check. Each call
  /// returns a fresh owning wrapper, even for the same index.
  /// </summary>
  public static DeviceCapability getConstantByIndex(uint index) {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_getConstantByIndex(index), true);
    return ret;
  }

  /// <summary>
  /// Each named factory, from NIL here to VendorSpecific4 at the end, builds a new owning wrapper
  /// on every call. Two calls to NIL() give two separate objects, each owning the native object it
  /// was given, so test them for value equality with operatorEquals.
  /// </summary>
  public static DeviceCapability NIL() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_NIL(), true);
    return ret;
  }

  /// <summary>
  /// The factories are declared in the same order as the members of DeviceCapability_ENUM, one per
  /// member except the sentinel, 261 in all. ALL is second in both lists, matching ALL_VAL's value
  /// of 1.
  /// </summary>
  public static DeviceCapability ALL() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_ALL(), true);
    return ret;
  }

  /// <summary>
  /// Factories take no arguments and skip the SWIGPendingException check, so any native error
  /// raised while building the constant does not come back through that path.
  /// </summary>
  public static DeviceCapability INVALID() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_INVALID(), true);
    return ret;
  }

  /// <summary>
  /// TCPIP_VAL has the value 3. Whether new DeviceCapability(TCPIP_VAL) equals TCPIP() is decided
  /// natively, so use operatorEquals to compare the two objects.
  /// </summary>
  public static DeviceCapability TCPIP() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_TCPIP(), true);
    return ret;
  }

  public static DeviceCapability SMART() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SMART(), true);
    return ret;
  }

  /// <summary>
  /// Because a static method in this class is named System, the simple name System inside the class
  /// resolves to this method group rather than to the namespace. Code here must write GC or IntPtr
  /// through the using directive, or use global::System, to reach that namespace.
  /// </summary>
  public static DeviceCapability System() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_System(), true);
    return ret;
  }

  /// <summary>
  /// The matching member PCI_VAL is 6. Results from these factories can be passed wherever a
  /// DeviceCapability argument is taken, such as isCapable, intersect, operatorOr or the copy
  /// constructor.
  /// </summary>
  public static DeviceCapability PCI() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_PCI(), true);
    return ret;
  }

  public static DeviceCapability IDE() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_IDE(), true);
    return ret;
  }

  /// <summary>
  /// Callers that make many short-lived factory calls should dispose the results, for example in a
  /// using block. Otherwise each native object lives until the finalizer runs.
  /// </summary>
  public static DeviceCapability USB() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_USB(), true);
    return ret;
  }

  public static DeviceCapability USBConfiguration() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_USBConfiguration(), true);
    return ret;
  }

  public static DeviceCapability USBInterface() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_USBInterface(), true);
    return ret;
  }

  public static DeviceCapability USBEndPoint() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_USBEndPoint(), true);
    return ret;
  }

  /// <summary>
  /// To build a value holding more than one constant, combine factory results with operatorOr, for
  /// example USB().operatorOr(USBMassStorage()). The two operands and the result are three separate
  /// owning wrappers, and each needs its own Dispose.
  /// </summary>
  public static DeviceCapability USBMassStorage() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_USBMassStorage(), true);
    return ret;
  }

  public static DeviceCapability USB_UFI() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_USB_UFI(), true);
    return ret;
  }

  public static DeviceCapability SCSI() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SCSI(), true);
    return ret;
  }

  public static DeviceCapability IEEE1394() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_IEEE1394(), true);
    return ret;
  }

  public static DeviceCapability Channel() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Channel(), true);
    return ret;
  }

  public static DeviceCapability USBComposite() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_USBComposite(), true);
    return ret;
  }

  /// <summary>
  /// Declared after USBComposite in both the factory list and the enum, so USB2_VAL has the value
  /// 18.
  /// </summary>
  public static DeviceCapability USB2() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_USB2(), true);
    return ret;
  }

  public static DeviceCapability UHCI() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_UHCI(), true);
    return ret;
  }

  public static DeviceCapability OHCI() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_OHCI(), true);
    return ret;
  }

  public static DeviceCapability EHCI() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_EHCI(), true);
    return ret;
  }

  /// <summary>
  /// AGP_VAL is 22, and the four speed members AGP1X_VAL through AGP8X_VAL take 23 to 26 with
  /// factories in the same order.
  /// </summary>
  public static DeviceCapability AGP() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_AGP(), true);
    return ret;
  }

  public static DeviceCapability AGP1X() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_AGP1X(), true);
    return ret;
  }

  public static DeviceCapability AGP2X() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_AGP2X(), true);
    return ret;
  }

  public static DeviceCapability AGP4X() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_AGP4X(), true);
    return ret;
  }

  public static DeviceCapability AGP8X() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_AGP8X(), true);
    return ret;
  }

  /// <summary>
  /// Port_VAL has the value 27. The factory follows the same construct-and-own pattern as its
  /// neighbours.
  /// </summary>
  public static DeviceCapability Port() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Port(), true);
    return ret;
  }

  public static DeviceCapability QUART() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_QUART(), true);
    return ret;
  }

  public static DeviceCapability NVRAM() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_NVRAM(), true);
    return ret;
  }

  public static DeviceCapability BlueTooth() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_BlueTooth(), true);
    return ret;
  }

  public static DeviceCapability ComputeDevice() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_ComputeDevice(), true);
    return ret;
  }

  public static DeviceCapability BiometricDevice() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_BiometricDevice(), true);
    return ret;
  }

  public static DeviceCapability BluetoothPort() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_BluetoothPort(), true);
    return ret;
  }

  public static DeviceCapability BluetoothDevice() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_BluetoothDevice(), true);
    return ret;
  }

  /// <summary>
  /// SerialPort_VAL is 35. Adding a new constant means adding both an enum member at the matching
  /// position and a factory with its sisapicsharpPINVOKE entry point.
  /// </summary>
  public static DeviceCapability SerialPort() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SerialPort(), true);
    return ret;
  }

  public static DeviceCapability ParallelPort() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_ParallelPort(), true);
    return ret;
  }

  public static DeviceCapability InfraredPort() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_InfraredPort(), true);
    return ret;
  }

  /// <summary>
  /// Other_VAL is 38. Like every factory, this one passes ownership to the caller.
  /// </summary>
  public static DeviceCapability Other() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Other(), true);
    return ret;
  }

  public static DeviceCapability PCIBridge() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_PCIBridge(), true);
    return ret;
  }

  public static DeviceCapability PCIHostBridge() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_PCIHostBridge(), true);
    return ret;
  }

  public static DeviceCapability PCIISABridge() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_PCIISABridge(), true);
    return ret;
  }

  public static DeviceCapability PCIPCIBridge() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_PCIPCIBridge(), true);
    return ret;
  }

  public static DeviceCapability PCICardBusBridge() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_PCICardBusBridge(), true);
    return ret;
  }

  public static DeviceCapability PCIPCMCIABridge() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_PCIPCMCIABridge(), true);
    return ret;
  }

  public static DeviceCapability PCIEISABridge() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_PCIEISABridge(), true);
    return ret;
  }

  public static DeviceCapability PCIX() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_PCIX(), true);
    return ret;
  }

  public static DeviceCapability PCIExpress() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_PCIExpress(), true);
    return ret;
  }

  /// <summary>
  /// SystemBus_VAL is 48, the first of the bus members that run through PcmciaBus_VAL at 62.
  /// </summary>
  public static DeviceCapability SystemBus() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SystemBus(), true);
    return ret;
  }

  public static DeviceCapability MemoryBus() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_MemoryBus(), true);
    return ret;
  }

  public static DeviceCapability IsaBus() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_IsaBus(), true);
    return ret;
  }

  public static DeviceCapability PciBus() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_PciBus(), true);
    return ret;
  }

  public static DeviceCapability UsbBus() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_UsbBus(), true);
    return ret;
  }

  public static DeviceCapability IdeBus() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_IdeBus(), true);
    return ret;
  }

  public static DeviceCapability ScsiBus() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_ScsiBus(), true);
    return ret;
  }

  public static DeviceCapability I2CBus() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_I2CBus(), true);
    return ret;
  }

  public static DeviceCapability PS2Bus() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_PS2Bus(), true);
    return ret;
  }

  public static DeviceCapability SMBus() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SMBus(), true);
    return ret;
  }

  public static DeviceCapability ComBus() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_ComBus(), true);
    return ret;
  }

  public static DeviceCapability LptBus() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_LptBus(), true);
    return ret;
  }

  public static DeviceCapability IEEE1394Bus() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_IEEE1394Bus(), true);
    return ret;
  }

  public static DeviceCapability AgpBus() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_AgpBus(), true);
    return ret;
  }

  public static DeviceCapability PcmciaBus() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_PcmciaBus(), true);
    return ret;
  }

  public static DeviceCapability AVI() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_AVI(), true);
    return ret;
  }

  /// <summary>
  /// CPU_VAL is 64. Call pattern: create the constant here, then call isCapable on the wrapper
  /// being examined, passing this result as the type argument.
  /// </summary>
  public static DeviceCapability CPU() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_CPU(), true);
    return ret;
  }

  public static DeviceCapability CPUCore() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_CPUCore(), true);
    return ret;
  }

  public static DeviceCapability CPUThread() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_CPUThread(), true);
    return ret;
  }

  public static DeviceCapability CPUCache() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_CPUCache(), true);
    return ret;
  }

  /// <summary>
  /// Memory_VAL is 68. The result remains usable until Dispose resets its handle to zero.
  /// </summary>
  public static DeviceCapability Memory() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Memory(), true);
    return ret;
  }

  public static DeviceCapability SystemBoard() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SystemBoard(), true);
    return ret;
  }

  public static DeviceCapability CMOS() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_CMOS(), true);
    return ret;
  }

  public static DeviceCapability SMBIOS() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SMBIOS(), true);
    return ret;
  }

  public static DeviceCapability SMBIOS_Struct() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SMBIOS_Struct(), true);
    return ret;
  }

  public static DeviceCapability SAS() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SAS(), true);
    return ret;
  }

  public static DeviceCapability ATA() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_ATA(), true);
    return ret;
  }

  public static DeviceCapability SATA() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SATA(), true);
    return ret;
  }

  /// <summary>
  /// RAID_VAL has the value 76. Wrappers returned by factories are not shared, so disposing one
  /// never affects another result from the same factory.
  /// </summary>
  public static DeviceCapability RAID() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_RAID(), true);
    return ret;
  }

  public static DeviceCapability RemovableStorage() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_RemovableStorage(), true);
    return ret;
  }

  /// <summary>
  /// HardDrive_VAL is 78. intersect returns only a bool, so combining or extracting values still
  /// requires operatorOr or the primitive-capability accessors.
  /// </summary>
  public static DeviceCapability HardDrive() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_HardDrive(), true);
    return ret;
  }

  public static DeviceCapability SystemDrive() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SystemDrive(), true);
    return ret;
  }

  public static DeviceCapability DrivePartition() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_DrivePartition(), true);
    return ret;
  }

  public static DeviceCapability FloppyDrive() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_FloppyDrive(), true);
    return ret;
  }

  public static DeviceCapability TapeDrive() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_TapeDrive(), true);
    return ret;
  }

  public static DeviceCapability MT_TapeDrive() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_MT_TapeDrive(), true);
    return ret;
  }

  public static DeviceCapability LSDRIVE() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_LSDRIVE(), true);
    return ret;
  }

  public static DeviceCapability ZipDrive() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_ZipDrive(), true);
    return ret;
  }

  /// <summary>
  /// MMX_VAL is 86, the first of the processor feature members that end at MultiCore_VAL, 97.
  /// </summary>
  public static DeviceCapability MMX() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_MMX(), true);
    return ret;
  }

  public static DeviceCapability SSE() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SSE(), true);
    return ret;
  }

  public static DeviceCapability SSE2() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SSE2(), true);
    return ret;
  }

  public static DeviceCapability SSE3() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SSE3(), true);
    return ret;
  }

  public static DeviceCapability SSSE3() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SSSE3(), true);
    return ret;
  }

  public static DeviceCapability PSE36() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_PSE36(), true);
    return ret;
  }

  public static DeviceCapability AMD3DNOW() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_AMD3DNOW(), true);
    return ret;
  }

  public static DeviceCapability AMD3DNOWEXT() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_AMD3DNOWEXT(), true);
    return ret;
  }

  public static DeviceCapability AMDSSEMMX() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_AMDSSEMMX(), true);
    return ret;
  }

  public static DeviceCapability AMDTEST() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_AMDTEST(), true);
    return ret;
  }

  public static DeviceCapability HT() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_HT(), true);
    return ret;
  }

  /// <summary>
  /// MultiCore_VAL is 97, the last processor feature member before VendorRAIDController_VAL at 98.
  /// </summary>
  public static DeviceCapability MultiCore() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_MultiCore(), true);
    return ret;
  }

  public static DeviceCapability VendorRAIDController() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_VendorRAIDController(), true);
    return ret;
  }

  public static DeviceCapability VendorRAIDUnit() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_VendorRAIDUnit(), true);
    return ret;
  }

  public static DeviceCapability VendorRAIDPort() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_VendorRAIDPort(), true);
    return ret;
  }

  public static DeviceCapability VendorRAIDDrive() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_VendorRAIDDrive(), true);
    return ret;
  }

  public static DeviceCapability RAIDSet() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_RAIDSet(), true);
    return ret;
  }

  public static DeviceCapability USBController() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_USBController(), true);
    return ret;
  }

  public static DeviceCapability IEEE1394Controller() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_IEEE1394Controller(), true);
    return ret;
  }

  public static DeviceCapability PcmciaController() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_PcmciaController(), true);
    return ret;
  }

  public static DeviceCapability SMBusController() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SMBusController(), true);
    return ret;
  }

  public static DeviceCapability MemoryController() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_MemoryController(), true);
    return ret;
  }

  public static DeviceCapability EncryptionController() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_EncryptionController(), true);
    return ret;
  }

  public static DeviceCapability MassStorageController() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_MassStorageController(), true);
    return ret;
  }

  public static DeviceCapability CommunicationsController() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_CommunicationsController(), true);
    return ret;
  }

  /// <summary>
  /// Printer_VAL has the value 111. As with the other factories, no argument is checked here
  /// because none is taken.
  /// </summary>
  public static DeviceCapability Printer() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Printer(), true);
    return ret;
  }

  public static DeviceCapability DefaultPrinter() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_DefaultPrinter(), true);
    return ret;
  }

  public static DeviceCapability OfflinePrinter() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_OfflinePrinter(), true);
    return ret;
  }

  public static DeviceCapability Scanner() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Scanner(), true);
    return ret;
  }

  public static DeviceCapability Digitizer() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Digitizer(), true);
    return ret;
  }

  public static DeviceCapability Camera() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Camera(), true);
    return ret;
  }

  public static DeviceCapability Modem() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Modem(), true);
    return ret;
  }

  public static DeviceCapability FaxModem() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_FaxModem(), true);
    return ret;
  }

  public static DeviceCapability ISDNAdapter() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_ISDNAdapter(), true);
    return ret;
  }

  public static DeviceCapability DSLAdapter() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_DSLAdapter(), true);
    return ret;
  }

  public static DeviceCapability CableModem() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_CableModem(), true);
    return ret;
  }

  /// <summary>
  /// NetworkCard_VAL is 122. Ethernet_VAL and Wireless_VAL sit at 124 and 123, so the factory order
  /// and the enum order keep the same neighbours.
  /// </summary>
  public static DeviceCapability NetworkCard() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_NetworkCard(), true);
    return ret;
  }

  public static DeviceCapability Wireless() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Wireless(), true);
    return ret;
  }

  public static DeviceCapability Ethernet() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Ethernet(), true);
    return ret;
  }

  public static DeviceCapability ATM() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_ATM(), true);
    return ret;
  }

  public static DeviceCapability TokenRing() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_TokenRing(), true);
    return ret;
  }

  public static DeviceCapability HID() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_HID(), true);
    return ret;
  }

  /// <summary>
  /// Keyboard_VAL has the value 128. Each call here makes one native call and one managed
  /// allocation.
  /// </summary>
  public static DeviceCapability Keyboard() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Keyboard(), true);
    return ret;
  }

  public static DeviceCapability WiKeyboard() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_WiKeyboard(), true);
    return ret;
  }

  public static DeviceCapability WiMouse() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_WiMouse(), true);
    return ret;
  }

  public static DeviceCapability Mouse() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Mouse(), true);
    return ret;
  }

  public static DeviceCapability SynapticsMouse() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SynapticsMouse(), true);
    return ret;
  }

  public static DeviceCapability SynapticsTouchPad() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SynapticsTouchPad(), true);
    return ret;
  }

  public static DeviceCapability SynapticsTrackpoint() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SynapticsTrackpoint(), true);
    return ret;
  }

  public static DeviceCapability Joystick() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Joystick(), true);
    return ret;
  }

  public static DeviceCapability MIDI() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_MIDI(), true);
    return ret;
  }

  public static DeviceCapability SoundCard() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SoundCard(), true);
    return ret;
  }

  public static DeviceCapability HDAudioController() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_HDAudioController(), true);
    return ret;
  }

  public static DeviceCapability Speaker() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Speaker(), true);
    return ret;
  }

  public static DeviceCapability Microphone() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Microphone(), true);
    return ret;
  }

  /// <summary>
  /// Monitor_VAL is 141. The factories are static and touch no instance state, so any thread may
  /// call them, as far as the managed code is concerned.
  /// </summary>
  public static DeviceCapability Monitor() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Monitor(), true);
    return ret;
  }

  public static DeviceCapability VideoCard() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_VideoCard(), true);
    return ret;
  }

  public static DeviceCapability DockingStation() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_DockingStation(), true);
    return ret;
  }

  public static DeviceCapability PCCard() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_PCCard(), true);
    return ret;
  }

  public static DeviceCapability PCMCIASlot() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_PCMCIASlot(), true);
    return ret;
  }

  public static DeviceCapability GPS() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_GPS(), true);
    return ret;
  }

  public static DeviceCapability RTC() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_RTC(), true);
    return ret;
  }

  public static DeviceCapability HUB() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_HUB(), true);
    return ret;
  }

  public static DeviceCapability InternalHub() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_InternalHub(), true);
    return ret;
  }

  public static DeviceCapability MultiHeadCardReader() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_MultiHeadCardReader(), true);
    return ret;
  }

  public static DeviceCapability CardReader() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_CardReader(), true);
    return ret;
  }

  public static DeviceCapability MemoryChip() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_MemoryChip(), true);
    return ret;
  }

  /// <summary>
  /// Software_VAL is 153, the point where the enum moves from hardware items to software items such
  /// as OperatingSystem_VAL at 154.
  /// </summary>
  public static DeviceCapability Software() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Software(), true);
    return ret;
  }

  public static DeviceCapability OperatingSystem() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_OperatingSystem(), true);
    return ret;
  }

  public static DeviceCapability Service() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Service(), true);
    return ret;
  }

  public static DeviceCapability RunningProcesses() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_RunningProcesses(), true);
    return ret;
  }

  public static DeviceCapability RunningProcess() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_RunningProcess(), true);
    return ret;
  }

  public static DeviceCapability RunningApplications() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_RunningApplications(), true);
    return ret;
  }

  public static DeviceCapability RunningApplication() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_RunningApplication(), true);
    return ret;
  }

  public static DeviceCapability WindowsUpdate() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_WindowsUpdate(), true);
    return ret;
  }

  public static DeviceCapability WindowsPassword() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_WindowsPassword(), true);
    return ret;
  }

  /// <summary>
  /// BIOS_VAL has the value 162. The caller owns the result and must Dispose it or leave it to the
  /// finalizer.
  /// </summary>
  public static DeviceCapability BIOS() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_BIOS(), true);
    return ret;
  }

  public static DeviceCapability Firmware() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Firmware(), true);
    return ret;
  }

  public static DeviceCapability UnitTester() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_UnitTester(), true);
    return ret;
  }

  public static DeviceCapability Slot() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Slot(), true);
    return ret;
  }

  public static DeviceCapability OnBoardDevice() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_OnBoardDevice(), true);
    return ret;
  }

  public static DeviceCapability GenericWindows() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_GenericWindows(), true);
    return ret;
  }

  /// <summary>
  /// Fan_VAL is 168. The sensor members LidSensor_VAL through VoltSensor_VAL follow at 169 to 172.
  /// </summary>
  public static DeviceCapability Fan() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Fan(), true);
    return ret;
  }

  public static DeviceCapability LidSensor() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_LidSensor(), true);
    return ret;
  }

  public static DeviceCapability ThermalZone() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_ThermalZone(), true);
    return ret;
  }

  public static DeviceCapability TempSensor() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_TempSensor(), true);
    return ret;
  }

  public static DeviceCapability VoltSensor() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_VoltSensor(), true);
    return ret;
  }

  public static DeviceCapability Chassis() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Chassis(), true);
    return ret;
  }

  public static DeviceCapability PowerSupply() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_PowerSupply(), true);
    return ret;
  }

  public static DeviceCapability Battery() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Battery(), true);
    return ret;
  }

  /// <summary>
  /// Optical_VAL is 176, followed by the disc format members from CDROM_VAL at 177 to HDDVDRAM_VAL
  /// at 197.
  /// </summary>
  public static DeviceCapability Optical() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Optical(), true);
    return ret;
  }

  public static DeviceCapability CDROM() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_CDROM(), true);
    return ret;
  }

  public static DeviceCapability CDDA() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_CDDA(), true);
    return ret;
  }

  public static DeviceCapability CDR() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_CDR(), true);
    return ret;
  }

  public static DeviceCapability CDRW() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_CDRW(), true);
    return ret;
  }

  public static DeviceCapability CDRWHIGHSPEED() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_CDRWHIGHSPEED(), true);
    return ret;
  }

  /// <summary>
  /// DVD_VAL has the value 182. The DVD variants after it take 183 to 191 in the same order as
  /// their factories.
  /// </summary>
  public static DeviceCapability DVD() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_DVD(), true);
    return ret;
  }

  public static DeviceCapability DVDMINUSR() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_DVDMINUSR(), true);
    return ret;
  }

  public static DeviceCapability DVDMINUSRW() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_DVDMINUSRW(), true);
    return ret;
  }

  public static DeviceCapability DVDRAM() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_DVDRAM(), true);
    return ret;
  }

  public static DeviceCapability DVDPLUSR() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_DVDPLUSR(), true);
    return ret;
  }

  public static DeviceCapability DVDPLUSRDL() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_DVDPLUSRDL(), true);
    return ret;
  }

  public static DeviceCapability DVDMINUSRDL() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_DVDMINUSRDL(), true);
    return ret;
  }

  public static DeviceCapability DVDPLUSRW() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_DVDPLUSRW(), true);
    return ret;
  }

  public static DeviceCapability DVDPLUSRWDL() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_DVDPLUSRWDL(), true);
    return ret;
  }

  public static DeviceCapability DVDMINUSRWDL() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_DVDMINUSRWDL(), true);
    return ret;
  }

  public static DeviceCapability BDROM() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_BDROM(), true);
    return ret;
  }

  public static DeviceCapability BDR() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_BDR(), true);
    return ret;
  }

  public static DeviceCapability BDRE() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_BDRE(), true);
    return ret;
  }

  public static DeviceCapability HDDVDROM() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_HDDVDROM(), true);
    return ret;
  }

  public static DeviceCapability HDDVDR() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_HDDVDR(), true);
    return ret;
  }

  public static DeviceCapability HDDVDRAM() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_HDDVDRAM(), true);
    return ret;
  }

  public static DeviceCapability ServeRaid() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_ServeRaid(), true);
    return ret;
  }

  public static DeviceCapability RemoteSupervisorAdapter() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_RemoteSupervisorAdapter(), true);
    return ret;
  }

  /// <summary>
  /// VideoCapture_VAL is 200. A constant made here can be turned back into its name with toString
  /// or its text with localizedDescription.
  /// </summary>
  public static DeviceCapability VideoCapture() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_VideoCapture(), true);
    return ret;
  }

  public static DeviceCapability VideoCaptureBaseFilter() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_VideoCaptureBaseFilter(), true);
    return ret;
  }

  public static DeviceCapability TVTuner() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_TVTuner(), true);
    return ret;
  }

  public static DeviceCapability AnalogTVTuner() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_AnalogTVTuner(), true);
    return ret;
  }

  public static DeviceCapability AnalogFMRadioTuner() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_AnalogFMRadioTuner(), true);
    return ret;
  }

  public static DeviceCapability DigitalTVTuner() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_DigitalTVTuner(), true);
    return ret;
  }

  public static DeviceCapability TouchScreen() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_TouchScreen(), true);
    return ret;
  }

  public static DeviceCapability AmbientLight() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_AmbientLight(), true);
    return ret;
  }

  /// <summary>
  /// WirelessNetworkCardTest_VAL is 208, the first of the members whose names end in Test.
  /// </summary>
  public static DeviceCapability WirelessNetworkCardTest() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_WirelessNetworkCardTest(), true);
    return ret;
  }

  public static DeviceCapability WirelessNetworkCardAdvancedTest() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_WirelessNetworkCardAdvancedTest(), true);
    return ret;
  }

  public static DeviceCapability NetworkCardCableTest() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_NetworkCardCableTest(), true);
    return ret;
  }

  public static DeviceCapability NetworkCardTest() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_NetworkCardTest(), true);
    return ret;
  }

  public static DeviceCapability NetworkCardAdvancedTest() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_NetworkCardAdvancedTest(), true);
    return ret;
  }

  public static DeviceCapability NetworkCardExternalLoopbackTest() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_NetworkCardExternalLoopbackTest(), true);
    return ret;
  }

  public static DeviceCapability ArcadyanNetworkTest() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_ArcadyanNetworkTest(), true);
    return ret;
  }

  public static DeviceCapability RealTekNetworkTest() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_RealTekNetworkTest(), true);
    return ret;
  }

  public static DeviceCapability SystemboardAdvancedTest() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SystemboardAdvancedTest(), true);
    return ret;
  }

  public static DeviceCapability MouseTest() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_MouseTest(), true);
    return ret;
  }

  public static DeviceCapability KeyboardTest() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_KeyboardTest(), true);
    return ret;
  }

  public static DeviceCapability ADSLTest() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_ADSLTest(), true);
    return ret;
  }

  public static DeviceCapability ATITest() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_ATITest(), true);
    return ret;
  }

  public static DeviceCapability VideoMemoryTest() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_VideoMemoryTest(), true);
    return ret;
  }

  public static DeviceCapability FixedPipelineTest() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_FixedPipelineTest(), true);
    return ret;
  }

  public static DeviceCapability DirectX10Compatible() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_DirectX10Compatible(), true);
    return ret;
  }

  public static DeviceCapability WiMouseTest() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_WiMouseTest(), true);
    return ret;
  }

  public static DeviceCapability IEEE1394ConfigRomTest() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_IEEE1394ConfigRomTest(), true);
    return ret;
  }

  /// <summary>
  /// Hardware_VAL is 226. The SCSI command-set members follow at 227 to 233.
  /// </summary>
  public static DeviceCapability Hardware() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Hardware(), true);
    return ret;
  }

  /// <summary>
  /// SCSISPC_VAL is 227. Every factory in this run builds an owned wrapper the same way as the
  /// first one, NIL.
  /// </summary>
  public static DeviceCapability SCSISPC() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SCSISPC(), true);
    return ret;
  }

  public static DeviceCapability SCSISBC() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SCSISBC(), true);
    return ret;
  }

  public static DeviceCapability SCSISSC() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SCSISSC(), true);
    return ret;
  }

  public static DeviceCapability SCSIMMC() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SCSIMMC(), true);
    return ret;
  }

  public static DeviceCapability SCSIRBC() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SCSIRBC(), true);
    return ret;
  }

  public static DeviceCapability SCSISCC() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SCSISCC(), true);
    return ret;
  }

  public static DeviceCapability SCSISES() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SCSISES(), true);
    return ret;
  }

  public static DeviceCapability OEMInfo() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_OEMInfo(), true);
    return ret;
  }

  /// <summary>
  /// Security_VAL has the value 235, just before EEPROM_VAL at 236.
  /// </summary>
  public static DeviceCapability Security() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Security(), true);
    return ret;
  }

  public static DeviceCapability EEPROM() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_EEPROM(), true);
    return ret;
  }

  public static DeviceCapability StandbyHibernate() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_StandbyHibernate(), true);
    return ret;
  }

  public static DeviceCapability ReadyBoost() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_ReadyBoost(), true);
    return ret;
  }

  public static DeviceCapability USBPorts() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_USBPorts(), true);
    return ret;
  }

  public static DeviceCapability PhysicsCard() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_PhysicsCard(), true);
    return ret;
  }

  /// <summary>
  /// Firewall_VAL is 241, the first of the software protection members that continue through
  /// SpywareScanner_VAL at 248.
  /// </summary>
  public static DeviceCapability Firewall() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_Firewall(), true);
    return ret;
  }

  public static DeviceCapability VirusScanner() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_VirusScanner(), true);
    return ret;
  }

  public static DeviceCapability ScreenSaver() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_ScreenSaver(), true);
    return ret;
  }

  public static DeviceCapability RescueAndRecovery() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_RescueAndRecovery(), true);
    return ret;
  }

  public static DeviceCapability ClientSecuritySolution() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_ClientSecuritySolution(), true);
    return ret;
  }

  public static DeviceCapability PasswordManager() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_PasswordManager(), true);
    return ret;
  }

  public static DeviceCapability SystemUpdate() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SystemUpdate(), true);
    return ret;
  }

  public static DeviceCapability SpywareScanner() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SpywareScanner(), true);
    return ret;
  }

  public static DeviceCapability WebBrowser() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_WebBrowser(), true);
    return ret;
  }

  /// <summary>
  /// UserAccounts_VAL is 250. The plural and singular pairs that follow are separate constants with
  /// values one apart, for example NetworkShares 252 and NetworkShare 253.
  /// </summary>
  public static DeviceCapability UserAccounts() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_UserAccounts(), true);
    return ret;
  }

  public static DeviceCapability UserAccount() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_UserAccount(), true);
    return ret;
  }

  public static DeviceCapability NetworkShares() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_NetworkShares(), true);
    return ret;
  }

  public static DeviceCapability NetworkShare() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_NetworkShare(), true);
    return ret;
  }

  public static DeviceCapability SystemRestorePoints() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SystemRestorePoints(), true);
    return ret;
  }

  public static DeviceCapability SystemRestorePoint() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_SystemRestorePoint(), true);
    return ret;
  }

  /// <summary>
  /// VendorSpecific0_VAL is 256. The five VendorSpecific factories close the list just before the
  /// sentinel value 261.
  /// </summary>
  public static DeviceCapability VendorSpecific0() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_VendorSpecific0(), true);
    return ret;
  }

  public static DeviceCapability VendorSpecific1() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_VendorSpecific1(), true);
    return ret;
  }

  public static DeviceCapability VendorSpecific2() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_VendorSpecific2(), true);
    return ret;
  }

  public static DeviceCapability VendorSpecific3() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_VendorSpecific3(), true);
    return ret;
  }

  /// <summary>
  /// Last factory, matching VendorSpecific4_VAL at 260. Any constant added after it must come
  /// before DeviceCapability_MAX in the enum, which then moves up by one.
  /// </summary>
  public static DeviceCapability VendorSpecific4() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_VendorSpecific4(), true);
    return ret;
  }

  /// <summary>
  /// Casts the member to int and sends it as is: DeviceCapability_ENUM.USB_VAL sends 8, and
  /// DeviceCapability_MAX sends 261. C# does not range-check enum casts, so an out-of-range int
  /// cast to this enum type also reaches the native side unchanged.
  /// </summary>
  public DeviceCapability(DeviceCapability.DeviceCapability_ENUM cap) : this(sisapicsharpPINVOKE.new_DeviceCapability__SWIG_0((int)cap), true) {
  }

  /// <summary>
  /// Copies cap into a new native object that this wrapper owns. A null cap is sent as a zero
  /// pointer through getCPtr. The pending-exception check runs after the chained constructor, so if
  /// it throws, the wrapper already built is left to its finalizer to free its native object.
  /// </summary>
  public DeviceCapability(DeviceCapability cap) : this(sisapicsharpPINVOKE.new_DeviceCapability__SWIG_1(DeviceCapability.getCPtr(cap)), true) {
    if (sisapicsharpPINVOKE.SWIGPendingException.Pending) throw sisapicsharpPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Builds from the opaque implementation pointer type that getImp returns. Its getCPtr supplies
  /// the raw handle, and the new wrapper owns the native object the call creates.
  /// </summary>
  public DeviceCapability(SWIGTYPE_p_meldanix__CapabilityImp imp) : this(sisapicsharpPINVOKE.new_DeviceCapability__SWIG_2(SWIGTYPE_p_meldanix__CapabilityImp.getCPtr(imp)), true) {
    if (sisapicsharpPINVOKE.SWIGPendingException.Pending) throw sisapicsharpPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Parses the string natively. A failure recorded in SWIGPendingException comes back as a managed
  /// exception from this constructor, unlike getConstantByString, which makes no such check.
  /// </summary>
  public DeviceCapability(string capabilityString) : this(sisapicsharpPINVOKE.new_DeviceCapability__SWIG_3(capabilityString), true) {
    if (sisapicsharpPINVOKE.SWIGPendingException.Pending) throw sisapicsharpPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Assigns rhs into this wrapper's native object. The returned wrapper is built with cMemoryOwn
  /// false, so its Dispose only clears its handle and never calls delete_DeviceCapability. Freeing
  /// that memory is left to its owner.
  /// </summary>
  public DeviceCapability operatorAssign(DeviceCapability rhs) {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_operatorAssign(swigCPtr, DeviceCapability.getCPtr(rhs)), false);
    if (sisapicsharpPINVOKE.SWIGPendingException.Pending) throw sisapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Compares the two native values rather than the managed references, so two separate wrappers
  /// from NIL() can compare true here. A null rhs is sent as a zero pointer.
  /// </summary>
  public bool operatorEquals(DeviceCapability rhs) {
    bool ret = sisapicsharpPINVOKE.DeviceCapability_operatorEquals(swigCPtr, DeviceCapability.getCPtr(rhs));
    if (sisapicsharpPINVOKE.SWIGPendingException.Pending) throw sisapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Uses its own native entry point instead of negating operatorEquals. A pending native error is
  /// thrown after the result is computed, and that result is then discarded.
  /// </summary>
  public bool operatorNotEquals(DeviceCapability rhs) {
    bool ret = sisapicsharpPINVOKE.DeviceCapability_operatorNotEquals(swigCPtr, DeviceCapability.getCPtr(rhs));
    if (sisapicsharpPINVOKE.SWIGPendingException.Pending) throw sisapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns a new owning wrapper for the combined value. If a native error is pending, the
  /// exception is thrown after that wrapper exists, so it is freed only by its finalizer.
  /// </summary>
  public DeviceCapability operatorOr(DeviceCapability rhs) {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_operatorOr(swigCPtr, DeviceCapability.getCPtr(rhs)), true);
    if (sisapicsharpPINVOKE.SWIGPendingException.Pending) throw sisapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passes this value and type to the native test and returns its bool. Any error recorded during
  /// the call is rethrown before the result is returned.
  /// </summary>
  public bool isCapable(DeviceCapability type) {
    bool ret = sisapicsharpPINVOKE.DeviceCapability_isCapable(swigCPtr, DeviceCapability.getCPtr(type));
    if (sisapicsharpPINVOKE.SWIGPendingException.Pending) throw sisapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns only whether the native intersect reports true for the pair. No combined capability
  /// object is produced, so nothing here needs disposing.
  /// </summary>
  public bool intersect(DeviceCapability rhs) {
    bool ret = sisapicsharpPINVOKE.DeviceCapability_intersect(swigCPtr, DeviceCapability.getCPtr(rhs));
    if (sisapicsharpPINVOKE.SWIGPendingException.Pending) throw sisapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native string result is wrapped in MeldanixStringHelper and copied into a managed string
  /// with ToString. No pending-exception check follows this call.
  /// </summary>
  public string iconName() {
    string ret = meldanix.MeldanixStringHelper.newMeldanixStringHelper(sisapicsharpPINVOKE.DeviceCapability_iconName(swigCPtr), true).ToString();
    return ret;
  }

  /// <summary>
  /// Returns the native integer as is. Its range and meaning are defined on the native side.
  /// </summary>
  public int priorityLevel() {
    int ret = sisapicsharpPINVOKE.DeviceCapability_priorityLevel(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Returns text from the native side, converted through the same string helper as iconName.
  /// </summary>
  public string localizedDescription() {
    string ret = meldanix.MeldanixStringHelper.newMeldanixStringHelper(sisapicsharpPINVOKE.DeviceCapability_localizedDescription(swigCPtr), true).ToString();
    return ret;
  }

  /// <summary>
  /// Lowercase toString is a separate method from object.ToString. String interpolation or
  /// Console.WriteLine on a DeviceCapability calls ToString, not this method.
  /// </summary>
  public string toString() {
    string ret = meldanix.MeldanixStringHelper.newMeldanixStringHelper(sisapicsharpPINVOKE.DeviceCapability_toString(swigCPtr), true).ToString();
    return ret;
  }

  /// <summary>
  /// Works with getPrimitiveCapability: read the count, then request indexes 0 to count - 1 from
  /// the same wrapper.
  /// </summary>
  public uint primitiveCapabilityCount() {
    uint ret = sisapicsharpPINVOKE.DeviceCapability_primitiveCapabilityCount(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The index goes to the native side unchanged. Each call returns a new owning wrapper, so
  /// results fetched in a loop should each be disposed.
  /// </summary>
  public DeviceCapability getPrimitiveCapability(uint iteratorIndex) {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_getPrimitiveCapability(swigCPtr, iteratorIndex), true);
    return ret;
  }

  /// <summary>
  /// Returns a new owning wrapper computed natively from this value. It is separate from this
  /// object and must be disposed on its own.
  /// </summary>
  public DeviceCapability getHighestPriorityCapabilities() {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_getHighestPriorityCapabilities(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// Static counterpart of primitiveCapabilityCount. It needs no instance, and its result bounds
  /// the index passed to getFromAllPrimitiveCapabilities.
  /// </summary>
  public static uint allPrimitiveCapabilitiesCount() {
    uint ret = sisapicsharpPINVOKE.DeviceCapability_allPrimitiveCapabilitiesCount();
    return ret;
  }

  /// <summary>
  /// Fetches one entry of the static list by index, with no managed range check, and returns a new
  /// owning wrapper each time.
  /// </summary>
  public static DeviceCapability getFromAllPrimitiveCapabilities(uint iteratorIndex) {
    DeviceCapability ret = new DeviceCapability(sisapicsharpPINVOKE.DeviceCapability_getFromAllPrimitiveCapabilities(iteratorIndex), true);
    return ret;
  }

  /// <summary>
  /// Static, so no instance pointer is passed and the setting is held on the native side for the
  /// whole process. Errors recorded natively, for example for a path it rejects, are rethrown here.
  /// </summary>
  public static void setIconResourceBasePath(string path) {
    sisapicsharpPINVOKE.DeviceCapability_setIconResourceBasePath(path);
    if (sisapicsharpPINVOKE.SWIGPendingException.Pending) throw sisapicsharpPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A zero native pointer becomes null. Otherwise the wrapper is made with ownership false, so
  /// disposing it never frees the implementation. The result can be passed to the DeviceCapability
  /// constructor that takes this type.
  /// </summary>
  public SWIGTYPE_p_meldanix__CapabilityImp getImp() {
    IntPtr cPtr = sisapicsharpPINVOKE.DeviceCapability_getImp(swigCPtr);
    SWIGTYPE_p_meldanix__CapabilityImp ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_meldanix__CapabilityImp(cPtr, false);
    return ret;
  }

}

}
