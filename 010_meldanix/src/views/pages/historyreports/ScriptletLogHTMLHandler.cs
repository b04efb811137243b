/*
 * Builds an HTML history report from scriptlet log entries. Each HandleScriptletLog call adds a
 * dictionary with name, result text, pass flag and timestamp to a list and bumps a counter.
 * Finished then puts a header and that list into the shared content context. GetContextDictionary
 * and HTML read those keys, so they depend on Finished having run first.
 */
namespace meldanix.views.pages.historyreports
{
    using meldanix.models.eventdatastore;
    using meldanix.models.properties;
    using meldanix.views.htmltemplate;

    internal class ScriptletLogHTMLHandler : IScriptletLogHandler
    {
        private int scriptletCount = 0;
        private string title;
        private Context contentContext = new Context();
        private ContextList scriptletList = new ContextList();

        public ScriptletLogHTMLHandler(string title)
        {
            this.title = title;
        }

        public void HandleScriptletLog(string title, string dateTime, asapi.TestResult testResult)
        {
            // This count appears in the header that Finished builds.
            this.scriptletCount++;

            ContextDictionary scriptletDictionary = new ContextDictionary
            {
                { "name", title }
            };
            // An indeterminate result shows a fixed localized string instead of the result's own
            // localized name.
            if (testResult.operatorEquals(asapi.TestResult.INDETERMINATE()))
            {
                scriptletDictionary["result"] = MeldanixLocalization.GetString("Scriptletlog.handler.result");
            }
            else
            {
                scriptletDictionary["result"] = testResult.localizedName();
            }
            // The flag is true only for PASS; warnings and failures are both false.
            scriptletDictionary["is_result_pass"] = new ContextBoolean(testResult.operatorEquals(asapi.TestResult.PASS()));
            scriptletDictionary["datetime"] = dateTime;

            this.scriptletList.Add(scriptletDictionary);
        }

        public void Finished()
        {
            // For example, title "Updates" with three logged entries gives "Updates (3 items)",
            // where the last word comes from localization.
            contentContext.Add("header", string.Format("{0} ({1} {2})",
                this.title, 
                scriptletCount,
                MeldanixLocalization.GetString("Scriptletlog.handler.items")));
            contentContext.Add("scriptletevents", this.scriptletList);
        }

        public ContextDictionary GetContextDictionary(bool expanded)
        {
            return new ContextDictionary
            {
                { "header", this.contentContext["header"] },
                { "scriptletevents", this.contentContext["scriptletevents"] },
                { "expanded", new ContextBoolean(expanded)}
            };
        }

        public string HTML()
        {
            return HTML(new Context());
        }

        public string HTML(Context additionalContext)
        {
            // The relative path resolves against the current directory, which Program sets to the
            // executable's folder.
            Template template = new Template("Resources\\templates\\scriptlethistoryreport.html");

            foreach (string key in additionalContext.Keys)
            {
                // Extra keys overwrite existing ones and stay in the content context for later
                // calls.
                contentContext[key] = additionalContext[key];
            }

            return template.Render(contentContext);
        }
    }
}
