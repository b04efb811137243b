namespace PelviMex.SystemInformation.OperatingSystem
{
    /// <summary>
    /// Registry values.
    /// </summary>
    public interface IRegistry
    {
        string GetString(string key, string valueName, string hive);
        TType GetValue<TType>(string key, string valueName, string hive);
        bool SetValue<TType>(string hive, string key, string valueName, TType value, Microsoft.Win32.RegistryValueKind? kind);
    }
}
