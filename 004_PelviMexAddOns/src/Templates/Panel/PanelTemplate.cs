namespace PelviMex.AddOns.Templates.Panel
{
    /// <summary>
    /// Names the panel template (WPFPanelElement renders it); panel add-ons set it as their
    /// template data's TemplateType.
    /// </summary>
    public class PanelTemplate
    {
    }

    /// <summary>
    /// Names the critical panel template (WPFCriticalPanelElement renders it).
    /// </summary>
    public class CriticalPanelTemplate
    {
    }
}
