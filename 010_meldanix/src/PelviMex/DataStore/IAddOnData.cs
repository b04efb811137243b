using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using appupdatercommon.CoreLanguage.Data;
using PelviMex;
using PelviMex.Utilities.Numeric;
using meldanix.interfaces;
using tonopahclient;

namespace PelviMex.DataStore
{
    /// <summary>
    /// The stored data of the add-ons.
    /// </summary>
    public interface IAddOnData
    {
        event ExecuteOperationDelegate IsNewChanged;
        event ExecuteOperationDelegate IsDismissedChanged;
        string GetValue(string key);
        void WriteValue(string key, string value);
        void RemoveKey(string key);
        bool IsNew { get; set; }
        bool IsDismissed { get; set; }
        bool IsRemindMeLater { get; }
        void RemindMeLater(TimeSpan timeSpan);
        DateTime ReceivedDate { get; }
        DateTime GetDateValue(string key);
    }
}
