using System;
using PelviMex.AddOn;
using PelviMex.DataStore;
using PelviMex.View;
using meldanix.controllers.tonopah;

namespace PelviMex
{
    /// <summary>
    /// What the program knows of each add-on (dismissed, first loaded...).
    /// </summary>
    public interface IAddOnInformations
    {
        bool IsAnyDismissed { get; }
        string LocalizedCountryString { get; }
        I FindById<I>(IProcessUniqueIdentification puid) where I : IAddOnInformation;
        void ResetIsDismissedOnAll();
    }
}
