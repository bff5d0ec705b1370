/*
 * Round-trips a string, an int, a short and a length-limited byte array through SmartIO over
 * memory, checking the big-endian bytes written.
 */
using System.IO;
using System.Linq;
using BelmeDex.SmartIO;
using Xunit;

namespace SmartSafe.Tests
{
    public class SmartIOTests
    {
        [Fact]
        public void WritesBigEndianAndReadsBack()
        {
            MemoryStream stream = new MemoryStream();
            SmartIO io = new SmartIO(stream);
            io.Write("Grüße");
            io.Write(0x12345678);
            io.Write((short)-2);
            io.Write(new byte[] { 1, 2, 3 }, (short)2);

            byte[] written = stream.ToArray();
            Assert.Equal(new byte[] { 0, 7 }, written.Take(2));
            // "Grüße" is 7 UTF-8 bytes behind the length 0,7, so the int starts at offset 9; -2
            // becomes FF FE, and the array keeps only its first 2 bytes behind the length 0,2.
            Assert.Equal(new byte[] { 0x12, 0x34, 0x56, 0x78, 0xFF, 0xFE, 0, 2, 1, 2 }, written.Skip(9));

            stream.Position = 0;
            Assert.Equal("Grüße", io.ReadString());
            Assert.Equal(0x12345678, io.ReadInt());
            Assert.Equal(-2, io.ReadShort());
            Assert.Equal(new byte[] { 1, 2 }, io.ReadByteArray());
        }
    }
}
