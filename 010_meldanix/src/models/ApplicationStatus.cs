namespace meldanix.models.scriptlet.controller
{
    /// <summary>
    /// Whether the program came back from a restart that a troubleshooter asked for, so its page
    /// loads the state it had.
    /// </summary>
    public class ApplicationStatus
    {
        /// <summary>
        /// None and NoRestart both mean no restart is pending.
        /// </summary>
        public enum RestartStatus
        {
            None,
            NoRestart = None,
            Restarted
        }

        private static readonly ApplicationStatus instance = new ApplicationStatus();

        public static ApplicationStatus Instance
        {
            get { return instance; }
        }

        public RestartStatus ShouldLoadPriorState { get; set; }

        public void ClearRebootState()
        {
            ShouldLoadPriorState = RestartStatus.None;
        }
    }
}
