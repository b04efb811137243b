/*
 * One software diagnostic: its result, id and name, plus its related issues and fixes.
 */
using System.Collections.Generic;

namespace meldanix.tonopah.tracking {

    public interface ISoftwareDiagData {
        string Result{ get; }
        string Id { get; }
        string Name { get; }
        IEnumerable<IIssueData> Issues { get;  }
        IEnumerable<IFixData> Fixes { get; }
    }
}
