// Stand-in for Unity.IO.Compression's OutputBuffer and DeflateInput (the deflate encoder's helpers):
// the members CopyEncoder calls. OutputBuffer writes bytes and LSB-first bit fields into a byte[];
// DeflateInput is a window on the bytes still to encode.
using System;

namespace Unity.IO.Compression
{
    public class OutputBuffer
    {
        byte[] buffer;
        int pos;
        uint bitBuf;
        int bitCount;

        public int FreeBytes => buffer.Length - pos;
        // Bytes the pending bits will take once flushed.
        public int BitsInBuffer => (bitCount + 7) / 8;

        public void WriteBits(int n, uint bits)
        {
            bitBuf |= (bits & ((1u << n) - 1)) << bitCount;
            bitCount += n;
            while (bitCount >= 8)
            {
                buffer[pos++] = (byte)bitBuf;
                bitBuf >>= 8;
                bitCount -= 8;
            }
        }

        public void FlushBits()
        {
            if (bitCount > 0) buffer[pos++] = (byte)bitBuf;
            bitBuf = 0;
            bitCount = 0;
        }

        public void WriteUInt16(ushort value)
        {
            buffer[pos++] = (byte)value;
            buffer[pos++] = (byte)(value >> 8);
        }

        public void WriteBytes(byte[] bytes, int offset, int count)
        {
            Array.Copy(bytes, offset, buffer, pos, count);
            pos += count;
        }
    }

    public class DeflateInput
    {
        public byte[] Buffer { get; set; }
        public int Count { get; set; }
        public int StartIndex { get; set; }

        public void ConsumeBytes(int n)
        {
            StartIndex += n;
            Count -= n;
        }
    }
}
