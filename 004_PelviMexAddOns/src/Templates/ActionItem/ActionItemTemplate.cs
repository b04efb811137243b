namespace PelviMex.AddOns.Templates.ActionItem
{
    /// <summary>
    /// Names the action item template: add-ons set it as their template data's TemplateType, and
    /// the view that renders an action item compares against it.
    /// </summary>
    public class ActionItemTemplate
    {
    }
}
