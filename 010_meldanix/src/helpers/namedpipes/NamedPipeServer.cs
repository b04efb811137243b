using System;
using System.IO;
using System.Windows.Threading;
using System.Security.AccessControl;
using System.Security.Principal;
using meldanix.interfaces;
using LOG = meldanix.interfaces.MeldanixLog;

namespace meldanix.helpers.namedpipes
{
    public class NamedPipeServer : NamedPipe
    {
        public enum PeerType
        {
            Client,
            Server
        }

        private const UInt32 GENERIC_READ = 0x80000000;
        private const UInt32 GENERIC_WRITE = 0x40000000;
        private const Int32 INVALID_HANDLE_VALUE = ~0;
        private const uint FILE_FLAG_OVERLAPPED = 0x40000000;
        private const uint FILE_FLAG_NO_BUFFERING = 0x20000000;
        private const UInt32 OPEN_EXISTING = 3;


        // https://msdn.microsoft.com/en-us/library/windows/desktop/aa365150(v=vs.85).aspx
        private const UInt32 PIPE_ACCESS_OUTBOUND = 0x00000002;
        private const UInt32 PIPE_ACCESS_DUPLEX = 0x00000003;
        private const UInt32 PIPE_ACCESS_INBOUND = 0x00000001;

        // https://msdn.microsoft.com/en-us/library/windows/desktop/aa365175(v=vs.85).aspx
        private const UInt32 PIPE_WAIT = 0x00000000;
        private const UInt32 PIPE_NOWAIT = 0x00000001;

        // https://msdn.microsoft.com/en-us/library/windows/desktop/aa365152(v=vs.85).aspx
        private const UInt32 PIPE_READMODE_BYTE = 0x00000000;
        private const UInt32 PIPE_READMODE_MESSAGE = 0x00000002;

        // https://msdn.microsoft.com/en-us/library/windows/desktop/aa365174(v=vs.85).aspx
        private const UInt32 PIPE_TYPE_BYTE = 0x00000000;
        private const UInt32 PIPE_TYPE_MESSAGE = 0x00000004;

        // https://msdn.microsoft.com/en-us/library/windows/desktop/aa365151(v=vs.85).aspx
        private const UInt32 PIPE_CLIENT_END = 0x00000000;
        private const UInt32 PIPE_SERVER_END = 0x00000001;

        // https://msdn.microsoft.com/en-us/library/windows/desktop/aa365150(v=vs.85).aspx
        private const UInt32 PIPE_UNLIMITED_INSTANCES = 255;

        private const UInt32 NMPWAIT_WAIT_FOREVER = 0xffffffff;
        private const UInt32 NMPWAIT_NOWAIT = 0x00000001;
        private const UInt32 NMPWAIT_USE_DEFAULT_WAIT = 0x00000000;

        // https://msdn.microsoft.com/en-us/library/windows/desktop/ms681382(v=vs.85).aspx
        private const UInt64 ERROR_PIPE_CONNECTED = 535;

        public NamedPipeServer(string pipeName) : base(pipeName)
        { }

        public void CreatePipeServer()
        {
            //Build a regular Windows DACL suitable for a regular user-in-separate-process-scenario

            //Note: Since this is our local process call, the sec atts are ignored, we set them just for completeness in case this code
            //ever gets used by a service.

            string currentUserSid;
            // Disposes the identity once the SID string has been copied out.
            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
            {
                currentUserSid = identity.User.Value;
            }

            // The DACL grants generic all access only to the current user, LocalSystem and
            // built-in Administrators; all others get no entry and are denied.
            RawSecurityDescriptor sd = new RawSecurityDescriptor(
                "D:(A;;GA;;;" + currentUserSid + ")(A;;GA;;;SY)(A;;GA;;;BA)");

            Win32Interop.SECURITY_ATTRIBUTES secAtts = new Win32Interop.SECURITY_ATTRIBUTES();
            secAtts.nLength = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Win32Interop.SECURITY_ATTRIBUTES));
            // Marks the pipe handle as inheritable by child processes.
            secAtts.bInheritHandle = 1;//True

            byte[] sdBytes = new byte[sd.BinaryLength];
            sd.GetBinaryForm(sdBytes, 0);
            // Unmanaged copy of the descriptor is needed because SECURITY_ATTRIBUTES holds a raw
            // pointer; it must stay allocated until CreateNamedPipe returns.
            secAtts.lpSecurityDescriptor = System.Runtime.InteropServices.Marshal.AllocHGlobal(sdBytes.Length);
            System.Runtime.InteropServices.Marshal.Copy(sdBytes, 0, secAtts.lpSecurityDescriptor, sdBytes.Length);

            // Overlapped mode here must match the async flag on the FileStream in WaitForClient,
            // or stream reads and writes misbehave.
            pipeHandle = Win32Interop.CreateNamedPipe(
                pipeName,// The unique pipe name. This string must have the form of \\.\pipe\pipename
                PIPE_ACCESS_DUPLEX | FILE_FLAG_OVERLAPPED,// The pipe is bi-directional; both server and client processes can read from and write to the pipe
                PIPE_WAIT,// Blocking mode is on
                PIPE_UNLIMITED_INSTANCES,// Max server instances
                0, // Output buffer size in bytes
                1024, // Input buffer size in bytes
                NMPWAIT_WAIT_FOREVER, //Time-out interval
                secAtts);

            //Free memory of sec atts since we no longer need because we don't create server pipe instances
            System.Runtime.InteropServices.Marshal.FreeHGlobal(secAtts.lpSecurityDescriptor);
            // Cleared so the struct holds no dangling pointer after the free.
            secAtts.lpSecurityDescriptor = IntPtr.Zero;

            // Checked after freeing the descriptor so the memory is released on both success and
            // failure.
            if (pipeHandle.IsInvalid)
            {
                throw new System.ApplicationException("Unable to create handle for named pipe");
            }
        }

        public FileStream WaitForClient()
        {
            // Blocks until a client connects; any result other than 1 is treated as failure,
            // except a client that connected before this call.
            int success = Win32Interop.ConnectNamedPipe(pipeHandle, IntPtr.Zero);

            if (success != 1 && (UInt64)System.Runtime.InteropServices.Marshal.GetLastWin32Error() != ERROR_PIPE_CONNECTED)
            {
                return null;
            }
            else
            {
                // The stream takes over the pipe handle; disposing it closes the pipe for this
                // server.
                return new FileStream(pipeHandle, FileAccess.ReadWrite, 1024, true);
            }
        }
    }
}
