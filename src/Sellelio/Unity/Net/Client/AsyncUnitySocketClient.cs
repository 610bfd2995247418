/*
 * Keeps one IPv4 TCP connection to a server, sending framed, encrypted protobuf messages and
 * turning received bytes into commands. Connect starts an asynchronous connect and blocks its
 * caller until the completion handler signals or ten seconds pass. On success that handler starts
 * a receive loop on socket I/O threads, which hands each chunk to the package handler and queues
 * the commands it returns. Queued commands reach NewMessage subscribers only when
 * CommunicationManager raises SceneUpdate. SendObject builds a 26-byte prefix carrying a fresh
 * random key and a CRC, encrypts header and payload, and posts an asynchronous send.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using ProtoBuf;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace Sellelio.Unity.Net.Client
{
    public class AsyncUnitySocketClient
    {
        public event EventHandler ConnectionStateChanged;//和服务器连接状态发生改变是触发

        public event EventHandler<NewSocketMessageEventArgs> NewMessage;//从Socket获取到新消息后触发，参数为获得的新消息

        public event EventHandler<SocketErrorEventArgs> SocketErrorOccured;//Socket发生异常是触发。

        /// <summary>
        /// 创建与客户端进行网络通信所需的 Socket 对象。
        /// </summary>
        private Socket clientSocket;

        /// <summary>
        /// 实现异步接收的对象。
        /// </summary>
        private SocketAsyncEventArgs receiveArgs = new SocketAsyncEventArgs();
        /// <summary>
        /// 实现异步连接的对象。
        /// </summary>
        private SocketAsyncEventArgs connectArgs = new SocketAsyncEventArgs();

        /// <summary>
        /// Reused for every receive; the loop calls Put on the bytes before posting the next
        /// ReceiveAsync into this buffer.
        /// </summary>
        private byte[] receiveBuffer = new byte[4096];
        private ManualResetEvent waiteForConnectionSignal = new ManualResetEvent(false);
        // filled on the socket's receive thread, emptied by CNetworkManager on the main thread
        private Queue messageQueue = Queue.Synchronized(new Queue());
        /// <summary>
        /// 发送完成。
        /// </summary>
        public Action<SocketAsyncEventArgs> OnSendCompleted;
        /// <summary>
        /// 解析数据。
        /// </summary>
        private NetPackageHandler packageManager;

        /// <summary>
        /// C2S/XXTEA密钥数组。
        /// Kept per thread, as the cipher's block is, so that a sender on another thread (the server
        /// stand-in in the tests' process) cannot change it between writing it and encrypting with it.
        /// </summary>
        [ThreadStatic]
        private static uint[] c2sXXTeaKeyArray;

        /// <summary>
        /// One cryptographic generator, shared by all instances and threads, supplies every key
        /// word.
        /// </summary>
        static RandomNumberGenerator c2sXXTeaKeyArrayRandom_ = RandomNumberGenerator.Create();

        /// <summary>
        /// False until a socket exists; afterwards it mirrors Socket.Connected, which reflects the
        /// state as of the last socket operation rather than probing the peer.
        /// </summary>
        public bool isConnected
        {
            get
            {
                if(clientSocket==null)
                {
                    return false; 
                }
                return clientSocket.Connected;
            }
            
        }

        /// <summary>
        /// Exposes the same synchronized queue that the receive loop fills and the SceneUpdate
        /// handler drains.
        /// </summary>
        public Queue Message { get { return messageQueue; } }

        public AsyncUnitySocketClient()
        {
            packageManager = GoogleProtobufNetPackageHandler.GetInstance();

            Init();
        }

        /// <summary>
        /// The given type is created through its parameterless constructor and must be a
        /// NetPackageHandler, or the cast throws before Init runs.
        /// </summary>
        public AsyncUnitySocketClient(Type packageManagerType)
        {
            packageManager = (NetPackageHandler)Activator.CreateInstance(packageManagerType);

            Init();
        }

        /// <summary>
        /// 初始化。
        /// </summary>
        private void Init()
        {
            // Connect, sends and receives all use this one socket, and it is only created here, so
            // after Close or Dispose it is not recreated.
            clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            SetClientOpt(clientSocket);

            // Every client subscribes; this handler is the only path by which queued messages are
            // dispatched.
            CommunicationManager.SceneUpdate += new EventHandler(CommunicationManager_SceneUpdate);

            // S2CFlag is static, so creating any client resets it for all clients.
            GoogleProtobufNetPackageHandler.S2CFlag =0;
            Main.Log(" GoogleProtobufNetPackageHandler.S2CFlag = " + GoogleProtobufNetPackageHandler.S2CFlag);
        }

        private void SetClientOpt(Socket socket)
        {
            // Disables Nagle's algorithm so small messages go out at once instead of waiting to be
            // coalesced.
            socket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.NoDelay, true);
            
        }

        /// <summary>
        /// Static, so it is shared by all clients; Connect resets it and the connect completion
        /// handler sets it.
        /// </summary>
        private static ManualResetEvent connectTimeOut = new ManualResetEvent(false);

        /// <summary>
        /// Blocks the calling thread until the connect completes or 10000 ms pass, then passes the
        /// result to callback; a null callback is logged and returns before any connect is
        /// attempted.
        /// </summary>
        public void Connect(IPAddress ip, int port, Action<bool> callback)
        {
            try
            {
                 // Reset first so a signal left set by an earlier connect cannot end this wait
                 // early.
                 connectTimeOut.Reset();
                if (callback == null)
                {
                    Main.LogError("connect without callback???!");
                    return;
                }

                connectArgs.Completed += new EventHandler<SocketAsyncEventArgs>(connectArgs_Completed);               
                connectArgs.RemoteEndPoint = new IPEndPoint(ip, port);
                bool flagInProgress = clientSocket.ConnectAsync(connectArgs);
                if (!flagInProgress)
                {
                    // Completed at once: no Completed event follows.
                    connectArgs_Completed(clientSocket, connectArgs);
                }

                // The completion handler sets the signal after both success and failure, so a true
                // wait means it ran and Connected holds the outcome; false means no completion
                // within 10 seconds, and the socket is closed.
                if (connectTimeOut.WaitOne(10000))
                {
                    callback(clientSocket.Connected);
                }
                else
                {
                    Main.LogWarning("time is out: current time:" + UnityEngine.Time.time);
                    callback(false);
                    clientSocket.Close();
                }
            } 
            catch (Exception ex)
            {
                // Any exception during setup, for example connecting a socket that was already
                // closed, is logged and reported to callback as false.
                UnityEngine.Debug.LogException(ex);
                callback(false);
            }
        }

        /// <summary>
        /// 和服务端断开链接
        /// </summary>
        public void Disconnect()
        {
           
            // Only closes the socket; event subscribers and queued messages stay, and this client
            // cannot reconnect afterwards.
            clientSocket.Close();
        }

        /// <summary>
        /// 连接。
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void connectArgs_Completed(object sender, SocketAsyncEventArgs e)
        {
            // Runs on an I/O thread, or on Connect's thread when the connect finished at once; on
            // success ConnectionStateChanged is raised and receiving starts before the waiting
            // Connect is released.
            if (e.SocketError == SocketError.Success)
            {
                if (ConnectionStateChanged != null)
                {
                    ConnectionStateChanged(this, new EventArgs());
                }
                StartListen();
            }
            else
            {            
                // A failed connect raises SocketErrorOccured and closes the socket, so Connect's
                // callback then reads Connected as false.
                RaiseSocketError(e.SocketError);
                Disconnect();        //断开连接
            }
            
           
            // Set last, after listening has started or the socket was closed, so Connect reads a
            // settled state.
            connectTimeOut.Set();
           
        }


        /// <summary>
        /// Dispatches in arrival order on whatever thread raises SceneUpdate; with no NewMessage
        /// subscriber, messages stay queued until one subscribes.
        /// </summary>
        private void CommunicationManager_SceneUpdate(object sender, EventArgs e)
        {
            while (messageQueue.Count != 0 && NewMessage != null)
            {
                var message = messageQueue.Dequeue();
                NewMessage(this, new NewSocketMessageEventArgs() { Message = message });
            }
        }

        /// <summary>
        /// 用于服务器执行的接收SocketAsyncEventArg完成时执行的代码
        /// </summary>
        private void StartListen()
        {
            //设置接收完成后所触发的事件
            EventHandler<SocketAsyncEventArgs> received = null;
            // Declared first as null so the lambda can call itself when a receive completes
            // synchronously.
            received = (sender, e) =>
            {
                if (e.SocketError == SocketError.Success)
                {

                    // The server closed the connection.
                    if (e.BytesTransferred <= 0)
                    {
                        // Reported as SocketError.Disconnecting because the receive operation
                        // itself succeeded.
                        RaiseSocketError(SocketError.Disconnecting);
                        Disconnect();
                        return;
                    }                    

                    // Put gets only this read's bytes, using the offset and count from the args,
                    // and every command it returns is queued in order for SceneUpdate to dispatch.
                    var commands = packageManager.Put(e.Buffer, e.Offset, e.BytesTransferred);                    
                    foreach (var command in commands)
                    {
                        messageQueue.Enqueue(command);
                    }
                    
                    //继续接收。经测试，必须要继续投递接收请求，否则接收回调就不会被再次触发。
                    // A receive that completes at once raises no Completed event.
                    if (clientSocket.Connected && !clientSocket.ReceiveAsync(receiveArgs))
                    {
                        // Handles the synchronous result on this same stack, so a run of
                        // synchronous receives nests calls.
                        received(sender, e);
                    }
                }
                else
                {
                    RaiseSocketError(e.SocketError);
                    Disconnect();
                }
            };

            // Completed is added once per StartListen call; the buffer is set before the first
            // receive and reused by every later one.
            receiveArgs.Completed += received;
            receiveArgs.SetBuffer(receiveBuffer, 0, receiveBuffer.Length);
            if (!clientSocket.ReceiveAsync(receiveArgs))
            {
                received(clientSocket, receiveArgs);
            }
        }
        private void TestSendBuffer()
        {
            ushort messageLength = 35;
            
            byte[] test = new byte[messageLength];
            ushort length = 13;
            byte index = 26;
            byte add = 0;

            while (index < messageLength)
            {
                test[index] = add;
                index++;
                add++;

            }
            int offset = 0;
            GlobalFunc.PutUShort((ushort)(messageLength - 2), ref test, ref offset);

            RandomStreamXXTeaKeyArray();
            GlobalFunc.PutXXTeaKeyArray(ref c2sXXTeaKeyArray, ref test, ref offset);

          
                ushort commandId = 123;

                int headOffset = 22;

                GlobalFunc.PutUShort(commandId, ref test, ref headOffset);
                ushort moduleId = 100;
                GlobalFunc.PutUShort(moduleId, ref test, ref headOffset);
                
                test[offset++] = GlobalFunc.CalculateCRC(ref test, 22, length);
                test[offset++] = GoogleProtobufNetPackageHandler.C2SFlag;
                GlobalFunc.PutUShort(length, ref test, ref offset);
           
            CXXTEAPacker.Encrypt(ref test, 22, length, ref c2sXXTeaKeyArray, isUseCacheObject_: true);
            SendMessage(test);

        }
        public bool SendObject<Template>(Template obj, ushort model,ushort id)
        {
            try
            {
                // The payload is serialized by protobuf-net into the buffer from byte 26, leaving
                // room for the prefix; the stream cannot grow, so a payload over 4070 bytes
                // throws, is logged and returns false.
                byte[] buffer = new byte[4096];     //申请一个缓冲区

                MessageHead head = new MessageHead(model,id);
                MemoryStream output = new MemoryStream(buffer, 26, buffer.Length - 26);
                // Position is relative to the window starting at byte 26, so after serializing it
                // equals the payload length.
                output.Position = 0;

                Template reward = obj;

                Serializer.Serialize<Template>(output, reward);
                byte[] message = TO_buffer(output, head, buffer);

                return  SendMessage(message);
            }
            catch (Exception ex)
            {
                Main.LogException(ex);
                return false;
           
            }
            
        }
		/// <summary>
		/// Same framing with an empty body: Position stays 0, so only the 26-byte prefix is sent,
		/// with 24 in its size field and 4 as length.
		/// </summary>
		public bool SendObject(ushort model,ushort id)
		{
			try
			{
				byte[] buffer = new byte[4096];     //申请一个缓冲区
				
				MessageHead head = new MessageHead(model,id);
				MemoryStream output = new MemoryStream(buffer, 26, buffer.Length - 26);
				output.Position = 0;
				
				byte[] message = TO_buffer(output, head, buffer);
				
				return  SendMessage(message);
			}
			catch (Exception ex)
			{
                Main.LogException(ex);
				return false;
			}		
		}
        /// <summary>
        /// 通用数据转成缓冲数组。
        /// </summary>
        /// <returns>The to buffer.</returns>
        /// <param name="output">Output.</param>
        /// <param name="buffer">Buffer.</param>
        public byte[] TO_buffer(MemoryStream output, MessageHead head, byte[] buffer)
        {
            // The total size is the payload plus the 26-byte prefix; for example, a 10-byte
            // payload gives 36, and the first ushort records 34, the size after that field.
            ushort messageLength = (ushort)(output.Position + 26);


            int offset = 0;
            GlobalFunc.PutUShort((ushort)(messageLength - 2), ref buffer, ref offset);

            // A new key is drawn for every message and written into the frame right after the size
            // field, before anything is encrypted.
            RandomStreamXXTeaKeyArray();
            GlobalFunc.PutXXTeaKeyArray(ref c2sXXTeaKeyArray, ref buffer, ref offset);

            /// 写文件头。
            int temp = 22;
            // ModuleID then CommandId fill bytes 22 to 25, just ahead of the payload at 26.
            GlobalFunc.PutUShort(head.ModuleID, ref buffer, ref temp);
            GlobalFunc.PutUShort(head.CommandId, ref buffer, ref temp);

            // This length covers those four header bytes plus the payload; in the 10-byte example
            // it is 14, so the CRC and encryption span bytes 22 to 35.
            ushort length = (ushort)(output.Position + 4);
            // The CRC is taken over the plaintext header and payload, before Encrypt changes them.
            buffer[offset++] = GlobalFunc.CalculateCRC(ref buffer, 22, length);

            buffer[offset++] = GoogleProtobufNetPackageHandler.C2SFlag;
            GlobalFunc.PutUShort(length, ref buffer, ref offset);
            // Encrypt is given offset 22 and length, the same span the CRC covered, and this
            // thread's fresh key.
            CXXTEAPacker.Encrypt(ref buffer, 22, length, ref c2sXXTeaKeyArray, isUseCacheObject_: true);

            // Copies out just the used bytes so the send carries no tail of the 4096-byte buffer.
            byte[] message = new byte[messageLength];
            System.Array.Copy(buffer, message, message.Length);

            return message;
        }

        /// <summary>
        /// 随机生成XXTeaKey数组。
        /// </summary>
        private static void RandomStreamXXTeaKeyArray()
        {
            // The array is allocated once per thread, then each of its four words is refilled from
            // four random bytes, overwriting the previous message's key.
            byte[] randomBytes = new byte[4];
            c2sXXTeaKeyArray = c2sXXTeaKeyArray ?? new uint[4];
            for (int i = 0; i < c2sXXTeaKeyArray.Length; ++i)
            {
                c2sXXTeaKeyArrayRandom_.GetBytes(randomBytes);
                c2sXXTeaKeyArray[i] = BitConverter.ToUInt32(randomBytes, 0);
            }
        }

        private bool SendMessage(ICommand message)
        {
            return SendMessage(message.ToArray());
        }
       
        /// <summary>
        /// Each send has args of its own, so a second send started before the first one completes
        /// does not reuse args that are still in use.
        /// </summary>
        public bool SendMessage(byte[] buffer)
        {
            SocketAsyncEventArgs sendArgs = new SocketAsyncEventArgs();
            sendArgs.Completed += new EventHandler<SocketAsyncEventArgs>(sendArg_Completed);
            sendArgs.SetBuffer(buffer, 0, buffer.Length);
            // When not connected, nothing is sent and false is returned without raising an error
            // event.
            if (clientSocket.Connected)
            {
                if (!clientSocket.SendAsync(sendArgs))
                {
                    // Completed at once: no Completed event follows.
                    sendArg_Completed(clientSocket, sendArgs);
                }
                // For a pending send, SocketError still holds its default, Success, so true means
                // the send was posted or finished without error, not that it completed.
                return sendArgs.SocketError == SocketError.Success;
            }
            else
            {
                return false;
            }
        }

          /// <summary>
        /// 发送完成。
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void sendArg_Completed(object sender, SocketAsyncEventArgs e)
        {
            // Runs on an I/O thread for pending sends; a failed send raises SocketErrorOccured and
            // closes the socket.
            if (e.SocketError != SocketError.Success)
            {
            	RaiseSocketError(e.SocketError);
            	Disconnect();
            	return;          
            }
            else{
                // OnSendCompleted is called without a null check, so it must be set before any
                // send succeeds.
                OnSendCompleted((SocketAsyncEventArgs)e);
            }

        }

        private void RaiseSocketError(SocketError error)
        {
            // With no subscriber the error goes unreported; handlers may run on socket I/O
            // threads.
            if (SocketErrorOccured != null)
            {
                SocketErrorOccured(this, new SocketErrorEventArgs() { SocketError = error });
            }
        }

        public void Dispose()
        {
            // After this the client cannot be used again: the socket is closed, the args are
            // disposed and the receive buffer is dropped.
            Disconnect();

            connectArgs.Dispose();
            receiveArgs.Dispose();

            receiveBuffer = null;
            messageQueue.Clear();

            GC.Collect();
        }
    }
}
