using System;
using System.Collections.Generic;

namespace meldanix.models.script.conditionalscripts
{
    /// <summary>
    /// The scripts offered for one device capability (or one key) in conditionalTests.xml.
    /// </summary>
    public class ScriptSpecification
    {
        private readonly List<IScriptSpecificationElement> children = new List<IScriptSpecificationElement>();

        public asapi.DeviceCapability DeviceCapability { get; set; }
        public String Key { get; set; }
        public String Name { get; set; }
        public bool ShowCheckAll { get; set; }
        public String IconName { get; set; }

        public List<IScriptSpecificationElement> Children
        {
            get { return children; }
        }
    }
}
