using System;
using System.Collections.Generic;
using meldanix.helpers.Utilities;
using System.Globalization;
using System.Text.RegularExpressions;
using PelviMex;
using PelviMex.Utilities.Numeric;
using meldanix.models.properties;
using appupdatercommon.utilities;
using meldanix.controllers;
using System.Linq;

namespace PelviMex.DataStore
{
    /// <summary>
    /// The program's stored data and settings.
    /// </summary>
    public interface IDataStore
    {
        double GetOrCreateRandomNumberForName(string name);
        string GetValue(string key);
        bool ContainsKey(string key);
        bool IsAddOnNew(IProcessUniqueIdentification id, ExecuteOperationDelegate onChange);
        bool IsAddOnDismissed(IProcessUniqueIdentification id, ExecuteOperationDelegate onChange);
        DateTime GetFirstRunDate();
        DateTime GetFirstDailyScanDate();
        InstallMode GetOriginalInstallMethod();
        DateTime LastRefreshDate { get; set; }
        long AddonsMostRecentlyDownloadedTimeStamp { get; set; }
        long AlertsWereMostRecentlyEvaluatedTimeStamp { get; set; }
        void RegisterForRefreshNotification(ExecuteOperationDelegate onRefresh);
        void UnregisterForRefreshNotification(ExecuteOperationDelegate onRefresh);
        void WriteValue(string key, string value);
        ISettings Settings { get; }
        IAddOnData GetAddOnData(IProcessUniqueIdentification id);
        ISoftwareDiagDataStore SoftwareDiagnostic { get; }
        IGeneralDataStore General { get; }
        void Remove(string key);
    }
}
