/*
 * Represents one Windows Task Scheduler task and manages it through schtasks. It reads a
 * registered task's XML to learn its command, schedule and enabled state, and builds new task XML
 * from string templates to create, replace or run it once. Reading goes through GetTaskXml and
 * PopulateData, which map the trigger layout back to a TaskFrequency and compute the next run with
 * GetNextRun. Writing goes through CreateNew or RunOnce, which choose a principal and optional
 * decrypted credentials, write the XML to a temporary UTF-16 file and register it. The observer
 * lists and the XPath namespace manager are static, so every instance shares them.
 */
namespace meldanix.models.taskscheduler
{
    using System;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Xml;
    using interfaces;
    using meldanix.controllers;
    using meldanix.controllers.simplerequest;
    using meldanix.models.initialization;
    using PelviMex;
    using PelviMex.DataStore;
    using PelviMex.Utilities;
    using PelviMex.Utilities.IO;
    using PelviMex.Utilities.Numeric;
    using PelviMex.Utilities.SystemInformation.OperatingSystem;
    using utility;
    using utility.encryption;
    using TaskFrequency = MeldanixTask.TaskFrequency;
    using TaskFeatures = MeldanixTask.TaskFeatures;

    /// <summary>
    /// An instance is either loaded from an existing task's XML or built with the desired action,
    /// and is then compared, created, replaced or deleted through ScheduledTaskHelper.
    /// </summary>
    public class VistaTask : IMeldanixTask, IDisposable
    {
#region Constants and Fields

        private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(VistaTask));
        /// <summary>
        /// Shared by every VistaTask, so a callback registered through any instance fires for
        /// changes on any instance. Keys are the add-on names passed to the Register and Unregister
        /// methods.
        /// </summary>
        private static readonly ExecuteOperationCollection<string> EnabledObservers = new ExecuteOperationCollection<string>(true);
        private static readonly ExecuteOperationCollection<string> ChangedObservers = new ExecuteOperationCollection<string>(true);

        /// <summary>
        /// Stays null until the first assignment, which lets the Enabled setter skip notifications
        /// on the initial load.
        /// </summary>
        private bool? enabled;

        /// <summary>
        /// Created on first use and then returned for every later document, whatever that
        /// document's NameTable.
        /// </summary>
        private static XmlNamespaceManager _namespaceManager = null;

#endregion
#region Constructors

        /// <summary>
        /// Loads the action fields from a task document such as the one GetTaskXml returns, then
        /// its schedule and enabled state. Missing elements give empty strings.
        /// </summary>
        public VistaTask(string name, XmlDocument doc)
        {
            this.Name = name;

            this.Command = GetValue(doc, "x:Task/x:Actions/x:Exec/x:Command");
            // CreateNew writes the command inside quotes, so stripping one pair here lets
            // IsCorrectlyConfigured compare against the unquoted Command.
            if (this.Command.StartsWith("\"") && this.Command.EndsWith("\""))
            {
                this.Command = this.Command.Substring(1, this.Command.Length - 2);
            }

            this.Arguments = GetValue(doc, "x:Task/x:Actions/x:Exec/x:Arguments");
            this.WorkingDir = GetValue(doc, "x:Task/x:Actions/x:Exec/x:WorkingDirectory");

            this.PopulateData(doc);
        }

        /// <summary>
        /// Describes the desired task. The schedule and enabled state come from the task already
        /// registered under this name, or from the misconfigured defaults when none can be read.
        /// </summary>
        public VistaTask(string name, string command, string arguments, string workingdir)
        {
            this.Name = name;
            this.Command = command;
            this.Arguments = arguments;
            this.WorkingDir = workingdir;

            this.PopulateData(GetTaskXml(name));
            this.UpdateArgumentsForOneToManyEnvironment();
        }

        /// <summary>
        /// When the install was configured from an answers file, inserts "-service " just before
        /// the first "--": "/q --run" becomes "/q -service --run". Arguments with no "--" stay
        /// unchanged.
        /// </summary>
        private void UpdateArgumentsForOneToManyEnvironment()
        {
            // If it's already there, skip this
            if (this.Arguments.Contains("-service"))
            {
                return;
            }
            
            if (!PersistentInstallConfigSettings.ConfiguredUsingAnswersFile)
            {
                return;
            }

            int targetInsertionPoint = this.Arguments.IndexOf("--", StringComparison.Ordinal);
            if (targetInsertionPoint <= -1)
            {
                return;
            }

            this.Arguments = this.Arguments.Insert(targetInsertionPoint, "-service ");
        }

        /// <summary>
        /// Binds prefix x to the root element's namespace. The task schema uses a default
        /// namespace, and XPath cannot match unprefixed names inside one.
        /// </summary>
        private static XmlNamespaceManager GetNamespaceManager(XmlDocument doc)
        {
            if (_namespaceManager != null)
            {
                return _namespaceManager;
            }

            _namespaceManager = new XmlNamespaceManager(doc.NameTable);
            // For a document with no root element the manager is still cached, but without the x
            // prefix.
            if (doc.DocumentElement == null)
            {
                return _namespaceManager;
            }

            _namespaceManager.AddNamespace("x", doc.DocumentElement.NamespaceURI);
            return _namespaceManager;
        }

#endregion
        
#region Properties

        public string Name { get; private set; }

        public string Command { get; private set; }

        public string Arguments { get; set; }

        // This will be used for full reconfigurations instead of emulation of the install.
        internal bool AllowFullReconfigure { get; set; }

        public string WorkingDir { get; private set; }

        /// <summary>
        /// Returns the inner markup of the first node matching xpath, or an empty string when
        /// nothing matches.
        /// </summary>
        private static string GetValue(XmlDocument doc, string xpath)
        {
            XmlNode node = doc.SelectSingleNode(xpath, GetNamespaceManager(doc));

            return node != null ? node.InnerXml : "";
        }

        /// <summary>
        /// The persisted ScheduledScanDisabled setting is consulted only when this is the
        /// configured scheduled task and either the backgroundmonsetup option is present or a full
        /// reconfigure is allowed. Otherwise only the Disabled feature flag decides.
        /// </summary>
        private static bool EnableTask(TaskFeatures features, string taskName, bool allowFullReconfigure = false)
        {
            // For one-to-many environments
            IMeldanixTask scheduledTask = Core.Instance.DataStore.Settings.ScheduledTask;
            bool enableTask;
            if ((Core.Instance.Configuration.HasCommandLineOption("backgroundmonsetup") || allowFullReconfigure)
                && scheduledTask != null && scheduledTask.Name == taskName)
            {
                Log.Debug("Scheduled scan detected; check if it's disabled in a one-to-many environment");
                enableTask = (features & TaskFeatures.Disabled) != TaskFeatures.Disabled
                             && !PersistentInstallConfigSettings.ScheduledScanDisabled;
            }
            else
            {
                enableTask = (features & TaskFeatures.Disabled) != TaskFeatures.Disabled;
            }

            Log.Debug(string.Format("Task {0} enabled? {1}", taskName, enableTask));
            return enableTask;
        }

        #region IMeldanixTask Members

        /// <summary>
        /// /I asks schtasks to run the task now regardless of its conditions. Success needs exit
        /// code 0 and some output.
        /// </summary>
        public bool Run()
        {
            string output;
            return ScheduledTaskHelper.LaunchSchTasks(string.Format("/Run /I /TN {0}", Name), out output) == 0 && !string.IsNullOrEmpty(output);
        }

        /// <summary>
        /// A task counts as existing when its XML can be queried, meaning exit code 0 and non-empty
        /// output.
        /// </summary>
        public bool Exists()
        {
            string output;
            return ScheduledTaskHelper.LaunchSchTasks(string.Format("/Query /TN {0} /XML", Name), out output) == 0 && !string.IsNullOrEmpty(output);
        }

        /// <summary>
        /// Builds the full task XML, writes it to a temporary file and registers it with /create
        /// /f, which replaces any task of the same name. On success, Enabled, Frequency and NextRun
        /// are reloaded from what the scheduler stored.
        /// </summary>
        public bool CreateNew(DateTime nextRun, TaskFrequency frequency, TaskFeatures features)
        {
            string encodedCredentials = PersistentInstallConfigSettings.ScheduledTaskCredentials;
            UsernamePassword credentials = GetCredentials(encodedCredentials);

            // Configured credentials that fail to decrypt make creation fail. An empty setting
            // just means no credentials are used.
            if (!string.IsNullOrEmpty(encodedCredentials) && credentials == null)
            {
                Log.Error("Scheduled task credentials were supplied, but they could not be decrypted");
                return false;
            }

            bool enableTask = EnableTask(features, this.Name, AllowFullReconfigure);
            TaskPrincipalXml principalXml = GetPrincipal(credentials != null ? credentials.Username : null);

            // Placeholders in braces are filled by plain string replacement below. The UTF-16
            // declaration matches the Encoding.Unicode used when the file is written.
            const string XML =
                @"<?xml version=""1.0"" encoding=""UTF-16""?>
<Task version=""1.2"" xmlns=""http://schemas.microsoft.com/windows/2004/02/mit/task"">
  <RegistrationInfo>
    <Author>PelviMex</Author>
  </RegistrationInfo>
  <Triggers>
{TRIGGERS}
  </Triggers>
  <Settings>
    <Enabled>{ENABLED}</Enabled>
    <ExecutionTimeLimit>PT22H</ExecutionTimeLimit>
    <Hidden>false</Hidden>
    <StartWhenAvailable>true</StartWhenAvailable>
    <WakeToRun>false</WakeToRun>
    <DisallowStartIfOnBatteries>{DISALLOWONBATTERY}</DisallowStartIfOnBatteries>
    <StopIfGoingOnBatteries>false</StopIfGoingOnBatteries>
    <RunOnlyIfIdle>{RUNONLYIDLE}</RunOnlyIfIdle>
    <Priority>5</Priority>
    <IdleSettings>
      <Duration>PT0S</Duration>
      <WaitTimeout>PT1048560S</WaitTimeout>
      <StopOnIdleEnd>false</StopOnIdleEnd>
      <RestartOnIdle>false</RestartOnIdle>
    </IdleSettings>
  </Settings>
  <Principals>
    {PRINCIPAL}
  </Principals>
  <Actions Context=""Author"">
    <Exec>
      <Command>""{COMMAND}""</Command>
      <Arguments>{ARGUMENTS}</Arguments>
      <WorkingDirectory>{WORKINGDIR}</WorkingDirectory>
    </Exec>
  </Actions>
</Task>";

            // Feature flags map to settings: RunOnlyIfIdle sets RunOnlyIfIdle, and
            // StopIfMachineIsOnBattery sets DisallowStartIfOnBatteries. TRIGGERS comes from
            // GetTriggersXml, which throws for frequencies it does not handle.
            string xml = XML.Replace("{ENABLED}", enableTask.ToString().ToLowerInvariant())
                            .Replace("{PRINCIPAL}", principalXml.ToXml().ToString())
                            .Replace("{TRIGGERS}", GetTriggersXml(nextRun, frequency))
                            .Replace("{RUNONLYIDLE}", (features & TaskFeatures.RunOnlyIfIdle) == TaskFeatures.RunOnlyIfIdle ? "true" : "false")
                            .Replace("{DISALLOWONBATTERY}", (features & TaskFeatures.StopIfMachineIsOnBattery) == TaskFeatures.StopIfMachineIsOnBattery ? "true" : "false")
                            .Replace("{COMMAND}", Command)
                            .Replace("{ARGUMENTS}", Arguments)
                            .Replace("{WORKINGDIR}", WorkingDir);

            string path = Path.GetTempFileName();
            bool success = StreamWriterUtility.Write(xml, false, path, false, System.Text.Encoding.Unicode);
            if (!success)
            {
                Log.Error("CreateNew could not write task xml to the file: " + path);
                return false;
            }

            Log.Debug(xml);
            Log.Debug("Temp file " + path + " exists? " + File.Exists(path));

            if (File.Exists(path))
            {
                Log.Debug("Contents of temp file:\n" + File.ReadAllText(path));
            }

            // CreateWithCredentials returns null unless the principal is Credentialed and
            // credentials exist. Only on null does the plain /create run, so exactly one
            // registration is attempted.
            int result = CreateWithCredentials(principalXml, path, credentials)
                ?? ScheduledTaskHelper.LaunchSchTasks(string.Format("/create /f /tn {0} /xml \"{1}\"", Name, path));

            // An access-denied delete is logged and ignored; the registration result alone decides
            // the return value.
            try
            {
                File.Delete(path);
            }
            catch (UnauthorizedAccessException)
            {
                Log.Debug("Failed to delete temporary file");
            }

            if (result == 0)
            {
                // Assigned before the reload, so observers fire if the state differs from what
                // this object held. PopulateData then sets it again from the stored task.
                Enabled = enableTask;
                PopulateData(GetTaskXml(Name));
                return true;
            }

            Log.Error("Scheduled task creation failed with: " + result);
            return false;
        }

        /// <summary>
        /// Passes the account and password on the schtasks command line with /RU and /RP. Returns
        /// null when the task is not credentialed, so the caller falls back to a plain create.
        /// </summary>
        private int? CreateWithCredentials(TaskPrincipalXml principal, string taskFilename, UsernamePassword credentials)
        {
            if (principal.Type != InstallConfigScheduledTaskType.Credentialed || credentials == null)
            {
                return null;
            }

            return ScheduledTaskHelper.LaunchSchTasks(
                string.Format("/create /f /tn {0} /xml \"{1}\" /RU \"{2}\" /RP \"{3}\"",
                              Name, taskFilename, EscapeArgument(credentials.Username), EscapeArgument(credentials.Password)));
        }

        /// <summary>
        /// Escapes a value for use inside double quotes on a Windows command line. Backslashes
        /// before a quote are doubled and the quote gets its own backslash, so x"y becomes x\"y.
        /// Trailing backslashes are doubled so they cannot escape the closing quote, so path\
        /// becomes path\\.
        /// </summary>
        private static string EscapeArgument(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value ?? "";
            }

            string escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
            return Regex.Replace(escaped, @"(\\+)$", @"$1$1");
        }

        /// <summary>
        /// Decrypts the persisted credential string and splits it. Null means either nothing was
        /// configured or decryption or parsing threw; callers tell these apart by checking whether
        /// the encoded input was empty.
        /// </summary>
        private static UsernamePassword GetCredentials(string encodedCredentials)
        {
            if (string.IsNullOrEmpty(encodedCredentials))
            {
                return null;
            }

            try
            {
                SimpleRequestHandler.InitializeEncryptors();
                string decodedCredentials = SimpleEncryptionHelper.DecryptString(encodedCredentials, EncryptorPackageType.Aes256WithAkamaiKey);
                return new UsernamePassword(decodedCredentials);
            }
            catch (Exception e)
            {
                Log.Error("Exception when encrypting proxy information: " + e);
                return null;
            }
        }

        private static TaskPrincipalXml GetPrincipal(string credentialedUserId = null)
        {
            switch (PersistentInstallConfigSettings.ScheduledTaskType)
            {
                case InstallConfigScheduledTaskType.System:
                    return new TaskPrincipalXml(InstallConfigScheduledTaskType.System);

                case InstallConfigScheduledTaskType.Credentialed:
                    return new TaskPrincipalXml(InstallConfigScheduledTaskType.Credentialed, credentialedUserId);

                default:
                    return new TaskPrincipalXml(InstallConfigScheduledTaskType.Installer, Environment.UserDomainName + "\\" + Environment.UserName);
            }
        }

        /// <summary>
        /// Reloads the registered task by name and compares command, arguments and working
        /// directory exactly. Schedule and enabled state are not part of this check.
        /// </summary>
        public bool IsCorrectlyConfigured()
        {
            VistaTask task = GetTaskFromName(Name);

            if (task == null)
            {
                Log.Info("Cannot open task, doesn't exist.");
                return false;
            }

            if (task.Command != Command)
            {
                Log.Info("Command does not match.");
                Log.Info("task.Command: " + task.Command);
                Log.Info("Command: " + Command);
                return false;
            }

            if (task.Arguments != Arguments)
            {
                Log.Info("Arguments do not match.");
                return false;
            }

            if (task.WorkingDir != WorkingDir)
            {
                Log.Info("Working directory does not match.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// True when the scheduled time, frequency or enabled state differs from the values last
        /// read from the scheduler.
        /// </summary>
        public bool IsChanged(DateTime nextRun, TaskFrequency frequency, bool isEnabled)
        {
            return (NextRun != nextRun || Frequency != frequency || Enabled != isEnabled);
        }

        /// <summary>
        /// Deletes the task, then recreates it. ChangedObservers run on success, possibly after the
        /// Enabled setter already notified them during CreateNew.
        /// </summary>
        public bool ChangeExisting(DateTime nextRun, TaskFrequency frequency, TaskFeatures features)
        {
            Delete();
            bool result = CreateNew(nextRun, frequency, features);
            if (result)
            {
                ChangedObservers.Execute();
            }
            else
            {
                Log.Error("Failed to change existing task");
            }
            return result;
        }

        public bool Delete()
        {
            return ScheduledTaskHelper.DeleteTaskWithName(Name);
        }

        /// <summary>
        /// Adds to the static list shared by all instances, keyed by add-on name.
        /// </summary>
        public void RegisterForEnabledChange(string addOn, ExecuteOperationDelegate onChange)
        {
            EnabledObservers.Add(addOn, onChange);
        }

        public void UnregisterForEnabledChange(string addOn)
        {
            EnabledObservers.Remove(addOn);
        }

        public void RegisterForChange(string addOn, ExecuteOperationDelegate onChange)
        {
            ChangedObservers.Add(addOn, onChange);
        }

        public void UnregisterForChange(string addOn)
        {
            ChangedObservers.Remove(addOn);
        }

        /// <summary>
        /// Reads false until a value has been set.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return enabled.GetValueOrDefault(false);
            }

            private set
            {
                // The first assignment only records the value. Later assignments notify both
                // observer lists, but only when the value actually flips.
                bool hadValue = enabled.HasValue;
                bool oldValue = Enabled;
                enabled = value;
                if (hadValue && oldValue != value)
                {
                    EnabledObservers.Execute();
                    ChangedObservers.Execute();
                }
            }
        }

        public DateTime NextRun { get; private set; }

        public TaskFrequency Frequency { get; private set; }

        /// <summary>
        /// Returns 11 or 13 for the two tasks whose names match those configuration settings, and
        /// 10 for any other task.
        /// </summary>
        public int RepeatIntervalInMinutes
        {
            get
            {
                if (Name == MainController.Instance.Core.Configuration.GetSetting("pelvimexbackgroundmonitortask.schtask.name"))
                {
                    return 11;
                }

                if (Name == MainController.Instance.Core.Configuration.GetSetting("systemtoolsdailytest.schtask.name"))
                {
                    return 13;
                }

                return 10;
            }
        }

        /// <summary>
        /// Registers a separate task named Name + "_once" that reuses this task's action and
        /// principal. It has one TimeTrigger at runTime, expires a minute later and is deleted once
        /// expired. Refuses when the registered main task's action does not match this object.
        /// </summary>
        public bool RunOnce(DateTime runTime)
        {
            if (!IsCorrectlyConfigured())
            {
                Log.Error("Cannot make a temporary copy of task '" + Name + "' because it is not correctly configured");
                return false;
            }

            string tempName = (Name + "_once");

            // Clean up any old run-once instances of our scan still around
            ScheduledTaskHelper.DeleteTaskWithName(tempName);

            const string XML =
                @"<?xml version=""1.0"" encoding=""UTF-16""?>
<Task version=""1.2"" xmlns=""http://schemas.microsoft.com/windows/2004/02/mit/task"">
  <RegistrationInfo>
    <Author>PelviMex</Author>
  </RegistrationInfo>
  <Triggers>
    <TimeTrigger>
      <StartBoundary>{START_TIME}</StartBoundary>
      <EndBoundary>{EXPIRE_TIME}</EndBoundary>
      <Enabled>true</Enabled>
    </TimeTrigger>
  </Triggers>
  <Settings>
    <Enabled>true</Enabled>
    <DeleteExpiredTaskAfter>PT0S</DeleteExpiredTaskAfter>
    <ExecutionTimeLimit>PT22H</ExecutionTimeLimit>
    <Hidden>false</Hidden>
    <StartWhenAvailable>true</StartWhenAvailable>
    <WakeToRun>false</WakeToRun>
    <DisallowStartIfOnBatteries>false</DisallowStartIfOnBatteries>
    <StopIfGoingOnBatteries>false</StopIfGoingOnBatteries>
    <RunOnlyIfIdle>false</RunOnlyIfIdle>
    <Priority>7</Priority>
    <IdleSettings>
      <Duration>PT0S</Duration>
      <WaitTimeout>PT1048560S</WaitTimeout>
      <StopOnIdleEnd>false</StopOnIdleEnd>
      <RestartOnIdle>false</RestartOnIdle>
    </IdleSettings>
  </Settings>
  <Principals>
    {PRINCIPAL}
  </Principals>
  <Actions Context=""Author"">
    <Exec>
      <Command>""{COMMAND}""</Command>
      <Arguments>{ARGUMENTS}</Arguments>
      <WorkingDirectory>{WORKINGDIR}</WorkingDirectory>
    </Exec>
  </Actions>
</Task>";

            // The "s" format gives the yyyy-MM-ddTHH:mm:ss form with no time zone, matching the
            // StartBoundary and EndBoundary fields.
            string startTime = runTime.ToString("s");
            string expireTime = runTime.AddMinutes(1.0d).ToString("s");

            string encodedCredentials = PersistentInstallConfigSettings.ScheduledTaskCredentials;
            UsernamePassword credentials = GetCredentials(encodedCredentials);

            if (!string.IsNullOrEmpty(encodedCredentials) && credentials == null)
            {
                Log.Error("Scheduled task credentials were supplied, but they could not be decrypted");
                return false;
            }

            TaskPrincipalXml principal = GetPrincipal(credentials != null ? credentials.Username : null);

            string xml = XML.Replace("{START_TIME}", startTime)
                            .Replace("{EXPIRE_TIME}", expireTime)
                            .Replace("{PRINCIPAL}", principal.ToXml().ToString())
                            .Replace("{COMMAND}", Command)
                            .Replace("{ARGUMENTS}", Arguments)
                            .Replace("{WORKINGDIR}", WorkingDir);

            string path = Path.GetTempFileName();
            bool success = StreamWriterUtility.Write(xml, false, path, false, System.Text.Encoding.Unicode);
            if (!success)
            {
                Log.Error("RunOnce could not write task xml to the file: " + path);
                return false;
            }

            Log.Debug("The RunOnce task XML is:\n" + xml);

            // Name is swapped because CreateWithCredentials builds its command from Name. The
            // original is restored right after, so the object still refers to the main task.
            string originalName = Name;
            Name = tempName;

            int result = CreateWithCredentials(principal, path, credentials)
                ?? ScheduledTaskHelper.LaunchSchTasks(string.Format("/create /f /tn {0} /xml \"{1}\"", Name, path));

            Name = originalName;

            // Clean up the XML file
            try
            {
                // Unlike CreateNew, any exception from this delete is logged and ignored.
                File.Delete(path);
            }
            catch (Exception e)
            {
                Log.Warn("Could not delete the RunOnce XML file " + path + ": " + e);
            }

            if (result == 0)
            {
                return true;
            }

            Log.Error("Scheduled task launch failed with result code: " + result);
            return false;
        }
#endregion
#endregion

#region Implementation

        /// <summary>
        /// Derives Frequency, NextRun and Enabled from the trigger layout. No Triggers element
        /// gives WithinLastWeek, a single trigger is read by its type, and several triggers are
        /// read as the DailyCorrelatingRunAtLogin set that GetTriggersXml writes. A null document
        /// gives the misconfigured defaults.
        /// </summary>
        private void PopulateData(XmlDocument doc)
        {
            if (doc == null)
            {
                this.PopulateMisconfiguredData();
                return;
            }

            XmlNode triggers = doc.SelectSingleNode("x:Task/x:Triggers", GetNamespaceManager(doc));

            if (triggers == null)
            {
                // NextRun keeps whatever value it already had.
                Frequency = TaskFrequency.WithinLastWeek;
            }
            else if (triggers.ChildNodes.Count == 1)
            {
                XmlNode trigger = triggers.ChildNodes[0];
                DateTime startTime = GetDateValue(trigger["StartBoundary"]);

                if (trigger.Name == "TimeTrigger")
                {
                    Frequency = TaskFrequency.Once;
                    NextRun = startTime;
                }
                else if ((trigger.Name == "CalendarTrigger") && (trigger.ChildNodes.Count > 0))
                {
                    XmlNode scheduleType = trigger["ScheduleByDay"] ?? trigger["ScheduleByWeek"] ?? trigger["ScheduleByMonth"];

                    if (scheduleType == null)
                    {
                        this.PopulateMisconfiguredData();
                    }
                    else if (scheduleType.Name == "ScheduleByDay")
                    {
                        Frequency = TaskFrequency.Daily;
                    }
                    else if (scheduleType.Name == "ScheduleByWeek")
                    {
                        Frequency = TaskFrequency.Weekly;
                    }
                    else if (scheduleType.Name == "ScheduleByMonth")
                    {
                        XmlNode months = scheduleType["Months"];
                        if (months == null)
                        {
                            this.PopulateMisconfiguredData();
                        }
                        else
                        {
                            // Twelve listed months mean Monthly; any other count is read as the
                            // every-three-months pattern.
                            Frequency = months.ChildNodes.Count == 12 ? TaskFrequency.Monthly : TaskFrequency.EveryNMonths;
                        }
                    }

                    // GetNextRun moves a past StartBoundary forward to its next occurrence and
                    // keeps a future one.
                    NextRun = GetNextRun(Frequency, startTime);
                }
                else
                {
                    this.PopulateMisconfiguredData();
                }
            }
            else
            {
                Frequency = TaskFrequency.DailyCorrelatingRunAtLogin;
                // Only the first trigger's StartBoundary supplies the time of day.
                NextRun = GetNextRun(Frequency, GetDateValue(triggers.ChildNodes[0]["StartBoundary"]));
            }

            // Runs after every branch, so a false set by PopulateMisconfiguredData during trigger
            // parsing is replaced by the document's own Enabled value. A missing or unparseable
            // value counts as enabled.
            this.Enabled = GetBoolValue(doc.SelectSingleNode("x:Task/x:Settings/x:Enabled", GetNamespaceManager(doc)));
        }

        private static bool GetBoolValue(XmlNode node)
        {
            bool result;
            return ((node != null) && bool.TryParse(node.InnerText, out result)) ? result : true;
        }

        /// <summary>
        /// Returns startBoundary unchanged when it is not in the past, and also for Once,
        /// WithinLastWeek and any frequency without a case below. The time of day always comes from
        /// startBoundary.
        /// </summary>
        private static DateTime GetNextRun(TaskFrequency frequency, DateTime startBoundary)
        {
            if (startBoundary < DateTime.Now)
            {
                switch (frequency)
                {
                    case TaskFrequency.Daily: // daily
                        DateTime today = DateTime.Now;
                        // Example: a boundary at 02:00 with the time now 10:00 gives tomorrow at
                        // 02:00; at 01:00 it gives today at 02:00.
                        if (DateTime.Now.TimeOfDay > startBoundary.TimeOfDay)
                        {
                            today = today.AddDays(1);
                        }

                        return CreateNextRun(today.Year, today.Month, today.Day, startBoundary);

                    case TaskFrequency.Weekly: // weekly
                        today = DateTime.Now;
                        // Days until the boundary's weekday, from 0 to 6. A Monday (1) boundary
                        // with today Thursday (4) gives (7 + 1 - 4) % 7 = 4. On the same weekday,
                        // once past the boundary time, it moves a full week.
                        int offset = 7 + (int)startBoundary.DayOfWeek - (int)today.DayOfWeek;
                        offset %= 7;
                        if (offset == 0)
                        {
                            if (DateTime.Now.TimeOfDay > startBoundary.TimeOfDay)
                            {
                                offset = 7;
                            }
                        }

                        today = today.AddDays(offset);
                        return CreateNextRun(today.Year, today.Month, today.Day, startBoundary);

                    case TaskFrequency.Monthly: // monthly
                        DateTime nextRun = CreateNextRun(DateTime.Today.Year, DateTime.Today.Month, startBoundary.Day, startBoundary);

                        // The same day of month always moves to next month, even if the time is
                        // still ahead; otherwise only a past date moves. Example: boundary day 15
                        // with today the 20th gives the 15th of next month.
                        if (startBoundary.Day == DateTime.Today.Day || DateTime.Now >= nextRun)
                        {
                            nextRun = nextRun.AddMonths(1);
                        }

                        return nextRun;

                    case TaskFrequency.EveryNMonths:
                        // This gives the step to the next month in the three-month cycle.
                        // The loop below then adds 3 months until the result is no longer in the
                        // past.
                        int nMonth = (Math.Abs((startBoundary.Month + 12) - DateTime.Today.Month) % 3);
                        // Example: boundary month 2 with today in month 6 gives |14 - 6| % 3 = 2,
                        // so month 8 is tried. CreateNextRun folds a month above 12 back into 1 to
                        // 12 of the same year.
                        nextRun = CreateNextRun(DateTime.Today.Year, DateTime.Today.Month + nMonth, startBoundary.Day, startBoundary);

                        while (nextRun < DateTime.Now)
                        {
                            nextRun = nextRun.AddMonths(3);
                        }

                        return nextRun;

                    case TaskFrequency.DailyCorrelatingRunAtLogin: // no relevant date info, start with the last day of the month
                        today = DateTime.Today;
                        // Targets the last day of the current month, or of next month when today
                        // already is the last day. A 29 February target becomes the 28th.
                        if (today.Day == DateTime.DaysInMonth(today.Year, today.Month))
                        {
                            today = today.AddMonths(1);
                        }

                        int day = DateTime.DaysInMonth(today.Year, today.Month);
                        if (today.Month == 2 && day == 29)
                        {
                            day = 28;
                        }

                        return CreateNextRun(today.Year, today.Month, day, startBoundary);
                }
            }

            return startBoundary;
        }

        /// <summary>
        /// Builds a date at startBoundary's time of day. It folds month into 1 to 12 without
        /// changing the year (14 becomes 2, 12 stays 12) and clamps day to the month length, so day
        /// 31 in April gives 30.
        /// </summary>
        private static DateTime CreateNextRun(int year, int month, int day, DateTime startBoundary)
        {
            month %= 12;
            if (month == 0)
            {
                month = 12;
            }

            int maxDaysInTargetMonth = DateTime.DaysInMonth(year, month);
            if (maxDaysInTargetMonth < day)
            {
                day = maxDaysInTargetMonth;
            }

            return new DateTime(year, month, day, startBoundary.Hour, startBoundary.Minute, startBoundary.Second);
        }

        /// <summary>
        /// Parses StartBoundary text with the US-culture helper. A missing node or unparseable text
        /// yields DateTimeUtility's minimum UTC value.
        /// </summary>
        private static DateTime GetDateValue(XmlNode node)
        {
            if (node != null)
            {
                string date = node.InnerText;
                DateTime dateTime;
                if (DateTimeParser.TryParseDateWithUSCulture(date, out dateTime))
                {
                    return dateTime;
                }
            }

            return DateTimeUtility.GetMinUtcDateTime();
        }

        /// <summary>
        /// Defaults for tasks whose schedule cannot be understood. Setting Enabled here notifies
        /// observers if a value was already set and was true.
        /// </summary>
        private void PopulateMisconfiguredData()
        {
            NextRun = DateTimeUtility.GetMinUtcDateTime();
            Frequency = TaskFrequency.WithinLastWeek;
            Enabled = false;
        }

        /// <summary>
        /// Produces Triggers content that PopulateData maps back to the same frequency. Daily,
        /// Weekly, Monthly and EveryNMonths get one CalendarTrigger, DailyCorrelatingRunAtLogin
        /// gets three, and Once gets a TimeTrigger. Any other frequency throws.
        /// </summary>
        private static string GetTriggersXml(DateTime nextRun, TaskFrequency frequency)
        {
            switch (frequency)
            {
                case TaskFrequency.Daily:
                    return GetCalendarTriggerXml(nextRun, @"
      <ScheduleByDay>
        <DaysInterval>1</DaysInterval>
      </ScheduleByDay>");

                case TaskFrequency.Weekly:
                    // The day element is named from nextRun.DayOfWeek, so a Monday gives
                    // <Monday/>.
                    return GetCalendarTriggerXml(nextRun, String.Format(@"
      <ScheduleByWeek>
        <WeeksInterval>1</WeeksInterval>
        <DaysOfWeek>
          <{0}/>
        </DaysOfWeek>
      </ScheduleByWeek>", nextRun.DayOfWeek));

                case TaskFrequency.Monthly:
                    return GetMonthlyTriggerXml(nextRun, nextRun.Day, MeldanixTask.EveryMonth());

                case TaskFrequency.EveryNMonths:
                    TaskScheduler.MonthsOfTheYear months;

                     // The month set depends on nextRun's place in the three-month cycle. Months
                     // 1, 4, 7 and 10 share one set, 2, 5, 8 and 11 another, and 3, 6, 9 and 12
                     // the third.
                     if(( nextRun.Month == 1 ) || (nextRun.Month == 4) || (nextRun.Month == 7) || (nextRun.Month == 10))
                     {
                         months = MeldanixTask.Every3MonthsJanuary();
                     }
                     else if((nextRun.Month == 2) || (nextRun.Month == 5) || (nextRun.Month == 8) || (nextRun.Month == 11))
                     {
                         months = MeldanixTask.Every3MonthsFebruary();
                     }
                     else
                     {
                         months = MeldanixTask.Every3MonthsMarch();
                     }
                     

                    return GetMonthlyTriggerXml(nextRun, nextRun.Day, months);

                case TaskFrequency.DailyCorrelatingRunAtLogin:
                    // Three monthly triggers on days 28, 30 and 31, each with its own month set.
                    // PopulateData therefore sees more than one trigger and reads this frequency
                    // back.
                    String xml = GetMonthlyTriggerXml(nextRun, 28, MeldanixTask.Months28Days()) + '\n';
                    xml += GetMonthlyTriggerXml(nextRun, 30, MeldanixTask.Months30Days()) + '\n';
                    xml += GetMonthlyTriggerXml(nextRun, 31, MeldanixTask.Months31Days());
                    return xml;

                case TaskFrequency.Once:
                    // The one-off trigger starts 30 minutes after nextRun.
                    return String.Format(@"
    <TimeTrigger>
      <StartBoundary>{0}</StartBoundary>
      <Enabled>true</Enabled>
    </TimeTrigger>", nextRun.AddMinutes(30.0d).ToString("s")); 

                default:
                    Log.Fatal("Unsupported Trigger type");
                    throw new ApplicationException("Unsupported Trigger type");
            }
        }

        /// <summary>
        /// Writes each enum value contained in months as an empty element named after that value,
        /// all under a single day of month.
        /// </summary>
        private static string GetMonthlyTriggerXml(DateTime nextRun, int day, TaskScheduler.MonthsOfTheYear months)
        {
            string monthsFragment = "";
            foreach (TaskScheduler.MonthsOfTheYear month in Enum.GetValues(typeof(TaskScheduler.MonthsOfTheYear)))
            {
                // If months contains the signle-bit month being tested by the loop
                if ((months & month) == month)
                {
                    monthsFragment = monthsFragment + "\n<" + month + "/>";
                }
            }

            return GetCalendarTriggerXml(nextRun, String.Format(@"
      <ScheduleByMonth>
        <DaysOfMonth>
          <Day>{0}</Day>
        </DaysOfMonth>
        <Months>{1}
        </Months>
      </ScheduleByMonth>", day, monthsFragment));
        }

        /// <summary>
        /// Wraps a schedule fragment in an enabled CalendarTrigger whose StartBoundary is nextRun
        /// in the "s" format.
        /// </summary>
        private static string GetCalendarTriggerXml(DateTime nextRun, string scheduleXml)
        {
            string s = nextRun.ToString("s");
            return String.Format(@"
    <CalendarTrigger>
      <Enabled>true</Enabled>
      <StartBoundary>{0}</StartBoundary>
      {1}
    </CalendarTrigger>", s, scheduleXml);
        }

        /// <summary>
        /// The schtasks exit code is ignored. Empty output or XML that fails to load gives null,
        /// which PopulateData treats as a misconfigured task.
        /// </summary>
        private static XmlDocument GetTaskXml(string name)
        {
            string output;
            ScheduledTaskHelper.LaunchSchTasks(string.Format("/Query /TN {0} /XML", name),out output);

            if (string.IsNullOrEmpty(output))
            {
                Log.Info("Cannot load task from empty string.");
                return null;
            }

            var doc = new XmlDocument();
            try
            {
                doc.LoadXml(output);
            }
            catch (Exception e)
            {
                Log.Error("Failed to load xml document.", e);
                return null;
            }

            return doc;
        }

        /// <summary>
        /// Returns null when the task cannot be queried or parsed.
        /// </summary>
        public static VistaTask GetTaskFromName(string name)
        {
            XmlDocument doc = GetTaskXml(name);
            return doc != null ? new VistaTask(name, doc) : null;
        }

        public void Dispose()
        {
        }
#endregion
    }
}
