/*
 * Holds a localized property name with its string value, both set once by a constructor; Internal
 * stays false unless the three-argument constructor passes true.
 */
namespace meldanix.models.eventdatastore
{
    public class PropertyNameValuePair
    {
        public string LocalizedName { get; private set; }
        public string Value { get; private set; }
        public bool Internal { get; private set; }

        public PropertyNameValuePair(string localizedName, string value)
        {
            LocalizedName = localizedName;
            Value = value;
            Internal = false;
        }
        public PropertyNameValuePair(string localizedName, string value, bool internalProp)
            : this(localizedName, value)
        {
            Internal = internalProp;
        }
    }
}
