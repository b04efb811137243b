/*
 * Holds one application's update details: current and target version, OS, full-update URL and its
 * binary patches.
 */
using System.Collections.Generic;

namespace meldanix.helpers.Utilities
{
    public class Application_Data
    {

        public string cur_version = "";
        public string update_to = "";
        public string OS = "";
        public string full_update_url = "";
        public List<Binary_Patch> Patches = new List<Binary_Patch>();

    }
}
