using System.Collections.Generic;
using PelviMex.View;

namespace PelviMex.Data
{
    /// <summary>
    /// Data handed to the DataRedistributor that the tracking manager records. Each kind is told
    /// apart by the interface it implements.
    /// </summary>
    public interface ITrackingData
    {
        string Data { get; }
    }

    /// <summary>
    /// A record given as ready XML.
    /// </summary>
    public interface IRawTrackingData
    {
        string XmlData { get; }
    }

    /// <summary>
    /// An add-on's trigger switching on or off, and why.
    /// </summary>
    public interface ITriggerInfo
    {
        IContextUniqueIdentification Id { get; }
        bool Triggers { get; }
        string Reason { get; }
    }

    public interface IViewTrackingData
    {
        IUIElementInfo Element { get; }
    }

    public interface IClickTrackingData
    {
        IUIElementInfo Element { get; }
    }

    public interface IWarrantyData
    {
        string EndDate { get; }
        string ShipDate { get; }
        string CountryCode { get; }
    }

    /// <summary>
    /// A driver install step: its record name, its fields, and raw XML elements inside it.
    /// </summary>
    public interface IDriverInstallTrackingData
    {
        string TrackType { get; }
        string Id { get; }
        IEnumerable<KeyValuePair<string, string>> GetAllFieldsAndData();
        IEnumerable<string> InnerElements { get; }
    }
}
