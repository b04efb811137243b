namespace meldanix.controllers
{
    /// <summary>
    /// The registry of actions the Core hands to add-ons (ICore.ActionRegistry).
    /// </summary>
    public class ActionRegistry
    {
    }
}
