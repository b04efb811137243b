using System.Collections.Generic;
using System;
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
    /// Facts of the operating system.
    /// </summary>
    public interface IOperatingSystem
    {
        List<IDisabledDevice> DisabledDevices { get; }
        event ExecuteOperationDelegate DisabledDevicesChanged;
        IAlertLog LastCrash { get; }
        bool IsWindows7 { get; }
        bool IsWindows8 { get; }
        bool IsWindows81 { get; }
        bool IsWindows10 { get; }
        bool Is64BitOS { get; }
        bool IsWindowsVista { get; }
        bool IsWindowsXP { get; }
        IStartMenu StartMenu { get; }
        IRegistry Registry { get; }
    }
}
