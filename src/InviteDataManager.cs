/*
 * Loads the invite-reward table, tracks each reward row's claim flag and progress, and wraps four
 * server requests: fetch this player's invite code, verify someone else's code, claim a reward,
 * and fetch spread progress. Init must run before SendRequestSpreadInfo. Init buckets rows into
 * four per-type lists and joins them into inviteDataList. The server reply then writes progress
 * into those same row objects, so inviteDataList sees the updates without being rebuilt. Every
 * request reports back through an optional callback that runs when the response arrives.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds one table row plus server state. isRreard and Num stay 0 until SendRequestSpreadInfo
/// records them.
/// </summary>
public class InviteConfigData
{
    public int id;
    public int descId;
    public int type;
    public int param1;
    public int param2;
    public int Reward;
    public int count;
    public int attainedCount;
    public int isRreard;
    public int Num;
    public int index;
}

public class InviteDataManager : MonoSingleton<InviteDataManager> {
	
	private string inviteKey = string.Empty;
	public string InviteKey
	{
		get
		{
			return inviteKey;
		}
		set
		{
			// Assigns only when the value differs, so setting the same code again does nothing.
			if(inviteKey != value)
			{
				inviteKey  = value;
			}
		}
	}
	
	private Dictionary<int, Property> inviteConfig;
	public Dictionary<int, Property> InviteConfig
	{
		get
		{
			// The table is fetched lazily on first access and cached in this field. Later calls
			// return the same reference without asking Config again.
			if(inviteConfig == null)
			{
				inviteConfig = Config.instance.GetTable(Config.Table.InviteReward);
			}
			return inviteConfig;
		}
	}
	
	public List<InviteConfigData> inviteDataList = new List<InviteConfigData>();
	private List<InviteConfigData> type1 = new List<InviteConfigData>();
	private List<InviteConfigData> type2 = new List<InviteConfigData>();
	private List<InviteConfigData> type3 = new List<InviteConfigData>();
	private List<InviteConfigData> type4 = new List<InviteConfigData>();

	public List<InviteConfigData> Type1
	{
		get
		{
			if(type1.Count == 0)
			{
			}
			
			return type1;
		}
		set{}
	}
	
	public void Init()
	{
		// Clearing first means repeated Init calls rebuild the lists rather than appending
		// duplicate rows.
		inviteDataList.Clear();
		type1.Clear();
		type2.Clear();
		type3.Clear();
		type4.Clear();
		//遍历配置表获取 InviteDataList InviteReward1
		foreach(KeyValuePair<int, Property> kvp in InviteConfig)
		{
			Property property = kvp.Value;
			// Rows without a Type get -1. That value, like any type outside 1–4, matches no case,
			// so the row is left out of every list.
			int type = property.GetProperty<int>(PID.Type, -1);
			switch (type)
			{
			case 1:
				InviteConfigData tempData1 = AddDataFormTable(property);
				type1.Add(tempData1);
				break;
			case 2:
				InviteConfigData tempData2 = AddDataFormTable(property);
				type2.Add(tempData2);
				break;
			case 3:
				InviteConfigData tempData3 = AddDataFormTable(property);
				type3.Add(tempData3);
				break;
			case 4:
				InviteConfigData tempData4 = AddDataFormTable(property);
				type4.Add(tempData4);
				break;
			}
		}
		// The order here fixes list indices: all type 1 rows come first, then types 2, 3 and 4.
		// Within a type, rows keep the order in which the table was enumerated. UIInvite pairs
		// reward items with rows by this index.
		inviteDataList.AddRange(type1);
		inviteDataList.AddRange(type2);
		inviteDataList.AddRange(type3);
		inviteDataList.AddRange(type4);
		Debug.Log("InviteDataList:"+inviteDataList.Count);
	}
	
	private InviteConfigData AddDataFormTable(Property property)
	{
		// Missing properties become -1. Fields not set here (attainedCount, isRreard, Num) keep
		// their default of 0.
		return new InviteConfigData{
			id = property.GetProperty<int>(PID.ID, -1),
			descId = property.GetProperty<int>(PID.Desc, -1),
			type = property.GetProperty<int>(PID.Type, -1),
			param1 = property.GetProperty<int>(PID.Param1, -1),
			param2 = property.GetProperty<int>(PID.Param2, -1),
			Reward = property.GetProperty<int>(PID.Reward, -1),
			count = property.GetProperty<int>(PID.Count, -1),
			index = property.GetProperty<int>(PID.Index, -1),
		};
	}
	
	//请求邀请码
	public void GetInviteKeyFromServer(System.Action cb)
	{
		MonoSingleton<CNetworkManager>.instance.SendMessage(
			(ushort)HeroEraProto.HeroEra.GeneralCmd, 
			(ushort)HeroEraProto.HeroEra.GetPromotion, 
			(Sellelio.Unity.Net.Client.ProtobufCommand comm) =>
			{
				HeroEraProto.RetPromotion_Code inviteCode = (HeroEraProto.RetPromotion_Code)comm.Object;
				// The code is stored before the callback runs, so the callback can read it through
				// InviteKey.
				InviteKey = inviteCode.code;
				
				if(cb != null)
				{
					cb();
				}
			});
	}
	
	//查证邀请码
	public void VerifyInviteKeyCode(string code, System.Action<bool> cb = null)
	{
		// This is captured by the callback. Its value only matters inside the response handler,
		// not when this method returns.
		bool isSuccessfull = false;
		HeroEraProto.GetPromotion_CodeRward sendData = new HeroEraProto.GetPromotion_CodeRward();
		sendData.code = code;
		MonoSingleton<CNetworkManager>.Instance().SendMessage<HeroEraProto.GetPromotion_CodeRward>(
			sendData,
			(ushort)HeroEraProto.HeroEra.GeneralCmd,
			(ushort)HeroEraProto.HeroEra.Verifypromotion,
			(Sellelio.Unity.Net.Client.ProtobufCommand comm) =>
			{
				HeroEraProto.GetPromotion_CodeRward_ret getResult = 
					(HeroEraProto.GetPromotion_CodeRward_ret)comm.Object;
				// Only a result code of 1 counts as success. Any other value reports false.
				if(getResult.code == 1)
				{
					isSuccessfull = true;
				}
				else
				{
					isSuccessfull = false;
				}
				
				if(cb != null)
				{
					cb(isSuccessfull);
				}
			});
	}
	
	//领取奖励
	public void GetReward(int type, int index, System.Action cb = null)
	{
		// The int arguments are cast directly to the protocol enums, so the callers must pass
		// values that match those enums.
		HeroEraProto.Condition_type conditionType = (HeroEraProto.Condition_type)type;
		HeroEraProto.Condition_Branch conditionIndex = (HeroEraProto.Condition_Branch)index;
		
		HeroEraProto.Request_SpreadAward sendData = new HeroEraProto.Request_SpreadAward();
		sendData.condition_type = conditionType;
		sendData.condition = conditionIndex;
		MonoSingleton<CNetworkManager>.instance.SendMessage<HeroEraProto.Request_SpreadAward>(
			sendData,
			(ushort)HeroEraProto.HeroEra.GeneralCmd,
			(ushort)HeroEraProto.HeroEra.RequestSpreadAward,
			(Sellelio.Unity.Net.Client.ProtobufCommand comm) =>
			{
				HeroEraProto.Request_SpreadAward_Ret result = (HeroEraProto.Request_SpreadAward_Ret)comm.Object;
				// The callback runs only on success. On any other recode, a tip is shown and the
				// callback is skipped.
				if(result.recode == 1)
				{
					if(cb != null)
					{
						cb();
					}
				}
				else
				{
					UITipManager.Instance().ShowTip("领奖失败");
				}
			});
	}
	
	//请求邀请数据
	public void SendRequestSpreadInfo(System.Action cb)
	{
		MonoSingleton<CNetworkManager>.instance.SendMessage(
			(ushort)HeroEraProto.HeroEra.GeneralCmd, 
			(ushort)HeroEraProto.HeroEra.RequestSpreadInfo, 
			(Sellelio.Unity.Net.Client.ProtobufCommand comm) =>
			{
				HeroEraProto.Request_SpreadInfo_Ret spreadInfoResult = 
					(HeroEraProto.Request_SpreadInfo_Ret)comm.Object;
				
				spread_code = spreadInfoResult.spread_code;
				spreadNum = spreadInfoResult.spread_num;
				leagueLevNum = spreadInfoResult.leaguelev_num;
				leagueVipNum = spreadInfoResult.leagueviplev_num;

				// Each flag list is indexed in parallel with the rows of its type list, in the
				// order Init added them.
				List<int> type1FlagList = spreadInfoResult.spread_num_flag;
				List<int> type2FlagList = spreadInfoResult.leaguelev_num_flag;
				List<int> type3FlagList = spreadInfoResult.leagueviplev_num_flag;
				List<int> type4FlagList = spreadInfoResult.leaguepayrmb_num_flag;
				//type 1
				RecordData(type1, type1FlagList, spreadInfoResult.spread_num);
				// spread_num is also stored in the int field spreadNum, so type 1 rows all share
				// one progress count. Types 2 and 3 get their progress from per-row lists in the
				// other overload.
				RecordData(type4, type4FlagList, spreadInfoResult.leaguepayrmb_num);
				//type 2
				RecordData(type2, type2FlagList, spreadInfoResult.leaguelev_num);
				//type 3
				RecordData(type3, type3FlagList, spreadInfoResult.leagueviplev_num);
				if (cb != null)
				{
					cb();
				}
			});
	}
	
	private void RecordData(List<InviteConfigData> obj, List<int> isReward, int progress)
	{
		// The update is all or nothing. If there are fewer flags than rows, no row changes and
		// each keeps its earlier values. For example, with 3 rows, flags [1,0,0] and progress 5,
		// the rows get isRreard 1, 0, 0 and every row gets Num 5.
		if(obj.Count <= isReward.Count)
		{
			for(int i =0; i < obj.Count; i++)
			{
				obj[i].isRreard = isReward[i];
				obj[i].Num = progress;
			}
		}
	}
	
	/// <summary>
	/// Each row takes its own progress value, so progressList needs at least as many entries as obj;
	/// only isReward is checked.
	/// </summary>
	private void RecordData(List<InviteConfigData> obj, List<int> isReward, List<int> progressList)
	{
		if(obj.Count <= isReward.Count)
		{
			for(int i =0; i < obj.Count; i++)
			{
				obj[i].isRreard = isReward[i];
				obj[i].Num = progressList[i];
			}
		}
	}
	
	/// <summary>
	/// These are filled by SendRequestSpreadInfo's response and hold the latest server values.
	/// </summary>
	public string spread_code;
	public int spreadNum;
	public List<int> leagueLevNum;
	public List<int> leagueVipNum;
	public int leagueRmbNum;
}
