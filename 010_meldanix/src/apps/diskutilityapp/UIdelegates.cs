using System.IO;

namespace meldanix.apps.diskutilityapp
{
    // #cguid #nodoxygen
    /// <summary>
    /// event handler for Event that fires when a new drive is inserted
    /// </summary>
    public delegate void DriveEventHandler(DriveInfo drive, Win32_DriveInsertEventArgs e);
    // #cguid #nodoxygen
    /// <summary>
    /// delegate for UI drive update
    /// </summary>
    public delegate void UpdateUIDriveEventHandler(DriveInfo drive);
    /// <summary>
    /// updates ui with information about drive
    /// </summary>
    public delegate void UpdateUIDriveInfoEventHandler(DriveInfoWrapper diw);
    /// <summary>
    /// updates UI to page change
    /// </summary>
    /// @returns void
    /// @param void
    public delegate void UpdateUIEventHandler();
    // #cguid #nodoxygen
    /// <summary>
    /// updates UI element to string value
    /// </summary>
    public delegate void UpdateUIElement(string value);
    // #cguid #nodoxygen
    /// <summary>
    /// sets the drive updates to UI text
    /// </summary>
    public delegate void SetUpdateDriveDisplayText(DriveInfo drive, int filesScanned);
}
