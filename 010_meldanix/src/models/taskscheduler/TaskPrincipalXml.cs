/*
 * Builds the Principal element of a Task Scheduler task definition from a task type and an
 * optional user id. The constructor stores both values, and ToXml turns them into XML, picking the
 * logon type from the task type.
 */
using System.Xml.Linq;
using meldanix.interfaces;
using meldanix.models.initialization;

namespace meldanix.models.taskscheduler
{
    class TaskPrincipalXml
    {
        private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(TaskPrincipalXml));

        /// <summary>
        /// Well-known LocalSystem SID. System tasks write it as UserId, so they need no account
        /// name.
        /// </summary>
        const string SystemId = "S-1-5-18";

        public InstallConfigScheduledTaskType Type { get; private set; }

        public string UserId { get; private set; }

        public TaskPrincipalXml(InstallConfigScheduledTaskType type, string userId = null)
        {
            Type = type;

            if (type == InstallConfigScheduledTaskType.Installer || type == InstallConfigScheduledTaskType.System)
            {
                UserId = userId;
                return;
            }

            // Types other than Installer and System reach this check. An empty id is logged and
            // UserId stays null, which ToXml later writes as an empty UserId element.
            if (string.IsNullOrEmpty(userId))
            {
                Log.Error("TaskPrincipalXml should have a userId provided!");
                return;
            }

            UserId = userId;
        }

        public XElement ToXml()
        {
            // An Installer principal with no user id produces no element, so the caller gets null
            // instead of XML.
            if (Type == InstallConfigScheduledTaskType.Installer && string.IsNullOrEmpty(UserId))
            {
                return null;
            }

            // No standard library support building a Task XML doc
            XElement principalElement = new XElement("Principal",
                    new XAttribute("id", "Author"),
                    new XElement("RunLevel", new XText("HighestAvailable"))
                );

            // Types not listed below get a principal holding only the RunLevel element.
            switch (Type)
            {
                case InstallConfigScheduledTaskType.Installer:
                    principalElement.Add(
                        new XElement("UserId", new XText(UserId ?? "")),
                        new XElement("LogonType", new XText("InteractiveToken"))
                    );
                    break;
                case InstallConfigScheduledTaskType.Credentialed:
                    principalElement.Add(
                        new XElement("UserId", new XText(UserId ?? "")),
                        new XElement("LogonType", new XText("Password")));
                    break;
                case InstallConfigScheduledTaskType.System:
                    principalElement.Add(new XElement("UserId", new XText(SystemId)));
                    break;
            }

            return principalElement;
        }
    }
}
