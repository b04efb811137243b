namespace meldanix.helpers.Utilities
{
    /// <summary>
    /// The number of passes chosen for the scripts a confirmation page runs, shared by its rows.
    /// </summary>
    public class PassCountHolder
    {
        public PassCountHolder()
        {
            Passes = 1;
        }

        public uint Passes { get; set; }
    }
}
