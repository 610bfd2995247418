/*
 * Drives the shop, charge, VIP, sign-in, investment, gift code, wealth bet and daily task screens
 * by clicks on UI paths, then checks the player's gold, diamonds or bag against values read before
 * each action. Most tests start with Shopper, then go home, to the task shortcut, to the daily
 * guide and through one of its activity rows, so each helper relies on the one before it having
 * opened its window. Rows are found by scanning grid indexes up to the count of the matching data
 * list and matching the label's ending. Results that arrive later are waited for with StepUntil;
 * data changes and their bar labels are awaited separately.
 */
using System.Linq;
using HeroEraProto;
using UnityEngine;
using Xunit;

/// <summary>
/// The shop, charge, VIP, activities, investments and daily tasks, from the home screen of the
/// account "shopper" (the seed league under its own name, so that what these jobs buy and fetch
/// leaves the seed account's gold and diamonds as the other jobs expect them).
/// </summary>
public class ShopTests : JobTests
{
    /// <summary>
    /// Read anew from the singleton on each use, so a value captured before an action can be
    /// compared with the live value after it.
    /// </summary>
    static LeagueBasicInfo League
    {
        get { return MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo; }
    }

    /// <summary>Logs in and lets the home screen's start-up answers of this area come in (the shop's list last).</summary>
    static void Shopper()
    {
        LogIn("shopper");
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UIHome) && MonoSingleton<ActiveRewardData>.instance.IsWinStoneAvailable()
            && MonoSingleton<ShopDataManager>.instance.GetGoods().Count > 0);
    }

    /// <summary>The main bar's task button: the task shortcut, once the world map data is in.</summary>
    static void TaskShortcut()
    {
        Start.Run("click btnTask");
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UITaskShortCut));
    }

    /// <summary>The daily guide, from the go button of the shortcut's task "Daily guide" (task 5001, the lowest level).</summary>
    static void DayGuide()
    {
        TaskShortcut();
        // Also waits until ActivityRow finds "Shopping", so the activity rows GoTo looks for are
        // already drawn.
        Start.Run("click UITaskShortCut/Task/Tasks/Grid/0/Objs/Btn");
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UIDayGuide) && ActivityRow("Shopping") != null);
    }

    /// <summary>In the daily guide's activity list, the go button of the row named name.</summary>
    static void GoTo(string name)
    {
        // A name with no row makes ActivityRow return null, which concatenates as empty and gives
        // the path "/Objs/Btn".
        Start.Run("click " + ActivityRow(name) + "/Objs/Btn");
    }

    static string ActivityRow(string name)
    {
        // Scans Grid/0 up to one less than the activity list's count; rows whose name label is not
        // shown are skipped, the first match wins, and EndsWith lets a label with text before the
        // name still match.
        for (int i = 0; i < MonoSingleton<DayGuideDataManager>.instance.briskList.Count; i++)
        {
            string row = "Activity/Activities/Grid/" + i;
            if (Shows(row + "/Objs/Name") && Text(row + "/Objs/Name").EndsWith(name))
            {
                return row;
            }
        }
        return null;
    }

    static string TaskRow(string name)
    {
        // Unlike ActivityRow there is no Shows check, so every row up to the task list's count is
        // read; a claimed task no longer matches, which the daily task test relies on.
        for (int i = 0; i < MonoSingleton<DayGuideDataManager>.instance.taskList.Count; i++)
        {
            if (Text("Task/Tasks/Grid/" + i + "/Objs/Name").EndsWith(name))
            {
                return "Task/Tasks/Grid/" + i;
            }
        }
        return null;
    }

    /// <summary>The texts of the floating tips shown.</summary>
    static string[] Tips()
    {
        // GetComponentsInChildren without its include-inactive flag returns only active labels, so
        // only tips still on screen count; several tips shown at once all appear in the array.
        return Main.instance.UICamera.GetComponentsInChildren<UILabel>().Where(l => l.name == "content" && l.transform.parent.parent.name.StartsWith("UITipText")).Select(l => l.text).ToArray();
    }

    static int Count(int id)
    {
        // A prop not in the bag counts as 0, so a first purchase reads as 0 to 1.
        BagGoods goods = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Prop).FirstOrDefault(g => g.ID == id);
        return goods == null ? 0 : goods.count;
    }

    [Fact]
    public void ShopBuysGoodsFromTheTaskListAndTheBarShowsTheGold()
    {
        Shopper();
        DayGuide();
        GoTo("Shopping");
        Assert.True(UIManager.Instance().IsOpen(WinID.UIShop));
        Start.Run("click Tab/Goods");
        StepUntil(() => Shows("Goods/Grid/0/Objs/NowPrice/NowPrice"));
        Assert.Equal("100", Text("Goods/Grid/0/Objs/NowPrice/NowPrice"));
        Assert.Equal("16", Text("Goods/Grid/1/Objs/NowPrice/NowPrice"));
        int gold = League.gold, potions = Count(100011);

        Start.Run("click Goods/Grid/0/Objs/Btn");
        Assert.Contains("Small EXP Potion", Text("UIBuy/Icon/Name"));
        Start.Run("click BtnSure");

        // The window closing and the 100-gold price, read from row 0 above, are awaited together,
        // because the purchase answer arrives after the click.
        StepUntil(() => !UIManager.Instance().IsOpen(WinID.UIBuy) && League.gold == gold - 100);
        Assert.Equal(potions + 1, Count(100011));
        // The bar's gold label can update after the data, so it gets its own wait.
        StepUntil(() => Text("UILeague/Gold/Golds") == (gold - 100).ToString());
    }

    [Fact]
    public void BuyingWithTooLittleDiamondGivesTheGamesMessage()
    {
        Shopper();
        DayGuide();
        GoTo("Shopping");
        Start.Run("click Tab/Packs");
        StepUntil(() => Shows("Packs/Grid/1/Objs/NowPrice/NowPrice"));
        Assert.Equal("500", Text("Packs/Grid/1/Objs/NowPrice/NowPrice"));
        int diamond = League.diamond;

        Start.Run("click Packs/Grid/1/Objs/Btn");

        // The shortage is caught before any buy window opens; Wait(10) then leaves time for a late
        // deduction, which must not happen.
        StepUntil(() => Tips().Contains("Not enough diamonds"));
        Assert.False(UIManager.Instance().IsOpen(WinID.UIBuy));
        Wait(10);
        Assert.Equal(diamond, League.diamond);
    }

    [Fact]
    public void ChargeStaysUnpaid()
    {
        Shopper();
        int diamond = League.diamond;
        Start.Run("click UILeague/Diamond");
        Assert.True(UIManager.Instance().IsOpen(WinID.UICharge));
        Assert.Equal("60", Text("Goods/Grid/0/Objs/Diamond/Diamond"));

        // Logged collects the messages sent during the action; the 60-step wait gives any request
        // time to go out.
        System.Collections.Generic.List<string> sent = Logged(() =>
        {
            Start.Run("click Goods/Grid/0/Objs/Btn");
            Wait(60);
        });

        // the Editor bridge has payments off: no order (26/7) is sent
        Assert.False(PlatformPlugin.IsEnable);
        Assert.DoesNotContain(sent, s => s.Contains("SHOP---7."));
        Assert.Equal(diamond, League.diamond);
        Assert.Equal(diamond.ToString(), Text("UILeague/Diamond/Diamonds"));
    }

    [Fact]
    public void VipLevelsShowAndTheGiftBagOfTheLevelIsFetched()
    {
        Shopper();
        int gold = League.gold;
        Start.Run("click Vip/VipListener");
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UIVip));
        Assert.Equal("50/100", Text("Header/pbExp/lblExp"));
        Assert.Equal("VIP 1 privileges.", Text("VipGrid/1/Privileges"));

        Start.Run("click VipGrid/1/giftBag");

        // The level 1 gift adds 1000 gold and marks the gift as received; the button then hides.
        StepUntil(() => League.gold == gold + 1000 && Vip.Instance.HasRecivedGift(1));
        Assert.False(Shows("VipGrid/1/giftBag"));
    }

    [Fact]
    public void DailyTasksAndActivenessAreFetched()
    {
        Shopper();
        DayGuide();
        string done = ActivityRow("Daily battles");
        Assert.Equal("Done 3/3", Text(done + "/Objs/Progress"));
        int gold = League.gold;

        Start.Run("click " + done + "/Objs/BtnReward");
        // Claiming the finished "Daily battles" row gives 300 gold and brings activeness to 25,
        // past the first chest's 10 points.
        StepUntil(() => League.gold == gold + 300 && MonoSingleton<DayGuideDataManager>.instance.curBrisk == 25);
        // the first chest (10 points)
        Start.Run("click Activity/Top/Reward/0");
        Assert.Equal("+500", Text("UIGoods/Goods/Grid/0/Objs/Count"));
        Start.Run("click UIGoods/BtnSure");
        // Gold is now 300 + 500 = 800 above the start, and the first entry of fetchArray marks
        // chest 0 as taken.
        StepUntil(() => League.gold == gold + 800 && MonoSingleton<DayGuideDataManager>.instance.fetchArray[0]);

        Start.Run("click Tab/Task");
        string row = TaskRow("Come back");
        Start.Run("click " + row + "/Objs/BtnReward");
        // The "Come back" task adds 200 more: 300 + 500 + 200 = 1000.
        StepUntil(() => League.gold == gold + 1000);
        StepUntil(() => Tips().Contains("Claimed"));
        Assert.Null(TaskRow("Come back"));
    }

    [Fact]
    public void SignInPagesShowTheirRowsAndFetchTheirRewards()
    {
        Shopper();
        DayGuide();
        GoTo("Events");
        Assert.True(UIManager.Instance().IsOpen(WinID.UIAct));
        Assert.Equal("Sign in", Text("Btns/Grid/1/Icon/Name"));
        int gold = League.gold;

        Start.Run("click Btns/Grid/1");
        Assert.StartsWith("Signed in 0 days", Text("Everyday/Bottom/Info"));
        Start.Run("click BtnSign");
        // Signing in turns 0 days into 1 and adds 500 gold.
        StepUntil(() => League.gold == gold + 500 && Text("Everyday/Bottom/Info").StartsWith("Signed in 1 days"));
        Assert.Equal("Signed in", Text("Everyday/Bottom/BtnSign/Label"));

        Start.Run("click Everyday/Close");
        Start.Run("click Btns/Grid/3");
        Assert.Equal("Reach level 1", Text("ClassRwd/Awards/Grid/0/Objs/Desc"));
        Start.Run("click ClassRwd/Awards/Grid/0/Objs/Btn");
        // The level reward adds 1000 more, so gold is 500 + 1000 = 1500 above the start.
        StepUntil(() => League.gold == gold + 1500);
    }

    [Fact]
    public void InvestmentIsBoughtAndReturnsItsFirstDiamonds()
    {
        Shopper();
        DayGuide();
        GoTo("Events");
        int diamond = League.diamond;
        Start.Run("click Btns/Grid/8");
        Assert.Equal("Costs 100 diamonds", Text("Invest/CostHints"));

        Start.Run("click UIInvestment/Invest");
        Start.Run("click dialog/left");
        // Paying 100 diamonds and the first group's HasInvested are awaited together; the first
        // return of 50 then leaves the player 50 below the start.
        StepUntil(() => League.diamond == diamond - 100 && MonoSingleton<InvestmentManager>.instance.InvestmentGroup[0].HasInvested);
        Start.Run("click GridTemplate/0/Fetch");

        StepUntil(() => League.diamond == diamond - 50);
        Assert.Equal("Diamond*50", Text("GridTemplate/0/Reward0/Num"));
    }

    [Fact]
    public void GiftCodeBringsItsGoodsAndAnEmptyCodeTheGamesMessage()
    {
        Shopper();
        DayGuide();
        GoTo("Events");
        Start.Run("click Btns/Grid/9");
        Start.Run("click btnExchange");
        // An empty input gets the tip; the 100-step waits space out the later presses of the same
        // button.
        StepUntil(() => Tips().Contains("Enter a gift code"));
        int diamond = League.diamond;
        Wait(100);

        Start.Run("type input 2026121401");
        Start.Run("click btnExchange");

        // The code adds 50 diamonds.
        StepUntil(() => League.diamond == diamond + 50);
        StepUntil(() => Tips().Contains("Claimed"));

        // a code is taken once
        Wait(100);
        Start.Run("click btnExchange");
        // The same code again is refused and the diamonds stay at the start plus 50.
        StepUntil(() => Tips().Contains("The gift code is not valid"));
        Assert.Equal(diamond + 50, League.diamond);
    }

    [Fact]
    public void WealthBetShowsItsTimeAndChances()
    {
        Shopper();
        DayGuide();
        GoTo("Events");
        Assert.Equal("Wealth bet", Text("Btns/Grid/7/Icon/Name"));

        Start.Run("click Btns/Grid/7");

        Assert.True(UIManager.Instance().IsOpen(WinID.UIWinStone));
        Assert.Equal("3", Text("RemainChance/value"));
        Assert.Equal("100", Text("GambleBnt/num"));
        // The finish time text can fill after the window opens, so it is awaited rather than
        // asserted.
        StepUntil(() => Text("ActiveFinishTime/value").StartsWith("0 d 23 h"));

        // a bet of 100 wins 200 (30/37); the bar shows them once the five reels have stopped
        Start.Run("click GambleBnt");
        // One chance is spent, 3 to 2; afterwards the bet button shows 200.
        StepUntil(() => Text("RemainChance/value") == "2");
        StepUntil(() => Text("UILeague/Diamond/Diamonds") == "200");
        Assert.Equal("200", Text("GambleBnt/num"));
    }
}
