using System;
using System.IO;

namespace meldanix.models.script.conditionalscripts
{
    /// <summary>
    /// One script of a script group, loaded from a file or from XML written inline, with the
    /// choices that say how it is offered and run.
    /// </summary>
    public class ScriptContainer : IScriptSpecificationElement
    {
        private asapi.Script script = new asapi.Script();

        public ScriptContainer()
        {
            LockToDevice = true;
        }

        public String Key { get; set; }
        public String Name { get; set; }
        public bool Checked { get; set; }
        public bool UseFirstDeviceForName { get; set; }
        public bool LockToDevice { get; set; }
        public bool TimeBased { get; set; }
        public bool Global { get; set; }
        public bool Windowed { get; set; }

        public asapi.Script Script
        {
            get { return script; }
        }

        /// <summary>
        /// Loads the script from the file; throws when it cannot be loaded.
        /// </summary>
        public String ScriptFile
        {
            set
            {
                asapi.Script loaded = new asapi.Script();
                if (!loaded.loadFromFile(value))
                {
                    throw new IOException("Cannot load script " + value);
                }
                script = loaded;
            }
        }

        /// <summary>
        /// Loads the script from its XML; throws when it cannot be loaded.
        /// </summary>
        public String ScriptXml
        {
            set
            {
                string file = Path.GetTempFileName();
                try
                {
                    File.WriteAllText(file, value);
                    ScriptFile = file;
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }
    }
}
