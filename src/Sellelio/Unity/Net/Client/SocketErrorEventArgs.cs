using System;
using System.Net.Sockets;

namespace Sellelio.Unity.Net.Client
{
    /// <summary>
    /// Carries the socket error to AsyncUnitySocketClient.SocketErrorOccured.
    /// </summary>
    public class SocketErrorEventArgs : EventArgs
    {
        public SocketError SocketError { get; set; }
    }
}
