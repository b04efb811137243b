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
    /// One test run.
    /// </summary>
    public interface ITestRunInfo
    {
        string Result { get; }
        string DeviceType { get; }
        string LocalizedDeviceType { get; }
        string DeviceName { get; }
        DateTime TimeStamp { get; }
        System.Collections.Generic.IEnumerable<ITestRunEvent> Events { get; }
        string ErrorCode { get; }
        int Id { get; }
        string TestName { get; }
        string TestGuid { get; }
    }
}
