using System;

namespace Sellelio.Unity.Net.Client
{
    /// <summary>
    /// Carries one queued message to AsyncUnitySocketClient.NewMessage.
    /// </summary>
    public class NewSocketMessageEventArgs : EventArgs
    {
        public object Message { get; set; }
    }
}
