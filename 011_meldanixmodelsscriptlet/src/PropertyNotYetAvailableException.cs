using System;
using System.Windows.Forms;

using LiveConfig;

using libTonopahClientCSharp.LicensingProperties;

using meldanix.helpers.communication;
using meldanix.helpers.externalinterfaces;
using meldanix.helpers.diagnostic;
using meldanix.helpers.logging;

using meldanix.models.scriptlet.external;
using meldanix.models.communication;
using meldanix.models.manifest;

using meldanix.config;
using meldanix.queues;

namespace meldanix.models.scriptlet
{
    /// <summary>
    /// Carries no message or inner exception, so callers can tell only by its type that the value
    /// is not ready yet.
    /// </summary>
    public class PropertyNotYetAvailableException : Exception {

        public PropertyNotYetAvailableException() {
        
        }
    }
    
}
