using meldanix.views.htmltemplate;

namespace meldanix.models.scriptlet.views
{
    /// <summary>
    /// Renders scriptlets through the HTML templates in scriptlets\templates\ (one file per template
    /// name). A template reads the page name, title, body, arguments and script it is given.
    /// </summary>
    public static class HtmlGenerator
    {
        public static string GenerateHtml(string pageName, string templateName, ViewableScriptlet scriptlet, DisplayStyle style)
        {
            return Render(pageName, templateName, scriptlet.Scriptlet.Value("title"), scriptlet.Scriptlet.BodyHtml(style), "", "");
        }

        internal static string Render(string pageName, string templateName, string title, string body, string arguments, string script)
        {
            Context context = new Context();
            context["page"] = pageName;
            context["title"] = title;
            context["body"] = body;
            context["arguments"] = arguments;
            context["script"] = script;
            return new Template("scriptlets\\templates\\" + templateName + ".html").Render(context);
        }
    }
}
