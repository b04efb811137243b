using System.IO;
using System.IO.Compression;
using System.Text;
using meldanix.controllers.tonopah;
using Xunit;

namespace meldanix.Tests
{
    // The tracking upload compresses its packet with CompressionHelper before posting it.
    public class CompressionTests
    {
        [Fact]
        public void UploadPacketIsGzipOfItsAsciiText()
        {
            byte[] packed = CompressionHelper.CompressStream("<tracking id=\"7\"/>", true);
            using (var gz = new GZipStream(new MemoryStream(packed), CompressionMode.Decompress))
            using (var r = new StreamReader(gz, Encoding.ASCII))
                Assert.Equal("<tracking id=\"7\"/>", r.ReadToEnd());
            Assert.Equal(Encoding.ASCII.GetBytes("plain"), CompressionHelper.CompressStream("plain", false));
        }
    }
}
