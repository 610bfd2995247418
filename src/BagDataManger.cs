/*
 * Keeps the client's bag: goods grouped by BagGoodsType in one dictionary, filled through Create
 * and changed by server messages whose handlers Init registers. Most handlers cast the message
 * object, update the lists and raise a system event; the removal event loops back into
 * CheckDisplayTip, which sets the bag window's tip from the league level. Item-gain effects play
 * at once or wait in a queue while EnableEffects is false, and they play when it is set back to
 * true. The check methods count incoming heroes, equipment and gems against capacity, and the
 * enums give the numeric codes that IDs and config values use.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using HeroEraProto;
using Sellelio.Unity.Net.Client;

/// <summary>
/// 背包中物品类型
/// </summary>
public enum BagGoodsType
{
    Unknown = 0,
    Prop = 1,
    Equip = 2,
    Piece = 3,
    Hero = 4,
    Soul = 5,
    Data = 6,
    Rune = 7,
    Gem = 8,
    SkillPiece = 9
}
/// <summary>
/// 道具类型
/// </summary>
public enum PropType
{
    Nothing = 0,
    GiftBag = 1,
    DiamondBag = 2,
    LevelBag = 3,
    RandomGoods = 4,
    NormalData = 5,
    VipExperience = 6,
    FlowerBag = 7,
    GoddessExperience = 8,
    Material = 9,
}
public enum NormalDataType
{
    Action = 0,
    Pve,
    Pvp,
    Max,
    // What BagGoods.GetNormalDataTypeByID gives for goods outside its list.
    NoType,
}
/// <summary>
/// 装备类型
/// </summary>
public enum EquipType
{
    Weapon = 1,
    Coat = 2,
    Ornament = 3,
    Shoe = 4,
    // The names Equip uses: the defence piece (the coat) and the jewelry (the ornament).
    Defence = Coat,
    Jewelry = Ornament,
}
/// <summary>
/// 碎片类型
/// </summary>
public enum PieceType
{
    Material = 1,
    Equip = 2,
    Hero = 3,
    SkillPiece = 4,
}
/// <summary>
/// 英雄碎片类型
/// </summary>
public enum HeroPieceType
{
    Normal = 1,
    Temp = 2,
}
/// <summary>
/// 技能碎片类型
/// </summary>
public enum SkillPieceType
{
    Normal = 1,
    MemberSkill = 2,
}


/// <summary>
/// 英雄职业
/// </summary>
public enum HeroProfession
{
    Tank = 1,
    Warrior = 2,
    Magician = 3,
    Archer = 4,
    Supporter = 5,
    // The professions as the game names them (BaseHero.GetProfessionIcon); the first four share the
    // numbers of the older names above.
    Guardian = Tank,
    Mage = Magician,
    Hunter = Archer,
    Priest = Supporter,
    Paladin = 6,
    Rogue = 7,
    Shaman = 8,
    Warlock = 9,
}
/// <summary>
/// 特殊数据道具类型
/// </summary>
public enum SpecialDataType
{
    Energy = 0,
    Skillstone,
    Leaguediamond,
    Forging,
    Hire,
    Championcoin,
    Soul,
    Sacrifice,
    Pet,
    Leaguecoin,
    /// <summary>
    /// Leaguecoin is implicitly 9, so these two continue the sequence as indices 10 and 11 of
    /// SpecialDataGoodsID.
    /// </summary>
    Legion = 10,
    Chance = 11,
    // The goods as the game uses them: 600001 is the gold, 600002 the diamond (SpecialDataGoodsID).
    Gold = 0,
    GoldCoin = Gold,
    Diamond = 1,
    // The resource the produce rate scales in rewards: the gold, as OnlineRwd scales it.
    ProduceResource = Gold,
    //剩余资源标志位
    Residual = 51,
    /// <summary>
    /// Max is 52, one past Residual; as an index it lies beyond SpecialDataGoodsID, so the reverse
    /// lookup gives 0 for it.
    /// </summary>
    Max,
    // What GetSpecialDataGoodsTypeByID gives for goods outside the list: ordinary goods.
    NONE = Max,
}

/// <summary>
/// 背包数据管理器
/// </summary>
public class BagDataManager : MonoSingleton<BagDataManager>
{
    /// <summary>
    /// 装备：通过装备类型索引
    /// 碎片：通过碎片类型索引 服务器无法区分英雄碎片类型，所以要搞到一起
    /// 礼包索引
    /// 钻石礼包索引
    /// 随机物品索引
    /// </summary>
    Dictionary<BagGoodsType, List<BagGoods>> goods = new Dictionary<BagGoodsType, List<BagGoods>>();
    /// <summary>
    /// Fallback that GetBagGoods returns for a type with no list; every such caller gets this same
    /// instance.
    /// </summary>
    List<BagGoods> EmptyList = new List<BagGoods>();
    /// <summary>
    /// 物品产生过程中的特效队列
    /// </summary>
    readonly Queue<PlayEffect> queue = new Queue<PlayEffect>(50);
    /// <summary>
    /// Static switch on the singleton instance: false holds item-gain effects in the queue, and
    /// setting true plays everything queued.
    /// </summary>
    public static bool EnableEffects
    {
        set
        {
            var instance = MonoSingleton<BagDataManager>.instance;
            instance.enableEffects = value;
            // 赋值之后，检查队列，如果还有剩余，一次播放队列中的特效
            if (instance.enableEffects)
            {
                instance.ShowEffectQueue();
            }
        }
    }
    /// <summary>
    /// Starts true, so effects play at once until something turns them off.
    /// </summary>
    bool enableEffects = true;
    /// <summary>
    /// 检查队列
    /// </summary>
    public void ShowEffectQueue()
    {
        // Count is read once, so only effects queued before the loop play, and the queue ends
        // empty.
        var count = queue.Count;
        for (int i = 0; i < count; i++)
        {
            var effect = queue.Dequeue();
            var name = BagGoods.GetItemNameByID(effect.item_id);
            Utils.PlayNumAddEffect(name, effect.item_num);
        }
    }
    /// <summary>
    /// Sub-types register their own network handlers first. Each bag message below uses 18 as the
    /// first number, and the second number selects the handler.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        Equip.InitNetwork();
        Piece.InitNetwork();
        Soul.InitNetwork();
        Gem.InitNetwork();
        SkillPiece.InitNetwork();

        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(18, 1, CreateFromServer);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(18, 13, SingleData);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(18, 4, BagGoodsCountUpdate);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(18, 12, ShowBagGoodsData);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(18, 7, DelSingleBagGoods);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(18, 25, DelManyBagGoods);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(18, 36, OnPlayItemEffect);
        //注册事件监听--联盟升级时更新红点
        CSystemEventManager.AddListener(ESystemEventType.EN_LEAGUE_FINISH_UPGRADE, OnRefreshTip);
        // Removals raise RemoveBagGoods, which this listener turns into a tip refresh.
        CSystemEventManager.AddListener(ESystemEventType.RemoveBagGoods, OnRefreshTip);
    }
    private void OnDestroy()
    {
        // Detaches the two system listeners added in Init.
        CSystemEventManager.RemoveListener(ESystemEventType.EN_LEAGUE_FINISH_UPGRADE, OnRefreshTip);
        CSystemEventManager.RemoveListener(ESystemEventType.RemoveBagGoods, OnRefreshTip);
    }
    /// <summary>
    /// 根据模版ID 属性数值 创建一个什么角色
    /// </summary>
    public T Create<T>(BagGoodsType type, object data) where T : BagGoods
    {
        // Builds the goods, lets it read data, then stores it. data is typed object, so
        // Init(object) runs even when an int is passed. A type that create can't build (Rune,
        // Unknown) leaves null, so Init throws, and the catch logs it and returns null; a T that
        // doesn't match the type fails the cast the same way. For merged types the returned object
        // is not the one kept in the list.
        try
        {
            T bagGoods = create<T>(type);
            bagGoods.Init(data);
            AddBagGoods(bagGoods);
            return bagGoods;
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
            return null;
        }
    }
    /// <summary>
    /// 据ID 为0创建一个类的实体
    /// </summary>
    public T Create<T>(int ID) where T : BagGoods
    {
        try
        {
            // The type comes from the ID's leading digits. Unlike the other Create, the result is
            // not added to the bag.
            BagGoodsType type = BagGoods.GetTypeByID(ID);
            T bagGoods = create<T>(type);
            if (bagGoods == null)
            {
                Main.LogError(string.Format("错误的ID ：{0}", ID));
                return null;
            }
            bagGoods.Init(ID);
            return bagGoods;
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
            return null;
        }
    }

    private T create<T>(BagGoodsType type) where T : BagGoods
    {
        // Rune and unknown types leave null, which casts to null for any T.
        BagGoods baggoods = null;
        switch (type)
        {
            case BagGoodsType.Prop:
                baggoods = new Prop();
                break;
            case BagGoodsType.Equip:
                baggoods = new Equip();
                break;
            case BagGoodsType.Piece:
                baggoods = new Piece();
                break;
            case BagGoodsType.Hero:
                baggoods = new Hero();
                break;
            case BagGoodsType.Soul:
            baggoods = new Soul();
                break;
            case BagGoodsType.Data:
                baggoods = new Data();
                break;
            case BagGoodsType.Rune:
                break;
            case BagGoodsType.Gem:
                baggoods = new Gem();
                break;
            case BagGoodsType.SkillPiece:
                baggoods = new SkillPiece();
                break;
            default:
                break;
        }
        return (T)baggoods;
    }
    private void AddBagGoods(BagGoods addedGoods)
    {
        // Props, pieces, souls and skill pieces stack: an entry with the same ID gains one in
        // count instead of getting a second entry. Other types always get their own entry.
        var needMerge = false;
        switch (addedGoods.goodsType)
        {
            case BagGoodsType.Prop:
            case BagGoodsType.Piece:
            case BagGoodsType.Soul:
            case BagGoodsType.SkillPiece:
                needMerge = true;
                break;
        }
        List<BagGoods> list;
        // The list for a type is made on first use.
        if (!goods.TryGetValue(addedGoods.goodsType, out list))
        {
            list = new List<BagGoods>();
            goods[addedGoods.goodsType] = list;
        }
        if (needMerge)
        {
            foreach (var g in list)
            {
                if (g.ID == addedGoods.ID)
                {
                    // Adds one whatever count the new goods carries, and the new object is not
                    // stored.
                    g.count++;
                    return;
                }
            }
        }
        list.Add(addedGoods);
    }
    /// <summary>
    /// 移除指定ID 的物品
    /// </summary>
    public void RemoveBagGoods(long onlyID, int ID)
    {
        // Finds the list by the type digits of ID but matches on onlyID, so the ID must have the
        // same type as the stored goods. The break ends the loop right after the removal, before
        // the enumerator moves on.
        BagGoodsType type = BagGoods.GetTypeByID(ID);
        List<BagGoods> list;
        if (!goods.TryGetValue(type, out list))
        {
            return;
        }
        foreach (var bag in list)
        {
            if (bag.onlyID == onlyID)
            {
                list.Remove(bag);
                break;
            }
        }
    }
    private void UpdateBagGoodsNum(long onlyID, int ID, int count)
    {
        // Same lookup as RemoveBagGoods: the list is found by ID and the entry by onlyID.
        BagGoodsType type = BagGoods.GetTypeByID(ID);
        List<BagGoods> list;
        if (!goods.TryGetValue(type, out list))
        {
            return;
        }
        foreach (BagGoods bag in list)
        {
            if (bag.onlyID == onlyID)
            {
                bag.count = count;
                bag.UpdateState();
                // A count of 0 or less takes the goods out, after UpdateState has seen the new
                // count.
                if (bag.count <= 0)
                {
                    list.Remove(bag);
                }
                break;
            }
        }
        // Runs whether or not an entry matched, as long as the type has a list. Piece, soul and
        // skill piece lists are re-sorted before their update event.
        switch (type)
        {
            case BagGoodsType.Prop:
                CSystemEventManager.Invoke(ESystemEventType.UpdateProp, null);
                break;
            case BagGoodsType.Piece:
                Piece.SortPiece();
                CSystemEventManager.Invoke(ESystemEventType.UpdatePiece, null);
                break;
            case BagGoodsType.Soul:
                Soul.SortSoul();
                CSystemEventManager.Invoke(ESystemEventType.UpdateSoul, null);
                break;
            case BagGoodsType.SkillPiece:
                SkillPiece.SortSkillPiece();
                CSystemEventManager.Invoke(ESystemEventType.UpdateSkillPiece, null);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns the stored list itself, not a copy, so callers see later changes and their own
    /// changes reach the bag.
    /// </summary>
    public System.Collections.Generic.List<BagGoods> GetBagGoods(BagGoodsType type)
    {
        List<BagGoods> list;
        if (!goods.TryGetValue(type, out list))
        {
            return EmptyList;
        }
        return list;
    }
    private void CreateFromServer(ProtobufCommand comm)
    {
        try
        {
            // The same message goes to both parsers, and then the tip is refreshed.
            Prop.CreateFromServer(comm);
            Soul.CreateFromServer(comm);
            CheckDisplayTip();
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }
    private void SingleData(ProtobufCommand comm)
    {
        try
        {
            Prop.SinglePropData(comm);
            Soul.SingleSoulData(comm);
            CheckDisplayTip();
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }
    /// <summary>
    /// 战斗中获得物品弹出提示
    /// 合服处理
    /// </summary>
    private void ShowBagGoodsData(ProtobufCommand comm)
    {
        try
        {
            // A message of another type makes the cast throw, and the catch logs it.
            var command = (Send_GainItemTips_ToC)comm.Object;
            if (command != null)
            {
                // Only four bag types react. Gift and level bags show a tip, while diamond bags
                // and random goods open the preview window with the item list and count.
                var propType = (PropType)command.type;
                switch (propType)
                {
                    case PropType.GiftBag:
                        UITipManager.Instance().ShowTip(16007);
                        //合服处理
                        for (int i = 0; i < command.item_arr.Count; i++)
                        {
                            var str_1 = BagGoods.GetItemNameByID(command.item_arr[i].item_id);
                        }
                        break;
                    case PropType.DiamondBag:
                        UIManager.Instance().OpenWindow(WinID.UIPreview, null, command.item_arr, command.num);
                        break;
                    case PropType.LevelBag:
                        UITipManager.Instance().ShowTip(16007);
                        //合服处理
                        for (int i = 0; i < command.item_arr.Count; i++)
                        {
                            var str_1 = BagGoods.GetItemNameByID(command.item_arr[i].item_id);
                        }
                        break;
                    case PropType.RandomGoods:
                        UIManager.Instance().OpenWindow(WinID.UIPreview, null, command.item_arr, command.num);
                        break;
                    default:
                        break;
                }
            }
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }
    private void DelSingleBagGoods(ProtobufCommand comm)
    {
        try
        {
            Send_DeleteItem_ToC command = (Send_DeleteItem_ToC)comm.Object;
            RemoveBagGoods(command.item_uid, command.item_id);
            // Raised after the removal; through OnRefreshTip it also re-checks the bag tip.
            CSystemEventManager.Invoke(ESystemEventType.RemoveBagGoods, null);
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }
    private void DelManyBagGoods(ProtobufCommand comm)
    {
        try
        {
            var command = (Send_Delete_ArrItem_ToC)comm.Object;
            foreach (Send_DeleteItem_ToC goods in command.item)
            {
                RemoveBagGoods(goods.item_uid, goods.item_id);
            }
            // One event for the whole batch, after every removal.
            CSystemEventManager.Invoke(ESystemEventType.RemoveBagGoods, null);
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }
    private void BagGoodsCountUpdate(ProtobufCommand comm)
    {
        try
        {
            Send_ItemChangeNum_ToC command = (Send_ItemChangeNum_ToC)(comm.Object);
            // The server sends the new total, not a difference, and it replaces the count.
            UpdateBagGoodsNum(command.item_uid, command.item_id, command.num);
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }
    /// <summary>
    /// 播放一个物品叠加的美术字
    /// </summary>
    private void OnPlayItemEffect(ProtobufCommand comm)
    {
        try
        {
            PlayEffect msg = (PlayEffect)comm.Object;
            // With no current view the effect is dropped, neither played nor queued.
            if (ModelView.Current != null)
            {
                var itemName = BagGoods.GetItemNameByID(msg.item_id);
                if (enableEffects)
                {
                    // 没有 屏蔽视图，则直接播放
                    Utils.PlayNumAddEffect(itemName, msg.item_num);
                }
                else
                {
                    // Held until EnableEffects is set to true.
                    queue.Enqueue(msg);
                }
            }
        }
        catch (System.Exception e)
        {
            Main.LogException(e);
        }
    }
    public void GoddessExperience(ProtobufCommand comm)
    {
        // Forwards the whole command to GoddessExperience listeners untouched.
        CSystemEventManager.Invoke(ESystemEventType.GoddessExperience, comm);
    }
    /// <summary>
    /// 使用物品
    /// </summary>
    public void SendUseBagGoodsToServer(long onlyID)
    {
        Send_UseItem_ToS msg = new Send_UseItem_ToS();
        // Only the unique onlyID goes out, and no callback is passed.
        msg.item_uid = onlyID;
        MonoSingleton<CNetworkManager>.Instance().SendMessage<Send_UseItem_ToS>(msg, 18, 9, null);
    }
    /// <summary>
    /// 检查能否添加
    /// </summary>
    public bool CheckAddGoods(int ID, int count)
    {
        // Only heroes, equipment and gems use capacity; any other type returns true at once.
        // Example: ID 212341 has type digit 2, Equip, so count goes to equipNum and Equip.CheckAdd
        // decides.
        int equipNum = 0;
        int gemNum = 0;
        int heroNum = 0;
        BagGoodsType type = BagGoods.GetTypeByID(ID);
        switch (type)
        {
            case BagGoodsType.Hero:
                heroNum = count;
                break;
            case BagGoodsType.Equip:
                equipNum = count;
                break;
            case BagGoodsType.Gem:
                gemNum = count;
                break;
            default:
                break;
        }
        if (equipNum + gemNum + heroNum == 0)
        {
            return true;
        }
        // Each check gets 0 for the two kinds not being added.
        if (!Equip.CheckAdd(equipNum))
        {
            return false;
        }
        if (!HeroDataManager.instance.CheckAdd(heroNum))
        {
            return false;
        }
        if (!Gem.CheckAdd(gemNum))
        {
            return false;
        }
        return true;
    }
    Dictionary<int, int> dictID2Level = new Dictionary<int, int>();
    /// <summary>
    /// 检查是否显示tip
    /// </summary>
    private void CheckDisplayTip()
    {
        // Filled on the first call: a goods ID mapped to the league level at which that goods
        // starts the tip.
        if (dictID2Level.Count == 0)
        {
            dictID2Level.Add(105001, 1);
            dictID2Level.Add(105002, 10);
            dictID2Level.Add(105003, 15);
            dictID2Level.Add(105004, 25);
            dictID2Level.Add(105005, 35);
            dictID2Level.Add(105006, 45);
        }
        var hasProp = false;
        List<BagGoods> listProp = GetBagGoods(BagGoodsType.Prop);
        foreach (Prop prop in listProp)
        {
            int level;
            // Example: goods 105003 needs level 15, so a league at level 20 shows the tip and one
            // at level 10 does not; one match is enough.
            if (dictID2Level.TryGetValue(prop.ID, out level) && level <= CPlayerDataManger.instance.leagueBasicInfo.league_level)
            {
                //显示tip
                hasProp = true;
                break;
            }
        }
        // The tip is set on every call, so it is cleared when no goods qualifies.
        ModelView.ShowTip(WinID.UIBag, hasProp);
    }
    /// <summary>
    /// 响应刷新Tip事件
    /// </summary>
    private void OnRefreshTip(object obj)
    {
        CheckDisplayTip();
    }
    /// <summary>
    /// 判定能否开启礼包/使用物品等
    /// </summary>
    public bool CanOpenGoods(Prop prop)
    {
        // useConsume means different things by type: a key goods ID for diamond bags, and a
        // required league level for level and flower bags. A value of 0 skips all that and only
        // checks space.
        if (prop.useConsume == 0)
        {
            //无消耗的物品
            return JudgeCondition(prop);
        }
        var bCanOpen = true;
        switch (prop.type)
        {
            case PropType.DiamondBag:
                // With the key present only equipment space is checked, not JudgeCondition.
                // Without it, a tip offers the shop window for buyShopID.
                if (Prop.GetProp(prop.useConsume) != null) //有钥匙
                {
                    if (Equip.CheckFull()) //装备位已满
                    {
                        UITipManager.Instance().ShowTip(37020);
                        bCanOpen = false;
                    }
                }
                else
                {
                    UITipManager.Instance().ShowTip(16002, (bool sure) =>
                    {
                        if (sure)
                        {
                            UIManager.Instance().OpenWindow(WinID.UIBuy, null, prop.buyShopID);
                        }
                    }, null, null, null, 3f, Prop.GetPropName(prop.useConsume));
                    bCanOpen = false;
                }
                break;
            case PropType.LevelBag:
                // Example: useConsume 30 with league level 25 fails and the tip gets 30; at level
                // 30 or above, space is checked.
                if (prop.useConsume <= CPlayerDataManger.Instance().leagueBasicInfo.league_level)
                {
                    bCanOpen = JudgeCondition(prop);
                }
                else
                {
                    UITipManager.Instance().ShowTip(16006, null, null, null, null, 3f, prop.useConsume);
                    bCanOpen = false;
                }
                break;
            case PropType.FlowerBag:
                if (prop.useConsume <= CPlayerDataManger.Instance().leagueBasicInfo.league_level)
                {
                    if (!BeautyDataManager.instance.CanOfferBouquet)
                    {
                        UITipManager.Instance().ShowTip(1412);
                        bCanOpen = false;
                    }
                }
                else
                {
                    UITipManager.Instance().ShowTip(16006);
                    bCanOpen = false;
                }
                break;
            case PropType.GiftBag:
                bCanOpen = JudgeCondition(prop);
                break;
            case PropType.NormalData:
                // Pve and Pvp data show a tip but still return true.
                var type = Prop.GetNormalDataTypeByID(prop.ID);
                switch (type)
                {
                    case NormalDataType.Pve:
                        UITipManager.Instance().ShowTip(16003);
                        break;
                    case NormalDataType.Pvp:
                        UITipManager.Instance().ShowTip(16004);
                        break;
                    default:
                        break;
                }
                break;
            case PropType.GoddessExperience:
                {
                    // A TemplateID of -1 blocks use.
                    if (BeautyDataManager.instance.TemplateID == -1)
                    {
                        UITipManager.Instance().ShowTip(37122);
                        bCanOpen = false;
                    }
                }
                break;
            default:
                break;
        }
        return bCanOpen;
    }
    /// <summary>
    /// 指定goodsID show包
    /// </summary>
    public bool IsBagFull(List<int> listGoodsID, List<int> listNum)
    {
        // Opposite sense to CheckAddGoods: true means no room. listNum is read at each index of
        // listGoodsID, so it must be at least as long. Example: an equipment ID with 2 and a gem
        // ID with 3 give equipNum 2 and gemNum 3; if nothing is summed the result is false.
        int equipNum = 0;
        int gemNum = 0;
        int heroNum = 0;
        for (int i = 0; i < listGoodsID.Count; i++)
        {
            BagGoodsType type = BagGoods.GetTypeByID(listGoodsID[i]);
            switch (type)
            {
                case BagGoodsType.Hero:
                    heroNum += listNum[i];
                    break;
                case BagGoodsType.Equip:
                    equipNum += listNum[i];
                    break;
                case BagGoodsType.Gem:
                    gemNum += listNum[i];
                    break;
                default:
                    break;
            }
        }
        if (equipNum + gemNum + heroNum == 0)
        {
            return false;
        }
        if (!Equip.CheckAdd(equipNum))
        {
            return true;
        }
        if (!HeroDataManager.instance.CheckAdd(heroNum))
        {
            return true;
        }
        if (!Gem.CheckAdd(gemNum))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 使用或开启会获得的物品条件判定
    /// 全背包+英雄背包
    /// </summary>
    private bool JudgeCondition(Prop prop)
    {
        var equipNum = 0;
        var gemNum = 0;
        var heroNum = 0;
        // Each reward entry counts as one, whatever quantity it carries; its first element is the
        // goods ID.
        foreach (int[] goods in prop.list)
        {
            BagGoodsType type = BagGoods.GetTypeByID(goods[0]);
            switch (type)
            {
                case BagGoodsType.Hero:
                    heroNum++;
                    break;
                case BagGoodsType.Equip:
                    equipNum++;
                    break;
                case BagGoodsType.Gem:
                    gemNum++;
                    break;
                default:
                    break;
            }
        }
        // Equipment is capped at 100 here and gems at Gem.MaxNum; a kind with no entries is not
        // checked. Example: 98 equipment plus 3 entries is 101 and fails.
        if ((equipNum > 0 && (equipNum + Equip.Num()) > 100) || (gemNum > 0 && (gemNum + Gem.Num()) > Gem.MaxNum))
        {
            UITipManager.Instance().ShowTip(37020);
            return false;
        }
        // Heroes are checked against the league's max_hero_number.
        if ((heroNum > 0 && (heroNum + HeroDataManager.instance.HerosNum) > CPlayerDataManger.Instance().leagueBasicInfo.max_hero_number))
        {
            UITipManager.Instance().ShowTip(37021);
            return false;
        }
        return true;
    }
    /// <summary>
    /// The list index is the SpecialDataType value, so the order must match that enum: index 0 is
    /// Gold, 1 Diamond, and 600016 (the conquest coin) follows 600011 at index 11.
    /// </summary>
    List<int> SpecialDataGoodsID = new List<int>
    {
        600001,//元
        600002,//魔法石
        600003,//联盟钻石
        600004,//远征打造点
        600005,//征召道具
        600006,//冠军币
        600007,//聚灵资质
        600008,//超度功德
        600009,//教会点
        600010,//联盟币
        600011,//联盟战功
        600016,//金币
    };
    /// <summary>
    /// 通过goodsID获取特殊道具类型
    /// </summary>
    public SpecialDataType GetSpecialDataGoodsTypeByID(int ID)
    {
        // Linear search; the position found is cast to the enum. Example: 600003 sits at index 2
        // and gives Leaguediamond.
        for (int i = 0; i < SpecialDataGoodsID.Count; i++)
        {
            if (ID == SpecialDataGoodsID[i])
            {
                return (SpecialDataType)i;
            }
        }
        return SpecialDataType.Max;
    }
    /// <summary>
    /// 通过特殊道具类型获取goodsID
    /// </summary>
    public int GetSpecialDataGoodsTypeByID(SpecialDataType type)
    {
        // Reverse lookup by index; values past the list, such as Residual at 51, give 0.
        if ((int)type < SpecialDataGoodsID.Count)
        {
            return SpecialDataGoodsID[(int)type];
        }
        return 0;
    }
}
