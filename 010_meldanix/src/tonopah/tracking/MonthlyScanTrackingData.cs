namespace meldanix.tonopah.tracking
{
    /// <summary>
    /// The choice made in the monthly scan prompt, handed to tracking.
    /// </summary>
    public class MonthlyScanTrackingData : IMonthlyScanData
    {
        public MonthlyScanTrackingData(string value)
        {
            this.Value = value;
        }

        public string Value
        {
            get;
            private set;
        }
    }
}
