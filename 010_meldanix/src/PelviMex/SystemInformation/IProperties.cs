namespace PelviMex.SystemInformation
{
    /// <summary>
    /// The properties of one device, by name.
    /// </summary>
    public interface IProperties
    {
        int Count { get; }
        bool ContainsProperty(string propertyName);
        bool? GetBoolValue(string propertyName);
        int? GetIntValue(string propertyName);
        string GetStringValue(string propertyName);
        IValue GetValue(string propertyName);
    }
}
