/*
 * Returns the screen's horizontal DPI as a multiple of the 96-DPI baseline, measured once and
 * cached in a static field; for example, 144 DPI gives 1.5.
 */
using System;

namespace meldanix.helpers.Utilities
{
    public class UtilDPIFactor
    {
        private static float dpiFactor = 0;
        public static float getDPIFactor()
        {
            if (dpiFactor == 0)
            {
                IntPtr dc = Win32Interop.GetDC(IntPtr.Zero);
                float dpi = Win32Interop.GetDeviceCaps(dc, (int)DeviceCap.LOGPIXELSX);
                Win32Interop.ReleaseDC(IntPtr.Zero, dc);
                dpiFactor = dpi / 96;
            }

            return dpiFactor;
        }
    }
}
