/*
 * Manages one named Windows scheduled task through the TaskScheduler library. It reads the task's
 * triggers into Frequency, NextRun and Enabled, writes new schedules through ConfigureTask, and
 * checks that the stored task still matches the expected command and one supported trigger layout.
 * Construction calls PopulateData, which reads the task only after IsCorrectlyConfigured passes;
 * CreateNew and ChangeExisting save through ConfigureTask and then re-populate. The static
 * factories return a VistaTask instead when UseVistaApi is set. The observer collections are
 * static, so a registration on any instance is triggered by Enabled changes and ChangeExisting
 * calls on every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using PelviMex;
using meldanix.controllers;
using meldanix.interfaces;
using PelviMex.DataStore;
using PelviMex.Utilities;
using PelviMex.Utilities.Numeric;
using TaskScheduler;

namespace meldanix.models.taskscheduler
{
    /// <summary>
    /// Each instance holds its own ScheduledTasks handle from construction until Dispose. Most
    /// members reopen the named task through that handle on every call instead of caching it.
    /// </summary>
    public class MeldanixTask : IMeldanixTask, IDisposable
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(MeldanixTask));

        /// <summary>
        /// How often a task runs. The names this scheduler and the XML (schtasks) one use for the
        /// same schedule stand for one value.
        /// </summary>
        public enum TaskFrequency
        {
            Daily,
            Weekly,
            Monthly,
            QuarterlyFebruary,
            EveryThreeMonths = QuarterlyFebruary,
            EveryNMonths = QuarterlyFebruary,
            On28th30thAnd31st,
            LastDayMonthly = On28th30thAnd31st,
            DailyCorrelatingRunAtLogin = On28th30thAnd31st,
            RunOnce,
            Once = RunOnce,
            MisConfigured,
            WithinLastWeek = MisConfigured
        }

        /// <summary>
        /// Conditions of a task's runs; the names each scheduler uses for the same condition stand
        /// for one flag.
        /// </summary>
        [Flags]
        public enum TaskFeatures
        {
            None = 0,
            Disabled = 1,
            OnlyIfIdle = 2,
            RunOnlyIfIdle = OnlyIfIdle,
            OnlyIfNotOnBatteries = 4,
            RunOnAC = OnlyIfNotOnBatteries,
            StopIfMachineIsOnBattery = OnlyIfNotOnBatteries
        }

        private TaskScheduler.ScheduledTasks _scheduledTasks;
        /// <summary>
        /// Both collections are static and keyed by the addOn string. Every registered callback
        /// runs whenever any MeldanixTask instance flips its Enabled value, and ChangedObservers
        /// also runs on any ChangeExisting call.
        /// </summary>
        private static readonly ExecuteOperationCollection<string> EnabledObservers = new ExecuteOperationCollection<string>(true);
        private static readonly ExecuteOperationCollection<string> ChangedObservers = new ExecuteOperationCollection<string>(true);
        /// <summary>
        /// Null means the enabled state has not been read yet. The Enabled setter uses this to skip
        /// notifying observers on the first assignment.
        /// </summary>
        private bool? enabled = null;

        /// <summary>
        /// One static lock shared by all instances, so only one GetNextRunIfDisabled
        /// toggle-and-save sequence runs at a time in the process.
        /// </summary>
        private static readonly object globalSyncBecauseThisFunctionIsDangerous = new object();
        /// <summary>
        /// Evaluated once when the type is first used. It reads MainController.Instance at that
        /// point, and it decides whether the static factories build VistaTask or MeldanixTask
        /// objects.
        /// </summary>
        public static bool UseVistaApi = !MainController.Instance.CustomizationManager.IsXP;

        /// <summary>
        /// Both configuration settings are read on every get. A name matching neither of them,
        /// including when a setting is absent, gives 10.
        /// </summary>
        public int RepeatIntervalInMinutes
        {
            get
            {
                if (Name == MainController.Instance.Core.Configuration.GetSetting("pelvimexbackgroundmonitortask.schtask.name"))
                    return 11;
                if (Name == MainController.Instance.Core.Configuration.GetSetting("systemtoolsdailytest.schtask.name"))
                    return 13;
                return 10;
            }
        }
        public string Name { get; private set; }
        public string Command { get; private set; }
        public string Arguments { get; set; }
        public string WorkingDir { get; private set; }
        public DateTime NextRun { get; private set; }
        public TaskFrequency Frequency { get; private set; }

        /// <summary>
        /// Internal because callers go through Create, GetTaskFromName or TaskFromAppSettingString.
        /// The constructor immediately reads the stored task, and for a disabled task with no next
        /// run time that read can also save changes to it through GetNextRunIfDisabled.
        /// </summary>
        internal MeldanixTask(string name, string command, string arguments, string workingdir)
        {
            _scheduledTasks = new ScheduledTasks();
            Name = name;
            Command = command;
            Arguments = arguments;
            WorkingDir = workingdir;
            PopulateData();
        }

        /// <summary>
        /// Registration is keyed by addOn. The callback lands in the static collection, so it fires
        /// for Enabled changes on any instance, not only this one.
        /// </summary>
        public void RegisterForEnabledChange(string addOn, ExecuteOperationDelegate onChange)
        {
            EnabledObservers.Add(addOn, onChange);
        }
        public void UnregisterForEnabledChange(string addOn) { EnabledObservers.Remove(addOn); }

        public void RegisterForChange(string addOn, ExecuteOperationDelegate onChange) { ChangedObservers.Add(addOn, onChange); }
        public void UnregisterForChange(string addOn) { ChangedObservers.Remove(addOn); }

        public bool Enabled
        {
            get
            {
                return enabled != null && (bool)enabled;
            }

            // The old value is read through the getter, so null counts as false. Example: null to
            // true sets the field silently; a later true to false fires EnabledObservers and then
            // ChangedObservers; false to false fires nothing.
            private set
            {
                bool hasValue = enabled != null;
                bool oldEnabledValue = this.Enabled;
                enabled = value;
                // Only notify if someone's determined that we're enabled
                if (hasValue && oldEnabledValue != value)
                {
                    EnabledObservers.Execute();
                    ChangedObservers.Execute();
                }
            }
        }

        /// <summary>
        /// Fills Frequency, Enabled and NextRun from the stored task, or marks this instance
        /// misconfigured. IsCorrectlyConfigured has already limited the task to one or three
        /// triggers of supported shapes.
        /// </summary>
        private void PopulateData()
        {
            if(IsCorrectlyConfigured())
            {
                using(TaskScheduler.Task task = _scheduledTasks.OpenTask(Name))
                {
                    if (task != null)
                    {
                        // A single run-once trigger matches none of these branches, so Frequency
                        // keeps whatever value it had before.
                        if (task.Triggers.Count == 1)
                        {
                            // Daily task?
                            if (task.Triggers[0] is DailyTrigger)
                            {
                                Frequency = TaskFrequency.Daily;
                            }

                            // Monthly task	
                            else if (task.Triggers[0] is MonthlyTrigger)
                            {
                                MonthlyTrigger mt = task.Triggers[0] as MonthlyTrigger;
                                if (mt != null)
                                {
                                    // Any month mask other than all twelve months is read back as
                                    // QuarterlyFebruary. This applies whichever of the three
                                    // quarterly groups is stored, so the specific group cannot be
                                    // recovered from Frequency.
                                    Frequency = mt.Months == EveryMonth() ? TaskFrequency.Monthly : TaskFrequency.QuarterlyFebruary;
                                }
                            }

                            else if (task.Triggers[0] is WeeklyTrigger)
                            {
                                Frequency = TaskFrequency.Weekly;
                            }
                        }
                        else if (task.Triggers.Count == 3)
                        {
                            // Three triggers can only be the 28th/30th/31st layout, because
                            // IsCorrectlyConfigured rejects any other three-trigger shape.
                            Frequency = TaskFrequency.On28th30thAnd31st;
                        }

                        // OR-ing in the Disabled bit leaves Flags unchanged only when that bit is
                        // already set. So Enabled is true exactly when the task does not carry
                        // Disabled.
                        Enabled = (task.Flags | TaskFlags.Disabled) != task.Flags;

                        // This must come after the Enabled assignment, because
                        // GetNextRunIfDisabled consults Enabled to decide whether to toggle the
                        // task.
                        NextRun = GetNextRunIfDisabled(task);
                    }
                            
                }
            }
            else
            {
                PopulateMisConfiguredData();
            }
        }

        /// <summary>
        /// If the task isn't enabled, then the date will not be correct.
        /// This function works around this behavior by forcing the task
        /// to enabled and then disabling it.
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        private DateTime GetNextRunIfDisabled(TaskScheduler.Task task)
        {
            DateTime nextRun = task.NextRunTime;

            // The toggle runs only when both conditions hold. An enabled task, or a disabled task
            // that still reports a real next run, is returned without any save.
            if (DateTimeUtility.IsMinDateTime(nextRun) && !Enabled)
            {
                //Enabling and disabling the proper way to ensure that we
                //don't make any unexpected changes to other tasks.

                lock (globalSyncBecauseThisFunctionIsDangerous)
                {
                    // Clearing only the Disabled bit and saving lets the scheduler compute a next
                    // run time. Setting the bit back and saving again restores the stored task, so
                    // the task ends disabled as before.
                    task.Flags = task.Flags & ~TaskFlags.Disabled;
                    task.Save();

                    nextRun = task.NextRunTime;

                    task.Flags = task.Flags | TaskFlags.Disabled;
                    task.Save();
                }
            }

            return nextRun;
        }

        /// <summary>
        /// Sets Enabled through the property, so a task that was enabled fires both observer
        /// collections here.
        /// </summary>
        private void PopulateMisConfiguredData()
        {
            NextRun = DateTimeUtility.GetMinUtcDateTime();
            Frequency = TaskFrequency.MisConfigured;
            Enabled = false;
        }
        public static IMeldanixTask GetTaskFromName(string name)
        {
            if (UseVistaApi)
                return VistaTask.GetTaskFromName(name);

            // Opens a temporary ScheduledTasks handle that is disposed before return; the returned
            // MeldanixTask opens its own handle.
            using (ScheduledTasks scheduledTasks = new ScheduledTasks())
            {
                using (TaskScheduler.Task task = scheduledTasks.OpenTask(name))
                {
                    if (task == null)
                    {
                        LOG.Info("Task \"" + name + "\" doesn't exist");
                        return null;
                    }
                    // The instance is built from the stored task's own command, parameters and
                    // working directory, so those three string checks in IsCorrectlyConfigured
                    // pass by construction.
                    return new MeldanixTask(name, task.ApplicationName, task.Parameters, task.WorkingDirectory);
                }
            }
        }

        public static IMeldanixTask Create(string name, string command, string arguments, string workingdir)
        {
            if (UseVistaApi)
                return new VistaTask(name, command, arguments, workingdir);

            return new MeldanixTask(name, command, arguments, workingdir);
        }

        /// <summary>
        /// Opens each scheduled task in turn and compares its Name. The result is false when no
        /// name matches, including when there are no tasks at all.
        /// </summary>
        public bool Exists()
        {
            foreach (string taskName in _scheduledTasks.GetTaskNames())
            {
                using (TaskScheduler.Task task = _scheduledTasks.OpenTask(taskName))
                {
                    if (task != null && task.Name == Name)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns false both when the task is missing and when starting it throws; the exception
        /// is logged, not rethrown.
        /// </summary>
        public bool Run()
        {
            using (TaskScheduler.Task task = _scheduledTasks.OpenTask(Name))
            {
                if (task == null)
                {
                    LOG.Error("Cannot run the requested task " + Name + " because it wasn't found");
                    return false;
                }

                try
                {
                    task.Run();
                }
                catch (Exception e)
                {
                    LOG.Error("There was an error running the requested task (" + Name + "):  " + e.ToString());
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Creates a copy of the current task, with one key difference:
        /// The new task will run once at the requested time.
        /// </summary>
        /// <param name="runTime">what time the new task should run</param>
        /// <returns>True if a task was successfully created and configured</returns>
        public bool RunOnce(DateTime runTime)
        {
            // The copy takes its trigger times from runTime alone, but ConfigureTask takes its
            // command line from this instance, so the original must match that command line.
            if (!IsCorrectlyConfigured())
            {
                LOG.Error("Cannot make a temporary copy of task '" + Name + "' because it is not correctly configured");
                return false;
            }

            // The copy's name is fixed, so each call replaces any earlier copy of the same task
            // instead of adding another.
            string newTaskName = Name + "_once";
            if (_scheduledTasks.GetTaskNames().Contains(newTaskName))
            {
                LOG.Debug("Deleting the existing scheduled task named " + newTaskName);
                _scheduledTasks.DeleteTask(newTaskName);
            }

            using (TaskScheduler.Task task = _scheduledTasks.CreateTask(newTaskName))
            {
                if (task == null)
                {
                    LOG.Error("Couldn't create new task:  " + newTaskName);
                    return false;
                }

                // Configure the settings
                if (!ConfigureTask(task, runTime, TaskFrequency.RunOnce, TaskFeatures.None))
                {
                    LOG.Error("Couldn't configure task: " + newTaskName);
                    return false;
                }

                // Added after ConfigureTask, which resets Flags to RunOnlyIfLoggedOn, so the bit
                // survives; the second Save stores it.
                task.Flags |= TaskFlags.DeleteWhenDone;
                task.Save();
            }
            return true;
        }

        /// <summary>
        /// Refuses to overwrite an existing task of the same name and returns false. On success
        /// PopulateData re-reads the saved task, so Frequency, NextRun and Enabled reflect what was
        /// stored.
        /// </summary>
        public bool CreateNew(DateTime nextRun, TaskFrequency frequency, TaskFeatures features)
        {
            if (Exists())
            {
                LOG.Info("Task already exists: " + Name);
                return false;
            }

            using (TaskScheduler.Task task = _scheduledTasks.CreateTask(Name))
            {
                if (task == null)
                {
                    LOG.Info("Couldn't create new task: " + Name);
                    return false;
                }

                // Configure the settings
                if (!ConfigureTask(task, nextRun, frequency, features))
                {
                    LOG.Info("Couldn't configure task: " + Name);
                    return false;
                }
                
            }
            PopulateData();

			return true;
        }

        /// <summary>
        /// Every check is an exact match against this instance. A single trigger must be daily or
        /// weekly with interval 1, monthly on one day with an all-months or quarterly mask, or
        /// run-once with nonzero interval and duration. Three triggers must each be monthly on one
        /// day with a month-length mask. Any other trigger count fails.
        /// </summary>
        public bool IsCorrectlyConfigured()
        {
            using (TaskScheduler.Task task = _scheduledTasks.OpenTask(Name))
            {
                if (task == null)
                {
                    LOG.Info("Cannot open task, doesn't exist.");
                    return false;
                }

                if (task.ApplicationName != Command)
                {
                    LOG.Info("Command does not match.");
                    return false;
                }

                if (task.Parameters != Arguments)
                {
                    LOG.Info("Arguments do not match.");
                    return false;
                }

                if (task.WorkingDirectory != WorkingDir)
                {
                    LOG.Info("Working directory does not match.");
                    return false;
                }

                if (task.Triggers.Count == 1)
                {

                    Trigger trigger = task.Triggers[0];

                    if (!(trigger is DailyTrigger) && !(trigger is WeeklyTrigger) && !(trigger is MonthlyTrigger) && !(trigger is RunOnceTrigger))
                    {
                        LOG.Info("Trigger must be daily, monthly, or runonce, found: " + trigger.GetType());
                        return false;
                    }

                    if (trigger.Disabled)
                    {
                        LOG.Info("Trigger is disabled, wierd.");
                        return false;
                    }

                    if (trigger is DailyTrigger)
                    {
                        DailyTrigger daily = trigger as DailyTrigger;

                        if (daily.DaysInterval != 1)
                        {
                            LOG.Info("Daily trigger should be every day.");
                            return false;
                        }
                    }
                    else if (trigger is WeeklyTrigger)
                    {
                        WeeklyTrigger weekly = trigger as WeeklyTrigger;

                        if (weekly.WeeksInterval != 1)
                        {
                            LOG.Info("Weekly trigger should be every week.");
                            return false;
                        }
                    }
                    else if (trigger is MonthlyTrigger)
                    {
                        MonthlyTrigger monthly = trigger as MonthlyTrigger;

                        // The four allowed masks are the ones ConfigureTask writes for Monthly and
                        // for each QuarterlyFebruary group.
                        if (monthly.Months != EveryMonth() && monthly.Months != Every3MonthsJanuary() &&
                            monthly.Months != Every3MonthsFebruary() && monthly.Months != Every3MonthsMarch())
                        {
                            LOG.Info("Monthly trigger isn't every month of every 3 months, instead: " + monthly.Months);
                            return false;
                        }

                        if (monthly.Days.Length != 1)
                        {
                            String daysStr = "Monthly trigger isn't once a month, instead: ";
                            foreach (int day in monthly.Days)
                            {
                                daysStr += day + " ";
                            }
                            LOG.Info(daysStr);
                            return false;
                        }
                    }
                    else if (trigger is RunOnceTrigger)
                    {
                        // Matches ConfigureTask's RunOnce settings of 30 and 61 minutes. A
                        // run-once trigger with no repetition is rejected, and this is the only
                        // rejection that writes no log message.
                        if (trigger.IntervalMinutes == 0 || trigger.DurationMinutes == 0)
                        {
                            return false;
                        }
                    }
                }
                else if (task.Triggers.Count == 3)
                {
                    // Each trigger is checked on its own, so the three masks are not required to
                    // be distinct.
                    foreach (Trigger trigger in task.Triggers)
                    {
                        if (trigger is MonthlyTrigger)
                        {
                            MonthlyTrigger monthly = trigger as MonthlyTrigger;

                            if (monthly.Months != Months28Days() && monthly.Months != Months30Days() 
                                && monthly.Months != Months31Days())
                            {
                                LOG.Info("Monthly trigger isn't correct combination, instead: " + monthly.Months);
                                return false;
                            }

                            if (monthly.Days.Length != 1)
                            {
                                String daysStr = "Monthly trigger isn't once a month, instead: ";
                                foreach (int day in monthly.Days)
                                {
                                    daysStr += day + " ";
                                }
                                LOG.Info(daysStr);
                                return false;
                            }
                        }
                        else
                        {
                            LOG.Info("Unsupported trigger type, found: " + trigger.GetType());
                            return false;
                        }
                        
                    }
                }
                else
                {
                    LOG.Info("Unsupported trigger configuration");
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// The comparison uses the cached values from the last PopulateData, and the DateTime
        /// comparison is exact, so a difference in seconds counts as a change.
        /// </summary>
        public bool IsChanged(DateTime nextRun, TaskFrequency frequency, bool enabled)
        {
            return NextRun != nextRun || Frequency != frequency || Enabled != enabled;
        }

        /// <summary>
        /// Reconfigures the existing task in place; ConfigureTask clears its triggers before adding
        /// new ones.
        /// </summary>
        public bool ChangeExisting(DateTime nextRun, TaskFrequency frequency, TaskFeatures features)
        {
            using (TaskScheduler.Task task = _scheduledTasks.OpenTask(Name))
            {
                if (task == null)
                {
                    LOG.Info("Couldn't open task: " + Name);
                    return false;
                }

                // Change the settings
                if (!ConfigureTask(task, nextRun, frequency, features))
                {
                    LOG.Info("Couldn't configure task: " + Name);
                    return false;
                }

            }
            // ChangedObservers run before PopulateData refreshes the cached values. If Enabled
            // then flips, PopulateData fires both observer collections a second time.
            ChangedObservers.Execute();
            PopulateData();
            return true;
        }

        /// <summary>
        /// The cached state is set to misconfigured before deletion, so observers fire if the task
        /// was enabled, and they fire even when DeleteTask fails.
        /// </summary>
        public bool Delete()
        {
            PopulateMisConfiguredData();
            return _scheduledTasks.DeleteTask(Name);
        }

        /// <summary>
        /// Writes the whole configuration, saves it, and on Windows major version 6 also starts
        /// schtasks. Any exception, including the one thrown for an unsupported frequency, is
        /// logged and turned into false. Example: frequency MisConfigured reaches the final else,
        /// throws, and the method returns false.
        /// </summary>
        private bool ConfigureTask(TaskScheduler.Task t, DateTime nextRun, TaskFrequency frequency, TaskFeatures features)
        {
            try
            {
                LOG.Debug("Applcation Name: " + Command);
                t.ApplicationName = Command;

                LOG.Debug("Parameters: " + Arguments);
                t.Parameters = Arguments;

                LOG.Debug("Working Directory: " + WorkingDir);
                t.WorkingDirectory = WorkingDir;

                LOG.Debug("Creator: Fabrikam");
                t.Creator = "Fabrikam";

                LOG.Debug("Account: " + Environment.UserDomainName + "\\" + Environment.UserName);
                // Runs under the current process user's domain\name with a null password argument,
                // paired with the logged-on-only flag set next.
                t.SetAccountInformation(Environment.UserDomainName + "\\" + Environment.UserName, null);

                //**Only if user is logged on
                LOG.Debug("Only run if user is logged in");
                // Plain assignment replaces every flag the task had, including Disabled and
                // DeleteWhenDone. Disabled is added back only from features, and callers add other
                // flags after this method returns.
                t.Flags = TaskFlags.RunOnlyIfLoggedOn;

                // Idle mode also sets a 10-minute idle wait and a 60-minute deadline on the task.
                if ((features & TaskFeatures.OnlyIfIdle) == TaskFeatures.OnlyIfIdle)
                {
                    LOG.Debug("Only run if idle");
                    t.Flags |= TaskFlags.StartOnlyIfIdle;
                    t.IdleWaitMinutes = 10;
                    t.IdleWaitDeadlineMinutes = 60;
                }

                if ((features & TaskFeatures.OnlyIfNotOnBatteries) == TaskFeatures.OnlyIfNotOnBatteries)
                {
                    LOG.Debug("Only run if not on batteries");
                    t.Flags |= TaskFlags.DontStartIfOnBatteries;
                }

                // Trigger time of day is taken from nextRun's hour and minute and its start date
                // from nextRun.Date. Example: a nextRun of 14:30 gives a daily trigger at 14:30
                // starting that day.
                if (frequency == TaskFrequency.Daily)
                {
                    Trigger daily = new DailyTrigger((short)nextRun.Hour, (short)nextRun.Minute);
                    daily.BeginDate = nextRun.Date;

                    t.Triggers.Clear();
                    t.Triggers.Add(daily);
                }
                else if (frequency == TaskFrequency.Weekly)
                {
                    Trigger weekly = new WeeklyTrigger((short)nextRun.Hour, (short)nextRun.Minute,
                        DotwFromSystemDotw(nextRun.DayOfWeek));
                    weekly.BeginDate = nextRun.Date;
                    t.Triggers.Clear();
                    t.Triggers.Add(weekly);
                }
                else if (frequency == TaskFrequency.Monthly)
                {
                    Trigger monthly = new MonthlyTrigger((short)nextRun.Hour, (short)nextRun.Minute, new int[] { nextRun.Day });
                    monthly.BeginDate = nextRun.Date;
                    t.Triggers.Clear();
                    t.Triggers.Add(monthly);
                }
                else if (frequency == TaskFrequency.QuarterlyFebruary)
                {
                    // The group is picked from nextRun's month so the first run falls in it.
                    // Example: month 5 (May) selects the February/May/August/November mask, and
                    // month 12 falls to the March group.
                    MonthsOfTheYear month;
                    if (nextRun.Month == 1 || nextRun.Month == 4 || nextRun.Month == 7 || nextRun.Month == 10)
                        month = Every3MonthsJanuary();
                    else if (nextRun.Month == 2 || nextRun.Month == 5 || nextRun.Month == 8 || nextRun.Month == 11)
                        month = Every3MonthsFebruary();
                    else
                        month = Every3MonthsMarch();

                    Trigger quarterlyTrigger = new MonthlyTrigger((short)nextRun.Hour, (short)nextRun.Minute, new int[]{nextRun.Day}, month);
                    quarterlyTrigger.BeginDate = nextRun.Date;
                    t.Triggers.Clear();
					t.Triggers.Add(quarterlyTrigger);
                }
                else if (frequency == TaskFrequency.RunOnce)
                {
                    // The run-once trigger repeats at a 30-minute interval over a 61-minute
                    // duration; IsCorrectlyConfigured requires both to be nonzero.
                    Trigger once = new RunOnceTrigger(nextRun);
					once.DurationMinutes = 61;
					once.IntervalMinutes = 30;
                    once.BeginDate = nextRun.Date;
                    t.Triggers.Clear();
					t.Triggers.Add(once);
                }
                else if (frequency == TaskFrequency.On28th30thAnd31st)
                {
                    // One trigger per month-length group, each on that group's last day: the 28th
                    // for February, the 30th for 30-day months and the 31st for 31-day months.
                    // Together they give one run at the end of each month.
                    MonthlyTrigger trigger28 = new MonthlyTrigger((short)nextRun.Hour, (short)nextRun.Minute, new int[]{28}, Months28Days());
                    MonthlyTrigger trigger30 = new MonthlyTrigger((short)nextRun.Hour, (short)nextRun.Minute, new int[] { 30 }, Months30Days());
                    MonthlyTrigger trigger31 = new MonthlyTrigger((short)nextRun.Hour, (short)nextRun.Minute, new int[] { 31 }, Months31Days());
                    trigger28.BeginDate = nextRun.Date;
                    trigger30.BeginDate = nextRun.Date;
                    trigger31.BeginDate = nextRun.Date;
                    t.Triggers.Clear();
                    t.Triggers.Add(trigger28);
                    t.Triggers.Add(trigger30);
                    t.Triggers.Add(trigger31);
                }
                else
                {
                    LOG.Fatal("Unsupported Trigger type");
                    throw new ApplicationException("Unsupported Trigger type");
                }

                // Applied last, after Flags was reset, so a requested Disabled is what gets saved.
                if ((features & TaskFeatures.Disabled) == TaskFeatures.Disabled)
                {
                    t.Flags |= TaskFlags.Disabled;
                }

                // Save the task
                t.Save();

                // The schtasks process is started without waiting for it and without checking its
                // exit code, so its outcome never affects the return value.
                if (Environment.OSVersion.Version.Major == 6)
                {

                    var process = new System.Diagnostics.Process();

                    // Double quotes are stripped from the name so it cannot end the quoted /TN
                    // argument early; a null name becomes an empty string.
                    var startInfo = new System.Diagnostics.ProcessStartInfo("schtasks", "/TN \"" + (Name ?? "").Replace("\"", "") + "\" /RL HIGHEST");
                    startInfo.CreateNoWindow = true;
                    startInfo.UseShellExecute = false;
                    process.StartInfo = startInfo;

                    process.EnableRaisingEvents = true;

                    process.Start();

                }
            }
            catch (Exception e)
            {
                LOG.Fatal("Error (Swallowed exception): " + e);
                return false;
            }
            return true;
        }

		/// <summary>
		/// Raises 2 to the DayOfWeek number so each day maps to one bit. Example: Sunday (0) gives
		/// 1 and Wednesday (3) gives 8.
		/// </summary>
		internal static DaysOfTheWeek DotwFromSystemDotw(DayOfWeek dayOfWeek)
		{
			return (DaysOfTheWeek)Math.Pow(2.0, (double) dayOfWeek);
		}

        /// <summary>
        /// The all-months mask. PopulateData reads any other monthly mask back as quarterly.
        /// </summary>
        internal static MonthsOfTheYear EveryMonth()
        {
            return MonthsOfTheYear.January | MonthsOfTheYear.February | MonthsOfTheYear.March |
                   MonthsOfTheYear.April | MonthsOfTheYear.May | MonthsOfTheYear.June |
                   MonthsOfTheYear.July | MonthsOfTheYear.August | MonthsOfTheYear.September |
                   MonthsOfTheYear.October | MonthsOfTheYear.November | MonthsOfTheYear.December;
        }
        /// <summary>
        /// These three quarterly masks together cover all twelve months, with each month in exactly
        /// one of them. That is what lets ConfigureTask place any nextRun month.
        /// </summary>
        internal static MonthsOfTheYear Every3MonthsJanuary()
        {
            return MonthsOfTheYear.January | MonthsOfTheYear.April | MonthsOfTheYear.July | MonthsOfTheYear.October;
        }
        internal static MonthsOfTheYear Every3MonthsFebruary()
        {
            return MonthsOfTheYear.February | MonthsOfTheYear.May | MonthsOfTheYear.August | MonthsOfTheYear.November;
        }
        internal static MonthsOfTheYear Every3MonthsMarch()
        {
            return MonthsOfTheYear.March | MonthsOfTheYear.June | MonthsOfTheYear.September | MonthsOfTheYear.December;
        }
        /// <summary>
        /// These month-length masks pair with the 28th/30th/31st day values in ConfigureTask;
        /// IsCorrectlyConfigured accepts only them for the three-trigger layout.
        /// </summary>
        internal static MonthsOfTheYear Months31Days()
        {
            return MonthsOfTheYear.January | MonthsOfTheYear.March | MonthsOfTheYear.May | MonthsOfTheYear.July |
                   MonthsOfTheYear.August | MonthsOfTheYear.October | MonthsOfTheYear.December;
        }
        internal static MonthsOfTheYear Months30Days()
        {
            return MonthsOfTheYear.April | MonthsOfTheYear.June | MonthsOfTheYear.September | MonthsOfTheYear.November;
        }

        internal static MonthsOfTheYear Months28Days()
        {
            return MonthsOfTheYear.February;
        }

        /// <summary>
        /// Repeated calls are harmless, but after the first call any member that uses
        /// _scheduledTasks throws NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            if(_scheduledTasks != null)
            {
                _scheduledTasks.Dispose();
                _scheduledTasks = null;
            }
        }

        /// <summary>
        /// The string is split on '&gt;'. Example: "Job&gt;-x" uses this application's own
        /// executable; "Job&gt;tool.exe&gt;-x" uses tool.exe under the startup folder; a four-part
        /// string gives every field explicitly. Two- and three-part forms use the startup folder as
        /// working directory.
        /// </summary>
        public static IMeldanixTask TaskFromAppSettingString(String scheduleTaskString)
        {
            // A null string becomes "", which splits into one part and so is logged and returns
            // null. A '>' inside the arguments changes the part count.
            string[] parts = (scheduleTaskString??"").Split('>');

            string name, executable, arguments, workingDir;

            if (parts.Length == 2)
            {
                name = parts[0];
                executable = System.Windows.Forms.Application.ExecutablePath;
                arguments = parts[1];
                workingDir = System.Windows.Forms.Application.StartupPath;
            }
            else if (parts.Length == 3)
            {
                name = parts[0];
                executable = System.Windows.Forms.Application.StartupPath + "\\" + parts[1];
                arguments = parts[2];
                workingDir = System.Windows.Forms.Application.StartupPath;
            }
            else if (parts.Length == 4)
            {
                name = parts[0];
                executable = parts[1];
                arguments = parts[2];
                workingDir = parts[3];
            }
            else
            {
                LOG.Error("Improper Task To Add: " + scheduleTaskString);
                return null;
            }

            if (UseVistaApi)
                return new VistaTask(name, executable, arguments, workingDir);

            return new MeldanixTask(name, executable, arguments, workingDir);
        }

        /// <summary>
        /// Returns true when there is nothing to do: a null task or a task that does not exist.
        /// Otherwise it returns whatever Delete reports.
        /// </summary>
        public static bool DeleteIfExists(IMeldanixTask task)
        {
            if (task == null)
            {
                LOG.Debug("Cannot delete the null task.");
                return true; // nothing to delete
            }

            // The check keeps the string concatenation from running when debug logging is off.
            if (LOG.IsDebugEnabled)
            {
                LOG.Debug("Attempting to delete task with name " + task.Name);
            }

            if (task.Exists())
            {
                bool success = task.Delete();

                if (LOG.IsDebugEnabled)
                {
                    LOG.Debug("Result of task deletion: " + success.ToString());
                }
                return success;
            }

            LOG.Debug("Not deleting, task doesn't exist");
            return true;
        }

    }

    public static class MeldanixTaskExtensions
    {
        /// <summary>
        /// Lets RunOnce be called on the interface type. The cast follows UseVistaApi, so a task
        /// object of the other implementation gives false. When the static type is MeldanixTask,
        /// the instance RunOnce is called directly instead of this extension.
        /// </summary>
        public static bool RunOnce(this IMeldanixTask task, DateTime runTime)
        {
            if (MeldanixTask.UseVistaApi)
            {
                VistaTask vt = task as VistaTask;
                return vt != null && vt.RunOnce(runTime);
            }
            MeldanixTask pt = task as MeldanixTask;
            return pt != null && pt.RunOnce(runTime);
        }
    }
}
