/*
 * Defines three kinds of bag item, props, skill pieces and hero souls, plus a summon slot widget.
 * Each item fills itself from a server item record and the config tables in Init and is stored in
 * BagDataManager's list for its kind. Server message handlers create items there, then re-sort the
 * list through each type's CompareTo, and most handlers then raise a system event so UI can
 * refresh. Souls also share static state: the server-sent generic soul count and a flag that lets
 * that pool count toward combining, both read by UpdateState. Lookups such as GetProp or GetSoul
 * scan the stored list linearly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Prop bag item. The GoodsList row supplies its prices, gift contents, target UI and effect
/// parameters.
/// </summary>
public class Prop : BagGoods, IComparable
{
    public PropType type;
    public int gold;
    public int diamond;
    public int useConsume;//花费物品ID(徽章)
    public int buyShopID;
    /// <summary>
    /// Replaced in Init by the GiftList column, with null as the requested default.
    /// </summary>
    public List<int[]> list = new List<int[]>();
    public string winID = string.Empty;

    public int hasEff = 0;
    public int EffectId = 0;
    public int EffectIdValue = 0;//特效所需数值
    public Prop()
    {

    }

    public Prop(HeroEraProto.CommonItemProp data)
    {
        Init(data);
    }

    //普通数据ID
    static readonly int[] normalDataTypeID = new int[]
        {
            104001,//Modifier值
            104002,//ParticleScale值
            104003,//Offset值
        };

    /// <summary>
    /// The identity fields come from the server record and are set before the config lookup. A prop
    /// whose ID has no GoodsList row therefore keeps its ID, count and goods type but gets no name,
    /// icon or prices. A param that is not a CommonItemProp is ignored. Exceptions are logged and
    /// leave the object partly filled.
    /// </summary>
    public override void Init(object param)
    {
        try
        {
            HeroEraProto.CommonItemProp data = param as HeroEraProto.CommonItemProp;

            if (data == null)
                return;

            onlyID = data.item_uid;
            ID = data.item_id;
            templateID = GetTemplateIDByID(ID); //用 ID 读表，GoodsList
            count = data.num;
            goodsType = GetTypeByID(ID);

            Property row = Config.instance.GetRow(Config.Table.GoodsList, ID);
            if (row == null)
            {
                Main.LogError(string.Format("Prop : {0} is no configed in table GoodsList", ID));
                return;
            }

            int nameID = row.GetProperty(PID.Name, 0);
            name = Config.instance.GetTextById(nameID);
            icon = row.GetProperty(PID.Icon, string.Empty);
            gold = row.GetProperty(PID.GoldBuyPrice, 0);
            diamond = row.GetProperty(PID.DiamondBuyPrice, 0);
            type = (PropType)row.GetProperty(PID.Type, 0);
            qualityType = (QualityType)row.GetProperty(PID.QualityType, 0);
            desID = row.GetProperty(PID.Des, 0);
            useConsume = row.GetProperty(PID.UseNeedItem, 0);
            buyShopID = row.GetProperty(PID.ShopID, 0);

            list = row.GetProperty(PID.GiftList, default(List<int[]>));
            winID = row.GetProperty(PID.toUI, string.Empty);

            hasEff = row.GetProperty(PID.HasEff, 0);
            // Defaults to -1 rather than 0 when the column is missing.
            EffectId = row.GetProperty(PID.EffectID, -1);
            EffectIdValue = row.GetProperty(PID.EffectValue, 0);
        }
        catch (System.Exception e)
        {
            Main.LogException(e);
        }
    }

    /// <summary>
    /// Builds a display-only record from a config ID, with uid 0 and count 1, then runs the normal
    /// Init on it.
    /// </summary>
    public override void Init(int id)
    {
        try
        {
            HeroEraProto.CommonItemProp data = new HeroEraProto.CommonItemProp();
            data.item_uid = 0;
            data.item_id = id;
            data.num = 1;
            Init(data);
        }
        catch (System.Exception e)
        {
            Main.LogException(e);
        }
    }

	/// <summary>
	/// Handles a batch item message. Only entries whose ID maps to BagGoodsType.Prop are stored,
	/// then the prop list is sorted once. Unlike SinglePropData, no update event is raised here.
	/// </summary>
	public static void CreateFromServer(Sellelio.Unity.Net.Client.ProtobufCommand comm)
	{
		try
		{
			HeroEraProto.Send_CommonItem_ToC msg = (HeroEraProto.Send_CommonItem_ToC)comm.Object;
			for(int i = 0; i < msg.common_item_arr.Count; ++i)
			{
				HeroEraProto.CommonItemProp data = msg.common_item_arr[i];
				BagGoodsType type = GetTypeByID(data.item_id);
				if(type == BagGoodsType.Prop)
				{
					BagDataManager.instance.Create<Prop>(BagGoodsType.Prop, data);
				}
			}
			SortProp();
		}
		catch (System.Exception e)
		{
			Main.LogException(e);
		}
	}

	public static void SinglePropData(Sellelio.Unity.Net.Client.ProtobufCommand comm)
	{
		try
		{
			HeroEraProto.CommonItemProp data = (HeroEraProto.CommonItemProp)comm.Object;

			BagGoodsType type = GetTypeByID(data.item_id);

			// Items of any other kind are ignored by this handler; a stored prop is followed by a
			// re-sort and the UpdateProp event.
			if(type == BagGoodsType.Prop)
			{
				// 将道具物品保存到背包
				Prop prop = BagDataManager.instance.Create<Prop>(BagGoodsType.Prop,data);
				
				SortProp();
				CSystemEventManager.Invoke(ESystemEventType.UpdateProp, null);

				//引导用， 获得物品( 强化石)
				if(prop.type == PropType.Material)
				{
					GuideMgr.instance.Next(GuideMgr.Evt.End);
				}
			}
		}
		catch (System.Exception e)
		{
			Main.LogException(e);
		}
	}

    /// <summary>
    /// Returns two strings: the name prefixed with its quality colour text, then the description
    /// text.
    /// </summary>
    public override string[] GetInfo()
    {
        string[] info = new string[2];

        info[0] = GetColorTextOfQualityType(qualityType) + name;
        info[1] = Config.instance.GetTextById(desID);

        return info;
    }

    /// <summary>
    /// Sorts the manager's prop list in place, so each element's CompareTo decides the order.
    /// </summary>
    public static void SortProp()
    {
        List<BagGoods> props = BagDataManager.instance.GetBagGoods(BagGoodsType.Prop);
        props.Sort();
    }

    /// <summary>
    /// Order: LevelBag props first, then by PropType ascending, then by higher quality first, then
    /// by ID ascending. For example, two props of the same type with qualities 3 and 1 compare as
    /// 1.CompareTo(3) = -1, so quality 3 comes first. A non-Prop argument yields -1. Exceptions are
    /// rethrown as a new Exception that carries only the original message.
    /// </summary>
    public int CompareTo(object obj)
    {
        try
        {
            Prop p = obj as Prop;

            if (p == null) return -1;

            if (type == PropType.LevelBag)
            {
                if (p.type == PropType.LevelBag)
                    return 0;

                return -1;
            }

            if (p.type == PropType.LevelBag)
                return 1;

            if (type == p.type)
            {
                if (qualityType == p.qualityType)
                    return ID.CompareTo(p.ID);
                else
                    return p.qualityType.CompareTo(qualityType);
            }
            else
            {
                return type.CompareTo(p.type);
            }
        }
        catch (System.Exception e)
        {
            throw new System.Exception(e.Message);
        }
    }

    /// <summary>
    /// Reads the Type column and casts the value to PropType.
    /// </summary>
    public static PropType GetPropType(int ID)
    {
        int type = Config.instance.GetColumn<int>(Config.Table.GoodsList, ID, PID.Type, 0);
        return (PropType)type;
    }

    /// <summary>
    /// 道具名字.
    /// </summary>
    /// <returns>The prop name.</returns>
    /// <param name="ID">道具id</param>
    public static string GetPropName(int ID)
    {
        int value = Config.Instance.GetColumn<int>(Config.Table.GoodsList, ID, PID.Name, 0);

        return Config.instance.GetTextById(value);
    }

    /// <summary>
    /// Returns the first prop in list order with this config ID, or null; further stacks with the
    /// same ID are never reached.
    /// </summary>
    public static Prop GetProp(int ID)
    {
        List<BagGoods> props = BagDataManager.instance.GetBagGoods(BagGoodsType.Prop);
        foreach (Prop p in props)
        {
            if (p.ID == ID)
                return p;
        }

        return null;
    }

    /// <summary>
    /// Looks a prop up by its server unique ID rather than its config ID; returns null when absent.
    /// </summary>
    public static Prop GetProp(long onlyID)
    {
        List<BagGoods> props = BagDataManager.instance.GetBagGoods(BagGoodsType.Prop);
        foreach (Prop p in props)
        {
            if (p.onlyID == onlyID)
                return p;
        }

        return null;
    }

    /// <summary>
    /// Full means 100 or more entries in the list; the quantities inside each stack do not count.
    /// </summary>
    public static bool CheckFull()
    {
        List<BagGoods> props = BagDataManager.instance.GetBagGoods(BagGoodsType.Prop);
        if (props.Count < 100)
            return false;

        return true;
    }

    public static int Num()
    {
        List<BagGoods> props = BagDataManager.instance.GetBagGoods(BagGoodsType.Prop);
        return props.Count;
    }

    public static int flowerCount
    {
        get
        {
            return GetSpecialPropCount(103001);//鲜花Id
        }
    }
    public static int speakerCount
    {
        get
        {
            return GetSpecialPropCount(103002);//广播Id
        }
    }
    /// <summary>
    /// Returns the count of the first stack with that ID, or 0 when the player has none.
    /// </summary>
    private static int GetSpecialPropCount(int ID)
    {
        Prop prop = GetProp(ID);
        if (prop == null)
            return 0;

        return prop.count;
    }

    /// <summary>
    /// 通过道具ID获取类型(普通数据(modifier，Offset点数大于等于(4个)时,需要用到特效参数))
    /// </summary>
    /// <returns>The normal data type by I.</returns>
    /// <param name="ID">道具ID</param>
    public static NormalDataType GetNormalDataTypeByID(int ID)
    {
        // Maps an ID to its index in normalDataTypeID cast to NormalDataType, e.g. 104002 gives
        // (NormalDataType)1; any other ID gives NoType.
        for (int i = 0; i < normalDataTypeID.Length; i++)
        {
            if (ID == normalDataTypeID[i])
            {
                return (NormalDataType)i;
            }
        }

        return NormalDataType.NoType;
    }
}

/// <summary>
/// Skill fragment bag item, filled from the GoodsList table like Prop but sorted only by count.
/// </summary>
public class SkillPiece : BagGoods, IComparable
{
    public PropType type;
    public int gold;

    public SkillPiece()
    {

    }

    public SkillPiece(HeroEraProto.CommonItemProp data)
    {
        Init(data);
    }

    /// <summary>
    /// Same flow as Prop.Init, except that gold is read from the SellPrice column. A missing row
    /// leaves the name, icon and description unset.
    /// </summary>
    public override void Init(object param)
    {
        try
        {
            HeroEraProto.CommonItemProp data = param as HeroEraProto.CommonItemProp;
            if (data == null) return;

            onlyID = data.item_uid;
            ID = data.item_id;
            templateID = GetTemplateIDByID(ID);
            count = data.num;
            goodsType = GetTypeByID(ID);

            Property row = Config.instance.GetRow(Config.Table.GoodsList, ID);
            if (row == null)
            {
                Main.LogError(string.Format("SkillPiece : {0} is no configed in table GoodsList", ID));
                return;
            }

            int nameID = row.GetProperty(PID.Name, 0);
            name = Config.instance.GetTextById(nameID);
            icon = row.GetProperty(PID.Icon, string.Empty);
            gold = row.GetProperty(PID.SellPrice, 0);
            type = (PropType)row.GetProperty(PID.Type, 0);
            qualityType = (QualityType)row.GetProperty(PID.QualityType, 0);
            desID = row.GetProperty(PID.Des, 0);
        }
        catch (System.Exception e)
        {
            Main.LogException(e);
        }
    }

    public override void Init(int id)
    {
        try
        {
            HeroEraProto.CommonItemProp data = new HeroEraProto.CommonItemProp();
            data.item_uid = 0;
            data.item_id = id;
            data.num = 1;
            Init(data);
        }
        catch (System.Exception e)
        {
            Main.LogException(e);
        }
    }

    /// <summary>
    /// Registers the batch handler (18, 37) and the single-item handler (18, 38); skill piece
    /// messages are not stored until this has run.
    /// </summary>
    public static void InitNetwork()
    {
		MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(18, 37, CreateFromServer);

		MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(18, 38, SingleSkillPieceData);
    }

    /// <summary>
    /// Unlike the Prop and Soul batch handlers, this stores every entry as a skill piece without
    /// checking its goods type.
    /// </summary>
    static void CreateFromServer(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        try
        {
            HeroEraProto.Send_CommonItem_ToC msg = (HeroEraProto.Send_CommonItem_ToC)comm.Object;
            foreach (HeroEraProto.CommonItemProp data in msg.common_item_arr)
            {
                BagDataManager.instance.Create<SkillPiece>(BagGoodsType.SkillPiece, data);
            }

            SortSkillPiece();
        }
        catch (System.Exception e)
        {
            Main.LogException(e);
        }
    }

    /// <summary>
    /// Stores one piece, re-sorts, and raises UpdateSkillPiece so views can refresh.
    /// </summary>
    static void SingleSkillPieceData(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        try
        {
            HeroEraProto.CommonItemProp data = (HeroEraProto.CommonItemProp)comm.Object;

            SkillPiece piece = BagDataManager.instance.Create<SkillPiece>(BagGoodsType.SkillPiece, data);

            SortSkillPiece();
            CSystemEventManager.Invoke(ESystemEventType.UpdateSkillPiece, null);
        }
        catch (System.Exception e)
        {
            Main.LogException(e);
        }
    }

    public override string[] GetInfo()
    {
        string[] info = new string[2];

        info[0] = GetColorTextOfQualityType(qualityType) + name;
        info[1] = Config.instance.GetTextById(desID);

        return info;
    }

    public static void SortSkillPiece()
    {
        List<BagGoods> skillpieces = BagDataManager.instance.GetBagGoods(BagGoodsType.SkillPiece);
        skillpieces.Sort();
    }

    /// <summary>
    /// Ascending by count, so smaller stacks come first, e.g. counts 2 and 7 give -1. Equal counts
    /// compare as 0, and a non-SkillPiece argument yields -1.
    /// </summary>
    public int CompareTo(object obj)
    {
        try
        {
            SkillPiece p = obj as SkillPiece;

            if (p == null)
                return -1;

            return count.CompareTo(p.count);
        }
        catch (System.Exception e)
        {
            throw new System.Exception(e.Message);
        }
    }

    public static SkillPiece GetSkillPiece(int ID)
    {
        List<BagGoods> skillpieces = BagDataManager.instance.GetBagGoods(BagGoodsType.SkillPiece);
        foreach (SkillPiece sp in skillpieces)
        {
            if (sp.ID == ID)
                return sp;
        }

        return null;
    }

    public static SkillPiece GetSkillPiece(long onlyID)
    {
        List<BagGoods> skillpieces = BagDataManager.instance.GetBagGoods(BagGoodsType.SkillPiece);
        foreach (SkillPiece sp in skillpieces)
        {
            if (sp.onlyID == onlyID)
                return sp;
        }

        return null;
    }

    /// <summary>
    /// Same rule as for props: 100 or more entries means full.
    /// </summary>
    public static bool CheckFull()
    {
        List<BagGoods> skillpieces = BagDataManager.instance.GetBagGoods(BagGoodsType.SkillPiece);
        if (skillpieces.Count < 100)
            return false;

        return true;
    }

    public static int Num()
    {
        List<BagGoods> skillpieces = BagDataManager.instance.GetBagGoods(BagGoodsType.SkillPiece);
        return skillpieces.Count;
    }
}

/// <summary>
/// Hero soul bag item. Its state says whether enough souls are held to combine them into the hero.
/// </summary>
public class Soul : BagGoods, IComparable
{
    public SoulState state;
    public int lev;
    public int gold;
    public int diamond;
    public int combineCount;
    /// <summary>
    /// Shared by every soul; change it only through UseGenericSoul so the states are recomputed.
    /// </summary>
    static bool useGenericSoul = false;
    /// <summary>
    /// Size of the pooled generic souls, written by GenericSoulData from the server.
    /// </summary>
    public static int genericSoulCount = 0;
    /// <summary>
    /// Cache for SimulateHero, built on first use.
    /// </summary>
    Hero hero;

    public Soul()
    {

    }

    public Soul(HeroEraProto.CommonItemProp data)
    {
        Init(data);
    }

    /// <summary>
    /// Acts only on a real change: it recomputes every stored soul's state, re-sorts the list so
    /// the new states take effect in CompareTo, then raises UpdateSoul.
    /// </summary>
    public static bool UseGenericSoul
    {
        get { return useGenericSoul; }
        set
        {
            if (useGenericSoul != value)
            {
                useGenericSoul = value;
                List<BagGoods> souls = BagDataManager.instance.GetBagGoods(BagGoodsType.Soul);
                foreach (Soul sp in souls)
                {
                    sp.UpdateState();
                }
                souls.Sort();

                CSystemEventManager.Invoke(ESystemEventType.UpdateSoul, null);
            }
        }
    }

    /// <summary>
    /// The HeroSoul row must exist and supplies the level, quality and prices. The icon, name and
    /// description come from HeroTemplate by templateID. The quality type and the number of souls
    /// needed to combine come from HeroQuality by qualityID. A missing HeroSoul row returns before
    /// UpdateState, so state keeps its default.
    /// </summary>
    public override void Init(object param)
    {
        try
        {
            HeroEraProto.CommonItemProp data = param as HeroEraProto.CommonItemProp;
            if (data == null) return;

            onlyID = data.item_uid;
            ID = data.item_id;
            templateID = GetTemplateIDByID(ID);
            goodsType = GetTypeByID(ID);
            count = data.num;

            Property row = Config.instance.GetRow(Config.Table.HeroSoul, ID);
            if (row == null)
            {
                Main.LogError(string.Format("Soul : {0} is no configed in table HeroSoul", ID));
                return;
            }
            int resID = Config.Instance.GetColumn<int>(Config.Table.HeroTemplate, templateID, PID.Resource, 0);
            icon = resID.ToString();
            int nameID = Config.Instance.GetColumn<int>(Config.Table.HeroTemplate, templateID, PID.Name, 0);
            name = Config.instance.GetTextById(nameID) + Config.instance.GetTextById(13003);
            desID = Config.Instance.GetColumn<int>(Config.Table.HeroTemplate, templateID, PID.Des, 0);

            lev = row.GetProperty(PID.Level, 0);
            qualityID = row.GetProperty(PID.Quality, 0);
            qualityType = (QualityType)Config.Instance.GetColumn<int>(Config.Table.HeroQuality, qualityID, PID.Type, 0);
            gold = row.GetProperty(PID.SoulSaleGold, 0);
            diamond = row.GetProperty(PID.SoulBuyNeedDiamond, 0);
            combineCount = Config.Instance.GetColumn<int>(Config.Table.HeroQuality, qualityID, PID.CombinSoulNum, 0);


            UpdateState();
        }
        catch (System.Exception e)
        {
            Main.LogException(e);
        }
    }

    /// <summary>
    /// Without generic souls, the state is Combine once count reaches combineCount. With them, the
    /// player must own at least half of combineCount (integer division) and own plus generic must
    /// reach combineCount. For example, with combineCount 10 and genericSoulCount 10, count 5 gives
    /// Combine but count 4 gives NoCombine.
    /// </summary>
    public override void UpdateState()
    {
        base.UpdateState();
        if (useGenericSoul)
        {
            if (count >= combineCount / 2)
            {
                if ((count + genericSoulCount) >= combineCount)
                    state = SoulState.Combine;
                else
                    state = SoulState.NoCombine;
            }
            else
            {
                state = SoulState.NoCombine;
            }
        }
        else
        {
            if (count >= combineCount)
            {
                state = SoulState.Combine;
            }
            else
            {
                state = SoulState.NoCombine;
            }
        }
    }

    public override void Init(int id)
    {
        try
        {
            HeroEraProto.CommonItemProp data = new HeroEraProto.CommonItemProp();
            data.item_uid = 0;
            data.item_id = id;
            data.num = 1;
            Init(data);
        }
        catch (System.Exception e)
        {
            Main.LogException(e);
        }
    }

    /// <summary>
    /// Only the generic soul count handler is registered here; CreateFromServer and SingleSoulData
    /// are public and are not registered by this method.
    /// </summary>
    public static void InitNetwork()
    {
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(18, 19, GenericSoulData);
    }

	public static void CreateFromServer(Sellelio.Unity.Net.Client.ProtobufCommand comm)
	{
		try
		{
			HeroEraProto.Send_CommonItem_ToC msg = (HeroEraProto.Send_CommonItem_ToC)comm.Object;
			foreach (HeroEraProto.CommonItemProp data in msg.common_item_arr)
			{
				BagGoodsType type = GetTypeByID(data.item_id);
				if (type == BagGoodsType.Soul)
				{
					BagDataManager.instance.Create<Soul>(BagGoodsType.Soul, data);
				}
			}

			SortSoul();
		}
		catch (System.Exception e)
		{
			Main.LogException(e);
		}
	}

	public static void SingleSoulData(Sellelio.Unity.Net.Client.ProtobufCommand comm)
	{
		try
		{
			HeroEraProto.CommonItemProp data = (HeroEraProto.CommonItemProp)comm.Object;

			BagGoodsType type = GetTypeByID(data.item_id);

			if (type == BagGoodsType.Soul) // 如果不是将军灵魂则不存在背包
			{
				// 将道具物品保存到背包
				Soul soul = BagDataManager.instance.Create<Soul>(BagGoodsType.Soul, data);

				SortSoul();
				CSystemEventManager.Invoke(ESystemEventType.UpdateSoul, null);
			}
		}
		catch (System.Exception e)
		{
			Main.LogException(e);
		}
	}

    /// <summary>
    /// Only stores the new pool size and raises UpdateGenericSoul; the souls' stored states are not
    /// recomputed in this handler.
    /// </summary>
    static void GenericSoulData(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        try
        {
            HeroEraProto.Send_Common_Soul_ToC data = (HeroEraProto.Send_Common_Soul_ToC)comm.Object;
            if (data == null) return;

            genericSoulCount = data.num;
            CSystemEventManager.Invoke(ESystemEventType.UpdateGenericSoul, null);
        }
        catch (System.Exception e)
        {
            Main.LogException(e);
        }
    }

    /// <summary>
    /// Sends a combine request as message (16, 8), with is_select set to 1 when generic souls may
    /// be used.
    /// </summary>
    public static void SendCombineDataToServer(long onlyID)
    {
        HeroEraProto.HeroCompose content = new HeroEraProto.HeroCompose();
        content.item_uid = onlyID;
        content.is_select = useGenericSoul ? 1 : 0;
        MonoSingleton<CNetworkManager>.Instance().SendMessage<HeroEraProto.HeroCompose>(content, 16, 8);
    }

    /// <summary>
    /// Builds a preview hero from the soul's template, level and quality at zero experience. It is
    /// cached on first call, so later changes to this soul's fields are not reflected.
    /// </summary>
    public Hero SimulateHero()
    {
        if (hero == null)
        {
            HeroEraProto.Hero data = new HeroEraProto.Hero();
            data.recruit_id = (int)onlyID;
            data.template_id = templateID;
            data.level = lev;
            data.exp = 0;
            data.quality = qualityID;
            data.lock_flag = false;

            hero = new Hero();
            hero.Init(data);
        }

        return hero;
    }

    public override string[] GetInfo()
    {
        string[] info = new string[2];

        info[0] = GetColorTextOfQualityType(qualityType) + name;
        info[1] = Config.instance.GetTextById(desID);

        return info;
    }

    public static void SortSoul()
    {
        List<BagGoods> hero = BagDataManager.instance.GetBagGoods(BagGoodsType.Soul);
        hero.Sort();
    }

    /// <summary>
    /// Orders by state enum value first, then by higher quality first, then by ID ascending. A
    /// non-Soul argument yields -1.
    /// </summary>
    public int CompareTo(object obj)
    {
        try
        {
            Soul e = obj as Soul;

            if (e == null)
                return -1;

            if (state == e.state)
            {
                if (qualityType == e.qualityType)
                    return ID.CompareTo(e.ID);
                else
                    return e.qualityType.CompareTo(qualityType);
            }
            else
            {
                return state.CompareTo(e.state);
            }
        }
        catch (System.Exception e)
        {
            throw new System.Exception(e.Message);
        }
    }

    public static Soul GetSoul(int ID)
    {
        List<BagGoods> souls = BagDataManager.instance.GetBagGoods(BagGoodsType.Soul);
        foreach (Soul s in souls)
        {
            if (s.ID == ID)
                return s;
        }

        return null;
    }

    /// <summary>
    /// Looks a soul up by its server unique ID; returns null when absent.
    /// </summary>
    public static Soul GetSoul(long onlyID)
    {
        List<BagGoods> souls = BagDataManager.instance.GetBagGoods(BagGoodsType.Soul);
        foreach (Soul s in souls)
        {
            if (s.onlyID == onlyID)
                return s;
        }

        return null;
    }

    public static int Num()
    {
        List<BagGoods> souls = BagDataManager.instance.GetBagGoods(BagGoodsType.Soul);
        return souls.Count;
    }

    /// <summary>
    /// Reads the Class column of HeroTemplate for a template ID and casts it, with 0 as the default
    /// when missing.
    /// </summary>
    public static HeroProfession GetProfession(int templateID)
    {
        int profession = Config.Instance.GetColumn<int>(Config.Table.HeroTemplate, templateID, PID.Class, 0);
        return (HeroProfession)profession;
    }

}

/// <summary>
/// Summon slot widget. Its setters push values straight into child sprites and labels, so they must
/// not be used before OnInit has found those children.
/// </summary>
public class SummonItem : WinItem
{
    UISprite icon;
    UISprite quality;
    UILabel name;
    UILabel count;
    UISprite piece;
    public UISprite profession;
    Transform objs;

    /// <summary>
    /// A null or empty name hides the icon instead of setting a blank sprite.
    /// </summary>
    public string Icon { set { if (string.IsNullOrEmpty(value)) icon.enabled = false; else { icon.enabled = true; Parent.DAtlas.SetSprite(icon, value); } } }
    public string Quality { set { quality.spriteName = value; } }
    public string Name { set { name.text = value; } }
    public string Count { set { count.text = value; } }
    public string Piece { set { Parent.DAtlas.SetSprite(piece, value); } }
    public bool ShowPiece { set { piece.enabled = value; } }
    /// <summary>
    /// Relies on Unity's object truth test, so a missing or destroyed sprite is skipped.
    /// </summary>
    public string Profession { set { if (profession) profession.spriteName = value; } }

    public bool ShowOthers { set { objs.gameObject.SetActive(value); } }


    /// <summary>
    /// Every child is looked up under the "Objs" node; a missing child makes the GetComponent chain
    /// throw.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        objs = transform.FindChild("Objs");
        icon = objs.FindChild("Icon").GetComponent<UISprite>();
        quality = objs.FindChild("Quality").GetComponent<UISprite>();
        piece = objs.FindChild("Piece").GetComponent<UISprite>();
        count = objs.FindChild("Num").GetComponent<UILabel>();
        profession = objs.FindChild("Class").GetComponent<UISprite>();

    }
}
