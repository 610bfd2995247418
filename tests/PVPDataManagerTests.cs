using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using HeroEraProto;
using Sellelio.Unity.Net.Client;
using UnityEngine;
using Xunit;

/// <summary>
/// The arena list of module 28 through CNetworkManager on a loopback socket: PVPDataManager sends
/// the request, the test plays the server with the client's own packet classes, and the reply
/// comes back through the PVP decoder to the manager's handler.
/// </summary>
[Collection("Engine")]
public class PVPDataManagerTests : IDisposable
{
    private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

    /// <summary>
    /// The server's side of the framing: decodes the arena list request.
    /// </summary>
    private class Requests : GoogleProtobufNetPackageHandler, ProtobufTransform
    {
        public Requests()
        {
            Add(28, this);
        }

        public ICommand Transform(MessageHead head, Stream stream)
        {
            return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<ArenaChallengeListRequest>(stream));
        }
    }

    public PVPDataManagerTests()
    {
        EngineLoop.Reset();
        new GameObject("Main");
        listener.Start();
    }

    public void Dispose()
    {
        MonoSingleton<CNetworkManager>.instance.Disconnect();
        listener.Stop();
        EngineLoop.Reset();
    }

    private static void StepUntil(Func<bool> done)
    {
        for (int i = 0; i < 200 && !done(); i++)
        {
            EngineLoop.Step();
            Thread.Sleep(10);
        }
        Assert.True(done());
    }

    [Fact]
    public void ArenaListReplyIsKeptAndTheWindowIsCalledBack()
    {
        bool connected = false;
        MonoSingleton<CNetworkManager>.instance.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, ok => connected = ok);
        using (TcpClient server = listener.AcceptTcpClient())
        {
            StepUntil(() => connected);
            NetworkStream stream = server.GetStream();

            bool calledBack = false;
            MonoSingleton<PVPDataManager>.instance.SendArenaChallengeListRequest(1700000000, () => calledBack = true);

            byte[] received = new byte[4096];
            int n = stream.Read(received, 0, received.Length);
            ProtobufCommand request = (ProtobufCommand)Assert.Single(new Requests().Put(received, 0, n));
            Assert.Equal(28, request.MessageHead.ModuleID);
            Assert.Equal(2, request.MessageHead.CommandId);
            Assert.Equal(1700000000, ((ArenaChallengeListRequest)request.Object).time_point);

            byte[] buffer = new byte[4096];
            MemoryStream output = new MemoryStream(buffer, 26, buffer.Length - 26);
            ProtoBuf.Serializer.Serialize(output, new ArenaChallengeListReturn { win_num = 4, remain_count = 3 });
            byte[] frame = new AsyncUnitySocketClient().TO_buffer(output, new MessageHead(28, 2), buffer);
            stream.Write(frame, 0, frame.Length);

            StepUntil(() => calledBack);
            ArenaChallengeListReturn kept = MonoSingleton<PVPDataManager>.instance.arenaReturn;
            Assert.Equal(4, kept.win_num);
            Assert.Equal(3, kept.remain_count);
        }
    }
}
