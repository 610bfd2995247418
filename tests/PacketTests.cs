using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HeroEraProto;
using Sellelio.Unity.Net.Client;
using Xunit;

/// <summary>
/// The packet layer end to end in memory: frames built by AsyncUnitySocketClient.TO_buffer are fed
/// to GoogleProtobufNetPackageHandler.Put with the main system decoder registered (module 23), as
/// CNetworkManager.InitDispatchData registers it. The handler is a singleton with one receive
/// buffer, so these tests stay in one class (run one after another).
/// </summary>
public class PacketTests : IDisposable
{
    private readonly AsyncUnitySocketClient client = new AsyncUnitySocketClient();
    private readonly GoogleProtobufNetPackageHandler handler = GoogleProtobufNetPackageHandler.GetInstance();

    public PacketTests()
    {
        handler.Add(23, new CProtoBufferDecode_MainSystem());
    }

    public void Dispose()
    {
        client.Dispose();
    }

    // 23/5 is the server time reply.
    private byte[] Frame(int servTime, int openTime)
    {
        byte[] buffer = new byte[4096];
        MemoryStream output = new MemoryStream(buffer, 26, buffer.Length - 26);
        ProtoBuf.Serializer.Serialize(output, new ServerTimeReturn { serv_time = servTime, open_time = openTime });
        return client.TO_buffer(output, new MessageHead(23, 5), buffer);
    }

    private static void AssertServerTime(ICommand command, int servTime, int openTime)
    {
        ProtobufCommand comm = Assert.IsType<ProtobufCommand>(command);
        Assert.Equal(23, comm.MessageHead.ModuleID);
        Assert.Equal(5, comm.MessageHead.CommandId);
        ServerTimeReturn msg = Assert.IsType<ServerTimeReturn>(comm.Object);
        Assert.Equal(servTime, msg.serv_time);
        Assert.Equal(openTime, msg.open_time);
    }

    [Fact]
    public void SentFrameIsEncryptedAndDecodesToTheSameMessage()
    {
        byte[] frame = Frame(1700000000, 1690000000);
        Assert.Equal(frame.Length - 2, BitConverter.ToUInt16(frame, 0));
        Assert.NotEqual(new byte[] { 23, 0, 5, 0 }, frame.Skip(22).Take(4).ToArray());

        List<ICommand> commands = handler.Put(frame, 0, frame.Length);

        AssertServerTime(Assert.Single(commands), 1700000000, 1690000000);
    }

    [Fact]
    public void FrameInTwoPiecesDecodesOnceComplete()
    {
        byte[] frame = Frame(42, 7);
        int half = frame.Length / 2;

        Assert.Empty(handler.Put(frame, 0, half));
        List<ICommand> commands = handler.Put(frame, half, frame.Length - half);

        AssertServerTime(Assert.Single(commands), 42, 7);
    }

    [Fact]
    public void FrameWithWrongCrcIsDroppedAndTheNextOneDecodes()
    {
        // One bit of the last body byte flipped on the way: the body still parses (open_time 2
        // becomes 3), but its CRC no longer matches.
        byte[] bad = Frame(1, 2);
        bad[bad.Length - 1] ^= 0x01;
        byte[] good = Frame(3, 4);
        byte[] both = bad.Concat(good).ToArray();

        List<ICommand> commands = handler.Put(both, 0, both.Length);

        AssertServerTime(Assert.Single(commands), 3, 4);
    }
}
