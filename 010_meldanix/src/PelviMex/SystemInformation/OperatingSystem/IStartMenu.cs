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
    /// Links of the Start menu.
    /// </summary>
    public interface IStartMenu
    {
        bool HasAnyMatchForRegex(string regex);
        bool HasAnyMatch(IStartMenuLinkDefinition link);
        IEnumerable<IStartMenuLinkDefinition> GetExistingLinks(IEnumerable<IStartMenuLinkDefinition> links);
    }
}

namespace PelviMex.SystemInformation.OperatingSystem
{
    /// <summary>
    /// A Start menu link looked for: a pattern of its path in the Start menu and, optionally, of
    /// the executable it points at.
    /// </summary>
    public interface IStartMenuLinkDefinition
    {
        string StartMenuLinkRegex { get; }

        string ExecutableRegex { get; }
    }
}
