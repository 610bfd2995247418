using System;
using System.IO;
using HeroEraProto;
using Sellelio.Unity.Net.Client;
using Xunit;

/// <summary>
/// Messages of issue 4 through the packet layer: framed as AsyncUnitySocketClient frames every
/// message, then read back by GoogleProtobufNetPackageHandler.Put with the module's decoder, as
/// CNetworkManager.InitDispatchData registers it.
/// </summary>
public class ProtoMessageTests : IDisposable
{
    // The handler singleton has one receive buffer, which other test classes fill at the same
    // time; a handler of these tests' own keeps the frames apart. It decodes with the same code.
    private sealed class OwnHandler : GoogleProtobufNetPackageHandler
    {
    }

    private readonly AsyncUnitySocketClient client = new AsyncUnitySocketClient();
    private readonly OwnHandler handler = new OwnHandler();

    public void Dispose()
    {
        client.Dispose();
    }

    private object SendAndRead<T>(T message, ushort module, ushort command)
    {
        byte[] buffer = new byte[4096];
        MemoryStream output = new MemoryStream(buffer, 26, buffer.Length - 26);
        ProtoBuf.Serializer.Serialize(output, message);
        byte[] frame = client.TO_buffer(output, new MessageHead(module, command), buffer);

        ProtobufCommand comm = Assert.IsType<ProtobufCommand>(Assert.Single(handler.Put(frame, 0, frame.Length)));
        Assert.Equal(module, comm.MessageHead.ModuleID);
        Assert.Equal(command, comm.MessageHead.CommandId);
        return comm.Object;
    }

    [Fact]
    public void MailAttachRequestReadsBack()
    {
        // The mail decoder is internal to the game assembly; it is made by its default constructor,
        // as CNetworkManager makes it.
        Type mailDecoder = typeof(CProtoBufferDecode_Hero).Assembly.GetType("CProtoBufferDecode_Mail", true);
        handler.Add(22, (ProtobufTransform)Activator.CreateInstance(mailDecoder));
        // 22/7 as MailDataManager.RequestGetAttachData sends it; the reply comes on the same id.
        MailGetAttachCtoS request = new MailGetAttachCtoS();
        request.mail_id = 4711;

        MailGetAttachCtoS read = Assert.IsType<MailGetAttachCtoS>(SendAndRead(request, 22, 7));

        Assert.Equal(4711, read.mail_id);
    }

    [Fact]
    public void HeroListPushReadsBack()
    {
        handler.Add(16, new CProtoBufferDecode_Hero());
        // 16/1, the hero list the server pushes after login.
        SendAllHero push = new SendAllHero();
        push.remain_refresh_num = 3;
        push.hero.Add(new HeroEraProto.Hero { recruit_id = 11, template_id = 1001, level = 20, exp = 350, quality = 4, header_skill = 9001, lock_flag = true });
        push.hero.Add(new HeroEraProto.Hero { recruit_id = 12, template_id = 1002, level = 1, final_skill_flag = true });

        SendAllHero read = Assert.IsType<SendAllHero>(SendAndRead(push, 16, 1));

        Assert.Equal(3, read.remain_refresh_num);
        Assert.Equal(2, read.hero.Count);
        HeroEraProto.Hero first = read.hero[0];
        Assert.Equal(new[] { 11, 1001, 20, 350, 4, 9001 }, new[] { first.recruit_id, first.template_id, first.level, first.exp, first.quality, first.header_skill });
        Assert.True(first.lock_flag);
        Assert.False(first.final_skill_flag);
        HeroEraProto.Hero second = read.hero[1];
        Assert.Equal(new[] { 12, 1002, 1, 0 }, new[] { second.recruit_id, second.template_id, second.level, second.quality });
        Assert.False(second.lock_flag);
        Assert.True(second.final_skill_flag);
    }
}
