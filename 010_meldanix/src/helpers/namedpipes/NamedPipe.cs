using System;
using System.IO;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace meldanix.helpers.namedpipes
{
    /// <summary>
    /// One end of a named pipe: its name, handle and stream, and the text written through it.
    /// </summary>
    public abstract class NamedPipe
    {
        protected const int BUFFER_SIZE = 1024;

        protected string pipeName;
        protected SafeFileHandle pipeHandle;
        protected FileStream stream;
        protected bool connected;

        protected NamedPipe(string pipeName)
        {
            this.pipeName = pipeName;
        }

        /// <summary>
        /// Writes the message (UTF-8) to the connected pipe; false when not connected or it fails.
        /// </summary>
        public bool WritePipe(string message)
        {
            if (!connected)
            {
                return false;
            }
            try
            {
                var bytes = Encoding.UTF8.GetBytes(message);
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        public void DisconnectPipe()
        {
            if (stream != null)
            {
                stream.Close();
                stream = null;
            }
            connected = false;
        }
    }
}
