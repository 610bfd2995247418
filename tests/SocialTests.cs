using System.IO;
using System.Net.Sockets;
using HeroEraProto;
using ProtoBuf;
using Sellelio.Unity.Net.Client;
using UnityEngine;
using Xunit;

/// <summary>Friends, mail, chat and invite codes from the home screen (README, "Friends, mail, chat and invite codes").</summary>
public class SocialTests : JobTests
{
    /// <summary>The chat's friend button opens the friend window (WinID.UIFriend, class UIInteract).</summary>
    static void OpenFriends()
    {
        Home();
        Start.Run("click btnChat");
        Start.Run("click BtnFriend");
        StepUntil(() => Shown("Friend/Current/0/Objs/Name") == "Ayla");
    }

    /// <summary>Whether the visible label NAME shows text (false while there is none).</summary>
    [Fact]
    public void FriendListGivesAndCollectsStaminaAndShowsATeam()
    {
        OpenFriends();
        Assert.Equal("Friends", Text("UIFriend/Title/Topic"));
        Assert.Equal("Level:12", Text("Friend/Current/0/Objs/Level"));

        int points = MonoSingleton<FriendDataManager>.instance.FriendShip;
        int energy = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.pvp_energy;
        Start.Run("click Friend/Current/0/Objs/BtnR");
        StepUntil(() => Text("Friend/Current/0/Objs/BtnR") == "Collected");
        StepUntil(() => Shown("UITipText/panel/content") == "Stamina collected");
        // the stamina's energy (元气, the PVP energy: 3/3)
        StepUntil(() => MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.pvp_energy == energy + 1);
        Start.Run("click Friend/Current/0/Objs/BtnL");
        StepUntil(() => Text("Friend/Current/0/Objs/BtnL") == "Given");
        StepUntil(() => Shown("UITipText/panel/content") == "Stamina given");
        StepUntil(() => MonoSingleton<FriendDataManager>.instance.FriendShip == points + 10);
        Assert.Equal("[49da23]Acquaintance:11/50", Text("Friend/Current/0/Objs/Favour"));

        Start.Run("click Friend/Current/0/Objs/BtnLook");
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UIFriendHero));
        Assert.Equal("Ayla", Text("UIFriendHero/LeagueInfo/leagueName"));
        Assert.Equal("LV-12", Text("Formation/Grid/Item1/level"));
    }

    [Fact]
    public void ASecondStaminaTapSendsNothing()
    {
        OpenFriends();
        Start.Run("click Friend/Current/0/Objs/BtnR");
        StepUntil(() => Text("Friend/Current/0/Objs/BtnR") == "Collected");
        StepUntil(() => !Shows("UITipText/panel/content"));

        // the button is switched off: an answer, taken or refused, would bring a tip
        Start.Run("click Friend/Current/0/Objs/BtnR");
        Wait(90);
        Assert.False(Shows("UITipText/panel/content"));
    }

    [Fact]
    public void AFriendIsDeletedAfterTheQuestion()
    {
        OpenFriends();
        Start.Run("click Friend/Current/1/Objs/BtnDel");
        Assert.Equal("Remove this friend?", Text("UITipDialog0/panel/content"));
        Start.Run("click dialog/left");
        StepUntil(() => Shown("UITipText/panel/content") == "Friend removed");
        Assert.False(Shown("Friend/Current/1/Objs/Name") == "Bram");
    }

    [Fact]
    public void AWorldChatLineComesBackAndTheMarqueeAnnouncesIt()
    {
        Home();
        Start.Run("click btnChat");
        // the keyboard's done submits the line, which switches the send button on (UIChat.cs:77)
        Start.Run("type Left/Panel/Input Hello");
        Start.Run("click BtnSend");

        StepUntil(() => Shown("Content/Root/Html/part2") == "  Hello");
        Assert.Equal("Seed:", Text("Content/Root/Html/part0"));
        StepUntil(() => Shown("UIMain/Panel/ad_module/context/Label") == "Seed joins the world chat");
    }

    [Fact]
    public void TheInviteCodeIsShownAnotherIsEnteredAndASpreadRewardTaken()
    {
        Home();
        // as the shortcut bar's invite button does (UIShortcut.cs:88): the bar opens only on the MainScene scene
        UIManager.Instance().OpenWindow(WinID.UIInvite);
        StepUntil(() => Shown("Key/Label_Key") == "INV1" && Shown("ItemRoot0/0/Objs/Label_Progress") == "进度2/1");
        Assert.Equal("Invite 1 friends.", Text("ItemRoot0/0/Objs/Label_Invite"));
        Assert.Equal("进度2/3", Text("ItemRoot0/1/Objs/Label_Progress"));

        Start.Run("type Key/FriendKey INV1");
        Start.Run("click Key/Button_Checking");
        StepUntil(() => Shown("UITipText/panel/content") == "Invalid code");
        Wait(65); // the button's 2 s cooldown
        Start.Run("type Key/FriendKey INV3001");
        Start.Run("click Key/Button_Checking");
        StepUntil(() => Shown("UITipText/panel/content") == "Invite code accepted");

        Transform reward = Start.Find("ItemRoot0/0/Objs");
        Start.Run("click ItemRoot0/0/Objs/Button_Draw");
        StepUntil(() => reward.Find("Sprite_Done").gameObject.activeSelf);
        Assert.Equal("yiwancheng", reward.Find("Sprite_Done").GetComponent<UISprite>().spriteName);
        Assert.False(reward.Find("Button_Draw").gameObject.activeSelf);

        // another player enters this player's code: the second reward (3 invited) can be taken
        using (TcpClient other = Rival())
        {
            Send(other, 23, 18, new GetPromotion_CodeRward { code = "INV1" });
            // then a first chat line, which the marquee announces here: the server answers one connection in order
            Send(other, 4, 4, new ChatMsgCtoS { nChannel = 1, szContent = "Thanks" });
            StepUntil(() => Shown("UIMain/Panel/ad_module/context/Label") == "Seed joins the world chat");
        }
        Start.Run("click Button_Close");
        UIManager.Instance().OpenWindow(WinID.UIInvite);
        StepUntil(() => Shown("ItemRoot0/1/Objs/Label_Progress") == "进度3/3");
        Assert.True(Start.Find("ItemRoot0/1/Objs/Button_Draw").gameObject.activeInHierarchy);
    }

    [Fact]
    public void MailIsListedItsAttachmentCollectedAndAMailDeleted()
    {
        Home();
        // as the home screen's mail object does (UIHome.cs:57): that object is on the MainScene scene
        UIManager.Instance().OpenWindow(WinID.UIMail);
        StepUntil(() => Shown("Mail/Grid/1/Objs/Content") == "Gift");
        Assert.Equal("Mail:3/20", Text("UIMail/Count"));
        Assert.Equal("Expires in 14 days", Text("Mail/Grid/1/Objs/Time"));

        Start.Run("click Mail/Grid/1/Objs/BtnCharge");
        Assert.Equal("+2", Text("UIGoods/Goods/Grid/0/Objs/Count"));
        Start.Run("click BtnSure");
        StepUntil(() => Shown("UITipText/panel/content") == "Claimed");
        Assert.False(Shown("Mail/Grid/1/Objs/BtnCharge/Label") == "Claim");

        Start.Run("click Top/BtnEdit");
        Start.Run("click Mail/Grid/0/Objs/Check");
        Start.Run("click Edit/BtnDel");
        StepUntil(() => Shown("UIMail/Count") == "Mail:2/20");
        Assert.Equal("Gift", Text("Mail/Grid/0/Objs/Content"));
    }

    [Fact]
    public void ASecondChatLineWithinTheCooldownGetsTheGamesTip()
    {
        Home();
        Start.Run("click btnChat");
        Start.Run("type Left/Panel/Input Hi");
        Start.Run("click BtnSend");
        Start.Run("type Left/Panel/Input Again");
        Start.Run("click BtnSend");
        StepUntil(() => Shown("UITipText/panel/content") == "You are sending too fast, wait a moment");
        Assert.Equal("Again", Start.Find("Left/Panel/Input").GetComponent<UIInput>().text);
    }

    /// <summary>
    /// The account rival of player.txt logged in on a connection of its own (another device; its
    /// client would send the same requests).
    /// </summary>
    static TcpClient Rival()
    {
        TcpClient rival = new TcpClient("127.0.0.1", 6001);
        Send(rival, 1, 2, new UserLonginRequest { user_name = "rival" });
        Send(rival, 3, 1, new LeagueLoginRequest { user_name = "rival" });
        return rival;
    }

    /// <summary>One request framed as the client frames it.</summary>
    static void Send(TcpClient client, ushort module, ushort command, object message)
    {
        byte[] buffer = new byte[4096];
        MemoryStream output = new MemoryStream(buffer, 26, buffer.Length - 26);
        Serializer.NonGeneric.Serialize(output, message);
        byte[] frame = new AsyncUnitySocketClient().TO_buffer(output, new MessageHead(module, command), buffer);
        client.GetStream().Write(frame, 0, frame.Length);
    }

    /// <summary>What reaches the rival's connection, read with its client's friend decoder (module 9).</summary>
    class Received : GoogleProtobufNetPackageHandler
    {
        readonly System.Collections.Generic.List<ICommand> got = new System.Collections.Generic.List<ICommand>();

        public Received()
        {
            Add(9, new CProtoBufferDecode_Friend());
        }

        /// <summary>The message command of module 9 that has come so far, or null.</summary>
        public object Get(TcpClient client, ushort command)
        {
            byte[] buffer = new byte[4096];
            while (client.Available > 0)
            {
                got.AddRange(Put(buffer, 0, client.GetStream().Read(buffer, 0, buffer.Length)));
            }
            ProtobufCommand c = (ProtobufCommand)got.Find(g => ((ProtobufCommand)g).MessageHead.CommandId == command);
            return c == null ? null : c.Object;
        }
    }

    [Fact]
    public void AnotherPlayersNameInTheChatOpensTheirInfoForAFriendRequestAndTheBlacklist()
    {
        Home();
        Start.Run("click btnChat");
        using (TcpClient other = Rival())
        {
            Send(other, 4, 4, new ChatMsgCtoS { nChannel = 1, szContent = "Hello" });
            StepUntil(() => Shown("Content/Root/Html/part2") == "  Hello");
            int rival = (int)MonoSingleton<ChatDataManager>.instance.chatList[0].uidSender;
            Start.Run("click Content/Root/Html/part0");
            Assert.Equal("Seed", Text("UIPlayerInfo/name"));

            Start.Run("click btnApply");
            StepUntil(() => Shown("UITipText/panel/content") == "Friend request sent");
            // the rival's client gets the request, from Seed (9/18)
            Received received = new Received();
            UpdateReqInfo request = null;
            StepUntil(() => (request = (UpdateReqInfo)received.Get(other, 18)) != null);
            Assert.Equal(ReqType.REQ_TYPE_FROM, request.req_type);
            Start.Run("click btnEnemy");
            Assert.Equal("Add Seed to the blacklist?", Text("UITipDialog0/panel/content"));
            Start.Run("click dialog/left");
            StepUntil(() => MonoSingleton<FriendDataManager>.instance.GetBlackInfo(rival) != null);
        }
    }
}
