/*
 * Keeps a set of image names and, each time a new name is added, rewrites the whole file at
 * C:\imagenames.xml with one name per line.
 */
namespace meldanix.helpers.Utilities
{
    using System.Collections.Generic;
    using Ionic.Zip;
    using Microsoft.Win32;
    using PelviMex;
    using PelviMex.AddOn;
    using PelviMex.Loader;
    using PelviMex.Utilities;
    using PelviMex.Utilities.IO;
    using meldanix.controllers;
    using meldanix.models.properties;

    public class StringToFileMapper
    {
        private Dictionary<string, string> imageDict = new Dictionary<string, string>();
        public void Add(string imageName)
        {
            // A repeated name is ignored and does not rewrite the file.
            if (!imageDict.ContainsKey(imageName))
            {
                imageDict.Add(imageName, imageName);
                WriteFile();
            }
        }

        private void WriteFile()
        {
            string fileLocation = "C:\\imagenames.xml";
            string filecontents = "";
            // Each name is followed by a newline, so the names a and b give "a\nb\n".
            foreach (string imageName in imageDict.Values)
            {
                filecontents += (imageName + "\n");


            }
            StreamWriterUtility.Write(filecontents, false, fileLocation);
        }

    }
    
}
