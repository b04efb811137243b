using System;
using System.IO;
using System.Windows.Forms;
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

using Microsoft.Win32;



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
