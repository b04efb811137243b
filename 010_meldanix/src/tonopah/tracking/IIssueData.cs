/*
 * Issue record that exposes a key, a timestamp and its parameters as string key/value pairs.
 */
using System;
using System.Collections.Generic;

namespace meldanix.tonopah.tracking {
    public interface IIssueData {

        string Key {
            get;
        }

        DateTime TimeStamp {
            get;
        }



        IEnumerable<KeyValuePair<String, String>> GetParameters();
    }
}
