using PelviMex.DataStore;
using System;

namespace PelviMex
{
    /// <summary>
    /// The program's configuration as the add-ons read it: settings, command line, run modes.
    /// </summary>
    public interface IConfiguration
    {
        string Customer { get; }
        string Variant { get; }
        string Language { get; }
        bool ShouldEnforceGreenPeriod();
        bool IsODERun();
        bool IsKOALARun();
        bool IsInServiceMode();
        bool IsOneToManyEnvironment();
        bool IsUncredentialedUserInOneToManyEnvironment();
        bool IsFirstRun();
        bool IsDailySync();
        bool IsScheduledScan();
        string GetSetting(string settingKey);
        string GetAlternateSetting(string resourceName, string key);
        bool HasCommandLineOption(string option);
        string GetCommandLineOptionArgument(string option);
    }
}
