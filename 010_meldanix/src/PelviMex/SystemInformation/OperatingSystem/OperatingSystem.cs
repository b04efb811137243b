using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using log4net;
using IShellLinkDual = Shell32.IShellLinkDual;
using ShellClass = Shell32.ShellClass;

namespace PelviMex.SystemInformation.OperatingSystem
{
    using Utilities.Numeric;
    using asapi;
    using meldanix.controllers;
    using meldanix.helpers;
    using meldanix.interfaces;
    using meldanix.models.datetime;
    using DateTimeUtility = meldanix.models.datetime.DateTimeUtility;
    using meldanix;
    using IAlertLog = PelviMex.SystemInformation.IAlertLog;

    /// <summary>
    /// The operating system information interface.
    /// </summary>
    internal sealed class OperatingSystem : IOperatingSystem
    {
        /// <summary>
        /// The asapi event data store.
        /// </summary>
        private readonly EventDataStore eventDataStore = new EventDataStore();

        /// <summary>
        /// Initializes a new instance of the <see cref="OperatingSystem"/> class.
        /// </summary>
        internal OperatingSystem()
        {
            StartMenu = new StartMenu();
            Registry = new Registry();

            // Registered under the full type name, so every instance uses the same observer key.
            // Any alerts update raises DisabledDevicesChanged.
            meldanix.models.alerts.AlertUtility.Instance.AddObserver(GetType().FullName, () => 
            {
                if (DisabledDevicesChanged != null)
                {
                    DisabledDevicesChanged();
                }
            });
        }

        /// <summary>
        /// Currently disabbled devices.
        /// 
        /// Observe DisabledDevicesChanged to get informed about changes.
        /// </summary>
        public List<IDisabledDevice> DisabledDevices
        {
            get 
            {
                // A new, empty list is returned on every call, so adding items to it changes
                // nothing.
                return new List<IDisabledDevice>();
            }
        }

        /// <summary>
        /// Occurs when the list of disabled devices changes.
        /// </summary>
        public event ExecuteOperationDelegate DisabledDevicesChanged;

        /// <summary>
        /// Gets the last crash. A crash is defined by a Windows can stop (BSOD).
        /// </summary>
        public IAlertLog LastCrash
        {
            get { return GetLastUnexpectedShutDown(); }
        }

        /// <summary>
        /// Gets the last unexpected shut down.
        /// </summary>
        /// <returns>
        /// The last unexpected shut down.
        /// </returns>
        private IAlertLog GetLastUnexpectedShutDown()
        {
            var logList = eventDataStore.lastApplicationRunLog(ApplicationRunType.Manual());
            // If no manual run has been logged, the search starts at the earliest UTC time, so all
            // crash history is searched.
            DateTime lastRun = AsapiDateTimeUtility.ToAsapiDateTime(DateTimeUtility.GetMinUtcDateTime());

            if (logList != null)
            {
                // Only crashes since the start of the last manual run are looked at.
                lastRun = logList.startTime();
            }

            AlertLogList dataList = eventDataStore.alerts(lastRun,
                                                          AsapiDateTimeUtility.ToAsapiDateTime(System.DateTime.Now),
                                                          AlertType.OS_CRASH());

            AlertLog lastCrash = null;

            // First pass: finds the latest OS crash alert.
            for (uint i = 0; i < dataList.size(); i++)
            {
                AlertLog log = dataList.get(i);

                if (log != null)
                {
                    if (lastCrash == null ||
                        AsapiDateTimeUtility.ToSystemDateTime(log.timeStamp()) > AsapiDateTimeUtility.ToSystemDateTime(lastCrash.timeStamp()))
                    {
                        lastCrash = log;
                    }
                }
            }

            // Second pass: an unexpected shutdown replaces the crash only if it is strictly newer,
            // so the result is the latest event of either kind.
            dataList = eventDataStore.alerts(lastRun,
                                             AsapiDateTimeUtility.ToAsapiDateTime(System.DateTime.Now),
                                             AlertType.OS_UNEXPECTED_SHUTDOWN());

            for (uint i = 0; i < dataList.size(); i++)
            {
                AlertLog log = dataList.get(i);

                if (log != null)
                {
                    if (lastCrash == null || AsapiDateTimeUtility.ToSystemDateTime(log.timeStamp()) > AsapiDateTimeUtility.ToSystemDateTime(lastCrash.timeStamp()))
                    {
                        lastCrash = log;
                    }
                }
            }

            if (lastCrash != null)
            {
                return new meldanix.models.alerts.MeldanixAlertLog(lastCrash);
            }

            return null;
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="OperatingSystem"/> is windows 7.
        /// </summary>
        /// <value>
        ///   <c>true</c> if windows 7; otherwise, <c>false</c>.
        /// </value>
        public bool IsWindows7
        {
            get
            {
                // An exact major-version match, so each of these Windows checks is true for only
                // one version.
                return
                   meldanix.OperatingSystem.getCurrentOperatingSystemMajor().operatorEquals(
                      meldanix.OperatingSystemMajorVersion.WIN_7());
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="OperatingSystem"/> is windows 8.
        /// </summary>
        /// <value>
        ///   <c>true</c> if windows 8; otherwise, <c>false</c>.
        /// </value>
        public bool IsWindows8
        {
            get
            {
                return
                   meldanix.OperatingSystem.getCurrentOperatingSystemMajor().operatorEquals(
                      meldanix.OperatingSystemMajorVersion.WIN_8());
            }
        }

        public bool IsWindows81
        {
            get
            {
                return meldanix.OperatingSystem.getCurrentOperatingSystemMajor().operatorEquals(OperatingSystemMajorVersion.WIN_8_1());
            }
        }

        public bool IsWindows10
        {
            get
            {
                return meldanix.OperatingSystem.getCurrentOperatingSystemMajor().operatorEquals(OperatingSystemMajorVersion.WIN_10());
            }
        }
        /// <summary>
        /// Gets a value indicating whether this <see cref="OperatingSystem"/> is 64 bit OS.
        /// </summary>
        /// <value>
        ///   <c>true</c> if 64 bit OS; otherwise, <c>false</c>.
        /// </value>
        public bool Is64BitOS
        {
            get
            {
                // Forwards to the shared utility's 64-bit check rather than the major-version
                // comparisons used for the properties around it.
                return PelviMex.Utilities.SystemInformation.OperatingSystem.OperatingSystem.Is64BitOS();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="OperatingSystem"/> is windows vista.
        /// </summary>
        /// <value>
        ///   <c>true</c> if windows vista; otherwise, <c>false</c>.
        /// </value>
        public bool IsWindowsVista
        {
            get
            {
                return
                   meldanix.OperatingSystem.getCurrentOperatingSystemMajor().operatorEquals(
                      meldanix.OperatingSystemMajorVersion.WIN_VISTA());
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="OperatingSystem"/> is windows XP.
        /// </summary>
        /// <value>
        ///   <c>true</c> if windows XP; otherwise, <c>false</c>.
        /// </value>
        public bool IsWindowsXP
        {
            get
            {
                return
                   meldanix.OperatingSystem.getCurrentOperatingSystemMajor().operatorEquals(
                      meldanix.OperatingSystemMajorVersion.WIN_XP());
            }
        }

        /// <summary>
        /// Gets the start menu information.
        /// </summary>
        public IStartMenu StartMenu { get; private set; }

        /// <summary>
        /// Gets the Windows registry accessor.
        /// </summary>
        public IRegistry Registry { get; private set; }
    }

    /// <summary>
    /// Start Menu Information implementation.
    /// </summary>
    internal class StartMenu : IStartMenu
    {
        /// <summary>
        /// The log.
        /// </summary>
        private static readonly meldanix.interfaces.MeldanixLog Log = meldanix.interfaces.MeldanixLog.GetLogger(typeof(StartMenu));

        /// <summary>
        /// The regexes.
        /// </summary>
        private static readonly Dictionary<string, Regex> Regexes = new Dictionary<string, Regex>();

        /// <summary>
        /// The link paths.
        /// </summary>
        private static readonly Dictionary<string, string> LinkPaths = new Dictionary<string, string>();

        /// <summary>
        /// The file names.
        /// </summary>
        private static readonly Dictionary<string, string> FileNames = new Dictionary<string, string>();

        /// <summary>
        /// The file paths.
        /// </summary>
        private static readonly Dictionary<string, string> FilePaths = new Dictionary<string, string>();

        /// <summary>
        /// The FOLDERID_Common StartMenu identifier.
        /// </summary>
        private static Guid FOLDERID_CommonStartMenu = new Guid("{A4115719-D62E-491D-AA7C-E74B8BE3B067}");

        /// <summary>
        /// Determines whether any start menu shortcut matches the specified regular expression.
        /// </summary>
        /// <hints>
        /// If the last part of the regex is empty, e.g. ends with a /, then any executable is 
        /// allowed, too. For example, "Symantec/" will return any result in the start menu 
        /// folder containing the phrase "Symantec" but will not check if these shortcuts point 
        /// to executables with corresponding name. If you would like to check for a specific 
        /// directory or executable, use something similar to "Symantec/cltlog.exe". In this case
        /// PelviMex will return true only if a shortcut links to an executable hosted in a 
        /// folder containing "Symantec" which is called cltlog.exe.
        /// </hints>
        /// <param name="regex">The regular expression to test for.</param>
        /// <returns>
        /// True if such a start menu shortcut was found.
        /// </returns>
        public bool HasAnyMatchForRegex(string regex)
        {
            // Only the first slash splits the pattern; anything after a second slash is ignored.
            var split = regex.Split('/');

            // With no slash, or nothing after the first slash, only split[0] is passed on, as the
            // second argument with an empty first argument; with text after the slash, both parts
            // are passed on.
            if (split.Length == 1 || split[1].Length == 0)
            {
                var eval = Core.Instance.ActionFactory.CreateRunStartMenuLink("", split[0]) as
                    meldanix.interfaces.IStartMenuLink;

                if (eval != null)
                {
                    return eval.HasLink;
                }
            }
            else
            {
                var eval = Core.Instance.ActionFactory.CreateRunStartMenuLink(split[0], split[1]) as
                    meldanix.interfaces.IStartMenuLink;

                if (eval != null)
                {
                    return eval.HasLink;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether any start menu shortcut matches the specified link.
        /// </summary>
        /// <param name="link">The link to test for.</param>
        /// <returns>
        /// True if such a start menu shortcut was found.
        /// </returns>
        public bool HasAnyMatch(IStartMenuLinkDefinition link)
        {
            // Searches both start menus for this single link and is true when it is found in
            // either one.
            return link == null ? false : ((List<IStartMenuLinkDefinition>) GetExistingLinks(new[] {link})).Count > 0;
        }

        /// <summary>
        /// Gets the existing links.
        /// </summary>
        /// <param name="links">The links to look for.</param>
        /// <returns>
        /// A list of parts of the links that exist in the start folder. The links do not have to exist using any
        /// specific executables or in specific directories.
        /// </returns>
        public IEnumerable<IStartMenuLinkDefinition> GetExistingLinks(IEnumerable<IStartMenuLinkDefinition> links)
        {
            var result = new List<IStartMenuLinkDefinition>();
            // The user start menu is searched first; a link found there is not checked again in
            // the common menu.
            SearchDirectory(GetUserStartMenu(), links, result);
            SearchDirectory(GetCommonStartMenu(), links, result);

            return result;
        }

        /// <summary>
        /// Gets the user Windows start menu.
        /// </summary>
        /// <returns>
        /// The path to the user Windows start menu.
        /// </returns>
        public static string GetUserStartMenu()
        {
            // A null result from GetCommonStartMenu is skipped by SearchDirectory.
            return Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);
        }

        /// <summary>
        /// Gets the common start menu.
        /// </summary>
        /// <returns>
        /// The path to the common start menu.
        /// </returns>
        public static string GetCommonStartMenu()
        {
            try
            {
                // On XP the common start menu is built from paths: the last folder of the user
                // start menu is added to the parent of the common application data folder.
                if (MainController.Instance.CustomizationManager.IsXP)
                {
                    string startMenu = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);
                    string currentStartMenu = startMenu.Substring(startMenu.LastIndexOf('\\'));

                    string currentAppdata = Environment.GetFolderPath(
                        Environment.SpecialFolder.CommonApplicationData);
                    string commonApplicationDataRoot = currentAppdata.Substring(0, currentAppdata.LastIndexOf('\\'));
                    return commonApplicationDataRoot + currentStartMenu;
                }

                IntPtr ptr;
                // SHGetKnownFolderPath allocates the string with COM memory, so it must be copied
                // first and then freed with CoTaskMemFree.
                Win32Interop.SHGetKnownFolderPath(ref FOLDERID_CommonStartMenu, 0, 0, out ptr);
                string path = Marshal.PtrToStringUni(ptr);
                Win32Interop.CoTaskMemFree(ptr);
                return path;
            }
            catch (EntryPointNotFoundException)
            {
                // Swallow Me
                Log.Debug("Win32Interop failed to access Start Menu");
                // The known-folder API does not exist before Vista; returning null makes the
                // caller skip the common menu.
                return null;
            }
        }

        /// <summary>
        /// Searches the specified directory.
        /// </summary>
        /// <param name="path">The path to search.</param>
        /// <param name="links">The links.</param>
        /// <param name="results">The results.</param>
        private static void SearchDirectory(
            string path,
            IEnumerable<IStartMenuLinkDefinition> links,
            List<IStartMenuLinkDefinition> results)
        {
            // Stops when GetCommonStartMenu returned null.
            if (path == null)
            {
                return;
            }

            try
            {
                string[] files = Directory.GetFiles(path);
                foreach (string file in files)
                {
                    foreach (var link in links)
                    {
                        // Each link is reported at most once, however many shortcuts match it.
                        if (!results.Contains(link))
                        {
                            if (Matches(link, file))
                            {
                                results.Add(link);
                            }
                        }
                    }
                }

                string[] directories = Directory.GetDirectories(path);
                foreach (string directory in directories)
                {
                    // Searches depth first through all subfolders; an error in one folder ends the
                    // search of that folder only, and what was found elsewhere is kept.
                    SearchDirectory(directory, links, results);
                }
            }
            catch (Exception e)
            {
                Log.Info("Swallowed exception: " + e);
            }
        }

        /// <summary>
        /// Matches the specified link to the provided file path.
        /// </summary>
        /// <param name="link">The link.</param>
        /// <param name="filePath">The file path.</param>
        /// <returns>True if the link matches the path.</returns>
        private static bool Matches(IStartMenuLinkDefinition link, string filePath)
        {
            string pathRegex;
            string nameRegex;

            // An escaped slash is split too, because the split is on the character and does not
            // know about escaping.
            var split = link.StartMenuLinkRegex.Split('/');

            // regex requires us to escape / using \/ if desired.
            if (split.Length == 1 || split[1].Length == 0)
            {
                // An empty pattern matches every path, so only the file name is checked.
                pathRegex = "";
                nameRegex = split[0];
            }
            else
            {
                pathRegex = split[0];
                nameRegex = split[1];
            }

            Regex fileRegex = CreateRegex(nameRegex);
            Regex directoryRegex = CreateRegex(pathRegex);

            MatchCollection fileMatches = fileRegex.Matches(GetFileName(filePath));
            MatchCollection directoryMatches = directoryRegex.Matches(GetFilePath(filePath));

            // Both the file name and its folder must match before the shortcut target is checked.
            if ((fileMatches.Count > 0) && (directoryMatches.Count > 0))
            {
                if (string.IsNullOrEmpty(link.ExecutableRegex))
                {
                    if (Log.IsDebugEnabled)
                    {
                        Log.Debug("Successfully matched " + filePath + " to " + fileRegex + " and " + directoryRegex + ".");
                    }

                    return true;
                }

                // Resolving the shortcut target goes through Shell COM, so it is only done when
                // the file name and folder have already matched.
                Regex linkRegex = CreateRegex(link.ExecutableRegex);
                MatchCollection matches = linkRegex.Matches(GetLinkPath(filePath));
                if (matches.Count > 0)
                {
                    if (Log.IsDebugEnabled)
                    {
                        Log.Debug(
                            "Successfully matched " + filePath + " to " + fileRegex + " and " + directoryRegex + " and " +
                            linkRegex + ".");
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Creates a new regular expression.
        /// </summary>
        /// <param name="regex">The regex.</param>
        /// <returns>
        /// A new regular expression pattern.
        /// </returns>
        private static Regex CreateRegex(string regex)
        {
            // Compiled patterns are cached without end and without a lock, so this is not safe to
            // call from several threads at once.
            if (!Regexes.ContainsKey(regex))
            {
                Regexes[regex] = new Regex(regex);
            }

            return Regexes[regex];
        }

        /// <summary>
        /// Gets the link path.
        /// </summary>
        /// <param name="shortCut">The Short cut.</param>
        /// <returns>
        /// The path of the executable that is being pointed at.
        /// </returns>
        public static string GetLinkPath(string shortCut)
        {
            // The FilePaths lock is shared by all three path caches, so they are all guarded by
            // the same lock.
            lock (FilePaths)
            {
                if (!LinkPaths.ContainsKey(shortCut))
                {
                    var executablePath = "";
                    var shellClass = new ShellClass();
                    Shell32.Folder directory = shellClass.NameSpace(Path.GetDirectoryName(shortCut));
                    // ParseName returns null for something that is not a file, and such items get
                    // an empty target.
                    Shell32.FolderItem linkFile = directory.ParseName(Path.GetFileName(shortCut));
                    if (linkFile != null)
                    {
                        try
                        {
                            var link = (Shell32.IShellLinkDual2)linkFile.GetLink;
                            executablePath = link.Path;
                            Marshal.ReleaseComObject(link);
                        }
                        catch (Exception)
                        {
                        }
                    }

                    Marshal.ReleaseComObject(directory);
                    Marshal.ReleaseComObject(shellClass);
                    // Failures are cached as an empty string too, so a shortcut that cannot be
                    // resolved is not tried again.
                    LinkPaths[shortCut] = executablePath;
                }

                return LinkPaths[shortCut];
            }
        }

        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>
        /// The file name of the specified path.
        /// </returns>
        public static string GetFileName(string path)
        {
            lock (FilePaths)
            {
                if (!FileNames.ContainsKey(path))
                {
                    string[] split = path.Split('\\');
                    // For example, "C:\\a\\b.lnk" gives "b.lnk"; Split always returns at least one
                    // part.
                    FileNames[path] = split.Length > 0 ? split[split.Length - 1] : "";
                }

                return FileNames[path];
            }
        }

        /// <summary>
        /// Gets the file path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>
        /// The file path of the specified path.
        /// </returns>
        public static string GetFilePath(string path)
        {
            lock (FilePaths)
            {
                if (!FilePaths.ContainsKey(path))
                {
                    var split = path.Split('\\');
                    if (split.Length > 0)
                    {
                        var file = new StringBuilder();
                        // Every part except the last is added back with a trailing backslash; for
                        // example, "C:\\a\\b.lnk" gives "C:\\a\\".
                        for (int z = 0; z < (split.Length - 1); z++)
                        {
                            file.Append(split[z]);
                            file.Append("\\");
                        }

                        FilePaths[path] = file.ToString();
                    }
                    else
                    {
                        FilePaths[path] = "";
                    }
                }

                return FilePaths[path];
            }
        }
    }

    /// <summary>
    /// Registry information.
    /// </summary>
    internal class Registry : IRegistry
    {
        /// <summary>
        /// Gets a registry string from a key.
        /// </summary>
        /// <param name="key">The registry key.</param>
        /// <param name="valueName">The value name.</param>
        /// <param name="hive">The registry hive.</param>
        /// <returns>
        /// The string from the registry, or an empty string if no entry  could be found.
        /// </returns>
        public string GetString(string key, string valueName)
        {
            // The key starts with its hive, as in HKEY_LOCAL_MACHINE\Software\Clients.
            int split = key.IndexOf('\\');
            return GetString(key.Substring(split + 1), valueName, key.Substring(0, split));
        }

        public string GetString(string key, string valueName, string hive)
        {
            try
            {
                // A value stored as a number fails the string cast, so a second read tries it as
                // an int.
                return GetValue<string>(key, valueName, hive);
            }
            catch (InvalidCastException)
            {
                try
                {
                    // Invariant culture keeps the number's text the same on every system locale.
                    return GetValue<int>(key, valueName, hive).ToString(CultureInfo.InvariantCulture);
                }
                catch (InvalidCastException)
                {
                    // Any other type gives an empty string; a missing value gives the default,
                    // which is null for string.
                    return "";
                }
            }
        }

        /// <summary>
        /// Gets a registry value from a key.
        /// </summary>
        /// <typeparam name="TType">The type of the value to get.</typeparam>
        /// <param name="key">The registry key.</param>
        /// <param name="valueName">The value name.</param>
        /// <param name="hive">The registry hive.</param>
        /// <returns>
        /// The value from the registry, or an the default value of <see cref="TType" /> if no entry  could be found.
        /// </returns>
        public TType GetValue<TType>(string key, string valueName, string hive)
        {
            var realHive = appupdatercommon.utilities.Registry.GetHive(hive);
            if (realHive == null)
            {
                return default(TType);
            }

            // Keys may be given with the hive name at the front; it is removed so the path is
            // relative to the opened hive.
            key = CleanupKey(key, hive);

            var reader = appupdatercommon.utilities.RegistryReader.Open((appupdatercommon.utilities.Registry.Hive)realHive, key);

            if (reader != null)
            {
                // The default is given back when the value is missing.
                return reader.Read(valueName, default (TType));
            }

            return default (TType);
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <typeparam name="TType">The type of the t type.</typeparam>
        /// <param name="hive">The hive.</param>
        /// <param name="key">The key.</param>
        /// <param name="valueName">Name of the value.</param>
        /// <param name="value">The value.</param>
        /// <param name="kind">The kind.</param>
        /// <returns>True on success.</returns>
        public bool SetValue<TType>(string hive, string key, string valueName, TType value, Microsoft.Win32.RegistryValueKind? kind)
        {
            var realHive = appupdatercommon.utilities.Registry.GetHive(hive);
            if (realHive == null)
            {
                return false;
            }

            key = CleanupKey(key, hive);

            var writer = appupdatercommon.utilities.RegistryWriter.Open((appupdatercommon.utilities.Registry.Hive)realHive, key);

            // False when the key cannot be opened or the write fails.
            return writer != null && writer.Write(valueName, value, kind);
        }

        /// <summary>
        /// Cleanups the key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="hive">The hive.</param>
        /// <returns>The cleaned up version of the key, meaning it does not start with the phrase "hive\".</returns>
        private static string CleanupKey(string key, string hive)
        {
            // Every "hive\" found is removed, not only one at the start, and the comparison is
            // case-sensitive.
            return key.Replace(hive + "\\", "");
        }
    }
}
