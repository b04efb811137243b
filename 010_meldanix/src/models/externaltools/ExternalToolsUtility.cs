/*
 * Turns external tool keys into RunExternalToolAction objects built from the entries in
 * Configuration\externalTools.xml. Each key property or method passes a key to loadTool. loadTool
 * asks the shared DataStoreExternalTools for the entry whose OS text equals the current platform,
 * major version and architecture joined by spaces, or "default". The entry's Command and Argument,
 * plus any appended argument, form the action. When no entry matches, the result is null, usually
 * after a message box. HELP_PANE first probes two help binary folders before falling back to the
 * same lookup.
 */
using System;
using System.Diagnostics;
using appupdatercommon;
using meldanix.controllers;
using meldanix.controllers.actions.utility;
using meldanix.interfaces;
using OperatingSystem = meldanix.OperatingSystem;

namespace meldanix.models.externaltools
{
    /// <summary>
    /// Provides access to opening external tools by loading a configuration file.
    /// </summary>
    public class ExternalToolsUtility
    {
        #region Static Methods
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ExternalToolsUtility));
        /// <summary>
        /// There is one store for the whole process. Its contents are cached after the first
        /// search. File.Exists resolves the relative path against the process's current directory.
        /// </summary>
        private static readonly DataStoreExternalTools dset = new DataStoreExternalTools("Configuration\\externalTools.xml");
        
        #region KEYS

        /// <summary>
        /// Each key property calls loadTool on every read. It returns a new action each time, or
        /// null after a message box when the key has no entry for this OS.
        /// </summary>
        public static RunExternalToolAction WindowsUpdate
        {
            get { return loadTool("WindowsUpdate"); }
        }

        public static RunExternalToolAction WindowsUpdateSettings
        {
            get { return loadTool("WindowsUpdateSettings"); }
        }

        /// <summary>
        /// Looks up the HelpPane entry and treats its Argument as a file name under
        /// PCHEALTH\HELPCTR\Binaries. It tries the system directory first, then the Windows
        /// directory, and uses the first file that exists. If neither exists, the search key is
        /// appended unchanged to the entry's normal argument through loadTool.
        /// </summary>
        public static RunExternalToolAction HELP_PANE(string searchKey)
        {
            string toolName = "HelpPane";

            //Search one - give us the script that we need to run
            ExternalTool script = FindExternalToolScript(toolName);
            LOG.Debug("Checking in initial location: " + searchKey);
            // Without this entry nothing below can be built, so the error is shown here and null
            // is returned.
            if (script == null)
            {
                LOG.Debug("Oops in initial location: " + searchKey);
                DisplaySearchError(toolName, OperatingSystem.getCurrentOperatingSystem());
                return null;
            }

            //Search two  
            string helpPaneExe = WindowsSystem.getWindowsSystemDirectory() + @"\PCHEALTH\HELPCTR\Binaries\" + script.Argument;

            LOG.Debug("Checking in SystemDirectory: " + searchKey);

            if (System.IO.File.Exists(helpPaneExe))
            {
                LOG.Debug("Found in SystemDirectory: " + searchKey);

                //add back space between term
                searchKey = searchKey.Replace(" ", "%20");
                string options = "-url hcp://services/search?query=" + searchKey;

                // The whole command line, executable path included, becomes the action's argument,
                // and the entry's Command stays the command.
                string commandline = helpPaneExe + " " + options;
                return new RunExternalToolAction(script.Command, commandline);
            }

            LOG.Debug("Checking in WindowsDirector: " + searchKey);

            //Search three
            helpPaneExe = WindowsSystem.getWindowsDirectory() + @"\PCHEALTH\HELPCTR\Binaries\" + script.Argument;

            if (System.IO.File.Exists(helpPaneExe))
            {
                LOG.Debug("Found in WindowsDirector: " + searchKey);

                //add back space between term
                searchKey = searchKey.Replace(" ", "%20");
                string options = "-url hcp://services/search?query=" + searchKey;

                string commandline = helpPaneExe + " " + options;
                return new RunExternalToolAction(script.Command, commandline);
            }


            LOG.Debug("Checking in Vista Location: " + searchKey);

            //Otherwise search for vista way 
            return loadTool(toolName, true, searchKey);
        }

        #region NETWORKING
        public static RunExternalToolAction CONTROL_PANEL
        {
            get { return loadTool("ControlPanel"); }
        }

        public static RunExternalToolAction CREATE_BOOTABLE_CD
        {
            get { return loadTool("CreateBootableCD"); }
        }

        /// <summary>
        /// The properties of the device an engine alert names; the alert's tip string is the device id.
        /// </summary>
        public static RunExternalToolAction ALERT_DEVICE_MANAGER(string deviceId)
        {
            // The quotes keep a device id that contains spaces together as one argument after the
            // entry's own Argument.
            return loadTool("AlertDeviceManager", true, "\"" + deviceId + "\"");
        }

        public static RunExternalToolAction DEVICE_MANAGER
        {
            get { return loadTool("DeviceManager"); }
        }

        public static RunExternalToolAction NETWORK_SHARING_CENTER
        {
            get { return loadTool("NetworkSharingCenter"); }
        }

        public static RunExternalToolAction NETWORK_CONNECTIONS
        {
            get { return loadTool("NetworkConnections"); }
        }

        public static RunExternalToolAction WINDOWS_FIREWALL
        {
            get { return loadTool("WindowsFirewall"); }
        }

        public static RunExternalToolAction INTERNET_PROPERTIES
        {
            get { return loadTool("InternetProperties"); }
        }

        public static RunExternalToolAction PHONE_AND_MODEM_OPTIONS
        {
            get { return loadTool("PhoneModemOptions"); }
        }

        public static RunExternalToolAction SHARE_FOLDER_WIZARD
        {
            get { return loadTool("ShareFolderWizard"); }
        }

        public static RunExternalToolAction REMOTE_ASSISTANCE
        {
            get { return loadTool("RemoteAssistance"); }
        }
        #endregion NETWORKING

        #region COMMON 
        public static RunExternalToolAction DISK_CLEANUP
        {
            get { return loadTool("DiskCleanup"); }
        }

        public static RunExternalToolAction BACKUP_WIZARD
        {
            get { return loadTool("BackupWizard"); }
        }

        public static RunExternalToolAction FILEHISTORY_WIZARD
        {
            get { return loadTool("FileHistory"); }
        }

        public static RunExternalToolAction RECYLCLE_BIN
        {
            get { return loadTool("RecycleBin"); }
        }

        public static RunExternalToolAction INSTALLED_PROGRAMS
        {
            get { return loadTool("InstalledPrograms"); }
        }

        public static RunExternalToolAction WINDOWS_SECURITY_CENTER
        {
            get { return loadTool("WindowsSecurityCenter"); }
        }

        public static RunExternalToolAction POWER_OPTIONS
        {
            get { return loadTool("PowerOptions"); }
        }

        public static RunExternalToolAction DEFAULT_PROGRAMS
        {
            get { return loadTool("DefaultPrograms"); }
        }

        public static RunExternalToolAction UserAccountControlPanel
        {
            get { return loadTool("UserAccountControlPanel"); }
        }

        public static RunExternalToolAction WindowsExperienceControlPanel
        {
            get { return loadTool("WindowsExperienceControlPanel"); }
        }

        public static RunExternalToolAction DiskDefragmentationGui
        {
            get { return loadTool("DiskDefragmentationGUI"); }
        }

        public static RunExternalToolAction MicrosoftSystemRestoreWizard
        {
            get { return loadTool("MicrosoftSystemRestoreWizard"); }
        }

        public static RunExternalToolAction MicrosoftSystemRestoreControlPanel
        {
            get { return loadTool("MicrosoftSystemRestoreControlPanel"); }
        }

        public static RunExternalToolAction MicrosoftSystemRestoreCreateRestorePoint
        {
            get { return loadTool("MicrosoftSystemRestoreCreateRestorePoint"); }
        }

        #endregion

        #region WindowsXP Only

        public static RunExternalToolAction PrintersAndFaxesFolder
        {
            get { return loadTool("PrintersAndFaxesFolder"); }
        }

        public static RunExternalToolAction Services
        {
            get { return loadTool("Services"); }
        }

        public static RunExternalToolAction StartupPrograms
        {
            get { return loadTool("StartupPrograms"); }
        }

        public static RunExternalToolAction VirtualMemorySettings
        {
            get { return loadTool("VirtualMemorySettings"); }
        }

        #endregion WindowsXP Only

        #endregion KEYS
        public static RunExternalToolAction EXPLORE_FILE(string name)
        {
            // On Windows XP the configuration file is bypassed and the action gets only the quoted
            // name. Other systems use the WindowsExplorer entry with the quoted name appended.
            if (MainController.Instance.Core.SystemInformation.OS.IsWindowsXP)
            {
                return new RunExternalToolAction(
                    "\"" + name + "\""
                        );
            }
            return loadTool("WindowsExplorer", true, "\"" + name + "\"");

        }
        #region COMMANDLINE
        /// <summary>
        /// Runs the shutdown command with params that shut down the user's machine and then
        /// immediately reboots it.
        /// </summary>
        public static RunExternalToolAction RebootComputer
        {
            get { return loadTool("RebootComputer"); }
        }

        #endregion
        #endregion Static Methods
        #region Private methods

        private static void DisplaySearchError(String toolName, OperatingSystem os)
        {
            // The message shows the OS object's own text, not the joined string used for the
            // lookup.
            MainController.Instance.ViewController.ShowMessageBox("The external tool \"" + toolName + "\" could not be found for os \"" + os.toString() + "\".");
        }

        /// <summary>
        /// Loads an external tool using the data store external tools object.
        /// </summary>
        /// <param name="toolName">The key to the external tool script</param>
        /// <returns>An action representing the command and arguments to run</returns>
        private static RunExternalToolAction loadTool(string toolName)
        {
            return loadTool(toolName, true, null);
        }
        /// <summary>
        /// This does the same lookup as the key properties but silently. Callers get null with no
        /// message box when the key is absent.
        /// </summary>
        public static RunExternalToolAction tryLoadTool(string toolName)
        {
            return loadTool(toolName, false, null);
        }
        /// <summary>
        /// Loads an external tool using the data store external tools object.
        /// </summary>
        /// <param name="toolName">The key to the external tool script</param>
        /// <param name="displaySearchError">If true, displays an error message when the key cannot be found</param>
        /// <param name="dynamicArgument">Optional argument to append at the end of the arguments normally given to the command line.</param>
        /// <returns>An action representing the command and arguments to run</returns>
        private static RunExternalToolAction loadTool(string toolName, bool displaySearchError, string dynamicArgument)
        {
            // The OS string is platform, major version and architecture joined by single spaces.
            // The file's OS element must hold exactly that text, or "default", for the entry to
            // match.
            OperatingSystem os = OperatingSystem.getCurrentOperatingSystem();
            ExternalTool script = dset.Search(toolName, os.getPlatform().toString() + " " + os.getMajor().toString() + " " + os.getArchitecture().toString());
            if (script == null)
            {
                if (displaySearchError)
                {
                    DisplaySearchError(toolName, os);
                }
                return null;
            }

            string argument = script.Argument;
            // For example, Argument "/a" with dynamicArgument "\"x\"" gives "/a \"x\"". An entry
            // with no argument element gives a leading space, " \"x\"". A null or empty
            // dynamicArgument leaves Argument unchanged.
            if (!string.IsNullOrEmpty(dynamicArgument))
            {
                argument = argument + " " + dynamicArgument;
            }
            return new RunExternalToolAction(script.Command, argument);
        }

      
        /// <summary>
        /// Runs the same lookup as loadTool but returns the raw entry and shows nothing, because
        /// HELP_PANE needs Argument and Command separately. It logs the key and OS string at Info
        /// even when the search found nothing.
        /// </summary>
        private static ExternalTool FindExternalToolScript(String key)
        {
            OperatingSystem os = OperatingSystem.getCurrentOperatingSystem();
            var script = dset.Search(key, os.getPlatform().toString() + " " + os.getMajor().toString() + " " + os.getArchitecture().toString());

            LOG.Info("xmlToolScripts FindExternalToolScript, Key = " + key + " " + os.getPlatform().toString() + " " + os.getMajor().toString() + " " + os.getArchitecture().toString());

            return script;
        }

        #endregion Private methods
    }
}
