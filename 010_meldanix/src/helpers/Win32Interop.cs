using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32.SafeHandles;

namespace meldanix.helpers
{
    /// <summary>
    /// Device capability indexes for GetDeviceCaps.
    /// </summary>
    public enum DeviceCap
    {
        LOGPIXELSX = 88,
        LOGPIXELSY = 90
    }

    /// <summary>
    /// The Windows calls the program makes (P/Invoke declarations).
    /// </summary>
    public static class Win32Interop
    {
        public enum ShowWindowCommands
        {
            Hide = 0,
            Normal = 1,
            ShowMinimized = 2,
            Maximize = 3,
            Restore = 9
        }

        public enum VirtualKey
        {
            LBUTTON = 0x01,
            RBUTTON = 0x02
        }

        public static class KeyState
        {
            /// <summary>
            /// GetKeyState's value for a key that is down (high-order bit set).
            /// </summary>
            public const short PRESSED = unchecked((short)0xFF80);
        }

        public enum WTSInfoClass
        {
            WTSSessionInfo = 24
        }

        [StructLayout(LayoutKind.Sequential)]
        public class SECURITY_ATTRIBUTES
        {
            public int nLength;
            public IntPtr lpSecurityDescriptor;
            public int bInheritHandle;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct UUID
        {
            public int Data1;
            public short Data2;
            public short Data3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Data4;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WTSINFO
        {
            public int State;
            public int SessionId;
            public int IncomingBytes;
            public int OutgoingBytes;
            public int IncomingFrames;
            public int OutgoingFrames;
            public int IncomingCompressedBytes;
            public int OutgoingCompressedBytes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string WinStationName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
            public string Domain;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
            public string UserName;
            public long ConnectTime;
            public long DisconnectTime;
            public long LastInputTime;
            public long LogonTime;
            public long CurrentTime;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct ICONINFO
        {
            public bool fIcon;
            public int xHotspot;
            public int yHotspot;
            public IntPtr hbmMask;
            public IntPtr hbmColor;
        }

        public delegate bool EnumWindowsProc(IntPtr hwnd, IntPtr lParam);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern SafeFileHandle CreateFile(string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes, uint creationDisposition, uint flagsAndAttributes, IntPtr templateFile);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern SafeFileHandle CreateNamedPipe(string pipeName, uint openMode, uint pipeMode, uint maxInstances, uint outBufferSize, uint inBufferSize, uint defaultTimeOut, SECURITY_ATTRIBUTES securityAttributes);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int ConnectNamedPipe(SafeFileHandle namedPipe, IntPtr overlapped);

        [DllImport("kernel32.dll")]
        public static extern int QueryPerformanceFrequency(ref long frequency);

        [DllImport("kernel32.dll")]
        public static extern int QueryPerformanceCounter(ref long count);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern int LoadStringW(IntPtr instance, uint id, StringBuilder buffer, int bufferMax);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int cmdShow);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool EnumWindows(EnumWindowsProc enumProc, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern short GetKeyState(VirtualKey key);

        [DllImport("user32.dll")]
        public static extern IntPtr GetSystemMenu(IntPtr hWnd, bool revert);

        [DllImport("user32.dll")]
        public static extern bool EnableMenuItem(IntPtr hMenu, uint idEnableItem, uint enable);

        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("gdi32.dll")]
        public static extern int GetDeviceCaps(IntPtr hdc, int index);

        [DllImport("wtsapi32.dll", CharSet = CharSet.Unicode)]
        public static extern bool WTSQuerySessionInformation(IntPtr server, int sessionId, WTSInfoClass infoClass, out IntPtr buffer, out uint bytesReturned);

        [DllImport("shell32.dll")]
        public static extern int SHGetKnownFolderPath(ref Guid folderId, uint flags, int token, out IntPtr path);

        [DllImport("ole32.dll")]
        public static extern void CoTaskMemFree(IntPtr ptr);

        [DllImport("rpcrt4.dll")]
        public static extern int UuidCreate(ref UUID uuid);

        [DllImport("dwmapi.dll", EntryPoint = "DwmIsCompositionEnabled")]
        private static extern int DwmIsCompositionEnabled(out bool enabled);

        [DllImport("dwmapi.dll", EntryPoint = "DwmEnableComposition")]
        private static extern int DwmEnableComposition(uint compositionAction);

        [DllImport("user32.dll")]
        private static extern bool GetIconInfo(IntPtr hIcon, ref ICONINFO iconInfo);

        [DllImport("user32.dll")]
        private static extern IntPtr CreateIconIndirect(ref ICONINFO iconInfo);

        /// <summary>
        /// True when desktop composition (Aero) is on.
        /// </summary>
        public static bool DwmIsCompositionEnabled()
        {
            bool enabled;
            return DwmIsCompositionEnabled(out enabled) == 0 && enabled;
        }

        public static void DwmEnableComposition(bool enable)
        {
            DwmEnableComposition(enable ? 1u : 0u);
        }

        /// <summary>
        /// A cursor drawn by the bitmap, with its hot spot at (xHotSpot, yHotSpot).
        /// </summary>
        public static Cursor CreateCursor(Bitmap bitmap, int xHotSpot, int yHotSpot)
        {
            var iconInfo = new ICONINFO();
            GetIconInfo(bitmap.GetHicon(), ref iconInfo);
            iconInfo.xHotspot = xHotSpot;
            iconInfo.yHotspot = yHotSpot;
            iconInfo.fIcon = false;
            return new Cursor(CreateIconIndirect(ref iconInfo));
        }
    }
}
