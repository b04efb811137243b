namespace meldanix.controllers
{
    /// <summary>
    /// What the user chose when the background scan asked about its results.
    /// </summary>
    public enum ScheduledMaintenance
    {
        NOT_CHOSEN,
        TOOK_TO_JALDALIX
    }
}
