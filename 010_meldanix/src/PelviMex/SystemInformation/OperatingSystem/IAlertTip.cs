namespace PelviMex.SystemInformation.OperatingSystem
{
    /// <summary>
    /// A tip that helps with an alert.
    /// </summary>
    public interface IAlertTip
    {
        string ActionName { get; }
        string ActionText { get; }
    }
}
