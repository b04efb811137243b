// Stand-in for Windows's task scheduler command-line tool, schtasks.exe (not this program's code),
// a program of its own: schtasks.exe with its launcher `schtasks`, built beside meldanix.exe. It does
// the calls the program makes: /Query /TN name /XML prints the task's XML; /Create [/F] /TN name
// /XML file [/RU user /RP password] registers the task XML of the file (a task with a registration
// trigger starts its program then); /Delete /F /TN name deletes it; /Run /I /TN name starts its
// program now; /TN name /RL HIGHEST|LIMITED (with or without /Change) sets its run level. Tasks are
// kept as XML files (name.xml) in the Tasks folder of the user's local application data, beside the
// Task Scheduler 1.0 stand-in's; nothing is run at a scheduled time. SUCCESS lines go to standard
// output; on a failure an ERROR line goes to standard error and the exit code is 1.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace schtasks
{
    public static class Schtasks
    {
        private static readonly XNamespace Ns = "http://schemas.microsoft.com/windows/2004/02/mit/task";

        private static string Folder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Tasks"); }
        }

        public static int Main(string[] args)
        {
            var verbs = new HashSet<string> { "/QUERY", "/CREATE", "/DELETE", "/RUN", "/CHANGE" };
            var flags = new HashSet<string>();
            var values = new Dictionary<string, string>();
            bool create = args.Any(a => a.ToUpperInvariant() == "/CREATE");
            for (int i = 0; i < args.Length; i++)
            {
                string option = args[i].ToUpperInvariant();
                bool takesValue = option == "/TN" || option == "/RU" || option == "/RP" || option == "/RL" || (option == "/XML" && create);
                if (takesValue && i + 1 < args.Length)
                {
                    values[option] = args[++i];
                }
                else if (!takesValue && (verbs.Contains(option) || option == "/F" || option == "/I" || option == "/XML"))
                {
                    flags.Add(option);
                }
                else
                {
                    return Error("Invalid argument/option - '" + args[i] + "'.");
                }
            }

            string name;
            if (!values.TryGetValue("/TN", out name))
            {
                return Error("Invalid syntax. Mandatory option '/TN' is missing.");
            }
            name = name.TrimStart('\\');
            string path = Path.Combine(Folder, name + ".xml");

            if (flags.Contains("/CREATE"))
            {
                return Create(name, path, values, flags.Contains("/F"));
            }
            if (!File.Exists(path))
            {
                return Error("The system cannot find the file specified.");
            }
            XDocument task = XDocument.Load(path);
            if (flags.Contains("/QUERY") && flags.Contains("/XML"))
            {
                Console.WriteLine(task.Declaration + Environment.NewLine + task.Root);
                return 0;
            }
            if (flags.Contains("/DELETE"))
            {
                File.Delete(path);
                return Success("The scheduled task \"" + name + "\" was successfully deleted.");
            }
            if (flags.Contains("/RUN"))
            {
                Start(task);
                return Success("Attempted to run the scheduled task \"" + name + "\".");
            }
            string level;
            if (values.TryGetValue("/RL", out level) && (level.ToUpperInvariant() == "HIGHEST" || level.ToUpperInvariant() == "LIMITED"))
            {
                XElement principal = task.Root.Element(Ns + "Principals").Element(Ns + "Principal");
                principal.SetElementValue(Ns + "RunLevel", level.ToUpperInvariant() == "HIGHEST" ? "HighestAvailable" : "LeastPrivilege");
                task.Save(path);
                return Success("The parameters of scheduled task \"" + name + "\" have been changed.");
            }
            return Error("Invalid syntax.");
        }

        private static int Create(string name, string path, Dictionary<string, string> values, bool force)
        {
            string file;
            if (!values.TryGetValue("/XML", out file))
            {
                return Error("Invalid syntax. Mandatory option '/XML' is missing.");
            }
            if (File.Exists(path) && !force)
            {
                return Error("Cannot create a file when that file already exists.");
            }
            XDocument task;
            try
            {
                task = XDocument.Load(file);
            }
            catch (Exception e)
            {
                return Error("The task XML is malformed. " + e.Message);
            }
            if (task.Root.Name != Ns + "Task" || task.Root.Element(Ns + "Actions") == null)
            {
                return Error("The task XML is missing a required element or attribute.");
            }

            // The account the task runs as; Windows keeps its password in its own store, this keeps none.
            string user;
            XElement principal = task.Root.Elements(Ns + "Principals").Elements(Ns + "Principal").FirstOrDefault();
            if (values.TryGetValue("/RU", out user) && principal != null)
            {
                principal.SetElementValue(Ns + "UserId", user);
            }

            Directory.CreateDirectory(Folder);
            task.Save(path);
            bool registrationTrigger = task.Root.Elements(Ns + "Triggers").Elements(Ns + "RegistrationTrigger")
                .Any(t => (string)t.Element(Ns + "Enabled") != "false");
            if (registrationTrigger)
            {
                Start(task);
            }
            return Success("The scheduled task \"" + name + "\" has successfully been created.");
        }

        /// <summary>
        /// Starts the program of the task's action, with its arguments, in its working directory, as the
        /// scheduler does: away from the caller's console (whose output the caller may read to its end),
        /// its standard streams on /dev/null. The shell only redirects them and hands the arguments on.
        /// </summary>
        private static void Start(XDocument task)
        {
            XElement exec = task.Root.Element(Ns + "Actions").Element(Ns + "Exec");
            string command = ((string)exec.Element(Ns + "Command")).Trim('"');
            var startInfo = new ProcessStartInfo("/bin/sh",
                "-c 'exec \"$0\" \"$@\" </dev/null >/dev/null 2>&1' \"" + command + "\" " + (string)exec.Element(Ns + "Arguments"))
            {
                UseShellExecute = false
            };
            string workingDirectory = (string)exec.Element(Ns + "WorkingDirectory");
            if (!string.IsNullOrEmpty(workingDirectory))
            {
                startInfo.WorkingDirectory = workingDirectory;
            }
            try
            {
                Process.Start(startInfo).Dispose();
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                // The task stays as it is; the scheduler only records that its program did not start.
                Console.Error.WriteLine("WARNING: " + command + " could not be started: " + e.Message);
            }
        }

        private static int Success(string message)
        {
            Console.WriteLine("SUCCESS: " + message);
            return 0;
        }

        private static int Error(string message)
        {
            Console.Error.WriteLine("ERROR: " + message);
            return 1;
        }
    }
}
