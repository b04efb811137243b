/*
 * A settings pane for viewing and editing one scheduled background task. The constructor builds a
 * MeldanixTask from the AppSetting.SCHEDULED_TASKS string and fills three drop-downs: frequency,
 * run-on day and run-at hour. populateFields then copies the task's stored frequency and next run
 * into those drop-downs. After every edit, nextRun and frequency are rebuilt from the selections
 * and passed to MeldanixTask.IsChanged to set the savable flag, which is announced through
 * SavableUpdated. Save writes the task with ChangeExisting or CreateNew and reloads the fields;
 * Reset only reloads them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using log4net;

using meldanix.controllers;
using meldanix.models.properties;
using meldanix.models.taskscheduler;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;

namespace meldanix.views.pages.advancedtools
{
    public class BackgroundScanSettingPane : UserControl, IApplicationSettingPane
    {
        /// <summary>
        /// Pairs the value a selection stands for (a TaskFrequency, a DayOfWeek, an int day or a
        /// DateTime hour) with its display text; ToString returns that text so the ComboBox shows
        /// it.
        /// </summary>
        class ComboBoxItem {
            object tag;
            string display;
            public object Tag { get { return tag; } }
            public string Display { get { return display; } }
            public override string ToString() { return display; }
            public ComboBoxItem(object tag, string display) {
                this.tag = tag;
                this.display = display;
            }
        }
        private static ILog __log;
        /// <summary>
        /// Creates the logger on first access and reuses it afterwards; the null check is not
        /// locked.
        /// </summary>
        private static ILog LOG
        {
            get
            {
                if (__log == null)
                {
                    __log = LogManager.GetLogger(typeof(BackgroundScanSettingPane));
                }
                return __log;
            }
        }

        public BackgroundScanSettingPane()
        {
            InitializeComponent();

            // When BACKGROUND_SETTING_STYLE is on, the whole pane uses the smaller font.
            if ( meldanix.models.properties.AppSetting.BACKGROUND_SETTING_STYLE.BoolValue )
                Font = new SmartFont(SmartFontSize.Small_1).Font;
            
            // The localized text contains a {BackgroundMon.title} placeholder, which is replaced
            // with the localized title; the same substitution is used for the description,
            // disabled and misconfigured texts.
            enableTaskCbx.Text = MeldanixLocalization.GetString("settings.BackgroundMon.EnableText").Replace("{BackgroundMon.title}", MeldanixLocalization.GetString("settings.BackgroundMon.title"));
            frequencyLabel.Text = MeldanixLocalization.GetString("settings.BackgroundMon.Frequency");
            runonLabel.Text = MeldanixLocalization.GetString("settings.BackgroundMon.Runon");
            runatLabel.Text = MeldanixLocalization.GetString("settings.BackgroundMon.Runat");
            nextScanTitle.Text = MeldanixLocalization.GetString("settings.BackgroundMon.NextScan");
            descriptionLabel.Text = MeldanixLocalization.GetString("settings.BackgroundMon.Description").Replace("{BackgroundMon.title}", MeldanixLocalization.GetString("settings.BackgroundMon.title"));
            frequencyCombo.AccessibleName = MeldanixLocalization.GetString("settings.BackgroundMon.Frequency");
            runatCombo.AccessibleName = MeldanixLocalization.GetString("settings.BackgroundMon.Runat");
            runonCombo.AccessibleName = MeldanixLocalization.GetString("settings.BackgroundMon.Runon");

            if ( meldanix.models.properties.AppSetting.BACKGROUND_SETTING_STYLE.BoolValue )
                enableTaskCbx.SmartFont = new SmartFont(SmartFontSize.Small_1, SmartFontStyle.Bold);
            else
                enableTaskCbx.SmartFont = new SmartFont(SmartFontStyle.Bold);
            messageLabel.ForeColor = System.Drawing.Color.OrangeRed;

            // The drop-downs are filled before the handlers below are attached, so the
            // SelectedIndex changes inside the fill methods run no handlers. fillMonthlyRunOn
            // reads frequencyCombo, which fillFrequency has just set to monthly, so the day list
            // gets 32 entries including "last day".
            fillFrequency(frequencyCombo);
            fillMonthlyRunOn(runonCombo);
            fillRunAt(runatCombo);
            
            enableTaskCbx.CheckedChanged += new EventHandler(enableTaskCbx_CheckedChanged);
            frequencyCombo.SelectedIndexChanged += new EventHandler(frequencyCombo_SelectedIndexChanged);
            runonCombo.SelectedIndexChanged += new EventHandler(runonCombo_SelectedIndexChanged);
            runatCombo.SelectedIndexChanged += new EventHandler(runatCombo_SelectedIndexChanged);
            
            // setBackgroundTask must run first, because populateFields dereferences
            // backgroundTask. Its index changes now fire the handlers, and those call IsChanged on
            // the task.
            setBackgroundTask();
            populateFields();
            updateNextScanValueText();
        }

        private void setBackgroundTask()
        {
            // The setting is split on '>'. Two parts "A>B" give name A and arguments B for this
            // executable. Three parts "A>B>C" run file B under the startup folder with arguments
            // C. Four parts give the name, executable path, arguments and working directory
            // explicitly. Any other count is logged and thrown, which aborts the constructor.
            string[] parsed = AppSetting.SCHEDULED_TASKS.StringValue.Split('>');
            string taskName, appPath, appArgs, workDir;
            if ( parsed.Length == 2 )
            {
                taskName = parsed[0];
                appPath = Application.ExecutablePath;
                appArgs = parsed[1];
                workDir = Application.StartupPath;
            }
            else if ( parsed.Length == 3 )
            {
                taskName = parsed[0];
                appPath = Application.StartupPath + "\\" + parsed[1];
                appArgs = parsed[2];
                workDir = Application.StartupPath;
            }
            else if ( parsed.Length == 4 )
            {
                taskName = parsed[0];
                appPath = parsed[1];
                appArgs = parsed[2];
                workDir = parsed[3];
            }
            else
            {
                LOG.Error("Improper Task To Add: " + string.Join(">", parsed));
                throw new System.ApplicationException("Improper Task To Add: " + string.Join(">", parsed));
            }
            backgroundTask = new MeldanixTask(taskName, appPath, appArgs, workDir);
        }
        private MeldanixTask backgroundTask;

        private void populateFields()
        {
            // Layout is suspended while several controls change, then resumed at the end of the
            // method.
            doubleBufferedTableLayoutPanel1.SuspendLayout();
            // The checkbox defaults to checked. It stays checked only on the misconfigured path,
            // because the configured path overwrites it with the task's Enabled state.
            enableTaskCbx.Checked = true;
            messageLabel.Visible = false;
            if(backgroundTask.IsCorrectlyConfigured())
            {
                // The chained assignment gives all three drop-downs and the checkbox the same
                // value, the task's Enabled state.
                frequencyCombo.Enabled = runonCombo.Enabled = runatCombo.Enabled = enableTaskCbx.Checked = backgroundTask.Enabled;
                DateTime nextRun = backgroundTask.NextRun;
                // If the task reports no next run, the drop-downs keep whatever selection they
                // already had.
                if ( nextRun != DateTime.MinValue )
                {
                    if (backgroundTask.Frequency == MeldanixTask.TaskFrequency.Weekly)
                    {
                        // Frequency is set before the day. Changing it fires
                        // frequencyCombo_SelectedIndexChanged, which refills runonCombo with the
                        // matching list. The (int)DayOfWeek index works because fillWeeklyRunOn
                        // adds Sunday (0) through Saturday (6) in enum order.
                        frequencyCombo.SelectedIndex = 0;
                        runonCombo.SelectedIndex = (int)nextRun.DayOfWeek;
                        runatCombo.SelectedIndex = nextRun.Hour;
                    }
                    if (backgroundTask.Frequency == MeldanixTask.TaskFrequency.Monthly)
                    {
                        frequencyCombo.SelectedIndex = 1;
                        // Day items start at 1, so day 15 maps to index 14. The quarterly list has
                        // 31 items, one fewer than the monthly list, because it has no "last day"
                        // entry.
                        runonCombo.SelectedIndex = nextRun.Day - 1;
                        runatCombo.SelectedIndex = nextRun.Hour;
                    }
                    if (backgroundTask.Frequency == MeldanixTask.TaskFrequency.EveryThreeMonths)
                    {
                        frequencyCombo.SelectedIndex = 2;
                        runonCombo.SelectedIndex = nextRun.Day - 1;
                        runatCombo.SelectedIndex = nextRun.Hour;
                    }
                    if (backgroundTask.Frequency == MeldanixTask.TaskFrequency.LastDayMonthly)
                    {
                        frequencyCombo.SelectedIndex = 1;//monthly
                        // LastDayMonthly has no entry of its own in the frequency list. It is
                        // shown as monthly with the final "last day" item selected, and the
                        // frequency property maps that pair back.
                        runonCombo.SelectedIndex = runonCombo.Items.Count - 1;//last day
                        runatCombo.SelectedIndex = nextRun.Hour;
                    }
                }
            }
            else
            {
                messageLabel.Visible = true;
                messageLabel.Text = MeldanixLocalization.GetString("settings.BackgroundMon.Misconfigured").Replace("{BackgroundMon.title}", MeldanixLocalization.GetString("settings.BackgroundMon.title"));
                frequencyCombo.SelectedIndex = 1;//monthly
                if ( meldanix.models.properties.AppSetting.BACKGROUND_SETTING_STYLE.BoolValue )
                {
                    // Next(count) returns 0 to count-1, so the random day can land on the "last
                    // day" item and the hour can be anything from 0 to 23.
                    Random dayRand = new Random();
                    runonCombo.SelectedIndex = dayRand.Next(runonCombo.Items.Count);
                    runatCombo.SelectedIndex = dayRand.Next(runatCombo.Items.Count);
                }
                else
                {
                    runonCombo.SelectedIndex = runonCombo.Items.Count - 1;//last day
                    // fillRunAt adds one item per hour starting at midnight, so index 10 is 10:00.
                    runatCombo.SelectedIndex = 10;//10AM
                }
                // This is set after the selection changes above, so Savable reports true even if
                // IsChanged returned false during those changes.
                savable = true;
            }
            doubleBufferedTableLayoutPanel1.ResumeLayout();
        }
        
        private void fillFrequency(ComboBox comboBox)
        {
            comboBox.Items.Clear();
            comboBox.Items.Add(new ComboBoxItem(MeldanixTask.TaskFrequency.Weekly, MeldanixLocalization.GetString("settings.BackgroundMon.Weekly")));
            comboBox.Items.Add(new ComboBoxItem(MeldanixTask.TaskFrequency.Monthly, MeldanixLocalization.GetString("settings.BackgroundMon.Monthly")));
            comboBox.Items.Add(new ComboBoxItem(MeldanixTask.TaskFrequency.EveryThreeMonths, MeldanixLocalization.GetString("settings.BackgroundMon.Quarterly")));
            comboBox.SelectedIndex = 1;//monthly
        }
        private void fillWeeklyRunOn(ComboBox comboBox)
        {
            comboBox.Items.Clear();
            comboBox.Items.Add(new ComboBoxItem(DayOfWeek.Sunday, MeldanixLocalization.GetString("settings.BackgroundMon.Sunday")));
            comboBox.Items.Add(new ComboBoxItem(DayOfWeek.Monday, MeldanixLocalization.GetString("settings.BackgroundMon.Monday")));
            comboBox.Items.Add(new ComboBoxItem(DayOfWeek.Tuesday, MeldanixLocalization.GetString("settings.BackgroundMon.Tuesday")));
            comboBox.Items.Add(new ComboBoxItem(DayOfWeek.Wednesday, MeldanixLocalization.GetString("settings.BackgroundMon.Wednesday")));
            comboBox.Items.Add(new ComboBoxItem(DayOfWeek.Thursday, MeldanixLocalization.GetString("settings.BackgroundMon.Thursday")));
            comboBox.Items.Add(new ComboBoxItem(DayOfWeek.Friday, MeldanixLocalization.GetString("settings.BackgroundMon.Friday")));
            comboBox.Items.Add(new ComboBoxItem(DayOfWeek.Saturday, MeldanixLocalization.GetString("settings.BackgroundMon.Saturday")));
            comboBox.SelectedIndex = 0;//sunday
        }
        private void fillMonthlyRunOn(ComboBox comboBox)
        {
            comboBox.Items.Clear();
            // Days 1 to 31 carry their own number as the tag.
            for(int count = 1; count < 32; count++)
                comboBox.Items.Add(new ComboBoxItem(count, count.ToString()));
            // The "last day" entry is added only while monthly is selected. Its tag of 32 is never
            // a real day number, and nextRun uses it to take the last-day branch.
            if(frequencyCombo.SelectedIndex == 1)
                comboBox.Items.Add(new ComboBoxItem(32, MeldanixLocalization.GetString("settings.BackgroundMon.LastDay")));
            comboBox.SelectedIndex = 0;//day 1
        }
        private void fillRunAt(ComboBox comboBox)
        {
            comboBox.Items.Clear();
            for(int count = 0; count < 24; count++)
            {
                // Each tag is today's date plus count hours, so item i has Hour == i; nextRun uses
                // only that hour.
                DateTime time = DateTime.Today.AddHours(count);
                comboBox.Items.Add(new ComboBoxItem(time, time.ToLongTimeString()));
            }
            comboBox.SelectedIndex = 0;//0AM
        }
        /// <summary>
        /// Builds the next run from the current selections. It starts at today's midnight and moves
        /// forward at least one day before testing, so today itself is never chosen. For example,
        /// with weekly on Monday and today a Monday, the result is the following Monday.
        /// </summary>
        private DateTime nextRun
        {
            get
            {
                // The && means MinValue is returned only when no frequency is selected and both
                // other indices are below 1.
                if ( frequencyCombo.SelectedIndex < 0 && runonCombo.SelectedIndex < 1 && runatCombo.SelectedIndex < 1 )
                    return DateTime.MinValue;
                DateTime nextRun = DateTime.Today;
                if( frequencyCombo.SelectedIndex == 0 ) // weekly
                {
                    DayOfWeek runonDay = (DayOfWeek)((ComboBoxItem)runonCombo.SelectedItem).Tag;
                    do{ nextRun = nextRun.AddDays(1.0); }while( nextRun.DayOfWeek != runonDay );
                }
                else
                {
                    if (frequencyCombo.SelectedIndex == 1) // monthly
                    {
                        int runonIndex = (int)((ComboBoxItem)runonCombo.SelectedItem).Tag;
                        // The loop steps forward until the day of month matches, skipping short
                        // months. With day 31 and today April 5, April has no 31st, so the result
                        // is May 31.
                        if(runonIndex < 32)
                            do{ nextRun = nextRun.AddDays(1.0); }while( nextRun.Day != (int)((ComboBoxItem)runonCombo.SelectedItem).Tag );
                        else // runonIndex >= 32, last day
                        {
                            int currentMonth, tomorrowMonth;
                            DateTime tomorrow;
                            // Steps forward until the following day falls in another month, which
                            // makes nextRun the last day of a month. From January 31 the first
                            // step is February 1, and the loop ends on February 28 or 29.
                            do
                            {
                                nextRun = nextRun.AddDays(1.0);
                                currentMonth = nextRun.Month;
                                tomorrow = nextRun.AddDays(1.0);
                                tomorrowMonth = tomorrow.Month;
                            }while( currentMonth == tomorrowMonth );
                        }
                    }
                    else if (frequencyCombo.SelectedIndex == 2) // quarterly
                    {
                        int runonIndex = (int)((ComboBoxItem)runonCombo.SelectedItem).Tag;
                        // This finds the next date after today with the chosen day, then moves it
                        // into January, April, July or October if needed. From February 10 with
                        // day 15 it gets February 15, and (2-1)%3 = 1 adds 2 months, giving April
                        // 15. With day 31 it gets March 31, and adding 1 month gives April 30,
                        // because AddMonths clamps to the month's length.
                        do { nextRun = nextRun.AddDays(1.0); } while (nextRun.Day != runonIndex); // first day runonIndex day
                        if ((nextRun.Month - 1) % 3 != 0) // move up to next quarter
                            nextRun = nextRun.AddMonths(3 - (nextRun.Month - 1) % 3);
                    }
                }
                // The chosen hour is added to the midnight date computed above.
                nextRun = nextRun.AddHours(((DateTime)((ComboBoxItem)runatCombo.SelectedItem).Tag).Hour);
                return nextRun;
            }
        }
        private MeldanixTask.TaskFrequency frequency
        {
            get
            {
                // The frequency comes from the selected item's tag. Monthly with the last list
                // entry selected becomes LastDayMonthly, matching how populateFields displays that
                // case.
                MeldanixTask.TaskFrequency freq = (MeldanixTask.TaskFrequency)((ComboBoxItem)frequencyCombo.SelectedItem).Tag;
                if(freq == MeldanixTask.TaskFrequency.Monthly)
                    if(runonCombo.SelectedIndex == runonCombo.Items.Count - 1)
                        freq = MeldanixTask.TaskFrequency.LastDayMonthly;
                return freq;
            }
        }

        private void enableTaskCbx_CheckedChanged(object sender, EventArgs e)
        {
            // The order in every handler matters: updateSavable runs first because
            // updateNextScanValueText picks its font from savable, and listeners are told last
            // with the fresh value.
            updateSavable();
            updateNextScanValueText();
            frequencyCombo.Enabled = runonCombo.Enabled = runatCombo.Enabled = enableTaskCbx.Checked;
            OnSavableUpdated(new SavableUpdateEventArgs(savable));
        }
        private void frequencyCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is weekly and gets weekday names; monthly and quarterly get day numbers.
            // Refilling resets the day selection to the first item.
            if(frequencyCombo.SelectedIndex == 0)
                fillWeeklyRunOn(runonCombo);
            else
                fillMonthlyRunOn(runonCombo);
            updateSavable();
            updateNextScanValueText();
            OnSavableUpdated(new SavableUpdateEventArgs(savable));
        }
        private void runonCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            updateSavable();
            updateNextScanValueText();
            OnSavableUpdated(new SavableUpdateEventArgs(savable));
        }
        private void runatCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            updateSavable();
            updateNextScanValueText();
            OnSavableUpdated(new SavableUpdateEventArgs(savable));
        }
        
        /// <summary>
        /// The shown date is always recomputed from the drop-downs, not read from the task. Italic
        /// marks a selection that differs from what is stored.
        /// </summary>
        private void updateNextScanValueText()
        {
            DateTime nextRun = this.nextRun;
            if ( !enableTaskCbx.Checked )
                nextScanValue.Text = MeldanixLocalization.GetString("settings.BackgroundMon.Disabled").Replace("{BackgroundMon.title}", MeldanixLocalization.GetString("settings.BackgroundMon.title"));
            else
                nextScanValue.Text = nextRun.ToLongDateString() + " " + nextRun.ToLongTimeString();
            if ( meldanix.models.properties.AppSetting.BACKGROUND_SETTING_STYLE.BoolValue )
            {
                if(savable)
                    nextScanValue.SmartFont = new SmartFont(SmartFontSize.Small_1, SmartFontStyle.Italic);
                else
                    nextScanValue.SmartFont = new SmartFont(SmartFontSize.Small_1);
            }
            else
            {
                if(savable)
                    nextScanValue.SmartFont = new SmartFont(SmartFontStyle.Italic);
                else
                    nextScanValue.SmartFont = new SmartFont();
            }
        }
        
        /// <summary>
        /// True when IsChanged reports a difference, or when it was forced on the misconfigured
        /// path; cleared after a successful save.
        /// </summary>
        private bool savable;
        private void updateSavable()
        {
            savable = false;
            // backgroundTask is null after Dispose, and the flag then stays false.
            if ( backgroundTask != null )
                savable = backgroundTask.IsChanged(nextRun, frequency, enableTaskCbx.Checked);
        }
        
        #region IApplicationSettingPane Members
        public bool Savable { get { return savable; } }
        /// <summary>
        /// Backing delegate for SavableUpdated. The add and remove accessors are Synchronized, but
        /// OnSavableUpdated reads it without that lock.
        /// </summary>
        private EventHandler<SavableUpdateEventArgs> lm;
        
        public event EventHandler<SavableUpdateEventArgs> SavableUpdated
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { lm += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { lm -= value; }
        }
        
        protected void OnSavableUpdated(SavableUpdateEventArgs e)
        {
            if (lm != null)
                lm(this, e);
        }

        public void Save()
        {
            // Flags start empty. Disabled is added when the checkbox is cleared, and RunOnAC is
            // added when CustomizationManager.IsHP is false.
            MeldanixTask.TaskFeatures features = MeldanixTask.TaskFeatures.None;
            if(!enableTaskCbx.Checked)
                features |= MeldanixTask.TaskFeatures.Disabled;
            if(!MainController.Instance.CustomizationManager.IsHP)
                features |= MeldanixTask.TaskFeatures.RunOnAC;
            // An existing task is modified in place, otherwise a new one is created. savable is
            // cleared only when that call returns true.
            if(backgroundTask.Exists())
            {
                if(backgroundTask.ChangeExisting(nextRun, frequency, features))
                    savable = false;
            }
            else
            {
                if(backgroundTask.CreateNew(nextRun, frequency, features))
                    savable = false;
            }
            // Reloads from the task. The resulting selection changes fire the handlers, which can
            // recompute savable again.
            populateFields();
            updateNextScanValueText();
        }
        
        public void Reset()
        {
            // Discards unsaved edits by reloading the drop-downs from the task.
            populateFields();
            updateNextScanValueText();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            // The task is disposed and set to null, so updateSavable skips it from then on.
            if ( backgroundTask != null )
            {
                backgroundTask.Dispose();
                backgroundTask = null;
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code

        /// <summary>
        /// Builds a 2-column, 7-row table. Row 0 holds the checkbox, row 1 the description, row 2
        /// the message, rows 3 to 5 the frequency, day and hour pairs, and row 6 the next-scan
        /// pair. The placeholder label texts set here are replaced in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.doubleBufferedTableLayoutPanel1 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.nextScanTitle = new meldanix.views.custom.controls.SmartLabel();
            this.nextScanValue = new meldanix.views.custom.controls.SmartLabel();
            this.runatLabel = new meldanix.views.custom.controls.SmartLabel();
            this.runatCombo = new System.Windows.Forms.ComboBox();
            this.runonLabel = new meldanix.views.custom.controls.SmartLabel();
            this.runonCombo = new System.Windows.Forms.ComboBox();
            this.frequencyLabel = new meldanix.views.custom.controls.SmartLabel();
            this.frequencyCombo = new System.Windows.Forms.ComboBox();
            this.enableTaskCbx = new meldanix.views.custom.controls.SmartCheckBox();
            this.messageLabel = new meldanix.views.custom.controls.SmartLabel();
            this.descriptionLabel = new meldanix.views.custom.controls.SmartLabel();
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.AutoSize = true;
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 2;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.nextScanTitle, 0, 6);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.nextScanValue, 1, 6);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.runatLabel, 0, 5);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.runatCombo, 1, 5);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.runonLabel, 0, 4);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.runonCombo, 1, 4);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.frequencyLabel, 0, 3);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.frequencyCombo, 1, 3);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.enableTaskCbx, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.messageLabel, 0, 2);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.descriptionLabel, 0, 1);
            this.doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 7;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(398, 178);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 0;
            // 
            // nextScanTitle
            // 
            this.nextScanTitle.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.nextScanTitle.ApplyDialogStyle = true;
            this.nextScanTitle.AutoSize = true;
            this.nextScanTitle.Location = new System.Drawing.Point(19, 165);
            this.nextScanTitle.Margin = new System.Windows.Forms.Padding(19, 15, 3, 0);
            this.nextScanTitle.Name = "nextScanTitle";
            this.nextScanTitle.Size = new System.Drawing.Size(72, 13);
            this.nextScanTitle.TabIndex = 4;
            this.nextScanTitle.Text = "nextScanTitle";
            // 
            // nextScanValue
            // 
            this.nextScanValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.nextScanValue.ApplyDialogStyle = true;
            this.nextScanValue.AutoSize = true;
            this.nextScanValue.Location = new System.Drawing.Point(102, 165);
            this.nextScanValue.Margin = new System.Windows.Forms.Padding(3, 15, 3, 0);
            this.nextScanValue.Name = "nextScanValue";
            this.nextScanValue.Size = new System.Drawing.Size(79, 13);
            this.nextScanValue.TabIndex = 5;
            this.nextScanValue.Text = "nextScanValue";
            // 
            // runatLabel
            // 
            this.runatLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.runatLabel.ApplyDialogStyle = true;
            this.runatLabel.AutoSize = true;
            this.runatLabel.Location = new System.Drawing.Point(16, 130);
            this.runatLabel.Margin = new System.Windows.Forms.Padding(16, 0, 3, 0);
            this.runatLabel.Name = "runatLabel";
            this.runatLabel.Size = new System.Drawing.Size(57, 13);
            this.runatLabel.TabIndex = 3;
            this.runatLabel.Text = "runatLabel";
            // 
            // runatCombo
            // 
            this.runatCombo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.runatCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.runatCombo.FormattingEnabled = true;
            this.runatCombo.Location = new System.Drawing.Point(102, 126);
            this.runatCombo.Name = "runatCombo";
            this.runatCombo.Size = new System.Drawing.Size(146, 21);
            this.runatCombo.TabIndex = 8;
            // 
            // runonLabel
            // 
            this.runonLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.runonLabel.ApplyDialogStyle = true;
            this.runonLabel.AutoSize = true;
            this.runonLabel.Location = new System.Drawing.Point(16, 103);
            this.runonLabel.Margin = new System.Windows.Forms.Padding(16, 0, 3, 0);
            this.runonLabel.Name = "runonLabel";
            this.runonLabel.Size = new System.Drawing.Size(60, 13);
            this.runonLabel.TabIndex = 2;
            this.runonLabel.Text = "runonLabel";
            // 
            // runonCombo
            // 
            this.runonCombo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.runonCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.runonCombo.FormattingEnabled = true;
            this.runonCombo.Location = new System.Drawing.Point(102, 99);
            this.runonCombo.Name = "runonCombo";
            this.runonCombo.Size = new System.Drawing.Size(146, 21);
            this.runonCombo.TabIndex = 7;
            // 
            // frequencyLabel
            // 
            this.frequencyLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.frequencyLabel.ApplyDialogStyle = true;
            this.frequencyLabel.AutoSize = true;
            this.frequencyLabel.Location = new System.Drawing.Point(16, 76);
            this.frequencyLabel.Margin = new System.Windows.Forms.Padding(16, 0, 3, 0);
            this.frequencyLabel.Name = "frequencyLabel";
            this.frequencyLabel.Size = new System.Drawing.Size(80, 13);
            this.frequencyLabel.TabIndex = 1;
            this.frequencyLabel.Text = "frequencyLabel";
            // 
            // frequencyCombo
            // 
            this.frequencyCombo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.frequencyCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.frequencyCombo.FormattingEnabled = true;
            this.frequencyCombo.Location = new System.Drawing.Point(102, 72);
            this.frequencyCombo.Name = "frequencyCombo";
            this.frequencyCombo.Size = new System.Drawing.Size(146, 21);
            this.frequencyCombo.TabIndex = 6;
            // 
            // enableTaskCbx
            // 
            this.enableTaskCbx.AutoSize = true;
            this.doubleBufferedTableLayoutPanel1.SetColumnSpan(this.enableTaskCbx, 2);
            this.enableTaskCbx.Location = new System.Drawing.Point(3, 3);
            this.enableTaskCbx.Name = "enableTaskCbx";
            this.enableTaskCbx.Oversized = false;
            this.enableTaskCbx.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.enableTaskCbx.Size = new System.Drawing.Size(110, 17);
            this.enableTaskCbx.TabIndex = 0;
            this.enableTaskCbx.Text = "enableTaskCbx";
            this.enableTaskCbx.UseVisualStyleBackColor = true;
            // 
            // messageLabel
            // 
            this.messageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.messageLabel.ApplyDialogStyle = true;
            this.messageLabel.AutoSizeVertical = true;
            this.doubleBufferedTableLayoutPanel1.SetColumnSpan(this.messageLabel, 2);
            this.messageLabel.Location = new System.Drawing.Point(16, 46);
            this.messageLabel.Margin = new System.Windows.Forms.Padding(16, 0, 3, 10);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(379, 13);
            this.messageLabel.TabIndex = 9;
            this.messageLabel.Text = "messageLabel";
            this.messageLabel.Visible = false;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.descriptionLabel.ApplyDialogStyle = true;
            this.descriptionLabel.AutoSizeVertical = true;
            this.doubleBufferedTableLayoutPanel1.SetColumnSpan(this.descriptionLabel, 2);
            this.descriptionLabel.Location = new System.Drawing.Point(16, 23);
            this.descriptionLabel.Margin = new System.Windows.Forms.Padding(16, 0, 3, 25);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(379, 13);
            this.descriptionLabel.TabIndex = 9;
            this.descriptionLabel.Text = "descriptionLabel";
            // 
            // BackgroundScanSettingPane
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.doubleBufferedTableLayoutPanel1);
            this.Name = "BackgroundScanSettingPane";
            this.Size = new System.Drawing.Size(398, 178);
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private meldanix.views.custom.controls.SmartCheckBox enableTaskCbx;
        private meldanix.views.custom.controls.SmartLabel frequencyLabel;
        private meldanix.views.custom.controls.SmartLabel runonLabel;
        private meldanix.views.custom.controls.SmartLabel runatLabel;
        private meldanix.views.custom.controls.SmartLabel nextScanTitle;
        private meldanix.views.custom.controls.SmartLabel nextScanValue;
        /// <summary>
        /// All three drop-downs hold ComboBoxItem entries. Their tags are cast back to
        /// TaskFrequency, DayOfWeek or int, and DateTime, according to the current frequency.
        /// </summary>
        private System.Windows.Forms.ComboBox frequencyCombo;
        private System.Windows.Forms.ComboBox runonCombo;
        private System.Windows.Forms.ComboBox runatCombo;
        private meldanix.views.custom.controls.SmartLabel messageLabel;
        private meldanix.views.custom.controls.SmartLabel descriptionLabel;
        
    }
}
