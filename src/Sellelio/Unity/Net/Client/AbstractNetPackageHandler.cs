/*
 * Splits a byte stream into length-prefixed packets and turns each into an ICommand. Put appends
 * incoming bytes to a little-endian DynamicBuffer and runs Decode, which reads complete frames
 * until the data runs out. Each frame's content goes to DoDecode, which
 * GoogleProtobufNetPackageHandler implements by decrypting the body, checking a CRC and handing
 * the payload to the ProtobufTransform registered for its packet id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sellelio.Unity.Net.IO;


namespace Sellelio.Unity.Net.Client
{
    /// <summary>
    /// 抽象的net协议包处理
    /// </summary>
    public abstract class AbstractNetPackageHandler : NetPackageHandler,IDisposable
    {
       


        private const int BufferSize = 32768;
        protected DynamicBuffer buffer = new DynamicBuffer(BufferSize,Sellelio.Unity.Net.IO.Endian.Little);
        public DynamicBuffer Buffer { get { return buffer; } }

        /// <summary>
        /// Bytes left over from earlier calls stay in the buffer, so a packet split across reads is
        /// finished once the rest arrives.
        /// </summary>
        public List<ICommand> Put(byte[] data, int offset, int count)
        {
            buffer.Write(data, offset, count);
            return Decode();
        }

        public List<ICommand> Decode()
        {
            List<ICommand> result = new List<ICommand>();
            Decode(result);
            // PickUp runs only when at least one command was produced, so frames whose DoDecode
            // returned null do not trigger it on their own.
            if (result.Count > 0)
            { 
                buffer.PickUp();
            }
            return result;
        }

        /// <summary>
        /// Decodes one frame and recurses, so several whole frames in the buffer all go into result
        /// in arrival order.
        /// </summary>
        private void Decode(List<ICommand> result)
        {
            if (buffer.ReadableBytes < 2)
            {
                if (buffer.ReadableBytes > 0)
                {
                    Main.LogError("not enough content length bit [2]" + buffer.ReadableBytes);
                }
                return;
            }

            int entryIndex = buffer.ReaderIndex;
            int contentLength = buffer.ReadUInt16();

            // The prefix does not count itself: a value of 30 needs 30 more bytes, and the frame
            // spans 32.
            if (contentLength > buffer.ReadableBytes)
            {
                Main.Log("not enough data for content length [" + contentLength + "," + buffer.ReadableBytes + "]");
                // Rewinds over the length prefix so the next call reads this frame again from its
                // start.
                buffer.ReaderIndex = entryIndex;
                return;
            }
            else
            {
                ICommand cmd = DoDecode(contentLength);
                if (cmd != null)
                {
                    result.Add(cmd);
                }
                // The reader is placed past the whole frame whatever DoDecode consumed or
                // returned, so a bad packet is skipped rather than stalling the stream.
                buffer.ReaderIndex = entryIndex + contentLength + 2;

                Decode(result);
            }
        }

        /// <summary>
        /// 开始解码
        /// </summary>
        /// <returns name="contentLength">包内容长度</returns>
        protected abstract ICommand DoDecode(int contentLength);

        public void Dispose()
        {
            
        }
    }

    public class GoogleProtobufNetPackageHandler : AbstractNetPackageHandler
    {
        private static int _byS2CFlag = 0;
        /// <summary>
        /// 当整形0时候，一直刷新包的数量，服务器流水号
        /// </summary>
        public static byte S2CFlag
        {
            get { return (byte)_byS2CFlag; }
            set { _byS2CFlag = value; }
        }

        /// <summary>
        /// 客户端流水号
        /// </summary>
        public static byte C2SFlag
        {
            // Shares the counter with S2CFlag and bumps it before use: after S2CFlag = 255 this
            // returns 0, and the int becomes 256, which S2CFlag also reads as 0.
            get { return (byte)((_byS2CFlag = _byS2CFlag + 1) % 256);}
        }

        Hashtable _transformTable = new Hashtable(16);
        /// <summary>
        /// Every construction resets the shared sequence counter to 0.
        /// </summary>
        protected GoogleProtobufNetPackageHandler() {
            _byS2CFlag = 0;
        }

        private static GoogleProtobufNetPackageHandler _defaultInstance = null;
        /// <summary>
        /// The instance is created on first call and reused after that.
        /// </summary>
        public static GoogleProtobufNetPackageHandler GetInstance()
        {
            if (_defaultInstance == null)
            {
                _defaultInstance = new GoogleProtobufNetPackageHandler();
            }

            return _defaultInstance;
        }

        protected override ICommand DoDecode(int contentLength)
        {
            // The first 20 content bytes are treated as header, and the 4 extra bytes make sure
            // the body can hold the packet id and sequence number.
            if (contentLength < 20 + sizeof(ushort) * 2)
            {
                Main.LogError("invalid content length [" + contentLength + "]");
                return null;
            }
            uint[] keyArray = buffer.ReadXXTeaKeyArray();
            byte crc = buffer.ReadByte();
            byte id = buffer.ReadByte();            
            ushort usDataLen = buffer.ReadUInt16();
            // With contentLength 30, the body is the 10 bytes after the header.
            int encryptLen = contentLength - 20;
            byte[] encryptBuffer = buffer.ReadBytes (encryptLen);
            CXXTEAPacker.Encrypt(ref encryptBuffer, 0, encryptLen, ref keyArray, false);
            // The CRC is computed over the body after the XXTEA call and compared to the byte read
            // from the header.
            byte ComputeCRC = GlobalFunc.CalculateCRC(ref encryptBuffer, 0, encryptBuffer.Length);
            if (ComputeCRC != crc)
            {
                Main.LogError("循环校验码错误！");
                return null;
            }
            
            // The declared data length must equal the body length, or the packet is dropped.
            if (usDataLen == encryptBuffer.Length)
            {

                ushort pid = BitConverter.ToUInt16(encryptBuffer, 0);
                ushort seqno = BitConverter.ToUInt16(encryptBuffer, sizeof(ushort));
                object obj = _transformTable[pid];
                if (obj == null) 
                {
                    Main.Log("找不到对应的，protobuf解码器！");
                    return null;
                } 
                ProtobufTransform trans=(ProtobufTransform)obj;
                int dataLen = encryptBuffer.Length - sizeof(ushort) * 2;
                ICommand ret = null;
                // The stream covers the body after the two ushorts, so the transform sees only the
                // protobuf payload.
                System.IO.MemoryStream ms = new System.IO.MemoryStream(encryptBuffer, sizeof(ushort) * 2, dataLen);
                try
                {
                    ret = trans.Transform(new MessageHead(pid,seqno), ms);
                }
                catch (System.Exception ex)
                {
                    // Parse errors are logged and turned into null, so one bad packet does not
                    // stop the frames after it.
                    UnityEngine.Debug.LogException(ex);
                    ret = null;
                }
                return ret;
            }
            else 
            {
                Main.Log("usDataLen != encryptBuffer.Length");
                return null;
            }                
        }

        public void Add(ushort key, ProtobufTransform value) {
            // A key registered again replaces the earlier transform.
            _transformTable[key] = value;
        }
        public void Remove(ushort key) {
            _transformTable.Remove(key);
        }
        public ProtobufTransform Get(ushort key) {
            object obj = _transformTable[key];
            if (obj == null)
            { 
                return null;
            }
            return (ProtobufTransform)obj;
        }
    }
}
