/*
 * Packs message bodies into a growable byte array and parses them back, sharing one cursor for
 * both directions. Reads pass through Take, which checks the cursor against the content length and
 * advances it. Writes pass through Put, which grows the array and extends the length. Numbers are
 * split and rebuilt byte by byte, lowest first. Call Reset before reading back what was just
 * written.
 */
using System;
using System.IO;
using System.Text;

namespace Util
{
    /// <summary>
    /// Message body reader/writer: little-endian, strings UTF-8 after a length of the width the
    /// method names. One position serves reads and writes; Reset moves it back to the start.
    /// </summary>
    public class ByteBuffer
    {
        private byte[] data;
        private int length;
        private int position;

        public ByteBuffer()
        {
            data = new byte[64];
        }

        public ByteBuffer(byte[] bytes)
        {
            // The array is held, not copied; null gives an empty buffer.
            data = bytes ?? new byte[0];
            length = data.Length;
        }

        public void Reset()
        {
            position = 0;
        }

        public byte[] ToBytes()
        {
            byte[] bytes = new byte[length];
            Array.Copy(data, bytes, length);
            return bytes;
        }

        private int Take(int count)
        {
            // Throws before moving the cursor, so a failed read leaves position unchanged.
            if (position + count > length)
            {
                throw new EndOfStreamException("ByteBuffer: " + count + " bytes wanted at " + position + " of " + length);
            }
            int at = position;
            position += count;
            return at;
        }

        private ulong ReadLittle(int count)
        {
            int at = Take(count);
            ulong v = 0;
            // Goes from the highest byte down so the first byte ends lowest: bytes 34 12 give
            // 0x1234.
            for (int i = count - 1; i >= 0; i--)
            {
                v = (v << 8) | data[at + i];
            }
            return v;
        }

        public void ReadByte(out byte value)
        {
            value = data[Take(1)];
        }

        public void ReadInt16(out short value)
        {
            // The cast keeps the low 16 bits, so FF FF reads as -1 here and as 65535 in the
            // unsigned reads.
            value = (short)ReadLittle(2);
        }

        public void ReadUInt16(out ushort value)
        {
            value = (ushort)ReadLittle(2);
        }

        public void ReadUInt16(out int value)
        {
            value = (ushort)ReadLittle(2);
        }

        public void ReadInt32(out int value)
        {
            value = (int)ReadLittle(4);
        }

        public void ReadInt64(out long value)
        {
            value = (long)ReadLittle(8);
        }

        public void ReadFloat(out float value)
        {
            value = BitConverter.Int32BitsToSingle((int)ReadLittle(4));
        }

        public void ReadStringByInt16(out string value)
        {
            int count = (int)ReadLittle(2);
            // The prefix counts UTF-8 bytes, not characters; Take throws on a length past the end
            // before any decoding happens.
            value = Encoding.UTF8.GetString(data, Take(count), count);
        }

        private void Put(byte[] bytes, int count)
        {
            if (position + count > data.Length)
            {
                // Grows to double or to what is needed, whichever is larger: 64 bytes with 100
                // wanted at position 0 becomes 128.
                Array.Resize(ref data, Math.Max(data.Length * 2, position + count));
            }
            Array.Copy(bytes, 0, data, position, count);
            position += count;
            // Writing after Reset overwrites in place and keeps the longer earlier length.
            length = Math.Max(length, position);
        }

        private void WriteLittle(ulong v, int count)
        {
            byte[] bytes = new byte[count];
            for (int i = 0; i < count; i++)
            {
                // Negative values sign-extend through the ulong cast, but only count bytes are
                // kept, so Int16 -1 writes FF FF.
                bytes[i] = (byte)(v >> (8 * i));
            }
            Put(bytes, count);
        }

        public void WriteByte(byte value)
        {
            WriteLittle(value, 1);
        }

        public void WriteInt16(short value)
        {
            WriteLittle((ulong)value, 2);
        }

        public void WriteUInt16(ushort value)
        {
            WriteLittle(value, 2);
        }

        public void WriteInt32(int value)
        {
            WriteLittle((ulong)value, 4);
        }

        public void WriteByteArray(byte[] bytes)
        {
            Put(bytes, bytes.Length);
        }

        public void WriteStringByInt16(string value)
        {
            // Null writes a zero length and no bytes; "é" writes 02 00 C3 A9.
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            WriteUInt16((ushort)bytes.Length);
            Put(bytes, bytes.Length);
        }
    }
}
