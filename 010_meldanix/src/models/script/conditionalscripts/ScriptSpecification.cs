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

        /// <summary>
        /// True when one of its scripts, in any group, holds a test run for the enumerated devices.
        /// </summary>
        public bool HasEnumeratedTests
        {
            get { return HasTests(children); }
        }

        private static bool HasTests(List<IScriptSpecificationElement> elements)
        {
            foreach (IScriptSpecificationElement element in elements)
            {
                ScriptContainer container = element as ScriptContainer;
                if (container != null && container.Script.testRunSpecCount() > 0)
                {
                    return true;
                }
                ScriptGroup group = element as ScriptGroup;
                if (group != null && HasTests(group.Children))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
