/*
 * Declares two delegate types: one receives a drive, the other reports scan progress as category
 * data plus folder details keyed by string.
 */
#region Using Directives

using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using PelviMex.View;

#endregion 

#pragma warning disable 0066, 1591
namespace meldanix.apps.diskutilityapp
{
    public delegate void DriveInfoDelegate(System.IO.DriveInfo drive);

    public delegate void ScanProgressEventHandler(IEnumerable<CategoryData> categoryData, Dictionary<string, DirectoryDetail> folderData);
}
#pragma warning restore 0066, 1591
