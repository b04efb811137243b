/*
 * Supplies the values a URL appender reads through one interface: background state, region, OS and
 * product descriptions, an agent version, and the current UTC time as Unix seconds or as formatted
 * text.
 */
using System.Windows.Forms;
using appupdatercommon.utilities;
using PelviMex.Utilities;
using meldanix.models.engine;
using PelviMex.AddOn;
using asapi;
using meldanix.models;
using meldanix.models.properties;
using meldanix.models.externalhelp;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Management;
using appupdatercommon.utilities.encryption;

namespace meldanix.helpers.Utilities
{
    public interface IUrlAppenderDependencyProvider
    {
        bool IsAppRunningInBackground();

        string GetRegionName();

        string GetOperatingSystemDescription();

        string GetSystemProductDescription();

        string GetSupportAssistAgentVersion();

        long GetCurrentUnixUtcTimeInSeconds();

        string GetCurrentFormattedUtcDateTime();
    }
}
