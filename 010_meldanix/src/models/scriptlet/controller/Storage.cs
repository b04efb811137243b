using System;
using System.Globalization;
using Meldanix.DataStore;

namespace meldanix.models.scriptlet.controller
{
    /// <summary>
    /// The values scriptlets and their messages keep between runs, in the application state store
    /// under the same "Scriptlet.State." prefix as the PelviMex data store.
    /// </summary>
    public static class Storage
    {
        private const string Namespace = "Scriptlet.State.";
        private const string ViewedPrefix = "Message.Viewed.";
        private const string ReceivedPrefix = "Message.Received.";

        /// <summary>
        /// The stored value, "" when there is none.
        /// </summary>
        public static string GetValue(string key)
        {
            AppStateDataStoreAccessor accessor = new AppStateDataStoreAccessor();
            return accessor.Contains(Namespace + key) ? accessor.Data(Namespace + key) : "";
        }

        public static void WriteValue(string key, string value)
        {
            new AppStateDataStoreAccessor().Insert(Namespace + key, value);
        }

        public static bool GetMessageViewed(string name)
        {
            return GetValue(ViewedPrefix + name) == bool.TrueString;
        }

        public static void WriteMessageViewed(string name, bool viewed)
        {
            WriteValue(ViewedPrefix + name, viewed.ToString());
        }

        /// <summary>
        /// The time (UTC) the message was first received; the first call for a message records now.
        /// </summary>
        public static DateTime GetMessageReceivedDate(string name)
        {
            DateTime received;
            if (!DateTime.TryParse(GetValue(ReceivedPrefix + name), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out received))
            {
                received = DateTime.UtcNow;
                WriteValue(ReceivedPrefix + name, received.ToString("o", CultureInfo.InvariantCulture));
            }
            return received;
        }

        public static void RemoveMessageReceivedDate(string name)
        {
            new AppStateDataStoreAccessor().Remove(Namespace + ReceivedPrefix + name);
        }
    }
}
