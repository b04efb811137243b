/*
 * Pairs a schema string with a list of Application_Data update records.
 */
using System.Collections.Generic;

namespace meldanix.helpers.Utilities
{
    public class Application_Update
    {

        public string schema;
        public List<Application_Data> Applications = new List<Application_Data>();
	
    }
}
