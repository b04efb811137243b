using meldanix.helpers.externalinterfaces;

using meldanix.models.scriptlet;
using meldanix.models.scriptlet.actions;

namespace meldanix.models.scriptlet.external
{
	// MessageCollectionFacadeStorage holds the shared instance
	// of the message collection facade interface, set through Set
	// and read back through Get
	public class MessageCollectionFacadeStorage
	{
		/// <summary>
		/// Starts null, so Get returns null until Set has been called.
		/// </summary>
		private static MessageCollectionFacadeInterface interface_;

		public static MessageCollectionFacadeInterface Get
		{
			get
			{
				return interface_;
			}
		}

		
		/// <summary>
		/// Each call replaces the shared instance for every later reader; passing null clears it.
		/// </summary>
		public static void Set(MessageCollectionFacadeInterface i)
		{
			interface_ = i;
		}
	}
}
