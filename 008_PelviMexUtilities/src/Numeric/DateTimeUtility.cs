namespace PelviMex.Utilities.Numeric
{
    /// <summary>
    /// The program's date and time utility (meldanix.models.datetime.DateTimeUtility) under the
    /// namespace the PelviMex side names it in.
    /// </summary>
    public class DateTimeUtility : meldanix.models.datetime.DateTimeUtility
    {
    }
}
