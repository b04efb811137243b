using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using asapi;
using meldanix.controllers;
using meldanix.helpers;
using meldanix.interfaces;
using meldanix.models.datetime;
using meldanix;
using IAlertLog = PelviMex.SystemInformation.IAlertLog;

namespace PelviMex.SystemInformation.OperatingSystem
{
    /// <summary>
    /// Registry values.
    /// </summary>
    public interface IRegistry
    {
        string GetString(string key, string valueName);
        string GetString(string key, string valueName, string hive);
        TType GetValue<TType>(string key, string valueName, string hive);
        bool SetValue<TType>(string hive, string key, string valueName, TType value, Microsoft.Win32.RegistryValueKind? kind);
    }
}
