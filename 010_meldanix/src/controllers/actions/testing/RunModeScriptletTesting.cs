using meldanix.interfaces;
using System;
using System.Collections.Generic;

using PelviMex;

using meldanix.helpers.externalinterfaces;

using meldanix.models;
using meldanix.models.alerts;
using meldanix.models.datetime;
using meldanix.models.properties;
using meldanix.models.scriptlet;

using meldanix.models.scriptlet.customproperties;
using meldanix.models.scriptlet.loader;

using meldanix.controllers;
using meldanix.controllers.actions.utility;
using meldanix.controllers.actions.tonopah;

using meldanix.views.pages;


namespace meldanix.controllers.actions.testing
{
    class RunModeScriptletTesting : IAction
    {
        static object mutex_ = new object();
        static int logCount_ = 0;

        //---------------------------------------------//
        //---- START OF THE ACTION INTERFACE CODE -----//
        //---------------------------------------------//
        #region *** ACTION INTERFACE CODE ***

        static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(RunModeScriptletTesting)); 

        public void Execute()
        {
            lock (mutex_)
            {
                List<Category> categories = AppSetting.RunModeScriptletTesting;
                logCount_ = categories.Count;
                foreach (Category cat in categories)
                {
                    MainController.Instance.ScriptletLoader.LoadCategory(cat, delegate(List<ViewableScriptlet> scriptlets)
                    {
                        LogLoadedCategory(scriptlets, cat);
                        return null;
                    });
                }
            }
        }

        private void LogLoadedCategory(List<ViewableScriptlet> scriptlets, Category cat)
        {
            lock (mutex_)
            {
                foreach (ViewableScriptlet scriptlet in scriptlets)
                {
                    LOG.Fatal("Scriptlet \"" + scriptlet.Name + "\" in Category \"" + cat.ToString() + "\" is visible.");
                }
                logCount_--;

                if (logCount_ == 0)
                {
                    ShutdownApp();
                }
            }
        }

        private void ShutdownApp()
        {
            MainController.Instance.QueueAsynchronousProcess(delegate
            {
                MainController.Instance.ActionManager.Execute(new ExitAction(false));
            });
        }

        /// <summary>
        /// This fuction returns a boolean if this Mode action is appropriate to be executed when caching actions.
        /// </summary>
        public bool CacheAction()
        {
            return false;
        }

        /// <summary>
        /// This function returns the string that will be outputted to the log file.
        /// </summary>
        public string HeaderString
        {
            get { return "RunModeScriptletTesting"; }
        }

        /// <summary>
        /// This Action's condition to execute.
        /// </summary>
        public bool CanExecute()
        {
            return !false;
        }

        #endregion
        //---------------------------------------------//
        //----- END OF THE ACTION INTERFACE CODE ------//
        //---------------------------------------------//
    }
}
