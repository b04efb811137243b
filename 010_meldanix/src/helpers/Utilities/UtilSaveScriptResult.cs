/*
 * Writes diagnostic script results and related XML reports to disk. GetOutputFile chooses the
 * output path: it takes an explicit testrunoutput argument as given, or builds a name from the
 * script, device, timestamp and configured format inside the folder that OutputLogPath picks.
 * SaveScriptHelper writes result files, on a new thread when called from the UI thread, and
 * chooses HTML, XML or text content by file extension. With the processlog option, XML first
 * passes through ProcessDiagLoggerXml, which rewrites Tip elements, writes command text files
 * named by new GUIDs beside the output and inlines images. Every text is passed through CleanXML
 * before it is written.
 */
using asapi;
using meldanix.controllers;
using meldanix.interfaces;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.models.sysinfo.custom;
using meldanix.models.sysinfo.log;
using meldanix.views.custom.formatters;
using PelviMex;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using PelviMex.AddOn;
using PelviMex.Utilities.IO;
using System.Xml;
using System.Windows.Forms;
using DateTime = asapi.DateTime;

namespace meldanix.helpers.Utilities {
    public class UtilSaveScriptResult {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(UtilSaveScriptResult));
        /// <summary>
        /// The content is the sysinfo text dump followed by the script's plain-text result, written
        /// to the configured rolling-history name inside the log folder.
        /// </summary>
        public static void SaveScriptRollingHistory(Script script) {
            // The folder separator is added after invalid-character replacement,
            // because the backslash is itself an invalid file name character.
            string fileName = AppSetting.SAVE_ROLLINGHISTORY_FILENAME.StringValue;

            string regexSearch = new string(Path.GetInvalidFileNameChars());
            // Character class built from the invalid file-name characters; matches become spaces,
            // so "a:b" becomes "a b".
            Regex r = new Regex(string.Format("[{0}]", regexSearch));
            fileName = r.Replace(fileName, " ");
            fileName = OutputLogPath() + @"\" + fileName;
            string output = "";

            TextSysinfoForLogHandler handler = new TextSysinfoForLogHandler();
            SysinfoForLogIterator iterator = new SysinfoForLogIterator(handler);
            iterator.Iterate();
            output += handler.ToString();

            output += new ScriptResultText(script).ToString();
            StreamWriterUtility.Write(CleanXML(output), false, fileName, true);            
        }

		/// <summary>
		/// Picks the log folder. The asp and odm variants use the working directory, tobii uses
		/// TobiiTestLogs under the user's documents folder, and every other variant uses
		/// MeldanixTestLog under the data directory. A missing folder is created; if creation
		/// throws, the error is logged and the working directory is used instead.
		/// </summary>
		private static string OutputLogPath() {
			string variant = PelviMex.Core.Instance.Configuration.Variant;
            if (variant == "asp" || variant == "odm") {
                //Preserve existing behaviour for these variants
                return ".";
            }

            //Otherwise change default directory for the logs. 
			string logRoot = PelviMex.Core.Instance.Application.DataDirectory + @"MeldanixTestLog";
			if (variant == "tobii") {
				logRoot = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\TobiiTestLogs";
			}
			if (Directory.Exists(logRoot)) {
			    return logRoot;
			}

            try {
                    //Create a new directory
                    Directory.CreateDirectory(logRoot);
                    return logRoot;
			    } catch (Exception ex) {
				    LOG.Error("Unable to create automatic log path " + logRoot, ex);
				    return ".";
			    }			
		}

        /// <summary>
        /// Resolves the output path and hands the write to a SaveScriptHelper. The write may run on
        /// a worker thread, so the file may not exist yet when this returns. onComplete runs after
        /// the attempt whether it succeeded or failed.
        /// </summary>
        public static void SaveScriptResultFile(Script script, Device device, IXmlAppenderAdapter appender, ExecuteOperationDelegate onComplete) {
            LOG.Debug("SaveScriptResultFile starting");
            string fileName = GetOutputFile(script, device);
            LOG.Debug("SaveScriptResultFile outputFile = " + fileName);
            SaveScriptHelper saveHelper = new SaveScriptHelper(fileName, script, appender);
            saveHelper.OnComplete += onComplete;
            saveHelper.Execute();
        }

        /// <summary>
        /// With testrunoutput, the argument is used exactly as given, with no folder, extension or
        /// character cleanup. Otherwise the name is "&lt;base&gt; - &lt;timestamp&gt;.&lt;ext&gt;",
        /// where ext comes from SAVE_LOGS_FORMAT or is html when that is null. Matched characters
        /// become spaces, and the log folder is prefixed only after that replacement so its
        /// separator survives. SaveScriptHelper later chooses the content format from this
        /// extension.
        /// </summary>
        private static string GetOutputFile(Script script, Device device) {
            string fileName;
            bool testRunOption = MainController.Instance.CommandLineManager.HasGivenOption("testrunoutput");
            if (testRunOption) {
                fileName = MainController.Instance.CommandLineManager
                    .GetGivenOptionFromString("testrunoutput").Argument;
            } else {
                fileName = ScriptUtility.GetBaseFileNameToSave(script, device, false) +
                           " - " + DateTimeStamp;

                fileName += AppSetting.SAVE_LOGS_FORMAT.StringValue == null
                    ? ".html"
                    : "." + AppSetting.SAVE_LOGS_FORMAT.StringValue;

                // if file name contains invalid chars replace them
                string regexSearch = new string(Path.GetInvalidFileNameChars());
                Regex r = new Regex(string.Format("[{0}]", regexSearch));
                fileName = OutputLogPath() + @"\" + r.Replace(fileName, " ");
            }
            return fileName;
        }


        /// <summary>
        /// Writes the appender's XML, with software-diagnostic results merged in when given, to the
        /// path GetOutputFile builds. A null appender means nothing is written. The swdiags
        /// sequence is copied into a list before merging.
        /// </summary>
        public static void SaveDiagloggerXML(Script script, Device device, IXmlAppenderAdapter appender, IEnumerable<ISoftwareDiag> swdiags) {
            if (appender == null) {
                LOG.Debug("Appender is null; nothing to save");
                return;
            }

            string fileName = GetOutputFile(script, device);
            string fileContent = appender.GetContentXml();
            if (swdiags != null) {
                fileContent = NotificationXMLGenerator.AddSWDiagXML(fileContent, new List<ISoftwareDiag>(swdiags));
            }

            // Tip processing writes its GUID-named command files into the output file's folder.
            if (MainController.Instance.CommandLineManager.HasGivenOption("processlog")) {
                fileContent = ProcessDiagLoggerXml(fileContent, Path.GetDirectoryName(fileName));
            }

            StreamWriterUtility.Write(CleanXML(fileContent), false, fileName);            
        }

        /// <summary>
        /// Needs both an appender and results; if either is missing, a log entry is made and
        /// nothing is written. The caller supplies the full path.
        /// </summary>
        public static void SaveFixSessionXML(string fileName, IXmlAppenderAdapter appender, IEnumerable<ISoftwareDiagResult> results) {
            if (appender == null) {
                LOG.Error("The XmlAppender has not been initialized");
                return;
            }

            if (results == null) {
                LOG.Warn("No fix session results to save");
                return;
            }

            var xml = appender.GetContentXml();
            xml = NotificationXMLGenerator.AddFixSessionXML(xml, results);
            if (MainController.Instance.CommandLineManager.HasGivenOption("processlog")) {
                xml = ProcessDiagLoggerXml(xml, Path.GetDirectoryName(fileName));
            }
            StreamWriterUtility.Write(CleanXML(xml), false, fileName);
        }

        /// <summary>
        /// The addon XML is generated from the output file's folder and written to outputFile.
        /// </summary>
        public static void SaveAddonsXMLFile(string outputFile) {
            string xml = NotificationXMLGenerator.GetAddonXML(Path.GetDirectoryName(outputFile));
            if (MainController.Instance.CommandLineManager.HasGivenOption("processlog")) {
                xml = ProcessDiagLoggerXml(xml, Path.GetDirectoryName(outputFile));
            }
            StreamWriterUtility.Write(CleanXML(xml), false, outputFile);
        }

        /// <summary>
        /// Turns encoded CRLF and LF character references into real line breaks. CRLF is replaced
        /// first; doing LF first would leave a stray "&amp;#xD;" before each break.
        /// </summary>
        public static string CleanXML(string xml) {
            return xml.Replace("&#xD;&#xA;", Environment.NewLine).Replace("&#xA;", Environment.NewLine);
        }

        /// <summary>
        /// Same replacement done in place; StringBuilder.Replace returns the instance passed in.
        /// </summary>
        public static System.Text.StringBuilder CleanXML(System.Text.StringBuilder xml) {
	        return xml.Replace("&#xD;&#xA;", Environment.NewLine).Replace("&#xA;", Environment.NewLine);
        }

        private static string DateTimeStamp {
            get { return DateTime.getCurrentDateTime().dateTimeStampString(); }
        }

	    /// <summary>
	    /// Loads the XML with external resolution disabled and walks DiagLog &gt; child &gt; child
	    /// looking for TestRun elements. Each Tip directly under a TestRun, or under one of its
	    /// TestRunEvent children, is rewritten by ProcessTip. Only the first meldanix:DiagLog is
	    /// searched. The document is re-serialized with two-space indentation; if anything throws,
	    /// the error is logged and the original text is returned, although command files already
	    /// written by ProcessTip remain.
	    /// </summary>
	    private static string ProcessDiagLoggerXml(string fileContent, string outputDir) {
            var xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            try {
                xmlDoc.LoadXml(fileContent);
                // Matching is by qualified name including the meldanix prefix, so a document using
                // another prefix finds nothing and is only re-indented.
                XmlNodeList diagLogList = xmlDoc.GetElementsByTagName("meldanix:DiagLog");

                if (diagLogList.Count > 0) {
                    foreach (XmlNode node in diagLogList[0].ChildNodes) {
                        foreach (XmlNode n in node.ChildNodes) {
                            if (n.Name == "TestRun") {
                                foreach (XmlNode m in n.ChildNodes) {
                                    if (m.Name == "TestRunEvent") {
                                        foreach (XmlNode k in m.ChildNodes) {
                                            if (k.Name == "Tip") {
                                                ProcessTip(k, outputDir);
                                            }
                                        }
                                        // Tips inside a TestRunEvent have been handled, so the
                                        // direct Tip check is skipped for this node.
                                        continue;
                                    }

                                    if (m.Name == "Tip") {
                                        ProcessTip(m, outputDir);
                                    }
                                }
                            }
                        }
                    }
                }

                var builder = new System.Text.StringBuilder();
                var settings = new XmlWriterSettings {Indent = true, IndentChars = "  "};

                // Disposing the writer flushes it, so the builder is read only after the using
                // block.
                using (XmlWriter writer = XmlWriter.Create(builder, settings)) {
                    xmlDoc.WriteTo(writer);
                }

                return builder.ToString();
            } catch (Exception e) {
                LOG.Error("Failed to parse the xml: " + e);
            }

            return fileContent;
	    }

	    /// <summary>
	    /// Rewrites one Tip's attributes in place, depending on its type. Help-and-support and
	    /// app-launcher tips get contentEx replaced by a GUID whose text file holds the command,
	    /// URL tips get an executable URL, and HTML tips get their image sources inlined. Tips
	    /// without attributes or a type attribute, or of any other type, are left as they are.
	    /// </summary>
	    private static void ProcessTip(XmlNode tip, string outputDir)
	    {
            if (tip.Attributes == null)
            {
                return;
            }

            XmlAttribute tipTypeAttribute = tip.Attributes["type"];
            if (tipTypeAttribute == null)
            {
                return;
            }

	        var contentAttribute = tip.Attributes["content"];
            var contentExAttribute = tip.Attributes["contentEx"];
            var type = tipTypeAttribute.Value;
            if (type == "HELP_AND_SUPPORT_TIP" && contentAttribute != null && contentExAttribute != null)
            {
                var command = contentExAttribute.Value;
                // For Windows XP, space characters from url need to be replaced explicitly.
                if (MainController.Instance.CustomizationManager.IsXP)
                {
                    command = command.Replace(" ", "%20");
                }

                // The saved command is prefixed with '?', so contentEx "topic" is stored in the
                // file as "?topic", and the attribute becomes the new GUID.
                contentExAttribute.Value = CreateGuidForCommand("?" + command, outputDir);
            }
            else if (type == "APP_LAUNCHER_AND_REFRESH_SYSINFO_TIP" || type == "APP_LAUNCHER_TIP") 
            {
                if (contentExAttribute != null)
                {
                    contentExAttribute.Value = CreateGuidForCommand(contentExAttribute.Value, outputDir);
                }
            }
            else if (type == "URL_TIP" && contentExAttribute != null)
            {
                try
                {
                    // If resolving throws, the original URL stays in the attribute.
                    contentExAttribute.Value = MainController.Instance.Core.Internet.GetExecutableUrl(contentExAttribute.Value);
                }
                catch (Exception e) {
                    LOG.Error("Failed to resolve the url: " + e);
                }
            }
            else if (type == "HTML_TIP" && contentAttribute != null)
            {
                var content = contentAttribute.Value;

                // Search images from html, and replace the src with base64 encoded ones.
                var r = new Regex(@"src=""(?<img>[^""]*)""");
                // Each double-quoted src value is resolved against the application's startup
                // folder, and missing files are left alone. The data URI always declares
                // image/png, and Replace changes every occurrence of that path in the content.
                foreach (Match m in r.Matches(content))
                {
                    var imgSrc = m.Groups["img"].Value;
                    var src = Path.Combine(Application.StartupPath, imgSrc);
                    if (File.Exists(src))
                    {
                        var img = Convert.ToBase64String(File.ReadAllBytes(src));
                        content = content.Replace(imgSrc, "data:image/png;base64," + img);
                    }
                }
                contentAttribute.Value = content;
            }
	    }

        /// <summary>
        /// Expands environment variables and turns an applauncher command into a quoted path under
        /// the startup folder, keeping its arguments. The result is written to
        /// dir\&lt;guid&gt;.txt. Example: "applauncher /x" becomes "\"&lt;startup&gt;\applauncher\"
        /// /x". The GUID text, without extension, is returned even when the write fails; a null or
        /// empty command returns "" and writes nothing.
        /// </summary>
        public static string CreateGuidForCommand(string command, string dir)
        {
            if (string.IsNullOrEmpty(command))
            {
                return "";
            }

            command = Environment.ExpandEnvironmentVariables(command);

            // The prefix check is case-insensitive, so "AppLauncher" matches too.
            if (command.ToLowerInvariant().StartsWith("applauncher"))
            {
                var index = command.IndexOf(' ');
                var args = "";
                if (index > 0)
                {
                    args = command.Substring(index);
                    command = command.Substring(0, index);
                }
                command = "\"" + Path.Combine(Application.StartupPath, command) + "\"" + args;
            }
            
            var text = Guid.NewGuid().ToString();
            LOG.Debug(
                string.Format("Creating command text file {0}.txt for command {1}", text, command));
            var path = Path.Combine(dir, text + ".txt");
            try
            {
                File.WriteAllText(path, command);
            }
            catch (Exception e)
            {
                LOG.Error("Failed to write the file " + path + ": " + e);
            }

            return text;
        }

        /// <summary>
        /// Holds one pending save. OnComplete subscribers are invoked once after the attempt, on
        /// the thread that did the write.
        /// </summary>
        public class SaveScriptHelper {
            private readonly string OutputFile;
            private readonly Script Script;
            private readonly IXmlAppenderAdapter Appender;
            public event ExecuteOperationDelegate OnComplete;                        

            public SaveScriptHelper(string outputFile, Script script, IXmlAppenderAdapter appender) {
                OutputFile = outputFile;
                Script = script;
                Appender = appender;
            }
            public void Execute() {
                // Off the UI thread the save runs synchronously. On the UI thread it runs on a new
                // thread, so Execute returns before the file is written.
                if (MainController.Instance.Core.UISynchronization.IsCurrentThreadNotTheUIThread) {                    
                    SaveScriptResultFile(this);                    
                } else {
                    //Create a new thread if the operation is being executed in UI
                    Thread worker = new Thread(SaveScriptResultFile);
                    // A new Thread is a foreground thread by default, so a normal shutdown waits
                    // for the save to finish.
                    worker.Start();
                }
            }

            private void SaveScriptResultFile(Object o)
            {
                LOG.Debug("SaveScriptResultFile getting content...");
                try {                    

                    string content;
                    // The format follows the name's ending: html or htm gives HTML, xml gives the
                    // appender's XML, anything else gives text. The check is case-sensitive and
                    // ignores the dot, so "report.HTML" is saved as text.
                    if (OutputFile.EndsWith("html") || OutputFile.EndsWith("htm")) {
                        content = new ScriptResultHtml(Script).ToString();
                    } else if (OutputFile.EndsWith("xml")) {
                        content = Appender.GetContentXml();
                        if (MainController.Instance.CommandLineManager.HasGivenOption("processlog"))
                        {
                            content = ProcessDiagLoggerXml(content, Path.GetDirectoryName(OutputFile));
                        }
                        LOG.Debug("SaveScriptResultFile saving XML: " + CleanXML(content));
                    } else {
                        content = new ScriptResultText(Script).ToString();
                    }

                    // Creates the target folder if needed; Create does nothing when the folder
                    // already exists.
                    FileInfo fileInformation = new FileInfo(OutputFile);
                    if (fileInformation.Directory != null) {
                        fileInformation.Directory.Create();
                    }

                    StreamWriterUtility.Write(CleanXML(content), false, OutputFile);
                    LOG.Debug("SaveScriptResultFile saved file: " + OutputFile);
                } catch (Exception ex) {
                    LOG.Error("Error when saving script result file: " + ex);
                } finally {
                    if (OnComplete != null) {
                        OnComplete();
                    }
                }
            }
        }
    }
}
