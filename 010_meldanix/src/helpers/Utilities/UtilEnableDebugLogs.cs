/*
 * Handles command-line options that change the log level in the application's logging
 * configuration files and then end the process. ProcessCommandLine checks enabledebuglogs,
 * disabledebuglogs and loglevel in that order. The first option present rewrites the files through
 * SetLogLevel and exits with code 0, so any later option is never seen. Each file is rewritten by
 * first turning every known level word into a marker and then replacing the marker with the target
 * level.
 */
using System;
using System.Collections.Generic;
using System.IO;
using meldanix.controllers;
using meldanix.interfaces;
using PelviMex;
using PelviMex.Utilities.IO;

namespace meldanix.helpers.Utilities {
    /// <summary>
    /// Command Line
    /// </summary>   
    public class UtilEnableDebugLogs {
        private const string MARKER = "{MARKER}";

        /// <summary>
        /// Process the Command Line Submit Option
        /// /enableDebugLogs = Log level set to Debug
        /// /disableDebugLogs = Log level set to Error
        /// </summary>
        public static void ProcessCommandLine() {
            // /enableDebugLogs option
            if (MainController.Instance.CommandLineManager.HasGivenOption("enabledebuglogs")) {
                // Do the Update
                SetLogLevel("Debug");
                // Exits with 0 even when some config files were missing, since those only print a
                // console message.
                Environment.Exit(0);
            }

            // /disableDebugLogs option
            if (MainController.Instance.CommandLineManager.HasGivenOption("disabledebuglogs")) {
                // Do the Update
                SetLogLevel("Error");
                Environment.Exit(0);
            }

            // /loglevel option
            if (MainController.Instance.CommandLineManager.HasGivenOption("loglevel")) {
                // Do the Update
                string level = MainController.Instance.CommandLineManager.GetGivenOptionFromString("loglevel").Argument.ToLower();

                // The argument is lowercased before lookup, so "WARNING" maps to "Warn". An
                // unknown value changes nothing, but the process still exits.
                if (LOG_LEVELS.ContainsKey(level)) {
                    SetLogLevel(LOG_LEVELS[level]);
                }
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Maps lowercase loglevel arguments to the level word written into the files; disable and
        /// error both map to Error.
        /// </summary>
        private static readonly Dictionary<string, string> LOG_LEVELS = new Dictionary<string, string> {
            {"disable","Error"}, {"error","Error"}, {"warning","Warn"}, {"info","Info"}, {"debug","Debug"}
        };

        /// <summary>
        /// The internal config files get the mixed-case level (e.g. "Warn"), while log4netcfg.xml
        /// gets it upper-cased (e.g. "WARN"). All names are relative, so they resolve against the
        /// current working directory.
        /// </summary>
        private static void SetLogLevel(string value) {
            ReplaceInInternalLogConfig("AsapiLoggerConfig.xml", value);
            ReplaceInInternalLogConfig("Engineloggerconfig.xml", value);
            ReplaceInInternalLogConfig("pcdrbciLoggerConfig.xml", value);
            ReplaceInInternalLogConfig("uaclauncherLoggerConfig.xml", value);
            ReplaceInInternalLogConfig("static.xml", value);
            ReplaceInInternalLogConfig("modules.xml", value);
            ReplaceInInternalLogConfig("koala.exe.config", value);
            
            //c#
            UpdateCSharpLogger(value.ToUpper());
        }
        
        /// <summary>
        /// Only lines containing one of the five listed substrings are rewritten; every other line
        /// is copied unchanged. Lines are rejoined with "\n", so CRLF files come back with LF
        /// endings and always end with a newline.
        /// </summary>
        private static void ReplaceInInternalLogConfig(string fileName, string targetLevel) {
            
            if (File.Exists(fileName) == false) {
                Console.WriteLine(@"ERROR meldanix.helpers.Utilities.UtilEnableDebugLogs -> FILE NOT FOUND: {0}", fileName);
                return;
            }

            string txt = File.ReadAllText(fileName);
            string output = "";
            var sr = new StringReader(txt);
            string currentLine = sr.ReadLine();
            while (currentLine != null) {
                if (currentLine.Contains("name=\"Root\"") || currentLine.Contains("type=\"file\"") || currentLine.Contains("name=\"Verbose\"") || currentLine.Contains("name=\"Localization\"") || currentLine.Contains("add key=\"LogLevel\"")) {
                    string newLine = ReplaceWithMarkers(currentLine);
                    // Example with target Debug: a line holding level="Error" becomes
                    // level="Debug"; any other level word on the same line is replaced as well.
                    output += newLine.Replace(MARKER, targetLevel) + "\n";
                } else {
                    output += currentLine + "\n";
                }
                currentLine = sr.ReadLine();
            }

            StreamWriterUtility.Write(output, false, fileName);
        }
        
        private static void UpdateCSharpLogger(string targetLevel) {
            // static and earlier loaded c sharp parts need their own overwrite
            if (File.Exists("log4netcfg.xml") == false) {
                Console.WriteLine(@"ERROR meldanix.helpers.Utilities.UtilEnableDebugLogs -> FILE NOT FOUND: log4netcfg.xml");
                return;
            }

            string txt = File.ReadAllText("log4netcfg.xml");
            // Unlike the other files, every occurrence in the whole file is replaced, not only
            // selected lines.
            txt = ReplaceWithMarkers(txt);
            txt = txt.Replace(MARKER, targetLevel);

            StreamWriterUtility.Write(txt, false, "log4netcfg.xml");
        }

        /// <summary>
        /// The replacements are case-sensitive, so lowercase forms such as "debug" are left alone.
        /// The marker contains none of these words, so later replacements cannot alter markers
        /// already inserted.
        /// </summary>
        private static string ReplaceWithMarkers(string line) {
            return line.Replace("Error", MARKER)
                .Replace("ERROR", MARKER)
                .Replace("Warn", MARKER)
                .Replace("WARN", MARKER)
                .Replace("Info", MARKER)
                .Replace("INFO", MARKER)
                .Replace("Debug", MARKER)
                .Replace("DEBUG", MARKER);
        }
    }
}
