namespace meldanix.helpers.externalinterfaces
{
    /// <summary>
    /// Status of a check result; NotYetSet comes first, so it is the default value of this enum.
    /// </summary>
    public enum ActionItemStatusCode
    {
        NotYetSet,
        Unknown,      // don't know
        Pass,
        Ignored,
        Warning,
        Fail,
        CriticalFail,
        Information,
        Offer,
        None
    }
}
