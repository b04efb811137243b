/*
 * Keeps the external tool entries read from one XML file and finds them by key and OS string. The
 * file is read on the first Search, and one lock guards the list for both loading and searching.
 */
using System;
using System.Collections.Generic;
using appupdatercommon.utilities;
using meldanix.interfaces;

namespace meldanix.models.externaltools
{
    internal class DataStoreExternalTools
    {
        private readonly String fileName;
        private bool loaded;
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(DataStoreExternalTools));
        private readonly List<ExternalTool> tools = new List<ExternalTool>();

        public DataStoreExternalTools(string fileName)
        {
            this.fileName = fileName;
        }

        /// <summary>
        /// Sets loaded only after the list is filled. A missing or unreadable file leaves an empty
        /// list in place, so every later Search returns null.
        /// </summary>
        private void Load()
        {
            if(loaded)
                return;

            lock (tools)
            {
                tools.Clear();
                tools.AddRange(ExternalTool.LoadTools(this.fileName));
                loaded = true;
            }
        }

        public ExternalTool Search(string key, string os)
        {
            Load();

            lock (tools)
            {
                // The first match in file order wins. An entry for "default" listed before an
                // exact OS entry with the same key is returned instead of it.
                foreach (ExternalTool tool in tools)
                {
                    if (tool.Matches(key, os) || tool.Matches(key, "default")) return tool;
                }
                string error = CrossProcessError.GetErrorString(CrossProcessError.ErrorType.ComponentMissing, key);
                Console.WriteLine(error);
                LOG.Debug(error);
                return null;
            }
        }
    }
}
