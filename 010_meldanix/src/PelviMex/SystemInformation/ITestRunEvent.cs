using System;
using System.Globalization;
using System.Text.RegularExpressions;
using asapi;
using DateTime = System.DateTime;
using meldanix.controllers;
using meldanix.interfaces;
using meldanix.models.datetime;
using DateTimeUtility = meldanix.models.datetime.DateTimeUtility;
using meldanix.models.properties;
using meldanix.models.script;
using PelviMex;
using PelviMex.SystemInformation;
using PelviMex.Utilities.Numeric;

namespace PelviMex.SystemInformation
{
    /// <summary>
    /// An event of a test run.
    /// </summary>
    public interface ITestRunEvent
    {
        DateTime TimeStamp { get; }
        string EventCode { get; }
        System.Collections.Generic.IEnumerable<ITestRunTip> Tips { get; }
        string Label { get; }
    }
}
