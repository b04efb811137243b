using System;
using System.Windows.Forms;

using meldanix.helpers.comparator;
using meldanix.helpers.externalinterfaces;
using meldanix.helpers.externalinterfaces.tonopah;
using meldanix.helpers.process;

using meldanix.models;
using meldanix.models.alerts;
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
using meldanix.controllers.actions.utility;
using meldanix.controllers.actions.startscan;
using meldanix.controllers.actions.tonopah;
using meldanix.controllers.actions.webloader;

using meldanix.views.pages;
using meldanix.views.dialogs;
using meldanix.views.dialogs.tonopah;

using meldanix.views.controls;
using meldanix.views.modules;
using meldanix.views.modules.graphs;
using meldanix.views.titlebars;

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
