/*
 * Declares an exception type with only a parameterless, empty constructor, so it carries no custom
 * message.
 */
using System;
using System.Windows.Forms;



using meldanix.helpers.externalinterfaces;

using meldanix.models.scriptlet.external;


namespace meldanix.models.scriptlet
{
    public class PropertyNotYetAvailableException : Exception {

        public PropertyNotYetAvailableException() {
        
        }
    }
    
}
