/*
 * Lets another process steer this UI to a page by writing a page name to one HKLM registry value.
 * The constructor clears any leftover value, starts tracking whether navigation is allowed after
 * each executed page action, and starts watching the value. Each change is read, deleted, mapped
 * to a page action and run on the main thread. IsEnabled starts false, so requests that arrive
 * before the first page action executes are ignored, as are requests made while exit is under way.
 */
using System;

using Microsoft.Win32;
using PelviMex;
using meldanix.controllers;
using meldanix.interfaces;


namespace meldanix.helpers.Utilities
{
    /// <summary>
    /// Allows for changing between pages through the registry.
    /// 
    /// Because we want to go to a "new instance of the UI" concept, reacting to this page-change as soon as possible isn't
    /// always one of our concerns.
    /// </summary>
    public class RegistryPageChanger
    {
        private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(RegistryPageChanger));
        public const string Hive = "HKEY_LOCAL_MACHINE";
        public const string Key = "SOFTWARE\\PelviMex\\PelviMex for Windows";
        public const string Value = "navigateToPage";
        private readonly RegistryChangeNotifier registryWatcher;

        public bool IsEnabled { get; private set; }

        public RegistryPageChanger()
        {
            // Clearing first keeps a name left over from before startup from being picked up along
            // with a later change.
            DeleteValue();

            MainController.Instance.ActionManager.OnPageActionExecuted += DisableOnDiagsRunning;

            registryWatcher = new RegistryChangeNotifier(Hive, Key, Value);
            registryWatcher.KeyChanged += OnRegistryChanged;
            registryWatcher.Start();
        }

        private void DisableOnDiagsRunning(object sender, PageActionExecutedEvtArgs e)
        {
            // Each page action sets the flag: pages that require disabling for tests turn registry
            // navigation off until a page that does not require it runs.
            IsEnabled = !e.PageAction.RequiresDisablingToRunTests();
        }

        private static String ReadAndDeleteValue()
        {
            const string defaultValue = "";
            // Returns the default when the value is missing and null when the key is missing; the
            // caller treats both as no request.
            string changePage = (string) Registry.GetValue(Hive + "\\" + Key, Value, defaultValue);
            // Deleting right after reading keeps one request from running twice; if the deletion
            // raises another change event, the next read finds nothing.
            DeleteValue();
            return changePage;
        }

        private void OnRegistryChanged(object sender, EventArgs e)
        {
            if (!IsEnabled || MainController.Instance.ExitInitiated)
            {
                return;
            }

            string changePage = ReadAndDeleteValue();
            if (!String.IsNullOrEmpty(changePage))
            {
                PelviMex.Actions.IAction action = null;
                // Both home and support open the home page; any other name leaves action null and
                // is dropped.
                switch (changePage)
                {
                    case "home":
                        action = MainController.Instance.Core.ActionFactory.CreateShowHomePage();
                        break;
                    case "detailedsysinfo":
                        action = MainController.Instance.Core.ActionFactory.CreateShowSystemInformationPage();
                        break;
                    case "diagntools":
                        action = MainController.Instance.Core.ActionFactory.CreateShowDiagnosticPage();
                        break;
                    case "support":
                        action = MainController.Instance.Core.ActionFactory.CreateShowHomePage();
                        break;
                }
                if (null != action)
                {
                    ExecuteOnMainThread(() => MainController.Instance.ActionManager.Execute(action));
                }
            }
        }

        private static void ExecuteOnMainThread(ExecuteOperationDelegate func)
        {
            if (null == func)
            {
                return;
            }

            // Marshals to the controller's thread when the event arrives on another thread;
            // otherwise it runs inline.
            if (MainController.Instance.InvokeRequired)
            {
                MainController.Instance.Invoke(func);
            }
            else
            {
                func();
            }
        }

        private static void DeleteValue()
        {
            const bool throwOnMissingValue = false;
            try
            {
                // CreateSubKey opens the key for writing and creates it if absent; lacking rights
                // throws, and the exception is logged below.
                using (RegistryKey registryKey = Registry.LocalMachine.CreateSubKey(Key))
                {
                    if (registryKey == null)
                    {
                        Log.Error("Failed to open the meldanix registry key.");
                        return;
                    }

                    registryKey.DeleteValue(Value, throwOnMissingValue);
                }
            }
            catch (Exception e)
            {
                Log.Error("Failed to delete page change registry value: " + e.Message);
            }
        }

        public static void RequestPageChange(String page)
        {
            // A running instance's watcher sees this write; Registry.SetValue creates the key if
            // it does not exist.
            Registry.SetValue(Hive + "\\" + Key, Value, page);
        }
    }
}
