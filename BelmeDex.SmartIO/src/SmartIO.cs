/*
 * Reads and writes big-endian integers and length-prefixed UTF-8 strings and byte arrays over a
 * wrapped stream. Strings and prefixed arrays carry a two-byte length written by Write(short) and
 * read by ReadShort. Each Read method mirrors one Write overload, so values must be read back in
 * the order they were written.
 */
using System;
using System.IO;
using System.Text;

namespace BelmeDex.SmartIO {
  public class SmartIO {
    protected Stream stream;

    public SmartIO (Stream s) {
      this.stream = s;
    }

    public void Write (string str) {
      UTF8Encoding Encoding = new UTF8Encoding();
      byte[] buffer = Encoding.GetBytes (str);
      int length = buffer.Length;
      // The prefix is a signed 16-bit value, so the UTF-8 byte count, not the character count, may
      // not exceed 32767.
      if (length > Int16.MaxValue) {
        throw new Exception ("Writestring too long");
      }

      Write ((short)length);
      stream.Write (buffer, 0, buffer.Length);
    }

    public void Write (int i) {
      // The most significant byte goes first, so 0x0000012C is written as 00 00 01 2C.
      byte byte1 = (byte)((i & 0xFF000000) >> 24);
      byte byte2 = (byte)((i & 0x00FF0000) >> 16);
      byte byte3 = (byte)((i & 0x0000FF00) >> 8);
      byte byte4 = (byte)((i & 0x000000FF));

      stream.Write (new byte[] {byte1, byte2, byte3, byte4}, 0, 4);
    }

    public void Write (short s) {
      byte byte1 = (byte)((s & 0x0000FF00) >> 8);
      byte byte2 = (byte)((s & 0x000000FF));

      stream.Write (new byte[] {byte1, byte2}, 0, 2);
    }

    public void Write (byte b) {
      stream.WriteByte (b);
    }

    public void Write (byte[] b) {
      // No length prefix is written, so the reader must know the size and use ReadByteArray(int).
      stream.Write (b, 0, b.Length);
    }

    public void Write (byte[] b, short length) {
      // This uses the same prefix as strings, so ReadByteArray() with no argument reads it back.
      Write (length);
      stream.Write (b, 0, length);
    }
    
    public string ReadString () {
      UTF8Encoding    Encoding = new UTF8Encoding();
      int     iLen = ReadShort ();
      byte[]  bstr = new byte[iLen];
      stream.Read (bstr, 0, bstr.Length);

      return Encoding.GetString (bstr);
    }

    public int ReadInt () {
      byte[] buffer = new byte[4];
      stream.Read (buffer, 0, buffer.Length);
      // Reverses Write(int), so the bytes 00 00 01 2C give 256 + 44 = 300.
      return (buffer[0] << 24) + (buffer[1] << 16) + (buffer[2] << 8) + (buffer[3]);
    }

    public short ReadShort () {
      byte[] buffer = new byte[2];
      stream.Read (buffer, 0, buffer.Length);
      return (short)((buffer[0] << 8) + buffer[1]);
    }

    public byte ReadByte () {
      return (byte)stream.ReadByte ();
    }

    public byte[] ReadByteArray (int length) {
      byte[] buffer = new byte[length];
      stream.Read (buffer, 0, buffer.Length);
      return buffer;
    }
    
    public byte[] ReadByteArray () {
      short length = ReadShort ();
      byte[] buffer = new byte[length];
      stream.Read (buffer, 0, length);
      return buffer;
    }
  }
}
