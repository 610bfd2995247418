/*
 * Registers for server chat messages and keeps channel-1 messages in a list of at most 40.
 * Messages from senders on the friend blacklist are dropped, and each stored message raises
 * NewMessage. Outgoing chat is sent under the same protocol and command ids that the handler
 * listens on.
 */
using System;
using System.Collections.Generic;
using HeroEraProto;

public class ChatDataManager : MonoSingleton<ChatDataManager>
{
	public List<ChatMsgStoC> chatList = new List<ChatMsgStoC>();
	public readonly int MaxCount = 40;

	protected override void Init()
	{
		CNetworkManager.Instance().RegistMessageEventHandle((ushort)Net.PT.PT_CS_CHAT, (ushort)Net.CS_CHAT.CHAT_MSG, ServerSendNewChatDataCallBack);
	}

	private void ServerSendNewChatDataCallBack(Sellelio.Unity.Net.Client.ProtobufCommand com)
	{
		try
		{
			var msg = (ChatMsgStoC)com.Object;

			if(msg.nChannel == 1)
			{
				if(MonoSingleton<FriendDataManager>.Instance().GetBlackInfo((int)msg.uidSender) != null)
					return;
				chatList.Add(msg);
				DeleteChatList();
				CSystemEventManager.Invoke(ESystemEventType.NewMessage);
			}
		}
		catch(Exception e)
		{
			Main.LogException(e);
		}
	}

	public void SendChatDataToServer(ChatMsgCtoS chatData) 
	{
		CNetworkManager.Instance().SendMessage<ChatMsgCtoS>(chatData, (ushort)Net.PT.PT_CS_CHAT, (ushort)Net.CS_CHAT.CHAT_MSG);
	}

	private void DeleteChatList()
	{
		// One oldest entry is dropped per call, so the 41st stored message removes index 0.
		if(chatList.Count > MaxCount)
		{
			chatList.RemoveAt(0);
		}
	}
}
