/*
 * Builds the rows of a per-day history view from one category log. Given a table panel, a day and
 * the log, it creates one Expander per record through Expander.AddToTable and returns them in the
 * order the log yields them. AddHistoryEntries picks a builder by the log's runtime type. Each
 * builder sets the row's text, whether it starts expanded, and its color, then attaches a
 * JaldalixLiteHistoryEntry that carries the record. When no builder produces a row, a single gray
 * "no changes" row is added, so the returned list always holds at least one Expander.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using meldanix.models.eventdatastore;
using meldanix.models.properties;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.actionitemview;
using models = meldanix.models;

#endregion

namespace meldanix.views.pages.advancedtools {
#region

    public class CategoryHistoryLogHelper {
        #region Public Methods

        /// <summary>
        /// The type checks run in order and the first match wins. A null log, or a log of none of
        /// the five handled types, matches nothing and falls through to the no-changes row.
        /// </summary>
        public static List<Expander> AddHistoryEntries(TableLayoutPanel panel, DateTime day,
                                                       CategoryHistoryLog log) {
            var entries = new List<Expander>();

            if (log is HardwareTestsHistoryLog) {
                entries.AddRange(GetHardwareTestEntries(panel, day, log as HardwareTestsHistoryLog));
            } else if (log is SystemChangesHistoryLog) {
                entries.AddRange(GetSystemChangesEntries(panel, day, log as SystemChangesHistoryLog));
            } else if (log is CriticalEventsHistoryLog) {
                entries.AddRange(GetCriticalEventEntries(panel, day, log as CriticalEventsHistoryLog));
            } else if (log is PerformanceHistoryLog) {
                entries.AddRange(GetPerformanceEntries(panel, day, log as PerformanceHistoryLog));
            } else if (log is RestorePointsHistoryLog) {
                entries.AddRange(GetRestorePointEntries(panel, day, log as RestorePointsHistoryLog));
            }

            // This also covers a log of a handled type whose GetLogs returned nothing for the day.
            if (entries.Count == 0) {
                Expander it = Expander.AddToTable(panel, "noChanges");
                it.Text = MeldanixLocalization.GetString("profilerlog.noChanges");
                it.IsExpanded = false;
                // The row has no content attached, so it is made non-expandable rather than
                // collapsed.
                it.IsExpandable = false;
                it.ExpanderColor = Expander.ExpanderColors.Gray;
                entries.Add(it);
            }

            return entries;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Makes one row per script log of the day. The row text joins the localized script name,
        /// the localized result and the converted timestamp with "   -   ", for example "Name   -
        /// Passed   -   &lt;time&gt;".
        /// </summary>
        private static List<Expander> GetHardwareTestEntries(TableLayoutPanel panel, DateTime day,
                                                             HardwareTestsHistoryLog log) {
            List<Expander> hardwareTestEntries = new List<Expander>();

            foreach (asapi.ScriptLog scriptLog in log.GetLogs(day)) {
                var entry = Expander.AddToTable(panel, "hardwareTest");

                string text = HardwareTestsHistoryLog.GetLocalizedScriptName(scriptLog);
                text += "   -   " + scriptLog.result().localizedName();
                text += "   -   " + models.datetime.DateTimeUtility.ToSystemDateTime(scriptLog.timeStamp());

                entry.Text = text;

                // Only PASS and COMPLETED start collapsed. Every other result, for example FAIL or
                // USERABORTED, opens on display so it is seen without a click.
                if (scriptLog.result().operatorEquals(asapi.TestResult.PASS()) ||
                    scriptLog.result().operatorEquals(asapi.TestResult.COMPLETED())) {
                    entry.IsExpanded = false;
                }
                else {
                    entry.IsExpanded = true;
                }

                // The color is chosen separately from the expanded state, so a COMPLETED test
                // starts collapsed yet is shown yellow.
                entry.ExpanderColor = GetExpanderColor(scriptLog.result());
                entry.Content.Add(new JaldalixLiteHistoryEntry(HistoryCategory.HardwareTests, scriptLog));
                hardwareTestEntries.Add(entry);
            }

            return hardwareTestEntries;
        }

        /// <summary>
        /// Maps a test result to a row color. INDETERMINATE, USERABORTED and TESTNOTSTARTED give
        /// gray, PASS gives green and FAIL gives red. Any other result, COMPLETED included, reaches
        /// the final return and gives yellow.
        /// </summary>
        private static Expander.ExpanderColors GetExpanderColor(asapi.TestResult testResult) {
            if (testResult.operatorEquals(asapi.TestResult.INDETERMINATE())
                || testResult.operatorEquals(asapi.TestResult.USERABORTED())
                || testResult.operatorEquals(asapi.TestResult.TESTNOTSTARTED())) {
                return Expander.ExpanderColors.Gray;
            }
            if (testResult.operatorEquals(asapi.TestResult.PASS())) {
                return Expander.ExpanderColors.Green;
            }
            if (testResult.operatorEquals(asapi.TestResult.FAIL())) {
                return Expander.ExpanderColors.Red;
            }
            return Expander.ExpanderColors.Yellow;
        }

        /// <summary>
        /// Makes one row per key/value pair returned for the day. The key gives the kind of change
        /// and the value its data; both go into the attached entry.
        /// </summary>
        private static List<Expander> GetSystemChangesEntries(TableLayoutPanel panel, DateTime day,
                                                              SystemChangesHistoryLog log) {
            var systemChangesEntries = new List<Expander>();

            foreach (var change in log.GetLogs(day)) {
                var entry = Expander.AddToTable(panel, "systemChanges");
                JaldalixLiteHistoryEntry content = new JaldalixLiteHistoryEntry(HistoryCategory.SystemChanges, change.Value,
                                                          change.Key);
                // Only a key whose integer value is 0 gets the software label. Any other value,
                // not just the hardware one, gets the hardware label.
                string text = (int)change.Key == 0
                                  ? MeldanixLocalization.GetString("profilerlog.softwareChanges")
                                  : MeldanixLocalization.GetString("profilerlog.hardwareChanges");

                // The entry built from the pair decides the look. With content, the row is blue
                // and open. Without content, it is gray and collapsed, and " - " plus the
                // no-changes text is appended to its label.
                if (content.HasContent) {
                    entry.Text = text;
                    entry.IsExpanded = true;
                    entry.ExpanderColor = Expander.ExpanderColors.Blue;
                }
                else {
                    entry.IsExpanded = false;
                    entry.Text = text + " - " + MeldanixLocalization.GetString("profilerlog.noChanges");
                    entry.ExpanderColor = Expander.ExpanderColors.Gray;
                }

                // The entry is attached in both branches, even when it reports no content.
                entry.Content.Add(content);
                systemChangesEntries.Add(entry);
            }

            return systemChangesEntries;
        }

        /// <summary>
        /// Makes one row per critical event of the day. Every such row is titled from the event's
        /// type, starts expanded and is red; there is no collapsed or gray case.
        /// </summary>
        private static List<Expander> GetCriticalEventEntries(TableLayoutPanel panel, DateTime day,
                                                              CriticalEventsHistoryLog log) {
            var criticalEventEntries = new List<Expander>();

            foreach (var criticalEvent in log.GetLogs(day)) {
                var entry = Expander.AddToTable(panel, "criticalEvent");
                entry.Text = CriticalEventsHistoryLog.GetAlertTitle(criticalEvent.Type);
                entry.IsExpanded = true;
                entry.ExpanderColor = Expander.ExpanderColors.Red;
                entry.Content.Add(new JaldalixLiteHistoryEntry(HistoryCategory.CriticalEvents, criticalEvent));
                criticalEventEntries.Add(entry);
            }

            return criticalEventEntries;
        }

        /// <summary>
        /// Works like the system-changes builder, but is keyed by performance category.
        /// </summary>
        private static List<Expander> GetPerformanceEntries(TableLayoutPanel panel, DateTime day,
                                                            PerformanceHistoryLog log) {
            var performanceEntries = new List<Expander>();

            foreach (
                var change in log.GetLogs(day)) {
                var entry = Expander.AddToTable(panel, "performance");
                JaldalixLiteHistoryEntry content = new JaldalixLiteHistoryEntry(HistoryCategory.Performance, change.Value,
                                                          change.Key);
                // Only Services gets the services label. Every other category key is labelled as
                // startup programs.
                string text = change.Key == PerformanceHistoryLog.PerformanceCategory.Services
                                  ? MeldanixLocalization.GetString("profilerlog.services")
                                  : MeldanixLocalization.GetString("profilerlog.startupPrograms");

                // Rows with content are blue and open. Empty ones are gray and collapsed, with the
                // no-changes text appended to the label.
                if (content.HasContent) {
                    entry.Text = text;
                    entry.IsExpanded = true;
                    entry.ExpanderColor = Expander.ExpanderColors.Blue;
                }
                else {
                    entry.IsExpanded = false;
                    entry.Text = text + " - " + MeldanixLocalization.GetString("profilerlog.noChanges");
                    entry.ExpanderColor = Expander.ExpanderColors.Gray;
                }

                entry.Content.Add(content);
                performanceEntries.Add(entry);
            }

            return performanceEntries;
        }

        /// <summary>
        /// Makes one row per restore point of the day. Each row gets the same fixed localized
        /// label, starts expanded and is blue; the details of each point live only in the attached
        /// entry.
        /// </summary>
        private static List<Expander> GetRestorePointEntries(TableLayoutPanel panel, DateTime day,
                                                             RestorePointsHistoryLog log) {
            var restorePointEntries = new List<Expander>();

            foreach (var restorePoint in log.GetLogs(day)) {
                var entry = Expander.AddToTable(panel, "restorePoint");
                entry.Text = MeldanixLocalization.GetString("profilerlog.restorePoint");
                entry.IsExpanded = true;
                entry.ExpanderColor = Expander.ExpanderColors.Blue;
                entry.Content.Add(new JaldalixLiteHistoryEntry(HistoryCategory.RestorePoints, restorePoint));
                restorePointEntries.Add(entry);
            }

            return restorePointEntries;
        }

        #endregion
    }

#endregion
}
