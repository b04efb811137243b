/*
 * Lists alert categories and the contract for one alert: title, category, visibility, the wrapped
 * Alert and its tips, plus a Viewed flag that is the only settable member.
 */
using System.Collections.Generic;
using asapi;

namespace meldanix.interfaces
{
    public enum AlertCategory
    { 
        CRITICAL_ALERT,
        SYSTEM_ALERT,
        INFORMATIVE_ALERT
    }

    public interface IAlert
    {
        string Title { get; }
        bool Show { get; }
        bool Viewed { get; set; }
        AlertCategory AlertCategory { get; }
        Alert Alert { get; }
        List<Tip> Tips { get; }
    }
}
