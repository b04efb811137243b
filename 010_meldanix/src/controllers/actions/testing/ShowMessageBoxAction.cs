using System;
using System.Management;

using PelviMex;

using meldanix.helpers.comparator;
using meldanix.helpers.externalinterfaces;
using meldanix.helpers.externalinterfaces.tonopah;
using meldanix.helpers.process;
using meldanix.helpers.file;

using meldanix.models;
using meldanix.models.alerts;
using meldanix.models.cleaner;
using meldanix.models.graph;
using meldanix.models.datetime;
using meldanix.models.directory;
using meldanix.models.performance;
using meldanix.models.performance.caching.benchmarks;
using meldanix.models.performance.caching.diskinfo;
using meldanix.models.properties;
using meldanix.models.properties.states;
using meldanix.models.scriptlet;

using meldanix.models.scriptlet.customproperties;
using meldanix.models.scriptlet.loader;

using meldanix.controllers;
using meldanix.controllers.mode;
using meldanix.controllers.actions.data;
using meldanix.controllers.actions.pagenav;
using meldanix.controllers.actions.utility;
using meldanix.controllers.actions.systemmodification;
using meldanix.controllers.actions.scriptlet;
using meldanix.controllers.actions.startscan;
using meldanix.controllers.actions.tonopah;
using meldanix.controllers.actions.webloader;

using meldanix.views.dialogs;
using meldanix.views.dialogs.tonopah;

using meldanix.views.controls;
using meldanix.views.modules;
using meldanix.views.modules.graphs;
using meldanix.views.pages;
using meldanix.views.titlebars;

namespace meldanix.controllers.actions.testing
{
    public class ShowMessageBoxAction : IAction
    {
        [Obsolete]
        public ShowMessageBoxAction()
        {
        }
        //---------------------------------------------//
        //---- START OF THE ACTION INTERFACE CODE -----//
        //---------------------------------------------//
        #region *** ACTION INTERFACE CODE ***

        public void Execute()
        {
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
            get { return "ShowMessageBoxAction"; }
        }

        /// <summary>
        /// This Action's condition to execute.
        /// </summary>
        public bool CanExecute()
        {
            return true;
        }
        #endregion
        //---------------------------------------------//
        //----- END OF THE ACTION INTERFACE CODE ------//
        //---------------------------------------------//

    }
}
