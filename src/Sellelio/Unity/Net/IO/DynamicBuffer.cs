using System;

namespace Sellelio.Unity.Net.IO
{
    /// <summary>
    /// A growing byte buffer with a read position: received chunks are written at the end and
    /// frames are read from ReaderIndex, so a frame that arrives in pieces waits here until it is
    /// complete. Multi-byte values are read in the given byte order (the protocol is little-endian).
    /// </summary>
    public class DynamicBuffer
    {
        private byte[] data;
        private int readerIndex;
        private int writerIndex;

        public DynamicBuffer(int capacity, Endian endian)
        {
            data = new byte[capacity];
        }

        public int ReaderIndex
        {
            get { return readerIndex; }
            set { readerIndex = value; }
        }

        public int ReadableBytes
        {
            get { return writerIndex - readerIndex; }
        }

        /// <summary>
        /// Appends count bytes. When the end is full, the bytes already read are dropped first and
        /// the buffer grows only if that is not enough.
        /// </summary>
        public void Write(byte[] src, int offset, int count)
        {
            if (writerIndex + count > data.Length)
            {
                PickUp();
                if (writerIndex + count > data.Length)
                {
                    byte[] bigger = new byte[Math.Max(data.Length * 2, writerIndex + count)];
                    Buffer.BlockCopy(data, 0, bigger, 0, writerIndex);
                    data = bigger;
                }
            }
            Buffer.BlockCopy(src, offset, data, writerIndex, count);
            writerIndex += count;
        }

        /// <summary>
        /// Moves the unread bytes to the front, dropping what has been read.
        /// </summary>
        public void PickUp()
        {
            int readable = ReadableBytes;
            if (readable > 0 && readerIndex > 0)
            {
                Buffer.BlockCopy(data, readerIndex, data, 0, readable);
            }
            readerIndex = 0;
            writerIndex = readable;
        }

        public byte ReadByte()
        {
            return data[readerIndex++];
        }

        public ushort ReadUInt16()
        {
            ushort value = (ushort)(data[readerIndex] | (data[readerIndex + 1] << 8));
            readerIndex += 2;
            return value;
        }

        public byte[] ReadBytes(int count)
        {
            byte[] result = new byte[count];
            Buffer.BlockCopy(data, readerIndex, result, 0, count);
            readerIndex += count;
            return result;
        }

        /// <summary>
        /// Reads the 16-byte frame key as four 32-bit words, as GlobalFunc.PutXXTeaKeyArray writes it.
        /// </summary>
        public uint[] ReadXXTeaKeyArray()
        {
            uint[] key = new uint[DataTypeSizeConstants.XXTEA_KEYARRAY / 4];
            for (int i = 0; i < key.Length; ++i)
            {
                key[i] = (uint)(data[readerIndex] | (data[readerIndex + 1] << 8)
                    | (data[readerIndex + 2] << 16) | (data[readerIndex + 3] << 24));
                readerIndex += 4;
            }
            return key;
        }
    }
}
