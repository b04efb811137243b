using System;

namespace meldanix.models.scriptlet
{
    /// <summary>
    /// Thrown by a custom property whose value is not known (yet); a trigger reading it is not met.
    /// </summary>
    public class PropertyNotAvailableException : Exception
    {
    }
}
