/*
 * Prepares request bodies and reads response text. Both CompressStream overloads return the input
 * bytes unchanged when compression is off; otherwise they return the gzip-compressed bytes. The
 * string overload UTF-8 encodes its input first. DecompressWebResponse picks a gzip or deflate
 * decoder from the response's Content-Encoding header and reads the whole body as UTF-8 text.
 */
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;

namespace meldanix.controllers.tonopah
{
    class CompressionHelper
    {

        public static byte[] CompressStream(byte[] xml, bool useCompression)
        {

            // When useCompression is false, the caller's own array is returned, not a copy.
            byte[] compressedStream = xml;

            if (useCompression)
            {
                using (MemoryStream memStream = new MemoryStream())
                {
                    using (GZipStream gzipStream = new GZipStream(memStream, CompressionMode.Compress))
                    {
                        gzipStream.Write(xml, 0, xml.Length);
                        // Closing the gzip stream writes its final block and footer; reading the
                        // memory stream before this would give truncated data. ToArray still works
                        // after the memory stream has been closed along with it.
                        gzipStream.Close();
                        compressedStream = memStream.ToArray();
                    }
                }

            }
            return compressedStream;
        }

        /// <summary>
        /// The text of a response, unpacked when the server sent it gzip or deflate encoded.
        /// </summary>
        public static string DecompressWebResponse(HttpWebResponse response)
        {
            Stream stream = response.GetResponseStream();
            // A missing header is treated as empty, which means no decoding. Contains also matches
            // values such as "x-gzip".
            string encoding = (response.ContentEncoding ?? "").ToLowerInvariant();
            if (encoding.Contains("gzip"))
            {
                stream = new GZipStream(stream, CompressionMode.Decompress);
            }
            else if (encoding.Contains("deflate"))
            {
                stream = new DeflateStream(stream, CompressionMode.Decompress);
            }
            // Disposing the reader also disposes the wrapped decoder and the response stream.
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        public static byte[] CompressStream(string xml, bool useCompression)
        {
            // UTF-8 encoding keeps non-ASCII characters intact before compression.
            byte[] tonopahData = Encoding.UTF8.GetBytes(xml);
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
