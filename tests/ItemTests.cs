using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The bag, items, equipment and gems, from the home screen (README, "Bag, items, equipment and
/// gems"). They log in as "items", a league made from the same seed lines as "seed", whose bag and
/// gold no other area's tests spend; each test uses items of its own and reads what it changes.
/// </summary>
public class ItemTests : JobTests
{
    /// <summary>Logs in as "items" and opens the bag on TAB (through the equipment menu's combine button).</summary>
    static void Bag(string tab)
    {
        Home("items");
        Start.Run("click Buttons/UIEquip");
        Start.Run("click BtnCombine");
        Start.Run("click Tab/" + tab);
    }

    /// <summary>The path of the first row of LIST (e.g. "UIBag/Goods/Current") whose name label holds NAME, or null.</summary>
    static string Row(string list, string name)
    {
        for (int i = 0; i < 10; i++)
        {
            string shown = Shown(list + "/" + i + "/Objs/Name");
            if (shown != null && shown.Contains(name))
            {
                return list + "/" + i;
            }
        }
        return null;
    }

    /// <summary>How many the bag's tab shows (its "Name:count/capacity" label).</summary>
    static int Count()
    {
        return int.Parse(Text("UIBag/Count").Split(':')[1].Split('/')[0]);
    }

    /// <summary>The gold the client keeps (the bar's label counts up to a new amount through a sequence).</summary>
    static int Gold()
    {
        return CPlayerDataManger.instance.leagueBasicInfo.gold;
    }

    /// <summary>The text of the visible label NAME, or null while there is none.</summary>
    [Fact]
    public void AGiftBagIsOpenedFromTheBagAndGivesWhatItShows()
    {
        Bag("Goods");
        string bag = Row("UIBag/Goods/Current", "Gift Bag");
        string potion = Row("UIBag/Goods/Current", "Small EXP Potion");
        int bags = int.Parse(Text(bag + "/Objs/Count").Split(':')[1]);
        int potions = int.Parse(Text(potion + "/Objs/Count").Split(':')[1]);
        int gold = Gold();

        Start.Run("click " + bag + "/Objs/Btn");
        Assert.Equal("+1000", Text("UIGoods/Goods/Grid/0/Objs/Count"));
        Start.Run("click UIGoods/BtnSure");

        StepUntil(() => Shown(bag + "/Objs/Count") == "Owned:" + (bags - 1));
        StepUntil(() => Gold() == gold + 1000);
        StepUntil(() => Shown(Row("UIBag/Goods/Current", "Small EXP Potion") + "/Objs/Count") == "Owned:" + (potions + 2));
        StepUntil(() => Shown("UITipText/panel/content") == "The item is used up");
    }

    [Fact]
    public void PiecesAreSoldForTheGoldTheSaleWindowCounts()
    {
        Bag("Pieces");
        Start.Run("click UIBag/Sale");
        string row = Row("UISale/Pieces/Current", "Steel Blade");
        Start.Run("click " + row);
        Assert.Equal("40", Text(row + "/Objs/Gold/Num"));
        int gold = Gold();

        Start.Run("click UISale/Bottom/BtnSure");

        StepUntil(() => Gold() == gold + 40);
        Assert.Null(Row("UISale/Pieces/Current", "Steel Blade"));
    }

    [Fact]
    public void TheSaleWindowListsPiecesHighestQualityFirst()
    {
        Bag("Pieces");
        Start.Run("click UIBag/Sale");
        Assert.Equal("[3cc6f1]Steel Blade", Text("UISale/Pieces/Current/0/Objs/Name"));
        Assert.Equal("[49da23]Leather Coat", Text("UISale/Pieces/Current/2/Objs/Name"));
    }

    [Fact]
    public void EnoughPiecesCombineIntoTheirEquipmentAndTooFewShowWhatIsMissing()
    {
        Bag("Equips");
        int equipment = Count();
        Start.Run("click Tab/Pieces");
        Assert.Equal("[ff0000]Owned:3/10", Text(Row("UIBag/Pieces/Current", "Leather Coat") + "/Objs/Count"));
        string pieces = Row("UIBag/Pieces/Current", "Iron Sword");
        Assert.Equal("Owned:10/10", Text(pieces + "/Objs/Count"));
        Assert.Equal("Combine", Text(pieces + "/Objs/Btn/Lbl"));

        Start.Run("click " + pieces + "/Objs/Btn");

        StepUntil(() => Row("UIBag/Pieces/Current", "Iron Sword") == null);
        Start.Run("click Tab/Equips");
        StepUntil(() => Count() == equipment + 1);
    }

    [Fact]
    public void WhereToGetAPieceListsItsSources()
    {
        Bag("Pieces");
        string coat = Row("UIBag/Pieces/Current", "Leather Coat");
        Assert.Equal("Get", Text(coat + "/Objs/Btn/Lbl"));

        Start.Run("click " + coat + "/Objs/Btn");

        StepUntil(() => UIManager.Instance().IsOpen(WinID.UICollect));
        Assert.Equal("Where to get equipment", Text("UICollect/Title"));
        Assert.Equal("Dungeon drops", Text("UICollect/Contents/Grid/10/Text"));
        Assert.Equal("Lv1 Forest Road", Text("UICollect/Contents/Grid/10/Grid/11/Text"));
        Assert.Equal("Sold in the shop", Text("UICollect/Contents/Grid/20/Text"));

        // the go button closes the windows and goes on to the world map's scene, which is not here
        Start.Run("click UICollect/Contents/Grid/10/Grid/11/Btn");
        Assert.False(UIManager.Instance().IsOpen(WinID.UICollect));
        Assert.False(UIManager.Instance().IsOpen(WinID.UIBag));
        Assert.Null(MapScene.CurrentScene);
    }

    [Fact]
    public void GearIsStrengthenedOnceThenToTheMax()
    {
        Bag("Equips");
        Start.Run("click " + Row("UIBag/Equips/Current", "Steel Blade") + "/Objs/Btn");
        Assert.Equal("Lv.1", Text("UIEquipStength/Info/Level"));
        Assert.Equal("30", Text("UIEquipStength/Consume/Gold/Gold"));
        int gold = Gold();

        Start.Run("click UIEquipStength/BtnStreng");
        StepUntil(() => Shown("UIEquipStength/Info/Level") == "Lv.2");
        Assert.Equal("Strengthened 1 times", Text("UIEquipStength/Info/Message/Message"));
        StepUntil(() => Gold() == gold - 30);

        // the league is at level 1: three times that is the most
        Start.Run("click UIEquipStength/BtnAll");
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UIEquipResult));
        Assert.Equal("Lv.3", Text("UIEquipStength/Info/Level"));
        Assert.Equal("Strengthened 1 times, 0 critical, now level 3. Spent 60 gold and 6 diamonds.", Text("UIEquipResult/Info"));
        Assert.Equal("Lv.3", Text(Row("UIBag/Equips/Current", "Steel Blade") + "/Objs/Level"));
    }

    [Fact]
    public void StrengtheningWithTooLittleGoldIsRefused()
    {
        Bag("Equips");
        Start.Run("click " + Row("UIBag/Equips/Current", "Leather Coat") + "/Objs/Btn");
        // a player who has spent his gold down to 10 (the coat's next level costs 20)
        CPlayerDataManger.instance.leagueBasicInfo.gold = 10;

        Start.Run("click UIEquipStength/BtnStreng");

        StepUntil(() => Shown("UITipText/panel/content") == "Not enough gold");
        Wait(30);
        Assert.Equal("Lv.1", Text("UIEquipStength/Info/Level"));
    }

    [Fact]
    public void AGemCombineWithNoGemPickedSendsNothing()
    {
        Bag("Gems");
        Start.Run("click " + Row("UIBag/Gems/Current", "]Ruby") + "/Objs/Btn");
        string gem = Text("UIGemCombine/CurGem/Name");

        Start.Run("click UIGemCombine/BtnCombine");
        Wait(90);
        Assert.Equal(gem, Text("UIGemCombine/CurGem/Name"));
        Assert.Null(Row("UIBag/Gems/Current", "Fine Ruby"));
    }

    [Fact]
    public void AGemHoleIsOpenedAndItsGemInsertedUpgradedAndTakenOut()
    {
        Home("items");
        Start.Run("click Buttons/UIEquip");
        Start.Run("click BtnInsert");
        Start.Run("click UIEquipInsert/Equip");
        Start.Run("click " + Row("UIEquipSelect/UIPage/Current", "Steel Blade") + "/Objs/Btn");
        Assert.Equal("Steel Blade", Text("UIEquipInsert/Equip/Name"));
        Assert.Equal("50", Text("UIEquipInsert/Gems/Grid/0/Des"));

        Start.Run("click UIEquipInsert/Gems/Grid/0");
        Assert.Equal("Open the hole for 50 diamonds?", Text("UITipDialog0/panel/content"));
        Start.Run("click UITipDialog0/panel/dialog/left");
        StepUntil(() => Shown("UITipText/panel/content") == "Hole opened");

        Start.Run("click UIEquipInsert/Gems/Grid/0");
        Start.Run("click " + Row("UIGemSelect/UIPage/Current", "Ruby") + "/Objs/Btn");
        StepUntil(() => Shown("UIEquipInsert/Gems/Grid/0/Name") == "[ffffff]Ruby");

        Start.Run("click UIEquipInsert/Gems/Grid/0/BtnL");
        Assert.Equal("Fine Ruby", Text("UIGemCombine/NextGem/Name"));
        for (int i = 0; i < 4; i++)
        {
            Start.Run("click UIGemCombine/Gems/Grid/" + i);
        }
        Start.Run("click UIGemCombine/BtnCombine");
        StepUntil(() => Shown("UIEquipInsert/Gems/Grid/0/Name") == "[49da23]Fine Ruby");
        Start.Run("click UIGemCombine/BtnClose");

        Start.Run("click UIEquipInsert/Gems/Grid/0/BtnR");
        StepUntil(() => Shown("UIEquipInsert/Gems/Grid/0/Name") == string.Empty);
        Start.Run("click UIEquipInsert/BtnClose");
        Start.Run("click Buttons/UIEquip");
        Start.Run("click BtnCombine");
        Start.Run("click Tab/Gems");
        Assert.Equal("[49da23]Fine Ruby", Text(Row("UIBag/Gems/Current", "Fine Ruby") + "/Objs/Name"));

        // and a ruby of the bag with four others
        Start.Run("click " + Row("UIBag/Gems/Current", "]Ruby") + "/Objs/Btn");
        for (int i = 0; i < 4; i++)
        {
            Start.Run("click UIGemCombine/Gems/Grid/" + i);
        }
        Start.Run("click UIGemCombine/BtnCombine");
        StepUntil(() => Shown("UIGemCombine/CurGem/Name") == "Fine Ruby");
        Assert.Equal("Flawless Ruby", Text("UIGemCombine/NextGem/Name"));
        Start.Run("click UIGemCombine/BtnClose");
        Assert.Null(Row("UIBag/Gems/Current", "]Ruby"));
    }
}
