using System.Text;
using asapi;
using meldanix.models.sysinfo.page;
using PelviMex.Actions;

namespace meldanix.views.custom.formatters
{
    /// <summary>
    /// The system information page as plain text, one line per section, device and property,
    /// indented by depth; the text is complete once the iteration has run.
    /// </summary>
    public class StringSysinfoPageHandler : ISysinfoPageHandler
    {
        private readonly StringBuilder text = new StringBuilder();
        private int depth;

        public string Text
        {
            get { return text.ToString(); }
        }

        public bool CanHandleNonUISection
        {
            get { return true; }
        }

        public void IterationCompleted()
        {
        }

        public void HandleSection(string title, string description, string imageName, string trackName)
        {
            HandleSection(title, description, imageName);
        }

        public void HandleSection(string title, string description, string imageName)
        {
            AppendLine(title);
            depth++;
        }

        public void EndSection()
        {
            depth--;
        }

        public void HandleDevice(string title, Device device)
        {
            AppendLine(title);
            depth++;
        }

        public void EndDevice()
        {
            depth--;
        }

        public void HandleProperty(string key, string title, string value, string guid, bool isDetailedInfo)
        {
            AppendLine(title + ": " + value);
            depth++;
        }

        public void HandleProperty(string key, string title, Table value, string guid, bool isDetailedInfo)
        {
            AppendLine(title + ":");
            text.AppendLine(value.toText());
            depth++;
        }

        public void EndProperty()
        {
            depth--;
        }

        public void HandleTool(string title, string description, string trackingId, IAction action)
        {
        }

        private void AppendLine(string line)
        {
            text.Append(' ', depth * 2).AppendLine(line);
        }
    }
}
