/*
 * Declares a three-level volume scale and three threshold types named for toolbar, UI and
 * important-message display.
 */
using BitsInterop;
using PelviMex.AddOn;
using System.Collections.Concurrent;
using PelviMex.Utilities;

namespace meldanix.controllers.tonopah
{
    public enum TonopahVolume
    {
        Low,
        Medium,
        High
    }

    public enum TonopahThresholdType
    {
        ToolbarNotification,
        DisplayInUI,
        ImportantMessage
    }
}
