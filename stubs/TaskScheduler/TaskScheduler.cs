// Stand-in for the managed Task Scheduler 1.0 wrapper library (namespace TaskScheduler) the
// program names; not this program's code. The Windows scheduler it wraps is not here, so each
// task is kept as an XML file in the Tasks folder of the user's local application data, with its
// triggers, flags and next run time worked out here; Run starts the task's program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace TaskScheduler
{
    [Flags]
    public enum TaskFlags
    {
        DeleteWhenDone = 0x2,
        Disabled = 0x4,
        StartOnlyIfIdle = 0x10,
        DontStartIfOnBatteries = 0x40,
        RunOnlyIfLoggedOn = 0x2000
    }

    [Flags]
    public enum DaysOfTheWeek : short
    {
        Sunday = 0x1,
        Monday = 0x2,
        Tuesday = 0x4,
        Wednesday = 0x8,
        Thursday = 0x10,
        Friday = 0x20,
        Saturday = 0x40
    }

    [Flags]
    public enum MonthsOfTheYear : short
    {
        January = 0x1,
        February = 0x2,
        March = 0x4,
        April = 0x8,
        May = 0x10,
        June = 0x20,
        July = 0x40,
        August = 0x80,
        September = 0x100,
        October = 0x200,
        November = 0x400,
        December = 0x800
    }

    /// <summary>
    /// The tasks of the scheduler, by name.
    /// </summary>
    public class ScheduledTasks : IDisposable
    {
        internal static string Folder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Tasks"); }
        }

        internal static string PathOf(string name)
        {
            return Path.Combine(Folder, name + ".job");
        }

        public string[] GetTaskNames()
        {
            return Directory.Exists(Folder) ? Directory.GetFiles(Folder, "*.job").Select(Path.GetFileNameWithoutExtension).ToArray() : new string[0];
        }

        /// <summary>
        /// The task, or null when there is none of that name.
        /// </summary>
        public Task OpenTask(string name)
        {
            return File.Exists(PathOf(name)) ? Task.Load(name) : null;
        }

        /// <summary>
        /// A new task of that name, kept once saved; throws when the name is taken.
        /// </summary>
        public Task CreateTask(string name)
        {
            if (File.Exists(PathOf(name)))
            {
                throw new ArgumentException("The task " + name + " already exists");
            }
            return new Task(name);
        }

        public bool DeleteTask(string name)
        {
            if (!File.Exists(PathOf(name)))
            {
                return false;
            }
            File.Delete(PathOf(name));
            return true;
        }

        public void Dispose()
        {
        }
    }

    public class Task : IDisposable
    {
        private readonly TriggerList triggers = new TriggerList();

        internal Task(string name)
        {
            Name = name;
            ApplicationName = Parameters = WorkingDirectory = Creator = Account = "";
        }

        public string Name { get; private set; }
        public string ApplicationName { get; set; }
        public string Parameters { get; set; }
        public string WorkingDirectory { get; set; }
        public string Creator { get; set; }
        public TaskFlags Flags { get; set; }
        public short IdleWaitMinutes { get; set; }
        public short IdleWaitDeadlineMinutes { get; set; }
        internal string Account { get; private set; }

        public TriggerList Triggers
        {
            get { return triggers; }
        }

        public void SetAccountInformation(string accountName, string password)
        {
            Account = accountName ?? "";
        }

        /// <summary>
        /// The next time an enabled trigger fires; none (DateTime.MinValue) for a disabled task.
        /// </summary>
        public DateTime NextRunTime
        {
            get
            {
                if ((Flags & TaskFlags.Disabled) == TaskFlags.Disabled)
                {
                    return DateTime.MinValue;
                }
                var runs = triggers.Where(t => !t.Disabled).Select(t => t.NextRun(DateTime.Now)).Where(t => t != DateTime.MinValue).ToList();
                return runs.Count == 0 ? DateTime.MinValue : runs.Min();
            }
        }

        /// <summary>
        /// Starts the task's program now.
        /// </summary>
        public void Run()
        {
            var startInfo = new ProcessStartInfo(ApplicationName, Parameters) { UseShellExecute = false };
            if (!string.IsNullOrEmpty(WorkingDirectory))
            {
                startInfo.WorkingDirectory = WorkingDirectory;
            }
            Process.Start(startInfo).Dispose();
        }

        public void Save()
        {
            Directory.CreateDirectory(ScheduledTasks.Folder);
            new XElement("task",
                new XAttribute("application", ApplicationName), new XAttribute("parameters", Parameters),
                new XAttribute("workingDirectory", WorkingDirectory), new XAttribute("creator", Creator),
                new XAttribute("account", Account), new XAttribute("flags", (int)Flags),
                new XAttribute("idleWait", IdleWaitMinutes), new XAttribute("idleDeadline", IdleWaitDeadlineMinutes),
                triggers.Select(t => t.ToXml())).Save(ScheduledTasks.PathOf(Name));
        }

        internal static Task Load(string name)
        {
            XElement e = XElement.Load(ScheduledTasks.PathOf(name));
            var task = new Task(name)
            {
                ApplicationName = (string)e.Attribute("application"),
                Parameters = (string)e.Attribute("parameters"),
                WorkingDirectory = (string)e.Attribute("workingDirectory"),
                Creator = (string)e.Attribute("creator"),
                Account = (string)e.Attribute("account"),
                Flags = (TaskFlags)(int)e.Attribute("flags"),
                IdleWaitMinutes = (short)(int)e.Attribute("idleWait"),
                IdleWaitDeadlineMinutes = (short)(int)e.Attribute("idleDeadline")
            };
            foreach (XElement t in e.Elements("trigger"))
            {
                task.triggers.Add(Trigger.FromXml(t));
            }
            return task;
        }

        public void Dispose()
        {
        }
    }

    public class TriggerList : IEnumerable<Trigger>
    {
        private readonly List<Trigger> list = new List<Trigger>();

        public int Count
        {
            get { return list.Count; }
        }

        public Trigger this[int index]
        {
            get { return list[index]; }
        }

        public void Add(Trigger trigger)
        {
            list.Add(trigger);
        }

        public void Clear()
        {
            list.Clear();
        }

        public IEnumerator<Trigger> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// When a task runs: on the days the trigger names, from its begin date, at its start time.
    /// </summary>
    public abstract class Trigger
    {
        protected Trigger(short hour, short minutes)
        {
            StartHour = hour;
            StartMinute = minutes;
            BeginDate = DateTime.Today;
        }

        public short StartHour { get; private set; }
        public short StartMinute { get; private set; }
        public DateTime BeginDate { get; set; }
        public bool Disabled { get; set; }
        public int IntervalMinutes { get; set; }
        public int DurationMinutes { get; set; }

        protected abstract bool RunsOn(DateTime day);

        /// <summary>
        /// The first start after the time (within five years), or DateTime.MinValue.
        /// </summary>
        internal DateTime NextRun(DateTime after)
        {
            DateTime day = BeginDate.Date > after.Date ? BeginDate.Date : after.Date;
            for (int i = 0; i < 5 * 366; i++, day = day.AddDays(1))
            {
                DateTime start = day.AddHours(StartHour).AddMinutes(StartMinute);
                if (start > after && RunsOn(day))
                {
                    return start;
                }
            }
            return DateTime.MinValue;
        }

        internal virtual XElement ToXml()
        {
            return new XElement("trigger", new XAttribute("type", GetType().Name), new XAttribute("hour", StartHour),
                new XAttribute("minute", StartMinute), new XAttribute("begin", BeginDate.ToString("o")),
                new XAttribute("disabled", Disabled), new XAttribute("interval", IntervalMinutes), new XAttribute("duration", DurationMinutes));
        }

        internal static Trigger FromXml(XElement e)
        {
            short hour = (short)(int)e.Attribute("hour"), minute = (short)(int)e.Attribute("minute");
            Trigger trigger;
            switch ((string)e.Attribute("type"))
            {
                case "DailyTrigger":
                    trigger = new DailyTrigger(hour, minute, (short)(int)e.Attribute("daysInterval"));
                    break;
                case "WeeklyTrigger":
                    trigger = new WeeklyTrigger(hour, minute, (DaysOfTheWeek)(int)e.Attribute("days"), (short)(int)e.Attribute("weeksInterval"));
                    break;
                case "MonthlyTrigger":
                    trigger = new MonthlyTrigger(hour, minute, ((string)e.Attribute("days")).Split(',').Select(int.Parse).ToArray(), (MonthsOfTheYear)(int)e.Attribute("months"));
                    break;
                default:
                    trigger = new RunOnceTrigger(DateTime.Today.AddHours(hour).AddMinutes(minute));
                    break;
            }
            trigger.BeginDate = DateTime.Parse((string)e.Attribute("begin"), null, System.Globalization.DateTimeStyles.RoundtripKind);
            trigger.Disabled = (bool)e.Attribute("disabled");
            trigger.IntervalMinutes = (int)e.Attribute("interval");
            trigger.DurationMinutes = (int)e.Attribute("duration");
            return trigger;
        }
    }

    public class DailyTrigger : Trigger
    {
        public DailyTrigger(short hour, short minutes) : this(hour, minutes, 1)
        {
        }

        public DailyTrigger(short hour, short minutes, short daysInterval) : base(hour, minutes)
        {
            DaysInterval = daysInterval;
        }

        public short DaysInterval { get; set; }

        protected override bool RunsOn(DateTime day)
        {
            return (day - BeginDate.Date).Days % DaysInterval == 0;
        }

        internal override XElement ToXml()
        {
            XElement e = base.ToXml();
            e.Add(new XAttribute("daysInterval", DaysInterval));
            return e;
        }
    }

    public class WeeklyTrigger : Trigger
    {
        public WeeklyTrigger(short hour, short minutes, DaysOfTheWeek daysOfTheWeek) : this(hour, minutes, daysOfTheWeek, 1)
        {
        }

        public WeeklyTrigger(short hour, short minutes, DaysOfTheWeek daysOfTheWeek, short weeksInterval) : base(hour, minutes)
        {
            WeekDays = daysOfTheWeek;
            WeeksInterval = weeksInterval;
        }

        public DaysOfTheWeek WeekDays { get; set; }
        public short WeeksInterval { get; set; }

        protected override bool RunsOn(DateTime day)
        {
            return (WeekDays & (DaysOfTheWeek)(1 << (int)day.DayOfWeek)) != 0 && (day - BeginDate.Date).Days / 7 % WeeksInterval == 0;
        }

        internal override XElement ToXml()
        {
            XElement e = base.ToXml();
            e.Add(new XAttribute("days", (int)WeekDays), new XAttribute("weeksInterval", WeeksInterval));
            return e;
        }
    }

    public class MonthlyTrigger : Trigger
    {
        public MonthlyTrigger(short hour, short minutes, int[] daysOfMonth) : this(hour, minutes, daysOfMonth, (MonthsOfTheYear)0xFFF)
        {
        }

        public MonthlyTrigger(short hour, short minutes, int[] daysOfMonth, MonthsOfTheYear months) : base(hour, minutes)
        {
            Days = daysOfMonth;
            Months = months;
        }

        public int[] Days { get; set; }
        public MonthsOfTheYear Months { get; set; }

        protected override bool RunsOn(DateTime day)
        {
            return (Months & (MonthsOfTheYear)(1 << (day.Month - 1))) != 0 && Days.Contains(day.Day);
        }

        internal override XElement ToXml()
        {
            XElement e = base.ToXml();
            e.Add(new XAttribute("days", string.Join(",", Days)), new XAttribute("months", (int)Months));
            return e;
        }
    }

    public class RunOnceTrigger : Trigger
    {
        public RunOnceTrigger(DateTime runTime) : base((short)runTime.Hour, (short)runTime.Minute)
        {
            BeginDate = runTime.Date;
        }

        protected override bool RunsOn(DateTime day)
        {
            return day == BeginDate.Date;
        }
    }
}
