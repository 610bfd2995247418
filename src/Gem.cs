/*
 * Manages gem items in the bag: their config-derived fields, the network handlers that build and
 * update them, and the capacity checks. Messages registered in InitNetwork reach the static
 * handlers, which create or re-initialise Gem objects through BagDataManager, re-sort the gem list
 * with CompareTo and raise system events. The static maxNum is shared by every gem, and CheckFull
 * and CheckAdd compare the bag's gem count against it. InitNetwork must run before those messages
 * arrive.
 */
using System;
using System.Collections.Generic;
using Sellelio.Common;
using Sellelio.Unity.Net.Client;
using Sellelio.Unity.Net.Account;
using HeroEraProto;

public class Gem : BagGoods, IComparable
{
	public GemType type;
	public int effectID;
	public int effectValue;
	public int gold;
	public int synthesisID;

	/// <summary>
	/// Gem capacity shared by all gems. It is 20 until the server's full gem list or a size update
	/// overwrites it.
	/// </summary>
	private static int maxNum = 20;

	public Gem(){}
	public Gem(StoneItemInfo data){ Init(data); }

	/// <summary>
	/// Fills the gem from a StoneItemInfo; a null or other param leaves it untouched. Identity
	/// fields are set before the config lookup, so an ID missing from the Gem table leaves onlyID,
	/// ID and goodsType set but every config field at its default. Exceptions are logged, not
	/// rethrown.
	/// </summary>
	public override void Init(System.Object param)
	{
		try
		{
			StoneItemInfo info = param as StoneItemInfo;
			if(info == null) return;

			this.onlyID = info.item_uid;
			this.ID = info.item_id;
			this.goodsType = BagGoods.GetTypeByID(ID);
			Property pro = Config.instance.GetRow(Config.Table.Gem, ID);
			if(pro == null)
			{
				Main.LogError(string.Format("Gem : {0} is no configed in table Gem", ID));
				return;
			}
			int _type = pro.GetProperty(PID.Type, 1);
			type = (GemType)_type;
			int _name = pro.GetProperty(PID.NameID, 0);
			name = Config.instance.GetTextById(_name);
			icon = pro.GetProperty(PID.Icon, string.Empty);
			desID = pro.GetProperty(PID.DesID, 0);
			qualityType = (QualityType)pro.GetProperty(PID.Quality, 0);

			effectID = pro.GetProperty(PID.EffectID, 0);
			effectValue = pro.GetProperty(PID.EffectParam, 0);
			gold = pro.GetProperty(PID.Price, 0);
			synthesisID = pro.GetProperty(PID.SynthesisID, 0);
		}
		catch(Exception ex)
		{
			Main.LogException(ex);
		}
	}

	public override void Init(int id)
	{
		StoneItemInfo info = new StoneItemInfo();
		info.item_uid = 0;
		info.item_id = id;

		Init(info);
	}

	/// <summary>
	/// Previews the gem this one combines into by creating a fresh item from synthesisID. Returns
	/// null when synthesisID is 0 or when the created item is not a Gem.
	/// </summary>
	public Gem SimulateEvolveGem()
	{
		if(synthesisID == 0) return null;
		
		Gem gem = BagDataManager.instance.Create<BagGoods>(synthesisID) as Gem;
		
		return gem;
	}

	#region Network
	/// <summary>
	/// The combine reply is bound to the same code pair, 18 and 28, that SendConbineToServer sends
	/// on.
	/// </summary>
	public static void InitNetwork()
	{
		CNetworkManager.Instance().RegistMessageEventHandle(18, 27, CreateFromServer);
		CNetworkManager.Instance().RegistMessageEventHandle(18, 34, SingleGemData);
		CNetworkManager.Instance().RegistMessageEventHandle(18, 28, GemCombineData);
		CNetworkManager.Instance().RegistMessageEventHandle(18, 33, UpdateGemMaxNum);
	}
	private static void CreateFromServer(ProtobufCommand comm)
	{
		try
		{
			SendAllStoneItemInfo info = (SendAllStoneItemInfo)comm.Object;

			maxNum = info.packet_size;
			foreach(StoneItemInfo item in info.stone_item)
			{
				BagDataManager.instance.Create<Gem>(BagGoodsType.Gem, item);
			}
			SortGem();
		}
		catch(Exception ex)
		{
			Main.LogException(ex);
		}
	}
	private static void SingleGemData(ProtobufCommand comm)
	{
		try
		{
			StoneItemInfo info = (StoneItemInfo)comm.Object;

			Gem newGem = BagDataManager.instance.Create<Gem>(BagGoodsType.Gem, info);
			SortGem();
			CSystemEventManager.Invoke(ESystemEventType.UpdateGem);
			GuideMgr.instance.Next(GuideMgr.Evt.End);
		}
		catch(Exception ex)
		{
			Main.LogException(ex);
		}
	}
	private static void GemCombineData(ProtobufCommand comm)
	{
		try
		{
			RequsetUpLevGemStoneRet info = (RequsetUpLevGemStoneRet)comm.Object;
			
			// A reply whose is_seccuss is anything but 1 is ignored without any event.
			if(info.is_seccuss == 1)
			{
				Gem gem = Gem.GetGem(info.item_uid);
				if(gem == null) return;

				// The gem is upgraded in place. The same object is re-initialised with synthesisID
				// as its item ID and keeps its unique ID, so existing references see the new type,
				// quality and effect.
				StoneItemInfo stoneInfo = new StoneItemInfo();
				stoneInfo.item_uid = gem.onlyID;
				stoneInfo.item_id = gem.synthesisID;
				gem.Init(stoneInfo);

				SortGem();

				CSystemEventManager.Invoke(ESystemEventType.UpdateGem);
				CSystemEventManager.Invoke(ESystemEventType.GemCombine);
			}
		}
		catch(Exception ex)
		{
			Main.LogException(ex);
		}
	}
	public static void UpdateGemMaxNum(ProtobufCommand comm)
	{
		try
		{
			UpdateStonePacketSize args = (UpdateStonePacketSize)comm.Object;
			
			maxNum = args.packet_size;
			CSystemEventManager.Invoke(ESystemEventType.UpdateGem);
		}
		catch(Exception ex)
		{
			Main.LogException(ex);
		}
	}
	public static void SendConbineToServer(long gemOnlyID, List<long> onlyIDs)
	{
		RequsetUpLevGemStone args = new RequsetUpLevGemStone();

		args.item_uid = gemOnlyID;

		for(int i = 0; i < onlyIDs.Count; ++i)
		{
			StoneItemArr arr = new StoneItemArr();
			arr.item_uid = onlyIDs[i];

			args.item_arr.Add(arr);
		}

		CNetworkManager.Instance().SendMessage(args, 18, 28);
	}
	#endregion

	public override string[] GetInfo()
	{
		string[] infos = new string[2];

		infos[0] = BagGoods.GetColorTextOfQualityType(qualityType) + this.name;
		infos[1] = GetAttributeInfo();

		return infos;
	}

	private static void SortGem()
	{
		List<BagGoods> goods = BagDataManager.instance.GetBagGoods(BagGoodsType.Gem);
		
		goods.Sort();
	}

	/// <summary>
	/// Orders higher quality first, then ascending item ID. For this quality 3 and other quality 1,
	/// gem.qualityType.CompareTo(this.qualityType) is negative, so this gem comes first. A non-Gem
	/// argument returns -1.
	/// </summary>
	public int CompareTo(object obj)
	{
		try
		{
			Gem gem = (obj as Gem);
			if(gem == null) return -1;

			if(this.qualityType == gem.qualityType)
				return this.ID.CompareTo(gem.ID);
			else
				return gem.qualityType.CompareTo(this.qualityType);
		}
		catch(Exception ex)
		{
			throw new Exception(ex.Message);
		}
	}

	public static Gem GetGem(long onlyID)
	{
		List<BagGoods> goods = BagDataManager.instance.GetBagGoods(BagGoodsType.Gem);

		foreach(Gem gem in goods)
		{
			if(gem.onlyID == onlyID)
			{
				return gem;
			}
		}

		return null;
	}

	public static GemType GetGemType(int ID)
	{
		Property pro = Config.instance.GetRow(Config.Table.Gem, ID);
		if(pro == null)
		{
			Main.LogError(string.Format("Gem : {0} is no configed in table Gem", ID));
			return GemType.Max;
		}
		int _type = pro.GetProperty(PID.Type, 1);
		return (GemType)_type;
	}

	public static int[] GetGemEffect(int ID)
	{
		Property pro = Config.instance.GetRow(Config.Table.Gem, ID);
		int[] effect = new int[2];
		if(pro == null)
		{
			Main.LogError(string.Format("Gem : {0} is no configed in table Gem", ID));
			return effect;
		}
		int _effectID = pro.GetProperty(PID.EffectID, 0);
		int _effectValue = pro.GetProperty(PID.EffectParam, 0);
		effect[0] = _effectID;
		effect[1] = _effectValue;
		return effect;
	}

	/// <summary>
	/// For the four listed types the value is divided by 100 and shown with a percent sign, so 1250
	/// becomes "12.5%". Other types show the raw integer. The result fills placeholder {0} of the
	/// text found by desID.
	/// </summary>
	public string GetAttributeInfo()
	{
		string value = string.Empty;
		switch(type)
		{
		case GemType.DeBash:
		case GemType.BashDamage:
		case GemType.PVPOutput:
		case GemType.PVPInput:
			value = string.Format("{0}%", effectValue / 100f);
			break;
		default:
			value = string.Format("{0}", effectValue);
			break;
		}
		return string.Format(Config.instance.GetTextById(desID), value);
	}

	public static int MaxNum{get{return maxNum;}}
	public static int Num()
	{
		List<BagGoods> gems = BagDataManager.instance.GetBagGoods(BagGoodsType.Gem);
		return gems.Count;
	}

	public static bool CheckFull()
	{
		int gemNum = Num();
		
		if(gemNum >= maxNum)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Returns true only when count more gems still fit. With 18 gems, maxNum 20 and count 3, the
	/// total of 21 exceeds 20, so a tip is shown and false is returned without waiting for the
	/// player's answer.
	/// </summary>
	public static bool CheckAdd(int count)
	{
		int gemNum = Num() + count;
		
		if(gemNum > maxNum)
		{
			// When CanBuyGemNum is 0 or less, confirming only opens the gem sale window. Otherwise
			// confirming requests shop good 7004 once, and declining opens that sale window.
			if(ShopDataManager.instance.CanBuyGemNum() <= 0)
			{
				UITipManager.Instance().ShowTip(17003, (sure)=>{if (sure){
							UIManager.Instance().OpenWindow(WinID.UILeague);
							UIManager.Instance().OpenWindow(WinID.UIMain);
							UIManager.Instance().OpenWindow(WinID.UISale, null, UISaleType.Gems);
						}}, null, null, null, 3f);
			}
			else
			{
				UITipManager.Instance().ShowTip(15010, (sure)=>{
					if (sure) {
						ShopDataManager.instance.RequstBuyGood(7004, 1); 
					} else {
						UIManager.Instance().OpenWindow(WinID.UILeague);
						UIManager.Instance().OpenWindow(WinID.UIMain);
						UIManager.Instance().OpenWindow(WinID.UISale, null, UISaleType.Gems);
					}}, Config.instance.GetTextById(30505), Config.instance.GetTextById(13014), null, 3f);
			}

			return false;
		}
		
		return true;
	}
}
