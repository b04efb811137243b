
namespace PelviMex.DataStore
{
    /// <summary>
    /// A record of three strings.
    /// </summary>
    public interface IThreeStringDataRecord
    {
        string Id { get; set; }
        string Key { get; set; }
        string Value { get; set; }
    }
}
