// Stand-in for the external GUI automation (GAPI) provider library (not this program's code).
// It keeps the elements the program registers and the host it is given; no automation client
// can connect here, so HasClient is false and nothing talks to clients.
using System.Collections.Generic;

namespace meldanix.gapi
{
    /// <summary>
    /// The program's side of the automation link: a client asks the host to execute actions.
    /// </summary>
    public abstract class GAPIProviderHost
    {
        public abstract void ExecuteAction(string action);
    }

    public static class Provider
    {
        private static readonly Dictionary<string, string[]> elements = new Dictionary<string, string[]>();
        private static readonly List<string> clients = new List<string>();
        private static readonly Stack<string> transactions = new Stack<string>();
        private static GAPIProviderHost host;
        private static string currentPage;

        public static bool HasClient()
        {
            return clients.Count > 0;
        }

        public static void SetHost(GAPIProviderHost providerHost)
        {
            host = providerHost;
        }

        public static void RegisterElement(string id, string action, string bounds, string description, string appearStrategy)
        {
            lock (elements)
            {
                elements[id] = new[] { action, bounds, description, appearStrategy };
            }
        }

        public static void RevokeRegisteredElement(string id)
        {
            lock (elements)
            {
                elements.Remove(id);
            }
        }

        public static void BeginRegistrationTransaction(string description)
        {
            lock (transactions)
            {
                transactions.Push(description);
            }
        }

        public static void EndRegistrationTransaction(string description)
        {
            lock (transactions)
            {
                if (transactions.Count > 0)
                {
                    transactions.Pop();
                }
            }
        }

        public static void OnPageChanged(string page)
        {
            currentPage = page;
        }

        public static void OnSubpageUpdate(string subpageUpdate, string page)
        {
            currentPage = page;
        }

        public static void OnActionExecuted(string action)
        {
        }

        /// <summary>
        /// The page is empty again: its elements are gone.
        /// </summary>
        public static void OnPageCleared()
        {
            lock (elements)
            {
                elements.Clear();
            }
            currentPage = null;
        }

        /// <summary>
        /// Serves the connected clients' requests through the host; with no client there is
        /// nothing to serve.
        /// </summary>
        public static void TalkToClients()
        {
        }
    }
}
