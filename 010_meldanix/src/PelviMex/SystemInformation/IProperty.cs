namespace PelviMex.SystemInformation
{
    using System.Collections.Generic;

    /// <summary>
    /// One property of a device.
    /// </summary>
    public interface IProperty
    {
        IValue Value { get; }
        IEnumerable<IProperty> ChildProperties { get; }
        string Description { get; }
        string Id { get; }
        string Label { get; }
    }
}
