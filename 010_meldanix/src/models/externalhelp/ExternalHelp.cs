using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using appupdatercommon.CoreLanguage.Collections.Generic;
using meldanix.models.properties;
using PelviMex;

namespace meldanix.models.externalhelp
{
    /// <summary>
    /// A help topic another program adds to the help window: an HTML file per language (its name
    /// holds "{lang}"), its title, its subtopics, and what went wrong loading it.
    /// </summary>
    public class HelpTopic
    {
        public string FilenameTemplate { get; internal set; }
        public string Title { get; internal set; }
        public string Html { get; internal set; }
        public ExternalHelpStatus LoadStatus { get; internal set; }
        public IList<string> MissingLanguages { get; internal set; }
        public IEnumerable<Tuple<string, ExternalHelpStatus>> HtmlValidationFailures { get; internal set; }
    }

    /// <summary>
    /// The help topics other programs register: structure files (&lt;helptopics&gt; of nested
    /// &lt;topic file="..."/&gt; elements), kept in the data store, loaded into a topic tree.
    /// </summary>
    public class ExternalHelp
    {
        private const string RegisteredFilesKey = "ExternalHelp.RegisteredStructureFiles";
        private static readonly string[] BlacklistedTags = { "script", "object", "embed", "iframe", "applet", "form" };

        private Node root = new Node(null);

        public IList<string> GetRegisteredStructureFiles()
        {
            string files = Core.Instance.DataStore.GetValue(RegisteredFilesKey);
            return string.IsNullOrEmpty(files) ? new List<string>() : files.Split('|').ToList();
        }

        public ExternalHelpStatus RegisterStructureFile(string pathname)
        {
            IList<string> files = GetRegisteredStructureFiles();
            if (files.Contains(pathname, StringComparer.OrdinalIgnoreCase))
            {
                return ExternalHelpStatus.ErrorAlreadyRegistered;
            }
            ExternalHelpStatus status = LoadStructureFile(pathname);
            if (status == ExternalHelpStatus.Success)
            {
                files.Add(pathname);
                Core.Instance.DataStore.WriteValue(RegisteredFilesKey, string.Join("|", files));
            }
            return status;
        }

        public ExternalHelpStatus UnregisterStructureFile(string pathname)
        {
            IList<string> files = GetRegisteredStructureFiles();
            string registered = files.FirstOrDefault(f => string.Equals(f, pathname, StringComparison.OrdinalIgnoreCase));
            if (registered == null)
            {
                return ExternalHelpStatus.ErrorStructureFileNotRegistered;
            }
            files.Remove(registered);
            Core.Instance.DataStore.WriteValue(RegisteredFilesKey, string.Join("|", files));
            return ExternalHelpStatus.Success;
        }

        /// <summary>
        /// Loads the topics of a structure file; the status is the first failure found (a topic's
        /// HTML before missing languages) or Success.
        /// </summary>
        public ExternalHelpStatus LoadStructureFile(string file)
        {
            root = new Node(null);
            if (!File.Exists(file))
            {
                return ExternalHelpStatus.ErrorStructureFileNotFound;
            }
            XElement structure;
            try
            {
                structure = XElement.Load(file);
            }
            catch (System.Xml.XmlException)
            {
                return ExternalHelpStatus.ErrorInvalidStructureFile;
            }
            if (structure.Name != "helptopics" || structure.Descendants("topic").Any(t => t.Attribute("file") == null))
            {
                return ExternalHelpStatus.ErrorInvalidStructureFile;
            }
            LoadTopics(root, structure, Path.GetDirectoryName(Path.GetFullPath(file)));
            List<HelpTopic> topics = root.ToList();
            if (topics.Any(t => t.LoadStatus == ExternalHelpStatus.ErrorLoadingHtml))
            {
                return ExternalHelpStatus.ErrorLoadingHtml;
            }
            return topics.Any(t => t.LoadStatus == ExternalHelpStatus.ErrorMissingLocalizations) ? ExternalHelpStatus.ErrorMissingLocalizations : ExternalHelpStatus.Success;
        }

        public ITree<HelpTopic> GetLoadedHelpTopicTree()
        {
            return root;
        }

        /// <summary>
        /// True when no topic failed for any other reason than missing languages.
        /// </summary>
        public bool OnlyFailuresAreLocalization()
        {
            return root.All(t => t.LoadStatus == ExternalHelpStatus.Success || t.LoadStatus == ExternalHelpStatus.ErrorMissingLocalizations);
        }

        /// <summary>
        /// True when each topic missing a language has its English file.
        /// </summary>
        public bool AreEnglishFallbacksAvailableForMissingLocalization()
        {
            return root.Where(t => t.LoadStatus == ExternalHelpStatus.ErrorMissingLocalizations).All(t => !t.MissingLanguages.Contains("en"));
        }

        private static void LoadTopics(Node parent, XElement element, string folder)
        {
            foreach (XElement topicElement in element.Elements("topic"))
            {
                var node = new Node(LoadTopic(Path.Combine(folder, topicElement.Attribute("file").Value)));
                parent.Children.Add(node);
                LoadTopics(node, topicElement, folder);
            }
        }

        private static HelpTopic LoadTopic(string template)
        {
            var topic = new HelpTopic { FilenameTemplate = template, HtmlValidationFailures = new List<Tuple<string, ExternalHelpStatus>>() };
            topic.MissingLanguages = MeldanixLocalization.GetSupportedLanguages().Where(l => !File.Exists(template.Replace("{lang}", l))).ToList();
            string file = template.Replace("{lang}", MeldanixLocalization.GetLanguage());
            if (!File.Exists(file))
            {
                file = template.Replace("{lang}", "en");
            }
            ExternalHelpStatus htmlStatus = File.Exists(file) ? ValidateHtml(file, topic) : ExternalHelpStatus.ErrorNotValidHtml;
            if (htmlStatus != ExternalHelpStatus.Success)
            {
                topic.HtmlValidationFailures = new[] { Tuple.Create(file, htmlStatus) };
                topic.LoadStatus = ExternalHelpStatus.ErrorLoadingHtml;
            }
            else if (topic.MissingLanguages.Count > 0)
            {
                topic.LoadStatus = ExternalHelpStatus.ErrorMissingLocalizations;
            }
            return topic;
        }

        private static ExternalHelpStatus ValidateHtml(string file, HelpTopic topic)
        {
            XElement html;
            try
            {
                topic.Html = File.ReadAllText(file);
                html = XElement.Parse(topic.Html);
            }
            catch (Exception)
            {
                return ExternalHelpStatus.ErrorNotValidHtml;
            }
            XElement title = html.Descendants().FirstOrDefault(e => e.Name.LocalName.ToLowerInvariant() == "title");
            if (title == null || title.Value.Trim().Length == 0)
            {
                return ExternalHelpStatus.ErrorNoTitle;
            }
            topic.Title = title.Value;
            return html.DescendantsAndSelf().Any(e => BlacklistedTags.Contains(e.Name.LocalName.ToLowerInvariant()))
                ? ExternalHelpStatus.ErrorBlacklistedTags
                : ExternalHelpStatus.Success;
        }

        private class Node : ITree<HelpTopic>
        {
            public readonly List<Node> Children = new List<Node>();

            public Node(HelpTopic value)
            {
                Value = value;
            }

            public HelpTopic Value { get; private set; }

            public IEnumerable<ITree<HelpTopic>> Nodes
            {
                get { return Children; }
            }

            public IEnumerator<HelpTopic> GetEnumerator()
            {
                return Children.SelectMany(c => new[] { c.Value }.Concat(c)).GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
