/*
 * One diagnostic run: its result, start and end times, session id and the diagnostics it contains.
 */
using System;
using System.Collections.Generic;

namespace meldanix.tonopah.tracking {

    interface ISoftwareDiagRunData {
        string Result { get; }
        DateTime Start { get; }
        DateTime End { get; }
        string SessionId { get;  }
        IEnumerable<ISoftwareDiagData> Diags { get; }
    }
}
