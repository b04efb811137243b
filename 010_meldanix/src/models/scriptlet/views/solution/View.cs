namespace meldanix.models.scriptlet.views.solution
{
    /// <summary>
    /// Shows a solution scriptlet; the arguments (e.g. of the troubleshooter leading to it) are
    /// handed to its template.
    /// </summary>
    public class View : HtmlView
    {
        public View(string pageName, string templateName)
            : base(DisplayStyle.Solution, pageName, templateName)
        {
        }

        public View(ViewableScriptlet scriptlet, string pageName, string templateName, string arguments)
            : this(pageName, templateName)
        {
            Arguments = arguments;
            DisplayScriptlet(scriptlet);
        }
    }
}
