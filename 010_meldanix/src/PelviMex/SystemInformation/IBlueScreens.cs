using System.Collections.Generic;
using meldanix.controllers;
using meldanix.models.alerts;
using meldanix.models.datetime;
using meldanix.models.device;
using meldanix.models.script;
using meldanix.models.sysinfo;
using meldanix.models.sysinfo.custom;
using meldanix.models.test;
using asapi;
using System;
using DateTime = System.DateTime;

namespace PelviMex.SystemInformation
{
    /// <summary>
    /// The cached blue screens.
    /// </summary>
    public interface IBlueScreens
    {
        IEnumerable<IBsod> CachedBSODs();
        ITask CreateTaskFromParameters( string type, string key, string label, string content);
        string GetBsodId(IBsod bsod);
        void Update();
    }
}
