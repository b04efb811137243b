// Stand-in for the native library "oswindows" (not this program's code): the Windows help
// viewer, opened on a search.
using System.Diagnostics;

namespace meldanix
{
    public class oswindowscsharp
    {
        /// <summary>
        /// Opens the Windows help viewer (HelpPane.exe) searching for the given words.
        /// </summary>
        public static void LaunchVistaHelp(string searchString)
        {
            Process.Start("HelpPane.exe", "/search \"" + searchString + "\"");
        }
    }
}
