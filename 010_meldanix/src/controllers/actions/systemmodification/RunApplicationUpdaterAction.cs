using System;
using System.Windows.Forms;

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


namespace meldanix.controllers.actions.systemmodification
{
    class RunAppUpdater : RunExternalToolAction
    {
        public RunAppUpdater(String arguments)
            : base(ApplicationUpdater.ApplicationUpdaterPath, arguments)
        {
        }
    }

    class RunAutomaticUpdate : RunExternalToolAction
    {
        public RunAutomaticUpdate()
            : base(ApplicationUpdater.ApplicationUpdaterPath, ApplicationUpdater.UpdateArguments)
        {
        }
    }

}
