/*
 * Fix record whose id, status, issue keys and timestamp are read-only; only Key can be set.
 */
using System;

namespace meldanix.tonopah.tracking {
    public interface IFixData {

        string Id { get; }
        string Status { get; }
        string IssueKeys { get; }
        string Key { get; set; }
        DateTime TimeStamp { get; }
    }
}
