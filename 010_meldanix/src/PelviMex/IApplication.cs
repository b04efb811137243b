namespace PelviMex
{
    using System;

    /// <summary>
    /// The running program: its data folders, identity and state.
    /// </summary>
    public interface IApplication
    {
        String DataDirectory { get; }
        String RootDataDirectory { get; }
        String MachineGuid { get; }
        void DumpTrackingData(PelviMex.View.IUIElementInfo info, PelviMex.Actions.IAction action);
        bool IsAuthenticated { get; }
        void RelaunchAfterSilentEnumeration(String launchLocation);
        Boolean IsUpdateAvailable { get; }
    }
}
