namespace PelviMex.SystemInformation
{
    /// <summary>
    /// The value of a property.
    /// </summary>
    public interface IValue
    {
        ValueDataType Type { get; }
        int ToInt32();
        uint ToUint32();
        double ToDouble();
        bool ToBool();
    }
}
