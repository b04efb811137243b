/*
 * Groups the fixes recorded under a single session id.
 */
using System.Collections.Generic;

namespace meldanix.tonopah.tracking {

    interface IFixSessionData {
        string SessionId { get; }
        IEnumerable<IFixData> Fixes { get; }
    }
}
