using meldanix.interfaces;

using meldanix.models.engine;
using PelviMex.Models;
using PelviMex.Utilities;
using PelviMex.AddOn;
using asapi.tonopah;
using meldanix.views;
using meldanix.models.device;
using PelviMex.Actions;
using meldanix.helpers.sytanix;
using meldanix.controllers;
using System.Windows.Forms;
using meldanix.helpers.Utilities;
using LNE.TestEngine.TemplateProcessor;
using meldanix.models;
using meldanix.models.tonopah;
using log4net;
using meldanix.models.externalhelp;
using PelviMex;
using libDataStoreCSharp;
using libTemplateProcessorCSharp;
using meldanix.models.profiler;
using libOSWindowsCSharp;
using System.Management;
using meldanix.models.nessus;
using meldanix.weberrorrecorder;
using System.Xml.Schema;
using meldanix.models.simplerequest;
using appupdatercommon.utilities.encryption;
using System.Security.Cryptography.X509Certificates;
using meldanix.apps.MELDANIXClient.Models;
using meldanix.WebHelper;
using libAsapiCSharp;

namespace meldanix.models.engine
{
    /// <summary>
    /// Same parameters as ScriptObserverEventHandlerDelegate, but delegate types do not convert
    /// into each other, so a handler has to be wrapped to move between them.
    /// </summary>
    public delegate void ScriptStateChangeHandler(object source, meldanix.interfaces.IScriptStateChangeEvent args);

    /// <summary>
    /// Test-run observer signature, taking ITestStateArgs.
    /// </summary>
    public delegate void TestRunObserverEventHandlerDelegate(object source, ITestStateArgs args);

    public delegate void ScriptObserverEventHandlerDelegate(object source, IScriptStateChangeEvent args);
}
