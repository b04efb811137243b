using PelviMex;

namespace meldanix.models.sysinfo.custom
{
    /// <summary>
    /// What kind of computer this is, read from the system information the engine enumerated; an
    /// empty text while it is not known.
    /// </summary>
    public static class SystemTypeInfo
    {
        public static string OperatingSystem()
        {
            return GetDeviceProperty.First(asapi.DeviceCapability.OperatingSystem(), "OSName") ?? "";
        }

        public static string MachineTypeName(ExecuteOperationDelegate onReload)
        {
            return GetSystemProperty.Property("HPModel") ?? "";
        }

        public static string ChassisType(ExecuteOperationDelegate onReload)
        {
            return GetSystemProperty.Property("ChassisType") ?? "";
        }

        /// <summary>
        /// The chassis type as a word of a sentence ("notebook", "desktop").
        /// </summary>
        public static string SystemType(ExecuteOperationDelegate onReload)
        {
            return ChassisType(onReload).ToLowerInvariant();
        }
    }
}
