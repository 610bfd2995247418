/*
 * Caches the player's title state and exchange shop, filled from server replies and from the Title
 * and PVPShop config tables. Each Request method sends a message and does its work in the reply
 * handler, which ignores a null reply and then, except for the level request, shows a tip and
 * stops on a nonzero retcode before updating fields and invoking the optional callback. Server
 * shop lists are rebuilt into listGoodsData sorted by price. The handler registered in Init pushes
 * coin updates to listeners through actionConquerCoinChanged.
 */
using UnityEngine;
using System.Collections.Generic;
using Sellelio.Common;
using Sellelio.Unity.Net.Client;
using HeroEraProto;

public class NobilityData : MonoSingleton<NobilityData>
{
	public const int RefreshHour = 4;
	/// <summary>
	/// Sizes the reward array in IsRewardCanGet, which fills it from the Reward1 and Reward2
	/// columns.
	/// </summary>
	private const int rewardNum = 2;

	/// <summary>
	/// Set from the server's fetch flag on a level reply and set to true after a successful reward
	/// fetch.
	/// </summary>
	public bool isRewardGet;

	public System.Action actionConquerCoinChanged;

	/// <summary>
	/// GS_NOT_GETTED and GS_NEW both mean the item can be exchanged, with GS_NEW coming from a
	/// config State of 1; GS_GETTED means sold out.
	/// </summary>
	public enum GoodsState
	{
		GS_NOT_GETTED = 0,
		GS_NEW,
		GS_GETTED,
	}

	public class GoodsObj
	{
		public int goodsID;
		public int num;
		public GoodsState state;
		public int conquerCoin;
	}

	public int conquerCoin;
	public int refreshTime;
	/// <summary>
	/// Sorted by ascending coin price, and RequestBuyGoods indexes into it, so every rebuild can
	/// change which item an index refers to.
	/// </summary>
	public List<GoodsObj> listGoodsData = new List<GoodsObj>();

	/// <summary>
	/// Counts the entries in the Level column, so it equals the number of title rows: 10 rows give
	/// 10.
	/// </summary>
	public int MaxLevelID
	{
		get
		{
			List<int> ids = Config.instance.GetColumn<int>(Config.Table.Title, PID.Level);
			if (ids==null)
			{
				Debug.LogError("wrong title table");
			}
			return ids.Count;
		}
	}

	/// <summary>
	/// Command value from the Title row matching the player's current title level.
	/// </summary>
	public int CommandAdd
	{
		get
		{
			return Config.instance.GetColumn<int>(Config.Table.Title, MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.title_level, PID.Command,0);
		}
	}



	protected override void Init()
	{
		// Without this registration, conquerCoin changes only when a level reply arrives.
		MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(29, 6, new MsgHandle(OnConqueCoinChanged), -1f, null);
	}

	public void RequestNobilityLevel(System.Action recall = null)
	{
		MonoSingleton<CNetworkManager>.Instance().SendMessage(29, 1, new MsgHandle((ret) => {
			if (ret == null) return;
			ReturnTitleInfo body = (ReturnTitleInfo)ret.Object;
			isRewardGet = body.bFetch;

			conquerCoin = body.pvp_conquest;
			refreshTime = body.fresh_num;
			SetAllShopItem(body.shop_item);
			// Formation data is refreshed before the callback runs.
			MonoSingleton<FormationDataManager>.instance.UpdateCurFormationsData();
			if (recall != null) recall();
		}), cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER, 10f, null);
	}

	public void RequestUpgrade(System.Action recall)
	{
		// With 10 title rows, a player at level 9 gives 9 + 1 >= 10, so nothing is sent and the
		// callback is not invoked.
		if (MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.title_level + 1 >= MaxLevelID)
		{
			return;
		}
		MonoSingleton<CNetworkManager>.Instance().SendMessage(29, 3, new MsgHandle((ret) => {
			if (ret == null) return;
			ReturnUpgradeTitle body = (ReturnUpgradeTitle)ret.Object;
			if (body.retcode != 0)
			{
				UITipManager.Instance().ShowTip(body.retcode);
				return;
			}
			// title_level is not changed here; only formation data is refreshed before the
			// callback.
			MonoSingleton<FormationDataManager>.instance.UpdateCurFormationsData();
			if (recall != null)
				recall();
		}),cmd.CmdMainType.ROOTLOGIN_SC_FORBID_ENDTIME, 10f, Utils.DefaultTimeout);
	}

	public void RequestGetReward(System.Action recall)
	{
		MonoSingleton<CNetworkManager>.Instance().SendMessage(29, 2, new MsgHandle((ret) => {
			if (ret == null) return;
			ReturnFetchReward body = (ReturnFetchReward)ret.Object;
			if (body.retcode != 0)
			{
				UITipManager.Instance().ShowTip(body.retcode);
				return;
			}
			// Set locally so callers see the claimed state without another level request.
			isRewardGet = true;
			if (recall != null)
				recall();
		}), cmd.CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN, 10f, Utils.DefaultTimeout);
	}

	public void RequestBuyGoods(int sel, System.Action recall)
	{
		ReqPvpExchange body = new ReqPvpExchange();
		// sel is captured and used again in the reply handler, so it must still point to the same
		// entry when the reply arrives.
		body.item_id = listGoodsData[sel].goodsID;

		MonoSingleton<CNetworkManager>.Instance().SendMessage<ReqPvpExchange>(body, 29, 5, new MsgHandle((ret) => {
			if (ret == null) return;
			ReturnPvpExchange b = (ReturnPvpExchange)ret.Object;
			if (b.retcode != 0)
			{
				UITipManager.Instance().ShowTip(b.retcode);
				return;
			}
			// conquerCoin is left as it is; it changes only through level replies and
			// OnConqueCoinChanged.
			listGoodsData[sel].state = GoodsState.GS_GETTED;
			if (recall != null) recall();
		}), cmd.CmdMainType.ROOTLEAGUE_CS_MAIN_ACTIVATION_CODE, 10f, Utils.DefaultTimeout);
	}

	public void RequestRefreshGoods(System.Action recall)
	{
		MonoSingleton<CNetworkManager>.Instance().SendMessage(29, 4, new MsgHandle((ret) => {
			if (ret == null) return;
			ReturnFreshPvpShop body = (ReturnFreshPvpShop)ret.Object;
			if (body.retcode != 0)
			{
				UITipManager.Instance().ShowTip(body.retcode);
				return;
			}
			refreshTime = body.fresh_num;
			// This reply holds bare item IDs, so the int overload treats every item as
			// exchangeable.
			SetAllShopItem(body.item_id);
			if (recall != null)
				recall();
		}), cmd.CmdMainType.ROOTLOGIN_SC_MAIN_LISTNUM, 10f, Utils.DefaultTimeout);
	}

	public void OnConqueCoinChanged(ProtobufCommand comm)
	{
		if (comm == null) return;
		ReturnUpdateConquest body = (ReturnUpdateConquest)comm.Object;
		if (body==null)
		{
			return;
		}
		// The number effect runs from the old amount to the new one, so this call must come before
		// conquerCoin is overwritten.
		Utils.PlayNumAddEffect(BagGoods.GetItemNameByID(600016), body.conquest, conquerCoin, false);
		conquerCoin = body.conquest;
		if (actionConquerCoinChanged != null)
		{
			actionConquerCoinChanged();
		}
	}

	/// <summary>
	/// An exchangeable item takes its state from the config State column (0 gives GS_NOT_GETTED, 1
	/// gives GS_NEW), and a sold-out item gives GS_GETTED. Any other config or server value logs an
	/// error and falls back to GS_NOT_GETTED.
	/// </summary>
	private GoodsState GetGoodsState(int id, PvpShopItemState state)
	{
		var goodState = GoodsState.GS_NOT_GETTED;
		if (state == PvpShopItemState.pvp_shop_state_exchange)
		{
			var type = Config.instance.GetColumn<int>(Config.Table.PVPShop, id, PID.State);
			if (type == 0)
			{
				goodState = GoodsState.GS_NOT_GETTED;
			}
			else if (type == 1)
			{
				goodState = GoodsState.GS_NEW;
			}
			else
			{
				Debug.LogError("wrong type");
			}
		}
		else if (state == PvpShopItemState.pvp_shop_state_sell_out)
		{
			goodState = GoodsState.GS_GETTED;
		}
		else
		{
			Debug.LogError("wrong type");
		}
		return goodState;
	}

	/// <summary>
	/// Replaces the whole list, taking each item's count and price from its PVPShop row.
	/// </summary>
	private void SetAllShopItem(List<PvpShopItem> listItem)
	{
		listGoodsData.Clear();
		for (int i = 0; i < listItem.Count; i++)
		{
			GoodsObj goods = new GoodsObj();
			goods.goodsID = listItem [i].item_id;
			goods.num = Config.instance.GetColumn<int>(Config.Table.PVPShop, goods.goodsID, PID.Number);
			goods.state = GetGoodsState(goods.goodsID, listItem[i].state);
			goods.conquerCoin = Config.instance.GetColumn<int>(Config.Table.PVPShop, goods.goodsID, PID.Consumption);
			listGoodsData.Add(goods);
		}
		OrderListGoods();
	}

	private void SetAllShopItem(List<int> listItem)
	{
		listGoodsData.Clear();
		for (int i = 0; i < listItem.Count; i++)
		{
			GoodsObj goods = new GoodsObj();
			goods.goodsID = listItem[i];
			goods.num = Config.instance.GetColumn<int>(Config.Table.PVPShop, goods.goodsID, PID.Number);
			goods.state = GetGoodsState(goods.goodsID, PvpShopItemState.pvp_shop_state_exchange);
			goods.conquerCoin = Config.instance.GetColumn<int>(Config.Table.PVPShop, goods.goodsID, PID.Consumption);
			listGoodsData.Add(goods);
		}
		OrderListGoods();
	}

	private void OrderListGoods()
	{
		// List.Sort is not stable, so items with the same price may come out in any order.
		listGoodsData.Sort((d1,d2) => {
			return d1.conquerCoin.CompareTo(d2.conquerCoin);
		});
	}

	/// <summary>
	/// Reads the title's Color column as a QualityType and returns the matching colour text.
	/// </summary>
	public static string GetColorByLevel(int nobilityID)
	{
		int color = Config.instance.GetColumn<int>(Config.Table.Title, nobilityID, PID.Color);
		return BagGoods.GetColorTextOfQualityType((QualityType)color);
	}

	/// <summary>
	/// Builds one exchangeable entry for each PVPShop config row, in the shape the PvpShopItem
	/// overload of SetAllShopItem accepts.
	/// </summary>
	private List<PvpShopItem> GetTestAddItem1()
	{
		List<PvpShopItem> list = new List<PvpShopItem>();
		Dictionary<int, Property> table = Config.instance.GetTable(Config.Table.PVPShop);
		foreach(var item in table)
		{
			PvpShopItem newItem = new PvpShopItem();
			newItem.item_id = item.Key;
			newItem.state = PvpShopItemState.pvp_shop_state_exchange;
			list.Add(newItem);
		}
		return list;
	}

	/// <summary>
	/// The same PVPShop keys as bare IDs, for the int overload.
	/// </summary>
	private List<int> GetTestAddItem2()
	{
		List<int> list = new List<int>();
		Dictionary<int, Property> table = Config.instance.GetTable(Config.Table.PVPShop);
		foreach (var item in table)
		{
			list.Add(item.Key);
		}
		return list;
	}

	public bool IsRewardCanGet()
	{
		List<int> ids = new List<int>();
		List<int> nums = new List<int>();
		int TitleLevel = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.title_level;
		if (TitleLevel == 0)
		{
			// A title level of 0 is checked against row 1's rewards.
			TitleLevel = 1;
		}
		var reward =  new int[rewardNum][];
		reward[0] = Config.instance.GetColumn<int[]>(Config.Table.Title, TitleLevel, PID.Reward1);
		reward[1] = Config.instance.GetColumn<int[]>(Config.Table.Title, TitleLevel, PID.Reward2);
		for(int i =0;i<reward.Length;i++)
		{
			// Each reward is read as an item ID followed by a count.
			int id = reward[i][0];
			int count = reward[i][1];
			// For a reward of [5, 3], ID 5 is added three times, each time with a count of 3,
			// before the bag check.
			for(int j=0;j<count;j++)
			{
				ids.Add(id);
				nums.Add(count);
			}
		}
		return !MonoSingleton<BagDataManager>.instance.IsBagFull(ids, nums);
	}

	/// <summary>
	/// Returns null when no Title row exists for the current level. Otherwise physical and magic
	/// attack share the Attack column, and physical and magic defence share the Defence column.
	/// </summary>
	public Dictionary<BuffEffectType, int> GetEffect()
	{
		Property titleConfig = Config.instance.GetRow(Config.Table.Title, MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.title_level);
		if (titleConfig == null)
		{
			Debug.Log("Wrong titleID");
			return null;
		}
		Dictionary<BuffEffectType, int> effect = new Dictionary<BuffEffectType, int> ();
		effect.Add (BuffEffectType.buff_effect_type_Change_Basic_Phy_Attack, titleConfig.GetProperty<int> (PID.Attack));
		effect.Add (BuffEffectType.buff_effect_type_Change_Basic_Mag_Attack, titleConfig.GetProperty<int> (PID.Attack));
		effect.Add (BuffEffectType.buff_effect_type_Change_Basic_Phy_Defence, titleConfig.GetProperty<int> (PID.Defence));
		effect.Add (BuffEffectType.buff_effect_type_Change_Basic_Mag_Defence, titleConfig.GetProperty<int> (PID.Defence));
		effect.Add (BuffEffectType.buff_effect_type_Change_Basic_Max_HP, titleConfig.GetProperty<int> (PID.HP));
		return effect;
	}

}
