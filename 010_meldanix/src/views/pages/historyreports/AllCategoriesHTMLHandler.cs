/*
 * Builds the combined history report. AllCategoriesHTMLHandler owns one template list per kind of
 * section. Each Add method runs an iterator over raw logs into a per-section handler, takes that
 * handler's context dictionary, tags it with table and expander ids and appends it. HTML then puts
 * all the lists into one context and renders a single template. The handlers below gather rows
 * from profiler diffs, alerts and script logs, build their header or title in Finished and hand it
 * out through a context dictionary, so a section is read only after its iteration.
 */
using System;
using System.Collections.Generic;

using meldanix.helpers.Utilities;
using meldanix.models.eventdatastore;
using meldanix.models.properties;
using meldanix.views.htmltemplate;

using asapi;
using meldanix.interfaces;
using meldanix.controllers;

namespace meldanix.views.pages.historyreports
{
    public class AllCategoriesHTMLHandler
    {
        public enum PageTemplate {ScanReportHistory, PerformanceAndConfigurationHistory};
        private string templateFile;
        private ContextList scriptletEventLogs = new ContextList();
        private ContextList diagEventLogs = new ContextList();
        private ContextList alertEventLogs = new ContextList();
        private ContextList profilerDiffEventLogs = new ContextList();
        private ContextList restoreLogs = new ContextList();
        private ContextList diskHealthEventLogs = new ContextList();
        private ContextList performanceEventLogs = new ContextList();
        
        public AllCategoriesHTMLHandler(PageTemplate pageTemplate)
        {
            templateFile = "Resources\\templates\\allcategoriesreport.html";
        }

        /// <summary>
        /// Script logs become one diagnostics section. Ids are numbered by how many diagnostics
        /// sections already exist: the first call yields diagtable0 and diagexpander0, the second
        /// diagtable1 and diagexpander1. Each section list counts separately, and the prefixes keep
        /// ids of different kinds apart. The expander id is returned so the caller can mark the
        /// selected section.
        /// </summary>
        public String AddScriptResultLogs(List<ScriptLog> scriptLogs, String title, bool expanded)
        {
            ScriptLogHTMLHandler exportHandler = new ScriptLogHTMLHandler(title);
            ScriptLogIterator exportIter = new ScriptLogIterator(scriptLogs, exportHandler);

            exportIter.iterate();

            ContextDictionary diagdict = exportHandler.GetContextDictionary(expanded);
            diagdict["tableid"] = String.Format("diagtable{0}", this.diagEventLogs.Count);
            diagdict["expanderid"] = String.Format("diagexpander{0}", this.diagEventLogs.Count);
            this.diagEventLogs.Add(diagdict);

            return diagdict["expanderid"] as String;
        }

        /// <summary>
        /// Same pattern, numbered from the alert list: alertlogtable0, then alertlogtable1.
        /// </summary>
        public String AddAlertsResultLogs(List<AlertLog> alertLogs, String title, bool expanded)
        {
            AlertLogHTMLHandler exportHandler = new AlertLogHTMLHandler(title);
            AlertLogIterator exportIter = new AlertLogIterator(alertLogs, exportHandler);

            exportIter.Iterate();

            ContextDictionary alertdict = exportHandler.GetContextDictionary(expanded);
            alertdict["tableid"] = String.Format("alertlogtable{0}", this.alertEventLogs.Count);
            alertdict["expanderid"] = String.Format("alertlogexpander{0}", this.alertEventLogs.Count);
            this.alertEventLogs.Add(alertdict);

            return alertdict["expanderid"] as String;
        }

        /// <summary>
        /// Profiler diffs use GetContentContext, which is this handler's name for its dictionary
        /// builder.
        /// </summary>
        public String AddProfilerDiffLogs(List<ProfilerDiffLog> profDiffLogs, String title, bool expanded)
        {
            ProfilerDiffLogHTMLHandler exportHandler = new ProfilerDiffLogHTMLHandler(title);
            ProfilerDiffLogIterator exportIter = new ProfilerDiffLogIterator(profDiffLogs, exportHandler, false);
            
            exportIter.Iterate();

            ContextDictionary profilerDiffdict = exportHandler.GetContentContext(expanded);
            profilerDiffdict["tableid"] = String.Format("profilerdifftable{0}", this.profilerDiffEventLogs.Count);
            profilerDiffdict["expanderid"] = String.Format("profilerdiffexpander{0}", this.profilerDiffEventLogs.Count);
            this.profilerDiffEventLogs.Add(profilerDiffdict);

            return profilerDiffdict["expanderid"] as String;
        }

        /// <summary>
        /// One DiskLogHTMLHandler receives both sources, profiler diffs first and then script logs.
        /// Both its change rows and its test rows are filled before the dictionary is read.
        /// </summary>
        public String AddDiskHealthLogs(List<ScriptLog> scriptLogs, List<ProfilerDiffLog> profDiffLogs, String title, bool expanded)
        {
            DiskLogHTMLHandler exportHandler = new DiskLogHTMLHandler(title);
            ProfilerDiffLogIterator exportIter = new ProfilerDiffLogIterator(profDiffLogs, exportHandler, false);

            exportIter.Iterate();

            ScriptLogIterator scriptexportiter = new ScriptLogIterator(scriptLogs, exportHandler);
            scriptexportiter.iterate();

            ContextDictionary diagdict = exportHandler.GetContextDictionary(expanded);
            diagdict["tableid"] = String.Format("diskhealthtable{0}", this.diskHealthEventLogs.Count);
            diagdict["expanderid"] = String.Format("diskhealthexpander{0}", this.diskHealthEventLogs.Count);
            this.diskHealthEventLogs.Add(diagdict);

            return diagdict["expanderid"] as String;
        }

        /// <summary>
        /// Service and startup rows come from the diffs; alert rows come from the alert iterator,
        /// which runs second on the same handler.
        /// </summary>
        public String AddPerformanceLogs(List<AlertLog> alertLogs, List<ProfilerDiffLog> profDiffLogs, String title, bool expanded)
        {
            PerformanceLogHTMLHandler exportHandler = new PerformanceLogHTMLHandler(title);
            ProfilerDiffLogIterator exportIter = new ProfilerDiffLogIterator(profDiffLogs, exportHandler, true);
            exportIter.Iterate();

            AlertLogIterator alertexportiter = new AlertLogIterator(alertLogs, exportHandler);
            alertexportiter.Iterate();

            ContextDictionary diagdict = exportHandler.GetContextDictionary(expanded);
            diagdict["tableid"] = String.Format("performancetable{0}", this.performanceEventLogs.Count);
            diagdict["expanderid"] = String.Format("performanceexpander{0}", this.performanceEventLogs.Count);
            this.performanceEventLogs.Add(diagdict);

            return diagdict["expanderid"] as String;
        }

        /// <summary>
        /// Restore points arrive as a string dictionary and are iterated into a
        /// RestoreLogHTMLHandler that supplies the section dictionary.
        /// </summary>
        public String AddRestoreLogs(Dictionary<String,String> restorepoints, String title, bool expanded)
        {
            RestoreLogHTMLHandler exportHandler = new RestoreLogHTMLHandler(title);
            RestoreIterator restoreIter = new RestoreIterator(restorepoints, exportHandler);
            restoreIter.Iterate();

            ContextDictionary restoredict = exportHandler.GetContextDictionary(expanded);
            restoredict["tableid"] = String.Format("restoretable{0}", restorepoints.Count);
            restoredict["expanderid"] = String.Format("restoreexpander{0}", restorepoints.Count);
            restoreLogs.Add(restoredict);

            return restoredict["expanderid"] as String;
        }

        public String HTML()
        {
            return HTML(new Context());
        }

        /// <summary>
        /// A fresh context is built on each call. Additional keys are copied first and the seven
        /// section lists are set after them, so a caller key with one of those names is replaced by
        /// the list.
        /// </summary>
        public String HTML(Context additionalContext)
        {
            Template template = new Template(this.templateFile);
            Context contentContext = new Context();

            foreach (String key in additionalContext.Keys)
            {
                contentContext[key] = additionalContext[key];
            }

            contentContext["scriptleteventlogs"] = scriptletEventLogs;
            contentContext["diageventlogs"] = diagEventLogs;
            contentContext["profilerdifflogs"] = profilerDiffEventLogs;
            contentContext["restorelogs"] = restoreLogs;
            contentContext["alertresultlogs"] = alertEventLogs;
            contentContext["diskhealtheventlogs"] = diskHealthEventLogs;
            contentContext["performanceeventlogs"] = performanceEventLogs;
            return template.Render(contentContext);
        }
    }
    
    /// <summary>
    /// Gathers the performance section: alerts, changed services and startup programs.
    /// subcategories maps each device type to the property keys shown as columns. It drives both
    /// HandleChange and HandlePropertyChange.
    /// </summary>
    class PerformanceLogHTMLHandler : IAlertLogHandler, IProfilerDiffLogHandler
    {
        private ContextList alertsList = new ContextList();
        private ContextList serviceList = new ContextList();
        private ContextList startupList = new ContextList();

        private String title;
        /// <summary>
        /// Counts rows added by HandleChange; Finished adds it to the header total.
        /// </summary>
        private int subCount = 0;
        private Context contentContext = new Context();
        private Dictionary<String, List<String>> subcategories = new Dictionary<string, List<string>>();
        public PerformanceLogHTMLHandler(String title)
        {
            this.title = title;
            subcategories.Add("Service", new List<string>());
            subcategories["Service"].AddRange(new String[] { "ServiceType", "ServiceStatus", "ServiceStartupType" });
            subcategories.Add("Operating System", new List<string>());
            subcategories["Operating System"].AddRange(new String[] { "StartupProcessInfo" });
        }

        public ContextDictionary GetContextDictionary(bool expanded)
        {
            return new ContextDictionary()
            {
                {"header", contentContext["header"]},
                {"alerts", alertsList},
                {"services", serviceList},
                {"startup", startupList},
                {"expanded", new ContextBoolean(expanded)},
                {"servicepresent", new ContextBoolean(serviceList.Count>0)},
                {"startuppresent", new ContextBoolean(startupList.Count>0)},
                {"servicetitle", MeldanixLocalization.GetString("Scriptletlog.handler.services")},
                {"startuptitle", MeldanixLocalization.GetString("Scriptletlog.handler.startup")},
                {"namesubtitle", MeldanixLocalization.GetString("Scriptletlog.handler.subtitle.name")},
                {"typesubtitle", MeldanixLocalization.GetString("Scriptletlog.handler.subtitle.type")},
                {"statussubtitle", MeldanixLocalization.GetString("Scriptletlog.handler.subtitle.status")},
                {"startupsubtitle", MeldanixLocalization.GetString("Scriptletlog.handler.subtitle.startup")}
            };
        }

        /// <summary>
        /// Every device type is accepted; HandleChange does the filtering.
        /// </summary>
        public bool ShouldHandleChange(String deviceTypeName)
        {
            return true;
        }

        /// <summary>
        /// Only the device type Service produces a row. Each Service column is filled from
        /// properties when the key is present and is empty otherwise. For example, a change with
        /// only ServiceStatus set leaves ServiceType and ServiceStartupType as empty strings.
        /// </summary>
        public void HandleChange(String changeType, String deviceTypeName, String deviceName, Dictionary<String, PropertyNameValuePair> properties)
        {
            if (deviceTypeName == "Service")
            {
                ContextDictionary subContext = new ContextDictionary();
                subContext["type"] = changeType;
                subContext["deviceTypeName"] = deviceTypeName;
                subContext["deviceName"] = deviceName;
                foreach (String s in subcategories[deviceTypeName])
                {
                    subContext[s] = (properties.ContainsKey(s)) ? properties[s].Value : "";
                }
                serviceList.Add(subContext);
                subCount++;
            }
        }

        #region IProfilerDiffLogHandler Members

        /// <summary>
        /// The property key is checked against both key lists, so one call can add a service row,
        /// startup rows or nothing.
        /// </summary>
        public void HandlePropertyChange(String propertyKey, String propertyName, Value oldProperty, Value newProperty)
        {
            // A service property change gives a row with no type or name. Only the changed column
            // is filled, with a space, the localized old-value label, " : " and the old value.
            if (subcategories["Service"].Contains(propertyKey))
            {
                ContextDictionary subContext = new ContextDictionary();
                subContext["type"] = "";
                subContext["deviceTypeName"] = "";
                subContext["deviceName"] = "";
                foreach (String s in subcategories["Service"])
                {
                    subContext[s] = (s == propertyKey) ? " " + MeldanixLocalization.GetString("Scriptletlog.handler.oldvalue") + " : " + oldProperty.toString() : "";
                }
                serviceList.Add(subContext);
            }
            // Startup programs are compared as string lists. Every old string starts marked
            // removed; a new string that was also old is dropped as unchanged; a new string that
            // was not old is marked added. Old A,B and new B,C give rows "A removed" and "C
            // added"; equal lists give no rows.
            if (subcategories["Operating System"].Contains(propertyKey))
            {
                Dictionary<String, String> oldVal = new Dictionary<String, String>();
                uint count = oldProperty.stringCount();
                for (uint i = 0; i < count; ++i)
                {
                    // A string listed twice in the old list is kept once.
                    oldVal[oldProperty.stringAtIndex(i)] = MeldanixLocalization.GetString("profilerlog.device.removed");
                }

                count = newProperty.stringCount();
                // Without this set, a repeated new string that was also old would be removed by
                // its first copy and then added back as "added" by its second.
                HashSet<String> seenNew = new HashSet<String>();
                for (uint i = 0; i < count; ++i)
                {
                    String value = newProperty.stringAtIndex(i);
                    if (!seenNew.Add(value))
                    {
                        continue;
                    }
                    if (oldVal.ContainsKey(value))
                    {
                        oldVal.Remove(value);
                    }
                    else
                    {
                        // Duplicate new entries are skipped above, so each is added once.
                        oldVal.Add(value, MeldanixLocalization.GetString("profilerlog.device.added"));
                    }
                }
                // One startup row per remaining entry, with the marker as type and the program
                // string as name.
                foreach (KeyValuePair<String, String> kvp in oldVal)
                {
                    ContextDictionary subContext = new ContextDictionary();
                    subContext["type"] = kvp.Value;
                    subContext["deviceName"] = kvp.Key;
                    startupList.Add(subContext);
                }
            }
        }

        #endregion

        #region IProfilerDiffLogHandler Members


        public void Finished()
        {
            // The total counts alerts, HandleChange service rows and startup rows. With 2 alerts,
            // 1 service change and 3 startup rows, the header is a leading space, the title, then
            // 6 and the localized word for items in brackets.
            contentContext["header"] = String.Format(" {0} ({1} {2})", title, alertsList.Count+subCount+startupList.Count,MeldanixLocalization.GetString("Scriptletlog.handler.items"));
        }

        #endregion

        #region IAlertLogHandler Members

        public void HandlerAlert(String key, string deviceName, String message, String dateTime, AlertType type)
        {
            ContextDictionary alertDict = new ContextDictionary();
            alertDict["key"] = key;
            alertDict["deviceName"] = deviceName;
            alertDict["dateTime"] = dateTime;
            alertDict["message"] = message;

            alertsList.Add(alertDict);
        }

        #endregion
    }

    /// <summary>
    /// Gathers the disk-health section from two sources: each script log becomes a test row, and
    /// profiler changes become change rows. changeDevice carries the device type from a
    /// changed-device entry to the property changes that follow it.
    /// </summary>
    class DiskLogHTMLHandler : IScriptLogHandler, IProfilerDiffLogHandler
    {
        private ContextList diagEvents = new ContextList();
        private ContextList changesList = new ContextList();
        private String title;
        private Context contentContext = new Context();
        private String changeDevice = "";

        public DiskLogHTMLHandler(String title)
        {
             this.title = title;
        }

        #region IScriptLogHandler Members

        /// <summary>
        /// Each row's name is the fixed text "Hard Drive Smart Test". The pass flag is true only
        /// when testResult equals TestResult.PASS().
        /// </summary>
        public void HandleScriptLog(String name, String dateTime, TestResult testResult)
        {
            ContextDictionary testDict = new ContextDictionary();

            testDict["testname"] = "Hard Drive Smart Test";
            testDict["is_result_pass"] = new ContextBoolean(testResult.operatorEquals(TestResult.PASS()));
            testDict["result"] = testResult.localizedName();
            testDict["datetime"] = dateTime;

            diagEvents.Add(testDict);
        }

        /// <summary>
        /// Test runs and their events add nothing; only the top-level script result is shown.
        /// </summary>
        public void HandleTestRunLog(String testName, String deviceName, String dateTime, TestResult testResult)
        {
        }

        public void HandleTestRunEventLog(String type, String message, String dateTime, String eventCode, String customerErrorCode)
        {
        }

        public void EndTestRunEventLog()
        {
        }

        public void EndTestRunLog()
        {
        }

        public void EndScriptLog()
        {
        }
        #endregion
        #region IHTMLHandler Members

        /// <summary>
        /// Header example: 2 tests and 3 changes give the title, then 2, the localized word for
        /// tests, 3 and the word for items in brackets.
        /// </summary>
        public void Finished()
        {
            contentContext["header"] = String.Format(" {0} ({1} {2}, {3} {4})", title, diagEvents.Count, 
                MeldanixLocalization.GetString("Scriptlog.handler.tests"),changesList.Count, 
                MeldanixLocalization.GetString("Scriptletlog.handler.items"));
            contentContext["diagevents"] = diagEvents;
            contentContext["changes"] = changesList;
        }

        #endregion

        /// <summary>
        /// istests and ischanges let the template leave out an empty part.
        /// </summary>
        public ContextDictionary GetContextDictionary(bool expanded)
        {
            return new ContextDictionary()
            {
                {"header", contentContext["header"]},
                {"diagevents", contentContext["diagevents"]},
                {"changes", contentContext["changes"]},
                {"expanded", new ContextBoolean(expanded)},
                {"istests", new ContextBoolean(diagEvents.Count>0)},
                {"ischanges", new ContextBoolean(changesList.Count > 0)},
                {"items", MeldanixLocalization.GetString("Scriptletlog.handler.items")},
                {"tests", MeldanixLocalization.GetString("Scriptletlog.handler.tests")}
            };
        }



        public bool ShouldHandleChange(String deviceTypeName)
        {
            return true;
        }

        /// <summary>
        /// A changed device adds no row of its own; its type is remembered for the property rows
        /// that follow. Any other change type clears it and adds a row. Property changes must
        /// therefore come after their device's HandleChange, or they get an empty or stale type.
        /// </summary>
        public void HandleChange(String changeType, String deviceTypeName, String deviceName, Dictionary<String, PropertyNameValuePair> details)
        {
            changeDevice = "";
            if (changeType == MeldanixLocalization.GetString("profilerlog.device.changed"))
            {
                changeDevice = deviceTypeName;
                return;
            }

            ContextDictionary detailsDictionary = new ContextDictionary();
            detailsDictionary["type"] = changeType;
            detailsDictionary["deviceTypeName"] = deviceTypeName;
            detailsDictionary["deviceName"] = deviceName;
            changesList.Add(detailsDictionary);
        }

        /// <summary>
        /// Property rows reuse the change columns: type holds the remembered device type,
        /// deviceTypeName the property name, and deviceName the localized old-to-new text.
        /// </summary>
        public void HandlePropertyChange(String propertyKey, String propertyName, Value oldProperty, Value newProperty)
        {
            ContextDictionary detailsDictionary = new ContextDictionary();
            detailsDictionary["type"] = changeDevice;
            detailsDictionary["deviceTypeName"] = propertyName;
            detailsDictionary["deviceName"] = MeldanixLocalization.GetString("Scriptletlog.handler.propertychanged",
                new Params("oldproperty", oldProperty.toString(), "newproperty", newProperty.toString()));
            changesList.Add(detailsDictionary);
        }
    }

    /// <summary>
    /// Lists device-level profiler changes only. Property changes are not recorded, and each row
    /// gets an empty detail.
    /// </summary>
    public class ProfilerDiffLogHTMLHandler : IProfilerDiffLogHandler
    {
        private string title; 
        private Context contentContext = new Context();
        private ContextList changesList = new ContextList();
        

        public ProfilerDiffLogHTMLHandler(string title)
        {
            this.title = title;
        }

        public bool ShouldHandleChange(String deviceTypeName)
        {
            return true;
        }

        public void HandleChange(String changeType, String deviceTypeName, String deviceName, Dictionary<String, PropertyNameValuePair> properties)
        {
            ContextDictionary changeContext = new ContextDictionary();
            changeContext["type"] = changeType;
            changeContext["deviceTypeName"] = deviceTypeName;
            changeContext["deviceName"] = deviceName;
            changeContext["detail"] = "";
            changesList.Add(changeContext);
        }

        public void HandlePropertyChange(String propertyKey, String propertyName, Value oldProperty, Value newProperty)
        {
        }

        #region IHTMLHandler Members

        public void Finished()
        {
            contentContext["title"] = title;
            contentContext["changesCount"] = String.Format("{0}", changesList.Count);
            contentContext["changes"] = changesList;
        }

        #endregion

        public String HTML()
        {
            return HTML(new Context());
        }

        /// <summary>
        /// As in AlertLogHTMLHandler, additional keys are written into the persistent context and
        /// remain there for later calls.
        /// </summary>
        public String HTML(Context additionalContext)
        {
            Template template = new Template("Resources\\templates\\profilerdiffhistoryreport.html");

            foreach (String key in additionalContext.Keys)
            {
                this.contentContext[key] = additionalContext[key];
            }
            return template.Render(this.contentContext);
        }

        /// <summary>
        /// Reads the title and changesCount that Finished stores. The change list is shared, not
        /// copied.
        /// </summary>
        public ContextDictionary GetContentContext(bool expanded)
        {
            return new ContextDictionary()
            {
                {"title", contentContext["title"]},
                {"changesCount", contentContext["changesCount"]},
                {"changes", changesList},
                {"expanded", new ContextBoolean(expanded)}
            };
        }
    }
}
