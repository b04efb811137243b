/*
 * Answers yes/no questions about the running environment: whether the current Windows identity is
 * in the built-in Administrators role, which customer and variant the asapicsharp locale reports,
 * the operating system's major version and architecture, screen height, command-line options and
 * internet permission. Every property works it out again on each read and caches nothing. The
 * instance properties read only global state, so any instance gives the same answers.
 */
using System.Security.Principal;
using asapi;

namespace meldanix.models
{
        namespace properties
        {
            public class CustomizationManager
            {
                /// <summary>
                /// Check whether we are running as Admin
                /// </summary>
                public static bool IsAdminstrator
                {
                    get
                    {
                        // If no identity is returned, the caller is treated as not an
                        // administrator rather than letting the principal construction fail.
                        WindowsIdentity identity = WindowsIdentity.GetCurrent();
                        if (identity == null)
                        {
                            return false;
                        }
                        WindowsPrincipal principal = new WindowsPrincipal(identity);
                        // Only the role membership in the current token counts, so under UAC a
                        // non-elevated session of an administrator account reports false.
                        return principal.IsInRole(WindowsBuiltInRole.Administrator);
                    }
                }

                /// <summary>
                /// determine if we are running as an admin user
                /// </summary>
                public bool IsAdmin => IsAdminstrator;

                /// <summary>
                /// The customer comparison is exact and case-sensitive, so "Torritix" would yield
                /// false.
                /// </summary>
                public bool IsTorritix => asapicsharp.locale().customer() == "torritix";

                public bool IsVeldarex => asapicsharp.locale().customer() == "veldarex";

                /// <summary>
                /// Both parts must match: customer "veldarex" with any other variant gives false
                /// here while IsVeldarex is still true.
                /// </summary>
                public bool IsVeldarexService => (asapicsharp.locale().customer() == "veldarex") && (asapicsharp.locale().variant() == "service");

                /// <summary>
                /// True for any non-empty customer other than the two named ones, so "hp" makes
                /// both IsOTS and IsHP true; a null or empty customer gives false.
                /// </summary>
                public bool IsOTS =>
                    (asapicsharp.locale().customer() != "torritix") &&
                    (asapicsharp.locale().customer() != "veldarex") &&
                    !string.IsNullOrEmpty(asapicsharp.locale().customer());

                /// <summary>
                /// Burn-in follows the customer alone, so it is allowed for the "service" variant
                /// as well.
                /// </summary>
                public bool AllowBurnin => IsVeldarex;

                /// <summary>
                /// Only the major version enumeration is compared, through operatorEquals rather
                /// than ==.
                /// </summary>
                public bool IsXP => OperatingSystem.getCurrentOperatingSystem().getMajor().operatorEquals(OperatingSystemMajorVersion.WIN_XP());

                public bool IsVista => OperatingSystem.getCurrentOperatingSystem().getMajor().operatorEquals(OperatingSystemMajorVersion.WIN_VISTA());

                public bool IsWindows7 => OperatingSystem.getCurrentOperatingSystem().getMajor().operatorEquals(OperatingSystemMajorVersion.WIN_7());

                public bool IsWindows8 => OperatingSystem.getCurrentOperatingSystem().getMajor().operatorEquals(OperatingSystemMajorVersion.WIN_8());

                public bool IsWindows8Dot1 => OperatingSystem.getCurrentOperatingSystem().getMajor().operatorEquals(OperatingSystemMajorVersion.WIN_8_1());

                public bool IsWindows10 => OperatingSystem.getCurrentOperatingSystem().getMajor().operatorEquals(OperatingSystemMajorVersion.WIN_10());

                /// <summary>
                /// Only the X86_64 architecture counts; any other architecture value reports false.
                /// </summary>
                public bool Is64Bit => OperatingSystem.getCurrentOperatingSystem().getArchitecture().operatorEquals(OperatingSystemArchitecture.X86_64());

                public bool IsHP => asapicsharp.locale().customer() == "hp";

                public bool IsDell => asapicsharp.locale().customer() == "dell";

                public bool IsSolvorix => asapicsharp.locale().customer() == "solvorix";

                public bool IsEvritra => asapicsharp.locale().customer() == "evritra";

                /// <summary>
                /// Netbook screens are 600 pixels high; -netbookresolution simulates one.
                /// </summary>
                public bool IsRunningAtNetbookResolution =>
                    meldanix.controllers.MainController.Instance.CommandLineManager.HasGivenOption("netbookresolution")
                    || System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height <= 600;

                /// <summary>
                /// Help-and-support mode comes only from the command-line option, never from the
                /// locale.
                /// </summary>
                public bool IsHelpAndSupport => meldanix.controllers.MainController.Instance.CommandLineManager.HasGivenOption("helpandsupport");

                /// <summary>
                /// Read fresh on each access from InternetAccess, so a change in permission shows
                /// up at once.
                /// </summary>
                public bool CanUseInternet => InternetAccess.IsAllowed;
            }
        }
}
