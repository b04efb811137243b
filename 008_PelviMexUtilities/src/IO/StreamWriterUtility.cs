using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace PelviMex.Utilities.IO
{
    /// <summary>
    /// Writes text files, creating their folder; failures are reported by the return value.
    /// </summary>
    public static class StreamWriterUtility
    {
        public static bool Write(string content, bool append, string path)
        {
            return Write(content, append, path, false);
        }

        public static bool Write(string content, bool append, string path, bool windowsLineEndings)
        {
            return Write(content, append, path, windowsLineEndings, Encoding.UTF8);
        }

        /// <summary>
        /// Writes content to path (appended or replacing it); windowsLineEndings turns each lone
        /// "\n" into "\r\n". False when the file cannot be written.
        /// </summary>
        public static bool Write(string content, bool append, string path, bool windowsLineEndings, Encoding encoding)
        {
            try
            {
                var directory = Path.GetDirectoryName(Path.GetFullPath(path));
                if (!string.IsNullOrEmpty(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                if (windowsLineEndings && content != null)
                {
                    content = Regex.Replace(content, "(?<!\r)\n", "\r\n");
                }
                using (var writer = new StreamWriter(path, append, encoding))
                {
                    writer.Write(content);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
