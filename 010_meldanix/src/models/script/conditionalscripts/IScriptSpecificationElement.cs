namespace meldanix.models.script.conditionalscripts
{
    /// <summary>
    /// An entry of a conditional script specification: a script group, a script container or a
    /// device property requirement.
    /// </summary>
    public interface IScriptSpecificationElement
    {
    }
}
