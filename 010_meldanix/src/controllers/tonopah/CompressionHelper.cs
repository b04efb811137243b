using System.IO;
using System.IO.Compression;
using System.Text;

namespace meldanix.controllers.tonopah
{
    class CompressionHelper
    {

        /// <summary>
        /// Returns the input array itself when compression is off, not a copy.
        /// </summary>
        public static byte[] CompressStream(byte[] xml, bool useCompression)
        {

            byte[] compressedStream = xml;

            if (useCompression)
            {
                using (MemoryStream memStream = new MemoryStream())
                {
                    using (GZipStream gzipStream = new GZipStream(memStream, CompressionMode.Compress))
                    {
                        gzipStream.Write(xml, 0, xml.Length);
                        // The gzip stream must be closed before reading the buffer so its final
                        // block and footer are written.
                        gzipStream.Close();
                        // MemoryStream.ToArray still works after the stream is closed.
                        compressedStream = memStream.ToArray();
                    }
                }

            }
            return compressedStream;
        }

        public static byte[] CompressStream(string xml, bool useCompression)
        {
            // ASCII encoding turns every non-ASCII character into '?' before compression.
            byte[] tonopahData = Encoding.ASCII.GetBytes(xml);
            byte[] compressedStream = tonopahData;

            if (useCompression)
            {
                using (MemoryStream memStream = new MemoryStream())
                {
                    using (GZipStream gzipStream = new GZipStream(memStream, CompressionMode.Compress))
                    {
                        gzipStream.Write(tonopahData, 0, tonopahData.Length);
                        gzipStream.Close();
                        compressedStream = memStream.ToArray();
                    }
                }

            }
            return compressedStream;
        }
    }
}
