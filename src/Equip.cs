/*
 * Equipment item in the bag. It is built from a server EquipPropS1 message or from an id, reads
 * its EquipTemplate row for name, prices, quality and type, derives gem-slot codes from quality,
 * and computes attack, defence or life from level. Static handlers registered by InitNetwork
 * receive server replies, find the equip in BagDataManager by unique id, change its level,
 * position or gems, re-sort the list and raise system events, refreshing formation data when the
 * item is worn. Static Send methods build the matching requests, and the remaining statics count
 * and query the equip list that CompareTo orders.
 */
using System.Collections.Generic;

public class Equip : BagGoods, System.IComparable
{
    public EquipType type;
    public int gold = 0;
    public int diamond = 0;
    public int lev = 0;
    public int phyAttack = 0;
    public int magAttack = 0;
    public int phyDefence = 0;
    public int magDefence = 0;
    public int life = 0;
    public int teamPos = 0;
    /// <summary>
    /// Init replaces this array according to quality. EquipOpenHole turns a -1 into 0, and any
    /// positive entry is a gem item id counted by GetGemNumByQuality.
    /// </summary>
    int[] gems = new int[3]; //0-空 -1-未开孔 -2-无孔
    /// <summary>
    /// Returns the live array rather than a copy, so writes through Gems, as in EquipOpenHole,
    /// change this equip's slots directly.
    /// </summary>
    public int[] Gems
    {
        get { return gems; }
    }

    public Equip()
    {

    }

    //用于背包
    public Equip(HeroEraProto.EquipPropS1 data)
    {
        // Goes through Init(object), so a null message leaves every field at its default.
        Init(data);
    }

    public override void Init(object param)
    {
        try
        {
            // A parameter of any other type casts to null, and Init returns with nothing set.
            HeroEraProto.EquipPropS1 data = param as HeroEraProto.EquipPropS1;
            if (data == null)
            {
                return;
            }

            onlyID = data.item_uid;
            ID = data.item_id;
            // Bag equips never stack: each instance counts as one and is told apart by onlyID.
            count = 1;
            templateID = GetTemplateIDByID(ID);
            goodsType = GetTypeByID(ID);
            lev = (int)data.lev;
            teamPos = (int)data.pos;
            // The template row is looked up by templateID, not by the item ID used for the bag.
            Property p = Config.instance.GetRow(Config.Table.EquipTemplate, templateID);
            if (p == null)
            {
                Main.LogError(string.Format("Equip : {0} is no configed in table EquipTemplate", templateID));
                return;
            }
            int nameID = p.GetProperty<int>(PID.Name, 0);
            name = Config.instance.GetTextById(nameID);
            icon = p.GetProperty<string>(PID.Icon, string.Empty);
            desID = p.GetProperty<int>(PID.Des, 0);
            gold = p.GetProperty<int>(PID.GoldSellPrice, 0);
            diamond = p.GetProperty<int>(PID.EquipDiamondBuyPrice, 0);
            qualityType = (QualityType)p.GetProperty<int>(PID.Quality, 0);
            // Quality decides how many slots can ever be opened. White, Green and unlisted
            // qualities get none, Blue gets one, Purple two, and Orange and Red three. Slots that
            // can be opened start at -1 until the server opens them.
            switch (qualityType)
            {
                case QualityType.White:
                    gems = new int[] { -2, -2, -2 };
                    break;
                case QualityType.Green:
                    gems = new int[] { -2, -2, -2 };
                    break;
                case QualityType.Blue:
                    gems = new int[] { -1, -2, -2 };
                    break;
                case QualityType.Purple:
                    gems = new int[] { -1, -1, -2 };
                    break;
                case QualityType.Orange:
                    gems = new int[] { -1, -1, -1 };
                    break;
                case QualityType.Red:
                    gems = new int[] { -1, -1, -1 };
                    break;
                default:
                    gems = new int[] { -2, -2, -2 };
                    break;
            }
            // Stones from the server fill slots in order from index 0, replacing the quality code
            // with the stone's item id; for a Purple equip with one stone id 7 the array becomes
            // {7,-1,-2}.
            for (int i = 0; i < data.stone_arr.Count; i++)
            {
                gems[i] = data.stone_arr[i].item_id;
            }
            int _type = p.GetProperty<int>(PID.Type, 0);
            // A type of 0 ends Init before any stat is computed, leaving type and all attack,
            // defence and life values at their defaults.
            if (_type == 0)
            {
                return;
            }
            type = (EquipType)_type;

            // StrengthenStep is the per-level growth that AddValue adds to each base stat.
            int step = p.GetProperty<int>(PID.StrengthenStep, 0);
            switch (type)
            {
                case EquipType.Weapon:
                    phyAttack = AddValue(lev, p.GetProperty<int>(PID.PhyAttack, 0), step);
                    magAttack = AddValue(lev, p.GetProperty<int>(PID.MagAttack, 0), step);
                    break;
                case EquipType.Defence:
                    phyDefence = AddValue(lev, p.GetProperty<int>(PID.PhyDefence, 0), step);
                    magDefence = AddValue(lev, p.GetProperty<int>(PID.MagDefence, 0), step);
                    break;
                case EquipType.Jewelry:
                    life = AddValue(lev, p.GetProperty<int>(PID.HP, 0), step);
                    break;
            }
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }

    /// <summary>
    /// Stat growth is linear from the template base. For base 50, step 5 and level 3 it returns 50
    /// + 3*5 = 65. A base of 0 stays 0 at every level, so a stat the template does not give never
    /// appears through strengthening.
    /// </summary>
    private int AddValue(int lev, int startValue, int step)
    {
        if (startValue == 0)
        {
            return 0;
        }
        else
        {
            return startValue + lev * step;
        }
    }

    //临时装备数据
    public override void Init(int id)
    {
        try
        {
            // Wraps the id in a fresh message at level 1, position 0 and unique id 0, so it passes
            // through the same path as server data. The result is not worn and carries no stones.
            HeroEraProto.EquipPropS1 data = new HeroEraProto.EquipPropS1();
            data.item_uid = 0;
            data.item_id = id;
            data.num = 1;
            data.lev = 1;
            data.pos = 0;
            Init(data);
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }

    /// <summary>
    /// Recomputes only the stat fields matching the current type. It does not store lev, so callers
    /// set the lev field themselves, which CompareTo and GetStrengConsume read. Types other than
    /// Weapon, Defence and Jewelry leave stats unchanged.
    /// </summary>
    void UpdateByLev(int lev)
    {
        Property p = Config.instance.GetRow(Config.Table.EquipTemplate, templateID);
        if (p == null)
        {
            Main.LogError(string.Format("Equip : {0} is no configed in table EquipTemplate", templateID));
            return;
        }
        int step = p.GetProperty<int>(PID.StrengthenStep, 0);
        switch (type)
        {
            case EquipType.Weapon:
                phyAttack = AddValue(lev, p.GetProperty<int>(PID.PhyAttack, 0), step);
                magAttack = AddValue(lev, p.GetProperty<int>(PID.MagAttack, 0), step);
                break;
            case EquipType.Defence:
                phyDefence = AddValue(lev, p.GetProperty<int>(PID.PhyDefence, 0), step);
                magDefence = AddValue(lev, p.GetProperty<int>(PID.MagDefence, 0), step);
                break;
            case EquipType.Jewelry:
                life = AddValue(lev, p.GetProperty<int>(PID.HP, 0), step);
                break;
        }
    }

    /// <summary>
    /// Builds a preview equip from a template id rather than an item id. ID and onlyID are not set
    /// here, and gems keep the initial all-zero array, meaning every slot reads as open and empty.
    /// Returns null when the template row is missing or its type is 0.
    /// </summary>
    static public Equip SimulateEquip(int templateID, int lev)
    {
        Equip equip = new Equip();
        equip.templateID = templateID;
        equip.count = 1;
        equip.goodsType = BagGoodsType.Equip;
        equip.lev = lev;
        equip.teamPos = 0;
        Property p = Config.instance.GetRow(Config.Table.EquipTemplate, templateID);
        if (p == null)
        {
            Main.LogError(string.Format("Equip : {0} is no configed in table EquipTemplate", templateID));
            return null;
        }
        int nameID = p.GetProperty<int>(PID.Name, 0);
        equip.name = Config.instance.GetTextById(nameID);
        equip.icon = p.GetProperty<string>(PID.Icon, string.Empty);
        equip.gold = p.GetProperty<int>(PID.GoldSellPrice, 0);
        equip.diamond = p.GetProperty<int>(PID.EquipDiamondBuyPrice, 0);
        equip.qualityType = (QualityType)p.GetProperty<int>(PID.Quality, 0);
        int _type = p.GetProperty<int>(PID.Type, 0);
        if (_type == 0)
        {
            return null;
        }
        equip.type = (EquipType)_type;
        equip.desID = p.GetProperty<int>(PID.Des, 0);

        // Uses the same level formula as Init, so the preview shows the stats a bag item of this
        // template would have at lev.
        equip.UpdateByLev(lev);

        return equip;
    }

    /// <summary>
    /// Must run before any equip message arrives, since the static handlers below are reached only
    /// through these registrations under main code 18.
    /// </summary>
    static public void InitNetwork()
    {
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(18, 2, new MsgHandle(CreateFromServer), -1f, null);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(18, 14, new MsgHandle(SingleEquipData), -1f, null);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(18, 5, new MsgHandle(EquipLevUpdate), -1f, null);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(18, 20, new MsgHandle(DressEquipData), -1f, null);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(18, 23, new MsgHandle(StrengEquipData), -1f, null);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(18, 26, new MsgHandle(OneBtnStrengEquip), -1f, null);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(18, 32, new MsgHandle(EquipGemUpdate), -1f, null);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(18, 35, new MsgHandle(EquipOpenHole), -1f, null);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(18, 30, new MsgHandle(EquipInsertGem), -1f, null);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(18, 31, new MsgHandle(EquipRemoveGem), -1f, null);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(18, 29, new MsgHandle(EquipCombineGem), -1f, null);
    }

    /// <summary>
    /// Handles a list of equips. Each entry is added through BagDataManager.Create, and worn ones
    /// are attached to their formation unit by JudgeDressed. Sorting and the formation refresh run
    /// once after the loop rather than once per item.
    /// </summary>
    static void CreateFromServer(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        try
        {
            HeroEraProto.Send_Equips_ToC data = (HeroEraProto.Send_Equips_ToC)comm.Object;
            foreach (HeroEraProto.EquipPropS1 _data in data.equips_arr)
            {
                Equip newEquip = MonoSingleton<BagDataManager>.instance.Create<Equip>(BagGoodsType.Equip, _data);
                newEquip.JudgeDressed();
            }
            SortEquip();
            MonoSingleton<FormationDataManager>.instance.UpdateCurFormationsData();
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }

    static void SingleEquipData(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        try
        {
            // Unlike CreateFromServer, this adds one equip without calling JudgeDressed, so it is
            // not attached to a formation unit here; the guide is then advanced with the End
            // event.
            HeroEraProto.EquipPropS1 data = (HeroEraProto.EquipPropS1)comm.Object;
            Equip equip = MonoSingleton<BagDataManager>.instance.Create<Equip>(BagGoodsType.Equip, data);
            SortEquip();
            CSystemEventManager.Invoke(ESystemEventType.UpdateEquip, null);
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.End);
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }

    static void EquipLevUpdate(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        try
        {
            HeroEraProto.Send_ItemChangeLev_ToC data = (HeroEraProto.Send_ItemChangeLev_ToC)comm.Object;
            // A level change for a unique id that is not in the bag is dropped without any event.
            Equip equip = GetEquip(data.item_uid);
            if (equip == null)
            {
                return;
            }
            // The field is stored before UpdateByLev because sorting and cost lookups read lev
            // rather than the stats.
            equip.lev = data.lev;
            equip.UpdateByLev(data.lev);
            SortEquip();
            CSystemEventManager.Invoke(ESystemEventType.UpdateEquip, null);
            // JudgeDressed both tests the position and re-attaches the equip to its unit, so
            // formation totals are recomputed only for worn items.
            if (equip.JudgeDressed())
            {
                MonoSingleton<FormationDataManager>.instance.UpdateCurFormationsData();
            }
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }
    static void DressEquipData(Sellelio.Unity.Net.Client.ProtobufCommand comm)//穿戴
    {
        try
        {
            HeroEraProto.Send_Equip_Pos_ToC data = (HeroEraProto.Send_Equip_Pos_ToC)comm.Object;
            foreach (HeroEraProto.Equip_Pos _data in data.pos_change)
            {
                // Entries whose unique id is not in the bag are skipped. teamPos is written before
                // DressFormationUnitEquip so that the call sees the new position.
                Equip eq = GetEquip(_data.item_uid);
                if (eq == null)
                {
                    continue;
                }
                eq.teamPos = _data.pos;
                MonoSingleton<FormationDataManager>.instance.DressFormationUnitEquip(eq);
            }
            MonoSingleton<FormationDataManager>.instance.UpdateCurFormationsData();
            CSystemEventManager.Invoke(ESystemEventType.DressEquip, null);
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }

    static void StrengEquipData(Sellelio.Unity.Net.Client.ProtobufCommand comm)//强化
    {
        try
        {
            // Follows the EquipLevUpdate path, but first raises StrengEquip carrying data.up_lev
            // and then the general UpdateEquip event; a null message is ignored.
            HeroEraProto.Send_Streng_Equip_ToC data = (HeroEraProto.Send_Streng_Equip_ToC)comm.Object;
            if (data == null)
            {
                return;
            }
            Equip e = GetEquip(data.item_uid);
            if (e == null)
            {
                return;
            }
            e.lev = data.lev;
            e.UpdateByLev(data.lev);
            SortEquip();
            CSystemEventManager.Invoke(ESystemEventType.StrengEquip, data.up_lev);
            CSystemEventManager.Invoke(ESystemEventType.UpdateEquip, null);
            if (e.JudgeDressed())
            {
                MonoSingleton<FormationDataManager>.instance.UpdateCurFormationsData();
            }
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }

    static void OneBtnStrengEquip(Sellelio.Unity.Net.Client.ProtobufCommand comm)//一键强化
    {
        try
        {
            // Handles code 26, which is the code both SendStrengTenToServer and
            // SendStrengAllToServer send on. The whole message goes out with the OneStrengEquip
            // event, and the level is cast to int before being stored.
            HeroEraProto.Send_One_Streng_Equip_ToC data = (HeroEraProto.Send_One_Streng_Equip_ToC)comm.Object;
            if (data == null)
            {
                 return;
            }
            Equip eq = GetEquip(data.item_uid);
            if (eq == null)
            {
                return;
            }
            eq.lev = (int)data.lev;
            eq.UpdateByLev(eq.lev);
            SortEquip();
            CSystemEventManager.Invoke(ESystemEventType.OneStrengEquip, data);
            CSystemEventManager.Invoke(ESystemEventType.UpdateEquip, null);
            if (eq.JudgeDressed())
            {
                MonoSingleton<FormationDataManager>.instance.UpdateCurFormationsData();
            }
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }

    static void EquipGemUpdate(Sellelio.Unity.Net.Client.ProtobufCommand comm)//镶嵌宝石
    {
        try
        {
            HeroEraProto.UpdateGemStoneInfoInEquip data = (HeroEraProto.UpdateGemStoneInfoInEquip)comm.Object;
            Equip eq = GetEquip(data.item_uid);
            if (eq == null)
            {
                return;
            }
            // The stone id is written straight into the slot at data.index; an index outside 0 to
            // 2 throws, and the catch only logs it. Formation data is refreshed only when the item
            // is worn.
            eq.gems[data.index] = data.stone_id;
            CSystemEventManager.Invoke(ESystemEventType.UpdateEquip, null);
            if (eq.JudgeDressed())
            {
                MonoSingleton<FormationDataManager>.instance.UpdateCurFormationsData();
            }
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }


    static void EquipOpenHole(Sellelio.Unity.Net.Client.ProtobufCommand comm)//开孔
    {
        try
        {
            HeroEraProto.AddEquipStoneHoleRet data = (HeroEraProto.AddEquipStoneHoleRet)comm.Object;
            // A failure code or an unknown unique id changes nothing and shows no tip.
            if (data.is_success == 1)
            {
                Equip eq = GetEquip(data.equip_uid);
                if (eq == null)
                {
                    return;
                }
                // Opens only the first unopened slot, turning -1 into 0, the empty state:
                // {7,-1,-1} becomes {7,0,-1}. If no slot is -1, the array is unchanged but the tip
                // and event still fire.
                for (int i = 0; i < eq.Gems.Length; i++)
                {
                    if (eq.Gems[i] == -1)
                    {
                        eq.Gems[i] = 0;
                        break;
                    }
                }
                UITipManager.Instance().ShowTip(37040, null, null, null, null, 3.0f);
                CSystemEventManager.Invoke(ESystemEventType.UpdateEquip, null);
            }
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }

    static void EquipInsertGem(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        try
        {
            HeroEraProto.RequsetFillGemStoneInEquip_Ret data = (HeroEraProto.RequsetFillGemStoneInEquip_Ret)comm.Object;
            // On success this only raises EquipInsert; gem slots in this class are written only by
            // Init and EquipGemUpdate.
            if (data.is_seccuss == 1)
            {
                CSystemEventManager.Invoke(ESystemEventType.EquipInsert, null);
            }
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }

    static void EquipRemoveGem(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        try
        {
            HeroEraProto.RequsetUnFillGemStoneInEquip_Ret data = (HeroEraProto.RequsetUnFillGemStoneInEquip_Ret)comm.Object;
            // On success this raises UpdateEquip without clearing any slot itself.
            if (data.is_seccuss == 1)
            {
                CSystemEventManager.Invoke(ESystemEventType.UpdateEquip, null);
            }
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }

    static void EquipCombineGem(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        try
        {
            HeroEraProto.RequsetUpLevGemStoneInEquip_Ret data = (HeroEraProto.RequsetUpLevGemStoneInEquip_Ret)comm.Object;
            // On success this raises GemCombine; no slot or bag entry is changed here.
            if (data.is_seccuss == 1)
            {
                CSystemEventManager.Invoke(ESystemEventType.GemCombine, null);
            }
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }

    static public void SendStrengToServer(long onlyID)
    {
        // Single-step request on code 22 with num left unset, unlike the ten-step and all
        // variants, which share code 26.
        HeroEraProto.Send_Streng_Equip_ToS data = new HeroEraProto.Send_Streng_Equip_ToS();
        data.item_uid = onlyID;
        MonoSingleton<CNetworkManager>.Instance().SendMessage(data, 18, 22, null, cmd.CmdMainType.CMD_MAIN, 0f, null);
    }

    static public void SendStrengTenToServer(long onlyID)
    {
        HeroEraProto.Send_Streng_Equip_ToS data = new HeroEraProto.Send_Streng_Equip_ToS();
        data.item_uid = onlyID;
        // Asks for ten steps. SendStrengAllToServer sends the same message and code with num 0, so
        // num is the only difference between them.
        data.num = 10;
        MonoSingleton<CNetworkManager>.Instance().SendMessage(data, 18, 26, null, cmd.CmdMainType.CMD_MAIN, 0f, null);
    }

    static public void SendStrengAllToServer(long onlyID)
    {
        HeroEraProto.Send_Streng_Equip_ToS data = new HeroEraProto.Send_Streng_Equip_ToS();
        data.item_uid = onlyID;
        // num 0 is what separates this request from the ten-step one on the same code 26.
        data.num = 0;
        MonoSingleton<CNetworkManager>.Instance().SendMessage(data, 18, 26, null, cmd.CmdMainType.CMD_MAIN, 0f, null);
    }

    static public void SendDressToServer(long onlyID, int pos)
    {
        HeroEraProto.Send_Use_Equip_ToS data = new HeroEraProto.Send_Use_Equip_ToS();
        data.item_uid = onlyID;
        // pos is the target position; DressEquipData later writes confirmed positions into
        // teamPos, where 0 means not worn.
        data.pos = pos;
        MonoSingleton<CNetworkManager>.Instance().SendMessage(data, 18, 21, null, cmd.CmdMainType.CMD_MAIN, 0f, null);
    }

    //开孔
    static public void SendOpenToServer(long onlyID)
    {
        HeroEraProto.AddEquipStoneHole data = new HeroEraProto.AddEquipStoneHole();
        // Only the equip's unique id is sent; EquipOpenHole picks which slot to mark open when the
        // reply arrives.
        data.equip_uid = onlyID;
        MonoSingleton<CNetworkManager>.Instance().SendMessage(data, 18, 35, null, cmd.CmdMainType.CMD_MAIN, 0f, null);
    }
    //镶嵌
    static public void SendInsertToServer(long onlyID, long gemOnlyID, int pos)
    {
        HeroEraProto.RequsetFillGemStoneInEquip data = new HeroEraProto.RequsetFillGemStoneInEquip();
        data.item_uid = onlyID;
        data.stone_uid = gemOnlyID;
        // pos is a slot index 0 to 2 in Gems, and gemOnlyID is the stone's unique bag id, not its
        // item id.
        data.index = pos;
        MonoSingleton<CNetworkManager>.Instance().SendMessage(data, 18, 30, null, cmd.CmdMainType.CMD_MAIN, 0f, null);
    }
    //卸下
    static public void SendRemoveToServer(long onlyID, int pos)
    {
        HeroEraProto.RequsetUnFillGemStoneInEquip data = new HeroEraProto.RequsetUnFillGemStoneInEquip();
        data.item_uid = onlyID;
        // pos is the slot index to empty; the reply handler raises UpdateEquip on success.
        data.index = pos;
        MonoSingleton<CNetworkManager>.Instance().SendMessage(data, 18, 31, null, cmd.CmdMainType.CMD_MAIN, 0f, null);
    }
    //合成
    static public void SendConbineToServer(long equipOnlyID, int pos, List<long> onlyIDs)
    {
        HeroEraProto.RequsetUpLevGemStoneInEquip data = new HeroEraProto.RequsetUpLevGemStoneInEquip();
        data.item_uid = equipOnlyID;
        data.index = pos;
        // Each unique id becomes one StoneItemArr entry in list order; an empty list sends the
        // request with no stones.
        for (int i = 0; i < onlyIDs.Count; i++)
        {
            HeroEraProto.StoneItemArr item = new HeroEraProto.StoneItemArr();
            item.item_uid = onlyIDs[i];
            data.item_arr.Add(item);
        }
        MonoSingleton<CNetworkManager>.Instance().SendMessage(data, 18, 29, null, cmd.CmdMainType.CMD_MAIN, 0f, null);
    }

    public override string[] GetInfo()
    {
        string[] ss = new string[2];
        ss[0] = GetColorTextOfQualityType(qualityType) + name;
        // The description and the attribute line are joined by a newline; for a type outside the
        // three handled, the second line is empty.
        ss[1] = string.Format("{0}\n{1}", Config.instance.GetTextById(desID), GetAttributeInfo());

        return ss;
    }

    #region staic methd


    static UITipDialog.ButtonDelegate onButtonClick;

    static void SortEquip()//对装备进行排序
    {
        List<BagGoods> list = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Equip);
        // List.Sort calls Equip.CompareTo on each pair, so every element in this list must be an
        // Equip.
        list.Sort();
    }

    /// <summary>
    /// Orders by teamPos descending, then quality descending, level descending, type ascending and
    /// ID ascending. Example: teamPos 3 sorts before teamPos 0, and at equal position and quality,
    /// level 10 sorts before level 5. Any object that is not an Equip gives -1.
    /// </summary>
    public int CompareTo(object obj)
    {
        try
        {
            Equip c = obj as Equip;
            if (c == null)
            {
                return -1;
            }
            if (teamPos == c.teamPos)
            {
                if (qualityType == c.qualityType)
                {
                    if (lev == c.lev)
                    {
                        if (type == c.type)
                        {
                            return ID.CompareTo(c.ID);
                        }
                        return type.CompareTo(c.type);
                    }
                    return c.lev.CompareTo(lev);
                }
                return c.qualityType.CompareTo(qualityType);
            }
            return c.teamPos.CompareTo(teamPos);
        }
        catch (System.Exception ex)
        {
            throw new System.Exception(ex.Message);
        }
    }

    /// <summary>
    /// Builds one labelled stat line from config text. Weapons show only physical attack. Defence
    /// shows physical defence, or magic defence when physical is 0. Jewelry shows life, and any
    /// other type returns an empty string.
    /// </summary>
    public string GetAttributeInfo()//文档用
    {
        string str = string.Empty;
        switch (type)
        {
            case EquipType.Weapon:
                str = string.Format("{0} +{1}", Config.Instance.GetTextById(23003), phyAttack);
                break;
            case EquipType.Defence:
                // A defence item with both values set shows only phyDefence.
                str = (phyDefence != 0) ? string.Format("{0} +{1}", Config.Instance.GetTextById(13011), phyDefence) : string.Format("{0} +{1}", Config.Instance.GetTextById(13012), magDefence);
                break;
            case EquipType.Jewelry:
                str = string.Format("{0} +{1}", Config.Instance.GetTextById(13008), life);
                break;
        }

        return str;
    }

    static public Equip GetEquip(long onlyID)//获取装备
    {
        // Linear search by unique id that returns the first match or null; the foreach casts every
        // element to Equip.
        List<BagGoods> goods = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Equip);
        foreach (Equip _equip in goods)
        {
            if (_equip.onlyID == onlyID)
            {
                return _equip;
            }
        }
        return null;
    }

    /// <summary>
    /// 根据物品模板ID获取装备类型
    /// </summary>
    /// <param name="templateID"></param>
    /// <returns></returns>
    static public EquipType GetEquipTypeByTemplateID(int templateID)
    {
        int value = Config.Instance.GetColumn<int>(Config.Table.EquipTemplate, templateID, PID.Type, 0);
        // The integer is turned into a digit string so Enum.Parse can map it; Enum.Parse accepts
        // such a string even for a number with no named member, and a missing row gives 0.
        EquipType type = (EquipType)System.Enum.Parse(typeof(EquipType), value.ToString());
        return type;

    }

    //计算强化消耗
    public int[] GetStrengConsume()
    {
        // Entry 0 is gold and entry 1 is diamonds, read from the StrengthenGoldBase row for the
        // current level in the column for this quality. White and Green never cost diamonds, and
        // any other quality leaves both at 0.
        int[] conses = new int[2];
        switch (qualityType)
        {
            case QualityType.White:
                conses[0] = Config.instance.GetColumn<int>(Config.Table.StrengthenGoldBase, lev, PID.StrengthenGold_1);
                conses[1] = 0;
                break;
            case QualityType.Green:
                conses[0] = Config.instance.GetColumn<int>(Config.Table.StrengthenGoldBase, lev, PID.StrengthenGold_2);
                conses[1] = 0;
                break;
            case QualityType.Blue:
                conses[0] = Config.instance.GetColumn<int>(Config.Table.StrengthenGoldBase, lev, PID.StrengthenGold_3);
                conses[1] = Config.instance.GetColumn<int>(Config.Table.StrengthenGoldBase, lev, PID.StrengthenDiamond_3);
                break;
            case QualityType.Purple:
                conses[0] = Config.instance.GetColumn<int>(Config.Table.StrengthenGoldBase, lev, PID.StrengthenGold_4);
                conses[1] = Config.instance.GetColumn<int>(Config.Table.StrengthenGoldBase, lev, PID.StrengthenDiamond_4);
                break;
            case QualityType.Orange:
                conses[0] = Config.instance.GetColumn<int>(Config.Table.StrengthenGoldBase, lev, PID.StrengthenGold_5);
                conses[1] = Config.instance.GetColumn<int>(Config.Table.StrengthenGoldBase, lev, PID.StrengthenDiamond_5);
                break;
            case QualityType.Red:
                conses[0] = Config.instance.GetColumn<int>(Config.Table.StrengthenGoldBase, lev, PID.StrengthenGold_6);
                conses[1] = Config.instance.GetColumn<int>(Config.Table.StrengthenGoldBase, lev, PID.StrengthenDiamond_6);
                break;
        }

        return conses;
    }

    /// <summary>
    /// 强化时判断钻石金币，加联盟等级3倍的限制
    /// </summary>
    /// <returns></returns>
    public bool JudgeCanStreng()
    {
        // The level cap is three times the league level: at league level 4, strengthening stops
        // once lev reaches 12.
        if (lev >= MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.league_level * 3)//万恶之“限制等级*3”
        {
            UITipManager.Instance().ShowTip(37014, null, null, null, null, 3.0f);
            return false;
        }
        // The cap, gold and diamond checks run in that order and show only the first failing tip.
        // GetStrengConsume is rebuilt for each currency check.
        if (MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.gold < GetStrengConsume()[0])
        {
            UITipManager.Instance().ShowTip(37015, null, null, null, null, 3.0f);
            return false;
        }
        if (MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.diamond < GetStrengConsume()[1])
        {
            UITipManager.Instance().ShowTip(37016, null, null, null, null, 3.0f);
            return false;
        }

        return true;
    }
    /// <summary>
    /// 满不满
    /// </summary>
    /// <returns></returns>
    static public bool CheckFull()
    {
        // The equip bag is treated as full at 100 or more items.
        List<BagGoods> equipList = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Equip);
        if (equipList.Count < 100)
        {
            return false;
        }
        return true;
    }
    //再添加count个会不会超出上限
    static public bool CheckAdd(int count)
    {
        // With 98 equips, adding 3 gives 101, which is over 100, so the tip is shown and false
        // returned; adding 2 passes.
        if (count + Num() > 100)
        {
            UITipManager.Instance().ShowTip(16001, delegate(bool s)
            {
                if (s)
                {
                    // Confirming the tip opens three windows in this order, the last with the
                    // Equips sale type; declining does nothing.
                    UIManager.Instance().OpenWindow(WinID.UILeague, null); UIManager.Instance().OpenWindow(WinID.UIMain, null); UIManager.Instance().OpenWindow(WinID.UISale, null, UISaleType.Equips);
                }
            }, null, null, null, 3.0f);
            return false;
        }
        return true;
    }
    public static int Num()//装备数量
    {
        List<BagGoods> equipList = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Equip);
        return equipList.Count;
    }

    static public bool JudgeEquipDressed(FormationUnit unit, int templateID)//检测这个装备穿在该武将身上没有
    {
        // Matches by template id rather than unique id, so any copy of the same template counts as
        // dressed.
        return MonoSingleton<FormationDataManager>.instance.JudgeEquipDressedByTemplateID(unit, templateID);
    }

    public string GetFormationUnitDesc()
    {
        return MonoSingleton<FormationDataManager>.instance.GetFormationUnitDescByEquip(this);
    }

    private bool JudgeDressed()
    {
        // teamPos 0 means not worn. Any other value attaches this equip to its formation unit as a
        // side effect, so callers get both a test and an update.
        if (teamPos == 0)
        {
            return false;
        }
        MonoSingleton<FormationDataManager>.instance.SetFormationUnitEquip(this);
        return true;
    }

    public static int GetEquipsCount(QualityType t)//装备背包中该品质的装备数量
    {
        int count = 0;
        List<BagGoods> equips = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Equip);
        // Reads qualityType from the base class, so every bag good in the list is counted without
        // a cast to Equip.
        equips.ForEach((item) =>
        {
            if (item.qualityType == t)
            {
                ++count;
            }
        });
        return count;
    }

    public static int GetEquipsLvSum()//装备的等级之和
    {
        int sum = 0;
        List<BagGoods> equips = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Equip);
        // Null entries are skipped; every other element is cast to Equip by the foreach.
        foreach (Equip p in equips)
        {
            if (p == null)
            {
                continue;
            }
            sum += p.lev;
        }
        return sum;
    }

    public static int GetGemNumByQuality(QualityType type)//装备上镶嵌的该品质宝石数量
    {
        int gemCount = 0;
        List<BagGoods> equips = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Equip);
        foreach (Equip eq in equips)
        {
            foreach (int i in eq.Gems)
            {
                // Only positive slot values count, so the 0, -1 and -2 slot codes are excluded.
                // Each positive value is a gem item id whose quality comes from
                // GetQualityTypeByID.
                if (i > 0 && GetQualityTypeByID(i) == type)
                {
                    gemCount++;
                }
            }
        }
        return gemCount;
    }
    #endregion
}
