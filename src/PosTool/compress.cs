/*
 * Deflate-compresses length bytes of data, starting at offset, into a new byte array of raw
 * deflate output with no zlib or gzip header.
 */
using System.IO;
using System.IO.Compression;

namespace serial
{
    class compress
    {
        public byte[] encode(byte[] data, int offset, int length)
        {
            MemoryStream output = new MemoryStream();
            using (DeflateStream deflate = new DeflateStream(output, CompressionMode.Compress))
            {
                deflate.Write(data, offset, length);
            }
            // ToArray comes after the using block because disposing the DeflateStream writes its
            // last compressed block; MemoryStream.ToArray still works on a closed stream.
            return output.ToArray();
        }
    }
}
