// Stand-in for Windows's task scheduler command-line tool, schtasks.exe (not this program's code),
// a program of its own: schtasks.exe with its launcher `schtasks`, built beside meldanix.exe. It does
// the calls the program makes: /Query /TN name /XML prints the task's XML; /Create [/F] /TN name
// /XML file [/RU user /RP password] registers the task XML of the file; /Delete /F /TN name deletes
// it; /TN name /RL HIGHEST|LIMITED (with or without /Change) sets its run level. Tasks are kept as
// XML files (name.xml) in the Tasks folder of the user's local application data, beside the Task
// Scheduler 1.0 stand-in's; it only keeps, shows, changes and deletes them: nothing is run. SUCCESS lines go to standard
// output; on a failure an ERROR line goes to standard error and the exit code is 1.
using System;
using System.Collections.Generic;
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
            var verbs = new HashSet<string> { "/QUERY", "/CREATE", "/DELETE", "/CHANGE" };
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
                else if (!takesValue && (verbs.Contains(option) || option == "/F" || option == "/XML"))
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
            return Success("The scheduled task \"" + name + "\" has successfully been created.");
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
