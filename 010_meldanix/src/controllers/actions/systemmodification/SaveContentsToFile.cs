using System;
using System.IO;
using System.Windows.Forms;
using PelviMex;
using meldanix.helpers.comparator;
using meldanix.helpers.externalinterfaces;
using meldanix.helpers.externalinterfaces.tonopah;
using meldanix.helpers.process;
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
using meldanix.controllers.actions.scriptlet;
using meldanix.controllers.actions.utility;
using meldanix.controllers.actions.startscan;
using meldanix.controllers.actions.tonopah;
using meldanix.controllers.actions.webloader;
using meldanix.views.pages;
using meldanix.views.dialogs;
using meldanix.views.dialogs.tonopah;
using meldanix.views.modules;
using meldanix.views.modules.graphs;
using meldanix.views.controls;
using meldanix.views.titlebars;

using Microsoft.Win32;


using Win32;
using meldanix.helpers.windows.uac;

namespace meldanix.controllers.actions.systemmodification
{
    class SaveContentsToFile : IAction
    {
        ScriptletController controller_;
        public SaveContentsToFile(ScriptletController controller)
        {
            this.controller_ = controller;
        }

        #region IAction Members

        public void Execute()
        {
            ScriptletDisplayer display = controller_.View;
            if (display != null)
            {
                string content = display.GetWebPageContentsForDebugging();

                string filepath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                filepath += "\\WebPageContents.html";

                File.WriteAllText(filepath, content);
            }
        }

        public bool CacheAction()
        {
            return false;
        }

        public string HeaderString
        {
            get { return "SaveContentsToFile"; }
        }

        public bool CanExecute()
        {
            return true;
        }

        #endregion
    }
}
