using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using asapi;
using meldanix.models.eventdatastore;
using meldanix.models.properties;
using meldanix.views.custom.utilities;

namespace meldanix.views.custom.controls.carecenter
{
    /// <summary>
    /// Body of one history row of the lttlite performance and configuration history: the tests of
    /// a script log, the changes of one change category, a critical event or a restore point, one
    /// line each.
    /// </summary>
    public class JaldalixLiteHistoryEntry : DoubleBufferedTableLayoutPanel
    {
        /// <summary>
        /// False when the entry holds no line, e.g. a change category with no change that day.
        /// </summary>
        public bool HasContent
        {
            get { return RowCount > 0; }
        }

        private JaldalixLiteHistoryEntry(HistoryCategory category)
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ColumnCount = 2;
            ColumnStyles.Add(new ColumnStyle());
            ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            Dock = DockStyle.Top;
            Margin = new Padding(20, 0, 0, 5);
            RowCount = 0;
        }

        public JaldalixLiteHistoryEntry(HistoryCategory category, ScriptLog scriptLog)
            : this(category)
        {
            for (uint i = 0; i < scriptLog.testRunLogCount(); ++i)
            {
                TestRunLog testRunLog = scriptLog.testRunLogAtIndex(i);
                AddLine(testRunLog.deviceName() + " - " + testRunLog.testName(), testRunLog.result().localizedName(),
                        GetTestResultColor(testRunLog.result()));
            }
        }

        /// <summary>
        /// One line per added, removed or changed item, grouped by change type. Used for the system
        /// changes and performance categories; the key only tells the caller which header to use.
        /// </summary>
        public JaldalixLiteHistoryEntry(HistoryCategory category, Dictionary<ChangeType, List<Change>> changes, object key)
            : this(category)
        {
            foreach (KeyValuePair<ChangeType, List<Change>> changesOfType in changes)
            {
                foreach (Change change in changesOfType.Value)
                {
                    AddLine(GetChangeTypeText(changesOfType.Key), string.IsNullOrEmpty(change.DeviceType)
                                ? change.DeviceName : change.DeviceType + ": " + change.DeviceName, ForeColor);
                }
            }
        }

        public JaldalixLiteHistoryEntry(HistoryCategory category, CriticalEventsHistoryLog.CriticalEvent criticalEvent)
            : this(category)
        {
            AddLine(criticalEvent.TimeStamp.ToString(), criticalEvent.Message, ForeColor);
        }

        public JaldalixLiteHistoryEntry(HistoryCategory category, RestorePointsHistoryLog.SystemRestorePoint restorePoint)
            : this(category)
        {
            AddLine(restorePoint.Time.ToString(), restorePoint.Description, ForeColor);
        }

        private void AddLine(string title, string value, Color valueColor)
        {
            SmartLabel titleLabel = new SmartLabel();
            titleLabel.AutoSize = true;
            titleLabel.SmartFont = new SmartFont(SmartFontSize.Small_1);
            titleLabel.Text = title;
            SmartLabel valueLabel = new SmartLabel();
            valueLabel.AutoSize = true;
            valueLabel.ForeColor = valueColor;
            valueLabel.SmartFont = new SmartFont(SmartFontSize.Small_1, SmartFontStyle.Bold);
            valueLabel.Text = value;
            Controls.Add(titleLabel, 0, RowCount);
            Controls.Add(valueLabel, 1, RowCount++);
            RowStyles.Add(new RowStyle());
        }

        private static string GetChangeTypeText(ChangeType changeType)
        {
            switch (changeType)
            {
                case ChangeType.Added:
                    return MeldanixLocalization.GetString("profilerlog.device.added");
                case ChangeType.Removed:
                    return MeldanixLocalization.GetString("profilerlog.device.removed");
                default:
                    return MeldanixLocalization.GetString("profilerlog.device.changed");
            }
        }

        /// <summary>
        /// Title shown for a critical event of the given alert type.
        /// </summary>
        public static string GetAlertTitle(AlertType alertType)
        {
            return CriticalEventsHistoryLog.GetAlertTitle(alertType);
        }

        /// <summary>
        /// Green for a pass, red for a failure and gray for a test that gave no verdict, as the
        /// history rows colour their expanders; any other result is orange.
        /// </summary>
        public static Color GetTestResultColor(TestResult testResult)
        {
            if (testResult.operatorEquals(TestResult.PASS()))
            {
                return Color.Green;
            }
            if (testResult.operatorEquals(TestResult.FAIL()))
            {
                return Color.Red;
            }
            if (testResult.operatorEquals(TestResult.INDETERMINATE()) || testResult.operatorEquals(TestResult.USERABORTED())
                || testResult.operatorEquals(TestResult.TESTNOTSTARTED()))
            {
                return Color.Gray;
            }
            return Color.DarkOrange;
        }
    }
}
