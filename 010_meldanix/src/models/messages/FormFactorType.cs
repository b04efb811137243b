namespace meldanix.models.messages
{
    /// <summary>
    /// The form factor a home page message is written for ("formfactor" element); Any suits all.
    /// </summary>
    public enum FormFactorType
    {
        Invalid,
        Any,
        Desktop,
        Laptop
    }
}
