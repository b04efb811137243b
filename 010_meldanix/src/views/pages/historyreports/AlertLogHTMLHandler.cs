/*
 * Collects alert entries into a template list and renders them, either alone or as one section of
 * the combined report. Alerts arrive through HandlerAlert, and Finished then stores the title and
 * count. HTML and GetContextDictionary read those stored values, so they belong after Finished.
 */
using System;

using meldanix.helpers.Utilities;
using meldanix.models.eventdatastore;
using meldanix.models.properties;
using meldanix.views.htmltemplate;

using asapi;
using meldanix.interfaces;
using meldanix.controllers;

namespace meldanix.views.pages.historyreports
{
    public class AlertLogHTMLHandler : IAlertLogHandler
    {
        private ContextList alertsList = new ContextList();
        private String title;
        private Context contentContext = new Context();

        public AlertLogHTMLHandler(String title)
        {
            this.title = title;
        }

        public void HandlerAlert(String key, string deviceName, String message, String dateTime, AlertType type)
        {
            ContextDictionary alertDict = new ContextDictionary();
            alertDict["key"] = key;
            alertDict["deviceName"] = deviceName;
            alertDict["dateTime"] = dateTime;
            alertDict["message"] = message;
            alertsList.Add(alertDict);
        }

        public void Finished()
        {
            contentContext["title"] = title;
            contentContext["alertsCount"] = String.Format("{0}", alertsList.Count);
            contentContext["alerts"] = alertsList;
        }

        public String HTML()
        {
            return HTML(new Context());
        }

        /// <summary>
        /// Additional keys are copied into the handler's own context and stay there. They overwrite
        /// same-named keys such as title, including for later calls.
        /// </summary>
        public String HTML(Context additionalContext)
        {
            Template template = new Template("Resources\\templates\\alerthistoryreport.html");

            foreach (String key in additionalContext.Keys)
            {
                this.contentContext[key] = additionalContext[key];
            }

            return template.Render(this.contentContext);
        }

        /// <summary>
        /// The returned dictionary shares the alert list itself, so alerts added later also appear
        /// in it.
        /// </summary>
        public ContextDictionary GetContextDictionary(bool expanded)
        {
            return new ContextDictionary()
            {
                {"title", contentContext["title"]},
                {"alertsCount", contentContext["alertsCount"]},
                {"alerts", alertsList},
                {"expanded", new ContextBoolean(expanded)}
            };
        }
    }
}
