using System;
using System.Collections.Generic;

namespace meldanix.models.script.conditionalscripts
{
    /// <summary>
    /// Scripts shown together (as radio buttons, check boxes or a group box), offered only for
    /// devices whose properties meet the group's requirements.
    /// </summary>
    public class ScriptGroup : IScriptSpecificationElement
    {
        public enum ScriptGroupType { NONE, RADIOBUTTON, CHECKBOX, SmartGroupBox };

        private readonly List<IScriptSpecificationElement> children = new List<IScriptSpecificationElement>();
        private readonly List<DevicePropertyRequirement> requirements = new List<DevicePropertyRequirement>();

        public String Name { get; set; }
        public ScriptGroupType Type { get; set; }

        public List<IScriptSpecificationElement> Children
        {
            get { return children; }
        }

        public void AddPropertyRequirement(DevicePropertyRequirement requirement)
        {
            requirements.Add(requirement);
        }

        /// <summary>
        /// True when the device meets every property requirement of the group.
        /// </summary>
        public bool DeviceMeetsRequirements(asapi.Device device)
        {
            foreach (DevicePropertyRequirement requirement in requirements)
            {
                if (!requirement.IsMetBy(device))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
