/*
 * Declares three event delegate types for script state changes and test run observers.
 */
using meldanix.interfaces;

using meldanix.models.engine;
using PelviMex.Utilities;
using PelviMex.AddOn;
using meldanix.views;
using meldanix.models.device;
using PelviMex.Actions;
using meldanix.controllers;
using System.Windows.Forms;
using meldanix.helpers.Utilities;
using meldanix.models;
using log4net;
using meldanix.models.externalhelp;
using PelviMex;
using meldanix.models.profiler;
using System.Management;
using System.Xml.Schema;
using appupdatercommon.utilities.encryption;
using System.Security.Cryptography.X509Certificates;

namespace meldanix.models.engine
{
    public delegate void ScriptStateChangeHandler(object source, meldanix.interfaces.IScriptStateChangeEvent args);

    public delegate void TestRunObserverEventHandlerDelegate(object source, ITestStateArgs args);

    /// <summary>
    /// It has the same signature as ScriptStateChangeHandler but is a distinct delegate type, so an
    /// instance of one cannot be assigned to the other without wrapping it.
    /// </summary>
    public delegate void ScriptObserverEventHandlerDelegate(object source, IScriptStateChangeEvent args);
}
