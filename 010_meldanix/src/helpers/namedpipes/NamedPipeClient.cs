using System;
using System.IO;
using System.Security.Principal;
using meldanix.interfaces;
using LOG = meldanix.interfaces.MeldanixLog;

namespace meldanix.helpers.namedpipes
{
    public class NamedPipeClient : NamedPipe
    {
        private const UInt32 GENERIC_READ = 0x80000000;
        private const UInt32 GENERIC_WRITE = 0x40000000;
        private const UInt32 OPEN_EXISTING = 3;
        private const UInt32 FILE_FLAG_OVERLAPPED = 0x40000000;

        public NamedPipeClient(string pipeName) : base(pipeName)
        { }

        /// <summary>
        /// Returns false rather than throwing when the server pipe does not exist or cannot be
        /// opened.
        /// </summary>
        public bool ConnectToPipe()
        {
            // Share mode zero means no other open of this handle may share it; the overlapped flag
            // must match the async FileStream opened below.
            pipeHandle = Win32Interop.CreateFile(pipeName, GENERIC_READ | GENERIC_WRITE,
               0x0,
               IntPtr.Zero,
               OPEN_EXISTING,
               FILE_FLAG_OVERLAPPED,
               IntPtr.Zero);

            if (pipeHandle.IsInvalid)
                return false;

            // Set only after a valid handle, so connected never reports true for a failed open.
            connected = true;
            //It is crucial to open the pipe with a FileStream object with access matching the underlying pipe open mode. 
            //For bi-directional pipes, open the pipe with a FileStream object with FileAccess.Read|FileAccess.Write access.
            stream = new FileStream(pipeHandle, FileAccess.ReadWrite, BUFFER_SIZE, true);
            return true;
        }
    }
}
