/*
 * Writes a string as BinaryWriter does, a 7-bit length prefix then UTF-8 bytes, readable by
 * BinaryReader.ReadString, and leaves the stream open.
 */
using System.IO;
using System.Text;

namespace Welletec.Pilot.Core
{
    public static class StreamExtensions
    {
        public static void WriteString(this Stream stream, string value)
        {
            using (var writer = new BinaryWriter(stream, Encoding.UTF8, true))
            {
                writer.Write(value);
            }
        }
    }
}
