/*
 * Turns one server message into a command. Transform reads the command ID from the head, picks the
 * protobuf-net class paired with that ID, deserializes the stream into it, and wraps the result
 * with the head in a ProtobufCommand. Any ID without a case gets null instead of an exception.
 * Each case stands alone, so supporting a new message takes one more case pairing its
 * server-to-client ID with its class.
 */
using System.IO;
using Sellelio.Unity.Net.Client;
using cmd;

/// <summary>
/// Decodes the activity messages (module 30): sign-in, seven-day, online, level, login and rank
/// rewards, recharge and consume rewards, the random dungeon and the wealth bet.
/// </summary>
public class CProtoBufferDecode_Activity : ProtobufTransform
{
	/// <summary>
	/// Precondition: stream is positioned at the message body, after the head.
	/// ProtoBuf.Serializer.Deserialize reads from there to the end of the stream, so the stream
	/// must hold exactly one message body.
	/// </summary>
	public ICommand Transform (MessageHead head, Stream stream)
	{
		// CommandId is cast straight to CmdMainType. An ID with no named value still casts without
		// error and ends up at default.
		switch ((CmdMainType)head.CommandId) {
		case CmdMainType.ROOTSYSTEM_SC_EVERYDAY_SIGN_INFO:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.EveryDaySignInfoReturn>(stream));
		case CmdMainType.ROOTSYSTEM_SC_EVERYDAY_TODAY_SIGN:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.EveryDayTodaySignReturn>(stream));
		case CmdMainType.ROOTSYSTEM_SC_SEVENDAY_PRESNT_INFO:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.SevenDayPresntInfoReturn>(stream));
		case CmdMainType.ROOTSYSTEM_SC_SEVENDAY_PRESNT_FETCH:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.SevenDayFetchReturn>(stream));
		// Here the class name differs from the ID name (ContinueSignReturn for the sign info).
		// Only the pairing matters, and it must match the message the server sends for this ID.
		case CmdMainType.ROOTSYSTEM_SC_CONTINUE_SIGN_INFO:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ContinueSignReturn>(stream));
		case CmdMainType.ROOTSYSTEM_SC_CONTINUE_TODAY_SIGN:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ContinueTodaySignReturn>(stream));
		case CmdMainType.ROOTSYSTEM_SC_ONLINE_REWARD_INFO:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.OnlineRewardInfoReturn>(stream));
		case CmdMainType.ROOTSYSTEM_SC_ONLINE_REWARD_FETCH:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.OnlineRewardFetchReturn>(stream));
		case CmdMainType.ROOTSYSTEM_SC_LVL_REWARD_INFO:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.LvlRewardInfoReturn>(stream));
		case CmdMainType.ROOTSYSTEM_SC_FETCH_LVL_REWARD:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.FetchLvlRewardReturn>(stream));
		case CmdMainType.ROOTSYSTEM_SC_LOGIN_REWARD_INFO:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.LoginRewardInfoReturn>(stream));
		case CmdMainType.ROOTSYSTEM_SC_FETCH_LOGIN_REWARD:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.FetchLoginRewardReturn>(stream));
		// Protobuf-net skips unknown fields and leaves missing ones at their defaults. A wrong
		// class paired with an ID can therefore decode without error but give wrong values, so
		// check each pairing against the server's message.
		case CmdMainType.ROOTSYSTEM_SC_RANK_REWARD_INFO:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RankRewardInfoRet>(stream));
		case CmdMainType.ROOTSYSTEM_SC_FETCH_RANK_REWARD:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.FetchRankRewardRet>(stream));
		case CmdMainType.ROOTSYSTEM_SC_FIRST_RECHARGE_INFO:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.FirstRechargeInfoRet>(stream));
		case CmdMainType.ROOTSYSTEM_SC_FETCH_FIRST_REWARD:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.FetchFirstRewardRet>(stream));
		// From here on, the class names put Ret first. The case order has no effect, since each ID
		// matches at most one case.
		case CmdMainType.ROOTSYSTEM_SC_RAND_FB_INFO:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetRandFbInfo>(stream));
		case CmdMainType.ROOTSYSTEM_SC_HAPPY_WORLD_INFO:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetHappyWorldInfo>(stream));
		// The first-recharge "more" info is a separate message from the first-recharge info above.
		// Its fetch reply is handled further down, with the other fetch replies.
		case CmdMainType.ROOTSYSTEM_SC_FIRST_RECHARGE_MORE_INFO:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetFirstRechargeMoreInfo>(stream));
		case CmdMainType.ROOTSYSTEM_SC_SINGLE_RECHARGE_INFO:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetSingleRechargeInfo>(stream));
		case CmdMainType.ROOTSYSTEM_SC_TOTAL_RECHARGE_INFO:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetTotalRechargeInfo>(stream));
		case CmdMainType.ROOTSYSTEM_SC_MORE_RECHARGE_INFO:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetMoreRechargeInfo>(stream));
		case CmdMainType.ROOTSYSTEM_SC_CONTINUE_RECHARGE_INFO:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetContinueRechargeInfo>(stream));
		case CmdMainType.ROOTSYSTEM_SC_TOTAL_CONSUME_INFO:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetTotalConsumeInfo>(stream));
		// The fetch replies follow the info replies. Each fetch reply has its own class, separate
		// from the info class of the same reward.
		case CmdMainType.ROOTSYSTEM_SC_FETCH_SINGLE_RECHARGE:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetFetchSingleRecharge>(stream));
		case CmdMainType.ROOTSYSTEM_SC_FETCH_TOTAL_RECHARGE:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetFetchTotalRecharge>(stream));
		case CmdMainType.ROOTSYSTEM_SC_FETCH_CONTINUE_RECHARGE:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetFetchContinueRecharge>(stream));
		case CmdMainType.ROOTSYSTEM_SC_FETCH_TOTAL_CONSUME:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetFetchTotalConsume>(stream));
		case CmdMainType.ROOTSYSTEM_SC_FETCH_FIRST_MORE_RECHARGE:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetFetchFirstMore>(stream));
		// The cycle recharge and cycle consume messages come as info and fetch pairs, each with
		// its own class.
		case CmdMainType.ROOTSYSTEM_SC_CYCLE_RECHARGE_INFO:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetCycleRechargeInfo>(stream));
		case CmdMainType.ROOTSYSTEM_SC_FETCH_CYCLE_RECHARGE:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetFetchCycleRecharge>(stream));
		case CmdMainType.ROOTSYSTEM_SC_CYCLE_CONSUME_INFO:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetCycleConsumeInfo>(stream));
		case CmdMainType.ROOTSYSTEM_SC_FETCH_CYCLE_CONSUME:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetFetchCycleConsume>(stream));
		// The wealth bet has an info message and a bet reply.
		case CmdMainType.ROOTSYSTEM_SC_WEALTH_INFO:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetWealthInfo>(stream));
		case CmdMainType.ROOTSYSTEM_SC_WEALTH_BET:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetWealthBet>(stream));
		// Unlisted IDs leave the switch here and reach the null return.
		default:
			break;
		}
		
		// In the null case the body is left unread in the stream, and the caller receives no
		// command.
		return null;
	}
}
