using meldanix.helpers.externalinterfaces.tonopah;

namespace meldanix.helpers.externalinterfaces.tonopah
{
    /// <summary>
    /// The handler of the Tonopah manifest events.
    /// </summary>
    public interface EventHandlerInterface
    {
    }
}

namespace meldanix.models.scriptlet.external
{
    /// <summary>
    /// Holds the first Tonopah event handler built.
    /// </summary>
    public static class TonopahEventHandlerStorage
    {
        private static EventHandlerInterface interface_;

        public static EventHandlerInterface Get
        {
            get { return interface_; }
        }

        public static void Set(EventHandlerInterface i)
        {
            interface_ = i;
        }
    }
}
